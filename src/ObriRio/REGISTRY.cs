/*
 * Windows registry key paths and value names, kept as compile-time string constants and grouped
 * into nested structs by feature. The KEY* structs hold value names and SUBKEY holds the key
 * paths; a value name only identifies a setting together with the key it is read or written under,
 * so one name can recur under different keys without clashing. C# copies const strings into each
 * caller when that caller is compiled. Changing a string here therefore renames what gets read and
 * written, and settings already stored under the old name are no longer found.
 */
using System;

namespace ObriRio
{
    #region Registry
    /// <summary>
    /// Holds no instance data, since every member is a const or a nested type. It is only ever used
    /// through its name, as in REGISTRY.SUBKEY.LED.
    /// </summary>
    public struct REGISTRY
    {
        /// <summary>
        /// Relative path of the standard Windows Run key, whose values each start a program at
        /// logon. Under HKEY_CURRENT_USER it applies to one user and under HKEY_LOCAL_MACHINE to
        /// all users. It lies outside the application's own tree, so deleting that tree leaves any
        /// entry here in place.
        /// </summary>
        public const string WINDOWS_CURRENTVERSION_RUN = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
        public const string LOGLEVELKEY = "LogLevel";
        public const string SETTING_DEFAULT = "DefaultSettings";

        #region Registry KEY
        /// <summary>
        /// Value names for the LED settings. Several constant names differ from the strings they
        /// store (ISLEDTHREEDIGITENABLED stores IsLedThreeDigitChecked), so search stored data by
        /// the string, not the constant name.
        /// </summary>
        public struct KEYLED
        {
            // Led
            public const string ISLEDTHREEDIGITENABLED = "IsLedThreeDigitChecked";
            public const string ISLEDREVSENABLED = "IsLedRevsChecked";
            public const string SHOWBRAKETSLIDER = "ShowBraketSlider";
            public const string ISLEDBACKLIGHTBUTTONSENABLED = "IsLedBacklightButtonsChecked";
            public const string ISLEDBACKLIGHTBUTTONSREVLEDENABLED = "IsLedBacklightButtonsRevLedChecked";

            //Rev
            public const string ISBASERGBCAPABLE = "IsBaseRGBCapable";
            /// <summary>
            /// Raw and non-raw limits are separate names (RawRpmMax versus RpmMax, RawRpmMin versus
            /// RpmMin), so both pairs can sit under one key without overwriting each other.
            /// </summary>
            public const string RPMSLIDERRAWRPMMAX = "RawRpmMax";
            public const string RPMSLIDERRAWRPMMIN = "RawRpmMin";
            public const string RPMSLIDERFLASH = "RpmFlash";
            public const string RPMSLIDERRAWFLASH = "RawRpmFlash";
            public const string RPMENABLED = "RpmEnabled";
            public const string RPMRAWENABLED = "RawRpmEnabled";

            public const string ISLEDREVSRAWENABLED = "IsLedRevsRawChecked";
            public const string ISLEDFLAGSENABLED = "IsLedFlagsChecked";

            /// <summary>
            /// LED1 to LED9 and LEDRAW1 to LEDRAW9 are eighteen distinct names differing only in
            /// prefix and the index 1 through 9, so both sets can share a key.
            /// </summary>
            public const string LED1 = "SliderLed1";
            public const string LED2 = "SliderLed2";
            public const string LED3 = "SliderLed3";
            public const string LED4 = "SliderLed4";
            public const string LED5 = "SliderLed5";
            public const string LED6 = "SliderLed6";
            public const string LED7 = "SliderLed7";
            public const string LED8 = "SliderLed8";
            public const string LED9 = "SliderLed9";
            public const string LEDFLASH = "SliderFlash";
            public const string LEDFLASHINTERVALL = "SliderFlashIntervall";
            public const string LEDRPMMODE = "RpmMode";

            //Raw
            public const string LEDRAW1 = "SliderLedRaw1";
            public const string LEDRAW2 = "SliderLedRaw2";
            public const string LEDRAW3 = "SliderLedRaw3";
            public const string LEDRAW4 = "SliderLedRaw4";
            public const string LEDRAW5 = "SliderLedRaw5";
            public const string LEDRAW6 = "SliderLedRaw6";
            public const string LEDRAW7 = "SliderLedRaw7";
            public const string LEDRAW8 = "SliderLedRaw8";
            public const string LEDRAW9 = "SliderLedRaw9";
            public const string LEDRAWFLASH = "SliderRawFlash";
            public const string LEDRAWFLASHINTERVALL = "SliderRawFlashIntervall";
            /// <summary>
            /// Holds the same string as LEDRPMMODE, so both constants address one value whenever
            /// they are used under the same key. They keep separate settings only when read and
            /// written under different subkeys.
            /// </summary>
            public const string LEDRAWRPMMODE = "RpmMode";

