/*
 * Moves vibration and tuning-menu settings between device profile objects and the string-keyed
 * binding container behind the UI, and updates the vibration tab as wheels and pedals connect. The
 * two converter classes copy field by field in both directions. PCViewModelVibration uses them so
 * that profiles from the handler refresh the container, while user edits in the container are
 * rebuilt into a profile and pushed back to the handler. A flag held during each refresh keeps
 * these two paths from feeding each other. Device events track whether a wheel-attached or a
 * USB-attached pedal supplies the pedal shown in the tab.
 */
using System;
using EndorFanatecSdkDll;
using System.ComponentModel;
using System.Collections.Generic;

namespace ObriRio
{
    /// <summary>
    /// Copies every vibration setting between a VibrationProfile and the binding container, using
    /// one container key per profile member across the wheel, brake and throttle sub-profiles.
    /// </summary>
    public class PCViewModelVibrationConverter
    {
        /// <summary>
        /// Writes each profile member into its container entry. The keys used here must match those
        /// read by VibrationProfileFromContainer, or an edit made in the UI would not survive a
        /// round trip through the profile.
        /// </summary>
        public static void VibrationViewModelGet(FeatureControl.VibrationProfile Profile, ref PCControlBindingValueContainer Container)
        {
            Container["SW_ABS_ENABLED"].BoolValue = Profile.SWProfile.ABSEnabled;
            Container["SW_ABS_STRENGTH"].IntValue = Profile.SWProfile.ABSStrength;
            Container["SW_ABS_DURATION"].IntValue = Profile.SWProfile.ABSDuration;
            Container["SW_ENGINE_ENABLED"].BoolValue = Profile.SWProfile.EngineEnabled;
            Container["SW_ENGINE_STRENGTH"].IntValue = Profile.SWProfile.EngineStrength;
            Container["SW_ENGINE_INITIAL_VIBRATION"].IntValue = Profile.SWProfile.EngineInitialVibration;
            Container["SW_REV_LIMITER_ENABLED"].BoolValue = Profile.SWProfile.RevLimiterEnabled;
            Container["SW_REV_LIMITER_STRENGTH"].IntValue = Profile.SWProfile.RevLimiterStrength;
            Container["SW_REV_LIMITER_THRESHOLD"].DoubleValue = Profile.SWProfile.RevLimiterThreshhold;
            Container["SW_ST_ENABLED"].BoolValue = Profile.SWProfile.SuspensionTravelEnabled;
            Container["SW_ST_STRENGTH"].IntValue = Profile.SWProfile.SuspensionTravelStrength;
            Container["SW_ST_THRESHOLD"].DoubleValue = Profile.SWProfile.SuspensionTravelThreshhold;
            Container["SW_TC_ENABLED"].BoolValue = Profile.SWProfile.TractionControlEnabled;
            Container["SW_TC_STRENGTH"].IntValue = Profile.SWProfile.TractionControlStrength;
            Container["SW_TC_DURATION"].IntValue = Profile.SWProfile.TractionControlDuration;
            Container["SW_WHEELLOCK_ENABLED"].BoolValue = Profile.SWProfile.WheelLockEnabled;
            Container["SW_WHEELLOCK_STRENGTH"].IntValue = Profile.SWProfile.WheelLockStrength;
            Container["SW_WHEELSPIN_ENABLED"].BoolValue = Profile.SWProfile.WheelSpinEnabled;
            Container["SW_WHEELSPIN_STRENGTH"].IntValue = Profile.SWProfile.WheelSpinStrength;
            Container["SW_UNDERSTEER_ENABLED"].BoolValue = Profile.SWProfile.UnderSteerEnabled;
            Container["SW_UNDERSTEER_STRENGTH"].IntValue = Profile.SWProfile.UnderSteerStrength;
            Container["SW_UNDERSTEER_FL"].DoubleValue = Profile.SWProfile.UnderSteerFL;
            Container["SW_OVERSTEER_ENABLED"].BoolValue = Profile.SWProfile.OverSteerWheelEnabled;
            Container["SW_OVERSTEER_STRENGTH"].IntValue = Profile.SWProfile.OverSteerStrength;
            Container["SW_OVERSTEER_FL"].DoubleValue = Profile.SWProfile.OverSteerFL;
            // The brake and throttle entries carry only enable flags, thresholds, durations and
            // friction-limit angles, so no strength value is copied for either of them.
            Container["BRAKE_ABS"].BoolValue = Profile.BrakeProfile.ABSEnabled;
            Container["BRAKE_ABS_DURATION"].IntValue = Profile.BrakeProfile.ABSDuration;
            Container["BRAKE_ST"].BoolValue = Profile.BrakeProfile.SuspensionTravelEnabled;
            Container["BRAKE_ST_THRESHOLD"].DoubleValue = Profile.BrakeProfile.SuspensionTravelThreshhold;
            Container["BRAKE_WHEELLOCK"].BoolValue = Profile.BrakeProfile.WheelLockEnabled;
            Container["BRAKE_UNDERSTEER"].BoolValue = Profile.BrakeProfile.UnderSteerEnabled;
            Container["BRAKE_UNDERSTEER_FL"].DoubleValue = Profile.BrakeProfile.UnderSteerFrictionLimitAngle;
            Container["BRAKE_OVERSTEER"].BoolValue = Profile.BrakeProfile.OverSteerEnabled;
            Container["BRAKE_OVERSTEER_FL"].DoubleValue = Profile.BrakeProfile.OverSteerFricitonLimitAngle;
            Container["THROTTLE_REV"].BoolValue = Profile.ThrottleProfile.RevEnabled;
            Container["THROTTLE_REV_THRESHOLD"].DoubleValue = Profile.ThrottleProfile.RevThreshhold;
            Container["THROTTLE_ST"].BoolValue = Profile.ThrottleProfile.SuspensionTravelEnabled;
            Container["THROTTLE_ST_THRESHOLD"].DoubleValue = Profile.ThrottleProfile.SuspensionTravelThreshhold;
            Container["THROTTLE_WHEELSPIN"].BoolValue = Profile.ThrottleProfile.WheelSpinEnabled;
            Container["THROTTLE_UNDERSTEER"].BoolValue = Profile.ThrottleProfile.UnderSteerEnabled;
            Container["THROTTLE_UNDERSTEER_FL"].DoubleValue = Profile.ThrottleProfile.UnderSteerFrictionLimitAngle;
            Container["THROTTLE_OVERSTEER"].BoolValue = Profile.ThrottleProfile.OverSteerEnabled;
            Container["THROTTLE_OVERSTEER_FL"].DoubleValue = Profile.ThrottleProfile.OverSteerFrictionLimitAngle;

        }

