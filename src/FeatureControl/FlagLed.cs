/*
 * One flag-LED entry: a colour strip, an active switch and an Interval, plus a factory and a deep
 * copy; strips are sized to LedCount.
 */
using System.Xml.Serialization;
using BCUtility;

namespace FeatureControl{
  public class FlagLed:IDeepCopy<FlagLed>{
    public FlagLed(int Size=FlagLed.LedCount){
      ColorStrip=new LedColorStrip(Size);
    }
    public static FlagLed Create(bool IsEnabled,int[] Colors,int Interval=0){
      return new FlagLed(FlagLed.LedCount){IsActive=IsEnabled,ColorStrip=LedColorStrip.Create(Colors),Interval=Interval};
    }
    public FlagLed DeepCopy(){
      // ColorStrip goes through BCUtility.DeepCopy, while IsActive and Interval are copied as
      // values.
      return new FlagLed(FlagLed.LedCount){ColorStrip=BCUtility.BCUtility.DeepCopy(ColorStrip),IsActive=IsActive,Interval=Interval};
    }

    public LedColorStrip ColorStrip;
    public bool IsActive;
    public int Interval;
    public const int LedCount=6;
  }
}