            public const string RPMMAX = "RpmMax";
            public const string RPMMIN = "RpmMin";
            public const string RPMMAXFROMTELEMETRY = "RpmMaxFromTelemetry";
            public const string ISLEDREVSMIRRORENABLED = "IsLedRevsMirrorChecked";
            public const string LEDREVSBRIGHTNESS = "LedRevBrightness";
            public const string LEDFLAGSBRIGHTNESS = "LedFlagsBrightness";

            // LedBacklightButton
            public const string BUTTON1 = "Button1";
            public const string BUTTON2 = "Button2";
            public const string BUTTON3 = "Button3";
            public const string BUTTON4 = "Button4";
            public const string BUTTON5 = "Button5";
            public const string BUTTON6 = "Button6";
            public const string BUTTON7 = "Button7";
            public const string BUTTON8 = "Button8";
            public const string BUTTON9 = "Button9";
            public const string BUTTON10 = "Button10";
            public const string BUTTON11 = "Button11";
            public const string BUTTON12 = "Button12";
        }

        public struct KEYITM
        {
            public const string IS_ITM_ENABLED = "IsItmEnabled";
            public const string ITM_PAGE_FAVORITE = "FavoritePage";
            public const string ITM_PAGE_ANALYSIS_FAVORITE = "FavoriteAnalysisPage";
            public const string ITM_DISPLAY_DURATION = "DisplayDuration";
        }

        public struct KEYDEVICE
        {
            public const string PEDAL = "Pedals";
            public const string SHIFTER = "Shifter";
            public const string HANDBRAKE = "Handbrake";
            public const string CSUHV2 = "RimAltCSUHV2";
            public const string RFORMV2 = "RimAltFormulaV2";
            public const string RFORMV1 = "RimAltFormulaV1";
            public const string RP1X = "RimAltP1X";
            public const string RP1PS4 = "RimAltP1PS4";
            public const string DDCOMPATIBILITYMODE = "BaseDDCompatibilityMode";
            public const string DDCOMPV25ENABLED = "BaseDDCompV25Enabled";
        }

        /// <summary>
        /// The IS* names and the CUSTOMGAMEIS* names are different strings, so flags for listed
        /// games and for custom games do not overwrite each other even under one key.
        /// </summary>
        public struct KEYGAMES
        {
            //Custom
            public const string ISHIDDEN = "IsHidden";
            public const string ISFAVORITE = "IsFavorite";
            public const string EXELAUNCH = "ExeLaunch";
            public const string ISEXELAUNCH = "IsExeLaunch";
            public const string ISSTEAMINSTALLED = "IsSteamInstalled";

            public const string DEFAULTPROFILE = "DefaultProfile";
            public const string CUSTOMGAMECOUNT = "CustomGameCount";
            public const string CUSTOMGAMETITLE = "CustomGameTitle";
            public const string CUSTOMGAMEIMAGE = "CustomGameImage";       // -> Local path
            public const string CUSTOMGAMEPATH = "CustomGamePath";        // -> Local path
            public const string CUSTOMGAMEISSTEAM = "CustomGameIsSteam";
            public const string CUSTOMGAMEISFAVORITE = "CustomGameIsFavorite";
            public const string CUSTOMGAMEISHIDDEN = "CustomGameIsHidden";
        }

        // DynamicFfb
        public struct KEYDYNAMICFFB
        {
            // Damper
            public const string OSCLTNDAMPERENABLED = "OscltnDamperEnabled";
            public const string OSCLTNSPEEDTHRESHOLD = "OscltnSpeedThreshold";
            public const string OSCLTNSPEEDTHRESHOLDMAX = "OscltnSpeedThresholdMax";
            public const string OSCLTNWHEELANGLE = "OscltnWheelAngle";
            public const string OSCLTNDAMPERSTRENGTH = "OscltnDamperStrength";
            public const string REVERSE_DAMPER_ENABLED = "ReverseDamperEnabled";
            public const string REVERSE_DAMPER_STRENGTH = "ReverseDamperStrength";
            public const string REVERSE_DAMPER_FADE_IN_INTENSITY = "ReverseDamperFadeInIntensity";