        public static FeatureControl.VibrationProfile VibrationProfileFromContainer(PCControlBindingValueContainer Container)
        {
            // The nested initializers assign into the SWProfile, BrakeProfile and ThrottleProfile
            // instances that the VibrationProfile constructor already created, rather than
            // replacing them. Members not listed keep their constructor values.
            FeatureControl.VibrationProfile vibrationprofile = new FeatureControl.VibrationProfile
            {
                SWProfile =
                {
                    ABSEnabled = Container["SW_ABS_ENABLED"].BoolValue,
                    ABSStrength = Container["SW_ABS_STRENGTH"].IntValue,
                    ABSDuration = Container["SW_ABS_DURATION"].IntValue,
                    EngineEnabled = Container["SW_ENGINE_ENABLED"].BoolValue,
                    EngineStrength = Container["SW_ENGINE_STRENGTH"].IntValue,
                    EngineInitialVibration = Container["SW_ENGINE_INITIAL_VIBRATION"].IntValue,
                    RevLimiterEnabled = Container["SW_REV_LIMITER_ENABLED"].BoolValue,
                    RevLimiterStrength = Container["SW_REV_LIMITER_STRENGTH"].IntValue,
                    RevLimiterThreshhold = Container["SW_REV_LIMITER_THRESHOLD"].DoubleValue,
                    SuspensionTravelEnabled = Container["SW_ST_ENABLED"].BoolValue,
                    SuspensionTravelStrength = Container["SW_ST_STRENGTH"].IntValue,
                    SuspensionTravelThreshhold = Container["SW_ST_THRESHOLD"].DoubleValue,
                    TractionControlEnabled = Container["SW_TC_ENABLED"].BoolValue,
                    TractionControlStrength = Container["SW_TC_STRENGTH"].IntValue,
                    TractionControlDuration = Container["SW_TC_DURATION"].IntValue,
                    WheelLockEnabled = Container["SW_WHEELLOCK_ENABLED"].BoolValue,
                    WheelLockStrength = Container["SW_WHEELLOCK_STRENGTH"].IntValue,
                    WheelSpinEnabled = Container["SW_WHEELSPIN_ENABLED"].BoolValue,
                    WheelSpinStrength = Container["SW_WHEELSPIN_STRENGTH"].IntValue,
                    UnderSteerEnabled = Container["SW_UNDERSTEER_ENABLED"].BoolValue,
                    UnderSteerStrength = Container["SW_UNDERSTEER_STRENGTH"].IntValue,
                    UnderSteerFL = Container["SW_UNDERSTEER_FL"].DoubleValue,
                    OverSteerWheelEnabled = Container["SW_OVERSTEER_ENABLED"].BoolValue,
                    OverSteerStrength = Container["SW_OVERSTEER_STRENGTH"].IntValue,
                    OverSteerFL = Container["SW_OVERSTEER_FL"].DoubleValue,
                },
                BrakeProfile =
                {
                    ABSEnabled = Container["BRAKE_ABS"].BoolValue,
                    ABSDuration = Container["BRAKE_ABS_DURATION"].IntValue,
                    SuspensionTravelEnabled = Container["BRAKE_ST"].BoolValue,
                    SuspensionTravelThreshhold = Container["BRAKE_ST_THRESHOLD"].DoubleValue,
                    WheelLockEnabled = Container["BRAKE_WHEELLOCK"].BoolValue,
                    UnderSteerEnabled = Container["BRAKE_UNDERSTEER"].BoolValue,
                    UnderSteerFrictionLimitAngle = Container["BRAKE_UNDERSTEER_FL"].DoubleValue,
                    OverSteerEnabled = Container["BRAKE_OVERSTEER"].BoolValue,
                    OverSteerFricitonLimitAngle = Container["BRAKE_OVERSTEER_FL"].DoubleValue,
                },
                ThrottleProfile =
                {
                    RevEnabled = Container["THROTTLE_REV"].BoolValue,
                    RevThreshhold = Container["THROTTLE_REV_THRESHOLD"].DoubleValue,
                    SuspensionTravelEnabled = Container["THROTTLE_ST"].BoolValue,
                    SuspensionTravelThreshhold = Container["THROTTLE_ST_THRESHOLD"].DoubleValue,
                    WheelSpinEnabled = Container["THROTTLE_WHEELSPIN"].BoolValue,
                    UnderSteerEnabled = Container["THROTTLE_UNDERSTEER"].BoolValue,
                    UnderSteerFrictionLimitAngle = Container["THROTTLE_UNDERSTEER_FL"].DoubleValue,
                    OverSteerEnabled = Container["THROTTLE_OVERSTEER"].BoolValue,
                    OverSteerFrictionLimitAngle = Container["THROTTLE_OVERSTEER_FL"].DoubleValue,
                }
            };
            return vibrationprofile;
        }
    }
    /// <summary>
    /// Copies the tuning menu values between a FeaturePropertyTuningMenu and the binding container
    /// under short keys, rescaling or normalizing a few of them along the way.
    /// </summary>
    public class PCViewModelTuningMenuModelConverter
    {
        public static void TuningMenuViewModelGet(FeatureControl.FeaturePropertyTuningMenu TMData, ref PCControlBindingValueContainer Container, int TorqueMode, bool IsPodiumDD, bool UnknownSteeringWheel)
        {
            // Only a TorqueMode of exactly 15 sets this flag, and the flag decides below whether
            // FFS is shown when IsPodiumDD is set.
            bool useFFSafetyByOffset = (TorqueMode == 15);

            // SEN is shown ten times larger than it is stored, so a stored 90 appears as 900;
            // TuningMenuDataFromContainer divides by 10 again.
            Container["SEN"].IntValue = TMData.SEN * 10;
            Container["FF"].IntValue = TMData.FF;
            Container["FUL"].IntValue = TMData.FUL;
            // When IsPodiumDD is set, FFS shows 0 if the wheel is unknown or TorqueMode is not 15.
            // For example, TorqueMode 15 with a known wheel shows TMData.FFS, while TorqueMode 7
            // shows 0. Without IsPodiumDD, the stored value is shown.
            if ((IsPodiumDD && UnknownSteeringWheel) || (IsPodiumDD && !useFFSafetyByOffset))
            {
                Container["FFS"].IntValue = 0;
            }
            else
            {
                Container["FFS"].IntValue = TMData.FFS;
            }
            // Any nonzero SHO is shown as 100, so the UI only ever sees 0 or 100.
            Container["SHO"].IntValue = (TMData.SHO != 0) ? 100 : 0;
            Container["BLI"].IntValue = TMData.BLI;
            Container["DRI"].IntValue = TMData.DRI;
            Container["FOR"].IntValue = TMData.FOR;
            Container["BRF"].IntValue = TMData.BRF;
            Container["SPR"].IntValue = TMData.SPR;
            Container["DPR"].IntValue = TMData.DPR;
            Container["NDP"].IntValue = TMData.NDP;
            Container["NFR"].IntValue = TMData.NFR;
            Container["FEI"].IntValue = TMData.FEI;
            Container["MPS"].IntValue = TMData.MPS;
            Container["APM"].IntValue = TMData.APM;
            Container["INT"].IntValue = TMData.INT;
            Container["NIN"].IntValue = TMData.NIN;
            Container["CBP"].IntValue = TMData.CBP;
            Container["BIL"].IntValue = TMData.BIL;
            Container["ROT"].IntValue = TMData.ROT;
            Container["SETUPIDX"].IntValue = TMData.SetupIDX;
            Container["InStandardMode"].BoolValue = TMData.IsInStandardMode;
        }

