/*
 * A flag-LED profile made of global switches and a brightness, plus one FlagLed entry per
 * telemetry condition: pit, limiter, wheel spin and lock, TC, ABS, DRS, push-to-pass, lights,
 * indicators and six flag colours. DeepCopy builds a new profile field by field. It copies
 * GameMajorId and GameMinorId from ProfileBase and the scalars directly, and deep-copies each
 * FlagLed. FlagLedsCreator builds the default profile, in which every condition is active and
 * given a six-entry colour array.
 */
using System.Xml.Serialization;
using BCUtility;

namespace FeatureControl{
  public class FlagLedsProfile:ProfileBase,IDeepCopy<FlagLedsProfile>{
    public FlagLedsProfile(){
    }
    public FlagLedsProfile DeepCopy(){
      // Every FlagLed field must be listed here. A field added to the class but left out of this
      // initializer would fall back to its new FlagLed() default in the copy instead of carrying
      // the source's settings.
      return new FlagLedsProfile(){GameMajorId=GameMajorId,GameMinorId=GameMinorId,IsEnabled=IsEnabled,TelemetryDataListIsExpanded=TelemetryDataListIsExpanded,IsColorSettable=IsColorSettable,Brightness=Brightness,
        IsInPit=BCUtility.BCUtility.DeepCopy(IsInPit),IsPitLimiterOn=BCUtility.BCUtility.DeepCopy(IsPitLimiterOn),WheelSpin=BCUtility.BCUtility.DeepCopy(WheelSpin),WheelLock=BCUtility.BCUtility.DeepCopy(WheelLock),
        IsTCInAction=BCUtility.BCUtility.DeepCopy(IsTCInAction),IsAbsInAction=BCUtility.BCUtility.DeepCopy(IsAbsInAction),
        IsDrsAllowed=BCUtility.BCUtility.DeepCopy(IsDrsAllowed),IsDrsInAction=BCUtility.BCUtility.DeepCopy(IsDrsInAction),
        IsP2PAvailable=BCUtility.BCUtility.DeepCopy(IsP2PAvailable),IsP2PActive=BCUtility.BCUtility.DeepCopy(IsP2PActive),
        IsLightsOn=BCUtility.BCUtility.DeepCopy(IsLightsOn),IsRainLights=BCUtility.BCUtility.DeepCopy(IsRainLights),IsFlashinglights=BCUtility.BCUtility.DeepCopy(IsFlashinglights),
        IsDirectionLightsLeft=BCUtility.BCUtility.DeepCopy(IsDirectionLightsLeft),IsDirectionLightsRight=BCUtility.BCUtility.DeepCopy(IsDirectionLightsRight),
        IsFlagGreen=BCUtility.BCUtility.DeepCopy(IsFlagGreen),IsFlagYellow=BCUtility.BCUtility.DeepCopy(IsFlagYellow),IsFlagRed=BCUtility.BCUtility.DeepCopy(IsFlagRed),IsFlagBlue=BCUtility.BCUtility.DeepCopy(IsFlagBlue),IsFlagWhite=BCUtility.BCUtility.DeepCopy(IsFlagWhite),
        IsFlagOrange=BCUtility.BCUtility.DeepCopy(IsFlagOrange)};
    }
    
    
    /// <summary>
    /// IsEnabled and IsColorSettable start false, while TelemetryDataListIsExpanded starts true and
    /// Brightness starts at 100. DeepCopy carries all four across.
    /// </summary>
    public bool IsEnabled;
    public bool IsColorSettable;
    public bool TelemetryDataListIsExpanded=true;
    public int Brightness=100;

