/*
 * Builds and reads back the settings-page entries for a display LED profile, in both directions.
 * GetControBindingContainer2 turns a DisplayLedProfile into keyed entries in a
 * PCControlBindingValueContainer: a list of per-item priority entries, each with telemetry
 * availability, and then the shift-bracket RPM values. GetDisplayLedProfile reads those same
 * string keys back into the profile, so the key strings in the two directions must match. Entries
 * that already exist are updated in place rather than replaced, so the container keeps one object
 * per key. UpdateSliderRPMRange widens the RPM slider bounds around the flash point on a separate
 * static entry set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static FeatureControl.Constants;

namespace ObriRio
{
    static class PCViewModelDisplayLEDModelConverter
    {
        /// <summary>
        /// Creates one priority entry for a telemetry item; the item is marked available when no
        /// game is selected (MajorId negative) or when the selected game's telemetry list contains
        /// Key, and null is returned when the game cannot be found.
        /// </summary>
        public static PCLedDisplayControlBindingValue GetControlBindingValue2(FeatureControl.DisplayLedItem DefaultPrioLevel, string Key, string Label, string Hint, int MajorId, int MinorId, bool IsPrio0Enabled, bool IsPrio1Enabled, bool IsPrio2Enabled, bool IsPrio3Enabled, int Order)
        {
            bool isAvailable;
            if (MajorId >= 0)
            {// Check availablility
                PCXmlFileGameConfig telemetryFilter;
                int gameIndex;
                // A fresh game config is created and initialized on every call, so building a full
                // container does this once per item.
                telemetryFilter = new PCXmlFileGameConfig();
                telemetryFilter.Initialize();
                gameIndex = telemetryFilter.GameIndexGet(MajorId, MinorId);
                // The null result makes PrivateAdd2Container skip this item, so an existing entry
                // keeps its previous values.
                if (gameIndex < 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCBehaviorDisplayLEDUtility::GetControlBindingValue failed! GameIndex < 0");
                    return null;
                }
                if (telemetryFilter.TelemetryListList[gameIndex].Contains(Key))
                {
                    isAvailable = true;
                }
                else
                {
                    isAvailable = false;
                }
            }
            else
            {
                isAvailable = true;
            }
            // Key also serves as the single binding name, and IntValue stores the priority as an
            // int so PrivateGetLEDItem2 can cast it back to LED_PRIORITY_LEVEL.
            PCLedDisplayControlBindingValue controlBindingValue = new PCLedDisplayControlBindingValue(DefaultPrioLevel.Prio, Key, Label, Hint, isAvailable, IsPrio0Enabled, IsPrio1Enabled, IsPrio2Enabled, IsPrio3Enabled, new string[] { Key }, Order)
            {
                IntValue = (int)DefaultPrioLevel.Prio
            };
            return controlBindingValue;
        }
        public static void GetControBindingContainer2(PCControlBindingValueContainer Container, FeatureControl.DisplayLedProfile DisplayLedSettings, int Gear, string name = "ThreeDigitLed")
        {
            /// Construct to Map LED Settings To Control Entries:
            ResourceDictionary currentUILanguage;

            // Each entry gets the next order index, 0 for DISPLAY_LED_ENABLED up to 18 for
            // IsDrsAllowed, and an index is used up even when an item returns null.
            int order = 0;// State according to the order index
            int gameMajorId = DisplayLedSettings.GameMajorId;
            int gameMinorId = DisplayLedSettings.GameMinorId;
            // The last merged resource dictionary is taken as the current UI language; every hint
            // key read below must exist in it.
            currentUILanguage = Application.Current.Resources.MergedDictionaries[Application.Current.Resources.MergedDictionaries.Count - 1];

            // DisplayLED enabled check box handling
            PrivateAdd2Container(Container, "DISPLAY_LED_ENABLED", new ControlBindingValue(DisplayLedSettings.IsEnabled, typeof(bool), "Enabled", "ThreeDigitLed", "Enable", CBVDisplayType.TOGGLE, "", "", null, order++));
            PrivateAdd2Container(Container, "DISPLAY_LED_SUPPORTED", new ControlBindingValue(DisplayLedSettings.IsSupported, typeof(bool), "Supported", "ThreeDigitLed", "Supported", CBVDisplayType.TOGGLE, "", "", null, order++));

            // The four booleans become IsPrio0Enabled to IsPrio3Enabled; for example, Speed passes
            // true, false, false, false, so only level 0 is enabled for it.
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.IsInPitLedDisplay, "IsInPitLedDisplay", "Pitlane Warning", currentUILanguage["HintPitLane"].ToString(), gameMajorId, gameMinorId, false, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.IsPitLimiterOn, "IsPitLimiterOn", "Pit Limiter Warning", currentUILanguage["Hint3DigitPitLimiter"].ToString(), gameMajorId, gameMinorId, false, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.Speed, "Speed", "Speed", currentUILanguage["HintSpeed"].ToString(), gameMajorId, gameMinorId, true, false, false, false, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.iRPM, "iRPM", "RPM", currentUILanguage["HintRpm"].ToString(), gameMajorId, gameMinorId, true, false, false, false, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.Gear, "Gear", "Gear", currentUILanguage["HintGear"].ToString(), gameMajorId, gameMinorId, true, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.Position, "Position", "Position", currentUILanguage["HintPosition"].ToString(), gameMajorId, gameMinorId, true, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.LapNumber, "LapNumber", "Lap Number", currentUILanguage["HintLapNumber"].ToString(), gameMajorId, gameMinorId, true, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.Sector, "Sector", "Sector", currentUILanguage["HintSector"].ToString(), gameMajorId, gameMinorId, false, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.Fuel_I, "Fuel_I", "Fuel", currentUILanguage["HintFuelLiter"].ToString(), gameMajorId, gameMinorId, true, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.TCGraphics, "TCGraphics", "Traction Control Setting", currentUILanguage["HintTCSetting"].ToString(), gameMajorId, gameMinorId, true, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.IsTcInAction, "IsTcInAction", "Traction Control Operating", currentUILanguage["HintTC"].ToString(), gameMajorId, gameMinorId, false, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.ABSGraphics, "ABSGraphics", "Anti-Lock Brakes Setting", currentUILanguage["HintABSSetting"].ToString(), gameMajorId, gameMinorId, true, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.IsAbsInAction, "IsAbsInAction", "Anti-Lock Brakes Operating", currentUILanguage["HintABS2"].ToString(), gameMajorId, gameMinorId, false, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.EngineMap, "EngineMap", "Engine Map Setting", currentUILanguage["HintEngineMap"].ToString(), gameMajorId, gameMinorId, true, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.iBrakeBias, "iBrakeBias", "Brake Bias", currentUILanguage["HintBBal"].ToString(), gameMajorId, gameMinorId, false, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.iERS, "iERS", "ERS", currentUILanguage["HintERS"].ToString(), gameMajorId, gameMinorId, true, true, true, true, order++));
            PrivateAdd2Container(Container, GetControlBindingValue2(DisplayLedSettings.IsDrsAllowed, "IsDrsAllowed", "DRS Allowed", currentUILanguage["HintDRSAllowed"].ToString(), gameMajorId, gameMinorId, false, true, false, false, order++));


            FeatureControl.ShiftBracketsGearItem gearProperty = DisplayLedSettings.ShiftBracketsItem.GearDefault;
            // The Gear argument is used only in per-gear mode; otherwise the sliders show the
            // default gear values.
            if (DisplayLedSettings.ShiftBracketsItem.IsPerGearMode == true)
            {
                gearProperty = DisplayLedSettings.ShiftBracketsItem.GetGearOrDefaultProperty(Gear);
            }
            //direct 
            PrivateAdd2Container(Container, "DISP_LED_RAW_ENABLED", new ControlBindingValue(DisplayLedSettings.ShiftBracketsItem.IsRawEnabled, typeof(bool)));
            PrivateAdd2Container(Container, "RPM_PER_GEAR_ENABLE", new ControlBindingValue(DisplayLedSettings.ShiftBracketsItem.IsPerGearMode, typeof(bool)));
            PrivateAdd2Container(Container, "RpmSliderFlash", new ControlBindingValue(gearProperty.FlashPercentage, typeof(double)));
            PrivateAdd2Container(Container, "RpmSliderRawFlash", new ControlBindingValue(gearProperty.FlashRaw, typeof(int)));
            PrivateAdd2Container(Container, "RpmSliderRawRpmMin", new ControlBindingValue(DisplayLedSettings.ShiftBracketsItem.MinRPMUI, typeof(int)));
            PrivateAdd2Container(Container, "RpmSliderRawRpmMax", new ControlBindingValue(DisplayLedSettings.ShiftBracketsItem.MaxRPMUI, typeof(int)));
        }
        /// <summary>
        /// Moves the raw RPM min and max so they stay at least 250 away from the flash value, with
        /// min not below 0 and max not above 20000.
        /// </summary>
        public static void UpdateSliderRPMRange(PCControlBindingValueContainer Container)
        {
            // A missing key is only logged; the method still goes on.
            if (!Container.ContainsKey("RpmSliderRawRpmMin") || !Container.ContainsKey("RpmSliderRawRpmMax") || !Container.ContainsKey("RpmSliderRawFlash"))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Container Led not Initilaized Correctly");
            }
            // The values are read and written on PCUiUserControlTabLed.ViewDisplayLedBehavior, not
            // on the Container argument.
            int OldMin = PCUiUserControlTabLed.ViewDisplayLedBehavior["RpmSliderRawRpmMin"].IntValue;
            int OldMax = PCUiUserControlTabLed.ViewDisplayLedBehavior["RpmSliderRawRpmMax"].IntValue;
            int OldFlash = PCUiUserControlTabLed.ViewDisplayLedBehavior["RpmSliderRawFlash"].IntValue;

            // Example: with flash 6000 and min 5900, 5900 > 5750, so min becomes 5750; with flash
            // 100 it becomes Math.Max(-150, 0) = 0; a flash of 0 leaves min unchanged.
            if (OldMin > (OldFlash - 250) && OldFlash != 0)
            {
                OldMin = Math.Max(OldFlash - 250, 0);
                PCUiUserControlTabLed.ViewDisplayLedBehavior["RpmSliderRawRpmMin"].IntValue = OldMin;
            }
            // Example: with flash 6000 and max 6100, 6100 < 6250, so max becomes 6250; with flash
            // 19900 the 20150 is limited to 20000.
            if (OldMax < (OldFlash + 250))
            {
                OldMax = Math.Min(OldFlash + 250, 20000);
                PCUiUserControlTabLed.ViewDisplayLedBehavior["RpmSliderRawRpmMax"].IntValue = OldMax;
            }
        }

        /// <summary>
        /// Adds a priority entry or updates the existing one; the casts require any existing entry
        /// under that key to be a PCLedDisplayControlBindingValue.
        /// </summary>
        static void PrivateAdd2Container(PCControlBindingValueContainer Container, PCLedDisplayControlBindingValue Value)
        {
            if (Value == null)
            {
                return;
            }
            if (Container.ContainsKey(Value.Key))
            {
                // The value is copied first, and then the availability and priority flags, so the
                // container's object for the key stays the same.
                Container[Value.Key].SetValueFromControlBinding(Value);
                ((PCLedDisplayControlBindingValue)Container[Value.Key]).IsTelemetryAvailable = Value.IsTelemetryAvailable;
                ((PCLedDisplayControlBindingValue)Container[Value.Key]).IsPrio0Enabled = Value.IsPrio0Enabled;
                ((PCLedDisplayControlBindingValue)Container[Value.Key]).IsPrio1Enabled = Value.IsPrio1Enabled;
                ((PCLedDisplayControlBindingValue)Container[Value.Key]).IsPrio2Enabled = Value.IsPrio2Enabled;
                ((PCLedDisplayControlBindingValue)Container[Value.Key]).IsPrio3Enabled = Value.IsPrio3Enabled;
            }
            else
            {
                Container.TryAdd(Value.Key, Value);
            }
        }
        /// <summary>
        /// Adds or updates a plain entry under an explicit key, copying only the value when the key
        /// already exists.
        /// </summary>
        static void PrivateAdd2Container(PCControlBindingValueContainer Container, string key, ControlBindingValue Value)
        {
            if (Value == null)
            {
                return;
            }
            if (Container.ContainsKey(key))
            {
                Container[key].SetValueFromControlBinding(Value);
            }
            else
            {
                Container.TryAdd(key, Value);
            }
        }
        /// <summary>
        /// Turns a stored entry back into a DisplayLedItem by casting its IntValue to
        /// LED_PRIORITY_LEVEL.
        /// </summary>
        static FeatureControl.DisplayLedItem PrivateGetLEDItem2(PCControlBindingValueContainer Container, string key)
        {
            if (!Container.ContainsKey(key))
            {
                // A missing key gives a default-constructed item rather than an error.
                return new FeatureControl.DisplayLedItem();
            }
            return new FeatureControl.DisplayLedItem()
            {
                Prio = (LED_PRIORITY_LEVEL)Container[key].IntValue,
            };
        }
        /// <summary>
        /// Writes the container's values back into the profile, which is the reverse of
        /// GetControBindingContainer2; IsEnabled changes only when its entry exists, and the LED
        /// items fall back to defaults when their entries are missing.
        /// </summary>
        public static void GetDisplayLedProfile(PCControlBindingValueContainer Container, ref FeatureControl.DisplayLedProfile DisplayLedProperties, int Gear)
        {
            /// Construct to Map Control Entries To LED Settings:
            // During runtime enabling or disabling of the LED Display is working through this specific ControlBindingValue:
            // the source is the checkbox: "ControlWheels_BehaviorDisplayLedSettings.Enable"
            if (Container.ContainsKey("DISPLAY_LED_ENABLED"))
            {
                ControlBindingValue value = Container["DISPLAY_LED_ENABLED"];
                DisplayLedProperties.IsEnabled = value.BoolValue;
            }


            // Enumeration LED components:
            DisplayLedProperties.Speed = PrivateGetLEDItem2(Container, "Speed");
            DisplayLedProperties.iRPM = PrivateGetLEDItem2(Container, "iRPM");
            DisplayLedProperties.Fuel_I = PrivateGetLEDItem2(Container, "Fuel_I");
            DisplayLedProperties.Gear = PrivateGetLEDItem2(Container, "Gear");
            DisplayLedProperties.TCGraphics = PrivateGetLEDItem2(Container, "TCGraphics");
            DisplayLedProperties.IsTcInAction = PrivateGetLEDItem2(Container, "IsTcInAction");
            DisplayLedProperties.ABSGraphics = PrivateGetLEDItem2(Container, "ABSGraphics");
            DisplayLedProperties.IsAbsInAction = PrivateGetLEDItem2(Container, "IsAbsInAction");
            DisplayLedProperties.EngineMap = PrivateGetLEDItem2(Container, "EngineMap");
            DisplayLedProperties.IsDrsAllowed = PrivateGetLEDItem2(Container, "IsDrsAllowed");
            DisplayLedProperties.IsPitLimiterOn = PrivateGetLEDItem2(Container, "IsPitLimiterOn");
            DisplayLedProperties.IsInPitLedDisplay = PrivateGetLEDItem2(Container, "IsInPitLedDisplay");
            DisplayLedProperties.IsTcInAction = PrivateGetLEDItem2(Container, "IsTcInAction");

            DisplayLedProperties.LapNumber = PrivateGetLEDItem2(Container, "LapNumber");
            DisplayLedProperties.Position = PrivateGetLEDItem2(Container, "Position");
            DisplayLedProperties.Sector = PrivateGetLEDItem2(Container, "Sector");
            DisplayLedProperties.iERS = PrivateGetLEDItem2(Container, "iERS");
            DisplayLedProperties.iBrakeBias = PrivateGetLEDItem2(Container, "iBrakeBias");

            // get Raw, per Gear from UI and write to the Config
            SetDisplayLedShiftBrackets(Container, Gear, !DisplayLedProperties.ShiftBracketsItem.IsPerGearMode, ref DisplayLedProperties);
            
        }
        /// <summary>
        /// Collects the flash values of one gear from the sliders; a missing entry is logged and
        /// leaves that field at its default.
        /// </summary>
        static FeatureControl.ShiftBracketsGearItem GetDisplayLedShiftBracketsGearItem(PCControlBindingValueContainer Container)
        {
            FeatureControl.ShiftBracketsGearItem result = new FeatureControl.ShiftBracketsGearItem();
            if (Container.ContainsKey("RpmSliderRawFlash"))
            {
                result.FlashRaw = (uint)Container["RpmSliderRawFlash"].IntValue;
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "In PCBehaviorDisplayLEDShiftBrackesGearProperty::GetShiftBracketPropertys Failed to get RpmSliderRawFlash");
            }
            if (Container.ContainsKey("RpmSliderFlash"))
            {
                result.FlashPercentage = Container["RpmSliderFlash"].DoubleValue;
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "In PCBehaviorDisplayLEDShiftBrackesGearProperty::GetShiftBracketPropertys Failed to get RpmSliderFlash");
            }
            return result;
        }

        /// <summary>
        /// Default arrives as the negation of IsPerGearMode as it was before this call, because the
        /// mode is only overwritten further down from RPM_PER_GEAR_ENABLE.
        /// </summary>
        static void SetDisplayLedShiftBrackets(PCControlBindingValueContainer Container, int Gear, bool Default, ref FeatureControl.DisplayLedProfile DisplayLedPropertys)
        {
            // The slider values belong to the gear passed in, or to the default gear item,
            // depending on Default.
            FeatureControl.ShiftBracketsGearItem gearProperty = GetDisplayLedShiftBracketsGearItem(Container);
            // per Gear
            DisplayLedPropertys.ShiftBracketsItem.RPMGearProfileSetOrAppend(gearProperty, Gear, Default);

            // The remaining fields are copied only when their entry exists; otherwise the profile
            // keeps its old value and an error is logged.
            if (Container.ContainsKey("DISP_LED_RAW_ENABLED"))
            {
                DisplayLedPropertys.ShiftBracketsItem.IsRawEnabled = Container["DISP_LED_RAW_ENABLED"].BoolValue;
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "In PCBehaviorDisplayLEDShiftBrackesGearProperty::GetShiftBracketPropertys Failed to get DISP_LED_RAW_ENABLED");
            }
            if (Container.ContainsKey("RPM_PER_GEAR_ENABLE"))
            {
                // Changing the mode here does not change which slot the flash values went to
                // above.
                DisplayLedPropertys.ShiftBracketsItem.IsPerGearMode = Container["RPM_PER_GEAR_ENABLE"].BoolValue;
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "In PCBehaviorDisplayLEDShiftBrackesGearProperty::GetShiftBracketPropertys Failed to get RPM_PER_GEAR_ENABLE");
            }
            if (Container.ContainsKey("RpmSliderRawRpmMin"))
            {
                // The int slider values are cast to uint for the profile.
                DisplayLedPropertys.ShiftBracketsItem.MinRPMUI = (uint)Container["RpmSliderRawRpmMin"].IntValue;
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "In PCBehaviorDisplayLEDShiftBrackesGearProperty::GetShiftBracketPropertys Failed to get RpmSliderRawRpmMin");
            }
            if (Container.ContainsKey("RpmSliderRawRpmMax"))
            {
                DisplayLedPropertys.ShiftBracketsItem.MaxRPMUI = (uint)Container["RpmSliderRawRpmMax"].IntValue;
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "In PCBehaviorDisplayLEDShiftBrackesGearProperty::GetShiftBracketPropertys Failed to get RpmSliderRawRpmMax");
            }
        }
    }
}