        /// <summary>
        /// Builds a new tuning menu from the container, narrowing each integer entry to the byte or
        /// signed-byte type of its member.
        /// </summary>
        public static FeatureControl.FeaturePropertyTuningMenu TuningMenuDataFromContainer(PCControlBindingValueContainer Container)
        {
            // SEN uses integer division, so 905 in the container gives 90. SHO becomes 100 for any
            // nonzero value. DRI is cast to SByte and can keep a negative number. MaxTorqueOutput
            // is read although TuningMenuViewModelGet never writes that entry, so it takes
            // whatever the container already holds under that key.
            return new FeatureControl.FeaturePropertyTuningMenu()
            {
                SEN = (Byte)(Container["SEN"].IntValue / 10),
                FF = (Byte)Container["FF"].IntValue,
                FUL = (Byte)Container["FUL"].IntValue,
                FFS = (Byte)Container["FFS"].IntValue,
                SHO = (Container["SHO"].IntValue != 0) ? (Byte)100 : (Byte)0,
                BLI = (Byte)Container["BLI"].IntValue,
                DRI = (SByte)Container["DRI"].IntValue,
                FOR = (Byte)Container["FOR"].IntValue,
                BRF = (Byte)Container["BRF"].IntValue,
                SPR = (Byte)Container["SPR"].IntValue,
                DPR = (Byte)Container["DPR"].IntValue,
                NDP = (Byte)Container["NDP"].IntValue,
                NFR = (Byte)Container["NFR"].IntValue,
                FEI = (Byte)Container["FEI"].IntValue,
                MPS = (Byte)Container["MPS"].IntValue,
                APM = (Byte)Container["APM"].IntValue,
                INT = (Byte)Container["INT"].IntValue,
                NIN = (Byte)Container["NIN"].IntValue,
                CBP = (Byte)Container["CBP"].IntValue,
                BIL = (Byte)Container["BIL"].IntValue,
                ROT = (Byte)Container["ROT"].IntValue,
                SetupIDX = (Byte)Container["SETUPIDX"].IntValue,
                IsInStandardMode = Container["InStandardMode"].BoolValue,
                MaxTorqueOutput = Container["MaxTorqueOutput"].DoubleValue,
            };
        }
        }

