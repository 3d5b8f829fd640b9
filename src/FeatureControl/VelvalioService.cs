/*
 * Builds and connects the feature pipeline and serves as its profile handler. Construct creates
 * the workers, the SDK event dispatcher thread, the controllers and the service thread; the
 * workers are built with the dispatcher, the controllers with the workers, and the service thread
 * with both. The two threads are started and stopped separately. Device arrival and removal, game
 * detection and telemetry calls are forwarded to the dispatcher, workers, FFB controller and
 * service thread. Profile reads and writes happen under _PropertyLocker, and tuning-menu access
 * also under _DeviceLocker. After a write, the sections that were applied go to the registered
 * delegates.
 */
using System;
using System.Collections.Concurrent;
using GameTelemetry;
using ObriRio;
using DeviceControl;
using BCUtility;

namespace FeatureControl{
  public class VelvalioService:IVelvalioProfileHandler{
    public virtual void Construct(){
      _WorkerCollection=new FeatureWorkerAggregation();
      _ThreadSDKAsyncDispatcher=new DeviceEventDispatcherThread();
      _ControllerCollection=new FeatureControllerAggregation();
      // Workers must be constructed before the controllers receive them, and both before the
      // service thread, which takes the two aggregations in its constructor.
      _WorkerCollection.Construct(_ThreadSDKAsyncDispatcher);
      _ControllerCollection.Construct(_WorkerCollection);
      _ThreadVelvalioService=new VelvalioServiceThread(_ControllerCollection,_WorkerCollection);
    }
    public void StartVelvalioService(){
      _ThreadVelvalioService.Start();
    }
    public void StartSDKEventThread(){
      _ThreadSDKAsyncDispatcher.Start();
    }
    public void StopVelvalioServiceSync(){
      // Uninitialize is called before Wait, so the thread is asked to end before the caller blocks
      // on it with -1 as the argument.
      _ThreadVelvalioService.Uninitialize();
      _ThreadVelvalioService.Wait(-1);
    }
    public void StopSDKEventHandlerSync(){
      _ThreadSDKAsyncDispatcher.ExitNow();
      _ThreadSDKAsyncDispatcher.Wait(-1);
    }
    public IVelvalioProfileHandler GetProfileHandler(){return this;}
    public FeatureControllerAggregation ControllerCollectionGet(){
      return _ControllerCollection;
    }
    public FeatureWorkerAggregation WorkerCollectionGet(){
      return _WorkerCollection;
    }
    //profil property setter function
    public void FeaturePropertySet(FeaturePropertyAggregation Profile){
      // All seven constructor arguments start null. Only the sections present in Profile are
      // filled in, so listeners receive just the parts this call applied.
      FeaturePropertyAggregation _NewProfile=new FeaturePropertyAggregation(null,null,null,null,null,null,null);
      // FeaturePropertyGet takes the same lock, so between these two methods a reader sees either
      // none or all of this call's sections.
      lock(_PropertyLocker){
        if(Profile.HasDisplayLed){
          _ControllerCollection.ControllerDisplayLED.DisplayLedProfile=Profile.DisplayLedCopyGet;
          _NewProfile.DisplayLedCopySet=Profile.DisplayLedCopyGet;
        }
        if(Profile.HasVibration){
          _ControllerCollection.ControllerVibration.Profile=Profile.VibrationCopyGet;
          _NewProfile.VibrationCopySet=Profile.VibrationCopyGet;
        }
        if(Profile.HasDynamicFFB){
          _ControllerCollection.ControllerFFB.Profile=Profile.DynamicFFBCopyGet;
          _NewProfile.DynamicFFBCopySet=Profile.DynamicFFBCopyGet;
        }
        if(Profile.HasRevLedBase){
          _ControllerCollection.ControllerRevLEDBase.RevLedProfile=Profile.RevLedBaseCopyGet;
          _NewProfile.RevLedBaseCopySet=Profile.RevLedBaseCopyGet;
        }
        if(Profile.HasRevLedWheel){
          _ControllerCollection.ControllerRevLEDWheel.RevLedProfile=Profile.RevLedWheelCopyGet;
          _NewProfile.RevLedWheelCopySet=Profile.RevLedWheelCopyGet;
        }
        if(Profile.HasItmProfile){
          _ControllerCollection.ControllerITM.ITMProfile=Profile.ITMProfileCopyGet;
          // The ITM controller is told the profile was loaded right after assignment, still inside
          // the lock.
          _ControllerCollection.ControllerITM.PocessProfileLoaded();
          _NewProfile.ITMProfileCopySet=Profile.ITMProfileCopyGet;
        }
        if(Profile.HasFlagLed){
          _ControllerCollection.ControllerFlagLeds.FlagLedsPropertys=Profile.FlagLedCopyGet;
          _NewProfile.FlagLedCopySet=Profile.FlagLedCopyGet;
        }
        if(Profile.HasTuningMenu){
          // _DeviceLocker is always taken inside _PropertyLocker, here and in FeaturePropertyGet.
          // Keeping this order between the two locks avoids opposite-order acquisition.
          lock(_DeviceLocker){
            _DeviceAdapterAggreation.TuningMenu.TuningMenuDataSet(Profile.TuningMenuCopyGet);
            _NewProfile.TuningMenuCopySet=Profile.TuningMenuCopyGet;
                    }
        }
            if (Profile.HasButtonLed){
                _ControllerCollection.ControllerButtonLed.Profile = Profile.ButtonLedProfileCopyGet;
                    _NewProfile.ButtonLedProfileCopySet = Profile.ButtonLedProfileCopyGet;
            }
        }
      // The delegate is read into a local before the null check, so a concurrent registration
      // cannot change it between the test and the call. It is invoked after the lock is released.
      var Handler=_PropertyChangedDelegate;
      if(Handler!=null)
        Handler(_NewProfile);
    }
    /// <summary>
    /// Returns a snapshot with every section set from the controllers, plus the tuning menu data
    /// from the current adapter aggregation.
    /// </summary>
    public FeaturePropertyAggregation FeaturePropertyGet(){
      var Profile=new FeaturePropertyAggregation(null,null,null,null,null,null,null);
      lock(_PropertyLocker){
        Profile.ITMProfileCopySet=_ControllerCollection.ControllerITM.ITMProfile;
        Profile.RevLedBaseCopySet=_ControllerCollection.ControllerRevLEDBase.RevLedProfile;
        Profile.RevLedWheelCopySet=_ControllerCollection.ControllerRevLEDWheel.RevLedProfile;
        Profile.DisplayLedCopySet=_ControllerCollection.ControllerDisplayLED.DisplayLedProfile;
        Profile.FlagLedCopySet=_ControllerCollection.ControllerFlagLeds.FlagLedsPropertys;
        Profile.VibrationCopySet=_ControllerCollection.ControllerVibration.Profile;
        Profile.DynamicFFBCopySet=_ControllerCollection.ControllerFFB.Profile;
                Profile.ButtonLedProfileCopySet = _ControllerCollection.ControllerButtonLed.Profile;
                lock (_DeviceLocker){
          Profile.TuningMenuCopySet=_DeviceAdapterAggreation.TuningMenu.TuningMenuDataGet();
        }
      }
      return Profile;
    }
    public void RegisterPropertyChanged(PropertiesChangedDelegate Delegate){
      // Delegates combine with +=, so registering the same delegate twice makes it run twice per
      // change.
      _PropertyChangedDelegate+=Delegate;
    }
    public void SettingsUnitSet(GameTelemetry.SPEED_UNIT SpeedUnit,GameTelemetry.VOLUME_UNIT VolumeUnit,GameTelemetry.TEMPERATURE_UNIT TemperatureUnit){
      _ControllerCollection.ControllerITM.UpdateUnits(SpeedUnit,VolumeUnit,TemperatureUnit);
      _ControllerCollection.ControllerDisplayLED.UpdateUnits(SpeedUnit,VolumeUnit,TemperatureUnit);
    }
    public DeviceEventDispatcherThread SDKEventHandlerGet(){return _ThreadSDKAsyncDispatcher;}
    /// <summary>
    /// Order: the dispatcher gets the tuning-menu and ITM adapters, the workers get the whole set,
    /// the FFB controller gets the input adapter, and the service thread is notified.
    /// </summary>
    public void WheelArrived(DeviceAdapterAggregation AdapterCollection){
      _ThreadSDKAsyncDispatcher.SetTuningMenuDeviceAdapter(AdapterCollection.TuningMenu);
      _ThreadSDKAsyncDispatcher.SetITMDeviceAdapter(AdapterCollection.ITM);

      _WorkerCollection.DeviceAdapterSet(AdapterCollection);
      _ControllerCollection.ControllerFFB.SetDeviceAdapter(AdapterCollection.Input);
      _ThreadVelvalioService.EventWheelArrived(AdapterCollection);

      // The aggregation is stored last; tuning-menu reads and writes in the profile methods go
      // through this field.
      _DeviceAdapterAggreation=AdapterCollection;
    }
    public void PedalArrived(DeviceAdapterAggregation AdapterCollection){
      _WorkerCollection.DeviceAdapterSetUsb(AdapterCollection);
      _ThreadVelvalioService.EventPedalArrived(AdapterCollection);
    }
    public void GameDetected(){
      _ThreadVelvalioService.GameDetected();
    }
    public void GameRemoved(){
      _ThreadVelvalioService.GameRemoved();
    }
    public void TelemetryDataReady(GameTelemetry.GTDataInfo GTData){
      _ThreadVelvalioService.GameTelemetryDataReady(GTData);
    }
    public void TelemetryDataStopped(){
      _ThreadVelvalioService.GameTelemetryDataStopped();
    }
    /// <summary>
    /// Clears the stored aggregation and the worker adapters before notifying the service thread.
    /// RimchangeOnly decides between RemoveWheel and DisableTuningMenu on the dispatcher.
    /// </summary>
    public void WheelRemoved(bool RimchangeOnly){
      _DeviceAdapterAggreation=new DeviceAdapterAggregation();
      _WorkerCollection.RemoveDevice();
      _ThreadVelvalioService.EventWheelRemoved();
      _ThreadSDKAsyncDispatcher.DisableITM();
      if(!RimchangeOnly)
        _ThreadSDKAsyncDispatcher.DisableTuningMenu();
      else
        _ThreadSDKAsyncDispatcher.RemoveWheel();
    }
    /// <summary>
    /// The adapter reaches the pedal worker as given, null included. The service thread's
    /// EventPedalRemoved fires only when the adapter is non-null.
    /// </summary>
    public void PedalRemoveOrSet(IDeviceAdapterVibration PedalDeviceAdapter){
      _WorkerCollection.SetPedal(PedalDeviceAdapter);
      if(PedalDeviceAdapter!=null)
        _ThreadVelvalioService.EventPedalRemoved();
    }

    FeatureControllerAggregation _ControllerCollection;
    FeatureWorkerAggregation _WorkerCollection;
    DeviceEventDispatcherThread _ThreadSDKAsyncDispatcher;
    VelvalioServiceThread _ThreadVelvalioService;
    PropertiesChangedDelegate _PropertyChangedDelegate;

	  /// <summary>
	  /// Starts as a new DeviceAdapterAggregation; WheelArrived and WheelRemoved replace it, and
	  /// the profile methods read it under _DeviceLocker.
	  /// </summary>
	  DeviceAdapterAggregation _DeviceAdapterAggreation=new DeviceAdapterAggregation();
    object _DeviceLocker=new object();
    object _PropertyLocker=new object();
  }
}