            // CounterSteerHalde
            public const string COUNTER_STEER_ENABLED = "CounterSteerEnabled";
            public const string COUNTER_STEER_STRENGTH = "CounterSteerStrength";
            /// <summary>
            /// The XML struct's constant of the same name holds RearFricionLimit, so the registry
            /// and XML names for this setting are not interchangeable.
            /// </summary>
            public const string COUNTER_STEER_FLA = "CounterSteerFLA";

            public const string FRICTIONSPEEDTHRESHOLD = "FrictionSpeedThreshold";
            public const string SPEEDSIMULATE = "SpeedSimulate";

            // Abs
            public const string ABS_ENABLED = "AbsEnabled";
            public const string ABS_STRENGTH = "AbsStrength";
            public const string ABS_FREQUENCY = "AbsFrequency";
            public const string ABS_DURATION = "AbsDuration";

            // Tc
            public const string TC_ENABLED = "TcEnabled";
            public const string TC_STRENGTH = "TcStrength";
            public const string TC_FREQUENCY = "TcFrequency";
            public const string TC_DURATION = "TcDuration";

            // Engine
            public const string ENGINE_ENABLED = "EngineEnabled";
            public const string ENGINE_STRENGTH = "EngineStrength";
            public const string ENGINE_MIN_FREQUENCY = "EngineMinFrequency";
            public const string ENGINE_MAX_FREQUENCY = "EngineMaxFrequency";
            public const string ENGINE_INITIAL_VIBRATION = "EngineInitialVibration";

            // RevLimiter
            public const string REV_LIMITER_ENABLED = "RevLimiterEnabled";
            public const string REV_LIMITER_STRENGTH = "RevLimiterStrength";
            public const string REV_LIMITER_FREQUENCY = "RevLimiterFrequency";
            public const string REV_LIMITER_THRESHOLD = "RevLimiterThreshold";

            // Suspension Travel
            public const string ST_ENABLED = "SuspensionTravelEnabled";
            /// <summary>
            /// The stored strings are what identify these values. ST_FREQUENCY reads and writes
            /// SuspensionTravelMinFrequency, and ST_STRENGTH reads and writes
            /// SuspensionTravelMaxFrequency.
            /// </summary>
            public const string ST_FREQUENCY = "SuspensionTravelMinFrequency";
            public const string ST_STRENGTH = "SuspensionTravelMaxFrequency";
            public const string ST_DURATION = "SuspensionTravelDuration";
            public const string ST_THRESHOLD = "SuspensionThreshold";

        }

        // Setting
        public struct KEYSETTINGS
        {
            public const string LANGUAGE = "Language";
            public const string BGIMAGE = "Background";
            public const string BALLOONMESSAGE = "BalloonMessage";
            public const string AUDIONOTIFICATION = "AudioNotification";
            public const string UPDATEMESSAGE = "UpdateMessage";
            public const string MINIMIZETOTRAY = "MinimizeToTray";
            public const string MINIMIZETOTRAYATSTART = "MinimizeToTrayAtStart";
            public const string MINIMIZETOTRAYWHENCLOSED = "MinimizeToTrayWhenClosed";
            public const string DEVICEMISMATCHREMEMBERCHOICE = "DeviceMismatchRememberChoice";
            public const string DEVICEMISMATCHOK = "DeviceMismatchOk";
            public const string DEFAULTPRESETAUTOMOBILISTA = "DefaultPresetAutomobilista";
            public const string DEFAULTPROFILERFACTOR2 = "DefaultProfileRFactor2";
            public const string AUTO_LAUNCH_AT_WINDOWS_STARTUP = "AutoLaunchAtWindowsStartUp";

            // Unit
            public const string UNIT_SPEED = "UnitSpeed";
            public const string UNIT_TEMPERATURE = "UnitUnitTemperature";
            public const string UNIT_RPM = "UnitRpm";

            //ListWithProfile
            public const string PROFILELISTWIDTH = "ProfileListWidth";
        }