    /// <summary>
    /// View model for the vibration tab. It keeps the tab's binding container in step with the
    /// profile handler and updates the tab's device fields as wheels and pedals come and go.
    /// </summary>
    public class PCViewModelVibration
	{
		#region member
		/// <summary>
		/// Both source and sink of the vibration profile: it is read at construction and on each
		/// reset, and written whenever the user edits a setting.
		/// </summary>
		private FeatureControl.IVelvalioProfileHandler _ProfileHandler;
        private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;

        /// <summary>
        /// The tab singleton, captured when this object is created; device events write their
        /// display fields through it.
        /// </summary>
        PCUiUserControlTabVibration m_PCUiUserControlTabVibration = PCUiUserControlTabVibration.Instance;

        /// <summary>
        /// The Arrived flags record that a wheel or a USB pedal is connected, while the Active
        /// flags record which path supplies the pedal shown in the tab.
        /// </summary>
        private bool m_IsWheelArrived = false;
        private bool m_IsPedalUsbArrived = false;

        private bool m_IsPedalViaUsbActive = false;
        private bool m_IsPedalViaWheelActive = false;

        /// <summary>
        /// Rumble support is remembered per source, so that when one pedal source is removed the
        /// other can take over as the active one.
        /// </summary>
        private bool m_IsWheelRumbleSupported = false;
        private bool m_IsPedalRumbleViaWheelSupported = false;
        private bool m_IsPedalRumbleViaUsbSupported = false;
        private short m_PedalViaUsbType;
        private short m_PedalViaWheelType;
        int m_BrakeVibrationStrength = 0;
        int m_ThrottleVibrationStrength = 0;
        int m_WheelVibrationStrength = 0;
        int m_BrakeVibrationSustain = 0;
        int m_WheelVibrationSustain = 0;

