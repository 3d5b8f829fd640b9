namespace ObriRio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using EndorFanatecSdkDll;
    using ObriRio.Properties;
    using Microsoft.Win32;

    using System.Runtime.CompilerServices;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Input;

    #region CLASS

    /// <summary>
    /// View model for the preview on the save/load tab. PreviewSet rebuilds every section from a
    /// profile file. Each section's Is...Supported flag, container and header tell the view whether
    /// to show it. While previewing, it also sets the load and save checkboxes of
    /// PCUiUserControlTabSaveLoad.Instance.
    /// </summary>
    public class PCUiUserControlTabSaveLoadPreview : PCUiModelBase
    {
        #region MEMBERS

        private bool m_ShowTuningMenuStandardModeHeader = false;

        // needed to build correct graph. RevLed is either raw or slider
        private bool m_IsRevLedRawValue = false;  
        private bool m_IsRevLedBaseRawValue = false;
        /// <summary>
        /// RpmMin and RpmMax are 0 and 100 in slider mode, and values read from the profile in raw
        /// mode.
        /// </summary>
        private int m_RpmMin;
        private int m_RpmMax;
        private int m_RpmMinBase;
        private int m_RpmMaxBase;

        private string m_GameTelemetryStatus;
        private string m_FanaLabGameSupportStatus;
        private string m_FanaLabTelemetryUdpPort;
        /// <summary>
        /// Device types hold SDK enum values as int. The preview code narrows them to Int16 or
        /// short for every lookup.
        /// </summary>
        private int m_BaseType = 0;
        private int m_WheelType = 0;
        private int m_SteeringWheelType = 0;
        private int m_PedalType = 0;
        private string m_NameDeviceType;
        private string m_NameRimType;
        private string m_NamePedalType;
        private bool m_IsPBMEConnected = false;
        private bool m_IsAPMConnected = false;
        private bool m_IsProfileInvalid = false;

        private bool m_IsSteeringRumbleSupported = false;
        private bool m_IsVibrationPedalBrakeSupported = false;
        private bool m_IsVibrationPedalThrottleSupported = false;
        private bool m_IsDynamicFfbSupported = false;
        private bool m_IsTuningMenuSupported = false;
        private bool m_IsLedDisplaySupported = false;
        private bool m_IsSteeringWheelSingleLed = false;
        private bool m_IsSteeringWheelThreeLed = false;
        private bool m_IsSteeringWheelRGBLed = false;
        private bool m_IsLedFlagSupported = false;
        private bool m_IsRevLedSupported = false;
        private bool m_IsRevLedBaseSupported = false;
        private bool m_IsItmWheelBaseSupported = false;
        private bool m_IsItmWheelRimSupported = false;
        private bool m_IsBacklightButtonsSupported = false;

        /// <summary>
        /// Dictionary container for the loaded preview settings of the tuning menu
        /// </summary>
        private PCControlBindingValueContainer m_TuningMenuSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Dictionary container of the loaded preview settings for the Steering Rumble
        /// </summary>
        private PCControlBindingValueContainer m_VibrationSettingsWheel = new PCControlBindingValueContainer();

        /// <summary>
        /// Dictionary container of the loaded preview settings for the brake vibration
        /// </summary>
        private PCControlBindingValueContainer m_VibrationSettingsBrake = new PCControlBindingValueContainer();

        /// <summary>
        /// Dictionary of the loaded preview settings of the throttle vibration containing the toggle rumble switches and their current bool value
        /// </summary>
        private PCControlBindingValueContainer m_VibrationSettingsThrottle = new PCControlBindingValueContainer();

        /// <summary>
        /// Dictionary container for the loaded preview settings for the display LEDs of the wheel rim. It contains the label of the diplay LEDs and the
        /// associated slider value.
        /// </summary>
        private PCControlBindingValueContainer m_DisplayLedSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// LOAD PREVIEW: Dictionary container for the slider values for the rev LED of the wheel rim (respect the three color LED layout). 
        /// It contains the label of the LED and the slider value.
        /// </summary>
        private PCControlBindingValueContainer m_RevLedSliderSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// LOAD PREVIEW:  Dictionary container for the slider values for the rev LEDs of the base. 
        /// It contains the label of the LED bar and the slider value.
        /// </summary>
        private PCControlBindingValueContainer m_RevLedBaseSliderSettings = new PCControlBindingValueContainer();

        /// <summary>
        /// Dictionary container for the values of the rev LED setups in the wheel rim (RPM amount, Color per LED, One/two color LEDs, ...)
        /// </summary>
        private PCLedControlBindingValueContainer m_RevLedSettings = new PCLedControlBindingValueContainer();

        /// <summary>
        /// Dictionary container for the values of the rev LED setups in the base (RPM amount, Color per LED, One/two color LEDs, ...)
        /// </summary>
        private PCLedControlBindingValueContainer m_RevLedBaseSettings = new PCLedControlBindingValueContainer();

        /// <summary>
        /// Dictionary container for the values of the LED Flag
        /// </summary>
        private PCLedControlBindingValueContainer m_LedFlagsSettings = new PCLedControlBindingValueContainer();

        /// <summary>
        /// Dictionary container of the loaded preview settings for the dynamic FFB settings
        /// </summary>
        private PCControlBindingValueContainer m_DynamicFfbSettingsDampeningOverlay = new PCControlBindingValueContainer();
        private PCControlBindingValueContainer m_DynamicFfbSettingsReverseDrive = new PCControlBindingValueContainer();

        private PCControlBindingValueContainer m_ITMBaseSettings = new PCControlBindingValueContainer();

        private PCControlBindingValueContainer m_ITMRimSettings = new PCControlBindingValueContainer();

        private PCControlBindingValueContainer m_BacklightButtonsSettings = new PCControlBindingValueContainer();

        private PCControlBindingValueContainer m_BacklightButtonsSettingsUI = new PCControlBindingValueContainer();

        /// <summary>
        /// Headers keep a four-space indent. PreviewClear appends "(Unavailable)", and the preview
        /// steps restore these plain texts.
        /// </summary>
        private string m_TextblockTuningMenuHeader = "    Tuning Menu Preview";
        private string m_TextblockVibrationHeader = "    Vibration Preview";
        private string m_TextblockDynamicFFBHeader = "    Dynamic FFB Preview";
        private string m_TextblockLedHeader = "    LED Preview";
        private string m_TextblockItmHeader = "    ITM Preview";

        /// <summary>
        /// Single shared instance used by the tab and the preview view.
        /// </summary>
        public static PCUiUserControlTabSaveLoadPreview Instance = new PCUiUserControlTabSaveLoadPreview();

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Dictionary container for the loaded preview settings of the tuning menu
        /// </summary>
        public PCControlBindingValueContainer TuningMenuSettings
        {
            get
            {
                return m_TuningMenuSettings;
            }
            set
            {
                m_TuningMenuSettings = value;
                OnPropertyChanged("TuningMenuSettings");
            }
        }

        /// <summary>
        /// True only for a standard-mode profile on a CSLDD or GTDDPRO base.
        /// </summary>
        public bool ShowTuningMenuStandardModeHeader
        {
            get
            {
                return m_ShowTuningMenuStandardModeHeader;
            }
            set
            {
                m_ShowTuningMenuStandardModeHeader = value;
                OnPropertyChanged("ShowTuningMenuStandardModeHeader");
            }
        }

        /// <summary>
        /// Dictionary container of the loaded preview settings for the Steering Rumble
        /// </summary>
        public PCControlBindingValueContainer VibrationSettingsWheel
        {
            get
            {
                return m_VibrationSettingsWheel;
            }
            set
            {
                m_VibrationSettingsWheel = value;
                OnPropertyChanged("VibrationSettingsWheel");
            }
        }

        /// <summary>
        /// Dictionary container of the loaded preview settings for the brake vibration
        /// </summary>
        public PCControlBindingValueContainer VibrationSettingsBrake
        {
            get
            {
                return m_VibrationSettingsBrake;
            }
            set
            {
                m_VibrationSettingsBrake = value;
                OnPropertyChanged("VibrationSettingsBrake");
            }
        }

        /// <summary>
        /// Dictionary of the loaded preview settings of the throttle vibration containing the toggle rumble switches and their current bool value
        /// </summary>
        public PCControlBindingValueContainer VibrationSettingsThrottle
        {
            get
            {
                return m_VibrationSettingsThrottle;
            }
            set
            {
                m_VibrationSettingsThrottle = value;
                OnPropertyChanged("VibrationSettingsThrottle");
            }
        }

        /// <summary>
        /// Dictionary container for the loaded preview settings for the display LEDs of the wheel rim. It contains the label of the diplay LEDs and the
        /// associated slider value.
        /// </summary>
        public PCControlBindingValueContainer DisplayLedSettings
        {
            get
            {
                return m_DisplayLedSettings;
            }
            set
            {
                m_DisplayLedSettings = value;
                OnPropertyChanged("DisplayLedSettings");
            }
        }

        /// <summary>
        /// LOAD PREVIEW: Dictionary container for the slider values for the rev LED of the wheel rim (respect the three color LED layout). It contains the label of the LED and the slider value.
        /// </summary>
        public PCControlBindingValueContainer RevLedSliderSettings
        {
            get
            {
                return m_RevLedSliderSettings;
            }
            set
            {
                m_RevLedSliderSettings = value;
                OnPropertyChanged("RevLedSliderSettings");
            }
        }

        /// <summary>
        /// LOAD PREVIEW:  Dictionary container for the slider values for the rev LEDs of the base. It contains the label of the LED bar and the slider value.
        /// </summary>
        public PCControlBindingValueContainer RevLedBaseSliderSettings
        {
            get
            {
                return m_RevLedBaseSliderSettings;
            }
            set
            {
                m_RevLedBaseSliderSettings = value;
                OnPropertyChanged("RevLedBaseSliderSettings");
            }
        }

        /// <summary>
        /// Dictionary container for the values of the rev LED setups in the wheel rim (RPM amount, Color per LED, One/two color LEDs, ...)
        /// </summary>
        public PCLedControlBindingValueContainer RevLedSettings
        {
            get
            {
                return m_RevLedSettings;
            }
            set
            {
                m_RevLedSettings = value;
                OnPropertyChanged("RevLedSettings");
            }
        }

        /// <summary>
        /// Dictionary container for the values of the rev LED setups in the base (RPM amount, Color per LED, One/two color LEDs, ...)
        /// </summary>
        public PCLedControlBindingValueContainer RevLedBaseSettings
        {
            get
            {
                return m_RevLedBaseSettings;
            }
            set
            {
                m_RevLedBaseSettings = value;
                OnPropertyChanged("RevLedBaseSettings");
            }
        }

        /// <summary>
        /// Tells the graph whether RevLedSliderSettings holds slider entries or raw entries.
        /// </summary>
        public bool IsRevLedRawValue
        {
            get
            {
                return m_IsRevLedRawValue;
            }
            set
            {
                m_IsRevLedRawValue = value;
                OnPropertyChanged("IsRevLedRawValue");
            }
        }

        public bool IsRevLedBaseRawValue
        {
            get
            {
                return m_IsRevLedBaseRawValue;
            }
            set
            {
                m_IsRevLedBaseRawValue = value;
                OnPropertyChanged("IsRevLedBaseRawValue");
            }
        }

        public int RpmMin
        {
            get
            {
                return m_RpmMin;
            }
            set
            {
                m_RpmMin = value;
                OnPropertyChanged("RpmMin");
            }
        }

        public int RpmMax
        {
            get
            {
                return m_RpmMax;
            }
            set
            {
                m_RpmMax = value;
                OnPropertyChanged("RpmMax");
            }
        }

        public int RpmMinBase
        {
            get
            {
                return m_RpmMinBase;
            }
            set
            {
                m_RpmMinBase = value;
                OnPropertyChanged("RpmMinBase");
            }
        }

        public int RpmMaxBase
        {
            get
            {
                return m_RpmMaxBase;
            }
            set
            {
                m_RpmMaxBase = value;
                OnPropertyChanged("RpmMaxBase");
            }
        }

        /// <summary>
        /// Dictionary container for the values of the LED flag
        /// </summary>
        public PCLedControlBindingValueContainer LedFlagsSettings
        {
            get
            {
                return m_LedFlagsSettings;
            }
            set
            {
                m_LedFlagsSettings = value;
                OnPropertyChanged("LedFlagsSettings");
            }
        }

        /// <summary>
        /// Dictionary container of the loaded preview settings for the dynamic FFB settings
        /// </summary>
        public PCControlBindingValueContainer DynamicFfbSettingsDampeningOverlay
        {
            get { return m_DynamicFfbSettingsDampeningOverlay; }
            set
            {
                m_DynamicFfbSettingsDampeningOverlay = value;
                OnPropertyChanged("DynamicFfbSettingsDampeningOverlay");
            }
        }
        public PCControlBindingValueContainer DynamicFfbSettingsReverseDrive
        {
            get { return m_DynamicFfbSettingsReverseDrive; }
            set
            {
                m_DynamicFfbSettingsReverseDrive = value;
                OnPropertyChanged("DynamicFfbSettingsReverseDrive");
            }
        }

        public PCControlBindingValueContainer ITMBaseSettings
        {
            get
            {
                return m_ITMBaseSettings;
            }
            set
            {
                m_ITMBaseSettings = value;
                OnPropertyChanged("ITMBaseSettings");
            }
        }

        public PCControlBindingValueContainer ITMRimSettings
        {
            get
            {
                return m_ITMRimSettings;
            }
            set
            {
                m_ITMRimSettings = value;
                OnPropertyChanged("ITMRimSettings");
            }
        }

        public PCControlBindingValueContainer BacklightButtonsSettings
        {
            get
            {
                return m_BacklightButtonsSettings;
            }
            set
            {
                m_BacklightButtonsSettings = value;
                OnPropertyChanged("BacklightButtonsSettings");
            }
        }

        /// <summary>
        /// used for UI (changed by "Blocked" or "UserLed1/2..." values)
        /// </summary>
        public PCControlBindingValueContainer BacklightButtonsSettingsUI
        {
            get
            {
                return m_BacklightButtonsSettingsUI;
            }
            set
            {
                m_BacklightButtonsSettingsUI = value;
                OnPropertyChanged("BacklightButtonsSettingsUI");
            }
        }

        /// <summary>
        /// stores the unit of the graph, Kph and Mph
        /// </summary>
        public bool IsUnitInKph { get; set; }

        public string GameTelemetryStatus
        {
            get
            {
                return m_GameTelemetryStatus;
            }
            set
            {
                m_GameTelemetryStatus = value;
                OnPropertyChanged("GameTelemetryStatus");
            }
        }

        public string FanaLabGameSupportStatus
        {
            get
            {
                return m_FanaLabGameSupportStatus;
            }
            set
            {
                m_FanaLabGameSupportStatus = value;
                OnPropertyChanged("FanaLabGameSupportStatus");
            }
        }

        public string FanaLabTelemetryUdpPort
        {
            get
            {
                return m_FanaLabTelemetryUdpPort;
            }
            set
            {
                m_FanaLabTelemetryUdpPort = value;
                OnPropertyChanged("FanaLabTelemetryUdpPort");
            }
        }

        public int BaseType
        {
            get
            {
                return m_BaseType;
            }
            set
            {
                m_BaseType = value;
                OnPropertyChanged("BaseType");
            }
        }

        public int WheelType
        {
            get
            {
                return m_WheelType;
            }
            set
            {
                m_WheelType = value;
                OnPropertyChanged("WheelType");
            }
        }

        public int SteeringWheelType
        {
            get
            {
                return m_SteeringWheelType;
            }
            set
            {
                m_SteeringWheelType = value;
                OnPropertyChanged("SteeringWheelType");
            }
        }

        public int PedalType
        {
            get
            {
                return m_PedalType;
            }
            set
            {
                m_PedalType = value;
                OnPropertyChanged("PedalType");
            }
        }

        public string NameDeviceType
        {
            get
            {
                return m_NameDeviceType;
            }
            set
            {
                m_NameDeviceType = value;
                OnPropertyChanged("NameDeviceType");
            }
        }

        public string NameRimType
        {
            get
            {
                return m_NameRimType;
            }
            set
            {
                m_NameRimType = value;
                OnPropertyChanged("NameRimType");
            }
        }

        public string NamePedalType
        {
            get
            {
                return m_NamePedalType;
            }
            set
            {
                m_NamePedalType = value;
                OnPropertyChanged("NamePedalType");
            }
        }

        /// <summary>
        /// Affects the rim name and whether MPS, display LEDs, LED flags, rev LEDs, RGB LEDs and
        /// rim ITM count as supported.
        /// </summary>
        public bool IsPBMEConnected
        {
            get
            {
                return m_IsPBMEConnected;
            }
            set
            {
                m_IsPBMEConnected = value;
                OnPropertyChanged("IsPBMEConnected");
            }
        }

        public bool IsAPMConnected
        {
            get
            {
                return m_IsAPMConnected;
            }
            set
            {
                m_IsAPMConnected = value;
                OnPropertyChanged("IsAPMConnected");
            }
        }

        public bool IsProfileInvalid
        {
            get
            {
                return m_IsProfileInvalid;
            }
            set
            {
                m_IsProfileInvalid = value;
                OnPropertyChanged("IsProfileInvalid");
            }
        }

        public bool IsSteeringRumbleSupported
        {
            get
            {
                return m_IsSteeringRumbleSupported;
            }
            set
            {
                m_IsSteeringRumbleSupported = value;
                OnPropertyChanged("IsSteeringRumbleSupported");
            }
        }

        public bool IsVibrationPedalBrakeSupported
        {
            get
            {
                return m_IsVibrationPedalBrakeSupported;
            }
            set
            {
                m_IsVibrationPedalBrakeSupported = value;
                OnPropertyChanged("IsVibrationPedalBrakeSupported");
            }
        }

        public bool IsVibrationPedalThrottleSupported
        {
            get
            {
                return m_IsVibrationPedalThrottleSupported;
            }
            set
            {
                m_IsVibrationPedalThrottleSupported = value;
                OnPropertyChanged("IsVibrationPedalThrottleSupported");
            }
        }

        public bool IsDynamicFfbSupported
        {
            get
            {
                return m_IsDynamicFfbSupported;
            }
            set
            {
                m_IsDynamicFfbSupported = value;
                OnPropertyChanged("IsDynamicFfbSupported");
            }
        }

        public bool IsTuningMenuSupported
        {
            get
            {
                return m_IsTuningMenuSupported;
            }
            set
            {
                m_IsTuningMenuSupported = value;
                OnPropertyChanged("IsTuningMenuSupported");
            }
        }

        public bool IsLedDisplaySupported
        {
            get
            {
                return m_IsLedDisplaySupported;
            }
            set
            {
                m_IsLedDisplaySupported = value;
                OnPropertyChanged("IsLedDisplaySupported");
            }
        }

        public bool IsSteeringWheelSingleLed
        {
            get
            {
                return m_IsSteeringWheelSingleLed;
            }
            set
            {
                m_IsSteeringWheelSingleLed = value;
                OnPropertyChanged("IsSteeringWheelSingleLed");
            }
        }

        public bool IsSteeringWheelThreeLed
        {
            get
            {
                return m_IsSteeringWheelThreeLed;
            }
            set
            {
                m_IsSteeringWheelThreeLed = value;
                OnPropertyChanged("IsSteeringWheelThreeLed");
            }
        }

        public bool IsSteeringWheelRGBLed
        {
            get
            {
                return m_IsSteeringWheelRGBLed;
            }
            set
            {
                m_IsSteeringWheelRGBLed = value;
                OnPropertyChanged("IsSteeringWheelRGBLed");
            }
        }

        public bool IsLedFlagSupported
        {
            get
            {
                return m_IsLedFlagSupported;
            }
            set
            {
                m_IsLedFlagSupported = value;
                OnPropertyChanged("IsLedFlagSupported");
            }
        }

        public bool IsRevLedSupported
        {
            get
            {
                return m_IsRevLedSupported;
            }
            set
            {
                m_IsRevLedSupported = value;
                OnPropertyChanged("IsRevLedSupported");
            }
        }

        public bool IsRevLedBaseSupported
        {
            get
            {
                return m_IsRevLedBaseSupported;
            }
            set
            {
                m_IsRevLedBaseSupported = value;
                OnPropertyChanged("IsRevLedBaseSupported");
            }
        }

        public bool IsItmWheelBaseSupported
        {
            get
            {
                return m_IsItmWheelBaseSupported;
            }
            set
            {
                m_IsItmWheelBaseSupported = value;
                OnPropertyChanged("IsItmWheelBaseSupported");
            }
        }

        public bool IsItmWheelRimSupported
        {
            get
            {
                return m_IsItmWheelRimSupported;
            }
            set
            {
                m_IsItmWheelRimSupported = value;
                OnPropertyChanged("IsItmWheelRimSupported");
            }
        }

        public bool IsBacklightButtonSupported
        {
            get
            {
                return m_IsBacklightButtonsSupported;
            }
            set
            {
                m_IsBacklightButtonsSupported = value;
                OnPropertyChanged("IsBacklightButtonSupported");
            }
        }

        public string TextblockTuningMenuHeader
        {
            get
            {
                return m_TextblockTuningMenuHeader;
            }
            set
            {
                m_TextblockTuningMenuHeader = value;
                OnPropertyChanged("TextblockTuningMenuHeader");
            }
        }

        public string TextblockVibrationHeader
        {
            get
            {
                return m_TextblockVibrationHeader;
            }
            set
            {
                m_TextblockVibrationHeader = value;
                OnPropertyChanged("TextblockVibrationHeader");
            }
        }

        public string TextblockDynamicFFBHeader
        {
            get
            {
                return m_TextblockDynamicFFBHeader;
            }
            set
            {
                m_TextblockDynamicFFBHeader = value;
                OnPropertyChanged("TextblockDynamicFFBHeader");
            }
        }

        public string TextblockLedHeader
        {
            get
            {
                return m_TextblockLedHeader;
            }
            set
            {
                m_TextblockLedHeader = value;
                OnPropertyChanged("TextblockLedHeader");
            }
        }

        public string TextblockItmHeader
        {
            get
            {
                return m_TextblockItmHeader;
            }
            set
            {
                m_TextblockItmHeader = value;
                OnPropertyChanged("TextblockItmHeader");
            }
        }

        #endregion

        /// <summary>
        /// Set all previewables (Veibration, Leds, Tunining Menu, Dynamic FFB, Preview Device Info) from the given profile by the vehicle mask
        /// </summary>
        /// <param name="FileName">FullPath to the profile file (e.g. C:\Users\[UserName]\Documents\FanaLab\Settings\Creator\PC\CustomProfiles\### VEHICLES\Test\test.gvid)</param>
        /// <param name="ProfileStatus">Indicator if loaded profile file is factory default (0) = Normal, NOT factory default (1) => Factory default</param>
        public void PreviewSet(string FileName, int ProfileStatus)
        {
            // Don't preview anything, IF:
            // - it is not a compatible profile
            // - no wheelbase connected, so no device info AT ALL

            // CHECK: No profile loaded or invalid profile?
            // => then now preview is available for the required setting types
            PreviewClear();

            // Factory profiles are never previewed. Everything stays as PreviewClear left it,
            // headers included.
            if (ProfileStatus == (int)PCEnGvidProfileState.FACTORY)
            {
                return;
            }

            // A missing file marks the profile invalid and stops here. Whether an existing file
            // holds usable data is decided by each preview step separately.
            IsProfileInvalid = !PCUtilDirectoriesAndFiles.FileExists(FileName);
            if (IsProfileInvalid)
            {
                return;
            }

            /////////////////////////////////////////////////

            // unit of the graphs, default kph
            IsUnitInKph = (PCUiUserControlFlyoutSettings.Instance.UnitSpeed == (int)PCEnSpeedUnit.KPH);

            // Preview the device (Wheel: WheelType, Pedal: PedalType) by the logic (HasWheelRim() and HasPedalBox()) and Name
            // This will also build the content for the preview label for the different individual settings (Vibration, LED, Tuning, DynFFB, ...)
            PreviewDevice(FileName);

            // Fill the dictionaries with with values which afterwards populate the colections binded to the nested userControl
            PrivatePreviewTuningMenuSet(FileName);
            // Every preview below reads the device types and the PBME/APM flags that PreviewDevice
            // has just set, so PreviewDevice must run first. For a custom game only the tuning
            // menu is previewed. The other sections keep the cleared state and their
            // "(Unavailable)" headers.
            if(!PCUiUserControlTabSaveLoad.Instance.IsCustomGame)
            {
                PrivatePreviewVibrationSet(FileName);
                PrivatePreviewLedSet(FileName);
                PrivatePreviewDynamicFfbSet(FileName);
                PrivatePreviewITMSettings(FileName);
            }
        }

        // Check the game telemetry status by MajorId and MinorId for the selected game id and preview it.
        public void PreviewGameTelemetryStatus(int MajorId, int MinorId)
        {
            // reset to the start value -> otherwise the previously selected game telemetry status will be very irritating
            GameTelemetryStatus = "(Preview Unavailable)";
            FanaLabGameSupportStatus = "(Preview Unavailable)";
            FanaLabTelemetryUdpPort = "(Preview Unavailable)";

            // A value of -1 in either id stops here, and all three fields keep the placeholder.
            if (-1 == MajorId || -1 == MinorId)
            {
                // indicating a issue
                return;
            }

            bool TelemetryData = false;
            bool GameSupportDisabled = false;

            // If the status cannot be read, the port is not loaded either.
            if (!PCGameFeatureTelemetry.StatusGet(MajorId, MinorId, ref TelemetryData, ref GameSupportDisabled))
            {
                // indicating a issue
                return;
            }
            GameTelemetryStatus = (true == TelemetryData) ? "TRUE" : "FALSE";
            // A true GameSupportDisabled shows "DISABLED", so the label states whether support is
            // on rather than echoing the flag.
            FanaLabGameSupportStatus = (true == GameSupportDisabled) ? "DISABLED" : "ENABLED";

            // UDP TELEMETRY PORT
            string UdpTelemetryPort = string.Empty;
            // UdpTelemetryPort starts empty, and the field shows whatever the call leaves in it.
            PCGameFeatureTelemetry.UdpPortDefaultLoad(MajorId, MinorId, ref UdpTelemetryPort);
            FanaLabTelemetryUdpPort = UdpTelemetryPort;
        }


        /// <summary>
        /// Clears all binded values of the preview
        /// </summary>
        public void PreviewClear()
        {
            // RESET DEVICES AND PERIPHARALS
            BaseType = (int)EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED;
            WheelType = (int)EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED;
            PedalType = (int)EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED;
            SteeringWheelType = (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED;
            NameDeviceType = "";
            NameRimType = "";
            NamePedalType = "";
            IsPBMEConnected = false;
            IsAPMConnected = false;

            // RESET DYNAMIC FFB
            DynamicFfbSettingsReverseDrive.Clear();
            DynamicFfbSettingsDampeningOverlay.Clear();
            OnPropertyChanged("DynamicFfbSettingsReverseDrive");
            OnPropertyChanged("DynamicFfbSettingsDampeningOverlay");

            // RESET LEDS
            LedFlagsSettings.Clear();
            OnPropertyChanged("LedFlagsSettings");
            RevLedSettings.Clear();
            RevLedSliderSettings.Clear();
            RevLedBaseSettings.Clear();
            RevLedBaseSliderSettings.Clear();
            OnPropertyChanged("RevLedSettings");
            OnPropertyChanged("RevLedSliderSettings");
            OnPropertyChanged("RevLedBaseSettings");
            OnPropertyChanged("RevLedBaseSliderSettings");
            DisplayLedSettings.Clear();
            OnPropertyChanged("DisplayLedSettings");

            // RESET VIBRATION
            VibrationSettingsThrottle.Clear();
            VibrationSettingsBrake.Clear();
            VibrationSettingsWheel.Clear();
            OnPropertyChanged("VibrationSettingsThrottle");
            OnPropertyChanged("VibrationSettingsBrake");
            OnPropertyChanged("VibrationSettingsWheel");


            // RESET TUNING MENU
            TuningMenuSettings.Clear();
            OnPropertyChanged("TuningMenuSettings");

            // RESET ITM
            ITMRimSettings.Clear();
            ITMBaseSettings.Clear();
            OnPropertyChanged("ITMRimSettings");
            OnPropertyChanged("ITMBaseSettings");


            // RESET THE GROUPS CONTAINING THE HEADERS
            TextblockTuningMenuHeader = "    Tuning Menu Preview (Unavailable)";
            TextblockVibrationHeader = "    Vibration Preview (Unavailable)";
            TextblockLedHeader = "    LED Preview (Unavailable)";
            TextblockDynamicFFBHeader = "    Dynamic FFB Preview (Unavailable)";
            TextblockItmHeader = "    ITM Preview (Unavailable)";

            // RESET PROPERTIES
            IsItmWheelRimSupported = false;
            IsItmWheelBaseSupported = false;
            IsRevLedSupported = false;
            IsRevLedBaseSupported = false;
            IsLedDisplaySupported = false;
            IsTuningMenuSupported = false;
            IsDynamicFfbSupported = false;
            IsLedFlagSupported = false;
            IsVibrationPedalThrottleSupported = false;
            IsVibrationPedalBrakeSupported = false;
            IsSteeringRumbleSupported = false;
            IsBacklightButtonSupported = false;
        }

        /// <summary>
        /// Preview Wheel Type, Pedal Type and Wheel Rim Type from the settings profile
        /// Also preview the complete steering and pedalboard names
        /// </summary>
        /// <param name="FileName">FullPath to the profile file (e.g. C:\Users\[UserName]\Documents\FanaLab\Settings\Creator\PC\CustomProfiles\### VEHICLES\Test\test.gvid)</param>
        public void PreviewDevice(string FileName)
        {
            // Get devices and pheraral names from profile and make the result available for further processing
            string BaseType = EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED.ToString();    // For plausible check
            string WheelType = EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED.ToString();
            string RimType = EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED.ToString();
            string PedalType = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED.ToString();
            // Gives "False", which Convert.ToBoolean reads back below.
            string IsPBME = Convert.ToBoolean(false).ToString();
            string IsAPM = Convert.ToBoolean(false).ToString();

            // When this returns true, all four type strings must hold numeric text. The defaults
            // are enum names, which Convert.ToInt32 would reject with a FormatException. When it
            // returns false nothing is assigned: after PreviewClear the wheel, rim and pedal types
            // stay UNINITIALIZED and the names stay empty.
            if (PCXmlFileWheelSettings.PreLoadDeviceInfo(FileName, ref BaseType, ref WheelType, ref RimType, ref PedalType, ref IsPBME, ref IsAPM, false))
            {
                // Now preview them

                // Preview the type of the device (can be fetched directly) 
                this.BaseType = Convert.ToInt32(BaseType);
                this.WheelType = Convert.ToInt32(WheelType);
                this.SteeringWheelType = Convert.ToInt32(RimType);
                this.PedalType = Convert.ToInt32(PedalType);
                this.IsPBMEConnected = Convert.ToBoolean(IsPBME);
                this.IsAPMConnected = Convert.ToBoolean(IsAPM);

                NameDeviceType = PCUtilDevice.WheelBaseNameGet((short)this.BaseType, (short)this.WheelType);
                NameRimType = PCUtilDevice.WheelRimNameGet((short)this.SteeringWheelType, 0);
                NamePedalType = PCUtilDevice.PedalsNameGet(this.PedalType);

                // The suffix is added after the name lookup, so NameRimType is display text only.
                if (IsPBMEConnected)
                {
                    this.NameRimType += " + PBME";
                }
            }
        }

        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring",false)]
        private void PrivatePreviewTuningMenuSet(string FileName)
        {
            // DEFAULT STATE
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuLoadChecked = true;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuSaveChecked = true;

            // Get settings from profile and make the result available for further processing
            PCControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadTuningMenu(FileName);

            // Uses the BaseType and WheelType set by PreviewDevice. A null container or an
            // unsupported device disables and unchecks load and unchecks save.
            IsTuningMenuSupported = PCUtilDevice.IsTuningMenuSupported((Int16)BaseType, (Int16)WheelType);

            // CHECK: Settings loaded from profile and not compatible with the device?
            if (null == loadedSettings || false == IsTuningMenuSupported)
            {
                // Disable tuning menu load functionality
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuLoadChecked = false;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuLoadEnabled = false;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsTuningMenuSaveChecked = false;

                // OK, we can't preview this file - tell the caller he should not waste his time to look into it
                IsTuningMenuSupported = false;
                return;
            }

            // Setup tuning menu preview - order can by arbitrary
            bool inStandardMode = loadedSettings["InStandardMode"].BoolValue;
            // InStandardMode decides two things. A CSLDD or GTDDPRO base shows only the reduced
            // list, and the rim and paddle entries MPS, APM and CBP are left out. BRF is added in
            // either mode.
            ShowTuningMenuStandardModeHeader = false;

            List<string> previewComponentOrder = new List<string>();
            // CSLEPS4 and CSWV25 get their own list; every other base goes to the else branch.
            if (EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLEPS4 == (Int16)BaseType || EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV25 == (Int16)BaseType)
            {
                List<string> componentList;
                // SHO follows the current state of the tuning menu tab, not the profile.
                if (PCUiUserControlTabTuningMenu.Instance.SHOSettingEnabled)
                {
                    componentList = new List<string> { "SETUPIDX", "SEN", "FF", "DRI", "FEI", "FOR", "SPR", "DPR", "BLI", "SHO" };
                }
                else
                {
                    componentList = new List<string> { "SETUPIDX", "SEN", "FF", "DRI", "FEI", "FOR", "SPR", "DPR", "BLI" };
                }

                previewComponentOrder.AddRange(componentList);
            }
            else
            {
                // DD profile
                if (inStandardMode && (EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD == (Int16)BaseType || EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO == (Int16)BaseType))
                {
                    // Standard mode narrows the list only for CSLDD and GTDDPRO. Other DD bases in
                    // standard mode fall to the branch below and get the full list.
                    ShowTuningMenuStandardModeHeader = true;

                    string[] computeComponentList =
                    {
                        "SETUPIDX",
                        "SEN",
                        "FF",
                        "NDP",
                    };
                    previewComponentOrder.AddRange(computeComponentList);
                }
                else if (PCUtilDevice.IsDDBase((Int16)this.BaseType))
                {
                    // A base that is neither CSLEPS4, CSWV25 nor a DD base gets no base entries at
                    // all. Only MPS, APM, CBP or BRF can then be shown.
                    List<string> standardList;
                    if (PCUiUserControlTabTuningMenu.Instance.SHOSettingEnabled)
                    {
                        standardList = new List<string> { "SETUPIDX", 
                                                          "SEN", 
                                                          "FF", 
                                                          "FFS", 
                                                          "NDP", 
                                                          "NFR", 
                                                          "NIN", 
                                                          "INT", 
                                                          "FEI", 
                                                          "FOR", 
                                                          "SPR", 
                                                          "DPR", 
                                                          "BLI",
                                                          "SHO" 
                        };
                    }
                    else
                    {
                        standardList = new List<string> { "SETUPIDX", 
                                                          "SEN", 
                                                          "FF", 
                                                          "FFS", 
                                                          "NDP", 
                                                          "NFR", 
                                                          "NIN", 
                                                          "INT", 
                                                          "FEI", 
                                                          "FOR", 
                                                          "SPR", 
                                                          "DPR", 
                                                          "BLI",
                        };
                    }
                    previewComponentOrder.AddRange(standardList);
                }
            }

            // Rim and pedal entries are appended after the base list, and the rim ones are skipped
            // in standard mode.
            if ((!inStandardMode) && (PCUtilDevice.HasMultiPositionSwitch((Int16)this.SteeringWheelType, this.IsPBMEConnected)))
            {
                previewComponentOrder.Add("MPS");
            }
            if ((!inStandardMode) && (PCUtilDevice.HasSettableAdvancePaddleModule((Int16)this.SteeringWheelType, this.IsAPMConnected)))
            {
                previewComponentOrder.Add("APM");
            }
            // CBP depends only on the APM being connected, not on the settable-paddle check above.
            if ((!inStandardMode) && (this.IsAPMConnected))
            {
                previewComponentOrder.Add("CBP");
            }
            if (PCUtilDevice.IsPedalSupportedInTuningMenu((Int16)PedalType))
            {
                previewComponentOrder.Add("BRF");
            }

            // Entries are copied by key in list order and are the same objects held in
            // loadedSettings.
            foreach (string source in previewComponentOrder)
            {
                TuningMenuSettings[source] = loadedSettings[source];
            }

            // OK, VIEW IS SET FOR BINDING NOTIFICATION
            OnPropertyChanged("TuningMenuSettings");

            // good state?
            if (TuningMenuSettings.IsEmpty == false)
            {
                // update displayed string for the label
                TextblockTuningMenuHeader = "    Tuning Menu Preview";
            }
        }

        /// <summary>
        /// Called in UpdateUiViaFileName() - fill the label in the GroupBox collapsing header and also
        /// fill the dictionary VibrationSettings with the wheel rumble value which binds to the UniformGrind that build the preview
        /// </summary>
        /// <param name="FileName">FullPath to the profile file (e.g. C:\Users\[UserName]\Documents\FanaLab\Settings\Creator\PC\CustomProfiles\### VEHICLES\Test\test.gvid)</param>
        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring", false)]
        private void PrivatePreviewVibrationSet(string FileName)
        {
            // DEFAULT STATE
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadChecked = true;
            // Load starts on, and PreLoadVibration returning null switches it off. Save follows
            // the recommended rule below.
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadEnabled = true;

            // standard state (recommended => PC)
            if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
            {
                // A recommended profile always starts with save checked; otherwise save is checked
                // only when it is enabled.
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = true;
            }
            else
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveEnabled;
            }

            // Get settings from profile and make the result available for further processing
            PCControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadVibration(FileName);

            // CHECK: Settings loaded from profile and not compatible with the device?
            if (null == loadedSettings)
            {
                // Disable vibration load functionality
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadChecked = false;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationLoadEnabled = false;
                // Without vibration data, a recommended profile still keeps vibration save
                // checked.
                if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = true;
                }
                else
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsVibrationSaveChecked = false;
                }

                // OK, we can't preview this file - tell the caller he should not waste his time to look into it
                IsSteeringRumbleSupported = false;
                IsVibrationPedalBrakeSupported = false;
                IsVibrationPedalThrottleSupported = false;
                return;
            }

            // The support flags are computed only after data has been found. On the null path
            // above, all three stay false.
            IsSteeringRumbleSupported = PCUtilDevice.IsSteeringRumbleSupported((Int16)this.SteeringWheelType);
            IsVibrationPedalBrakeSupported = PCUtilDevice.IsVibrationPedalBrakeSupported((Int16)this.PedalType);
            IsVibrationPedalThrottleSupported = PCUtilDevice.IsVibrationPedalThrottleSupported((Int16)this.PedalType);

            // Filter vibration values for preview
            foreach (KeyValuePair<string, ControlBindingValue> pair in loadedSettings)
            {
                // The branches are tried in order, and the support flag is part of each test. A
                // key containing "SW_" on a rim without rumble still falls through to the BRAKE_
                // and THROTTLE_ tests. Keys matching none of the three are not shown.
                if (pair.Key.ToString().Contains("SW_") == true && IsSteeringRumbleSupported)
                {
                    VibrationSettingsWheel[pair.Key] = pair.Value;
                }
                else if (pair.Key.ToString().Contains("BRAKE_") == true && IsVibrationPedalBrakeSupported)
                {
                    VibrationSettingsBrake[pair.Key] = pair.Value;
                }
                else if (pair.Key.ToString().Contains("THROTTLE_") == true && IsVibrationPedalThrottleSupported)
                {
                    VibrationSettingsThrottle[pair.Key] = pair.Value;
                }
            }

            // filter disabled vibrations - we have a master switch for each (!!!)
            PCControlBindingValueContainer vibrationCopyKeepItUp = (PCControlBindingValueContainer)VibrationSettingsWheel.Clone();

            foreach (KeyValuePair<string, ControlBindingValue> p in VibrationSettingsWheel)
            {
                if (p.Key.Contains("ENABLED") == true)
                {
                    // Is it enabled?
                    if (p.Value.BoolValue == false)
                    {
                        string postfix = "ENABLED";

                        // Remove all entries containing this key
                        int indexStart = p.Key.Length - postfix.Length;
                        string filter = p.Key.Remove(indexStart);

                        foreach (KeyValuePair<string, ControlBindingValue> o in VibrationSettingsWheel)
                        {
                            // Matching is Contains, not StartsWith. A disabled group therefore
                            // also removes any other key that contains its prefix anywhere.
                            if (o.Key.Contains(filter) == true)
                            {
                                ControlBindingValue tmp = new ControlBindingValue();
                                vibrationCopyKeepItUp.TryRemove(o.Key, out tmp);
                            }
                        }
                    }
                }
            }
            VibrationSettingsWheel = vibrationCopyKeepItUp;

            // OK, VIEW IS SET FOR BINDING NOTIFICATION
            OnPropertyChanged("VibrationSettingsWheel");

            // OK, VIEW IS SET FOR BINDING NOTIFICATION
            OnPropertyChanged("VibrationSettingsBrake");

            // OK, VIEW IS SET FOR BINDING NOTIFICATION
            OnPropertyChanged("VibrationSettingsThrottle");

            // The header depends on the support flags, not on how many entries were copied. It can
            // read "Vibration Preview" above empty grids.
            if (IsSteeringRumbleSupported || IsVibrationPedalBrakeSupported || IsVibrationPedalThrottleSupported)
            {
                // update displayed string for the label
                TextblockVibrationHeader = "    Vibration Preview";
            }
        }

        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring", false)]
        private void PrivatePreviewLedSet(string FileName)
        {
            // LED load starts off. The display, flag and raw rev LED previews each switch it on
            // when they find data, and none switches it off. Each of them writes the same save
            // value, so the outcome does not depend on the order of the calls below.
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = false;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = false;

            // standard state (recommended => PC)
            if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
            {
                // Before any LED data is found, a recommended profile mirrors the enabled state
                // and other profiles stay unchecked. Once a preview step finds data, a recommended
                // profile becomes checked and other profiles mirror the enabled state.
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveEnabled;
            }
            else
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = false;
            }

            PrivatePreviewLedDisplay(FileName);
            PrivatePreviewLedFlag(FileName);
            PrivatePreviewRevLed(FileName);
            PrivatePreviewRevLedBase(FileName);
        }

        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring", false)]
        private void PrivatePreviewLedDisplay(string FileName)
        {
            // Get settings from profile and make the result available for further processing
            PCControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadLedDisplay(FileName);

            // Display LED support depends on the rim type and on whether a PBME is connected.
            IsLedDisplaySupported = PCUtilDevice.IsLedDisplaySupported((Int16)this.SteeringWheelType, this.IsPBMEConnected);

            // CHECK: Settings loaded from profile and not compatible with the device?
            if ((null != loadedSettings) && (true == IsLedDisplaySupported))
            {
                DisplayLedSettings = loadedSettings;
                OnPropertyChanged("DisplayLedSettings");

                // update displayed string for the label
                TextblockLedHeader = "    LED Preview";

                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;

                // standard state (recommended => PC)
                if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = true;
                }
                else
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveEnabled;
                }
            }
            // You wish to preview things not there?
            else
            {
                // Disable led load functionality
                IsLedDisplaySupported = false;
            }
        }

        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring", false)]
        private void PrivatePreviewLedFlag(string FileName)
        {
            // Get settings from profile and make the result available for further processing
            PCLedControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadLedFlags(FileName);

            // Like the display LEDs, flag support depends on the rim type and the PBME.
            IsLedFlagSupported = PCUtilDevice.IsLedFlagSupported((Int16)this.SteeringWheelType, this.IsPBMEConnected);

            if ((null != loadedSettings) && (true == IsLedFlagSupported))
            {
                LedFlagsSettings = loadedSettings;
                OnPropertyChanged("LedFlagsSettings");

                // update displayed string for the label
                TextblockLedHeader = "    LED Preview";

                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;

                // standard state (recommended => PC)
                if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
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
                // Disable led load functionality
                IsLedFlagSupported = false;
            }
        }

        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring", false)]
        private void PrivatePreviewRevLed(string FileName)
        {
            // for safety
            IsRevLedSupported = PCUtilDevice.IsRevLedSteeringWheelSupported((Int16)this.SteeringWheelType, this.IsPBMEConnected);
            // This is set before the rev LED check, so it is refreshed even when the rim has no
            // rev LEDs.
            IsBacklightButtonSupported = PCUtilDevice.IsWheelRimButtonLedSupported((Int16)this.SteeringWheelType);

            /////////////////////////////////////////////////

            if(IsRevLedSupported == false)
            {
                // reset one LED flag
                IsSteeringWheelSingleLed = false;
                return;
            }

            // Get settings from profile and make the result available for further processing
            // 
            // USER CHOOSE: use "RAW" or use SLIDER?, Note: It may be possible that he as used RAW before

            PCLedControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadRevLed(FileName);
            if (null != loadedSettings)
            {
                // set flag for castable structure to build preview graph correctly
                IsRevLedRawValue = loadedSettings["REV_LED_RAW_ENABLED"].BoolValue;
            }
            else
            {
                // no profile loaded or invalid FileName was used
                IsRevLedSupported = false;
                // reset one LED flag
                IsSteeringWheelSingleLed = false;
                return;
            }

            // RevLedSettings keeps the container from PreLoadRevLed in both branches. The raw
            // branch below reads a second container but copies only its "Rpm" entry into this one.
            RevLedSettings = loadedSettings;
            OnPropertyChanged("RevLedSettings");

            // STILL THE CASE?
            IsSteeringWheelSingleLed = PCUtilDevice.IsSteeringWheelRevLedSingle((Int16)this.SteeringWheelType);
            // DDRGT is the only rim treated as three-LED in this preview.
            IsSteeringWheelThreeLed = ((Int16)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.DDRGT == (Int16)this.SteeringWheelType) ? true : false;
            IsSteeringWheelRGBLed = PCUtilDevice.IsWheelRimRGBLedSupported((Int16)this.SteeringWheelType, this.IsPBMEConnected);

            // update displayed string for the label
            TextblockLedHeader = "    LED Preview";

            /////////////////////////////////////////
            // OK, whats RAW and whats SLIDER?

            if (false == IsRevLedRawValue)
            {
                // SLIDER - we got all needed and are done ...
                foreach (KeyValuePair<string, ControlBindingValue> pair in loadedSettings)
                {
                    // Rims that are neither single-LED nor three-LED take every key containing
                    // "RpmSlider". Single-LED and three-LED rims take only slots 1, 4 and 7 and
                    // the flash keys.
                    if ((IsSteeringWheelSingleLed == false) && (IsSteeringWheelThreeLed == false) && (pair.Key.Contains("RpmSlider") == true))
                    {
                        RevLedSliderSettings[pair.Key] = pair.Value;
                    }
                    // the 3 color LEDs of the DD RIM
                    else if (IsSteeringWheelSingleLed || IsSteeringWheelThreeLed)
                    {
                        // Only these graphs are relevant for preview - see Y-Axis-offset as well
                        if ((pair.Key.Contains("RpmSlider1") == true) ||
                            (pair.Key.Contains("RpmSlider4") == true) ||
                            (pair.Key.Contains("RpmSlider7") == true) ||
                            (pair.Key.Contains("RpmSliderFlash") == true) ||
                            (pair.Key.Contains("RpmSliderFlashIntervall") == true))
                        {
                            RevLedSliderSettings[pair.Key] = pair.Value;

                            // LED 4 is blue and sit in the middle if white is not available. rename it here in UI
                            RevLedSliderSettings[pair.Key].Label = (RevLedSliderSettings[pair.Key].Label == "LED4") ? "LED2" : RevLedSliderSettings[pair.Key].Label;

                            // LED 7 is white, rename it here
                            RevLedSliderSettings[pair.Key].Label = (RevLedSliderSettings[pair.Key].Label == "LED7") ? "LED3" : RevLedSliderSettings[pair.Key].Label;
                        }
                    }
                }

                OnPropertyChanged("RevLedSliderSettings");

                // Slider values are drawn on a fixed 0 to 100 axis; only raw mode takes the range
                // from the profile.
                RpmMin = 0;
                RpmMax = 100;
            }
            else
            {
                // RAW - OK, we need to reload Leds

                loadedSettings = PCXmlFileWheelSettings.PreLoadRevLedRaw(FileName);

                // The "Rpm" entry of the raw container must be a
                // PCLedRevAndFlagControlBindingValue; any other type throws InvalidCastException
                // here.
                PCLedRevAndFlagControlBindingValue source = (PCLedRevAndFlagControlBindingValue)loadedSettings["Rpm"];
                RevLedSettings["Rpm"] = source;

                OnPropertyChanged("RevLedSettings");

                // the dymanic changes also need an update
                foreach (KeyValuePair<string, ControlBindingValue> pair in loadedSettings)
                {
                    // The min and max keys also contain "RpmSliderRaw", so they must be tested
                    // before the generic "RpmSliderRaw" branch. Otherwise they would be added to
                    // RevLedSliderSettings as graph entries instead of setting the axis range.
                    if (pair.Key.Contains("RpmSliderRawRpmMin") == true)
                    {
                        RpmMin = pair.Value.IntValue;
                    }
                    else if (pair.Key.Contains("RpmSliderRawRpmMax") == true)
                    {
                        RpmMax = pair.Value.IntValue;
                    }
                    else if ((IsSteeringWheelSingleLed == false) && (IsSteeringWheelThreeLed == false) && (pair.Key.Contains("RpmSliderRaw") == true))
                    {
                        RevLedSliderSettings[pair.Key] = pair.Value;
                    }
                    // the 3 color LEDs of the DD RIM
                    else if (IsSteeringWheelSingleLed || IsSteeringWheelThreeLed)
                    {
                        // Only these graphs are relevant for preview - see Y-Axis-offset as well
                        if ((pair.Key.Contains("RpmSliderRaw1") == true) ||
                            (pair.Key.Contains("RpmSliderRaw4") == true) ||
                            (pair.Key.Contains("RpmSliderRaw7") == true) ||
                            (pair.Key.Contains("RpmSliderRawFlash") == true) ||
                            (pair.Key.Contains("RpmSliderRawFlashIntervall") == true))
                        {
                            RevLedSliderSettings[pair.Key] = pair.Value;

                            // LED 4 is blue and sit in the middle if white is not available. rename it here in UI
                            RevLedSliderSettings[pair.Key].Label = (RevLedSliderSettings[pair.Key].Label == "LED4") ? "LED2" : RevLedSliderSettings[pair.Key].Label;

                            // LED 7 is white, rename it here
                            RevLedSliderSettings[pair.Key].Label = (RevLedSliderSettings[pair.Key].Label == "LED7") ? "LED3" : RevLedSliderSettings[pair.Key].Label;
                        }
                    }
                }

                OnPropertyChanged("RevLedSliderSettings");

                // Only the raw branch switches LED load on here. The slider branch leaves the
                // checkboxes as PrivatePreviewLedSet and the display and flag previews left them.
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;

                // standard state (recommended => PC)
                if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = true;
                }
                else
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveEnabled;
                }

            }
        }

        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring", false)]
        private void PrivatePreviewRevLedBase(string FileName)
        {
            // Base rev LEDs depend on the base type only. All "RpmSlider" keys are taken below,
            // with no single-LED or three-LED filtering.
            IsRevLedBaseSupported = PCUtilDevice.IsRevLedBaseSupported((Int16)BaseType);
            if(IsRevLedBaseSupported == false)
            {
                return;
            }

            // Get settings from profile and make the result available for further processing
            // 
            // USER CHOOSE: use "RAW" or use SLIDER?, Note: It may be possible that he as used RAW before

            PCLedControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadRevLedBase(FileName);
            if (null != loadedSettings)
            {
                // set flag for castable structure to build preview graph correctly
                IsRevLedBaseRawValue = loadedSettings["REV_LED_RAW_ENABLED"].BoolValue;
            }
            else
            {
                // no profile loaded or invalid FileName was used
                IsRevLedBaseSupported = false;
                return;
            }

            RevLedBaseSettings = loadedSettings;
            OnPropertyChanged("RevLedBaseSettings");

            // update displayed string for the label
            TextblockLedHeader = "    LED Preview";

            /////////////////////////////////////////
            // OK, whats RAW and whats SLIDER?

            if (false == IsRevLedBaseRawValue)
            {
                // SLIDER - we got all needed and are done ...
                foreach (KeyValuePair<string, ControlBindingValue> pair in loadedSettings)
                {
                    if (pair.Key.Contains("RpmSlider") == true)
                    {
                        RevLedBaseSliderSettings[pair.Key] = pair.Value;
                    }
                }

                OnPropertyChanged("RevLedBaseSliderSettings");

                RpmMinBase = 0;
                RpmMaxBase = 100;
            }
            else
            {
                // RAW - OK, we need to reload Leds

                loadedSettings = PCXmlFileWheelSettings.PreLoadRevLedRawBase(FileName);

                // the dymanic changes also need an update
                foreach (KeyValuePair<string, ControlBindingValue> pair in loadedSettings)
                {
                    // Same ordering rule as for the wheel rim. "RpmSliderRawRpmMin" and
                    // "RpmSliderRawRpmMax" both contain "RpmSliderRaw", so the range keys have to
                    // be caught first or they end up in RevLedBaseSliderSettings.
                    if (pair.Key.Contains("RpmSliderRawRpmMin") == true)
                    {
                        RpmMinBase = pair.Value.IntValue;
                    }
                    else if (pair.Key.Contains("RpmSliderRawRpmMax") == true)
                    {
                        RpmMaxBase = pair.Value.IntValue;
                    }
                    else if (pair.Key.Contains("RpmSliderRaw") == true)
                    {
                        RevLedBaseSliderSettings[pair.Key] = pair.Value;
                    }
                }

                OnPropertyChanged("RevLedBaseSliderSettings");

                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;

                // standard state (recommended => PC)
                if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = true;
                }
                else
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveEnabled;
                }
            }
        }


        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring", false)]
        private void PrivatePreviewDynamicFfbSet(string FileName)
        {
            // DEFAULT STATE
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbLoadChecked = true;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbLoadEnabled = true;

            // standard state (recommended => PC)
            if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbSaveChecked = true;
            }
            else
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbSaveChecked = PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbSaveEnabled;
            }

            // Get settings from profile and make the result available for further processing
            PCControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadDynamicFfb(FileName);
            // Support depends on WheelType only, unlike the other sections, which look at base,
            // rim or pedals.
            IsDynamicFfbSupported = PCUtilDevice.IsDynamicFfbSupported((Int16)this.WheelType);

            // CHECK: Settings loaded from profile and not compatible with the device?
            if ((null == loadedSettings) || (true != IsDynamicFfbSupported))
            {
                // Disable dynamic FFB load functionality
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbLoadChecked = false;
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbLoadEnabled = false;
                // A recommended profile keeps save as set above even without dynamic FFB data.
                if (false == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
                {
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsDynamicFfbSaveChecked = false;
                }

                // OK, we can't preview this file - tell the caller he should not waste his time to look into it
                IsDynamicFfbSupported = false;
                return;
            }

            // Filter Dynamic FFB values for preview
            foreach (KeyValuePair<string, ControlBindingValue> pair in loadedSettings)
            {
                // Keys containing neither "D_OVERLAY" nor "REV_DRIVING" are not shown. A key
                // containing both goes to the overlay group.
                if (pair.Key.ToString().Contains("D_OVERLAY") == true)
                {
                    DynamicFfbSettingsDampeningOverlay[pair.Key] = pair.Value;
                }
                else if (pair.Key.ToString().Contains("REV_DRIVING") == true)
                {
                    DynamicFfbSettingsReverseDrive[pair.Key] = pair.Value;
                }
            }

            // OK, VIEW IS SET FOR BINDING NOTIFICATION
            OnPropertyChanged("DynamicFfbSettingsDampeningOverlay");
            OnPropertyChanged("DynamicFfbSettingsReverseDrive");

            // update displayed string for the label
            TextblockDynamicFFBHeader = "    Dynamic FFB Preview";
        }

        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring", false)]
        private void PrivatePreviewITMSettings(string FileName)
        {
            // Deactivate all ITM GUI widgets by default
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = false;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadEnabled = false;

            if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = true;
            }
            else
            {
                PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmSaveChecked = false;
            }

            // ITM Base
            IsItmWheelBaseSupported = PCUtilDevice.IsItmWheelBaseSupported((Int16)this.BaseType);
            // Base ITM depends on the base type only; rim ITM below depends on the rim type and
            // the PBME.
            if (IsItmWheelBaseSupported == true)
            {
                // Get settings from profile and make the result available for further processing
                PCControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadWheelBaseITM(FileName);

                // CHECK: Settings loaded from profile and not compatible with the device?
                if (null != loadedSettings)
                {
                    ITMBaseSettings = PrivatePreviewITMSettingsBuild(loadedSettings);
                    OnPropertyChanged("ITMBaseSettings");

                    // update displayed string for the label
                    TextblockItmHeader = "    ITM Preview";

                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = true;
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadEnabled = true;
                    // standard state (recommended => PC)
                    if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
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
                    // Disable ITM load functionality
                    IsItmWheelBaseSupported = false;
                }
            }

            // ITM Rim
            IsItmWheelRimSupported = PCUtilDevice.IsItmWheelRimSupported((Int16)this.SteeringWheelType, this.IsPBMEConnected);
            if (IsItmWheelRimSupported == true)
            {
                // Get settings from profile and make the result available for further processing
                PCControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadWheelRimITM(FileName);

                // CHECK: Settings loaded from profile and not compatible with the device?
                if (null != loadedSettings)
                {
                    ITMRimSettings = PrivatePreviewITMSettingsBuild(loadedSettings);
                    OnPropertyChanged("ITMRimSettings");

                    // update displayed string for the label
                    TextblockItmHeader = "    ITM Preview";

                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadChecked = true;
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsItmLoadEnabled = true;
                    // standard state (recommended => PC)
                    if (true == PCUiUserControlTabSaveLoad.Instance.IsProfileRecommended)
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
                    // Disable ITM load functionality
                    IsItmWheelRimSupported = false;
                }
            }
        }

        [Obsolete("This method is declared obsolete and will be removed in future versions of FanaLab. The functinality will be implemented directly into PreviewSet on the next refactoring", false)]
        private void PrivatePreviewBacklightButtonsSettings(string FileName)
        {
            // Deactivate all GUI widgets by default
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = false;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = false;
            PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = false;

            // Backlight buttons
            IsBacklightButtonSupported = PCUtilDevice.IsWheelRimButtonLedSupported((Int16)this.SteeringWheelType);
            if (IsBacklightButtonSupported == true)
            {
                // Get from profile and make the result available for further processing
                PCControlBindingValueContainer loadedSettings = PCXmlFileWheelSettings.PreLoadBacklightButtons(FileName);

                // CHECK: Settings loaded from profile and not compatible with the device?
                if (null != loadedSettings)
                {
                    BacklightButtonsSettings = loadedSettings;
                    OnPropertyChanged("BacklightButtonSettings");

                    // update displayed string for the label
                    TextblockLedHeader = "    LED Preview";

                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadChecked = true;
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedLoadEnabled = true;

                    // activate save afterwards to not destroy the button setting
                    PCUiUserControlTabSaveLoad.Instance.CheckboxIsLedSaveChecked = true;
                }
                else
                {
                    // Disable backlight button load functionality
                    IsBacklightButtonSupported = false;
                }
            }
        }


        /// <summary>
        /// Builds the ITM preview from a loaded ITM container. It keeps value-changed flags that
        /// are set, swaps threshold flags that are set for their matching value entries, and copies
        /// everything else as it is. The result is a new container; the input is only changed
        /// through the label copy.
        /// </summary>
        [Obsolete("This method has been reworked and will be removed on the next refactoring", false)]
        private PCControlBindingValueContainer PrivatePreviewITMSettingsBuild(PCControlBindingValueContainer ITMSettings)
        {
            PCControlBindingValueContainer collection = new PCControlBindingValueContainer();

            foreach (KeyValuePair<string, ControlBindingValue> pair in ITMSettings)
            {
                // increase/decrease value changed indicator?
                if (pair.Key.ToString().Contains("ITM_PARAM_VAL_CHANGED") == true)
                {
                    // Value-changed flags are kept only when true; false ones are left out of the
                    // preview.
                    if (pair.Value.BoolValue == true)
                    {
                        collection[pair.Key] = pair.Value;
                    }
                }
                // increase/decrease in TV?
                else if (pair.Key.ToString().Contains("ITM_PARAM_THRESHOLD_CHANGED_DOWN") == true)
                {
                    if (pair.Value.BoolValue == true)
                    {
                        string indicator = "ITM_PARAM_THRESHOLD_CHANGED_DOWN";
                        // Worked example: Remove(0, 32) strips the 32-character indicator. A flag
                        // key "ITM_PARAM_THRESHOLD_CHANGED_DOWN5" gives the suffix "5" and looks
                        // up "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE5". The match above uses
                        // Contains, so the suffix is right only when the flag key starts with the
                        // indicator.
                        string key = "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE" + pair.Key.Remove(0, indicator.Length);

                        // The value entry takes the flag's label so the preview shows the
                        // parameter name. ControlBindingValue is a reference type, since its
                        // properties are set through the indexer. This line therefore also changes
                        // the entry inside the container passed in.
                        ITMSettings[key].Label = pair.Value.Label;
                        collection[key] = ITMSettings[key];
                    }
                }
                else if (pair.Key.ToString().Contains("ITM_PARAM_THRESHOLD_CHANGED_UP") == true)
                {
                    if (pair.Value.BoolValue == true)
                    {
                        string indicator = "ITM_PARAM_THRESHOLD_CHANGED_UP";
                        // Same with the 30-character "ITM_PARAM_THRESHOLD_CHANGED_UP":
                        // "ITM_PARAM_THRESHOLD_CHANGED_UP5" becomes
                        // "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE5".
                        string key = "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE" + pair.Key.Remove(0, indicator.Length);

                        ITMSettings[key].Label = pair.Value.Label;
                        collection[key] = ITMSettings[key];
                    }
                }
                else
                {
                    // Any key that is neither a change flag nor a threshold entry is copied
                    // unchanged.
                    collection[pair.Key] = pair.Value;
                }
            }
            return collection;
        }
    }
    #endregion
}
