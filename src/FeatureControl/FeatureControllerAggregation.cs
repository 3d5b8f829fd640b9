/*
 * Fans out program-wide events to one controller per hardware feature. Construct builds each
 * controller around its matching worker from a FeatureWorkerAggregation. It must run before any
 * Event method, Tick or FeaturePropertySet, because until then every controller field is null and
 * those calls would throw a NullReferenceException. After that, each Event method calls the
 * same-named handler on the controllers that handle it, and Tick drives all of them once per call.
 * FeaturePropertySet hands each controller the copy returned by its CopyGet property. The
 * properties expose the controller instances themselves.
 */
using FeatureControl;
using GameTelemetry;
using ObriRio;


//receives FeatureProperty classes
//works together with the FeatureWorkerAggregation
//has one Event-Function per each WorkerClass which simply forwards it

namespace FeatureControl
{
    //Ensures that for each Worker there is a corresponding Controller
    public class FeatureControllerAggregation
    {
        /// <summary>
        /// Leaves every controller null until Construct is called.
        /// </summary>
        public FeatureControllerAggregation()
        {

        }

        /// <summary>
        /// Returns the live controller, not a copy, so callers act on the same instance that the
        /// events and Tick drive; returns null before Construct.
        /// </summary>
        public FeatureControllerDisplayLED ControllerDisplayLED
        {
            get
            {
                return _DisplayLed;
            }
        }

        public FeatureControllerFlagLeds ControllerFlagLeds
        {
            get
            {
                return _FlagLeds;
            }
        }

        public FeatureControllerITM ControllerITM
        {
            get
            {
                return _ITM;
            }
        }

        /// <summary>
        /// The base and wheel rev LEDs share the FeatureControllerRevLED type and differ only in
        /// the worker and flag that Construct gives each.
        /// </summary>
        public FeatureControllerRevLED ControllerRevLEDBase
        {
            get
            {
                return _RevLedBase;
            }
        }

        public FeatureControllerRevLED ControllerRevLEDWheel
        {
            get
            {
                return _RevLedWheel;
            }
        }

        public FeatureControllerVibration ControllerVibration
        {
            get
            {
                return _Vibration;
            }
        }

        public FeatureControllerButtonLed ControllerButtonLed
        {
            get
            {
                return _ButtonLed;
            }
        }

        public FeatureControllerFFB ControllerFFB
        {
            get
            {
                return _FFB;
            }
        }

        /// <summary>
        /// Calling Construct again replaces every controller with a new one, so any profile or
        /// state the old ones held is dropped.
        /// </summary>
        public void Construct(FeatureWorkerAggregation WorkerAggregation)
        {
            _DisplayLed = new FeatureControllerDisplayLED(WorkerAggregation.BCWorkerDisplayLed);
            _FlagLeds = new FeatureControllerFlagLeds(WorkerAggregation.BCWorkerFlagLed);
            _ITM = new FeatureControllerITM(WorkerAggregation.BCWorkerITM);
            // The second argument is false for the wheel instance and true for the base instance;
            // together with the worker, this is all that separates the two rev LED controllers.
            _RevLedWheel = new FeatureControllerRevLED(WorkerAggregation.BCWorkerRevLedWheel, false);
            _RevLedBase = new FeatureControllerRevLED(WorkerAggregation.BCWorkerRevLedBase, true);
            // Vibration is the only controller built from two workers, wheel and pedal, and it is
            // the only one that EventPedalArrived and EventPedalRemoved reach.
            _Vibration = new FeatureControllerVibration(WorkerAggregation.BCWorkerVibrationWheel, WorkerAggregation.BCWorkerVibrationPedal);
            _FFB = new FeatureControllerFFB(WorkerAggregation.BCWorkerFFB);
            _ButtonLed = new FeatureControllerButtonLed(WorkerAggregation.BCWorkerButtonLed);
        }

        //all the InputChannelEvents
        public void EventGameDetected()
        {
            // Forwards to all eight controllers; the order of calls differs between the Event
            // methods, so none of them guarantees that one controller sees an event before
            // another.
            _DisplayLed.GameDetected();
            _FlagLeds.GameDetected();
            _ITM.GameDetected();
            _RevLedWheel.GameDetected();
            _RevLedBase.GameDetected();
            _Vibration.GameDetected();
            _FFB.GameDetected();
            _ButtonLed.GameDetected();
        }

        public void EventGameRemoved()
        {
            _DisplayLed.GameRemoved();
            _ITM.GameRemoved();
            _RevLedBase.GameRemoved();
            _RevLedWheel.GameRemoved();
            _FlagLeds.GameRemoved();
            _Vibration.GameRemoved();
            _FFB.GameRemoved();
            _ButtonLed.GameRemoved();
        }