        /// <summary>
        /// Set only while UpdateViewFromSettings writes the container, so that
        /// OnPropertyChangedViewModel ignores the change notifications raised by that writing.
        /// </summary>
        private bool _IsUpdatingView = false;
        #endregion
        #region Constructor
        /// <summary>
        /// Order matters here. The handler is registered first, then the current properties fill
        /// the container, and only after that are the UI change handlers attached, so this initial
        /// fill does not write back to the handler.
        /// </summary>
        public PCViewModelVibration(FeatureControl.IVelvalioProfileHandler profileHandler)
        {
            _ProfileHandler = profileHandler;
            _ProfileHandler.RegisterPropertyChanged(this.PropertyChangedHandler);
            PropertyChangedHandler(_ProfileHandler.FeaturePropertyGet());
            RegisterForUIChanges();
        }
        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
        }
        #endregion
        #region Property for ViewModel
        /// <summary>
        /// Ignores aggregations without vibration data; otherwise it refreshes the container from
        /// the profile copy the aggregation carries.
        /// </summary>
        public void PropertyChangedHandler(FeatureControl.FeaturePropertyAggregation Propertys)
        {
            if (Propertys.HasVibration)
            {
                UpdateViewFromSettings(Propertys.VibrationCopyGet);
            }
        }
        public void SetPropertys(FeatureControl.VibrationProfile Vibration)
        {
            // All seven constructor arguments are null and only the vibration copy is set, so the
            // aggregation carries nothing but the vibration profile.
            FeatureControl.FeaturePropertyAggregation propertys = new FeatureControl.FeaturePropertyAggregation(null, null, null, null, null, null, null);
            propertys.VibrationCopySet = Vibration;
            _ProfileHandler.FeaturePropertySet(propertys);
        }
        #endregion

        #region handle UI internal
        private void RegisterForUIChanges()
        {
            // Every entry of the shared ItemSettings container gets the same handler, so a change
            // to any single setting resends the whole profile.
            foreach (KeyValuePair<string, ControlBindingValue> entry in PCUiUserControlTabVibration.ItemSettings)
            {
                entry.Value.PropertyChanged += this.OnPropertyChangedViewModel;
            }
            // Each default-button command can always execute and resets only its own sub-profile.
            PCUiUserControlTabVibration.Instance.CommanButtonVibrationWheelDefaultClicked = new PCUiCommandRelay(
               (param) => this.ResetWheelSettings(),
               (param) => true
               );
            PCUiUserControlTabVibration.Instance.CommanButtonVibrationPedalThrottleDefaultClicked = new PCUiCommandRelay(
               (param) => this.ResetThrottleSettings(),
               (param) => true
               );
            PCUiUserControlTabVibration.Instance.CommanButtonVibrationPedalBrakeDefaultClicked = new PCUiCommandRelay(
               (param) => this.ResetBrakeSettings(),
               (param) => true
               );
        }
        #endregion

        #region Event handler from view
        private void OnPropertyChangedViewModel(object sender, PropertyChangedEventArgs e)
        {
            if (!_IsUpdatingView)
            {

                // The whole profile is rebuilt from the container on every change, rather than
                // patching the one value that changed.
                FeatureControl.VibrationProfile profile = PCViewModelVibrationConverter.VibrationProfileFromContainer(PCUiUserControlTabVibration.ItemSettings);
                SetPropertys(profile);
            }
        }
        #endregion

