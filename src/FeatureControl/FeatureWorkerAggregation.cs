/*
 * Keeps one worker per output feature (display LED, flag LED, base and wheel rev LEDs, ITM, pedal
 * and wheel vibration, FFB, button LED), hands each worker its device adapter, and drives them all
 * from a single tick. Construct must run before any other member, because every worker field is
 * assigned only there. Construct also subscribes the ITM worker to two UI events of the dispatcher
 * thread passed in. Work passes the same absolute and delta time to every worker in a fixed order.
 * RemoveDevice reuses DeviceAdapterSet with a newly constructed DeviceAdapterAggregation instead
 * of clearing each worker separately.
 */
using BCUtility;
using DeviceControl;
using ObriRio;

namespace FeatureControl{
  public class FeatureWorkerAggregation{
    public virtual void Construct(ObriRio.DeviceEventDispatcherThread sdkEventHandler){
      _DiplayLed=new ThreeDigitWorker();
      _FlagLed=new FeatureWorkerLed();
      _RevLedBase=new FeatureWorkerLed();
      _RevLedWheel=new FeatureWorkerLed();
      _ITM=new FeatureWorkerITM();

      _VibrationWorkerWheel=new VibrationWorker();
      _VibrationWorkerPedal=new VibrationWorker();

      _FFBWorker=new FFBWorker();
      _ButtonLedWorker=new FeatureWorkerButtonLed();

      // The ITM worker's callbacks run when the dispatcher raises these events, and they stay
      // attached for the life of the dispatcher.
      sdkEventHandler.UpdateUiItm+=_ITM.EventItmPageChangedCallback;
      sdkEventHandler.UpdateUiAnalysisPage+=_ITM.EventItmAnalysisPageChangedCallback;
    }
    public void DeviceAdapterSet(DeviceAdapterAggregation DeviceAdapterCollection){
      _DiplayLed.DeviceSet(DeviceAdapterCollection.DisplayLed);
      _FlagLed.DeviceSet(DeviceAdapterCollection.FlagLed);
      _RevLedBase.DeviceSet(DeviceAdapterCollection.RevLedBase);
      _RevLedWheel.DeviceSet(DeviceAdapterCollection.RevLedWheel);
      _ITM.DeviceSet(DeviceAdapterCollection.ITM);

      // Each worker takes the matching member of the aggregation, so a member left unset there is
      // passed on to that worker as it is.
      _VibrationWorkerPedal.DeviceSet(DeviceAdapterCollection.VibrationPedal);
      _VibrationWorkerWheel.DeviceSet(DeviceAdapterCollection.VibrationWheel);

      _FFBWorker.DeviceSet(DeviceAdapterCollection.FFB);
      _ButtonLedWorker.DeviceSet(DeviceAdapterCollection.ButtonLed);
    }
    
    /// <summary>
    /// Only the pedal vibration worker is re-pointed here. The wheel-side workers keep whatever
    /// adapters DeviceAdapterSet last gave them.
    /// </summary>
    public void DeviceAdapterSetUsb(DeviceAdapterAggregation DeviceAdapterCollection){
      _VibrationWorkerPedal.DeviceSet(DeviceAdapterCollection.VibrationPedal);
    }
    public void Work(double AbsTime,double DeltaTime){
      _DiplayLed.Work(AbsTime,DeltaTime);
      _FlagLed.Work(AbsTime,DeltaTime);
      _ITM.Work(AbsTime,DeltaTime);
      _RevLedBase.Work(AbsTime,DeltaTime);
      _RevLedWheel.Work(AbsTime,DeltaTime);

      _VibrationWorkerPedal.Work(AbsTime,DeltaTime);
      _VibrationWorkerWheel.Work(AbsTime,DeltaTime);

      _FFBWorker.Work(AbsTime,DeltaTime);
      _ButtonLedWorker.Work(AbsTime,DeltaTime);
    }
    public void Stop(){
      _DiplayLed.Stop();
      _FlagLed.Stop();
      _ITM.Stop();
      _RevLedBase.Stop();
      _RevLedWheel.Stop();

      _VibrationWorkerPedal.Stop();
      _VibrationWorkerWheel.Stop();

      _FFBWorker.Stop();
    }
    public void RemoveDevice(){
      DeviceAdapterSet(new DeviceAdapterAggregation());
    }
    /// <summary>
    /// VelvalioService.PedalRemoveOrSet passes its argument straight through to this method, so it
    /// can be null here.
    /// </summary>
    public void SetPedal(IDeviceAdapterVibration VibrationDeviceAdapter){
      _VibrationWorkerPedal.DeviceSet(VibrationDeviceAdapter);
    }

    /// <summary>
    /// The getters expose the workers through their interfaces, except the button LED worker, which
    /// is returned as its concrete type.
    /// </summary>
    public IDisplayLEDWorker BCWorkerDisplayLed{get{return _DiplayLed;}}
    public ILEDWorker BCWorkerFlagLed{get{return _FlagLed;}}
    public ILEDWorker BCWorkerRevLedBase{get{return _RevLedBase;}}
    public ILEDWorker BCWorkerRevLedWheel{get{return _RevLedWheel;}}
    public IITMWorker BCWorkerITM{get{return _ITM;}}
    public IVibrationWorker BCWorkerVibrationPedal{get{return _VibrationWorkerPedal;}}
    public IVibrationWorker BCWorkerVibrationWheel{get{return _VibrationWorkerWheel;}}
    public IFFBWorker BCWorkerFFB{get{return _FFBWorker;}}
    public FeatureWorkerButtonLed BCWorkerButtonLed{get{return _ButtonLedWorker;}}

    IDisplayLEDWorker _DiplayLed;
    ILEDWorker _FlagLed;
    ILEDWorker _RevLedBase;
    ILEDWorker _RevLedWheel;
    IITMWorker _ITM;
    IVibrationWorker _VibrationWorkerWheel;
    IVibrationWorker _VibrationWorkerPedal;
    IFFBWorker _FFBWorker;
    FeatureWorkerButtonLed _ButtonLedWorker;
  }
}
