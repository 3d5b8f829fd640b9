/*
 * Keeps flag LED settings in sync between a profile handler and a shared LED tab view, in both
 * directions. Profile changes reach the view through the registered PropertyChangedHandler and are
 * written into the view's behavior entries while _IsUpdatingView is raised. User edits are read
 * back from those same entries and sent to the handler in an aggregation that carries only flag
 * LED data. Game detection puts the current game ids into the local profile copy and then
 * refreshes the view. Wheel arrival or removal sets the tab's device capability flags.
 */
using EndorFanatecSdkDll;
using FeatureControl;
using System;
using System.Windows.Input;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;
using System.ComponentModel;

namespace ObriRio
{
    public class PCViewModelFlagLed
    {
        private IVelvalioProfileHandler _ProfileHandler;

        private FlagLedsProfile _FlagLedsPropertys = new FlagLedsProfile();

        /// <summary>
        /// This is true only while UpdateViewFromSettings writes into the view entries, and
        /// OnPropertyChangedViewModel ignores any event raised in that window.
        /// </summary>
        bool _IsUpdatingView = false;

        /// <summary>
        /// These hold the ids from the last EventGameDetected call. They are -1 until a game is
        /// seen and are not reset when the game is removed.
        /// </summary>
        int _MajorId = -1;
        int _MinorId = -1;

        /// <summary>
        /// The change handler is attached to the behavior entries only on the first refresh.
        /// Entries added to the collection after that are never subscribed.
        /// </summary>
        bool _FirstTime = true;
        bool _IsGameDetected;

        private ICommand m_ButtonFlagLedDefaultClicked;

        PCUiUserControlTabLed _PCUiUserControlTabLed = PCUiUserControlTabLed.Instance;

        public PCViewModelFlagLed(IVelvalioProfileHandler profileHandler)
        {
            _ProfileHandler = profileHandler;

            _ProfileHandler.RegisterPropertyChanged(PropertyChangedHandler);

            // This does nothing if the aggregation has no flag LED data. The next line still
            // refreshes from the stored profile, which also attaches the change handlers.
            PropertyChangedHandler(_ProfileHandler.FeaturePropertyGet());

            UpdateViewFromSettings(_FlagLedsPropertys);
        }

        public void PropertyChangedHandler(FeaturePropertyAggregation Propertys)
        {
            if (Propertys.HasFlagLed)
            {
                UpdateViewFromSettings(Propertys.FlagLedCopyGet);
            }
        }

        public void UpdateViewFromSettings(FlagLedsProfile NewPropertys)
        {
            _FlagLedsPropertys = NewPropertys.DeepCopy();
            _IsUpdatingView = true;
            // Writing the profile into the view entries raises their PropertyChanged events. The
            // flag set just before stops those events from being sent back to the profile handler.
            BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingContainer(PCUiUserControlTabLed.ViewFlagLedsBehavior, _FlagLedsPropertys, "LedFlags");
            _IsUpdatingView = false;
            if (_FirstTime == true)
            {
                foreach (var item in PCUiUserControlTabLed.ViewFlagLedsBehavior)
                {
                    item.Value.PropertyChanged += OnPropertyChangedViewModel;
                }
                _FirstTime = false;
            }
        }

        void FlagLedsTelemetryDataListIsExpanded()
        {
            _PCUiUserControlTabLed.FlagLedsTelemetryDataListIsExpanded = Properties.Settings.Default.FlagLedsTelemetryDataListIsExpanded;
        }

        public void EventGameDetected(int MajorId, int MinorId, short GameSupportType)
        {
            _IsGameDetected = true;
            _MajorId = MajorId;
            _MinorId = MinorId;
            // The game id is set only on the local copy and then shown in the view. The profile
            // handler is not told about it.
            _FlagLedsPropertys.SetGameId(MajorId, MinorId);
            UpdateViewFromSettings(_FlagLedsPropertys);
        }

        internal void EventGameRemoved()
        {
            _IsGameDetected = false;
            // The last detected ids are passed again rather than cleared. If no game was ever
            // detected, both ids are -1.
            _FlagLedsPropertys.SetGameId(_MajorId, _MinorId);
            UpdateViewFromSettings(_FlagLedsPropertys);
        }

        private void OnPropertyChangedViewModel(object sender, PropertyChangedEventArgs e)
        {
            if (_IsUpdatingView == false)
            {
                // Ausgelöst vom User auf der Oberfläche
                FlagLedsProfile NewPropertys = BehaviorPropertyFlagLedLEDMVMConverter.GetFlagLeds(PCUiUserControlTabLed.ViewFlagLedsBehavior);
                // Every user edit rebuilds the whole flag LED profile from all view entries, not
                // just the property that changed.
                SetPropertyFlagLedController(NewPropertys);
            }
        }