        #region update view
        private void UpdateViewFromSettings(FeatureControl.VibrationProfile Profile)
        {
            // Without this guard, each entry written below could trigger
            // OnPropertyChangedViewModel and send the handler a profile rebuilt from a
            // half-updated container.
            _IsUpdatingView = true;
            PCViewModelVibrationConverter.VibrationViewModelGet(Profile, ref PCUiUserControlTabVibration.ItemSettings);
            _IsUpdatingView = false;
        }
        private void ResetWheelSettings()
        {
            // Works on the profile copy from the handler, and a null copy means there is nothing
            // to reset. Replacing only SWProfile with a default instance leaves the brake and
            // throttle settings as they are.
            var profile = _ProfileHandler.FeaturePropertyGet().VibrationCopyGet;
            if (profile == null) return;
            profile.SWProfile = new FeatureControl.VibrationSWProfile();
            this.SetPropertys(profile);
        }

        private void ResetBrakeSettings()
        {
            var profile = _ProfileHandler.FeaturePropertyGet().VibrationCopyGet;
            if (profile == null) return;
            // As with the wheel reset, only the brake sub-profile is replaced, and the wheel and
            // throttle settings are sent back unchanged.
            profile.BrakeProfile = new FeatureControl.VibrationBrakeProfile();
            this.SetPropertys(profile);
        }

        private void ResetThrottleSettings()
        {
            var profile = _ProfileHandler.FeaturePropertyGet().VibrationCopyGet;
            if (profile == null) return;
            profile.ThrottleProfile = new FeatureControl.VibrationThrottleProfile();
            this.SetPropertys(profile);
        }

        #endregion

        public void Uninitialize()
        {
        }

