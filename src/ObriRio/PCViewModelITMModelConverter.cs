/*
 * Converts an ITMProfile to keyed ControlBindingValue entries in five settings containers and back
 * again: GetControlBindingContainer fills the base, BME, small OLED, Bentley and GTSWX containers,
 * and GetProfileFromContainer reads the same keys into a new profile. Durations are kept in
 * milliseconds on the profile and in seconds in the containers, so one direction divides by 1000
 * and the other multiplies. Every write goes through PrivateAdd2Container, which updates an entry
 * already under the key instead of replacing it. Reads fall back to false or 0 when a key is
 * absent. Order counters passed by ref give visible entries running display positions within each
 * container.
 */
using EndorFanatecSdkDll;
using FeatureControl;
using System;
using System.Collections.Generic;

namespace ObriRio
{
    public class PCViewModelITMModelConverter
    {


        /// <summary>
        /// Fills each container from its matching sub-profile, keeping a separate order counter per
        /// container. Only the base container gets ITM_ENABLED and PAGE_ANALYSIS_IDX, and the small
        /// OLED container gets only the page settings with no trigger entries. Worked order for the
        /// base container: the analysis page takes 1, the favorite page and duration take 2 and 3,
        /// and the 31 trigger entries take 4 to 34. In the other containers the page fields take 1
        /// and 2 and the trigger entries take 3 to 33.
        /// </summary>
        public static void GetControlBindingContainer(PCControlBindingValueContainer BaseSettings, PCControlBindingValueContainer BmeSettings, 
            PCControlBindingValueContainer SmallOledSettings, PCControlBindingValueContainer BentleySettings,
            PCControlBindingValueContainer GtswxSettings,
            ITMProfile iTMProfile)
        {
            // Running display order for BaseSettings; it is pre-incremented at each use, so the
            // first ordered entry gets 1.
            int ignore = 0;

            // One counter per remaining container, so each numbers its own entries from 1
            // independently of the others.
            int protected_ignore = 0;
            int keep_ignore = 0;
            int bentley_ignore = 0;
            int gtswx_ignore = 0;

            // A negative analysis index is shown as 0, so -1 is written as 0; ITM_ENABLED before
            // it passes order 0 and does not advance the counter.
            int analysisIdX = iTMProfile.BaseProfile.PageAnalysisIDX;

            PrivateAdd2Container(BaseSettings, "ITM_ENABLED", new ControlBindingValue(iTMProfile.IsEnabled, typeof(bool), "", "", "Enabled", CBVDisplayType.TOGGLE, "", "", null, 0));
            PrivateAdd2Container(BaseSettings, "PAGE_ANALYSIS_IDX", new ControlBindingValue(analysisIdX < 0 ? 0 : analysisIdX, typeof(int), "", "", "Analysis Display page", CBVDisplayType.REGULAR, ++ignore));

            // Integer division truncates: 2500 ms is written as 2 s, and reading it back through
            // GetBaseProfileFromContainer gives 2000 ms.
            GetPageSettingsBindingContainer(BaseSettings, iTMProfile.BaseProfile.PageFavIDX, iTMProfile.BaseProfile.DisplayDurationInMs / 1000, ref ignore);
            GetPageSettingsBindingContainer(BmeSettings, iTMProfile.BmeProfile.PageFavIDX, iTMProfile.BmeProfile.DisplayDurationInMs / 1000, ref protected_ignore);
            GetPageSettingsBindingContainer(SmallOledSettings, iTMProfile.SmallOledProfile.PageFavIDX, iTMProfile.SmallOledProfile.DisplayDurationInMs / 1000, ref keep_ignore);
            GetPageSettingsBindingContainer(BentleySettings, iTMProfile.BentleyProfile.PageFavIDX, iTMProfile.BentleyProfile.DisplayDurationInMs / 1000, ref bentley_ignore);
            GetPageSettingsBindingContainer(GtswxSettings, iTMProfile.GtswxProfile.PageFavIDX, iTMProfile.GtswxProfile.DisplayDurationInMs / 1000, ref gtswx_ignore);

            // Runs after the page settings so the trigger entries continue the same counter and
            // come after the page fields in display order.
            GetControBindingContainerFromBase(BaseSettings, iTMProfile.BaseProfile, ref ignore);
            GetControBindingContainerFromBase(BmeSettings, iTMProfile.BmeProfile, ref protected_ignore);
            // SmallOledSettings is not passed here, so it never holds the auto-switch toggles or
            // threshold values.
            GetControBindingContainerFromBase(BentleySettings, iTMProfile.BentleyProfile, ref bentley_ignore);
            GetControBindingContainerFromBase(GtswxSettings, iTMProfile.GtswxProfile, ref gtswx_ignore);
        }

