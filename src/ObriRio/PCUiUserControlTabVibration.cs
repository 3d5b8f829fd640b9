/*
 * Holds the view-model state for the vibration settings tab. It keeps a static container of named
 * vibration settings for the steering wheel, brake pedal and throttle pedal, plus bindable flags
 * that tell the view which effects the selected game's telemetry can drive. The static Instance
 * runs the constructor, which registers every setting with its default value, label, display type
 * and a running order index. VibrationSettingsBuild finds a game from explicit ids or from the
 * active profile in the save/load tab, reads that game's telemetry list from the game config XML,
 * and sets the support flags from it. Each property setter raises a change notification, and the
 * three section-expanded flags are also saved into the application settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Derives from PCUiModelBase, whose OnPropertyChanged each setter here calls right after
    /// storing its value, with no equality check first.
    /// </summary>
    public class PCUiUserControlTabVibration : PCUiModelBase
    {
        /// <summary>
        /// Static and shared by every instance. It must stay declared above Instance: static field
        /// initializers run in textual order, so moving it below would leave it null when the
        /// Instance initializer runs the constructor, and the first XmlAddElement call would throw.
        /// </summary>
        public static PCControlBindingValueContainer ItemSettings = new PCControlBindingValueContainer("Vibration");

        /// <summary>
        /// Version text for the view, filled from APP.APP_VERSION in the constructor.
        /// </summary>
        private string m_VelvalioVersion;
        /// <summary>
        /// Both warning visibilities start Hidden, so no telemetry warning shows until one of their
        /// setters changes it.
        /// </summary>
        private Visibility m_IconTelemetryWarningVisibility = Visibility.Hidden;
        private Visibility m_TelemetryWarningVisibility = Visibility.Hidden;

        /// <summary>
        /// Expanded state of the three collapsible sections; the matching properties copy each
        /// change into the application settings.
        /// </summary>
        private bool m_VibrationSteeringWheelIsExpanded;
        private bool m_VibrationPedalBrakeIsExpanded;
        private bool m_VibrationPedalThrottleIsExpanded;

        /// <summary>
        /// Device capability values start as unsupported with type 0; this class only stores and
        /// reports them.
        /// </summary>
        private bool m_DeviceSteeringWheelSupported = false;
        private short m_DeviceSteeringWheelType = 0;
        private bool m_DevicePedalThrottleSupported = false;
        private bool m_DevicePedalBrakeSupported = false;
        private short m_DevicePedalType = 0;

        /// <summary>
        /// Device names read "Not Available" until set, and GameSupportType starts at -1.
        /// </summary>
        private string m_DeviceSteeringWheelName = "Not Available";
        private string m_DevicePedalName = "Not Available";
        private short m_GameSupportType = -1;
        private bool m_IsCustomGameProfile = false;
        private string m_TextblockWarning = "";
        /// <summary>
        /// The telemetry-driven flags start true, so every effect shows before
        /// VibrationSettingsBuild runs, while the in-game flags start false. The no-game branch of
        /// VibrationSettingsBuild restores exactly these values.
        /// </summary>
        private bool m_IsWheelSpinSupported = true;
        private bool m_IsSuspensionTravelSupported = true;
        private bool m_IsABSSupported     = true;
        private bool m_IsTractionControlSupported = true;
        private bool m_IsUnderOverSteerSupported  = true;
        private bool m_IsWheelSpinAndLockSupportedInGame = false;
        private bool m_IsEngineVibrationSupportedInGame = false;
        private bool m_IsRevLimiterVibrationSupportedInGame = false;

        /// <summary>
        /// Created during static initialization, after ItemSettings, so the full settings list is
        /// registered when the class is first used.
        /// </summary>
        public static PCUiUserControlTabVibration Instance = new PCUiUserControlTabVibration();

        public PCUiUserControlTabVibration()
        {
            // ItemOrder is never reset between groups, so order indexes run on across all three:
            // the 25 steering-wheel entries take 0 to 24, the 9 brake entries 25 to 33 and the 9
            // throttle entries 34 to 42.
            int ItemOrder = 0;
            // The SteeringWheel element is added before any SW_ key, in the same way that the
            // Brake and Throttle calls further down come before their groups.
            ItemSettings.XmlAddElement("Vibration", "SteeringWheel");

            //------------------------------------------------------------------------------------------------------------------------------------------------------
            // Steering Wheel
            //------------------------------------------------------------------------------------------------------------------------------------------------------

            ItemSettings.TryAdd("SW_ABS_ENABLED", new ControlBindingValue(true, typeof(bool), "", "",                                            "ABS Vibration",             CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            // Every steering-wheel key shares the SW_ prefix that the wheel default action passes
            // to DefaultValuesApply, so new wheel keys should keep that prefix to match the same
            // string. Each effect is an enable toggle followed by its tuning values.
            ItemSettings.TryAdd("SW_ABS_STRENGTH", new ControlBindingValue(0, typeof(int), "", "",                                               "Vibration Strength",        CBVDisplayType.REGULAR,    "", "",              null, ItemOrder++));
            // Durations use the MS display type; 500 is also the default for SW_TC_DURATION and
            // BRAKE_ABS_DURATION.
            ItemSettings.TryAdd("SW_ABS_DURATION", new ControlBindingValue(500, typeof(int), "", "",                                             "Vibration Duration",        CBVDisplayType.MS,         "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("SW_ENGINE_ENABLED", new ControlBindingValue(true, typeof(bool), "", "",                                         "Engine Vibration",          CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("SW_ENGINE_STRENGTH", new ControlBindingValue(0, typeof(int), "", "",                                            "Vibration Strength",        CBVDisplayType.REGULAR,    "", "",              null, ItemOrder++));
            // One of only two entries whose third and fourth arguments are filled, both naming
            // SteeringWheel; the other is SW_ST_ENABLED.
            ItemSettings.TryAdd("SW_ENGINE_INITIAL_VIBRATION", new ControlBindingValue(0, typeof(int), "InitialVibration", "SteeringWheel",     "Initial Vibration",         CBVDisplayType.PERCENTAGE, "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("SW_REV_LIMITER_ENABLED", new ControlBindingValue(true, typeof(bool), "", "",                                     "Rev Limiter Vibration",     CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            // Rev limiter is the only steering-wheel effect whose strength defaults above zero, at
            // 10; every other strength starts at 0.
            ItemSettings.TryAdd("SW_REV_LIMITER_STRENGTH", new ControlBindingValue(10, typeof(int), "", "",                                       "Vibration Strength",        CBVDisplayType.REGULAR,    "", "",              null, ItemOrder++));
            // A double shown as a percentage, default 98.0; THROTTLE_REV_THRESHOLD uses the same
            // value.
            ItemSettings.TryAdd("SW_REV_LIMITER_THRESHOLD", new ControlBindingValue(98.0, typeof(double), "", "",                                "Threshold",                 CBVDisplayType.PERCENTAGE, "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("SW_ST_ENABLED", new ControlBindingValue(true, typeof(bool), "SuspensionTravelEnabled", "SteeringWheel",         "Suspension Travel Vibration", CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("SW_ST_STRENGTH", new ControlBindingValue(0, typeof(int), "", "",                                                "Vibration Strength",          CBVDisplayType.REGULAR,    "", "",              null, ItemOrder++));
            // Suspension travel thresholds are plain doubles: 0.01 for the wheel and 0.1 for brake
            // and throttle.
            ItemSettings.TryAdd("SW_ST_THRESHOLD", new ControlBindingValue(0.01, typeof(double), "", "",                                         "Threshold",                   CBVDisplayType.REGULAR,   "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("SW_TC_ENABLED", new ControlBindingValue(true, typeof(bool), "", "",                                             "Traction Control Vibration", CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("SW_TC_STRENGTH", new ControlBindingValue(0, typeof(int), "", "",                                                "Vibration Strength",        CBVDisplayType.REGULAR,    "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("SW_TC_DURATION", new ControlBindingValue(500, typeof(int), "", "",                                              "Vibration Duration",        CBVDisplayType.MS,         "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("SW_WHEELLOCK_ENABLED", new ControlBindingValue(true, typeof(bool), "", "",                                      "Wheel Lock Vibration",      CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("SW_WHEELLOCK_STRENGTH", new ControlBindingValue(0, typeof(int), "", "",                                         "Vibration Strength",        CBVDisplayType.REGULAR,    "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("SW_WHEELSPIN_ENABLED", new ControlBindingValue(true, typeof(bool), "", "",                                      "Wheel Spin Vibration",      CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("SW_WHEELSPIN_STRENGTH", new ControlBindingValue(0, typeof(int), "", "",                                         "Vibration Strength",        CBVDisplayType.REGULAR,    "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("SW_UNDERSTEER_ENABLED", new ControlBindingValue(true, typeof(bool), "", "",                                     "Understeer Vibration",      CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("SW_UNDERSTEER_STRENGTH", new ControlBindingValue(0, typeof(int), "", "",                                        "Vibration Strength",        CBVDisplayType.REGULAR,    "", "",              null, ItemOrder++));
            // Friction limits use the ANGLE display type, with a default of 6 for every understeer
            // and oversteer entry in all three groups.
            ItemSettings.TryAdd("SW_UNDERSTEER_FL", new ControlBindingValue(6, typeof(double), "", "",                                           "Friction Limit",            CBVDisplayType.ANGLE,      "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("SW_OVERSTEER_ENABLED", new ControlBindingValue(true, typeof(bool), "", "",                                      "Oversteer Vibration",       CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("SW_OVERSTEER_STRENGTH", new ControlBindingValue(0, typeof(int), "", "",                                         "Vibration Strength",        CBVDisplayType.REGULAR,    "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("SW_OVERSTEER_FL", new ControlBindingValue(6, typeof(double), "", "",                                            "Friction Limit",            CBVDisplayType.ANGLE,      "", "",              null, ItemOrder++));

            //------------------------------------------------------------------------------------------------------------------------------------------------------
            // Brake
            //------------------------------------------------------------------------------------------------------------------------------------------------------
            ItemSettings.XmlAddElement("Vibration", "Brake");

            // Brake keys start with BRAKE_, the string used by the brake default action. The brake
            // group has no strength entries, only toggles, one duration, a threshold and friction
            // limits.
            ItemSettings.TryAdd("BRAKE_ABS", new ControlBindingValue(true, typeof(bool), "", "",                                                 "ABS Vibration",         CBVDisplayType.TOGGLE,     "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("BRAKE_ABS_DURATION", new ControlBindingValue(500, typeof(int), "", "",                                          "Vibration Duration",        CBVDisplayType.MS,         "", "",              null, ItemOrder++));

            // On the brake, suspension travel, understeer and oversteer start off, while ABS and
            // wheel lock start on.
            ItemSettings.TryAdd("BRAKE_ST", new ControlBindingValue(false, typeof(bool), "", "",                                                 "Suspension Travel Vibration", CBVDisplayType.TOGGLE,   "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("BRAKE_ST_THRESHOLD", new ControlBindingValue(0.1, typeof(double), "", "",                                        "Threshold",                   CBVDisplayType.REGULAR,  "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("BRAKE_WHEELLOCK", new ControlBindingValue(true, typeof(bool), "", "",                                           "Wheel Lock Vibration",       CBVDisplayType.TOGGLE,    "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("BRAKE_UNDERSTEER", new ControlBindingValue(false, typeof(bool), "", "",                                         "Understeer Vibration",       CBVDisplayType.TOGGLE,    "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("BRAKE_UNDERSTEER_FL", new ControlBindingValue(6.0, typeof(double), "", "",                                       "Friction Limit",             CBVDisplayType.ANGLE,     "", "",              null, ItemOrder++));

            ItemSettings.TryAdd("BRAKE_OVERSTEER", new ControlBindingValue(false, typeof(bool), "", "",                                          "Oversteer Vibration",        CBVDisplayType.TOGGLE,    "", "",              null, ItemOrder++));
            ItemSettings.TryAdd("BRAKE_OVERSTEER_FL", new ControlBindingValue(6.0, typeof(double), "", "",                                        "Friction Limit",             CBVDisplayType.ANGLE,     "", "",              null, ItemOrder++));

            //------------------------------------------------------------------------------------------------------------------------------------------------------
            // Throttle
            //------------------------------------------------------------------------------------------------------------------------------------------------------
            ItemSettings.XmlAddElement("Vibration", "Throttle");

            // Throttle keys start with THROTTLE_. Rev limiter and wheel spin start on, and
            // suspension travel, understeer and oversteer start off.
            ItemSettings.TryAdd("THROTTLE_REV", new ControlBindingValue(true, typeof(bool), "", "",                                               "Rev Limiter Vibration",      CBVDisplayType.TOGGLE,     "", "",            null, ItemOrder++));
            ItemSettings.TryAdd("THROTTLE_REV_THRESHOLD", new ControlBindingValue(98.0, typeof(double), "", "",                                  "Threshold",              CBVDisplayType.PERCENTAGE, "", "",           null, ItemOrder++));

            ItemSettings.TryAdd("THROTTLE_ST", new ControlBindingValue(false, typeof(bool), "", "",                                              "Suspension Travel Vibration", CBVDisplayType.TOGGLE,    "", "",            null, ItemOrder++));
            ItemSettings.TryAdd("THROTTLE_ST_THRESHOLD", new ControlBindingValue(0.1, typeof(double), "", "",                                     "Threshold",                   CBVDisplayType.REGULAR,    "", "",            null, ItemOrder++));

            ItemSettings.TryAdd("THROTTLE_WHEELSPIN", new ControlBindingValue(true, typeof(bool), "", "",                                         "Wheel Spin Vibration",        CBVDisplayType.TOGGLE,    "", "",             null, ItemOrder++));

            ItemSettings.TryAdd("THROTTLE_UNDERSTEER", new ControlBindingValue(false, typeof(bool), "", "",                                       "Understeer Vibration",        CBVDisplayType.TOGGLE,    "", "",             null, ItemOrder++));
            ItemSettings.TryAdd("THROTTLE_UNDERSTEER_FL", new ControlBindingValue(6.0, typeof(double), "", "",                                    "Friction Limit",             CBVDisplayType.ANGLE,      "", "",             null, ItemOrder++));

            ItemSettings.TryAdd("THROTTLE_OVERSTEER", new ControlBindingValue(false, typeof(bool), "", "",                                        "Oversteer Vibration",         CBVDisplayType.TOGGLE,    "", "",             null, ItemOrder++));
            ItemSettings.TryAdd("THROTTLE_OVERSTEER_FL", new ControlBindingValue(6.0, typeof(double), "", "",                                     "Friction Limit",               CBVDisplayType.ANGLE,      "", "",           null, ItemOrder++));

            // The version is copied once at construction. Later changes reach the view only
            // through the VelvalioVersion setter.
            m_VelvalioVersion = APP.APP_VERSION;
            m_IconTelemetryWarningVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Refreshes the support flags for one game. With no MajorId, the active profile's ids from
        /// the save/load tab are used, and any MinorId passed in is discarded. With neither, the
        /// flags go back to their starting values. For example, a call with no arguments while the
        /// profile holds 3 and 1 reads the config entry for 3/1.
        /// </summary>
        public void VibrationSettingsBuild(int MajorId = -1, int MinorId = -1)
        {
            int ProfileMajorId = PCUiUserControlTabSaveLoad.Instance.ActiveProfileGameMajorId;
            int ProfileMinorId = PCUiUserControlTabSaveLoad.Instance.ActiveProfileGameMinorId;

            // Only -1 counts as "no id". Any other MajorId, including other negatives, goes
            // straight to the lookup with MinorId as given, even when MinorId is -1.
            if (-1 == MajorId && -1 != ProfileMajorId)
            {
                MajorId = ProfileMajorId;
                MinorId = ProfileMinorId;
            }
            else if (-1 == MajorId && -1 == ProfileMajorId)
            {
                // No game is known, so every telemetry effect is shown as available, no in-game
                // effect is flagged, and the config is not read.
                IsWheelSpinSupported = true;
                IsSuspensionTravelSupported = true;
                IsABSSupported = true;
                IsTractionControlSupported = true;
                IsUnderOverSteerSupported = true;

                IsWheelSpinAndLockSupportedInGame = false;
                IsEngineVibrationSupportedInGame = false;
                IsRevLimiterVibrationSupportedInGame = false;

                return;
            }

            // A new config object is created and initialized on every call; this class keeps
            // nothing from earlier loads.
            var GameConfigXml = new PCXmlFileGameConfig();
            GameConfigXml.Initialize();
            int GameIndex = GameConfigXml.GameIndexGet(MajorId, MinorId);

            // A negative index means the ids matched no game. The error is logged and every flag
            // keeps the value it had before this call.
            if (GameIndex < 0)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlTabVibration::VibrationSettingsBuild failed! GameIndex < 0");
                return;
            }

            // TelemetryListList is indexed by the game index found above, which gives that game's
            // list of telemetry names.
            var GameTelemetryList = GameConfigXml.TelemetryListList[GameIndex];
            // Each flag is true only when the list holds the named entry, compared ignoring case,
            // so "suspensiontravel" counts for SuspensionTravel. A missing name gives false.
            IsWheelSpinSupported = GameTelemetryList.FindIndex(x => x.Equals("WheelAngularSpeed", StringComparison.OrdinalIgnoreCase)) == -1 ? false : true;
            IsSuspensionTravelSupported = GameTelemetryList.FindIndex(x => x.Equals("SuspensionTravel", StringComparison.OrdinalIgnoreCase)) == -1 ? false : true;
            IsABSSupported = GameTelemetryList.FindIndex(x => x.Equals("IsAbsInAction", StringComparison.OrdinalIgnoreCase)) == -1 ? false : true;
            IsTractionControlSupported = GameTelemetryList.FindIndex(x => x.Equals("IsTcInAction", StringComparison.OrdinalIgnoreCase)) == -1 ? false : true;
            IsUnderOverSteerSupported = GameTelemetryList.FindIndex(x => x.Equals("UnderOverSteer", StringComparison.OrdinalIgnoreCase)) == -1 ? false : true;

            // The in-game flags follow the same rule, using the InGame names from the same list.
            IsWheelSpinAndLockSupportedInGame = GameTelemetryList.FindIndex(x => x.Equals("InGameWheelSpinVibration", StringComparison.OrdinalIgnoreCase)) == -1 ? false : true;
            IsEngineVibrationSupportedInGame = GameTelemetryList.FindIndex(x => x.Equals("InGameEngineVibration", StringComparison.OrdinalIgnoreCase)) == -1 ? false : true;
            IsRevLimiterVibrationSupportedInGame = GameTelemetryList.FindIndex(x => x.Equals("InGameRevLimiterVibration", StringComparison.OrdinalIgnoreCase)) == -1 ? false : true;
        }


        //------------------------------------------------------------------------------------------------------------------------------------------------------
        // Properties
        //------------------------------------------------------------------------------------------------------------------------------------------------------
        public string VelvalioVersion { get { return m_VelvalioVersion; } set { m_VelvalioVersion = value; OnPropertyChanged("VelvalioVersion"); } }
        public Visibility IconTelemetryWarningVisibility { get { return m_IconTelemetryWarningVisibility; } set { m_IconTelemetryWarningVisibility = value; OnPropertyChanged("IconTelemetryWarningVisibility"); } }
        public Visibility TelemetryWarningVisibility { get { return m_TelemetryWarningVisibility; } set { m_TelemetryWarningVisibility = value; OnPropertyChanged("TelemetryWarningVisibility"); } }

        /// <summary>
        /// Each set stores the value, writes it into the application settings, saves them at once
        /// and then notifies the view. A default action that expands this section therefore also
        /// saves the settings.
        /// </summary>
        public bool VibrationSteeringWheelIsExpanded
        {
            get => m_VibrationSteeringWheelIsExpanded;
            set
            {
                m_VibrationSteeringWheelIsExpanded = value;
                ObriRio.Properties.Settings.Default.VibrationSteeringWheelIsExpanded = m_VibrationSteeringWheelIsExpanded;
                ObriRio.Properties.Settings.Default.Save();
                OnPropertyChanged("VibrationSteeringWheelIsExpanded");
            }
        }

        /// <summary>
        /// Same pattern as VibrationSteeringWheelIsExpanded, saved under the brake setting name.
        /// </summary>
        public bool VibrationPedalBrakeIsExpanded
        {
            get => m_VibrationPedalBrakeIsExpanded;
            set
            {
                m_VibrationPedalBrakeIsExpanded = value;
                ObriRio.Properties.Settings.Default.VibrationPedalBrakeIsExpanded = m_VibrationPedalBrakeIsExpanded;
                ObriRio.Properties.Settings.Default.Save();
                OnPropertyChanged("VibrationPedalBrakeIsExpanded");
            }
        }

        /// <summary>
        /// Same pattern again, saved under the throttle setting name.
        /// </summary>
        public bool VibrationPedalThrottleIsExpanded
        {
            get => m_VibrationPedalThrottleIsExpanded;
            set
            {
                m_VibrationPedalThrottleIsExpanded = value;
                ObriRio.Properties.Settings.Default.VibrationPedalThrottleIsExpanded = m_VibrationPedalThrottleIsExpanded;
                ObriRio.Properties.Settings.Default.Save();
                OnPropertyChanged("VibrationPedalThrottleIsExpanded");
            }
        }

        /// <summary>
        /// Device details for the view; this class only stores them and raises their notifications.
        /// </summary>
        public string DeviceSteeringWheelName { get { return m_DeviceSteeringWheelName; } set { m_DeviceSteeringWheelName = value; OnPropertyChanged("DeviceSteeringWheelName"); } }
        public bool DeviceSteeringWheelSupported { get { return m_DeviceSteeringWheelSupported; } set { m_DeviceSteeringWheelSupported = value; OnPropertyChanged("DeviceSteeringWheelSupported"); } }
        public short DeviceSteeringWheelType { get { return m_DeviceSteeringWheelType; } set { m_DeviceSteeringWheelType = value; OnPropertyChanged("DeviceSteeringWheelType"); } }

        public bool DevicePedalThrottleSupported { get { return m_DevicePedalThrottleSupported; } set { m_DevicePedalThrottleSupported = value; OnPropertyChanged("DevicePedalThrottleSupported"); } }
        public bool DevicePedalBrakeSupported { get { return m_DevicePedalBrakeSupported; } set { m_DevicePedalBrakeSupported = value; OnPropertyChanged("DevicePedalBrakeSupported"); } }
        public short DevicePedalType { get { return m_DevicePedalType; } set { m_DevicePedalType = value; OnPropertyChanged("DevicePedalType"); } }
        public string DevicePedalName { get { return m_DevicePedalName; } set { m_DevicePedalName = value; OnPropertyChanged("DevicePedalName"); } }
        /// <summary>
        /// Starts at -1; this class only stores and reports it.
        /// </summary>
        public short GameSupportType { get { return m_GameSupportType; } set { m_GameSupportType = value; OnPropertyChanged("GameSupportType"); } }
        public bool IsCustomGameProfile { get { return m_IsCustomGameProfile; } set { m_IsCustomGameProfile = value; OnPropertyChanged("IsCustomGameProfile"); } }
        public string TextblockWarning { get { return m_TextblockWarning; } set { m_TextblockWarning = value; OnPropertyChanged("TextblockWarning"); } }
        /// <summary>
        /// The five telemetry flags are written by VibrationSettingsBuild from the selected game's
        /// telemetry list, and when no game is known they fall back to true.
        /// </summary>
        public bool IsWheelSpinSupported { get { return m_IsWheelSpinSupported; } set { m_IsWheelSpinSupported = value; OnPropertyChanged("IsWheelSpinSupported"); } }
        public bool IsSuspensionTravelSupported { get { return m_IsSuspensionTravelSupported; } set { m_IsSuspensionTravelSupported = value; OnPropertyChanged("IsSuspensionTravelSupported"); } }
        public bool IsABSSupported { get { return m_IsABSSupported; } set { m_IsABSSupported = value; OnPropertyChanged("IsABSSupported"); } }
        public bool IsTractionControlSupported { get { return m_IsTractionControlSupported; } set { m_IsTractionControlSupported = value; OnPropertyChanged("IsTractionControlSupported"); } }
        public bool IsUnderOverSteerSupported { get { return m_IsUnderOverSteerSupported; } set { m_IsUnderOverSteerSupported = value; OnPropertyChanged("IsUnderOverSteerSupported"); } }

        /// <summary>
        /// Also written by VibrationSettingsBuild, from the InGame entries of the telemetry list.
        /// They fall back to false when no game is known.
        /// </summary>
        public bool IsWheelSpinAndLockSupportedInGame { get { return m_IsWheelSpinAndLockSupportedInGame; } set { m_IsWheelSpinAndLockSupportedInGame = value; OnPropertyChanged("IsWheelSpinAndLockSupportedInGame"); } }
        public bool IsEngineVibrationSupportedInGame { get { return m_IsEngineVibrationSupportedInGame; } set { m_IsEngineVibrationSupportedInGame = value; OnPropertyChanged("IsEngineVibrationSupportedInGame"); } }
        public bool IsRevLimiterVibrationSupportedInGame { get { return m_IsRevLimiterVibrationSupportedInGame; } set { m_IsRevLimiterVibrationSupportedInGame = value; OnPropertyChanged("IsRevLimiterVibrationSupportedInGame"); } }

        //------------------------------------------------------------------------------------------------------------------------------------------------------
        // Functions
        //------------------------------------------------------------------------------------------------------------------------------------------------------

        private ICommand m_ButtonVibrationWheelDefaultClicked;
        /// <summary>
        /// The command object comes in through the public setter; this class only stores it and
        /// hands it back.
        /// </summary>
        public ICommand CommanButtonVibrationWheelDefaultClicked { get { return m_ButtonVibrationWheelDefaultClicked; } set { m_ButtonVibrationWheelDefaultClicked = value; } }
        /// <summary>
        /// Restores the defaults of the SW_ settings and then expands the wheel section. Expanding
        /// goes through the property, so the expanded state is saved to the application settings as
        /// well.
        /// </summary>
        private void PrivateVibrationWheelDefaultSet()
        {
            ItemSettings.DefaultValuesApply("SW_");
            VibrationSteeringWheelIsExpanded = true;
        }

        private ICommand m_ButtonVibrationPedalBrakeDefaultClicked;
        public ICommand CommanButtonVibrationPedalBrakeDefaultClicked { get { return m_ButtonVibrationPedalBrakeDefaultClicked; } set { m_ButtonVibrationPedalBrakeDefaultClicked = value; } }
        /// <summary>
        /// Same two steps for the brake: reset the BRAKE_ settings, then expand the brake section
        /// and save it.
        /// </summary>
        private void PrivateVibrationPedalBrakeDefaultSet()
        {
            ItemSettings.DefaultValuesApply("BRAKE_");
            VibrationPedalBrakeIsExpanded = true;
        }

        private ICommand m_ButtonVibrationPedalThrottleDefaultClicked;
        public ICommand CommanButtonVibrationPedalThrottleDefaultClicked { get { return m_ButtonVibrationPedalThrottleDefaultClicked; } set { m_ButtonVibrationPedalThrottleDefaultClicked = value; } }
        /// <summary>
        /// Same two steps for the throttle: reset the THROTTLE_ settings, then expand that section
        /// and save it.
        /// </summary>
        private void PrivateVibrationPedalThrottleDefaultSet()
        {
            ItemSettings.DefaultValuesApply("THROTTLE_");
            VibrationPedalThrottleIsExpanded = true;
        }

        //------------------------------------------------------------------------------------------------------------------------------------------------------
    }
}