        #region Handling Device Changes
        /// <summary>
        /// Repeated arrivals are ignored until EventWheelRemoved clears m_IsWheelArrived.
        /// </summary>
        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel)
        {
            if (m_IsWheelArrived) return;
            m_IsWheelArrived = true;
            short rimTypeAlternative = PCUtilDevice.WheelRimAlternativeTypeGet(DeviceWheel.Properties.SteeringWheelType, DeviceWheel.Properties.WheelModuleType);

            m_PCUiUserControlTabVibration.DeviceSteeringWheelType = DeviceWheel.Properties.SteeringWheelType;
            m_PCUiUserControlTabVibration.DeviceSteeringWheelName = PCUtilDevice.WheelRimNameGet(DeviceWheel.Properties.SteeringWheelType, rimTypeAlternative);
            m_PCUiUserControlTabVibration.DeviceSteeringWheelSupported = DeviceWheel.Properties.IsWheelRumbleSupported;
            m_PedalViaWheelType = DeviceWheel.Properties.WheelPedalType;
            // The wheel supplies the pedal shown in the tab unless a USB pedal is active. The
            // wheel is also used when its pedal type equals the UNINITIALIZED or UNKNOWN value
            // compared here.
            if ((!m_IsPedalViaUsbActive) || m_PedalViaWheelType == (short)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED
                || m_PedalViaWheelType == (short)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN)
            {
                m_PCUiUserControlTabVibration.DevicePedalType = DeviceWheel.Properties.WheelPedalType;
                m_PCUiUserControlTabVibration.DevicePedalName = PCUtilDevice.PedalsNameGet(DeviceWheel.Properties.WheelPedalType);
                m_PCUiUserControlTabVibration.DevicePedalBrakeSupported = DeviceWheel.Properties.IsPedalRumbleBrakeSupported;
                m_PCUiUserControlTabVibration.DevicePedalThrottleSupported = DeviceWheel.Properties.IsPedalRumbleThrottleSupported;
            }
            m_IsWheelRumbleSupported = DeviceWheel.Properties.IsWheelRumbleSupported;
            // Pedal rumble through the wheel counts as supported when either the throttle or the
            // brake supports it.
            m_IsPedalRumbleViaWheelSupported = DeviceWheel.Properties.IsPedalRumbleThrottleSupported | DeviceWheel.Properties.IsPedalRumbleBrakeSupported;
        }

        public void EventWheelRemoved()
        {
            m_IsWheelArrived = false;
            m_IsPedalViaWheelActive = false;
            m_IsPedalRumbleViaWheelSupported = false;
            m_IsWheelRumbleSupported = false;
            m_PCUiUserControlTabVibration.DeviceSteeringWheelType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN;
            m_PCUiUserControlTabVibration.DeviceSteeringWheelSupported = false;
            m_PCUiUserControlTabVibration.DeviceSteeringWheelName = "Not Available";
            // Falls back to the USB pedal's type if one is connected, and in that case the brake
            // and throttle support flags keep their current values.
            if (m_IsPedalUsbArrived)
            {
                m_PCUiUserControlTabVibration.DevicePedalType = m_PedalViaUsbType;
            }
            else
            {
                m_PCUiUserControlTabVibration.DevicePedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNKNOWN;
                m_PCUiUserControlTabVibration.DevicePedalBrakeSupported = false;
                m_PCUiUserControlTabVibration.DevicePedalThrottleSupported = false;
            }
            m_PCUiUserControlTabVibration.DevicePedalName = PCUtilDevice.PedalsNameGet(m_PCUiUserControlTabVibration.DevicePedalType);
            // With the wheel gone, a USB pedal that supports rumble becomes the active pedal
            // source.
            if (m_IsPedalRumbleViaUsbSupported) m_IsPedalViaUsbActive = true;
        }

        public void EventPedalArrived(EfsdDevice DevicePedal, bool IsViaWheel)
        {
            // Only pedals connected directly are handled here, since pedals reached through the
            // wheel are set up in EventWheelArrived. A second USB arrival is ignored until
            // EventPedalRemoved runs.
            if (IsViaWheel) return;
            if (m_IsPedalUsbArrived) return;
            EfsdDevicePedal devicePedal = (EfsdDevicePedal)DevicePedal;
            m_IsPedalUsbArrived = true;
            m_PedalViaUsbType = devicePedal.Properties.PedalType;
            // USB rumble counts as supported when the device exposes a non-zero rumble interface
            // pointer.
            m_IsPedalRumbleViaUsbSupported = devicePedal.RumblePedalViaUsbInterface != IntPtr.Zero;
            // The USB pedal takes over the tab's pedal fields only if pedals via the wheel are not
            // already the active source.
            if (m_IsPedalRumbleViaUsbSupported && !m_IsPedalViaWheelActive)
            {
                m_IsPedalViaUsbActive = true;
                m_PCUiUserControlTabVibration.DevicePedalType = m_PedalViaUsbType;
                m_PCUiUserControlTabVibration.DevicePedalName = PCUtilDevice.PedalsNameGet(m_PedalViaUsbType);
                m_PCUiUserControlTabVibration.DevicePedalBrakeSupported = devicePedal.Properties.IsPedalRumbleBrakeSupported;
                m_PCUiUserControlTabVibration.DevicePedalThrottleSupported = devicePedal.Properties.IsPedalRumbleThrottleSupported;
            }
        }
        public void EventPedalRemoved()
        {
            m_IsPedalUsbArrived = false;
            m_IsPedalViaUsbActive = false;
            m_IsPedalRumbleViaUsbSupported = false;
            // Shows the wheel's pedal type if a wheel is present, but both rumble support flags
            // are cleared either way.
            if (m_IsWheelArrived)
            {
                m_PCUiUserControlTabVibration.DevicePedalType = m_PedalViaWheelType;
            }
            else
            {
                m_PCUiUserControlTabVibration.DevicePedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNKNOWN;
            }
            m_PCUiUserControlTabVibration.DevicePedalName = PCUtilDevice.PedalsNameGet(m_PCUiUserControlTabVibration.DevicePedalType);
            m_PCUiUserControlTabVibration.DevicePedalBrakeSupported = false;
            m_PCUiUserControlTabVibration.DevicePedalThrottleSupported = false;
            // Mirrors EventWheelRemoved: with the USB pedal gone, the wheel becomes the active
            // pedal source if it supports pedal rumble.
            if (m_IsPedalRumbleViaWheelSupported) m_IsPedalViaWheelActive = true;
        }
        #endregion
        #region Event handling Telemetry and Games
        public void EventGameDetected(int MajorId, int MinorId, short GameSupportType)
        {
            // Rebuilds the tab's settings for the detected game's ids before the game's support
            // type is stored.
            m_PCUiUserControlTabVibration.VibrationSettingsBuild(MajorId, MinorId);
            m_PCUiUserControlTabVibration.GameSupportType = GameSupportType;
        }

        public void EventGameRemoved()
        {

        }

        public void EventTelemetryDataReady()
        {

        }

        public void EventTelemetryDataStopped()
        {


        }
        #endregion
    }

}