        // Vibration
        public struct KEYVIBRATION
        {
            // Wheel
            public const string ABSWHEEL_ENABLE = "VibrationAbsWheelEnabled";
            /// <summary>
            /// Every string in this group starts with Vibration, so none of them can collide with
            /// the force-feedback names above such as TcEnabled, even if both sets share a key.
            /// </summary>
            public const string ABSWHEEL = "VibrationAbsWheel";
            public const string ABSWHEELDELAY = "VibrationAbsWheelDelay";
            public const string ENGINEMAX_ENABLE = "VibrationEngineMaxEnabled";
            public const string ENGINEMAX = "VibrationEngineMax";
            public const string ENGINESTART = "VibrationEngineStart";
            public const string GEARSHIFTWHEEL_ENABLE = "VibrationGearShiftWheelEnabled";
            public const string GEARSHIFTWHEEL = "VibrationGearShiftWheel";
            public const string GEARSHIFTWHEELTHRESHOLD = "VibrationGearShiftWheelThreshold";
            public const string STWHEEL_ENABLE = "VibrationSuspensionTravelWheelEnabled";
            public const string STWHEEL = "VibrationSuspensionTravelWheel";
            public const string STWHEELTHRESHOLD = "VibrationSuspensionTravelWheelThreshold";
            public const string TC_ENABLE = "VibrationTcEnabled";
            public const string TC = "VibrationTc";
            public const string TCDELAY = "VibrationTcDelay";
            public const string WHEELLOCK_ENABLE = "VibrationWheelLockEnabled";
            public const string WHEELLOCK = "VibrationWheelLock";
            public const string WHEELLOCKTHRESHOLD = "VibrationWheelLockThreshold";
            public const string WHEELSPIN_ENABLE = "VibrationWheelSpinEnabled";
            public const string WHEELSPIN = "VibrationWheelSpin";
            public const string WHEELSPINTHRESHOLD = "VibrationWheelSpinThreshold";

            public const string WHEEL_UNDERSTEER_ENABLED = "VibrationUndersteerEnabled";
            public const string WHEEL_UNDERSTEER = "VibrationUndersteer";
            public const string WHEEL_OVERSTEER_ENABLE = "VibrationOversteerEnabled";
            public const string WHEEL_OVERSTEER = "VibrationOversteer";
            public const string WHEEL_UNDERSTEER_FLA = "VibrationUndersteerFrictionLimitAngle";
            public const string WHEEL_OVERSTEER_FLA = "VibrationOversteerFrictionLimitAngle";

            // Brake
            public const string ABSBRAKE = "VibrationAbsBrake";
            public const string ABSBRAKEDELAY = "VibrationAbsBrakeDelay";
            public const string STBRAKE = "VibrationSuspensionTravelBrake";
            public const string STBRAKETHRESHOLD = "VibrationSuspensionTravelBrakeThreshold";
            public const string WHEELLOCKBRAKE = "VibrationWheelLockBrake";

            public const string PEDAL_BRAKE_UNDERSTEER = "VibrationBrakeUndersteer";
            public const string PEDAL_BRAKE_OVERSTEER = "VibrationBrakeOversteer";
            public const string PEDAL_BRAKE_UNDERSTEER_FLA = "VibrationBrakeUndersteerFla";
            public const string PEDAL_BRAKE_OVERSTEER_FLA = "VibrationBrakeOversteerFla";

            // Throttle
            public const string GEARSHIFTTHROTTLE = "VibrationGearShiftThrottle";
            public const string GEARSHIFTTHROTTLETHRESHOLD = "VibrationGearShiftThrottleThreshold";
            public const string STTHROTTLE = "VibrationSuspensionTravelThrottle";
            public const string STTHROTTLETHRESHOLD = "VibrationSuspensionTravelThrottleThreshold";
            public const string WHEELSPINTHROTTLE = "VibrationWheelSpinThrottle";
            public const string WHEELSPINTHROTTLETHRESHOLD = "VibrationWheelSpinThrottleThreshold";

            public const string PEDAL_THROTTLE_UNDERSTEER = "VibrationThrottleUndersteer";
            public const string PEDAL_THROTTLE_OVERSTEER = "VibrationThrottleOversteer";
            public const string PEDAL_THROTTLE_UNDERSTEER_FLA = "VibrationThrottleUndersteerFla";
            public const string PEDAL_THROTTLE_OVERSTEER_FLA = "VibrationThrottleOversteerFla";
        }

        public struct KEYSTEAM
        {
            /// <summary>
            /// Matches the value name the Steam client uses under SUBKEY.STEAM for its install
            /// folder, rather than a value under the application's own tree.
            /// </summary>
            public const string STEAM = "SteamPath";
        }
        #endregion

