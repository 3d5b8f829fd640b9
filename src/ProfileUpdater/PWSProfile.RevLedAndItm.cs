/*
 * Converts older profile XML documents to a newer layout by reading rev-LED and ITM settings out
 * of legacy sections into LegacyPropertyRevLED and ITMProfile objects and writing them back in the
 * new form. UpdateFrom2_1To3_0 loads a file and calls GetProperty once for the wheel sections and
 * once for the base sections. It appends a built behaviour element for each result that is not
 * null, then saves. UpdateFrom3_4To3_5 does the same through GetPropertyITMPRofile and
 * FeaturePropertyUtilXML. Both getters change the document they receive in place: they rewrite the
 * root's attributes to the new Version and keep only IsRecommended. The SetValueFromNode overloads
 * let the ITM readers keep defaults for missing or unreadable entries, while the rev-LED read
 * fails as a whole. The update methods return the new version string, or "0" when anything throws,
 * in which case the save step is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;
using System.Globalization;
using System.Runtime;

using ObriRio;
using FeatureControl;

namespace ProfileUpdater
{
    public static partial class PWSProfile
    {

        /// <summary>
        /// Reads the RevLed and RevLedRaw sections of a profile into a LegacyPropertyRevLED. As a
        /// side effect it rewrites the root attributes to version 3.0. Returns null when both
        /// sections are missing, and throws when anything fails to parse.
        /// </summary>
        public static LegacyPropertyRevLED GetProperty(XDocument XmlFile, string PercentageName, string RawName)
        {
            try
            {
                Dictionary<string, XElement> dict = LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
                // Change Version from 2.1 to 3.0
                XElement root = XmlFile.Root;
                // IsRecommended survives only when its text is exactly "True", compared
                // case-sensitively, unlike the lower-cased boolean reads further down. Any other
                // value, or a missing attribute, is dropped along with every other root attribute.
                XAttribute IsRecommended = root.Attribute("IsRecommended");
                bool IsRec = false;
                if (IsRecommended != null && IsRecommended.Value == "True")
                {
                    IsRec = true;
                }
                // RemoveAttributes clears every root attribute, so only Version and possibly
                // IsRecommended remain. This runs before the sections are looked up, so the root
                // is rewritten even when the method later returns null. A second call on the same
                // document, as the 2.1 to 3.0 update makes, sees the IsRecommended the first call
                // wrote and keeps it.
                root.RemoveAttributes();
                root.SetAttributeValue("Version", "3.0");
                if (IsRec)
                {
                    root.SetAttributeValue("IsRecommended", "True");
                }
                // The lookup dictionary is built from the root after the attribute rewrite; both
                // section lookups below go through it by element name.
                Dictionary<string, XElement> rootDict = LegacyPropertyXMLHelper.Childrens2Dict(root);
                // Get Revled Node
                XElement revnode = LegacyPropertyXMLHelper.GetNode(rootDict, PercentageName);
                Dictionary<string, XElement> revdict = LegacyPropertyXMLHelper.Childrens2Dict(revnode);
                // Get RevledRaw Node
                XElement revrawnode = LegacyPropertyXMLHelper.GetNode(rootDict, RawName);
                Dictionary<string, XElement> revrawdict = LegacyPropertyXMLHelper.Childrens2Dict(revrawnode);
                // The two default calls run before any section is read, so whatever they set is
                // the base that the parsed values below overwrite, and it stays in place for
                // anything the file does not supply.
                LegacyPropertyRevLED legacyValue = new LegacyPropertyRevLED();
                legacyValue.TelemtryListDefault();
                legacyValue.PCBehaviorRPMDefault();
                // When the percentage section exists, each child it reads has its Value used with
                // no null check, so the section is all-or-nothing: one absent or malformed entry
                // aborts the whole read.
                if (revnode != null)
                {
                    // Parameter exchanging
                    XElement enablednode = LegacyPropertyXMLHelper.GetNode(revdict, "Enabled");
                    XElement brightnessnode = LegacyPropertyXMLHelper.GetNode(revdict, "Brightness");
                    XElement speed1node = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSlider1");
                    XElement speed2node = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSlider2");
                    XElement speed3node = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSlider3");
                    XElement speed4node = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSlider4");
                    XElement speed5node = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSlider5");
                    XElement speed6node = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSlider6");
                    XElement speed7node = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSlider7");
                    XElement speed8node = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSlider8");
                    XElement speed9node = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSlider9");
                    XElement flashnode = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSliderFlash");
                    XElement flashintervallnode = LegacyPropertyXMLHelper.GetNode(revdict, "RpmSliderFlashIntervall");
                    XElement pitlimiterenablednode = LegacyPropertyXMLHelper.GetNode(revdict, "IsPitLimiterOn");
                    // A colour entry counts as enabled only when its Disabled attribute reads
                    // "false" in any case; any other value means disabled. A missing attribute
                    // throws, which the catch below passes on. The colour itself is
                    // the element text, read as a 64-bit integer.
                    bool pitlimiterenabled = pitlimiterenablednode.Attribute("Disabled").Value.ToLower() == "false";
                    long pitlimitercolour = Convert.ToInt64(pitlimiterenablednode.Value, CultureInfo.InvariantCulture);
                    XElement pitlimitationnode = LegacyPropertyXMLHelper.GetNode(revdict, "IsInPit");
                    bool pitlimitationenabled = pitlimitationnode.Attribute("Disabled").Value.ToLower() == "false";
                    long pitlimitationcolour = Convert.ToInt64(pitlimitationnode.Value, CultureInfo.InvariantCulture);
                    XElement Redflashnode = LegacyPropertyXMLHelper.GetNode(revdict, "RevLedFlash");
                    bool Redflashenabled = Redflashnode.Attribute("Disabled").Value.ToLower() == "false";
                    long Redflashcolour = Convert.ToInt64(Redflashnode.Value, CultureInfo.InvariantCulture);
                    XElement colournode = LegacyPropertyXMLHelper.GetNode(revdict, "Rpm");
                    bool colourenabled = colournode.Attribute("Disabled").Value.ToLower() == "false";
                    long colourvalue = Convert.ToInt64(colournode.Value, CultureInfo.InvariantCulture);
                    XElement mirrorenablednode = LegacyPropertyXMLHelper.GetNode(revdict, "MirrorEnabled");
                    XElement rpmmodenode = LegacyPropertyXMLHelper.GetNode(revdict, "RpmMode");
                    // Parameter exchange into legacy property file
                    legacyValue.IsRevLedEnabled = enablednode.Value.ToLower() == "true";
                    // The nine percentage sliders map in order, RpmSlider1 to index 0 through
                    // RpmSlider9 to index 8. Parsing with the invariant culture means the decimal
                    // separator is always ".", whatever the machine's locale.
                    legacyValue.DefaultGearProperty.RevPercentage[0] = Convert.ToDouble(speed1node.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevPercentage[1] = Convert.ToDouble(speed2node.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevPercentage[2] = Convert.ToDouble(speed3node.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevPercentage[3] = Convert.ToDouble(speed4node.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevPercentage[4] = Convert.ToDouble(speed5node.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevPercentage[5] = Convert.ToDouble(speed6node.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevPercentage[6] = Convert.ToDouble(speed7node.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevPercentage[7] = Convert.ToDouble(speed8node.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevPercentage[8] = Convert.ToDouble(speed9node.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevFlashPercentage = Convert.ToDouble(flashnode.Value, CultureInfo.InvariantCulture);
                    // ToUInt32 throws on negative or fractional text, which makes the whole method
                    // throw.
                    legacyValue.DefaultGearProperty.FlashPeriodPercentage = Convert.ToUInt32(flashintervallnode.Value, CultureInfo.InvariantCulture);
                    // Each 64-bit colour read above goes through FromLongValue, and its enable
                    // flag is stored beside it.
                    legacyValue.PitLimiterColor = FromLongValue(pitlimitercolour);
                    legacyValue.IsPitLimiterEnabled = pitlimiterenabled;
                    legacyValue.PitLaneColorStrip = FromLongValue(pitlimitationcolour);
                    legacyValue.IsPitLaneEnabled = pitlimitationenabled;
                    legacyValue.RevLedFlashColor = FromLongValue(Redflashcolour);
                    legacyValue.IsRevLedFlashEnabled = Redflashenabled;
                    // RpmMode text "true" in any case switches the LEDs to raw mode; any other
                    // text leaves it off.
                    legacyValue.IsInRawMode = rpmmodenode.Value.ToLower() == "true";
                    legacyValue.DefaultGearProperty.ColorPercentage = FromLongValue(colourvalue);
                }
                else
                {
                    // Without a percentage section the LEDs are marked off. If the raw section
                    // exists, the object is still returned with raw thresholds and the defaults,
                    // so a profile can migrate in a disabled state.
                    legacyValue.IsRevLedEnabled = false;
                }
                // The raw section holds absolute RPM values as integers: RpmSliderRaw1 through
                // RpmSliderRaw9 go to RevRaw indices 0 to 8.
                if (revrawnode != null)
                {
                    XElement minrawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRawRpmMin");
                    XElement maxrawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRawRpmMax");
                    XElement speed1rawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRaw1");
                    XElement speed2rawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRaw2");
                    XElement speed3rawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRaw3");
                    XElement speed4rawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRaw4");
                    XElement speed5rawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRaw5");
                    XElement speed6rawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRaw6");
                    XElement speed7rawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRaw7");
                    XElement speed8rawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRaw8");
                    XElement speed9rawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRaw9");
                    XElement flashrawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRawFlash");
                    XElement flashintervallrawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "RpmSliderRawFlashIntervall");
                    XElement colourrawnode = LegacyPropertyXMLHelper.GetNode(revrawdict, "Rpm");
                    // The raw Rpm entry must carry a Disabled attribute and integer text, or the
                    // read throws.
                    bool colourrawenable = colourrawnode.Attribute("Disabled").Value.ToLower() == "false";
                    long colourrawvalue = Convert.ToInt64(colourrawnode.Value, CultureInfo.InvariantCulture);
                    // Convert.ToInt32 throws on fractional text such as "6500.5" and on values
                    // outside the Int32 range, so such a raw entry fails the whole read.
                    legacyValue.DefaultGearProperty.RevRaw[0] = Convert.ToInt32(speed1rawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevRaw[1] = Convert.ToInt32(speed2rawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevRaw[2] = Convert.ToInt32(speed3rawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevRaw[3] = Convert.ToInt32(speed4rawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevRaw[4] = Convert.ToInt32(speed5rawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevRaw[5] = Convert.ToInt32(speed6rawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevRaw[6] = Convert.ToInt32(speed7rawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevRaw[7] = Convert.ToInt32(speed8rawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevRaw[8] = Convert.ToInt32(speed9rawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.RevFlashRaw = Convert.ToInt32(flashrawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.FlashPeriodRaw = Convert.ToUInt32(flashintervallrawnode.Value, CultureInfo.InvariantCulture);
                    // The minimum and maximum are parsed as unsigned, so a negative value such as
                    // "-1" throws rather than wrapping.
                    legacyValue.RPMRawMin = Convert.ToUInt32(minrawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.RPMRawMax = Convert.ToUInt32(maxrawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.FlashPeriodRaw = Convert.ToUInt32(flashintervallrawnode.Value, CultureInfo.InvariantCulture);
                    legacyValue.DefaultGearProperty.ColorRaw = FromLongValue(colourrawvalue);
                }
                // Null comes back only when both sections are absent; either one alone is enough
                // to produce an object.
                if (revnode == null && revrawnode == null)
                {
                    return null;
                }
                else
                {
                    return legacyValue;
                }
            }
            catch (Exception ex)
            {
                // Any missing child element, missing Disabled attribute or unparsable text lands
                // here. It is passed on, so the caller saves nothing and the file stays as it was.
                throw;
            }
        }

        /// <summary>
        /// Both reads run against the same in-memory document, and the file is written only once
        /// both have finished, so either failure leaves the file on disk untouched.
        /// </summary>
        private static string UpdateFrom2_1To3_0(string File)
        {
            try
            {
                // Define Wheel LED
                XDocument XmlFile = XDocument.Load(File);
                XElement root = XmlFile.Root;
                // The wheel settings come from the RevLed and RevLedRaw sections.
                LegacyPropertyRevLED legacyValue = GetProperty(XmlFile, "RevLed", "RevLedRaw");
                if (legacyValue != null)
                {
                    // The built element is appended as the last child of the root. GetProperty
                    // does not remove the old RevLed sections, so they stay in the saved file next
                    // to the new element.
                    XElement revbehavior = legacyValue.BuildXMLElement("BehaviorRevLedWheel");
                    root.Add(revbehavior);
                }
                // Define Base LED
                LegacyPropertyRevLED legacyValueBase = GetProperty(XmlFile, "RevLedBase", "RevLedRawBase");
                if (legacyValueBase != null)
                {
                    XElement revbehaviorbase = legacyValueBase.BuildXMLElement("BehaviorRevLedBase");
                    root.Add(revbehaviorbase);
                }
                // Save XML
                XmlFile.Save(File);
            }
            catch (Exception ex)
            {
                // "0" is the only failure signal to the caller; the exception itself is not passed
                // on.
                return "0";
            }
            return "3.0";
        }

        /// <summary>
        /// The int overload leaves Value untouched when the node is null or its text is not an
        /// Int32 in invariant form. For example, "12" sets 12, while "1.5" or "" keep the old
        /// value. The conversion result goes through tmp, so Value is assigned only after a
        /// successful parse.
        /// </summary>
        public static void SetValueFromNode(XElement Node, ref int Value)
        {
            try
            {
                if (Node != null)
                {
                    int tmp = Convert.ToInt32(Node.Value, CultureInfo.InvariantCulture);
                    Value = tmp;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The bool overload overwrites Value whenever the node exists. "True" and "TRUE" give
        /// true, while "1" or "yes" give false. Only a null node keeps the previous value.
        /// </summary>
        public static void SetValueFromNode(XElement Node, ref bool Value)
        {
            try
            {
                if (Node != null)
                {
                    bool tmp = Node.Value.ToLower() == "true";
                    Value = tmp;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds one ITMBaseProfile from a name-to-element dictionary; it is used for both the ITM
        /// and the ITM_BME sections. Each target starts at the constructor's default and is
        /// overwritten only when its key yields a node. The targets are passed by ref, so they are
        /// fields, and each field's type picks whether the text is read as an integer or as "true".
        /// </summary>
        public static ITMBaseProfile GetITMBaseProfileFromDict(Dictionary<string, XElement> Dict)
        {
            ITMBaseProfile baseProfile = new ITMBaseProfile();
            // Get Values
            XElement lowerFRTempNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP");
            XElement dRSZoneNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_VAL_CHANGED_DRS_ZONE");
            XElement brakeBiasNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_VAL_CHANGED_BRAKE_BIAS");
            XElement limitFuelNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL");
            XElement lowerRLTireTempNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP");
            XElement lowerFRTempThreshNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FR_C_TEMP");
            XElement upperRRTempNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP");
            XElement upperRRTempThreshNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RR_C_TEMP");
            XElement engineMappingNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING");
            XElement upperRLTempNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP");
            XElement upperFLThreshNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FL_C_TEMP");
            XElement lapChangeNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_VAL_CHANGED_LAP");
            XElement dRSActiveNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_VAL_CHANGED_DRS_ACTIVE");
            XElement upperOilNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_OIL_TEMP");
            XElement lowerERSNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL");
            XElement lowerRRTempNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP");
            XElement upperFRTempThreshNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FR_C_TEMP");
            XElement tCSettingNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_VAL_CHANGED_TC_SETTING");
            XElement lowerRLTempThreshNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RL_C_TEMP");
            XElement upperOilTempNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP");
            XElement lowerERSPercentageNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_ERS_LEVEL");
            XElement bestLapTimeChangeNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME");
            XElement displayDurationMsNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_DISPLAY_DURATION");
            XElement pageIndexNode = LegacyPropertyXMLHelper.GetNode(Dict, "PAGEIDX");
            XElement lowerFLTempNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP");
            XElement pageAnalysisIndexNode = LegacyPropertyXMLHelper.GetNode(Dict, "PAGE_ANALYSIS_IDX");
            XElement lowerRRTempThreshNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RR_C_TEMP");
            XElement showFuelThresholdLInNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_FUEL");
            XElement showPositionChangeNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_VAL_CHANGED_POSITION");
            XElement showABSSettingChangeNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_VAL_CHANGED_ABS_SETTING");
            XElement upperFRTempThreNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP");
            XElement lowerFLTempThreshNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FL_C_TEMP");
            XElement upperRLTempThreshNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RL_C_TEMP");
            XElement upperFLTempNode = LegacyPropertyXMLHelper.GetNode(Dict, "ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP");
            XElement pageFavIDXNode = LegacyPropertyXMLHelper.GetNode(Dict, "PAGEIDX_FAV");
            // Get Values into object
            SetValueFromNode(lowerFRTempNode, ref baseProfile.ShowLimitLowerFRTireTemp);
            SetValueFromNode(dRSZoneNode, ref baseProfile.ShowDRSZoneChange);
            SetValueFromNode(brakeBiasNode, ref baseProfile.ShowBrakeBiasChange);
            SetValueFromNode(limitFuelNode, ref baseProfile.ShowLimitFuel);
            SetValueFromNode(lowerRLTireTempNode, ref baseProfile.ShowLimitLowerRLTireTemp);
            SetValueFromNode(lowerFRTempThreshNode, ref baseProfile.ShowLimitLowerFRTireTempThreshold);
            SetValueFromNode(upperRRTempNode, ref baseProfile.ShowLimitUpperRRTireTemp);
            SetValueFromNode(upperRRTempThreshNode, ref baseProfile.ShowLimitUpperRRTireTempThreshold);
            SetValueFromNode(engineMappingNode, ref baseProfile.ShowEngineMappingChange);
            SetValueFromNode(upperRLTempNode, ref baseProfile.ShowLimitUpperRLTireTemp);
            SetValueFromNode(upperFLThreshNode, ref baseProfile.ShowLimitUpperFLTireTempThreshold);
            SetValueFromNode(lapChangeNode, ref baseProfile.ShowLapChange);
            SetValueFromNode(dRSActiveNode, ref baseProfile.ShowDRSActive);
            SetValueFromNode(upperOilNode, ref baseProfile.ShowLimitUpperOilThreshold);
            SetValueFromNode(lowerERSNode, ref baseProfile.ShowLimitERS);
            SetValueFromNode(lowerRRTempNode, ref baseProfile.ShowLimitLowerRRTireTemp);
            SetValueFromNode(upperFRTempThreshNode, ref baseProfile.ShowLimitUpperFRTireTempThreshold);
            SetValueFromNode(tCSettingNode, ref baseProfile.ShowTCSettingChange);
            SetValueFromNode(lowerRLTempThreshNode, ref baseProfile.ShowLimitLowerRLTireTempThreshold);
            SetValueFromNode(upperOilTempNode, ref baseProfile.ShowLimitUpperOilTemp);
            SetValueFromNode(lowerERSPercentageNode, ref baseProfile.ShowLimitERSPercentage);
            SetValueFromNode(bestLapTimeChangeNode, ref baseProfile.ShowBestLapTimeChange);
            // The profile holds milliseconds but the file holds whole seconds, so the current
            // value is converted to seconds, possibly overwritten from the node, then scaled back.
            // For example, a node of "3" gives 3000. Without a node, a default of 2500 passes
            // through as 2 and comes back as 2000.
            int displayDuration = baseProfile.DisplayDurationInMs / 1000;
            SetValueFromNode(displayDurationMsNode, ref displayDuration);
            baseProfile.DisplayDurationInMs = displayDuration * 1000;
            // PageAnalysisIDX and PageFavIDX are read like the others, through the int or bool
            // overload matching their field type.
            SetValueFromNode(lowerFLTempNode, ref baseProfile.ShowLimitLowerFLTireTemp);
            SetValueFromNode(pageAnalysisIndexNode, ref baseProfile.PageAnalysisIDX);
            SetValueFromNode(lowerRRTempThreshNode, ref baseProfile.ShowLimitLowerRRTireTempThreshold);
            SetValueFromNode(showFuelThresholdLInNode, ref baseProfile.ShowFuelThresholdInL);
            SetValueFromNode(showPositionChangeNode, ref baseProfile.ShowPositionChange);
            SetValueFromNode(showABSSettingChangeNode, ref baseProfile.ShowABSSettingChange);
            SetValueFromNode(upperFRTempThreNode, ref baseProfile.ShowLimitUpperFRTireTemp);
            SetValueFromNode(lowerFLTempThreshNode, ref baseProfile.ShowLimitLowerFLTireTempThreshold);
            SetValueFromNode(upperRLTempThreshNode, ref baseProfile.ShowLimitUpperRLTireTempThreshold);
            SetValueFromNode(upperFLTempNode, ref baseProfile.ShowLimitUpperFLTireTemp);
            SetValueFromNode(pageFavIDXNode, ref baseProfile.PageFavIDX);
            return baseProfile;
        }

        /// <summary>
        /// Unlike GetProperty, this reader returns null on any failure instead of throwing, so a
        /// caller cannot tell "no ITM sections" from "reading failed".
        /// </summary>
        public static ITMProfile GetPropertyITMPRofile(XDocument XmlFile)
        {
            try
            {
                Dictionary<string, XElement> dict = LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
                // Change Version to 3.5
                XElement root = XmlFile.Root;
                XAttribute IsRecommended = root.Attribute("IsRecommended");
                bool IsRec = false;
                if (IsRecommended != null && IsRecommended.Value == "True")
                {
                    IsRec = true;
                }
                // The same attribute rewrite as in GetProperty is applied here, now with Version
                // 3.5. It happens before anything is read, so it stays in the document even when
                // null is returned.
                root.RemoveAttributes();
                root.SetAttributeValue("Version", "3.5");
                if (IsRec)
                {
                    root.SetAttributeValue("IsRecommended", "True");
                }
                Dictionary<string, XElement> rootDict = LegacyPropertyXMLHelper.Childrens2Dict(root);
                // Get ITM Node
                XElement itmnode = LegacyPropertyXMLHelper.GetNode(rootDict, "ITM");
                Dictionary<string, XElement> itmdict = LegacyPropertyXMLHelper.Childrens2Dict(itmnode);
                // Get ITM BME Node
                XElement bmenode = LegacyPropertyXMLHelper.GetNode(rootDict, "ITM_BME");
                Dictionary<string, XElement> bmedict = LegacyPropertyXMLHelper.Childrens2Dict(bmenode);
                // ValuesChanged records whether either the ITM or the ITM_BME section was found;
                // it alone decides between returning the profile and returning null.
                bool ValuesChanged = false;
                ITMProfile itmProfile = new ITMProfile();
                if (itmnode != null)
                {
                    // Enabled is read through the bool overload, so a missing Enabled child leaves
                    // IsEnabled at ITMProfile's default.
                    SetValueFromNode(LegacyPropertyXMLHelper.GetNode(itmdict, "Enabled"), ref itmProfile.IsEnabled);
                    itmProfile.BaseProfile = GetITMBaseProfileFromDict(itmdict);
                    // The ITM element is removed only after its dictionary has been read into
                    // itmProfile. The saved document then no longer holds this section, and the
                    // values survive only through what the caller writes back.
                    itmnode.Remove();
                    ValuesChanged = true;
                }
                if (bmenode != null)
                {
                    // When only ITM_BME exists, IsEnabled and BaseProfile keep whatever
                    // ITMProfile's constructor gives them.
                    itmProfile.BmeProfile = GetITMBaseProfileFromDict(bmedict);
                    bmenode.Remove();
                    ValuesChanged = true;
                }
                if (ValuesChanged)
                {
                    return itmProfile;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any removal already done before a failure stays in the document the caller
                // holds, and that caller still saves it.
                return null;
            }
        }

        /// <summary>
        /// Loads the file, moves ITM data through GetPropertyITMPRofile into the new layout, and
        /// saves the same path.
        /// </summary>
        private static string UpdateFrom3_4To3_5(string File)
        {
            try
            {
                XDocument XmlFile = XDocument.Load(File);
                XElement root = XmlFile.Root;
                ITMProfile itmProfile = GetPropertyITMPRofile(XmlFile);
                if (itmProfile != null)
                {
                    // SetXMLRoot must come before ITMProfileSave so the builder has the root
                    // element to write the profile into.
                    FeaturePropertyUtilXML itmBuilder = new FeaturePropertyUtilXML();
                    itmBuilder.SetXMLRoot(root);
                    itmBuilder.ITMProfileSave(itmProfile);
                }
                // The save runs even when no ITM section was found, so such a file is still
                // written with its root rewritten to Version 3.5.
                XmlFile.Save(File);
            }
            catch (Exception ex)
            {
                // Only exceptions from loading, building or saving reach here, because the ITM
                // reader swallows its own failures and returns null.
                return "0";
            }
            return "3.5";
        }

        /// <summary>
        /// Has no exception handling: a null node, non-integer text or a missing Disabled attribute
        /// throws straight to the caller.
        /// </summary>
        public static FlagLed FlagLedFromNode(XElement Node)
        {
            long abgr = Convert.ToInt64(Node.Value, CultureInfo.InvariantCulture);
            // Six 4-bit fields are taken from bits 12 to 35 of the integer, highest first. For
            // example, 0x543210000 yields ledindx5 = 5 down to ledindx0 = 0. The low 12 bits and
            // anything above bit 35 are ignored, and each index lies in 0 to 15.
            int ledindx5 = (int)((abgr >> 32) & 0x0F);
            int ledindx4 = (int)((abgr >> 28) & 0x0F);
            int ledindx3 = (int)((abgr >> 24) & 0x0F);
            int ledindx2 = (int)((abgr >> 20) & 0x0F);
            int ledindx1 = (int)((abgr >> 16) & 0x0F);
            int ledindx0 = (int)((abgr >> 12) & 0x0F);
            // The LED counts as enabled when Disabled reads "false" in any case. The array is
            // passed highest field first, so its index 0 holds bits 32 to 35.
            return FlagLed.Create(
                Node.Attribute("Disabled").Value.ToLower() == "false",
                new int[] {
                        ledindx5,
                        ledindx4,
                        ledindx3,
                        ledindx2,
                        ledindx1,
                        ledindx0
                    },
                0);
        }


    }
}
