/*
 * Builds the view model for the ITM settings tab. At construction it fills the Base, BME and SW
 * setting containers with keyed ControlBindingValue entries. Each entry has a label and a display
 * type, and many also have an XML parent key and a registry subkey and value name.
 * PrivateItemSettingsCreate adds the same entry set to each container: it uses PrivateParamNameGet
 * to turn telemetry parameter IDs into registry value names and an instance counter to number
 * entries in creation order. The settings containers, their view containers and the static
 * Instance are shared, and the static view setters raise change notifications through Instance.
 * The other properties hold section visibility, warning and device-name text, and panel expansion
 * flags, which are saved to user settings on each change.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObriRio
{
    /// <summary>
    /// State bound by the tab lives in two places: static members (the setting containers, their
    /// views and Instance) and instance properties that notify through OnPropertyChanged from
    /// PCUiModelBase.
    /// </summary>
    public class PCUiUserControlTabITM : PCUiModelBase
    {
        /// <summary>
        /// Live ITM settings, one container per device, keyed by entry name. ItmSettingsCreate adds
        /// entries only to BaseSettings, BmeSettings and SmallOledSettings.
        /// </summary>
        public static PCControlBindingValueContainer BaseSettings = new PCControlBindingValueContainer("ITM_BASE");
        public static PCControlBindingValueContainer BmeSettings = new PCControlBindingValueContainer("ITM_BME");
        public static PCControlBindingValueContainer SmallOledSettings = new PCControlBindingValueContainer("ITM_SMALLOLED");
        public static PCControlBindingValueContainer BentleySettings = new PCControlBindingValueContainer("ITM_BENTLEY");
        public static PCControlBindingValueContainer GtswxSettings = new PCControlBindingValueContainer("ITM_GTSWX");
        /// <summary>
        /// Instance field initialisers, including Order = 0 and the Hidden visibility defaults, run
        /// before this body, so the numbering inside ItmSettingsCreate starts from 0 and its first
        /// numbered entry gets 1.
        /// </summary>
        public PCUiUserControlTabITM()
        {
            ItmSettingsCreate();
            // Writes the backing field directly rather than the VelvalioVersion property, so no
            // change notification is raised while the object is still being built.
            m_VelvalioVersion = APP.APP_VERSION;
            m_IconTelemetryWarningVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Fills the three device containers in a fixed order: first two Base-only entries, then
        /// the shared entry set for Base, BME and SW, then the display-duration defaults. The BME
        /// set is stored under the Rim registry key, and the SW set uses XML parent ITM_SW. The SW
        /// parent key is spelled "SW" and its child keys "Sw", and Windows registry key names are
        /// case-insensitive, so both point into the same key. Order keeps counting across these
        /// calls rather than restarting for each container.
        /// </summary>
        private void ItmSettingsCreate()
        {
            // ITM Base settings
            BaseSettings.TryAdd("ITM_ENABLED", new ControlBindingValue(true, typeof(bool), "Enabled", "ITM_BASE", "Enabled", CBVDisplayType.TOGGLE, "SOFTWARE\\Welmenia\\PodiumSuite\\ITM", "IsItmEnabled"));
            // ITM_ENABLED above takes no sequence number, so this entry gets Order 1. Unlike
            // ITM_ENABLED, which maps to value IsItmEnabled under the ITM root key, this
            // constructor call gives no registry location.
            BaseSettings.TryAdd("PAGE_ANALYSIS_IDX", new ControlBindingValue(0, typeof(int), "PAGE_ANALYSIS_IDX", "ITM_BASE",
                "Analysis Display page", CBVDisplayType.REGULAR, ++Order));
            // Each PrivateItemSettingsCreate call adds 34 numbered entries: 3 page/duration
            // entries, 9 value-change toggles, 11 threshold toggles and 11 threshold values. So on
            // a fresh instance the Base set takes Order 2 to 35, BME 36 to 69 and SW 70 to 103.
            PrivateItemSettingsCreate(BaseSettings, "ITM", "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Base",
                "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Base\\ValueChange", "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Base\\ThresholdChange\\Up",
                "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Base\\ThresholdChange\\Down", "Base");

            // ITM Rim settings
            PrivateItemSettingsCreate(BmeSettings, "ITM_BME", "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Rim",
                "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Rim\\ValueChange", "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Rim\\ThresholdChange\\Up",
                "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Rim\\ThresholdChange\\Down", "BME");

            // ITM Small Oled settings
            PrivateItemSettingsCreate(SmallOledSettings, "ITM_SW", "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\SW",
                "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Sw\\ValueChange", "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Sw\\ThresholdChange\\Up",
                "SOFTWARE\\Welmenia\\PodiumSuite\\ITM\\Sw\\ThresholdChange\\Down", "SW");

            // A duration still 0 after creation is replaced with 10, and that includes the 0
            // default passed to its ControlBindingValue. Each container is checked on its own, so
            // a stored 15 in Base leaves a 0 in BME to become 10. These checks read the
            // ITM_DISPLAY_DURATION key, so they must follow the calls that add it.
            if (BaseSettings["ITM_DISPLAY_DURATION"].IntValue == 0)
            {
                BaseSettings["ITM_DISPLAY_DURATION"].IntValue = 10;
            }

            if (BmeSettings["ITM_DISPLAY_DURATION"].IntValue == 0)
            {
                BmeSettings["ITM_DISPLAY_DURATION"].IntValue = 10;
            }

            if (SmallOledSettings["ITM_DISPLAY_DURATION"].IntValue == 0)
            {
                SmallOledSettings["ITM_DISPLAY_DURATION"].IntValue = 10;
            }
        }

        /// <summary>
        /// Adds one device's full entry set to ValueContainer. Every call uses the same entry keys,
        /// so containers differ only in XML parent key, registry subkeys and label. A toggle stores
        /// its flag under a value named after its telemetry parameter. Its numeric threshold sits
        /// in the same subkey under that name with a THRESHOLD_ prefix, so the flag and the limit
        /// never share a registry value. bPage2To5Enabled only seeds UI_ITM_PAGE_2_5_ENABLED.
        /// </summary>
        private void PrivateItemSettingsCreate(PCControlBindingValueContainer ValueContainer, string XmlParentKey, string RegSubKeyParent,
            string RegSubKeyValChange, string RegSubKeyThresholdUpChange, string RegSubKeyThresholdDownChange, string Label, bool bPage2To5Enabled = true)
        {
            // PAGEIDX gets the caller's label and the NULL display type, with no registry
            // location. The favourite page and duration entries that follow are tied to
            // RegSubKeyParent instead.
            ValueContainer.TryAdd("PAGEIDX", new ControlBindingValue(0, typeof(int), "PAGEIDX", XmlParentKey,
                Label, CBVDisplayType.NULL, ++Order));
            // Registry value FavoritePage under the device's parent subkey, e.g. ...\ITM\Base for
            // the Base container.
            ValueContainer.TryAdd("PAGEIDX_FAV", new ControlBindingValue(0, typeof(int), "PAGEIDX_FAV", XmlParentKey,
                "ITM Display favorite page", CBVDisplayType.REGULAR, RegSubKeyParent, "FavoritePage", null, ++Order));
            // Shown with the SEC display type; the 0 passed here is the value ItmSettingsCreate
            // later replaces with 10.
            ValueContainer.TryAdd("ITM_DISPLAY_DURATION", new ControlBindingValue(0, typeof(int), "ITM_DISPLAY_DURATION", XmlParentKey,
                "Favorite page display duration", CBVDisplayType.SEC, RegSubKeyParent, "DisplayDuration", null, ++Order));

            // Value-change triggers: nine boolean toggles, all under RegSubKeyValChange, each
            // named by its parameter. For example, FS_ITM_PARAM_ID.LAP resolves through
            // PrivateParamNameGet to the value name "LAP".
            ValueContainer.TryAdd("ITM_PARAM_VAL_CHANGED_LAP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_LAP",
                XmlParentKey, "Auto-switch on Lap change", CBVDisplayType.TOGGLE, RegSubKeyValChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.LAP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_VAL_CHANGED_POSITION", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_POSITION",
                XmlParentKey, "Auto-switch on Position change", CBVDisplayType.TOGGLE, RegSubKeyValChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.POSITION), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_VAL_CHANGED_DRS_ZONE", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_DRS_ZONE",
                XmlParentKey, "Auto-switch on DRS Zone change", CBVDisplayType.TOGGLE, RegSubKeyValChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ZONE), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_VAL_CHANGED_DRS_ACTIVE", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_DRS_ACTIVE",
                XmlParentKey, "Auto-switch on DRS activation", CBVDisplayType.TOGGLE, RegSubKeyValChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ACTIVE), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_VAL_CHANGED_TC_SETTING", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_TC_SETTING",
                XmlParentKey, "Auto-switch on TC change", CBVDisplayType.TOGGLE, RegSubKeyValChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TC_SETTING), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_VAL_CHANGED_ABS_SETTING", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_ABS_SETTING",
                XmlParentKey, "Auto-switch on ABS change", CBVDisplayType.TOGGLE, RegSubKeyValChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.ABS_SETTING), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING",
                XmlParentKey, "Auto-switch on Engine Mapping change", CBVDisplayType.TOGGLE, RegSubKeyValChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.ENGINE_MAPPING), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_VAL_CHANGED_BRAKE_BIAS", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_BRAKE_BIAS",
                XmlParentKey, "Auto-switch on Brake Bias change", CBVDisplayType.TOGGLE, RegSubKeyValChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.BRAKE_BIAS), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME",
                XmlParentKey, "Auto-switch on Best Lap Time change", CBVDisplayType.TOGGLE, RegSubKeyValChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.BEST_LAP_TIME), null, ++Order));

            // Threshold toggles follow a direction rule. Fuel, ERS level and the four tyre
            // temperatures "below" a limit go under the Down subkey. Oil temperature and the four
            // tyre temperatures "above" a limit go under the Up subkey.
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL",
                XmlParentKey, "Auto-switch when Fuel below", CBVDisplayType.TOGGLE, RegSubKeyThresholdDownChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL",
                XmlParentKey, "Auto-switch when ERS Level below", CBVDisplayType.TOGGLE, RegSubKeyThresholdDownChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.ERS_LEVEL), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP",
                XmlParentKey, "Auto-switch when Oil Temp above", CBVDisplayType.TOGGLE, RegSubKeyThresholdUpChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP",
                XmlParentKey, "Auto-switch when FL Tire Temp below", CBVDisplayType.TOGGLE, RegSubKeyThresholdDownChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP",
                XmlParentKey, "Auto-switch when FR Tire Temp below", CBVDisplayType.TOGGLE, RegSubKeyThresholdDownChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP",
                XmlParentKey, "Auto-switch when RL Tire Temp below", CBVDisplayType.TOGGLE, RegSubKeyThresholdDownChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP",
                XmlParentKey, "Auto-switch when RR Tire Temp below", CBVDisplayType.TOGGLE, RegSubKeyThresholdDownChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP), null, ++Order));
            // These reuse the value names of the below-limit tyre toggles, e.g. TYRE_FL_C_TEMP.
            // The two stay apart in the registry only because one lives under ThresholdChange\Up
            // and the other under ThresholdChange\Down.
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP",
                XmlParentKey, "Auto-switch when FL Tire Temp above", CBVDisplayType.TOGGLE, RegSubKeyThresholdUpChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP",
                XmlParentKey, "Auto-switch when FR Tire Temp above", CBVDisplayType.TOGGLE, RegSubKeyThresholdUpChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP",
                XmlParentKey, "Auto-switch when RL Tire Temp above", CBVDisplayType.TOGGLE, RegSubKeyThresholdUpChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP", new ControlBindingValue(false, typeof(bool), "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP",
                XmlParentKey, "Auto-switch when RR Tire Temp above", CBVDisplayType.TOGGLE, RegSubKeyThresholdUpChange,
                PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP), null, ++Order));

            // Numeric limits for the threshold toggles, each in the same subkey as its toggle. For
            // FUEL the value name becomes "THRESHOLD_FUEL" next to the toggle's "FUEL" under
            // ThresholdChange\Down. The display type is chosen per parameter: LITERS, PERCENTAGE
            // or CELSIUS.
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_FUEL", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_FUEL",
                XmlParentKey, "Fuel Threshold", CBVDisplayType.LITERS, RegSubKeyThresholdDownChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_ERS_LEVEL", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_ERS_LEVEL",
                XmlParentKey, "ERS Threshold", CBVDisplayType.PERCENTAGE, RegSubKeyThresholdDownChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.ERS_LEVEL), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_OIL_TEMP", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_OIL_TEMP",
                XmlParentKey, "Oil Temp Threshold", CBVDisplayType.CELSIUS, RegSubKeyThresholdUpChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FL_C_TEMP", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FL_C_TEMP",
                XmlParentKey, "FL Tire Temp", CBVDisplayType.CELSIUS, RegSubKeyThresholdDownChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FR_C_TEMP", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FR_C_TEMP",
                XmlParentKey, "FR Tire Temp", CBVDisplayType.CELSIUS, RegSubKeyThresholdDownChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RL_C_TEMP", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RL_C_TEMP",
                XmlParentKey, "RL Tire Temp", CBVDisplayType.CELSIUS, RegSubKeyThresholdDownChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RR_C_TEMP", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RR_C_TEMP",
                XmlParentKey, "RR Tire Temp", CBVDisplayType.CELSIUS, RegSubKeyThresholdDownChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP), null, ++Order));
            // The up-limit tyre values carry the same labels as the down-limit ones (e.g. "FL Tire
            // Temp"). Only the entry key and the Up subkey tell the two apart.
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FL_C_TEMP", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FL_C_TEMP",
                XmlParentKey, "FL Tire Temp", CBVDisplayType.CELSIUS, RegSubKeyThresholdUpChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FR_C_TEMP", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FR_C_TEMP",
                XmlParentKey, "FR Tire Temp", CBVDisplayType.CELSIUS, RegSubKeyThresholdUpChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RL_C_TEMP", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RL_C_TEMP",
                XmlParentKey, "RL Tire Temp", CBVDisplayType.CELSIUS, RegSubKeyThresholdUpChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP), null, ++Order));
            ValueContainer.TryAdd("ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RR_C_TEMP", new ControlBindingValue(0, typeof(int), "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RR_C_TEMP",
                XmlParentKey, "RR Tire Temp", CBVDisplayType.CELSIUS, RegSubKeyThresholdUpChange, "THRESHOLD_" + PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP), null, ++Order));

            // Command and UI entries are built from just a value and a type, so they get no label,
            // XML parent, display type or registry location, and Order is not advanced for them.
            ValueContainer.TryAdd("COMMAND_ITM_PARAM_VAL_CHANGED", new ControlBindingValue(false, typeof(bool)));
            ValueContainer.TryAdd("COMMAND_ITM_PARAM_THRESHOLD_CHANGED", new ControlBindingValue(false, typeof(bool)));

            ValueContainer.TryAdd("UI_ITM_UNIT_TEMPERATURE", new ControlBindingValue(false, typeof(bool)));
            ValueContainer.TryAdd("UI_ITM_UNIT_VOLUME", new ControlBindingValue(false, typeof(bool)));

            // Seeded from bPage2To5Enabled. No call in this class passes that argument, so each
            // filled container starts with true here.
            ValueContainer.TryAdd("UI_ITM_PAGE_2_5_ENABLED", new ControlBindingValue(bPage2To5Enabled, typeof(bool)));
        }

        /// <summary>
        /// The view containers are separate objects from the settings containers above. Replacing
        /// one notifies through the shared Instance because OnPropertyChanged is an instance
        /// method, so Instance must already be assigned before any setter runs.
        /// </summary>
        public static PCControlBindingValueContainer BaseSettingsView
        {
            set
            {
                _BaseSettingsView = value;
                // The property name string must match the static property's name exactly for
                // bindings to react to the change.
                Instance.OnPropertyChanged("BaseSettingsView");
            }
            get
            {
                return _BaseSettingsView;
            }
        }
        public static PCControlBindingValueContainer BmeSettingsView
        {
            set
            {
                _BmeSettingsView = value;
                Instance.OnPropertyChanged("BmeSettingsView");
            }
            get
            {
                return _BmeSettingsView;
            }
        }
        public static PCControlBindingValueContainer SmallOledSettingsView
        {
            set
            {
                _SmallOledSettingsView = value;
                Instance.OnPropertyChanged("SmallOledSettingsView");
            }
            get
            {
                return _SmallOledSettingsView;
            }
        }
        public static PCControlBindingValueContainer BentleySettingsView
        {
            set
            {
                _BentleySettingsView = value;
                Instance.OnPropertyChanged("BentleySettingsView");
            }
            get
            {
                return _BentleySettingsView;
            }
        }
        public static PCControlBindingValueContainer GtswxSettingsView
        {
            set
            {
                _GtswxSettingsView = value;
                Instance.OnPropertyChanged("GtswxSettingsView");
            }
            get
            {
                return _GtswxSettingsView;
            }
        }
        /// <summary>
        /// Each backing field starts as a new container under its own name, so the getters return a
        /// non-null container until null is assigned.
        /// </summary>
        private static PCControlBindingValueContainer _BaseSettingsView = new PCControlBindingValueContainer("ITM_BASE_VIEW");
        private static PCControlBindingValueContainer _BmeSettingsView = new PCControlBindingValueContainer("ITM_BME_VIEW");
        private static PCControlBindingValueContainer _SmallOledSettingsView = new PCControlBindingValueContainer("ITM_SMALLOLED_VIEW");
        private static PCControlBindingValueContainer _BentleySettingsView = new PCControlBindingValueContainer("ITM_BENTLEY_VIEW");
        private static PCControlBindingValueContainer _GtswxSettingsView = new PCControlBindingValueContainer("ITM_GTSWX_VIEW");

        /// <summary>
        /// Static field initialisers run in textual order, so every settings and view container
        /// declared above is already created when this initialiser runs the constructor. Moving
        /// this line above them would let ItmSettingsCreate see null containers.
        /// </summary>
        public static PCUiUserControlTabITM Instance = new PCUiUserControlTabITM();

        /// <summary>
        /// Sequence counter for the ordered entries. It is pre-incremented at each use, so the
        /// first numbered entry gets 1 and each later one the next integer, across all containers
        /// filled by this instance.
        /// </summary>
        private int Order = 0;

        private string m_VelvalioVersion;
        public string VelvalioVersion
        {
            get { return m_VelvalioVersion; }
            set { m_VelvalioVersion = value; OnPropertyChanged("VelvalioVersion"); }
        }

        /// <summary>
        /// Already Hidden before the constructor sets it to Hidden again; like the other properties
        /// here, its setter notifies on every write, even when the value is unchanged.
        /// </summary>
        private Visibility m_IconTelemetryWarningVisibility = Visibility.Hidden;

        public Visibility IconTelemetryWarningVisibility
        {
            get { return m_IconTelemetryWarningVisibility; }
            set { m_IconTelemetryWarningVisibility = value; OnPropertyChanged("IconTelemetryWarningVisibility"); }
        }

        private Visibility m_TelemetryWarningVisibility = Visibility.Hidden;

        public Visibility TelemetryWarningVisibility
        {
            get { return m_TelemetryWarningVisibility; }
            set { m_TelemetryWarningVisibility = value; OnPropertyChanged("TelemetryWarningVisibility"); }
        }

        /// <summary>
        /// Starts at -1 rather than the default 0, and the setter accepts any short without range
        /// checks.
        /// </summary>
        private short m_GameSupportType = -1;

        public short GameSupportType
        {
            get { return m_GameSupportType; }
            set { m_GameSupportType = value; OnPropertyChanged("GameSupportType"); }
        }

        private bool m_IsCustomGameProfile;

        public bool IsCustomGameProfile
        {
            get { return m_IsCustomGameProfile; }
            set { m_IsCustomGameProfile = value; OnPropertyChanged("IsCustomGameProfile"); }
        }

        /// <summary>
        /// False until some caller sets it.
        /// </summary>
        private bool m_IsITMAvailable = false;

        public bool IsITMAvailable
        {
            get { return m_IsITMAvailable; }
            set { m_IsITMAvailable = value; OnPropertyChanged("IsITMAvailable"); }
        }

        /// <summary>
        /// Every device section starts Collapsed, so none of them shows until code sets its
        /// visibility.
        /// </summary>
        private Visibility m_VisibilityItmWheelBase = Visibility.Collapsed;

        public Visibility VisibilityItmWheelBase
        {
            get { return m_VisibilityItmWheelBase; }
            set { m_VisibilityItmWheelBase = value; OnPropertyChanged("VisibilityItmWheelBase"); }
        }
        private Visibility m_VisibilityItmRim = Visibility.Collapsed;
        public Visibility VisibilityItmRim
        {
            get { return m_VisibilityItmRim; }
            set { m_VisibilityItmRim = value; OnPropertyChanged("VisibilityItmRim"); }
        }
        private Visibility m_VisibilityItmSw = Visibility.Collapsed;
        public Visibility VisibilityItmSw
        {
            get { return m_VisibilityItmSw; }
            set { m_VisibilityItmSw = value; OnPropertyChanged("VisibilityItmSw"); }
        }
        private Visibility m_VisibilityItmBentley = Visibility.Collapsed;
        public Visibility VisibilityItmBentley
        {
            get { return m_VisibilityItmBentley; }
            set { m_VisibilityItmBentley = value; OnPropertyChanged("VisibilityItmBentley"); }
        }
        private Visibility m_VisibilityItmGtswx = Visibility.Collapsed;
        public Visibility VisibilityItmGtswx
        {
            get { return m_VisibilityItmGtswx; }
            set { m_VisibilityItmGtswx = value; OnPropertyChanged("VisibilityItmGtswx"); }
        }
        private Visibility m_VisibilityItmSmallOled = Visibility.Collapsed;
        public Visibility VisibilityItmSmallOled
        {
            get { return m_VisibilityItmSmallOled; }
            set { m_VisibilityItmSmallOled = value; OnPropertyChanged("VisibilityItmSmallOled"); }
        }
        /// <summary>
        /// Default warning text, the same message that the wheel base and steering wheel name texts
        /// start with.
        /// </summary>
        private string m_TextblockWarning = "No wheel device detected";

        public string TextblockWarning
        {
            get { return m_TextblockWarning; }
            set { m_TextblockWarning = value; OnPropertyChanged("TextblockWarning"); }
        }
        private bool m_ItmWheelBaseIsExpanded;

        /// <summary>
        /// Each expansion flag starts false in its field. Each setter copies the new value into
        /// Properties.Settings.Default and calls Save before notifying, so the state is written on
        /// every change, including repeated writes of the same value. The getter reads only the
        /// field, never the saved setting.
        /// </summary>
        public bool ItmWheelBaseIsExpanded
        {
            get { return m_ItmWheelBaseIsExpanded; }
            set
            {
                m_ItmWheelBaseIsExpanded = value;
                Properties.Settings.Default.ItmWheelBaseIsExpanded = m_ItmWheelBaseIsExpanded;
                // Save persists the user-scoped settings, so this write outlives the session
                // rather than living only in memory.
                Properties.Settings.Default.Save();
                OnPropertyChanged("ItmWheelBaseIsExpanded");
            }
        }
        private bool m_ItmSteeringWheelIsExpanded;

        public bool ItmSteeringWheelIsExpanded
        {
            get { return m_ItmSteeringWheelIsExpanded; }
            set
            {
                m_ItmSteeringWheelIsExpanded = value;
                Properties.Settings.Default.ItmSteeringWheelIsExpanded = m_ItmSteeringWheelIsExpanded;
                Properties.Settings.Default.Save();
                OnPropertyChanged("ItmSteeringWheelIsExpanded");
            }
        }
        private bool m_ItmSmallOledIsExpanded;

        public bool ItmSmallOledIsExpanded
        {
            get { return m_ItmSmallOledIsExpanded; }
            set
            {
                m_ItmSmallOledIsExpanded = value;
                Properties.Settings.Default.ItmSmallOledIsExpanded = m_ItmSmallOledIsExpanded;
                Properties.Settings.Default.Save();
                OnPropertyChanged("ItmSmallOledIsExpanded");
            }
        }
        private bool m_ItmBentleyIsExpanded;

        public bool ItmBentleyIsExpanded
        {
            get { return m_ItmBentleyIsExpanded; }
            set
            {
                m_ItmBentleyIsExpanded = value;
                Properties.Settings.Default.ItmBentleyIsExpanded = m_ItmBentleyIsExpanded;
                Properties.Settings.Default.Save();
                OnPropertyChanged("ItmBentleyIsExpanded");
            }
        }
        private bool m_ItmGtswxIsExpanded;

        public bool ItmGtswxIsExpanded
        {
            get { return m_ItmGtswxIsExpanded; }
            set
            {
                m_ItmGtswxIsExpanded = value;
                Properties.Settings.Default.ItmGtswxIsExpanded = m_ItmGtswxIsExpanded;
                Properties.Settings.Default.Save();
                OnPropertyChanged("ItmGtswxIsExpanded");
            }
        }
        /// <summary>
        /// Both device-name texts start with the no-device message until replaced.
        /// </summary>
        private string m_TextblockWheelBaseName = "No wheel device detected";

        public string TextblockWheelBaseName
        {
            get { return m_TextblockWheelBaseName; }
            set { m_TextblockWheelBaseName = value; OnPropertyChanged("TextblockWheelBaseName"); }
        }
        private string m_TextblockSteeringWheelName = "No wheel device detected";

        public string TextblockSteeringWheelName
        {
            get { return m_TextblockSteeringWheelName; }
            set { m_TextblockSteeringWheelName = value; OnPropertyChanged("TextblockSteeringWheelName"); }
        }

        /// <summary>
        /// Maps a parameter ID to its enum member name by scanning every defined value. An ID with
        /// no defined member, such as an integer cast outside the enum, leaves the result at
        /// "EMPTY". That string would then become the registry value name, or "THRESHOLD_EMPTY" for
        /// a threshold.
        /// </summary>
        string PrivateParamNameGet(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID paramId)
        {
            string strParamName = "EMPTY";
            // The loop only checks that paramId is a defined value; the name itself comes from
            // Enum.GetName on paramId once a match is found.
            foreach (WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID iter in Enum.GetValues(typeof(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID)))
            {
                if (iter == paramId)
                {
                    strParamName = Enum.GetName(typeof(WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.FS_ITM_PARAM_ID), paramId);
                    // Stops at the first match, since one successful lookup is enough.
                    break;
                }
            }
            return strParamName;
        }

        /// <summary>
        /// Reads a bool value from the given subkey, falling back to the ITM root key when Subkey
        /// is null or empty. When the read helper reports failure, whatever Value holds afterwards
        /// is written as a new registry value, so a missing entry is created on first read.
        /// </summary>
        private void PrivateRegistryPropertyGet(string Property, ref bool Value, string Subkey = "")
        {
            string strSubKey = string.IsNullOrEmpty(Subkey) ? "SOFTWARE\\Welmenia\\PodiumSuite\\ITM" : Subkey;
            // Value is passed by ref, so a successful read can replace the caller's value.
            if (!PCUtilRegistry.GetRegistryValueCurrentUser(strSubKey, Property, ref Value))
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser(strSubKey, Property, Value);
            }
        }

        /// <summary>
        /// Int overload with the same root-key fallback and create-on-miss behaviour. For example,
        /// Subkey "" reads Property from SOFTWARE\Welmenia\PodiumSuite\ITM, and a failed read
        /// creates it there with the current Value.
        /// </summary>
        private void PrivateRegistryPropertyGet(string Property, ref int Value, string Subkey = "")
        {
            string strSubKey = string.IsNullOrEmpty(Subkey) ? "SOFTWARE\\Welmenia\\PodiumSuite\\ITM" : Subkey;
            if (!PCUtilRegistry.GetRegistryValueCurrentUser(strSubKey, Property, ref Value))
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser(strSubKey, Property, Value);
            }
        }
    }

}