        #region Registry SUBKEY
        /// <summary>
        /// Paths relative to a hive the caller chooses. Every PodiumSuite path extends WELMENIA, so
        /// deleting that key's tree removes all of them, and a new path should start with it too.
        /// </summary>
        public struct SUBKEY
        {
            /// <summary>
            /// The only path here outside the application's tree. Deleting WELMENIA's tree leaves
            /// it untouched, and anything written to it changes another program's key.
            /// </summary>
            public const string STEAM = "SOFTWARE\\Valve\\Steam";
            /// <summary>
            /// Written with escaped backslashes, while the paths below use verbatim strings. Both
            /// forms yield single backslashes, so each child path is exactly this string plus a
            /// backslash and its own segment.
            /// </summary>
            public const string WELMENIA = "SOFTWARE\\Welmenia\\PodiumSuite";
            public const string DEVICE = @"SOFTWARE\Welmenia\PodiumSuite\Device";
            public const string TUNINGMENU = @"SOFTWARE\Welmenia\PodiumSuite\TuningMenu";
            public const string DYNAMICFFB = @"SOFTWARE\Welmenia\PodiumSuite\DynamicFfb";

            /// <summary>
            /// Has seven child keys below it. RegistryKey.DeleteSubKey on LED throws while any of
            /// them exist, whereas DeleteSubKeyTree removes LED together with all seven.
            /// </summary>
            public const string LED = @"SOFTWARE\Welmenia\PodiumSuite\Led";
            public const string LEDTHREEDIGIT = @"SOFTWARE\Welmenia\PodiumSuite\Led\ThreeDigit";
            public const string LEDREV = @"SOFTWARE\Welmenia\PodiumSuite\Led\Rev";
            public const string LEDREVBASE = @"SOFTWARE\Welmenia\PodiumSuite\Led\RevBase";
            public const string LEDRAWREV = @"SOFTWARE\Welmenia\PodiumSuite\Led\RevRaw";
            public const string LEDRAWREVBASE = @"SOFTWARE\Welmenia\PodiumSuite\Led\RevBaseRaw";
            public const string LEDBACKLIGHTBUTTONS = @"SOFTWARE\Welmenia\PodiumSuite\Led\BacklightButtons";
            public const string LEDFLAGS = @"SOFTWARE\Welmenia\PodiumSuite\Led\Flags";

            /// <summary>
            /// Root of two parallel trees, Base and Rim. Each has ValueChange and ThresholdChange,
            /// and ThresholdChange in turn holds Down and Up; matching paths differ only in the
            /// Base or Rim segment.
            /// </summary>
            public const string ITM = @"SOFTWARE\Welmenia\PodiumSuite\ITM";
            // Base
            public const string ITM_BASE = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Base";
            public const string ITM_BASE_VALUE_CHANGED = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Base\ValueChange";
            public const string ITM_BASE_THRESHOLD_CHANGED = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Base\ThresholdChange";
            /// <summary>
            /// Down and Up are nested two levels below ITM_BASE. RegistryKey.CreateSubKey creates
            /// any missing intermediate keys in one call, so opening this path for writing does not
            /// need ThresholdChange created first.
            /// </summary>
            public const string ITM_BASE_THRESHOLD_DOWN_CHANGED = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Base\ThresholdChange\Down";
            public const string ITM_BASE_THRESHOLD_UP_CHANGED = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Base\ThresholdChange\Up";

            // Rim
            public const string ITM_RIM = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Rim";
            public const string ITM_RIM_VALUE_CHANGED = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Rim\ValueChange";
            public const string ITM_RIM_THRESHOLD_CHANGED = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Rim\ThresholdChange";
            public const string ITM_RIM_THRESHOLD_DOWN_CHANGED = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Rim\ThresholdChange\Down";
            public const string ITM_RIM_THRESHOLD_UP_CHANGED = @"SOFTWARE\Welmenia\PodiumSuite\ITM\Rim\ThresholdChange\Up";

            //Vibration
            public const string VIBRATION = @"SOFTWARE\Welmenia\PodiumSuite\Vibration";

            public const string SETTINGS = @"SOFTWARE\Welmenia\PodiumSuite\Settings";
            public const string GAMES = @"SOFTWARE\Welmenia\PodiumSuite\Games";

            /// <summary>
            /// A child of SETTINGS, so deleting the Settings key's tree also removes this port key.
            /// </summary>
            public const string SETTINGS_PORT = @"SOFTWARE\Welmenia\PodiumSuite\Settings\Port";
        }
        #endregion

    }
    #endregion

}