        public void EventTelemetryDataReady(GTDataInfo GameTelemetry)
        {
            // The same GTDataInfo object is handed to each of the eight controllers in turn.
            _DisplayLed.TelemetryDataReady(GameTelemetry);
            _FlagLeds.TelemetryDataReady(GameTelemetry);
            _ITM.TelemetryDataReady(GameTelemetry);
            _RevLedWheel.TelemetryDataReady(GameTelemetry);
            _RevLedBase.TelemetryDataReady(GameTelemetry);
            _Vibration.TelemetryDataReady(GameTelemetry);
            _FFB.TelemetryDataReady(GameTelemetry);
            _ButtonLed.TelemetryDataReady(GameTelemetry);
        }

        public void EventTelemetryDataStopped()
        {
            _DisplayLed.TelemetryDataStopped();
            _ITM.TelemetryDataStopped();
            _RevLedBase.TelemetryDataStopped();
            _RevLedWheel.TelemetryDataStopped();
            _FlagLeds.TelemetryDataStopped();
            _Vibration.TelemetryDataStopped();
            _FFB.TelemetryDataStopped();
            _ButtonLed.TelemetryDataStopped();
        }

        public void EventWheelArrived()
        {
            _DisplayLed.WheelArrived();
            _ITM.WheelArrived();
            _RevLedBase.WheelArrived();
            _RevLedWheel.WheelArrived();
            _FlagLeds.WheelArrived();
            _Vibration.WheelArrived();
            _FFB.WheelArrived();
            _ButtonLed.WheelArrived();
        }

        public void EventWheelRemoved()
        {
            _DisplayLed.WheelRemoved();
            _FlagLeds.WheelRemoved();
            _ITM.WheelRemoved();
            _RevLedBase.WheelRemoved();
            _RevLedWheel.WheelRemoved();
            _Vibration.WheelRemoved();
            _FFB.WheelRemoved();
            _ButtonLed.WheelRemoved();
        }

        public void EventPedalArrived()
        {
            // Pedal arrival and removal are forwarded only to the vibration controller.
            _Vibration.PedalArrived();
        }

        public void EventPedalRemoved()
        {
            _Vibration.PedalRemoved();
        }

        public void Tick(double LastTickTime, double AbsTime, double DeltaTime)
        {
            // LastTickTime is accepted but not passed on, and each controller gets DeltaTime first
            // and AbsTime second, the reverse of this method's parameter order; for example
            // Tick(1.0, 1.5, 0.5) calls Tick(0.5, 1.5) on each controller.
            _DisplayLed.Tick(DeltaTime, AbsTime);
            _FlagLeds.Tick(DeltaTime, AbsTime);
            _RevLedBase.Tick(DeltaTime, AbsTime);
            _RevLedWheel.Tick(DeltaTime, AbsTime);
            _Vibration.Tick(DeltaTime, AbsTime);
            _FFB.Tick(DeltaTime, AbsTime);
            _ButtonLed.Tick(DeltaTime, AbsTime);
            _ITM.Tick(DeltaTime, AbsTime);
        }

        public void FeaturePropertySet(FeaturePropertyAggregation _Profile)
        {
            // Only the features present in the profile are applied

            if (_Profile.HasVibration)
            {
                // A feature whose profile is absent in _Profile is skipped, so its controller
                // keeps the profile it had before. Each applied profile is the object returned by
                // the matching CopyGet property, which calls DeepCopy on the stored profile.
                _Vibration.Profile = _Profile.VibrationCopyGet;
            }

            if (_Profile.HasDisplayLed)
            {
                _DisplayLed.DisplayLedProfile = _Profile.DisplayLedCopyGet;
            }

            if (_Profile.HasDisplayLed)
            {
                _DisplayLed.DisplayLedProfile = _Profile.DisplayLedCopyGet;
            }

            if (_Profile.HasRevLedBase)
            {
                _RevLedBase.RevLedProfile = _Profile.RevLedBaseCopyGet;
            }

            if (_Profile.HasRevLedWheel)
            {

                _RevLedWheel.RevLedProfile = _Profile.RevLedWheelCopyGet;
            }

            if (_Profile.HasItmProfile)
            {
                _ITM.ITMProfile = _Profile.ITMProfileCopyGet;
            }

            if (_Profile.HasFlagLed)
            {
                _FlagLeds.FlagLedsPropertys = _Profile.FlagLedCopyGet;
            }

            if (_Profile.HasDynamicFFB)
            {
                _FFB.Profile = _Profile.DynamicFFBCopyGet;
            }

            if (_Profile.HasButtonLed)
            {
                _ButtonLed.Profile = _Profile.ButtonLedProfileCopyGet;
            }
        }

        /// <summary>
        /// All eight controller fields are assigned only in Construct.
        /// </summary>
        private FeatureControllerDisplayLED _DisplayLed;
        private FeatureControllerFlagLeds _FlagLeds;
        private FeatureControllerITM _ITM;
        private FeatureControllerRevLED _RevLedWheel;
        private FeatureControllerRevLED _RevLedBase;
        private FeatureControllerVibration _Vibration;
        private FeatureControllerFFB _FFB;
        private FeatureControllerButtonLed _ButtonLed; 
    }
}