        /// <summary>
        /// Writes the page index as a hidden entry whose third argument is the container's
        /// XmlParentNode with "PAGEIDX" appended; an existing PAGEIDX entry is updated in place.
        /// </summary>
        public static void SetControlBindingContainerPage(PCControlBindingValueContainer Container, int Page)
        {
            PrivateAdd2Container(Container, "PAGEIDX", new ControlBindingValue(Page, typeof(int), Container.XmlParentNode + "PAGEIDX", CBVDisplayType.NULL));
        }

        /// <summary>
        /// Same as the page setter, but the string argument is plain "PAGE_ANALYSIS_IDX" with no
        /// parent-node prefix; this is the key GetBaseProfileFromContainer reads back.
        /// </summary>
        public static void SetControlBindingContainerAnalysisPage(PCControlBindingValueContainer Container, int Page)
        {
            PrivateAdd2Container(Container, "PAGE_ANALYSIS_IDX", new ControlBindingValue(Page, typeof(int), "PAGE_ANALYSIS_IDX", CBVDisplayType.NULL));
        }


        /// <summary>
        /// Adds two ordered, visible entries, the favorite page and its duration in seconds, then
        /// hidden command and unit flags with order 0. Because existing keys are updated rather
        /// than skipped, each call sets these flags back to false, and UI_ITM_PAGE_2_5_ENABLED back
        /// to true.
        /// </summary>
        public static void GetPageSettingsBindingContainer(PCControlBindingValueContainer Container, int Page, int Duration, ref int Order)
        {
            // A negative favorite page is written as 0, so after a round trip through
            // GetProfileFromContainer a stored -1 comes back as 0.
            PrivateAdd2Container(Container, "PAGEIDX_FAV", new ControlBindingValue(Page < 0 ? 0 : Page, typeof(int), "ITM Display favorite page", CBVDisplayType.REGULAR, ++Order));
            PrivateAdd2Container(Container, "ITM_DISPLAY_DURATION", new ControlBindingValue(Duration, typeof(int), "Favorite page display duration", CBVDisplayType.SEC, ++Order));
            // Hidden entries have no label and order 0, so they take no position in the running
            // order.
            PrivateAdd2Container(Container, "ITM_DEFAULT_SETTINGS", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "COMMAND_ITM_PARAM_VAL_CHANGED", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "COMMAND_ITM_PARAM_THRESHOLD_CHANGED", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "UI_ITM_UNIT_TEMPERATURE", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "UI_ITM_UNIT_VOLUME", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "UI_ITM_UNIT_SPEED", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "SPEED", new ControlBindingValue(false, typeof(string), null, null, "Speed", CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "UI_ITM_PAGE_2_5_ENABLED", new ControlBindingValue(true, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
        }

        /// <summary>
        /// Adds 31 ordered entries for one sub-profile: 9 value-change toggles, 11 threshold
        /// toggles and 11 threshold values, each pre-incrementing Order. Each toggle key has a
        /// matching VALUE key below that carries its limit, and GetBaseProfileFromContainer reads
        /// back the same keys.
        /// </summary>
        public static void GetControBindingContainerFromBase(PCControlBindingValueContainer Container, ITMBaseProfile ItmBaseProfile, ref int Order)
        {
            PrivateAdd2Container(Container, "ITM_PARAM_VAL_CHANGED_LAP", new ControlBindingValue(ItmBaseProfile.ShowLapChange, typeof(bool), "Auto-switch on Lap change", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_VAL_CHANGED_POSITION", new ControlBindingValue(ItmBaseProfile.ShowPositionChange, typeof(bool), "Auto-switch on Position change", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_VAL_CHANGED_DRS_ZONE", new ControlBindingValue(ItmBaseProfile.ShowDRSZoneChange, typeof(bool), "Auto-switch on DRS Zone change", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_VAL_CHANGED_DRS_ACTIVE", new ControlBindingValue(ItmBaseProfile.ShowDRSActive, typeof(bool), "Auto-switch on DRS activation", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_VAL_CHANGED_TC_SETTING", new ControlBindingValue(ItmBaseProfile.ShowTCSettingChange, typeof(bool), "Auto-switch on TC change", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_VAL_CHANGED_ABS_SETTING", new ControlBindingValue(ItmBaseProfile.ShowABSSettingChange, typeof(bool), "Auto-switch on ABS change", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING", new ControlBindingValue(ItmBaseProfile.ShowEngineMappingChange, typeof(bool), "Auto-switch on Engine Mapping change", CBVDisplayType.TOGGLE, ++Order));

            PrivateAdd2Container(Container, "ITM_PARAM_VAL_CHANGED_BRAKE_BIAS", new ControlBindingValue(ItmBaseProfile.ShowBrakeBiasChange, typeof(bool), "Auto-switch on Brake Bias change", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME", new ControlBindingValue(ItmBaseProfile.ShowBestLapTimeChange, typeof(bool), "Auto-switch on Best Lap Time change", CBVDisplayType.TOGGLE, ++Order));


            // Threshold toggles: DOWN keys fire when the value falls below its limit and UP keys
            // when it rises above, as the labels state.
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL", new ControlBindingValue(ItmBaseProfile.ShowLimitFuel, typeof(bool), "Auto-switch when Fuel below", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL", new ControlBindingValue(ItmBaseProfile.ShowLimitERS, typeof(bool), "Auto-switch when ERS Level below", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperOilTemp, typeof(bool), "Auto-switch when Oil Temp above", CBVDisplayType.TOGGLE, ++Order));

            // Tire entries come in lower and upper pairs for each corner: FL, FR, RL and RR.
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitLowerFLTireTemp, typeof(bool), "Auto-switch when FL Tire Temp below", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitLowerFRTireTemp, typeof(bool), "Auto-switch when FR Tire Temp below", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitLowerRLTireTemp, typeof(bool), "Auto-switch when RL Tire Temp below", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitLowerRRTireTemp, typeof(bool), "Auto-switch when RR Tire Temp below", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperFLTireTemp, typeof(bool), "Auto-switch when FL Tire Temp above", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperFRTireTemp, typeof(bool), "Auto-switch when FR Tire Temp above", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperRLTireTemp, typeof(bool), "Auto-switch when RL Tire Temp above", CBVDisplayType.TOGGLE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperRRTireTemp, typeof(bool), "Auto-switch when RR Tire Temp above", CBVDisplayType.TOGGLE, ++Order));

            // Limit values are stored as Int32; the display type only picks the unit shown:
            // liters, percent or Celsius.
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_FUEL", new ControlBindingValue(ItmBaseProfile.ShowFuelThresholdInL, typeof(Int32), "Fuel Threshold", CBVDisplayType.LITERS, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_ERS_LEVEL", new ControlBindingValue(ItmBaseProfile.ShowLimitERSPercentage, typeof(Int32), "ERS Threshold", CBVDisplayType.PERCENTAGE, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_OIL_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperOilThreshold, typeof(Int32), "Oil Temp Threshold", CBVDisplayType.CELSIUS, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FL_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitLowerFLTireTempThreshold, typeof(Int32), "FL Tire Temp", CBVDisplayType.CELSIUS, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FR_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitLowerFRTireTempThreshold, typeof(Int32), "FR Tire Temp", CBVDisplayType.CELSIUS, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RL_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitLowerRLTireTempThreshold, typeof(Int32), "RL Tire Temp", CBVDisplayType.CELSIUS, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RR_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitLowerRRTireTempThreshold, typeof(Int32), "RR Tire Temp", CBVDisplayType.CELSIUS, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FL_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperFLTireTempThreshold, typeof(Int32), "FL Tire Temp", CBVDisplayType.CELSIUS, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FR_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperFRTireTempThreshold, typeof(Int32), "FR Tire Temp", CBVDisplayType.CELSIUS, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RL_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperRLTireTempThreshold, typeof(Int32), "RL Tire Temp", CBVDisplayType.CELSIUS, ++Order));
            PrivateAdd2Container(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RR_C_TEMP", new ControlBindingValue(ItmBaseProfile.ShowLimitUpperRRTireTempThreshold, typeof(Int32), "RR Tire Temp", CBVDisplayType.CELSIUS, ++Order));

            // These hidden keys were already added by GetPageSettingsBindingContainer, which runs
            // first, so here they are updated in place and reset to the same defaults.
            // UI_ITM_UNIT_SPEED and SPEED are not repeated here.
            PrivateAdd2Container(Container, "COMMAND_ITM_PARAM_VAL_CHANGED", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "COMMAND_ITM_PARAM_THRESHOLD_CHANGED", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "UI_ITM_UNIT_TEMPERATURE", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "UI_ITM_UNIT_VOLUME", new ControlBindingValue(false, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
            PrivateAdd2Container(Container, "UI_ITM_PAGE_2_5_ENABLED", new ControlBindingValue(true, typeof(bool), null, null, null, CBVDisplayType.NULL, 0));
        }

        /// <summary>
        /// Builds a new profile from the five containers, reading the keys that
        /// GetControlBindingContainer writes. IsEnabled is read only from BaseSettings. The small
        /// OLED part uses a nested initializer without new, so it sets properties on the
        /// SmallOledProfile instance that ITMProfile already holds and reads only the favorite page
        /// and the duration. A duration of 3 in a container becomes 3000 ms.
        /// </summary>
        public static ITMProfile GetProfileFromContainer(
            PCControlBindingValueContainer BaseSettings, 
            PCControlBindingValueContainer BmeSettings, 
            PCControlBindingValueContainer SmallOledSettings, 
            PCControlBindingValueContainer BentleySettings,
            PCControlBindingValueContainer GtswxSettings)
        {
            ITMProfile itmProfile = new ITMProfile
            {
                IsEnabled = GetBoolValueFromControlBindingValue(BaseSettings, "ITM_ENABLED"),
                BaseProfile = GetBaseProfileFromContainer(BaseSettings),
                BmeProfile = GetBaseProfileFromContainer(BmeSettings), //BME has it's own ITM profile
                SmallOledProfile = { 
                    PageFavIDX = GetIntValueFromControlBindingValue(SmallOledSettings, "PAGEIDX_FAV"), 
                    DisplayDurationInMs = 1000 * GetIntValueFromControlBindingValue(SmallOledSettings, "ITM_DISPLAY_DURATION")
                },
                BentleyProfile = GetBaseProfileFromContainer(BentleySettings),//Bentley has it's own ITM profile
                GtswxProfile = GetBaseProfileFromContainer(GtswxSettings)
            };

            return itmProfile;
        }

        /// <summary>
        /// Reads one full sub-profile and converts the duration from seconds to milliseconds, so 5
        /// becomes 5000. PAGE_ANALYSIS_IDX is read from every container but written only to the
        /// base one by GetControlBindingContainer, so for the others it reads as 0 unless
        /// SetControlBindingContainerAnalysisPage has stored it. Values are not clamped on read.
        /// </summary>
        private static ITMBaseProfile GetBaseProfileFromContainer(PCControlBindingValueContainer Container)
        {
            ITMBaseProfile itmBaseProfile = new ITMBaseProfile
            {
                PageFavIDX = GetIntValueFromControlBindingValue(Container, "PAGEIDX_FAV"),
                PageAnalysisIDX = GetIntValueFromControlBindingValue(Container, "PAGE_ANALYSIS_IDX"),
                DisplayDurationInMs = GetIntValueFromControlBindingValue(Container, "ITM_DISPLAY_DURATION") * 1000,

                ShowLapChange = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_VAL_CHANGED_LAP"),
                ShowPositionChange = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_VAL_CHANGED_POSITION"),
                ShowLimitFuel = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL"),
                ShowFuelThresholdInL = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_FUEL"),
                ShowLimitERS = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL"),
                ShowLimitERSPercentage = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_ERS_LEVEL"),
                ShowDRSZoneChange = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_VAL_CHANGED_DRS_ZONE"),
                ShowDRSActive = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_VAL_CHANGED_DRS_ACTIVE"),
                ShowTCSettingChange = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_VAL_CHANGED_TC_SETTING"),
                ShowABSSettingChange = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_VAL_CHANGED_ABS_SETTING"),
                ShowEngineMappingChange = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING"),
                ShowLimitUpperOilTemp = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP"),
                ShowLimitUpperOilThreshold = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_OIL_TEMP"),
                ShowBrakeBiasChange = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_VAL_CHANGED_BRAKE_BIAS"),
                ShowBestLapTimeChange = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME"),

                ShowLimitLowerFLTireTemp = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP"),
                ShowLimitLowerFLTireTempThreshold = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FL_C_TEMP"),
                ShowLimitLowerFRTireTemp = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP"),
                ShowLimitLowerFRTireTempThreshold = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FR_C_TEMP"),
                ShowLimitLowerRLTireTemp = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP"),
                ShowLimitLowerRLTireTempThreshold = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RL_C_TEMP"),
                ShowLimitLowerRRTireTemp = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP"),
                ShowLimitLowerRRTireTempThreshold = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RR_C_TEMP"),
                ShowLimitUpperFLTireTemp = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP"),
                ShowLimitUpperFLTireTempThreshold = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FL_C_TEMP"),
                ShowLimitUpperFRTireTemp = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP"),
                ShowLimitUpperFRTireTempThreshold = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FR_C_TEMP"),
                ShowLimitUpperRLTireTemp = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP"),
                ShowLimitUpperRLTireTempThreshold = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RL_C_TEMP"),
                ShowLimitUpperRRTireTemp = GetBoolValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP"),
                ShowLimitUpperRRTireTempThreshold = GetIntValueFromControlBindingValue(Container, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RR_C_TEMP")
            };

            return itmBaseProfile;
        }
        /// <summary>
        /// Returns false for a missing key, so an absent toggle reads as switched off.
        /// </summary>
        public static Boolean GetBoolValueFromControlBindingValue(PCControlBindingValueContainer Container, String Key)
        {
            if (!Container.ContainsKey(Key)) // should not happen
            {
                return false;
            }
            else
            {
                return Container[Key].BoolValue;
            }
        }
        /// <summary>
        /// Returns 0 for a missing key, so a missing duration becomes 0 ms and a missing page index
        /// becomes page 0.
        /// </summary>
        public static Int32 GetIntValueFromControlBindingValue(PCControlBindingValueContainer Container, String Key)
        {
            if (!Container.ContainsKey(Key))
            {
                return 0;
            }
            else
            {
                return Container[Key].IntValue;
            }
        }

        /// <summary>
        /// Looks for paramId among the defined values of FS_ITM_PARAM_ID and returns its enum name;
        /// a value that matches none returns "EMPTY".
        /// </summary>
        private static string PrivateParamNameGet(EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID paramId)
        {
            string param = "EMPTY";
            foreach (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID Value in Enum.GetValues(typeof(EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID)))
            {
                if (Value == paramId)
                {
                    param = Enum.GetName(typeof(EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID), paramId);
                    break;
                }
            }
            return param;
        }
        /// <summary>
        /// Central write helper. A null Value is ignored. A new key is added, and an entry already
        /// under the key has its value copied in through SetValueFromControlBinding, so the stored
        /// entry object stays the same. For LED_REVANDFLAG entries an existing entry is left as it
        /// is.
        /// </summary>
        private static void PrivateAdd2Container(PCControlBindingValueContainer Container, String key, ControlBindingValue Value)
        {
            if (Value == null)
            {
                return;
            }
            if (Container.ContainsKey(key))
            {
                // there is an exception for ControlBinding Items, which are use by different instances, but have independant lights and/or strings per instance
                if (Value.DisplayType != CBVDisplayType.LED_REVANDFLAG)
                {
                    Container[key].SetValueFromControlBinding(Value);
                }
            }
            else
            {
                // The key was checked just above, so TryAdd only fails to add if another writer
                // inserts the key first.
                Container.TryAdd(key, Value);
            }
        }
    }
}