        public ICommand CommanButtonFlagLedDefaultClicked
        {
            get
            {
                // The command is created on first access and then reused. Its can-execute check
                // always returns true.
                if (m_ButtonFlagLedDefaultClicked == null)
                {
                    m_ButtonFlagLedDefaultClicked = new PCUiCommandRelay(param => this.PrivateLedFlagDefaultSet(),
                                                                            param => true);
                }
                return m_ButtonFlagLedDefaultClicked;
            }
        }

        private void PrivateLedFlagDefaultSet()
        {
            // The defaults go straight to the handler. The view changes only if the handler then
            // calls back PropertyChangedHandler with flag LED data.
            FlagLedsProfile NewPropertys = FlagLedsCreator.CreateDefaulFlagLeds();
            SetPropertyFlagLedController(NewPropertys);
            _PCUiUserControlTabLed.FlagLedsTelemetryDataListIsExpanded = true;
        }

        private void SetPropertyFlagLedController(FlagLedsProfile NewPropertys)
        {
            // All seven constructor arguments are null and only the flag LED copy is filled in, so
            // the aggregation carries no other feature data.
            FeaturePropertyAggregation NewProperty = new FeaturePropertyAggregation(null, null, null, null, null, null, null);
            NewProperty.FlagLedCopySet = NewPropertys;
            _ProfileHandler.FeaturePropertySet(NewProperty);
        }

        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel)
        {
            // A wheel counts as present unless its type is UNINITIALIZED, UNKNOWN or MAX.
            _PCUiUserControlTabLed.DeviceSteeringWheelPresent = (DeviceWheel.Properties.SteeringWheelType != STEERINGWHEEL_TYPE.UNINITIALIZED)
                                                                && (DeviceWheel.Properties.SteeringWheelType != STEERINGWHEEL_TYPE.UNKNOWN)
                                                                && (DeviceWheel.Properties.SteeringWheelType != STEERINGWHEEL_TYPE.MAX);
            // The rim capability flags are updated only when the device exposes a non-zero LED
            // flag interface. Otherwise they keep their earlier values.
            if (IntPtr.Zero != DeviceWheel.LedFlagInterface)
            {
                _PCUiUserControlTabLed.DeviceSteeringWheelSupportsFlagLed = DeviceWheel.Properties.IsLedFlagSupported;
                _PCUiUserControlTabLed.DeviceWheelRimHasPBME = DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected;
                _PCUiUserControlTabLed.DeviceWheelRimHasPBMR = DeviceWheel.Properties.IsWheelRimButtonModuleRallyConnected;
                // Each of these six flags matches exactly one type value, so at most one of them
                // is true at a time.
                _PCUiUserControlTabLed.DeviceWheelRimIsRForm = DeviceWheel.Properties.SteeringWheelType == STEERINGWHEEL_TYPE.CSWRFORMV2;
                _PCUiUserControlTabLed.DeviceWheelRimIsESports = DeviceWheel.Properties.SteeringWheelType == STEERINGWHEEL_TYPE.CSWRFORM;
                _PCUiUserControlTabLed.DeviceWheelRimIsESportsV2 = DeviceWheel.Properties.SteeringWheelType == STEERINGWHEEL_TYPE.CSSWF1ESV2;
                _PCUiUserControlTabLed.DeviceWheelRimIsBentley = DeviceWheel.Properties.SteeringWheelType == STEERINGWHEEL_TYPE.BENTLEY;
                _PCUiUserControlTabLed.DeviceWheelRimIsGTSWX = DeviceWheel.Properties.SteeringWheelType == STEERINGWHEEL_TYPE.GTSWX;
                _PCUiUserControlTabLed.DeviceWheelRimIsBMWM4GT3 = DeviceWheel.Properties.SteeringWheelType == STEERINGWHEEL_TYPE.PSWBMW;
            }
            // The telemetry list's expanded state is restored from saved application settings
            // every time a wheel arrives.
            FlagLedsTelemetryDataListIsExpanded();
        }

        public void EventWheelRemoved()
        {
            // Removal clears every capability flag but leaves the telemetry list's expanded state
            // unchanged.
            _PCUiUserControlTabLed.DeviceSteeringWheelPresent = false;
            _PCUiUserControlTabLed.DeviceSteeringWheelSupportsFlagLed = false;
            _PCUiUserControlTabLed.DeviceWheelRimHasPBME = false;
            _PCUiUserControlTabLed.DeviceWheelRimHasPBMR = false;
            _PCUiUserControlTabLed.DeviceWheelRimIsRForm = false;
            _PCUiUserControlTabLed.DeviceWheelRimIsESports = false;
            _PCUiUserControlTabLed.DeviceWheelRimIsESportsV2 = false;
            _PCUiUserControlTabLed.DeviceWheelRimIsBentley = false;
            _PCUiUserControlTabLed.DeviceWheelRimIsGTSWX = false;
            _PCUiUserControlTabLed.DeviceWheelRimIsBMWM4GT3 = false;
        }
    }
}
