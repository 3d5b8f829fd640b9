/*
 * Builds a preview of a saved wheel-settings XML profile and sets the load and save checkboxes on
 * PCUiUserControlTabSaveLoad.Instance from what the profile holds and what the described hardware
 * supports. PreviewSet is the entry point. It clears the preview, checks that the file exists,
 * reads the device description with PreviewDevice, then runs the section previews. The section
 * previews read the BaseType, WheelType, SteeringWheelType, ButtonModuleType and PedalType values
 * that PreviewDevice sets, so PreviewDevice must run first. Each section loads a container through
 * PCXmlFileWheelSettings, asks PCUtilDevice whether the hardware supports it, copies filtered
 * entries into bindable containers and raises OnPropertyChanged itself. PreviewGameTelemetryStatus
 * runs on its own and fills three status strings.
 */
namespace ObriRio
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The UImodel for the PCUiUserControlTabSaveLoadPreview
    /// </summary>
    /// <remarks>
    /// This class is derived from <see cref="PCUiModelBase"/> in  order to provide INotifyPropertyChanged behavior.
    /// </remarks>
    public class PCUiUserControlTabSaveLoadPreview : PCUiModelBase
    {
        /// <summary>
        /// Member holds one instance of this singleton.
        /// </summary>
        public static PCUiUserControlTabSaveLoadPreview Instance = new PCUiUserControlTabSaveLoadPreview();

        /// <summary>
        /// Member holds tuning menu settings.
        /// </summary>
        private PCControlBindingValueContainer m_TuningMenuSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds vibration settings for wheel.
        /// </summary>
        private PCControlBindingValueContainer m_VibrationSettingsWheel = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds vibration settings for brake.
        /// </summary>
        private PCControlBindingValueContainer m_VibrationSettingsBrake = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds vibration settings for throttle.
        /// </summary>
        private PCControlBindingValueContainer m_VibrationSettingsThrottle = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds LED display settings.
        /// </summary>
        private PCControlBindingValueContainer m_DisplayLedSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds RevLed slider settings.
        /// </summary>
        private PCControlBindingValueContainer m_RevLedSliderSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds RevLed brightness.
        /// </summary>
        private PCControlBindingValueContainer m_RevLedBrightnessSetting = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds Flag LED brightness.
        /// </summary>
        private PCControlBindingValueContainer m_FlagLedBrightnessSetting = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds RevLedBase slider settings.
        /// </summary>
        private PCControlBindingValueContainer m_RevLedBaseSliderSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds RevLedSteeringWheel settings.
        /// </summary>
        private PCLedControlBindingValueContainer m_RevLedSettings = new PCLedControlBindingValueContainer();

        /// <summary>
        /// Member holds RevLedBase settings.
        /// </summary>
        private PCLedControlBindingValueContainer m_RevLedBaseSettings = new PCLedControlBindingValueContainer();

        /// <summary>
        /// Member holds LED flags settings.
        /// </summary>
        private PCLedControlBindingValueContainer m_LedFlagsSettings = new PCLedControlBindingValueContainer();

        /// <summary>
        /// Member holds dynamic FFB settings for dampening and overlay FFB.
        /// </summary>
        private PCControlBindingValueContainer m_DynamicFfbSettingsDampeningOverlay = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds dynamic FFB reverse driving feature settings.
        /// </summary>
        private PCControlBindingValueContainer m_DynamicFfbSettingsReverseDrive = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds ITM base settings.
        /// </summary>
        private PCControlBindingValueContainer m_ITMBaseSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds ITM rim settings.
        /// </summary>
        private PCControlBindingValueContainer m_ITMRimSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds ITM Bentley settings.
        /// </summary>
        private PCControlBindingValueContainer m_ITMBentleySettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds ITM GTSWX settings.
        /// </summary>
        private PCControlBindingValueContainer m_ITMGtswxSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds BacklightButton settings.
        /// </summary>
        private PCControlBindingValueContainer m_BacklightButtonsSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Member holds BacklightButton settings (UI).
        /// </summary>
        private PCControlBindingValueContainer m_BacklightButtonsSettingsUI = new PCControlBindingValueContainer();

        /// <summary>
        /// Initializes a new instance of the <see cref="PCUiUserControlTabSaveLoadPreview"/> class.
        /// </summary>
        public PCUiUserControlTabSaveLoadPreview()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tuning menu settings are stored in standard (false) or streeing ring trigger buttons mode (true).
        /// </summary>
        public bool ShowTuningMenuStandardModeHeader
        {
            // Set to true only by PrivatePreviewTuningMenuSet, for the standard-mode key lists of
            // CSLDD, GTDDPRO, CSDD and CSDDPlus bases. That method resets it to false before
            // choosing a key list, so a header shown by an earlier preview does not carry over.
            get { return this.m_ShowTuningMenuStandardModeHeader; }
            set { this.m_ShowTuningMenuStandardModeHeader = value; this.OnPropertyChanged("ShowTuningMenuStandardModeHeader"); }
        }

        /// <summary>
        /// Gets or sets the tuning menu settings preview.
        /// </summary>
        public PCControlBindingValueContainer TuningMenuSettings
        {
            // Each container setter below raises a notification only when the reference is
            // replaced. Clear or indexer writes change the container in place and do not pass
            // through the setter, so the preview methods call OnPropertyChanged with the property
            // name after such changes.
            get { return m_TuningMenuSettings; }
            set { m_TuningMenuSettings = value; this.OnPropertyChanged("TuningMenuSettings"); }
        }

        /// <summary>
        /// Gets or sets the wheel vibration settings preview.
        /// </summary>
        public PCControlBindingValueContainer VibrationSettingsWheel
        {
            // PrivatePreviewVibrationSet fills this container through the indexer, then replaces
            // the reference with a filtered clone. Code holding the old reference keeps the
            // unfiltered entries.
            get { return m_VibrationSettingsWheel; }
            set { m_VibrationSettingsWheel = value; this.OnPropertyChanged("VibrationSettingsWheel"); }
        }

        /// <summary>
        /// Gets or sets the brake vibration settings preview.
        /// </summary>
        public PCControlBindingValueContainer VibrationSettingsBrake
        {
            // Filled only with keys containing "BRAKE_", and only when
            // IsVibrationPedalBrakeSupported is true for the profile's pedal type.
            get { return m_VibrationSettingsBrake; }
            set { m_VibrationSettingsBrake = value; this.OnPropertyChanged("VibrationSettingsBrake"); }
        }

        /// <summary>
        /// Gets or sets the throttle vibration settings preview.
        /// </summary>
        public PCControlBindingValueContainer VibrationSettingsThrottle
        {
            // Filled only with keys containing "THROTTLE_", and only when
            // IsVibrationPedalThrottleSupported is true for the profile's pedal type.
            get { return m_VibrationSettingsThrottle; }
            set { m_VibrationSettingsThrottle = value; this.OnPropertyChanged("VibrationSettingsThrottle"); }
        }

        /// <summary>
        /// Gets or sets the content of the LED display preview.
        /// </summary>
        public PCControlBindingValueContainer DisplayLedSettings
        {
            // PrivatePreviewLedDisplay replaces this reference with the container returned by
            // PreLoadLedDisplay instead of copying entries into it. After a preview it therefore
            // points at the loader's object.
            get { return m_DisplayLedSettings; }
            set { m_DisplayLedSettings = value; this.OnPropertyChanged("DisplayLedSettings"); }
        }

        /// <summary>
        /// Gets or sets the RevLed slider settings preview.
        /// </summary>
        public PCControlBindingValueContainer RevLedSliderSettings
        {
            // Holds RPM slider entries copied from the rev LED data. In mapped mode the keys
            // contain "RpmSlider". In raw mode they contain "RpmSliderRaw", excluding the min and
            // max keys, which go to RpmMin and RpmMax instead.
            get { return m_RevLedSliderSettings; }
            set { m_RevLedSliderSettings = value; this.OnPropertyChanged("RevLedSliderSettings"); }
        }

        /// <summary>
        /// Gets or sets the RevLed brightness settings preview.
        /// </summary>
        public PCControlBindingValueContainer RevLedBrightnessSetting
        {
            // Filled from rev LED keys containing "BRIGHTNESS", and only for wheels that are
            // neither single-LED nor three-LED.
            get { return m_RevLedBrightnessSetting; }
            set { m_RevLedBrightnessSetting = value; this.OnPropertyChanged("RevLedBrightnessSetting"); }
        }

        /// <summary>
        /// Gets or sets the Flags Led brightness settings preview.
        /// </summary>
        public PCControlBindingValueContainer FlagLedBrightnessSetting
        {
            // Filled with the flag LED keys that contain "BRIGHTNESS", copied from the container
            // that also becomes LedFlagsSettings.
            get { return m_FlagLedBrightnessSetting; }
            set { m_FlagLedBrightnessSetting = value; this.OnPropertyChanged("FlagLedBrightnessSetting"); }
        }

        /// <summary>
        /// Gets or sets the RevLedBase slider settings preview.
        /// </summary>
        public PCControlBindingValueContainer RevLedBaseSliderSettings
        {
            get { return m_RevLedBaseSliderSettings; }
            set { m_RevLedBaseSliderSettings = value; this.OnPropertyChanged("RevLedBaseSliderSettings"); }
        }

        /// <summary>
        /// Gets or sets the RevLed settings preview.
        /// </summary>
        public PCLedControlBindingValueContainer RevLedSettings
        {
            // PreviewClear empties this container. A note in PreviewClear ties it to
            // VerifyLedConfigIntegrity on the save/load tab. PrivatePreviewRevLed replaces it with
            // the mapped rev LED container.
            get { return m_RevLedSettings; }
            set { m_RevLedSettings = value; this.OnPropertyChanged("RevLedSettings"); }
        }

        /// <summary>
        /// Gets or sets the RevLedBase settings preview.
        /// </summary>
        public PCLedControlBindingValueContainer RevLedBaseSettings
        {
            get { return m_RevLedBaseSettings; }
            set { m_RevLedBaseSettings = value; this.OnPropertyChanged("RevLedBaseSettings"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Led color input is entered in raw or mapped mode
        /// </summary>
        public bool IsRevLedRawValue
        {
            // Read from the profile's REV_LED_RAW_ENABLED entry. It selects the slider source and
            // the RPM range: false gives the 0 to 100 range, true gives the raw range.
            get { return m_IsRevLedRawValue; }
            set { m_IsRevLedRawValue = value; this.OnPropertyChanged("IsRevLedRawValue"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether LedBase color input is entered in raw or mapped mode
        /// </summary>
        public bool IsRevLedBaseRawValue
        {
            get { return m_IsRevLedBaseRawValue; }
            set { m_IsRevLedBaseRawValue = value; this.OnPropertyChanged("IsRevLedBaseRawValue"); }
        }

        /// <summary>
        /// Gets or sets the minimum value for RpmSlider.
        /// </summary>
        public int RpmMin
        {
            // With RpmMax, this bounds the wheel rev LED sliders. It is 0 to 100 in mapped mode.
            // In raw mode it starts at 1000 to 20000 and is replaced by the file's
            // RpmSliderRawRpmMin and RpmSliderRawRpmMax values when those keys exist.
            get { return m_RpmMin; }
            set { m_RpmMin = value; this.OnPropertyChanged("RpmMin"); }
        }

        /// <summary>
        /// Gets or sets the maximum value for RpmSlider.
        /// </summary>
        public int RpmMax
        {
            get { return m_RpmMax; }
            set { m_RpmMax = value; this.OnPropertyChanged("RpmMax"); }
        }

        /// <summary>
        /// Gets or sets the minimum value for RpmSliderbase.
        /// </summary>
        public int RpmMinBase
        {
            // With RpmMaxBase, this bounds the base rev LED sliders. It follows the same rules as
            // RpmMin and RpmMax, except that raw mode has no 1000 to 20000 starting values. If the
            // raw file lacks the min or max key, the previous value stays.
            get { return m_RpmMinBase; }
            set { m_RpmMinBase = value; this.OnPropertyChanged("RpmMinBase"); }
        }

        /// <summary>
        /// Gets or sets the maximum value for RpmSliderBase.
        /// </summary>
        public int RpmMaxBase
        {
            get { return m_RpmMaxBase; }
            set { m_RpmMaxBase = value; this.OnPropertyChanged("RpmMaxBase"); }
        }

        /// <summary>
        /// Gets or sets the LED flags settings preview.
        /// </summary>
        public PCLedControlBindingValueContainer LedFlagsSettings
        {
            // PrivatePreviewLedFlag replaces this reference with the container from
            // PreLoadLedFlags when flags are supported and present.
            get { return m_LedFlagsSettings; }
            set { m_LedFlagsSettings = value; this.OnPropertyChanged("LedFlagsSettings"); }
        }


        /// <summary>
        /// Gets or sets the dampening and overlay FFB settings preview.
        /// </summary>
        public PCControlBindingValueContainer DynamicFfbSettingsDampeningOverlay
        {
            // Receives dynamic FFB keys containing "D_OVERLAY". A key that also contains
            // "REV_DRIVING" lands here, because this test runs first.
            get { return m_DynamicFfbSettingsDampeningOverlay; }
            set { m_DynamicFfbSettingsDampeningOverlay = value; this.OnPropertyChanged("DynamicFfbSettingsDampeningOverlay"); }
        }

        /// <summary>
        /// Gets or sets the reverse driving FFB settings preview.
        /// </summary>
        public PCControlBindingValueContainer DynamicFfbSettingsReverseDrive
        {
            // Receives dynamic FFB keys containing "REV_DRIVING" that did not already match
            // "D_OVERLAY".
            get { return m_DynamicFfbSettingsReverseDrive; }
            set { m_DynamicFfbSettingsReverseDrive = value; this.OnPropertyChanged("DynamicFfbSettingsReverseDrive"); }
        }

        /// <summary>
        /// Gets or sets the ITM base settings preview.
        /// </summary>
        public PCControlBindingValueContainer ITMBaseSettings
        {
            // Replaced with the output of PrivatePreviewITMSettingsBuild, a new container that
            // leaves out unchanged parameters and the raw threshold flags.
            get { return m_ITMBaseSettings; }
            set { m_ITMBaseSettings = value; this.OnPropertyChanged("ITMBaseSettings"); }
        }

        /// <summary>
        /// Gets or sets the ITM rim settings preview.
        /// </summary>
        public PCControlBindingValueContainer ITMRimSettings
        {
            get { return m_ITMRimSettings; }
            set { m_ITMRimSettings = value; this.OnPropertyChanged("ITMRimSettings"); }
        }

        /// <summary>
        /// Gets or sets the ITM Bentley settings preview.
        /// </summary>
        public PCControlBindingValueContainer ITMBentleySettings
        {
            // Set the same way as ITMBaseSettings, from PreLoadBentleyITM, when
            // IsItmBentleySupported holds for the rim and button module.
            get { return m_ITMBentleySettings; }
            set { m_ITMBentleySettings = value; this.OnPropertyChanged("ITMBentleySettings"); }
        }

        /// <summary>
        /// Gets or sets the ITM Gtswx settings preview.
        /// </summary>
        public PCControlBindingValueContainer ITMGtswxSettings
        {
            get { return m_ITMGtswxSettings; }
            set { m_ITMGtswxSettings = value; this.OnPropertyChanged("ITMGtswxSettings"); }
        }

        /// <summary>
        /// Gets or sets the ITM backlight button LED (wheels with buttons and display) settings.
        /// </summary>
        public PCControlBindingValueContainer BacklightButtonsSettings
        {
            // Written only by PrivatePreviewBacklightButtonsSettings, which stores the loader's
            // container here without filtering it.
            get { return m_BacklightButtonsSettings; }
            set { m_BacklightButtonsSettings = value; this.OnPropertyChanged("BacklightButtonsSettings"); }
        }

        /// <summary>
        /// Gets or sets the ITM backlight button LED (wheels with buttons and display) settings (UI).
        /// </summary>
        public PCControlBindingValueContainer BacklightButtonsSettingsUI
        {
            get { return m_BacklightButtonsSettingsUI; }
            set { m_BacklightButtonsSettingsUI = value; this.OnPropertyChanged("BacklightButtonsSettingsUI"); }
        }

        /// <summary>
        /// Plain auto-property with no change notification. PreviewSet sets it to true when the
        /// settings flyout's UnitSpeed equals 0.
        /// </summary>
        public bool IsUnitInKph { get; set; }

        /// <summary>
        /// Preview not only file name, but also checkbox status based on other information. Hence instead of using the File.Exists, PCUiUserControlTabSaveLoad.IsProfileRecommended is evaluated.
        /// </summary>
        /// <param name="FileName">Name of the xml containing preview content</param>
        /// <param name="ProfileStatus">Status of the profile</param>
        public void PreviewSet(string FileName, int ProfileStatus)
        {
            // Clearing comes first so that each early return below leaves an empty preview with
            // "(Unavailable)" headers instead of data from the previously selected profile.
            PreviewClear();

            // A status of 1 stops here, right after clearing. IsProfileInvalid keeps whatever
            // value it had before this call.
            if (ProfileStatus == 1)
                return;

            // The file check sets IsProfileInvalid, so the view can tell a missing file apart from
            // a profile that simply has no previewable sections.
            IsProfileInvalid = !PCUtilDirectoriesAndFiles.FileExists(FileName);

            if (IsProfileInvalid)
                return;

            IsUnitInKph = (PCUiUserControlFlyoutSettings.Instance.UnitSpeed == 0);
            // Must run before the section previews. They compare BaseType, WheelType,
            // SteeringWheelType, ButtonModuleType and PedalType against SDK enum values, and
            // PreviewClear has just reset these to 0.
            PreviewDevice(FileName);

            // The tuning menu preview runs whether or not IsCustomGame is set.
            PrivatePreviewTuningMenuSet(FileName);

            // When IsCustomGame is true, the vibration, LED, dynamic FFB and ITM sections keep the
            // cleared state and "(Unavailable)" headers that PreviewClear set.
            if (PCUiUserControlTabSaveLoad.Instance.IsCustomGame == false)
            {
                PrivatePreviewVibrationSet(FileName);
                PrivatePreviewLedSet(FileName);
                PrivatePreviewDynamicFfbSet(FileName);
                PrivatePreviewITMSettings(FileName);
            }
        }

        /// <summary>
        /// Backing fields for the tuning header flag, the raw-mode flags and the slider ranges. The
        /// zero ranges are replaced only when PrivatePreviewRevLed or PrivatePreviewRevLedBase
        /// reach their range assignments.
        /// </summary>
        private bool m_ShowTuningMenuStandardModeHeader = false;
        private bool m_IsRevLedRawValue = false;
        private bool m_IsRevLedBaseRawValue = false;
        private int m_RpmMin = 0;
        private int m_RpmMax = 0;
        private int m_RpmMinBase = 0;
        private int m_RpmMaxBase = 0;


        /// <summary>
        /// Preview game status for telemetry supported games
        /// </summary>
        /// <param name="MajorId">MajorId</param>
        /// <param name="MinorId">MinorId</param>
        public void PreviewGameTelemetryStatus(int MajorId, int MinorId)
        {
            // Placeholders are written first, so every early return below leaves "(Preview
            // Unavailable)" in all three fields.
            this.GameTelemetryStatus = "(Preview Unavailable)";
            this.VelvaLioGameSupportStatus = "(Preview Unavailable)";
            this.VelvaLioTelemetryUdpPort = "(Preview Unavailable)";

            // Either id equal to -1 means no game is selected. Nothing is queried and the
            // placeholders stay.
            if (-1 == MajorId || -1 == MinorId)
                return;

            bool OutIsRunning = false;
            bool OutIsFlagDisableTelemetryEnabled = false;

            // StatusGet fills the two flags by reference. If it returns false, the flags are
            // ignored and the placeholders remain.
            if (PCGameFeatureTelemetry.StatusGet(MajorId, MinorId, ref OutIsRunning, ref OutIsFlagDisableTelemetryEnabled) == false)
                return;

            // Shown as the upper-case text "TRUE" or "FALSE", not as a bool.
            this.GameTelemetryStatus = (true == OutIsRunning) ? "TRUE" : "FALSE";
            // The wording is inverted: a true disable flag shows "DISABLED" and a false one shows
            // "ENABLED".
            this.VelvaLioGameSupportStatus = (true == OutIsFlagDisableTelemetryEnabled) ? "DISABLED" : "ENABLED";

            // These literals are the ports shown unless UdpPortDefaultLoad replaces them through
            // its ref parameters.
            string UdpPortReceiveDefault = "20888";
            string UdpPortSendDefault = "20889";

            PCGameFeatureTelemetry.UdpPortDefaultLoad(MajorId, MinorId, ref UdpPortReceiveDefault, ref UdpPortSendDefault);

            // Shown as receive port, then send port. With both defaults kept, the text is "20888 /
            // 20889".
            this.VelvaLioTelemetryUdpPort = UdpPortReceiveDefault + " / " + UdpPortSendDefault;
        }

        /// <summary>
        /// Clears all tabs
        /// </summary>
        public void PreviewClear()
        {
            // Resets the hardware ids to 0 and the names to empty. If PreviewDevice then fails to
            // read the file, the section previews run with these zero ids.
            this.BaseType = 0;
            this.WheelType = 0;
            this.PedalType = 0;
            this.SteeringWheelType = 0;
            this.ButtonModuleType = 0;

            this.NameDeviceType = "";
            this.NameRimType = "";
            this.NamePedalType = "";

            // Set to false here. PreviewDevice sets it to true if the APM string cannot be parsed.
            this.IsAPMConnected = false;

            // Clear empties each container in place and does not go through the property setter.
            // Each cleared container is therefore announced by name right after, so bound views
            // refresh.
            this.DynamicFfbSettingsReverseDrive.Clear();
            this.DynamicFfbSettingsDampeningOverlay.Clear();
            this.LedFlagsSettings.Clear();

            this.OnPropertyChanged("DynamicFfbSettingsReverseDrive");
            this.OnPropertyChanged("DynamicFfbSettingsDampeningOverlay");
            this.OnPropertyChanged("LedFlagsSettings");

            //RevLedSettings updated here because these are required for VerifyLedConfigIntegrity in saveload tab
            this.RevLedSettings.Clear();
            // The rev LED containers are emptied even when the next profile has no rev LED data,
            // so LED integrity checks on the save/load tab do not see the previous profile's
            // entries.
            this.RevLedSliderSettings.Clear();
            this.RevLedBaseSettings.Clear();
            this.RevLedBaseSliderSettings.Clear();

            this.OnPropertyChanged("RevLedSettings");
            this.OnPropertyChanged("RevLedSliderSettings");
            this.OnPropertyChanged("RevLedBaseSettings");
            this.OnPropertyChanged("RevLedBaseSliderSettings");

            // The display, vibration, tuning menu and ITM rim and base containers are cleared
            // together and then announced in one block below.
            this.DisplayLedSettings.Clear();

            this.VibrationSettingsThrottle.Clear();
            this.VibrationSettingsBrake.Clear();
            this.VibrationSettingsWheel.Clear();

            this.TuningMenuSettings.Clear();

            this.ITMRimSettings.Clear();
            this.ITMBaseSettings.Clear();

            this.OnPropertyChanged("DisplayLedSettings");
            this.OnPropertyChanged("VibrationSettingsThrottle");
            this.OnPropertyChanged("VibrationSettingsBrake");
            this.OnPropertyChanged("VibrationSettingsWheel");
            this.OnPropertyChanged("TuningMenuSettings");
            this.OnPropertyChanged("ITMRimSettings");
            this.OnPropertyChanged("ITMBaseSettings");

            // Each header starts as the "(Unavailable)" text. A section preview restores the plain
            // text only when it actually shows data, so a header that stays unchanged tells the
            // user that section was skipped.
            this.TextblockTuningMenuHeader = "    Tuning Menu Preview (Unavailable)";
            this.TextblockVibrationHeader = "    Vibration Preview (Unavailable)";
            this.TextblockLedHeader = "    LED Preview (Unavailable)";
            this.TextblockDynamicFFBHeader = "    Dynamic FFB Preview (Unavailable)";
            this.TextblockItmHeader = "    ITM Preview (Unavailable)";

            // Support flags start false. Each section preview sets its own flags, and sections
            // that do not run leave them false.
            this.IsItmWheelRimSupported = false;
            this.IsItmWheelBaseSupported = false;
            this.IsRevLedSupported = false;
            this.IsRevLedBaseSupported = false;
            this.IsLedDisplaySupported = false;
            this.IsTuningMenuSupported = false;
            this.IsDynamicFfbSupported = false;
            this.IsLedFlagSupported = false;
            this.IsItmBentleySupported = false;
            this.IsItmGtswxSupported = false;
            this.IsVibrationPedalThrottleSupported = false;
            this.IsVibrationPedalBrakeSupported = false;
            this.IsSteeringRumbleSupported = false;
            this.IsBacklightButtonSupported = false;
        }

        /// <summary>
        /// Preview device hardware settings
        /// </summary>
        /// <remarks>Preview trigger: All file types where /ProfileReference element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        public void PreviewDevice(string FileName)
        {
            // Each out value starts as the enum name text. PreLoadDeviceInfo is expected to
            // replace it with a numeric string, because Convert.ToInt32 throws FormatException on
            // a non-numeric string such as an enum name.
            string Base = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();
            string Wheel = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string SteeringWheel = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string Pedals = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            string ButtonModule = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.UNINITIALIZED.ToString();
            // Starts as "False", so the APM flag stays false if the loader leaves this value
            // unchanged.
            string IsAPMConnectedString = "False";

            // The final false argument is passed to the loader as given. When the call returns
            // false, the ids and names keep the zero and empty values from PreviewClear.
            if (PCXmlFileWheelSettings.PreLoadDeviceInfo(FileName, ref Base, ref Wheel, ref SteeringWheel, ref Pedals, ref ButtonModule, ref IsAPMConnectedString, false))
            {
                // The numeric strings are converted to int and stored through the notifying
                // properties, which the section previews then read.
                this.BaseType = Convert.ToInt32(Base);
                this.WheelType = Convert.ToInt32(Wheel);
                this.SteeringWheelType = Convert.ToInt32(SteeringWheel);
                this.ButtonModuleType = Convert.ToInt32(ButtonModule);
                this.PedalType = Convert.ToInt32(Pedals);

                try
                {
                    // Convert.ToBoolean accepts "True" or "False" in any letter case and returns
                    // false for a null string. Any other text throws and goes to the catch block.
                    this.IsAPMConnected = Convert.ToBoolean(IsAPMConnectedString);
                }
                catch
                {
                    // A value that cannot be parsed is treated as connected. The tuning menu
                    // preview then adds the CBP key, and possibly APM, for this profile.
                    IsAPMConnected = true;
                }

                // The ids are narrowed to short for the PCUtilDevice lookups. The rim name lookup
                // is called with 0 as its second argument.
                NameDeviceType = PCUtilDevice.WheelBaseNameGet((short)this.BaseType, (short)this.WheelType);
                NameRimType = PCUtilDevice.WheelRimNameGet((short)this.SteeringWheelType, 0);
                NamePedalType = PCUtilDevice.PedalsNameGet(this.PedalType);

                // A PBME or PBMR button module is added to the rim name with a " + " separator.
                // For example, "X" becomes "X + PBME". Any other module type leaves the name
                // unchanged.
                if (this.ButtonModuleType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBME)
                {
                    NameRimType += " + PBME";
                }
                else if (this.ButtonModuleType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBMR)
                {
                    NameRimType += " + PBMR";
                }
            }
        }

        /// <summary>
        /// Preview tuning menu setting
        /// </summary>
        /// <remarks>Preview trigger: All file types where /TuningParam/ParamSettings !="" element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewTuningMenuSet(string FileName)
        {
            // The load and save checkboxes are checked first and then unchecked below if no data
            // exists or the base has no tuning menu. The load-enabled flag is written only on that
            // failure path.
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuLoadChecked = true;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuSaveChecked = true;

            // Loaded before the support check. A null result or an unsupported base both lead to
            // the same early return.
            PCControlBindingValueContainer tmpTuningMenuSettings = PCXmlFileWheelSettings.PreLoadTuningMenu(FileName);

            //Important. This function might be call multiple times. 
            //So we need a clean base before evaluting profiles, keys and checkboxes
            IsTuningMenuSupported              = PCUtilDevice.IsTuningMenuSupported((short)BaseType, (short)WheelType);

            // IsTuningMenuSupported is forced to false even when only the data is missing, so
            // views bound to it hide the section for profiles without tuning data.
            if (tmpTuningMenuSettings == null || IsTuningMenuSupported == false)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuLoadChecked = false;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuLoadEnabled = false;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuSaveChecked = false;
                IsTuningMenuSupported = false;
                return;
            }

            // Read from the loaded container. It decides between the short standard-mode key lists
            // and the full lists, and blocks the MPS, APM and CBP keys further down.
            bool IsWheelBaseInStandardMode = tmpTuningMenuSettings["InStandardMode"].BoolValue;
            ShowTuningMenuStandardModeHeader = false;

            // Collects the keys to copy into TuningMenuSettings. The branches are tested in order,
            // and only the first match adds its base list. A base that matches none gets no base
            // keys, only the accessory keys added afterwards.
            var neededKeys = new List<string>();

            // CSLEPS4 and CSWV25 take this branch regardless of InStandardMode. The SHO key is
            // added only when SHOSettingEnabled is set on the tuning menu tab.
            if ((int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLEPS4 == this.BaseType || (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV25 == this.BaseType)
            {
                //Base ignores every other setting. Its also hide advanced settings always.
                List<string> basekeyList;
                if(PCUiUserControlTabTuningMenu.Instance.SHOSettingEnabled)
                {
                    basekeyList = new List<string>{ "SETUPIDX", "SEN", "FF", "DRI", "FEI", "FOR", "SPR", "DPR", "BLI", "SHO" };
                }
                else
                {
                    basekeyList = new List<string>{ "SETUPIDX", "SEN", "FF", "DRI", "FEI", "FOR", "SPR", "DPR", "BLI"};
                }
                neededKeys.AddRange(basekeyList);

            }
            else if (IsWheelBaseInStandardMode && ((int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD == this.BaseType || (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO == this.BaseType))
            {
                // Standard mode on CSLDD or GTDDPRO shows the standard-mode header and previews
                // only four keys.
                this.ShowTuningMenuStandardModeHeader = true;
                var standardModekeyList = new List<string> { "SETUPIDX", "SEN", "FF", "NDP" };
                neededKeys.AddRange(standardModekeyList);
            }
            else if (PCUtilDevice.IsDDBase((short)BaseType))
            {
                // Any base that IsDDBase accepts and that an earlier branch did not catch gets the
                // full list here. The list includes FFS and NFR and adds SHO when
                // SHOSettingEnabled is set.
                List<string> DDkeyList;
                if (PCUiUserControlTabTuningMenu.Instance.SHOSettingEnabled)
                {
                    DDkeyList = new List<string> { "SETUPIDX", "SEN", "FF", "FFS", "NDP", "NFR", "NIN", "INT", "FEI", "FOR", "SPR", "DPR", "BLI", "SHO" };
                }
                else
                {
                    DDkeyList = new List<string> { "SETUPIDX", "SEN", "FF", "FFS", "NDP", "NFR", "NIN", "INT", "FEI", "FOR", "SPR", "DPR", "BLI" };
                }
                neededKeys.AddRange(DDkeyList);
            }
            else if (IsWheelBaseInStandardMode && ((int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD == this.BaseType || (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus == this.BaseType) )
            {
                // CSDD and CSDDPlus reach this branch and the next one only when IsDDBase returns
                // false for them. In standard mode they get the same four-key list and header as
                // the CSLDD branch.
                this.ShowTuningMenuStandardModeHeader = true;
                var standardModekeyList = new List<string> { "SETUPIDX", "SEN", "FF", "NDP" };
                neededKeys.AddRange(standardModekeyList);
            }
            else if (IsWheelBaseInStandardMode == false && ((int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD == this.BaseType || (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus == this.BaseType))
            {
                // CSDD and CSDDPlus outside standard mode use a list with FUL in place of FFS,
                // plus SHO when SHOSettingEnabled is set.
                List<string> streeringRingkeyList;
                if (PCUiUserControlTabTuningMenu.Instance.SHOSettingEnabled)
                {
                    streeringRingkeyList = new List<string> { "SETUPIDX", "SEN", "FF", "FUL", "NDP", "NFR", "NIN", "INT", "FEI", "FOR", "SPR", "DPR", "BLI", "SHO" };
                }
                else
                {
                    streeringRingkeyList = new List<string> { "SETUPIDX", "SEN", "FF", "FUL", "NDP", "NFR", "NIN", "INT", "FEI", "FOR", "SPR", "DPR", "BLI" };
                }
                neededKeys.AddRange(streeringRingkeyList);
            }

            // Accessory keys are added on top of the base list. MPS, APM and CBP are added only
            // outside standard mode. BRF, ROT and BIL depend on pedal and rim support alone.
            if(IsWheelBaseInStandardMode == false && PCUtilDevice.HasMultiPositionSwitch((short)SteeringWheelType, ButtonModuleType))
            {
                neededKeys.Add("MPS");
            }
            if (IsWheelBaseInStandardMode == false && PCUtilDevice.HasSettableAdvancePaddleModule((short)SteeringWheelType, IsAPMConnected))
            {
                neededKeys.Add("APM");
            }
            // CBP follows IsAPMConnected directly. A profile whose APM string could not be parsed
            // also gets this key, because PreviewDevice sets the flag to true on a parse failure.
            if (IsWheelBaseInStandardMode == false && IsAPMConnected)
            {
                neededKeys.Add("CBP");
            }
            if(PCUtilDevice.IsPedalSupportedInTuningMenu((short)PedalType))
            {
                neededKeys.Add("BRF");
            } 
            if(PCUtilDevice.HasROT((short)SteeringWheelType))
            {
                neededKeys.Add("ROT");
            }
            if (PCUtilDevice.HasBIL((short)SteeringWheelType))
            {
                neededKeys.Add("BIL");
            }

            // Copies each selected key from the loaded container into the existing
            // TuningMenuSettings. PreviewClear emptied that container, so only keys from this
            // preview remain.
            foreach (var neededKeyValue in neededKeys)
            {
                this.TuningMenuSettings[neededKeyValue] = tmpTuningMenuSettings[neededKeyValue];
            }

            // The entries were written through the indexer, so the change is announced by hand.
            this.OnPropertyChanged("TuningMenuSettings");

            //Update preview if valid entries selected
            if(this.TuningMenuSettings.IsEmpty == false)
            {
                // The header loses its "(Unavailable)" suffix only when at least one key was
                // copied.
                this.TextblockTuningMenuHeader = "    Tuning Menu Preview";
            }
        }

        /// <summary>
        /// Preview vibration setting
        /// </summary>
        /// <remarks>Preview trigger: All file types where /Vibration/Items element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewVibrationSet(string FileName)
        {

            // The load checkbox starts checked and enabled. It is unchecked and disabled below if
            // the file has no vibration data.
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadChecked = true;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadEnabled = true;

            // A recommended profile always checks save. Otherwise the listed DD bases and the
            // CSPV3 pedal check both save and load. Any other hardware leaves save unchecked.
            if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = true;
            }
            else if (BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD
                || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 || PedalType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = true;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadChecked = true;
            }
            else
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = false;
            }

            // The vibration block is loaded after the checkbox decision. A null result sends the
            // method down the branch that disables loading.
            PCControlBindingValueContainer VibrationSettings = PCXmlFileWheelSettings.PreLoadVibration(FileName);

            // With no vibration data, load is unchecked and disabled first. For the listed DD
            // bases and CSPV3 pedal, load is checked again, so the box ends checked but disabled.
            if (VibrationSettings == null)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadChecked = false;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadEnabled = false;
                if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = true;
                }
                else if (BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD
                || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 || BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 || PedalType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = true;
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadChecked = true;
                }
                else
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = false;
                }

                // All three support flags are cleared before returning, so the views hide the
                // wheel, brake and throttle parts.
                this.IsSteeringRumbleSupported          = false;
                this.IsVibrationPedalBrakeSupported     = false;
                this.IsVibrationPedalThrottleSupported  = false;
                return;
            }

            // Support is judged per device: the rim for steering rumble, and the pedal type for
            // brake and throttle.
            this.IsSteeringRumbleSupported          = PCUtilDevice.IsSteeringRumbleSupported((short)SteeringWheelType);
            this.IsVibrationPedalBrakeSupported     = PCUtilDevice.IsVibrationPedalBrakeSupported((short)PedalType);
            this.IsVibrationPedalThrottleSupported  = PCUtilDevice.IsVibrationPedalThrottleSupported((short)PedalType);

            // Routes each loaded key by substring, tested in the order "SW_", "BRAKE_",
            // "THROTTLE_". A key whose device is unsupported, or that matches none of the three,
            // is dropped.
            foreach (KeyValuePair<string, ControlBindingValue> iter in VibrationSettings)
            {
                if (iter.Key.ToString().Contains("SW_") && IsSteeringRumbleSupported)
                {
                    VibrationSettingsWheel[iter.Key] = iter.Value;
                }
                else if (iter.Key.ToString().Contains("BRAKE_") && IsVibrationPedalBrakeSupported)
                {
                    VibrationSettingsBrake[iter.Key] = iter.Value;
                }
                else if (iter.Key.ToString().Contains("THROTTLE_") && IsVibrationPedalThrottleSupported)
                {
                    VibrationSettingsThrottle[iter.Key] = iter.Value;
                }
            }

            //Clean up "empty" entries of motors where the ENABLED setting equals false
            PCControlBindingValueContainer TempContainer = (PCControlBindingValueContainer)this.VibrationSettingsWheel.Clone();

            // Iterates the original wheel container and removes entries only from the clone. The
            // collection being enumerated is never changed during the loop.
            foreach (KeyValuePair<string, ControlBindingValue> iter in this.VibrationSettingsWheel)
            {
                if (iter.Key.Contains("ENABLED") && iter.Value.BoolValue == false)
                {
                    //The Item to remove. Remove Enabled and extracts the given motor parameter
                    string StringToRemove = "ENABLED";
                    // Strips the trailing "ENABLED" to get the motor prefix. For example,
                    // "SW_A_ENABLED" has 12 characters, minus 7 gives 5, and Remove(5) keeps
                    // "SW_A_".
                    int RemoveLength = iter.Key.Length - StringToRemove.Length;
                    string ParameterToRemove = iter.Key.Remove(RemoveLength);

                    //Remove it
                    foreach (KeyValuePair<string, ControlBindingValue> entryToRemove in this.VibrationSettingsWheel)
                    {
                        // Every key containing the prefix is removed from the clone, including the
                        // ENABLED key itself, so a disabled motor disappears from the preview
                        // entirely.
                        if (entryToRemove.Key.Contains(ParameterToRemove))
                        {
                            ControlBindingValue x = new ControlBindingValue();
                            TempContainer.TryRemove(entryToRemove.Key, out x);
                        }
                    }
                }
            }

            // Goes through the setter, which raises the wheel notification. The brake and throttle
            // containers were filled in place and are announced explicitly below.
            this.VibrationSettingsWheel = TempContainer;

            this.OnPropertyChanged("VibrationSettingsWheel");
            this.OnPropertyChanged("VibrationSettingsBrake");
            this.OnPropertyChanged("VibrationSettingsThrottle");

            //Update preview if valid entries selected
            if (this.IsSteeringRumbleSupported || this.IsVibrationPedalBrakeSupported || this.IsVibrationPedalThrottleSupported)
            {
                // Shown as available when at least one vibration device is supported, even if the
                // copied containers ended up empty.
                this.TextblockVibrationHeader = "    Vibration Preview";
            }
        }

        /// <summary>
        /// Preview led settings
        /// </summary>
        /// <remarks>Preview trigger: All file types where /LedDisplay element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewLedSet(string FileName)
        {
            // The LED load checkbox starts unchecked and disabled. The four sub-previews below
            // each check and enable it when they find data. For a recommended profile, save
            // follows the save checkbox's enabled state.
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = false;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = false;
            if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveEnabled;
            }
            else
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = false;
            }


            //Each function may or may not call these checkbox functions
            PrivatePreviewLedDisplay(FileName);
            // The order matters for the shared checkbox and header state: display, flags, wheel
            // rev LEDs, then base rev LEDs. A later sub-preview can overwrite what an earlier one
            // set.
            PrivatePreviewLedFlag(FileName);
            PrivatePreviewRevLed(FileName);
            PrivatePreviewRevLedBase(FileName);
        }

        /// <summary>
        /// Preview led display
        /// </summary>
        /// <remarks>Preview trigger: All file types where /LedDisplay element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewLedDisplay(string FileName)
        {
            // The local variable shadows the DisplayLedSettings property. The assignment below is
            // the only place where the property receives it.
            PCControlBindingValueContainer DisplayLedSettings = PCXmlFileWheelSettings.PreLoadLedDisplay(FileName);
            IsLedDisplaySupported = PCUtilDevice.IsLedDisplaySupported((short)SteeringWheelType, ButtonModuleType);
            // Both data and support are required. If either is missing, the support flag is forced
            // to false, and the checkboxes keep the state set by PrivatePreviewLedSet.
            if (DisplayLedSettings != null && IsLedDisplaySupported)
            {
                this.DisplayLedSettings = DisplayLedSettings;
                this.OnPropertyChanged("DisplayLedSettings");
                this.TextblockLedHeader = "    LED Preview";

                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;
                // The logic here is the reverse of PrivatePreviewLedSet's initial rule. A
                // recommended profile now checks save outright, and any other profile follows the
                // save checkbox's enabled state.
                if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = true;
                }
                else
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveEnabled;
                }
            }
            else
            {
                IsLedDisplaySupported = false;
            }
        }

        /// <summary>
        /// Preview led flags
        /// </summary>
        /// <remarks>Preview trigger: All file types where /LedSim element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewLedFlag(string FileName)
        {
            // IsBrightnessSupported is set here and set again by PrivatePreviewRevLed, which runs
            // later with the same rim and module arguments.
            PCLedControlBindingValueContainer LedFlagsSettings = PCXmlFileWheelSettings.PreLoadLedFlags(FileName);
            IsLedFlagSupported = PCUtilDevice.IsLedFlagSupported((short)SteeringWheelType, ButtonModuleType);
            IsBrightnessSupported = PCUtilDevice.GetIsBrightnessSupported((short)SteeringWheelType, ButtonModuleType);

            if (LedFlagsSettings != null && IsLedFlagSupported)
            {
                // Entries are copied into FlagLedBrightnessSetting by key, while the whole loaded
                // container is also stored as LedFlagsSettings. Brightness keys therefore appear
                // in both.
                foreach (KeyValuePair<string, ControlBindingValue> iter in LedFlagsSettings)
                {
                    if(iter.Key.Contains("BRIGHTNESS"))
                    {
                        this.FlagLedBrightnessSetting[iter.Key] = iter.Value;
                    }
                }

                this.LedFlagsSettings = LedFlagsSettings;
                this.OnPropertyChanged("LedFlagsSettings");
                this.OnPropertyChanged("FlagLedBrightnessSetting");
                this.TextblockLedHeader = "    LED Preview";

                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;

                if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = true;
                }
                else
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveEnabled;
                }

            }
            else
            {
                IsLedFlagSupported = false;
            }
        }

        /// <summary>
        /// Preview rev led
        /// </summary>
        /// <remarks>Preview trigger: All file types where /RevLed element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewRevLed(string FileName)
        {

            // Support and brightness flags are taken from the rim and button module before any
            // file data is read. IsBacklightButtonSupported is set here as well.
            IsRevLedSupported = PCUtilDevice.IsRevLedSteeringWheelSupported((short)SteeringWheelType, ButtonModuleType);
            IsBacklightButtonSupported = PCUtilDevice.IsWheelRimButtonLedSupported((short)SteeringWheelType, ButtonModuleType);
            IsBrightnessSupported = PCUtilDevice.GetIsBrightnessSupported((short)SteeringWheelType, ButtonModuleType);
            // Returning early also resets IsSteeringWheelSingleLed, so views do not keep a
            // single-LED layout from an earlier preview.
            if (!IsRevLedSupported)
            {
                IsSteeringWheelSingleLed = false;
                return;
            }

            PCLedControlBindingValueContainer RevLedSettings = PCXmlFileWheelSettings.PreLoadRevLed(FileName);

            if (RevLedSettings != null)
            {
                // The REV_LED_RAW_ENABLED entry picks the branch below. The mapped container is
                // stored in RevLedSettings in both cases.
                this.IsRevLedRawValue = RevLedSettings["REV_LED_RAW_ENABLED"].BoolValue;
            }
            else
            {
                IsRevLedSupported = false;
                IsSteeringWheelSingleLed = false;
                return;
            }
            // The mapped container is stored even in raw mode. The raw branch later adds only its
            // "Rpm" entry to this same stored container.
            this.RevLedSettings = RevLedSettings;
            this.OnPropertyChanged("RevLedSettings");

            // These layout flags decide which slider keys are copied and whether LED labels are
            // renumbered.
            IsSteeringWheelSingleLed = PCUtilDevice.IsSteeringWheelRevLedSingle((short)SteeringWheelType);
            // The three-LED layout is recognised only for the DDRGT rim, by direct comparison with
            // the SDK enum value.
            IsSteeringWheelThreeLed = ((short)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.DDRGT == SteeringWheelType);
            IsSteeringWheelRGBLed = PCUtilDevice.IsWheelRimRGBLedSupported((short)SteeringWheelType, ButtonModuleType);

            this.TextblockLedHeader = "    LED Preview";

            if (!this.IsRevLedRawValue)
            {
                foreach (KeyValuePair<string, ControlBindingValue> iter in RevLedSettings)
                {
                    // For multi-LED rims, a key containing both "RpmSlider" and "BRIGHTNESS" goes
                    // to the sliders, because that test runs first.
                    if (!IsSteeringWheelSingleLed && !IsSteeringWheelThreeLed && iter.Key.Contains("RpmSlider"))
                    {
                        this.RevLedSliderSettings[iter.Key] = iter.Value;
                    }
                    else if (!IsSteeringWheelSingleLed && !IsSteeringWheelThreeLed && iter.Key.Contains("BRIGHTNESS"))
                    {
                        this.RevLedBrightnessSetting[iter.Key] = iter.Value;
                    }
                    else if (IsSteeringWheelSingleLed || IsSteeringWheelThreeLed)
                    {
                        // Single-LED and three-LED rims keep only slider positions 1, 4 and 7 plus
                        // the flash keys. Brightness keys are not copied for these rims.
                        if (iter.Key.Contains("RpmSlider1") || iter.Key.Contains("RpmSlider4") || iter.Key.Contains("RpmSlider7") || iter.Key.Contains("RpmSliderFlash") || iter.Key.Contains("RpmSliderFlashIntervall"))
                        {
                            this.RevLedSliderSettings[iter.Key] = iter.Value;
                            // The two remaps run in sequence. A label "LED4" becomes "LED2",
                            // "LED7" passes the first line unchanged and becomes "LED3" on the
                            // second, and "LED1" stays as it is.
                            RevLedSliderSettings[iter.Key].Label = RevLedSliderSettings[iter.Key].Label == "LED4" ? "LED2" : RevLedSliderSettings[iter.Key].Label;
                            RevLedSliderSettings[iter.Key].Label = RevLedSliderSettings[iter.Key].Label == "LED7" ? "LED3" : RevLedSliderSettings[iter.Key].Label;

                        }
                    }
                }
                this.OnPropertyChanged("RevLedSliderSettings");
                this.OnPropertyChanged("RevLedBrightnessSetting");

                // Mapped sliders use a fixed 0 to 100 range. This branch does not touch the LED
                // checkboxes, so they stay as the display and flag previews left them.
                this.RpmMin = 0;
                this.RpmMax = 100;
            }
            else
            {
                // Starting raw range, kept unless the raw file provides the min or max keys.
                this.RpmMin = 1000;
                this.RpmMax = 20000;

                // Reuses the local variable for the raw block. From here on, the loop reads the
                // raw container, while this.RevLedSettings still holds the mapped container.
                RevLedSettings = PCXmlFileWheelSettings.PreLoadRevLedRaw(FileName);

                // The cast throws InvalidCastException if the "Rpm" entry has another
                // ControlBindingValue type.
                PCLedRevAndFlagControlBindingValue rpm = (PCLedRevAndFlagControlBindingValue)RevLedSettings["Rpm"];
                this.RevLedSettings["Rpm"] = rpm;
                this.OnPropertyChanged("RevLedSettings");

                foreach (KeyValuePair<string, ControlBindingValue> iter in RevLedSettings)
                {
                    // The min and max tests come before the generic "RpmSliderRaw" test, because
                    // those keys also contain "RpmSliderRaw". Swapping the order would send them
                    // into the slider container.
                    if (iter.Key.Contains("RpmSliderRawRpmMin"))
                    {
                        this.RpmMin = iter.Value.IntValue;
                    }
                    else if (iter.Key.Contains("RpmSliderRawRpmMax"))
                    {
                        this.RpmMax = iter.Value.IntValue;
                    }
                    else if (!IsSteeringWheelSingleLed && !IsSteeringWheelThreeLed && iter.Key.Contains("RpmSliderRaw"))
                    {
                        this.RevLedSliderSettings[iter.Key] = iter.Value;
                    }
                    else if (!IsSteeringWheelSingleLed && !IsSteeringWheelThreeLed && iter.Key.Contains("BRIGHTNESS"))
                    {
                        this.RevLedBrightnessSetting[iter.Key] = iter.Value;
                    }
                    else if (IsSteeringWheelSingleLed || IsSteeringWheelThreeLed)
                    {
                        // This mirrors the mapped filter for raw keys, keeping positions 1, 4 and
                        // 7 and the flash keys, and renumbering labels LED4 and LED7 to LED2 and
                        // LED3.
                        if (iter.Key.Contains("RpmSliderRaw1") || iter.Key.Contains("RpmSliderRaw4") || iter.Key.Contains("RpmSliderRaw7") || iter.Key.Contains("RpmSliderRawFlash") || iter.Key.Contains("RpmSliderRawFlashIntervall"))
                        {
                            this.RevLedSliderSettings[iter.Key] = iter.Value;
                            RevLedSliderSettings[iter.Key].Label = RevLedSliderSettings[iter.Key].Label == "LED4" ? "LED2" : RevLedSliderSettings[iter.Key].Label;
                            RevLedSliderSettings[iter.Key].Label = RevLedSliderSettings[iter.Key].Label == "LED7" ? "LED3" : RevLedSliderSettings[iter.Key].Label;
                        }
                    }
                }

                this.OnPropertyChanged("RevLedSliderSettings");
                this.OnPropertyChanged("RevLedBrightnessSetting");

                // Raw wheel data checks and enables LED loading. For a profile that is not
                // recommended, save follows the save checkbox's enabled state.
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;

                if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = true;
                }
                else
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveEnabled;
                }
            }
        }

        /// <summary>
        /// Preview rev led base
        /// </summary>
        /// <remarks>Preview trigger: All file types where /RevLedBase element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewRevLedBase(string FileName)
        {
            // Base rev LED support depends only on the base type. When unsupported, the method
            // returns before reading the file.
            IsRevLedBaseSupported = PCUtilDevice.IsRevLedBaseSupported((short)BaseType);
            if (!IsRevLedBaseSupported)
                return;

            PCLedControlBindingValueContainer RevLedBaseSettings = PCXmlFileWheelSettings.PreLoadRevLedBase(FileName);

            // No data turns the support flag off and returns. Any state set by the earlier LED
            // sub-previews is left as it was.
            if (RevLedBaseSettings != null)
            {
                this.IsRevLedBaseRawValue = RevLedBaseSettings["REV_LED_RAW_ENABLED"].BoolValue;
            }
            else
            {
                IsRevLedBaseSupported = false;
                return;
            }

            this.RevLedBaseSettings = RevLedBaseSettings;
            this.OnPropertyChanged("RevLedBaseSettings");

            this.TextblockLedHeader = "    LED Preview";

            // In mapped mode, each key containing "RpmSlider" goes to the base slider container,
            // and the range is fixed at 0 to 100.
            if (!this.IsRevLedBaseRawValue)
            {
                foreach (KeyValuePair<string, ControlBindingValue> iter in RevLedBaseSettings)
                {
                    if (iter.Key.Contains("RpmSlider"))
                    {
                        this.RevLedBaseSliderSettings[iter.Key] = iter.Value;
                    }
                }
                this.OnPropertyChanged("RevLedBaseSliderSettings");

                this.RpmMinBase = 0;
                this.RpmMaxBase = 100;
            }
            else
            {

                // In raw mode the raw block replaces the local container. RevLedBaseSettings keeps
                // the mapped container that was assigned above.
                RevLedBaseSettings = PCXmlFileWheelSettings.PreLoadRevLedRawBase(FileName);

                foreach (KeyValuePair<string, ControlBindingValue> iter in RevLedBaseSettings)
                {
                    // As in the wheel raw branch, min and max are tested before the generic
                    // "RpmSliderRaw" so that they set the range instead of becoming sliders.
                    if (iter.Key.Contains("RpmSliderRawRpmMin"))
                    {
                        this.RpmMinBase = iter.Value.IntValue;
                    }
                    else if (iter.Key.Contains("RpmSliderRawRpmMax"))
                    {
                        this.RpmMaxBase = iter.Value.IntValue;
                    }
                    else if (iter.Key.Contains("RpmSliderRaw"))
                    {
                        this.RevLedBaseSliderSettings[iter.Key] = iter.Value;
                    }
                }
                this.OnPropertyChanged("RevLedBaseSliderSettings");

                // Only the raw base branch updates the LED checkboxes. The mapped branch leaves
                // them as earlier sub-previews set them.
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;
                if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = true;
                }
                else
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveEnabled;
                }
            }
        }

        /// <summary>
        /// Preview dynamic FFB setting
        /// </summary>
        /// <remarks>Preview trigger: All file types where /DynamicFFBSettings element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewDynamicFfbSet(string FileName)
        {
            // Loading starts checked and enabled. Save is checked for recommended profiles, and
            // otherwise follows the save checkbox's enabled state.
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbLoadChecked = true;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbLoadEnabled = true;

            if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbSaveChecked = true;
            }
            else
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbSaveEnabled;
            }

            PCControlBindingValueContainer DynamicFfbSettings = PCXmlFileWheelSettings.PreLoadDynamicFfb(FileName);

            // Support is judged from WheelType, not BaseType, unlike most other sections.
            IsDynamicFfbSupported = PCUtilDevice.IsDynamicFfbSupported((short)WheelType);

            // On missing data or no support, load is unchecked and disabled. Save is unchecked
            // only for profiles that are not recommended, so a recommended profile keeps save
            // checked.
            if (DynamicFfbSettings == null || IsDynamicFfbSupported == false)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbLoadChecked = false;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbLoadEnabled = false;
                if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended == false)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbSaveChecked = false;
                }
                IsDynamicFfbSupported = false;
                return;
            }

            // Keys go to the dampening and overlay container or to the reverse-drive container by
            // substring. Keys matching neither are not previewed.
            foreach (KeyValuePair<string, ControlBindingValue> iter in DynamicFfbSettings)
            {
                if (iter.Key.ToString().Contains("D_OVERLAY"))
                {
                    DynamicFfbSettingsDampeningOverlay[iter.Key] = iter.Value;
                }
                else if (iter.Key.ToString().Contains("REV_DRIVING"))
                {
                    DynamicFfbSettingsReverseDrive[iter.Key] = iter.Value;
                }
            }

            this.OnPropertyChanged("DynamicFfbSettingsDampeningOverlay");
            this.OnPropertyChanged("DynamicFfbSettingsReverseDrive");
            this.TextblockDynamicFFBHeader = "    Dynamic FFB Preview";
        }

        /// <summary>
        /// Preview ITM settings
        /// </summary>
        /// <remarks>Preview trigger: All file types where /ItmWheelBase, /ItmWheelRim and /ItmBentley element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewITMSettings(string FileName)
        {
            //Initialize/Reset checkboxes
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = false;
            // ITM loading starts unchecked and disabled. The per-device blocks below enable it
            // when their data is found.
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadEnabled = false;

            // Classic Dd does not support loading from profile, so check and lock it.
            if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = true;
            }
            else if (BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD ||
                     BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus ||
                     BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD ||
                     BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO
                    )
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = true;
                // This branch is reached only when IsProfileRecommended is false, so the negation
                // gives true. Load ends up checked but disabled for these four base types.
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = !PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadEnabled = false;
            }
            else
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = false;
            }

            // The base, rim, Bentley and Gtswx blocks run in that order and write the same
            // checkbox properties. The last block that finds data decides the final save state.
            IsItmWheelBaseSupported = PCUtilDevice.IsItmWheelBaseSupported((short)this.BaseType);

            if (IsItmWheelBaseSupported)
            {
                PCControlBindingValueContainer TempItmSettings = PCXmlFileWheelSettings.PreLoadWheelBaseITM(FileName);

                if (TempItmSettings != null)
                {
                    // The header becomes available as soon as any one ITM block finds data.
                    this.ITMBaseSettings = PrivatePreviewITMSettingsBuild(TempItmSettings);
                    this.OnPropertyChanged("ITMBaseSettings");
                    this.TextblockItmHeader = "    ITM Preview";

                    //Update checkbox
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = !PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended;
                    // Load is enabled, but checked only for profiles that are not recommended. For
                    // example, a recommended profile shows an enabled, unchecked load box.
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadEnabled = true;

                    // For profiles that are not recommended, this list adds PDD1, PDD2 and
                    // PDD1_PS4 to the four bases checked at the top. Any other base keeps the
                    // earlier save state.
                    if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                    {
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = true;
                    }
                    //DD ignore recommended
                    else if (BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD ||
                             BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus ||
                             BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD ||
                             BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO ||
                             BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 ||
                             BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 ||
                             BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4
                            )
                    {
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = true;
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = !PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended;
                    }
                }
                else
                {
                    // Classic Dd does not support loading from profile, so check and lock it.
                    if (BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD ||
                         BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus ||
                         BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD ||
                         BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO ||
                         BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 ||
                         BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 ||
                         BaseType == (int)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4
                        )
                    {
                        // The base has no ITM data in the file, but for the listed DD bases save
                        // is still checked. Load is checked when the profile is not recommended,
                        // while load-enabled stays as set at the top.
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = true;
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = !PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended;
                    }

                    IsItmWheelBaseSupported = false;
                }
            }

            // Rim ITM support depends on the rim and button module. The rim block's save rule can
            // overwrite the base block's result. For example, a DD base, a profile that is not
            // recommended and a disabled save checkbox end with save unchecked.
            IsItmWheelRimSupported = PCUtilDevice.IsItmButtonModuleSupported((short)this.SteeringWheelType, this.ButtonModuleType);

            if (IsItmWheelRimSupported)
            {
                PCControlBindingValueContainer TempItmSettings = PCXmlFileWheelSettings.PreLoadWheelRimITM(FileName);

                if (TempItmSettings != null)
                {
                    // The same filter builds the rim, Bentley and Gtswx containers, so each
                    // previews only changed parameters and resolved thresholds.
                    this.ITMRimSettings = PrivatePreviewITMSettingsBuild(TempItmSettings);
                    this.OnPropertyChanged("ITMRimSettings");
                    this.TextblockItmHeader = "    ITM Preview";

                    //Update checkbox
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = !PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended;
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadEnabled = true;

                    if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                    {
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = true;
                    }
                    else
                    {
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveEnabled;
                    }
                }
                else
                {
                    IsItmWheelRimSupported = false;
                }
            }

            // Same pattern as the rim block, using the Bentley ITM loader and support check.
            IsItmBentleySupported = PCUtilDevice.IsItmBentleySupported((short)this.SteeringWheelType, this.ButtonModuleType);

            if (IsItmBentleySupported)
            {
                PCControlBindingValueContainer TempItmSettings = PCXmlFileWheelSettings.PreLoadBentleyITM(FileName);

                if (TempItmSettings != null)
                {
                    this.ITMBentleySettings = PrivatePreviewITMSettingsBuild(TempItmSettings);
                    this.OnPropertyChanged("ITMBentleySettings");
                    this.TextblockItmHeader = "    ITM Preview";

                    //Update checkbox
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = !PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended;
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadEnabled = true;

                    if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                    {
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = true;
                    }
                    else
                    {
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveEnabled;
                    }
                }
                else
                {
                    IsItmBentleySupported = false;
                }
            }
            // Same pattern again for Gtswx. Its support check takes the rim and button module, and
            // the result is stored in IsItmGtswxSupported.
            IsItmGtswxSupported = PCUtilDevice.IsGtswxSupported((short)SteeringWheelType, ButtonModuleType);

            if (IsItmGtswxSupported)
            {
                PCControlBindingValueContainer TempItmSettings = PCXmlFileWheelSettings.PreLoadGtswxITM(FileName);

                if (TempItmSettings != null)
                {
                    this.ITMGtswxSettings = PrivatePreviewITMSettingsBuild(TempItmSettings);
                    this.OnPropertyChanged("ITMGtswxSettings");
                    this.TextblockItmHeader = "    ITM Preview";

                    //Update checkbox
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = !PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended;
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadEnabled = true;

                    if (PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                    {
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = true;
                    }
                    else
                    {
                        PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveEnabled;
                    }
                }
                else
                {
                    IsItmGtswxSupported = false;
                }
            }
        }

        /// <summary>
        /// Preview backlight button LED (wheels with buttons and display) settings.
        /// </summary>
        /// <remarks>Preview trigger: All file types where /BacklightButtons element is available</remarks>
        /// <param name="FileName">Name of the xml containing preview content</param>
        private void PrivatePreviewBacklightButtonsSettings(string FileName)
        {
            //Initialize/Reset checkboxes
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = false;
            // Unlike PrivatePreviewLedSet, this method resets all three LED checkboxes to false.
            // It checks them only when backlight data exists, and checks save without regard to
            // IsProfileRecommended.
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = false;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = false;

            // Support is read from the same rim button LED check that PrivatePreviewRevLed uses
            // for IsBacklightButtonSupported.
            IsBacklightButtonSupported = PCUtilDevice.IsWheelRimButtonLedSupported((short)SteeringWheelType, ButtonModuleType);
            if (IsBacklightButtonSupported)
            {
                PCControlBindingValueContainer TempBacklightButtonSettings = PCXmlFileWheelSettings.PreLoadBacklightButtons(FileName);
                if (TempBacklightButtonSettings != null)
                {
                    // The property setter already raises its own change notification for
                    // BacklightButtonsSettings when the reference is replaced.
                    this.BacklightButtonsSettings = TempBacklightButtonSettings;
                    this.OnPropertyChanged("BacklightButtonSettings");
                    this.TextblockLedHeader = "    LED Preview";

                    //Update checkboxes
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = true;
                }
                else
                {
                    IsBacklightButtonSupported = false;
                }
            }
        }

        /// <summary>
        /// Helper to remove data that should not be previewed
        /// </summary>
        /// <param name="ITMSettings">Temporary ITM container which contains unfiltered data</param>
        /// <returns>Filtered ITM container</returns>
        private PCControlBindingValueContainer PrivatePreviewITMSettingsBuild(PCControlBindingValueContainer ITMSettings)
        {
            // The result is a new container, so filtering never removes entries from the loader's
            // container. Label changes below do write into it.
            PCControlBindingValueContainer TempContainer = new PCControlBindingValueContainer();

            foreach (KeyValuePair<string, ControlBindingValue> iter in ITMSettings)
            {
                // VAL_CHANGED flags are kept only when true. A false flag is dropped, so unchanged
                // parameters disappear from the preview.
                if (iter.Key.ToString().Contains("ITM_PARAM_VAL_CHANGED"))
                {
                    if (iter.Value.BoolValue == true)
                    {
                        TempContainer[iter.Key] = iter.Value;
                    }
                }
                else if (iter.Key.ToString().Contains("ITM_PARAM_THRESHOLD_CHANGED_DOWN"))
                {
                    // A set threshold-down flag is not kept itself. It is swapped for its matching
                    // value entry, and a false flag drops both.
                    if (iter.Value.BoolValue == true)
                    {
                        string StringToRemove = "ITM_PARAM_THRESHOLD_CHANGED_DOWN";
                        // The flag prefix is replaced with the value prefix. For example,
                        // "ITM_PARAM_THRESHOLD_CHANGED_DOWN3" drops its first 32 characters to
                        // leave "3", giving "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE3".
                        string Replacement = "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE" + iter.Key.Remove(0, StringToRemove.Length);

                        //Hijack the UI Usercontrol to display the value directly
                        ITMSettings[Replacement].Label = iter.Value.Label;

                        //Keep the value for backend
                        TempContainer[Replacement] = ITMSettings[Replacement];

                    }
                }
                else if (iter.Key.ToString().Contains("ITM_PARAM_THRESHOLD_CHANGED_UP"))
                {
                    if (iter.Value.BoolValue == true)
                    {
                        string StringToRemove = "ITM_PARAM_THRESHOLD_CHANGED_UP";
                        // Same swap for the up threshold. The matching value entry must exist in
                        // the input container, because its Label is assigned without a check.
                        string Replacement = "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE" + iter.Key.Remove(0, StringToRemove.Length);

                        //Hijack the UI Usercontrol to display the value directly
                        ITMSettings[Replacement].Label = iter.Value.Label;

                        //Keep the value for backend
                        TempContainer[Replacement] = ITMSettings[Replacement];
                    }
                }
                else
                {
                    // Keys that match none of the three flag patterns are copied unchanged.
                    TempContainer[iter.Key] = iter.Value;
                }
            }
            return TempContainer;
        }

        /// <summary>
        /// Gets or sets the GameTelemetryStatus
        /// </summary>
        public string GameTelemetryStatus
        {
            // These three strings are null until PreviewGameTelemetryStatus first runs. After that
            // they hold either placeholders or status text.
            get { return m_GameTelemetryStatus; }
            set { this.m_GameTelemetryStatus = value; this.OnPropertyChanged("GameTelemetryStatus"); }
        }

        /// <summary>
        /// Gets or sets the VelvaLioGameSupportStatus
        /// </summary>
        public string VelvaLioGameSupportStatus
        {
            get { return m_VelvaLioGameSupportStatus; }
            set { this.m_VelvaLioGameSupportStatus = value; this.OnPropertyChanged("VelvaLioGameSupportStatus"); }
        }

        /// <summary>
        /// Gets or sets the VelvaLioTelemetryUdpPort
        /// </summary>
        public string VelvaLioTelemetryUdpPort
        {
            get { return m_VelvaLioTelemetryUdpPort; }
            set { this.m_VelvaLioTelemetryUdpPort = value; this.OnPropertyChanged("VelvaLioTelemetryUdpPort"); }
        }

        /// <summary>
        /// Gets or sets the Base Type as enum
        /// </summary>
        public int BaseType
        {
            // Stored as int and compared against SDK enum values cast to int. PreviewClear sets it
            // to 0, and PreviewDevice sets it from the profile.
            get { return this.m_BaseType; }
            set { this.m_BaseType = value; this.OnPropertyChanged("BaseType"); }
        }

        /// <summary>
        /// Gets or sets the Wheel Type as enum
        /// </summary>
        public int WheelType
        {
            get { return this.m_WheelType; }
            set { this.m_WheelType = value; this.OnPropertyChanged("WheelType"); }
        }


        /// <summary>
        /// Gets or sets the SteeringWheel Type as enum
        /// </summary>
        public int SteeringWheelType
        {
            get { return this.m_SteeringWheelType; }
            set { this.m_SteeringWheelType = value; this.OnPropertyChanged("SteeringWheelType"); }
        }

        /// <summary>
        /// Gets or sets the ButtonModule Type as enum
        /// </summary>
        public int ButtonModuleType
        {
            get { return this.m_ButtonModuleType; }
            set { this.m_ButtonModuleType = value; this.OnPropertyChanged("ButtonModuleType"); }
        }

        /// <summary>
        /// Gets or sets the Pedal Type as enum
        /// </summary>
        public int PedalType
        {
            get { return this.m_PedalType; }
            set { this.m_PedalType = value; this.OnPropertyChanged("PedalType"); }
        }

        /// <summary>
        /// Gets or sets the Device Name
        /// </summary>
        public string NameDeviceType
        {
            // The three name properties are empty after PreviewClear. PreviewDevice fills them
            // through PCUtilDevice name lookups, and the rim name may carry a button module
            // suffix.
            get { return this.m_NameDeviceType; }
            set { this.m_NameDeviceType = value; this.OnPropertyChanged("NameDeviceType"); }
        }

        /// <summary>
        /// Gets or sets the Rim Name
        /// </summary>
        public string NameRimType
        {
            get { return this.m_NameRimType; }
            set { this.m_NameRimType = value; this.OnPropertyChanged("NameRimType"); }
        }

        /// <summary>
        /// Gets or sets the Pedal Name
        /// </summary>
        public string NamePedalType
        {
            get { return this.m_NamePedalType; }
            set { this.m_NamePedalType = value; this.OnPropertyChanged("NamePedalType"); }
        }

        /// <summary>
        /// Gets or sets, if APM is connected to wheel base
        /// </summary>
        public bool IsAPMConnected
        {
            // Besides being shown, this flag feeds the tuning menu's APM and CBP key choices. Its
            // source string falls back to true when it cannot be parsed.
            get { return this.m_IsAPMConnected; }
            set { this.m_IsAPMConnected = value; this.OnPropertyChanged("IsAPMConnected"); }
        }

        /// <summary>
        /// Gets or sets, if profile file could not be found
        /// </summary>
        public bool IsProfileInvalid
        {
            // True when the profile file does not exist. PreviewSet then returns before reading
            // device or section data.
            get { return this.m_IsProfileInvalid; }
            set { this.m_IsProfileInvalid = value; this.OnPropertyChanged("IsProfileInvalid"); }
        }

        /// <summary>
        /// Gets or sets, if wheel vibrations is supported
        /// </summary>
        public bool IsSteeringRumbleSupported
        {
            // Each support flag below is set by its section preview. A section preview forces its
            // flag to false when the file lacks that section, so the flags reflect both hardware
            // and data.
            get { return this.m_IsSteeringRumbleSupported; }
            set { this.m_IsSteeringRumbleSupported = value; this.OnPropertyChanged("IsSteeringRumbleSupported"); }
        }

        /// <summary>
        /// Gets or sets, if brake vibrations is supported
        /// </summary>
        public bool IsVibrationPedalBrakeSupported
        {
            get { return this.m_IsVibrationPedalBrakeSupported; }
            set { this.m_IsVibrationPedalBrakeSupported = value; this.OnPropertyChanged("IsVibrationPedalBrakeSupported"); }
        }

        /// <summary>
        /// Gets or sets, if throttle vibrations is supported
        /// </summary>
        public bool IsVibrationPedalThrottleSupported
        {
            get { return this.m_IsVibrationPedalThrottleSupported; }
            set { this.m_IsVibrationPedalThrottleSupported = value; this.OnPropertyChanged("IsVibrationPedalThrottleSupported"); }
        }

        /// <summary>
        /// Gets or sets, if dynamic ffb is supported
        /// </summary>
        public bool IsDynamicFfbSupported
        {
            get { return this.m_IsDynamicFfbSupported; }
            set { this.m_IsDynamicFfbSupported = value; this.OnPropertyChanged("IsDynamicFfbSupported"); }
        }

        /// <summary>
        /// Gets or sets, if tuning menu is supported
        /// </summary>
        public bool IsTuningMenuSupported
        {
            get { return this.m_IsTuningMenuSupported; }
            set { this.m_IsTuningMenuSupported = value; this.OnPropertyChanged("IsTuningMenuSupported"); }
        }

        /// <summary>
        /// Gets or sets, if led display is supported
        /// </summary>
        public bool IsLedDisplaySupported
        {
            get { return this.m_IsLedDisplaySupported; }
            set { this.m_IsLedDisplaySupported = value; this.OnPropertyChanged("IsLedDisplaySupported"); }
        }

        /// <summary>
        /// Gets or sets, if rev leds are controlled by a single led
        /// </summary>
        public bool IsSteeringWheelSingleLed
        {
            // Single-LED and three-LED rims share the reduced slider set of positions 1, 4 and 7,
            // with labels renumbered to LED1 through LED3.
            get { return this.m_IsSteeringWheelSingleLed; }
            set { this.m_IsSteeringWheelSingleLed = value; this.OnPropertyChanged("IsSteeringWheelSingleLed"); }
        }

        /// <summary>
        /// Gets or sets, if rev leds are controlled by three leds
        /// </summary>
        public bool IsSteeringWheelThreeLed
        {
            get { return this.m_IsSteeringWheelThreeLed; }
            set { this.m_IsSteeringWheelThreeLed = value; this.OnPropertyChanged("IsSteeringWheelThreeLed"); }
        }

        /// <summary>
        /// Gets or sets, if rev leds at the steering wheel are R/G/B supported
        /// </summary>
        public bool IsSteeringWheelRGBLed
        {
            // Set by PrivatePreviewRevLed from the rim and button module RGB check, after rev LED
            // data has been found.
            get { return this.m_IsSteeringWheelRGBLed; }
            set { this.m_IsSteeringWheelRGBLed = value; this.OnPropertyChanged("IsSteeringWheelRGBLed"); }
        }

        /// <summary>
        /// Gets or sets, if led flags are supported
        /// </summary>
        public bool IsLedFlagSupported
        {
            get { return this.m_IsLedFlagSupported; }
            set { this.m_IsLedFlagSupported = value; this.OnPropertyChanged("IsLedFlagSupported"); }
        }

        /// <summary>
        /// Gets or sets, if rev leds at the steering wheel are supported
        /// </summary>
        public bool IsRevLedSupported
        {
            get { return this.m_IsRevLedSupported; }
            set { this.m_IsRevLedSupported = value; this.OnPropertyChanged("IsRevLedSupported"); }
        }

        /// <summary>
        /// Gets or sets, if rev leds at the wheel base
        /// </summary>
        public bool IsRevLedBaseSupported
        {
            get { return this.m_IsRevLedBaseSupported; }
            set { this.m_IsRevLedBaseSupported = value; this.OnPropertyChanged("IsRevLedBaseSupported"); }
        }

        /// <summary>
        /// Gets or sets, if ITM for the wheel base is supported
        /// </summary>
        public bool IsItmWheelBaseSupported
        {
            get { return this.m_IsItmWheelBaseSupported; }
            set { this.m_IsItmWheelBaseSupported = value; this.OnPropertyChanged("IsItmWheelBaseSupported"); }
        }

        /// <summary>
        /// Gets or sets, if ITM for the wheel rim is supported
        /// </summary>
        public bool IsItmWheelRimSupported
        {
            get { return this.m_IsItmWheelRimSupported; }
            set { this.m_IsItmWheelRimSupported = value; this.OnPropertyChanged("IsItmWheelRimSupported"); }
        }

        /// <summary>
        /// Gets or sets, if ITM Bentley is supported
        /// </summary>
        public bool IsItmBentleySupported
        {
            get { return this.m_IsItmBentleySupported; }
            set { this.m_IsItmBentleySupported = value; this.OnPropertyChanged("IsItmBentleySupported"); }
        }

        /// <summary>
        /// Gets or sets, if ITM GTSWX is supported
        /// </summary>
        public bool IsItmGtswxSupported
        {
            get { return this.m_IsItmGtswxSupported; }
            set { this.m_IsItmGtswxSupported = value; this.OnPropertyChanged("IsItmGtswxSupported"); }
        }

        /// <summary>
        /// Gets or sets, if ITM backlight buttons is supported
        /// </summary>
        public bool IsBacklightButtonSupported
        {
            // The backing field name differs slightly from the property name. The notification
            // uses the property name, which bindings need.
            get { return this.m_IsBacklightButtonsSupported; }
            set { this.m_IsBacklightButtonsSupported = value; this.OnPropertyChanged("IsBacklightButtonSupported"); }
        }

        /// <summary>
        /// Gets or sets, if Led brightness is supported
        /// </summary>
        public bool IsBrightnessSupported
        {
            // Written by both the flag and rev LED previews. The rev LED preview runs later, so
            // its value is the one that stays.
            get { return this.m_IsBrightnessSupported; }
            set { this.m_IsBrightnessSupported = value; this.OnPropertyChanged("IsBrightnessSupported"); }
        }

        /// <summary>
        /// Gets or sets the UI Section Headline.
        /// </summary>
        public string TextblockTuningMenuHeader
        {
            // The five header properties are bound UI texts. Each keeps its four leading spaces,
            // and "(Unavailable)" is added or removed by PreviewClear and the section previews.
            get { return this.m_TextblockTuningMenuHeader; }
            set { this.m_TextblockTuningMenuHeader = value; this.OnPropertyChanged("TextblockTuningMenuHeader"); }
        }

        /// <summary>
        /// Gets or sets the UI Section Headline.
        /// </summary>
        public string TextblockVibrationHeader
        {
            get { return this.m_TextblockVibrationHeader; }
            set { this.m_TextblockVibrationHeader = value; this.OnPropertyChanged("TextblockVibrationHeader"); }
        }

        /// <summary>
        /// Gets or sets the UI Section Headline.
        /// </summary>
        public string TextblockDynamicFFBHeader
        {
            get { return this.m_TextblockDynamicFFBHeader; }
            set { this.m_TextblockDynamicFFBHeader = value; this.OnPropertyChanged("TextblockDynamicFFBHeader"); }
        }

        /// <summary>
        /// Gets or sets the UI Section Headline.
        /// </summary>
        public string TextblockLedHeader
        {
            get { return this.m_TextblockLedHeader; }
            set { this.m_TextblockLedHeader = value; this.OnPropertyChanged("TextblockLedHeader"); }
        }

        /// <summary>
        /// Gets or sets the UI Section Headline.
        /// </summary>
        public string TextblockItmHeader
        {
            get { return this.m_TextblockItmHeader; }
            set { this.m_TextblockItmHeader = value; this.OnPropertyChanged("TextblockItmHeader"); }
        }

        /// <summary>
        /// The starting headers use the available wording. They change to the "(Unavailable)" form
        /// only once PreviewClear runs.
        /// </summary>
        private string m_TextblockTuningMenuHeader = "    Tuning Menu Preview";
        private string m_TextblockVibrationHeader  = "    Vibration Preview";
        private string m_TextblockDynamicFFBHeader = "    Dynamic FFB Preview";
        private string m_TextblockLedHeader        = "    LED Preview";
        private string m_TextblockItmHeader        = "    ITM Preview";
        private string m_GameTelemetryStatus       = null;
        private string m_VelvaLioGameSupportStatus  = null;
        private string m_VelvaLioTelemetryUdpPort   = null;

        /// <summary>
        /// The hardware ids start at 0, the same value PreviewClear restores before each new
        /// preview.
        /// </summary>
        private int m_BaseType                     = 0;
        private int m_WheelType                    = 0;
        private int m_SteeringWheelType            = 0;
        private int m_ButtonModuleType             = 0;
        private int m_PedalType                    = 0;

        private string m_NameDeviceType = null;
        private string m_NameRimType    = null;
        private string m_NamePedalType  = null;

        /// <summary>
        /// Each support flag starts false and is recomputed for each profile by PreviewClear and
        /// the section previews.
        /// </summary>
        private bool m_IsAPMConnected               = false;
        private bool m_IsProfileInvalid             = false;
        private bool m_IsSteeringRumbleSupported    = false;
        private bool m_IsVibrationPedalBrakeSupported = false;
        private bool m_IsVibrationPedalThrottleSupported = false;
        private bool m_IsDynamicFfbSupported        = false;
        private bool m_IsTuningMenuSupported        = false;
        private bool m_IsLedDisplaySupported        = false;
        private bool m_IsSteeringWheelSingleLed     = false;
        private bool m_IsSteeringWheelThreeLed      = false;
        private bool m_IsSteeringWheelRGBLed        = false;
        private bool m_IsLedFlagSupported           = false;
        private bool m_IsRevLedSupported            = false;
        private bool m_IsRevLedBaseSupported        = false;
        private bool m_IsItmWheelBaseSupported      = false;
        private bool m_IsItmWheelRimSupported       = false;
        private bool m_IsItmBentleySupported        = false;
        private bool m_IsItmGtswxSupported          = false;
        private bool m_IsBacklightButtonsSupported  = false;
        private bool m_IsBrightnessSupported        = false;

    }
}