    /// <summary>
    /// Each entry defaults to a FlagLed with a LedCount-sized strip, IsActive false and Interval 0.
    /// The default is replaced wholesale by CreateDefaulFlagLeds and by deserialization or
    /// assignment.
    /// </summary>
    public FlagLed IsInPit=new FlagLed();
    public FlagLed IsPitLimiterOn=new FlagLed();
    public FlagLed WheelSpin=new FlagLed();
    public FlagLed WheelLock=new FlagLed();
    public FlagLed IsTCInAction=new FlagLed();
    public FlagLed IsAbsInAction=new FlagLed();
    public FlagLed IsDrsAllowed=new FlagLed();
    public FlagLed IsDrsInAction=new FlagLed();
    public FlagLed IsP2PAvailable=new FlagLed();
    public FlagLed IsP2PActive=new FlagLed();
    public FlagLed IsRainLights=new FlagLed();
    public FlagLed IsFlashinglights=new FlagLed();
    public FlagLed IsLightsOn=new FlagLed();
    public FlagLed IsDirectionLightsLeft=new FlagLed();
    public FlagLed IsDirectionLightsRight=new FlagLed();
    public FlagLed IsFlagGreen=new FlagLed();
    public FlagLed IsFlagYellow=new FlagLed();
    public FlagLed IsFlagRed=new FlagLed();
    public FlagLed IsFlagBlue=new FlagLed();
    public FlagLed IsFlagWhite=new FlagLed();
    public FlagLed IsFlagOrange=new FlagLed();
  }
  
  public static class FlagLedsCreator{
    /// <summary>
    /// Returns a new profile on every call, so callers may change it freely. Brightness and
    /// TelemetryDataListIsExpanded are set to the same values as their field initializers.
    /// </summary>
    static public FlagLedsProfile CreateDefaulFlagLeds(){
      var _Leds=new FlagLedsProfile();
      _Leds.IsEnabled=true;
      _Leds.Brightness=100;
      _Leds.TelemetryDataListIsExpanded=true;
      // Every array has six entries, one per LED of FlagLed.LedCount. FlagLed.Create is called
      // with IsEnabled true for every condition.
      _Leds.IsInPit=FlagLed.Create(true,new int[]{1,1,0,1,1,0});
      _Leds.IsPitLimiterOn=FlagLed.Create(true,new int[]{3,3,0,3,3,0});
      _Leds.WheelSpin=FlagLed.Create(true,new int[]{7,7,7,7,7,7});
      _Leds.WheelLock=FlagLed.Create(true,new int[]{6,6,6,6,6,6});
      _Leds.IsTCInAction=FlagLed.Create(true,new int[]{3,3,0,3,3,0});
      _Leds.IsAbsInAction=FlagLed.Create(true,new int[]{3,3,0,3,3,0});
      _Leds.IsDrsAllowed=FlagLed.Create(true,new int[]{3,3,0,3,3,0});
      _Leds.IsDrsInAction=FlagLed.Create(true,new int[]{3,3,0,3,3,0});
      _Leds.IsP2PAvailable=FlagLed.Create(true,new int[]{0,5,0,0,5,0});
      _Leds.IsP2PActive=FlagLed.Create(true,new int[]{0,5,5,0,5,5});
      _Leds.IsLightsOn=FlagLed.Create(true,new int[]{2,0,0,2,0,0});
      _Leds.IsRainLights=FlagLed.Create(true,new int[]{12,0,0,12,0,0});
      // Only this entry and the two direction entries pass an Interval: 250 here and 625 for both
      // indicators. All other entries keep the default of 0.
      _Leds.IsFlashinglights=FlagLed.Create(true,new int[]{4,0,0,4,0,0},250);
      // Left and right mirror each other: left sets only entry 0 and right sets only entry 3, with
      // the same value and interval.
      _Leds.IsDirectionLightsLeft=FlagLed.Create(true,new int[]{4,0,0,0,0,0},625);
      _Leds.IsDirectionLightsRight=FlagLed.Create(true,new int[]{0,0,0,4,0,0},625);
      _Leds.IsFlagGreen=FlagLed.Create(true,new int[]{2,2,2,2,2,2});
      _Leds.IsFlagYellow=FlagLed.Create(true,new int[]{4,4,4,4,4,4});
      _Leds.IsFlagRed=FlagLed.Create(true,new int[]{1,1,1,1,1,1});
      _Leds.IsFlagBlue=FlagLed.Create(true,new int[]{3,3,3,3,3,3});
      _Leds.IsFlagWhite=FlagLed.Create(true,new int[]{7,7,7,7,7,7});
      _Leds.IsFlagOrange=FlagLed.Create(true,new int[]{0,12,0,0,12,0});
      return _Leds;
    }
  }
}
