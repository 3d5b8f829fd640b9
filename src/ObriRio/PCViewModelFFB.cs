/*
 * Keeps the dynamic force-feedback menu and the profile handler in step in both directions.
 * Changes from the handler arrive through PropertyChangedHandler and are written into the menu
 * items while _IsUpdatingView is set, so those writes do not echo back. Edits made in the menu go
 * through OnPropertyChangedViewModel, which rebuilds a whole profile and sends it out through
 * SetPropertys. Wheel and game events only set the menu's display fields.
 */
using EndorFanatecSdkDll;
using FeatureControl;
using System.ComponentModel;


namespace ObriRio
{
    public class PCViewModelFFB
    {
        private PCUiUserControlTabDynamicFfbMenu m_PCUiUserControlTabDynamicFfbMenu = PCUiUserControlTabDynamicFfbMenu.Instance;
        private PCUiUserControlFlyoutSettings m_PCUiUserControlFlyoutSettings = PCUiUserControlFlyoutSettings.Instance;
        private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;

        private IVelvalioProfileHandler _ProfileHandler = null;
        private bool m_IsWheelArrived = false;
        private bool _IsUpdatingView = false;

        public PCViewModelFFB(IVelvalioProfileHandler profileHandler)
        {
            _ProfileHandler = profileHandler;
            // Registers for changes first and then pushes the current properties, so the menu
            // starts filled. Item handlers are attached only afterwards, so this first fill raises
            // no updates back.
            _ProfileHandler.RegisterPropertyChanged(PropertyChangedHandler);
            PropertyChangedHandler(_ProfileHandler.FeaturePropertyGet());
            /* register ui changes */
            RegisterForUIChanges();
        }

        private void RegisterForUIChanges()
        {
            /* register value changes made by the UI. */
            foreach (var entry in PCUiUserControlTabDynamicFfbMenu.ItemSettings)
            {
                // Only entries present in ItemSettings at this point are subscribed.
                entry.Value.PropertyChanged += OnPropertyChangedViewModel;
            }

            // The Default button can always run, and it sends a newly constructed profile.
            PCUiUserControlTabDynamicFfbMenu.Instance.CommandButtonDefaultClicked = new PCUiCommandRelay(
                param =>
                {
                    Reset();
                },
                param =>
                {
                    return true;
                });
        }

        private void Reset()
        {
            FeaturePropertyDynamicFFB Profile = new FeaturePropertyDynamicFFB();
            SetPropertys(Profile);
        }

        private void OnPropertyChangedViewModel(object sender, PropertyChangedEventArgs e)
        {
            /* if we are updating the view, do not send the property changed event. */
            if (false == _IsUpdatingView)
            {
                /* here was an ui value was set, update the settings. */
                var profile = PCViewModelFFBConverter.FFBProfileFromContainer(PCUiUserControlTabDynamicFfbMenu.ItemSettings);
                // The whole profile is rebuilt from every item, so changing one item sends all
                // dynamic FFB values.
                SetPropertys(profile);
            }
        }

        /// <summary>
        /// Aggregations without a dynamic FFB part are ignored.
        /// </summary>
        public void PropertyChangedHandler(FeaturePropertyAggregation Propertys)
        {
            /* value was set by the settings ui. */
            if (true == Propertys.HasDynamicFFB)
            {
                UpdateViewFromSettings(Propertys.DynamicFFBCopyGet);
            }
        }

        public void UpdateViewFromSettings(FeaturePropertyDynamicFFB Profile)
        {
            // Item changes raised during this conversion see the flag and are not sent back to the
            // handler.
            _IsUpdatingView = true;
            PCViewModelFFBConverter.FFBViewModelGet(Profile, ref PCUiUserControlTabDynamicFfbMenu.ItemSettings);
            _IsUpdatingView = false;
        }

        public void SetPropertys(FeaturePropertyDynamicFFB Profile)
        {
            // Only the dynamic FFB part is filled in; the other six slots are passed as null.
            FeaturePropertyAggregation Aggregation = new FeaturePropertyAggregation(null, null, null, null, null, null, null);
            Aggregation.DynamicFFBCopySet = Profile;
            _ProfileHandler.FeaturePropertySet(Aggregation);
        }

        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            // Each Initialize adds one subscription, and Uninitialize removes one. They need to be
            // called in pairs, or the menu would react more than once per unit change.
            m_PCUiUserControlFlyoutSettings.UnitChanged += m_PCUiUserControlTabDynamicFfbMenu.SpeedUnitSetAndUpdate;
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
        }

        public void Uninitialize()
        {
            m_PCUiUserControlFlyoutSettings.UnitChanged -= m_PCUiUserControlTabDynamicFfbMenu.SpeedUnitSetAndUpdate;
        }

        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel)
        {
            m_IsWheelArrived = true;

            // The name and transducer support both come from the base type together with the wheel
            // type.
            m_PCUiUserControlTabDynamicFfbMenu.DeviceName = PCUtilDevice.WheelBaseNameGet(DeviceWheel.Properties.BaseType, DeviceWheel.Properties.WheelType);
            m_PCUiUserControlTabDynamicFfbMenu.IsDeviceDetected = true;
            m_PCUiUserControlTabDynamicFfbMenu.IsTransducerSupported = PCUtilDevice.IsWheelBaseTransducerSupported(DeviceWheel.Properties.BaseType, DeviceWheel.Properties.WheelType);
        }

        public void EventWheelRemoved()
        {
            m_IsWheelArrived = false;

            m_PCUiUserControlTabDynamicFfbMenu.DeviceName = "Not Available";
            m_PCUiUserControlTabDynamicFfbMenu.IsDeviceDetected = false;
            m_PCUiUserControlTabDynamicFfbMenu.IsTransducerSupported = false;
        }

        public void EventGameDetected(int MajorId, int MinorId, short GameSupportType)
        {
            // Only the support type reaches the menu; MajorId and MinorId are not used.
            m_PCUiUserControlTabDynamicFfbMenu.GameSupportType = GameSupportType;
        }

        public void EventGameRemoved()
        {
            // The menu receives -1 when the game is removed.
            m_PCUiUserControlTabDynamicFfbMenu.GameSupportType = -1;
        }

        public void EventTelemetryDataReady()
        {
        }

        public void EventTelemetryDataStopped()
        {

        }


        private void PrivateDamperSet()
        {
        }
    }
}
