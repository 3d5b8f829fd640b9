/*
 * Upgrades a profile XML file one format version at a time, rewriting the file in place. Each
 * UpdateFrom method loads the file, resets the root attributes to the new Version, and reads one
 * legacy section into a typed settings object. It then writes that object back through
 * FeaturePropertyUtilXML after pointing it at the root, and saves. Each step returns its new
 * version string on success, or "0" if anything throws. The Get*FromNode helpers convert element
 * text into fields passed by ref and leave the field unchanged when the node is null or its text
 * does not parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Globalization;

using ObriRio;
using FeatureControl;
using Microsoft.Win32;

namespace ProfileUpdater
{
    public static partial class PWSProfile
    {
        #region UpdateFrom4_2To4_3
        /// <summary>
        /// Loads the file, reduces the root to a single Version attribute of "4.3", and converts
        /// the stored ButtonLedProfile from its variant-1 form to the current FPButtonLedProfile
        /// model. Unlike the 3.x-to-4.0 steps, no IsRecommended attribute is carried over here. The
        /// file is saved even when no variant-1 profile could be parsed, so the version bump alone
        /// is persisted in that case.
        /// </summary>
        private static string UpdateFrom4_2To4_3(string File)
        {
            String NewVersion = "4.3";
            try
            {
                XDocument XmlFile;
                XmlFile = XDocument.Load(File);
                XElement XmlRoot = XmlFile.Root;

                // RemoveAttributes clears every attribute on the root element, so after the next
                // line Version is the only attribute left.
                XmlRoot.RemoveAttributes();
                XmlRoot.SetAttributeValue("Version", NewVersion);


                // The element's content is handed to a variant-1 parser; only a non-null result
                // triggers the rewrite below, otherwise the existing element is left as it is.
                String StrProfile  = PCBehaviorXMLUtility.GetJsonElement(XmlRoot, "ButtonLedProfile");
                FPButtonLedProfileVariant1 ButtonLedProfile = FeaturePropertyUtilJsonParser.ButtonLedFromJsonVariant1(StrProfile);
                if (ButtonLedProfile != null)
                {
                    //Remove existing property
                    Dictionary<String, XElement> Dict = LegacyPropertyXMLHelper.Childrens2Dict(XmlRoot);
                    // The old element is detached before saving so the document does not keep the
                    // variant-1 element next to the one written by ButtonLedProfileSave.
                    XElement PropertyNode = LegacyPropertyXMLHelper.GetNode(Dict, "ButtonLedProfile");
                    if (PropertyNode != null)
                    {
                        PropertyNode.Remove();
                    }

                    FPButtonLedProfile ButtonLedProfileCurrent = new FPButtonLedProfile();
                    // Copies the variant-1 data into a fresh current-format profile object, which
                    // is what gets persisted.
                    ButtonLedProfileCurrent.SetFromVariant1(ButtonLedProfile);         
                    //Write new profile to XML
                  
                    ObriRio.FeaturePropertyUtilXML FPTuningMenu = new FeaturePropertyUtilXML();
                    // The writer must be given this document's root before any save call; every
                    // step in this file sets the root first and then calls exactly one save
                    // method.
                    FPTuningMenu.SetXMLRoot(XmlRoot);
                    FPTuningMenu.ButtonLedProfileSave(ButtonLedProfileCurrent);
                }

                //Save
                XmlFile.Save(File);





            }
            catch (Exception Ex)
            {

                // Any failure, such as an unreadable file, malformed XML or an exception in the
                // converters, is reported as "0" instead of a version. If it happened before Save,
                // the file on disk is unchanged.
                return "0";
            }



            // Reached only after the file was saved, so the caller receives the version that was
            // actually written.
            return NewVersion;
        }


        #endregion


        #region UpdateFrom4_1To4_2
        /// <summary>
        /// Moves a file to 4.2 by rebuilding the tuning menu section. Reading the menu is delegated
        /// to GetPropertyTuningMenu, which receives the loaded document and the new version string.
        /// The result is written only when it is not null, and the file is saved in either case.
        /// </summary>
        private static string UpdateFrom4_1To4_2(string File)
        {
            String NewVersion = "4.2";
            try
            {
                XDocument XmlFile;
                XmlFile = XDocument.Load(File);
                XElement XmlRoot = XmlFile.Root;
                // The new version string is passed in here, because this method does not touch the
                // root attributes itself.
                FeaturePropertyTuningMenu TuningMenu = GetPropertyTuningMenu(XmlFile, NewVersion);
                if (TuningMenu != null)
                {
                    ObriRio.FeaturePropertyUtilXML FPTuningMenu = new FeaturePropertyUtilXML();
                    FPTuningMenu.SetXMLRoot(XmlRoot);
                    FPTuningMenu.TuningMenuSave(TuningMenu);
                }
                //Save
                XmlFile.Save(File);
            }
            catch(Exception Ex)
            {
                 
                // Same contract as the other steps: "0" for any exception, no partial version
                // returned.
                return "0";
            }

            

            return NewVersion;
        }


        #endregion

        #region UpdateFrom4_0To4_1
        /// <summary>
        /// Uses the XmlDocument DOM instead of XDocument. It expects a root element named Settings
        /// with a Device child; if either is absent, SelectSingleNode yields null, the following
        /// attribute access throws, and the method returns "0". Besides the version, it replaces
        /// the boolean BME flag with a numeric ButtonModuleType attribute.
        /// </summary>
        private static string UpdateFrom4_0To4_1(string File)
        {
            try
            {
                XmlDocument XmlFile = new XmlDocument();
                XmlFile.Load(File);

                //remove attribute is recommended
                XmlNode XmlSettings = XmlFile.SelectSingleNode("Settings");
                // Only the exact text "True" counts as recommended; "true", "1" or a missing
                // attribute all leave the flag false.
                XmlAttribute IsRecommended = XmlSettings.Attributes["IsRecommended"];
                Boolean IsRecommendedB = false;
                if (IsRecommended != null && IsRecommended.Value == "True")
                {
                    IsRecommendedB = true;
                }
                // All Settings attributes are dropped so that only Version, and possibly the
                // recommendation flag, remain afterwards.
                XmlSettings.Attributes.RemoveAll();


                XmlAttribute version = null;
                // The attribute is created by the owning document, because the DOM only appends
                // attributes that belong to the same document.
                version = XmlFile.CreateAttribute("Version");
                version.Value = "4.1";
                XmlSettings.Attributes.Append(version);

                // Re-adding the recommendation flag is attempted only when the original value was
                // exactly "True"; otherwise it stays removed by the RemoveAll above.
                if (IsRecommendedB == true)
                {
                    XmlAttribute XmlIsRecommended = XmlFile.CreateAttribute("IsRecommended");
                    XmlSettings.Attributes.Append(IsRecommended);
                }

                //add attribute ButtonModuleType
                XmlNode XmlDevice  = XmlSettings.SelectSingleNode("Device");
                // Only the first Device under Settings is read. Its BME value decides the new
                // ButtonModuleType: "True" gives "1", while any other text or a missing attribute
                // gives "0".
                XmlAttribute BME = XmlDevice.Attributes["BME"];

                Boolean BMEB = false;
                if (BME != null && BME.Value == "True")
                {
                    BMEB = true;
                }

                XmlAttribute ButtonModuleType = null;
                ButtonModuleType = XmlFile.CreateAttribute("ButtonModuleType");

                // Both branches append the attribute, so the Device element always ends up with
                // ButtonModuleType; only the value differs.
                if (BMEB == true)
                {
                    ButtonModuleType.Value = "1";
                    XmlDevice.Attributes.Append(ButtonModuleType);
                }
                else
                {
                    ButtonModuleType.Value = "0";
                    XmlDevice.Attributes.Append(ButtonModuleType);
                }

                //remove attribute BME
                foreach (XmlNode XmlCDevice in XmlFile.GetElementsByTagName("Device"))
                {
                    // BME is removed from every Device element anywhere in the document, not only
                    // from the one read above, so no element keeps the old flag after this step.
                    XmlCDevice.Attributes.RemoveNamedItem("BME");
                }



                //Save
                XmlFile.Save(File);
            }
            catch (Exception Ex)
            {

                // An exception anywhere above, including a missing Settings or Device node, ends
                // here with "0".
                return "0";
            }





            // The version literal is repeated here rather than held in a variable, so it must be
            // kept equal to the value written at the Version attribute above.
            return "4.1";
        }

        #endregion



        #region Update3_9To4_0

        /// <summary>
        /// Prepares a document for version 4.0 and extracts the legacy LedBacklightButtons section
        /// as a variant-1 button LED profile. The root attributes are rewritten before the section
        /// is looked up, so they stay changed in the in-memory document even when null is returned
        /// because the section is missing. On success the 12 per-button entries are collected, the
        /// legacy element is detached, and the populated profile is returned.
        /// </summary>
        public static FPButtonLedProfileVariant1 GetPropertyButtonLed(XDocument XmlFile)
        {

            try
            {
                //Make Dict
                Dictionary<String, XElement> DictXML = LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
                XElement XmlRoot = XmlFile.Root;
                // IsRecommended is read before RemoveAttributes so it can be restored; it is kept
                // only when its text is exactly "True".
                XAttribute attribute = XmlRoot.Attribute("IsRecommended");
                Boolean wasRecommend = false;
                if (attribute != null && attribute.Value == "True")
                {
                    wasRecommend = true;
                }
                // After this call the root holds Version "4.0" and, if recommended, IsRecommended
                // "True". Every other root attribute is discarded.
                XmlRoot.RemoveAttributes();
                XmlRoot.SetAttributeValue("Version", "4.0");
                if(wasRecommend)
                {
                    XmlRoot.SetAttributeValue("IsRecommended", "True");
                }

                Dictionary<String, XElement> Dict = LegacyPropertyXMLHelper.Childrens2Dict(XmlRoot);
                XElement ButtonLed = LegacyPropertyXMLHelper.GetNode(Dict, "LedBacklightButtons");
                // No legacy LED section means nothing to convert; the caller treats null as "skip
                // the save of a profile".
                if (ButtonLed == null) return null;
                // The per-button helpers look up the section's children through this dictionary by
                // names such as Button3_RedNormal.
                Dictionary<String, XElement> ButtonLedDict = LegacyPropertyXMLHelper.Childrens2Dict(ButtonLed);
                
                // Profile-wide settings (raw RPM range, raw mode flag, module enabled flag) are
                // filled first; the per-button list is appended to it below.
                FPButtonLedProfileVariant1 FPButtonLedProfile = GetPartOfProfile(ButtonLedDict);
                
                //Collect ButtonLedProperties
                for (Int32 i = 1; i <= 12; i++)
                {
                    // The loop runs for buttons 1 through 12 inclusive, so exactly 12 entries are
                    // added in button order. Button numbers are 1-based to match the element name
                    // prefixes. Telemetry suffix 3 maps to LowPrio, 2 to MedPrio and 1 to
                    // HighPrio; for example, button 5's high-priority red value comes from
                    // Button5_RedTelemetry1.
                    FPButtonLed NewLed = new FPButtonLed();
                    NewLed.ConstantColor = GetConstColor(i, ButtonLedDict);
                    NewLed.Telemetry.LowPrio = GetTelemetryItem(i, 3, ButtonLedDict);
                    NewLed.Telemetry.MedPrio = GetTelemetryItem(i, 2, ButtonLedDict);
                    NewLed.Telemetry.HighPrio = GetTelemetryItem(i, 1, ButtonLedDict);
                    NewLed.RPM = GetButtonLedRPM(i, ButtonLedDict);
                    FPButtonLedProfile.ButtonLeds.Add(NewLed);
                }

                // The section is detached only after every value has been read from it. The caller
                // then writes the converted profile in its place.
                ButtonLed.Remove();
                // The returned object only exists in memory; persisting it is up to the caller.
                return FPButtonLedProfile;
            }
            catch (Exception Ex)
            {
                // Any exception, including one after the root attributes were rewritten, is turned
                // into null, which the caller treats the same as a missing section.
                return null;
            }


        }

        /// <summary>
        /// Builds the constant-colour values for one button from four elements named
        /// Button{n}_RedNormal, BlueNormal, GreenNormal and BrightnessNormal. For ButtonNr 7 the
        /// red value comes from Button7_RedNormal. A channel whose element is missing or not a
        /// valid unsigned integer keeps the default value of the new FPButtonLedColor.
        /// </summary>
        private static FPButtonLedColor GetConstColor(Int32 ButtonNr, Dictionary<String, XElement> Dict)
        {

            String StrButtonNr = "Button" + ButtonNr.ToString() + "_";
            
            XElement XmlRedConst = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "RedNormal");
            XElement XmlBlueConst = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "BlueNormal");
            XElement XmlGreenConst = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "GreenNormal");
            XElement XmlBrightnessConst = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "BrightnessNormal");
            FPButtonLedColor Color = new FPButtonLedColor();
            // Each channel is parsed on its own, so one bad value, such as "-4" or "abc", does not
            // stop the other three from being read.
            GetUIntFromNode(XmlRedConst, ref Color.Red);
            GetUIntFromNode(XmlBlueConst, ref Color.Blue);
            GetUIntFromNode(XmlGreenConst, ref Color.Green);
            GetUIntFromNode(XmlBrightnessConst, ref Color.Brigthness);
            return Color;
        }

        /// <summary>
        /// Reads one button's rev-LED colour from the *RevLed elements plus three settings stored
        /// as attributes on those elements. The RPMRaw attribute on the red element gives
        /// RawThreshhold, RPMPercentage on the green element gives PrecentageThreshhold, and
        /// RevLedEnabled on the blue element gives RevLedModeEnabled. Values that are absent keep
        /// the defaults of FPButtonLedRPM.
        /// </summary>
        private static FPButtonLedRPM GetButtonLedRPM(Int32 ButtonNr, Dictionary<String, XElement> Dict)
        {

            String StrButtonNr = "Button" + ButtonNr.ToString() + "_";

            XElement XmlRedRPM = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "RedRevLed");
            XElement XmlBlueRPM = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "BlueRevLed");
            XElement XmlGreenRPM = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "GreenRevLed");
            XElement XmlBrightnessRPM = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "BrightnessRevLed");

            FPButtonLedColor Color = new FPButtonLedColor();
            GetUIntFromNode(XmlRedRPM, ref Color.Red);
            GetUIntFromNode(XmlBlueRPM, ref Color.Blue);
            GetUIntFromNode(XmlGreenRPM, ref Color.Green);
            GetUIntFromNode(XmlBrightnessRPM, ref Color.Brigthness);

            FPButtonLedRPM Ret = new FPButtonLedRPM();
            Ret.Color = Color;

            // Attribute names are matched with Contains, not equality, so any attribute whose name
            // includes "RPMRaw" is used; if several match, the last one parsed wins.
            if (XmlRedRPM != null)
            foreach (XAttribute xAttribute in XmlRedRPM.Attributes())
            {
                if (xAttribute.Name.ToString().Contains("RPMRaw"))
                {
                    try
                    {
                        // The value "0" is skipped, so a zero threshold leaves the field at its
                        // default. Unparsable text is skipped in the same way through the empty
                        // catch.
                        if(xAttribute.Value != "0")
                        {
                            // Parsed with the invariant culture, so the attribute text is read the
                            // same way under any system locale.
                            UInt32 value = Convert.ToUInt32(xAttribute.Value, CultureInfo.InvariantCulture);
                            Ret.RawThreshhold = value;
                        }
                    }
                    catch (Exception) { }
                }
            }

            if (XmlGreenRPM != null)
            foreach (XAttribute xAttribute in XmlGreenRPM.Attributes())
            {
                if (xAttribute.Name.ToString().Contains("RPMPercentage"))
                {
                    try
                    {
                        if (xAttribute.Value != "0")
                        {
                            UInt32 Value = Convert.ToUInt32(xAttribute.Value, CultureInfo.InvariantCulture);
                            Ret.PrecentageThreshhold = Value;
                        }
                    }
                    catch (Exception) { }
                }
            }

            if (XmlBlueRPM != null)
            foreach (XAttribute xAttribute in XmlBlueRPM.Attributes())
            {
                if (xAttribute.Name.ToString().Contains("RevLedEnabled"))
                {
                    try
                    {
                        // Any value other than exactly "0", including "false", enables rev-LED
                        // mode. Only a literal "0" disables it.
                        Ret.RevLedModeEnabled = (xAttribute.Value != "0") ? true : false;
                    }
                    catch (Exception) { }
                }
            }


            return Ret;
        }

        /// <summary>
        /// Reads the four profile-wide LED settings from a section dictionary into a new variant-1
        /// profile: RpmSliderRawRpmMin/Max as unsigned integers, and RPMRawEnabled and Enabled as
        /// flags. Each missing or unparsable element leaves the corresponding field at the
        /// profile's default. It is public and does not modify the dictionary or the XML it came
        /// from.
        /// </summary>
        public static FPButtonLedProfileVariant1 GetPartOfProfile(Dictionary<String, XElement> Dict)
        {
            FPButtonLedProfileVariant1 Profile = new FPButtonLedProfileVariant1();
            XElement MinRawRevLed = LegacyPropertyXMLHelper.GetNode(Dict, "RpmSliderRawRpmMin");
            XElement MaxRawRevLed = LegacyPropertyXMLHelper.GetNode(Dict, "RpmSliderRawRpmMax");
            XElement RawModeEnabled = LegacyPropertyXMLHelper.GetNode(Dict, "RPMRawEnabled");
            XElement ButtonModuleEnabled = LegacyPropertyXMLHelper.GetNode(Dict, "Enabled");

            GetUIntFromNode(MinRawRevLed, ref Profile.MinRawRevLed);
            GetUIntFromNode(MaxRawRevLed, ref Profile.MaxRawRevLed);
            GetBoolFromNode(RawModeEnabled, ref Profile.RawModeEnabled);
            GetBoolFromNode(ButtonModuleEnabled, ref Profile.Enabled);
            return Profile;
        }

        /// <summary>
        /// Reads one telemetry slot of one button. Element names follow
        /// Button{n}_{Colour}Telemetry{prio}, so button 2, priority 3 reads Button2_RedTelemetry3,
        /// Button2_BlueTelemetry3 and so on. The colour comes from the four elements, and the
        /// channel comes from a "Telemetry" attribute on the red element.
        /// </summary>
        private static FPBButtonTelemetryItem GetTelemetryItem(Int32 ButtonNr, Int32 TelemetryPrio, Dictionary<String, XElement> Dict)
        {

            String StrButtonNr = "Button" + ButtonNr.ToString() + "_";
           
            XElement XmlRedTelemetry    = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "RedTelemetry" + TelemetryPrio.ToString());
            XElement XmlBlueTelemetry   = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "BlueTelemetry" + TelemetryPrio.ToString());
            XElement XmlGreenTelemetry  = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "GreenTelemetry" + TelemetryPrio.ToString());
            XElement XmlBrightnessTelemetry  = LegacyPropertyXMLHelper.GetNode(Dict, StrButtonNr + "BrightnessTelemetry" + TelemetryPrio.ToString());


            FPButtonLedColor Color = new FPButtonLedColor();
            GetUIntFromNode(XmlRedTelemetry, ref Color.Red);
            GetUIntFromNode(XmlBlueTelemetry, ref Color.Blue);
            GetUIntFromNode(XmlGreenTelemetry, ref Color.Green);
            GetUIntFromNode(XmlBrightnessTelemetry, ref Color.Brigthness);

            FPBButtonTelemetryItem RetItem = new FPBButtonTelemetryItem();
            RetItem.LedColor = Color;

            if (XmlRedTelemetry != null)
            foreach (XAttribute xAttribute in XmlRedTelemetry.Attributes())
            {
                // Matching uses Contains, so any attribute with "Telemetry" in its name counts,
                // and the last one that parses determines the channel.
                if (xAttribute.Name.ToString().Contains("Telemetry"))
                {
                    try
                    {
                        Int32 value = Convert.ToInt32(xAttribute.Value, CultureInfo.InvariantCulture);
                        // The integer is cast straight to TelmetryChannel. The cast does not check
                        // the value, so any parsed integer becomes an enum value, whether or not
                        // that value is a named member.
                        RetItem.Channel = (TelmetryChannel)value;
                    }
                    catch (Exception){}
                }
            }

            return RetItem;
        }


        /// <summary>
        /// Moves a file to 4.0 by converting the legacy LedBacklightButtons section into the
        /// variant-1 button LED profile. The root attributes are rewritten inside
        /// GetPropertyButtonLed, and the file is saved even when that method returns null. A file
        /// without the LED section therefore still gets Version "4.0" on disk.
        /// </summary>
        private static string UpdateFrom3_9To4_0(string File)
        {
            try
            {
                XDocument XmlFile;
                XmlFile = XDocument.Load(File);
                XElement XmlRoot = XmlFile.Root;
                // This call mutates XmlFile, changing root attributes and removing the legacy
                // section, before anything is written; the save below persists both changes.
                FPButtonLedProfileVariant1 ButtonLedProfileVariant1 = GetPropertyButtonLed(XmlFile);
                if(ButtonLedProfileVariant1 != null)
                {
                    ObriRio.FeaturePropertyUtilXML FPTuningMenu = new FeaturePropertyUtilXML();
                    FPTuningMenu.SetXMLRoot(XmlRoot);
                    // Writes the variant-1 form. The 4.2-to-4.3 step later reads ButtonLedProfile
                    // through a variant-1 parser and converts it to the current model.
                    FPTuningMenu.ButtonLedProfileSaveVariant1(ButtonLedProfileVariant1);
                }
                //Save
                XmlFile.Save(File);
            }
            catch (Exception Ex)
            {

                return "0";
            }



            // Returned only after a successful save; failures return "0" from the catch.
            return "4.0";
        }

        #endregion


        #region Update3_8To3_9

        /// <summary>
        /// Prepares a document for version 3.9 and extracts the DynamicFFB section. Inside it, the
        /// Damper element must exist; its DamperOverlay child fills SpeedDamping and its
        /// ReverseDriving child fills ReverseDamping. Each of these children is optional, and a
        /// missing one leaves its defaults. Null is returned when the section or Damper is missing,
        /// or on any exception, and the root attributes have already been rewritten in every one of
        /// these cases.
        /// </summary>
        public static FeaturePropertyDynamicFFB GetPropertyDynamicFFB(XDocument XmlFile)
        {
            try
            {
                //Make Dict
                Dictionary<String, XElement> DictXML = LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
                XElement XmlRoot = XmlFile.Root;
                // The recommendation flag is kept across the attribute reset only when its text is
                // exactly "True".
                XAttribute attribute = XmlRoot.Attribute("IsRecommended");
                Boolean wasRecommend = false;
                if (attribute != null && attribute.Value == "True")
                {
                    wasRecommend = true;
                }
                XmlRoot.RemoveAttributes();
                XmlRoot.SetAttributeValue("Version", "3.9");
                if (wasRecommend)
                {
                    XmlRoot.SetAttributeValue("IsRecommended", "True");
                }

                Dictionary<String, XElement> Dict = LegacyPropertyXMLHelper.Childrens2Dict(XmlRoot);
                XElement DynamicFFB = LegacyPropertyXMLHelper.GetNode(Dict, "DynamicFFB");
                Dictionary<String, XElement> DynamicFFBDict = LegacyPropertyXMLHelper.Childrens2Dict(DynamicFFB);

                // Created before the checks, so every field not found in the XML keeps the value
                // set by FeaturePropertyDynamicFFB's constructor.
                FeaturePropertyDynamicFFB DynamicFFBProperty = new FeaturePropertyDynamicFFB();             

                if (DynamicFFBDict != null)
                {
                    XElement Damper = LegacyPropertyXMLHelper.GetNode(DynamicFFBDict, "Damper");
                    Dictionary<String, XElement> DamperDict = LegacyPropertyXMLHelper.Childrens2Dict(Damper);
                    // Without Damper, null is returned before the Remove call below, so the
                    // DynamicFFB element stays in the document that the caller still saves.
                    if(Damper != null)
                    {
                        Dictionary<String, XElement> DamperOverlayDict = LegacyPropertyXMLHelper.Childrens2Dict(LegacyPropertyXMLHelper.GetNode(DamperDict, "DamperOverlay"));
                        if (DamperOverlayDict != null)
                        {
                            XElement SDEnabled = LegacyPropertyXMLHelper.GetNode(DamperOverlayDict, "Enabled");
                            XElement SDSpeedMax = LegacyPropertyXMLHelper.GetNode(DamperOverlayDict, "SpeedThresholdMax");
                            XElement SDWheelAngle = LegacyPropertyXMLHelper.GetNode(DamperOverlayDict, "WheelAngleRange");
                            XElement SDSpeedThreshhold = LegacyPropertyXMLHelper.GetNode(DamperOverlayDict, "SpeedThreshold");
                            XElement SDDamperStrength = LegacyPropertyXMLHelper.GetNode(DamperOverlayDict, "DamperStrength");

                            // Element names differ from field names: SpeedThresholdMax feeds
                            // SpeedThreshholdMax, and SpeedThreshold feeds SpeedThreshhold. The
                            // strength, range and threshold values are parsed as integers, so
                            // "12.5" fails to parse and leaves the default.
                            GetBoolFromNode(SDEnabled, ref DynamicFFBProperty.SpeedDamping.SpeedDampingEnabled);
                            GetIntFromNode(SDSpeedMax, ref DynamicFFBProperty.SpeedDamping.SpeedThreshholdMax);
                            GetIntFromNode(SDWheelAngle, ref DynamicFFBProperty.SpeedDamping.WheelAngleRange);
                            GetIntFromNode(SDSpeedThreshhold, ref DynamicFFBProperty.SpeedDamping.SpeedThreshhold);
                            GetIntFromNode(SDDamperStrength, ref DynamicFFBProperty.SpeedDamping.DamperStrength);
                        }

                        Dictionary<String, XElement> ReverseDampingDict = LegacyPropertyXMLHelper.Childrens2Dict(LegacyPropertyXMLHelper.GetNode(DamperDict, "ReverseDriving"));
                        if (ReverseDampingDict != null)
                        {
                            XElement RDEnabled = LegacyPropertyXMLHelper.GetNode(ReverseDampingDict, "Enabled");
                            XElement RDDamperStrength = LegacyPropertyXMLHelper.GetNode(ReverseDampingDict, "DamperStrength");
                            XElement RDFadeIn = LegacyPropertyXMLHelper.GetNode(ReverseDampingDict, "FadeInIntensity");

                            GetBoolFromNode(RDEnabled, ref DynamicFFBProperty.ReverseDamping.ReverseDampingEnabled);
                            GetIntFromNode(RDDamperStrength, ref DynamicFFBProperty.ReverseDamping.DamperStrength);
                            // FadeInIntensity is read into the field named FadeIntesity.
                            GetIntFromNode(RDFadeIn, ref DynamicFFBProperty.ReverseDamping.FadeIntesity);
                        }                        
                    }
                    else
                    {
                        return null;
                    }                    

                    // The legacy section is removed only when Damper was found. The caller then
                    // writes the converted settings in its place.
                    DynamicFFB.Remove();
                    return DynamicFFBProperty;
                }

                return null;

            }
            catch (Exception Ex)
            {
                return null;
            }


        }

        /// <summary>
        /// Moves a file to 3.9 by converting the DynamicFFB section through GetPropertyDynamicFFB
        /// and writing the result with FFBProfileSave. The file is saved even when nothing was
        /// converted, keeping the version change made on the root.
        /// </summary>
        private static string UpdateFrom3_8To3_9(string File)
        {
            try
            {
                XDocument XmlFile;
                XmlFile = XDocument.Load(File);
                XElement XmlRoot = XmlFile.Root;
                // Mutates XmlFile: the root attributes are rewritten, and the DynamicFFB element
                // is removed when conversion succeeded.
                FeaturePropertyDynamicFFB _DynamicProfile = GetPropertyDynamicFFB(XmlFile);
                if (_DynamicProfile != null)
                {
                    //Write new profile to XML
                    ObriRio.FeaturePropertyUtilXML FPTuningMenu = new FeaturePropertyUtilXML();
                    FPTuningMenu.SetXMLRoot(XmlRoot);
                    FPTuningMenu.FFBProfileSave(_DynamicProfile);
                }

                //Save
                XmlFile.Save(File);
            }
            catch (Exception Ex)
            {

                return "0";
            }



            return "3.9";
        }

        #endregion

        #region Update3_7To3_8

        /// <summary>
        /// Prepares a document for version 3.8 and extracts the Vibration section into a
        /// VibrationProfile. The section has up to three optional children, SteeringWheel, Brake
        /// and Throttle, each filling its own sub-profile. A missing child or element leaves the
        /// constructor defaults. Null is returned when the Vibration dictionary is null or on any
        /// exception; otherwise the element is detached and the profile returned.
        /// </summary>
        public static VibrationProfile GetPropertyVibrationProfile(XDocument XmlFile)
        {
            try
            {
                //Make Dict
                Dictionary<String, XElement> DictXML = LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
                XElement XmlRoot = XmlFile.Root;
                XAttribute attribute = XmlRoot.Attribute("IsRecommended");
                Boolean wasRecommend = false;
                if (attribute != null && attribute.Value == "True")
                {
                    wasRecommend = true;
                }
                XmlRoot.RemoveAttributes();
                XmlRoot.SetAttributeValue("Version", "3.8");
                if (wasRecommend)
                {
                    XmlRoot.SetAttributeValue("IsRecommended", "True");
                }

                Dictionary<String, XElement> Dict = LegacyPropertyXMLHelper.Childrens2Dict(XmlRoot);
                XElement Vibration = LegacyPropertyXMLHelper.GetNode(Dict, "Vibration");
                Dictionary<String, XElement> VibrDict = LegacyPropertyXMLHelper.Childrens2Dict(Vibration);

                // Every field not present in the XML keeps the value set by VibrationProfile's
                // constructor, which is what gets saved for it.
                VibrationProfile VibrationProperty = new VibrationProfile();
                //SW
                if (VibrDict != null)
                {
                    Dictionary<String, XElement> SWDict = LegacyPropertyXMLHelper.Childrens2Dict(LegacyPropertyXMLHelper.GetNode(VibrDict, "SteeringWheel"));
                    if (SWDict != null)
                    {
                        // Several element names do not match the fields they feed.
                        // TractionControlThreshold goes to TractionControlDuration, RevLimiter to
                        // RevLimiterStrength, Engine to EngineStrength, InitialVibration to
                        // EngineInitialVibration, and RevEnabled to RevLimiterEnabled.
                        XElement SWTractionControlThreshold = LegacyPropertyXMLHelper.GetNode(SWDict, "TractionControlThreshold");
                        XElement SWUnderSteerFL = LegacyPropertyXMLHelper.GetNode(SWDict, "UnderSteerFL");
                        XElement SWABSStrength = LegacyPropertyXMLHelper.GetNode(SWDict, "AbsStrength");
                        XElement SWOverSteerFL = LegacyPropertyXMLHelper.GetNode(SWDict, "OverSteerFL");
                        XElement SWSuspensionTravelTreshold = LegacyPropertyXMLHelper.GetNode(SWDict, "SuspensionTravelThreshold");
                        XElement SWUnderSteerEnabled = LegacyPropertyXMLHelper.GetNode(SWDict, "UnderSteerEnabled");
                        XElement SWRevLimiterStrength = LegacyPropertyXMLHelper.GetNode(SWDict, "RevLimiter");
                        XElement SWEngineStrength = LegacyPropertyXMLHelper.GetNode(SWDict, "Engine");
                        XElement SWRevLimiterThreshold = LegacyPropertyXMLHelper.GetNode(SWDict, "RevLimiterThreshold");
                        XElement SWTractionControlStrength = LegacyPropertyXMLHelper.GetNode(SWDict, "TractionControl");
                        XElement SWSuspensionTravelEnabled = LegacyPropertyXMLHelper.GetNode(SWDict, "SuspensionTravelEnabled");
                        XElement SWABSEnabled = LegacyPropertyXMLHelper.GetNode(SWDict, "AbsEnabled");
                        XElement SWWheelLockEnabled= LegacyPropertyXMLHelper.GetNode(SWDict, "WheelLockEnabled");
                        XElement SWOverSteerEnabled= LegacyPropertyXMLHelper.GetNode(SWDict, "OverSteerEnabled");
                        XElement SWTractionControlEnabled = LegacyPropertyXMLHelper.GetNode(SWDict, "TractionControlEnabled");
                        XElement SWSuspensionTravelStrength = LegacyPropertyXMLHelper.GetNode(SWDict, "SuspensionTravel");
                        XElement SWOverSteerStrength = LegacyPropertyXMLHelper.GetNode(SWDict, "OverSteer");
                        XElement SWWheelLockStrength = LegacyPropertyXMLHelper.GetNode(SWDict, "WheelLock");
                        XElement SWWheelSpinEnabled = LegacyPropertyXMLHelper.GetNode(SWDict, "WheelSpinEnabled");
                        XElement SWEngineInitialVibration = LegacyPropertyXMLHelper.GetNode(SWDict, "InitialVibration");
                        XElement SWUnderSteerStrength = LegacyPropertyXMLHelper.GetNode(SWDict, "UnderSteer");
                        XElement SWUABSDuration = LegacyPropertyXMLHelper.GetNode(SWDict, "AbsDuration");
                        XElement SWRevLimiterEnabled = LegacyPropertyXMLHelper.GetNode(SWDict, "RevEnabled");
                        XElement SWEngineEnabled = LegacyPropertyXMLHelper.GetNode(SWDict, "EngineEnabled");
                        XElement SWWheelSpinStrength = LegacyPropertyXMLHelper.GetNode(SWDict, "WheelSpin");

                        // The friction-limit and threshold values are doubles parsed with the
                        // invariant culture, so "0.75" reads the same on any locale. Strengths and
                        // durations are integers, so a decimal text for them fails to parse and
                        // keeps the default.
                        GetIntFromNode(SWTractionControlThreshold, ref VibrationProperty.SWProfile.TractionControlDuration);
                        GetDoubleFromNode(SWUnderSteerFL, ref VibrationProperty.SWProfile.UnderSteerFL);
                        GetIntFromNode(SWABSStrength, ref VibrationProperty.SWProfile.ABSStrength);
                        GetDoubleFromNode(SWOverSteerFL, ref VibrationProperty.SWProfile.OverSteerFL);
                        GetDoubleFromNode(SWSuspensionTravelTreshold, ref VibrationProperty.SWProfile.SuspensionTravelThreshhold);
                        GetBoolFromNode(SWUnderSteerEnabled, ref VibrationProperty.SWProfile.UnderSteerEnabled);
                        GetIntFromNode(SWRevLimiterStrength, ref VibrationProperty.SWProfile.RevLimiterStrength);
                        GetIntFromNode(SWEngineStrength, ref VibrationProperty.SWProfile.EngineStrength);
                        GetDoubleFromNode(SWRevLimiterThreshold, ref VibrationProperty.SWProfile.RevLimiterThreshhold);
                        GetIntFromNode(SWTractionControlStrength, ref VibrationProperty.SWProfile.TractionControlStrength);
                        GetBoolFromNode(SWSuspensionTravelEnabled, ref VibrationProperty.SWProfile.SuspensionTravelEnabled);
                        GetBoolFromNode(SWABSEnabled, ref VibrationProperty.SWProfile.ABSEnabled);
                        GetBoolFromNode(SWWheelLockEnabled, ref VibrationProperty.SWProfile.WheelLockEnabled);
                        GetBoolFromNode(SWOverSteerEnabled, ref VibrationProperty.SWProfile.OverSteerWheelEnabled);
                        GetBoolFromNode(SWTractionControlEnabled, ref VibrationProperty.SWProfile.TractionControlEnabled);
                        GetIntFromNode(SWSuspensionTravelStrength, ref VibrationProperty.SWProfile.SuspensionTravelStrength);
                        GetIntFromNode(SWOverSteerStrength, ref VibrationProperty.SWProfile.OverSteerStrength);
                        GetIntFromNode(SWWheelLockStrength, ref VibrationProperty.SWProfile.WheelLockStrength);
                        GetBoolFromNode(SWWheelSpinEnabled, ref VibrationProperty.SWProfile.WheelSpinEnabled);
                        GetIntFromNode(SWEngineInitialVibration, ref VibrationProperty.SWProfile.EngineInitialVibration);
                        GetIntFromNode(SWUnderSteerStrength, ref VibrationProperty.SWProfile.UnderSteerStrength);
                        GetIntFromNode(SWUABSDuration, ref VibrationProperty.SWProfile.ABSDuration);
                        GetBoolFromNode(SWRevLimiterEnabled, ref VibrationProperty.SWProfile.RevLimiterEnabled);
                        GetBoolFromNode(SWEngineEnabled, ref VibrationProperty.SWProfile.EngineEnabled);
                        GetIntFromNode(SWWheelSpinStrength, ref VibrationProperty.SWProfile.WheelSpinStrength);

                    }

                    // In the brake section, the flags come from elements without an "Enabled"
                    // suffix: SuspensionTravel sets SuspensionTravelEnabled, WheelLock sets
                    // WheelLockEnabled, and Abs sets ABSEnabled. AbsVibration is read as an
                    // integer into ABSDuration.
                    Dictionary<String, XElement> BreakDict = LegacyPropertyXMLHelper.Childrens2Dict(LegacyPropertyXMLHelper.GetNode(VibrDict, "Brake"));
                    if (BreakDict != null)
                    {
                        XElement BrakeSuspensionTravelThreshold = LegacyPropertyXMLHelper.GetNode(BreakDict, "SuspensionTravelThreshold");
                        XElement BrakeSuspensionTravel = LegacyPropertyXMLHelper.GetNode(BreakDict, "SuspensionTravel");
                        XElement BrakeVibrationOversteerFrictionLimitAngle = LegacyPropertyXMLHelper.GetNode(BreakDict, "VibrationOversteerFrictionLimitAngle");
                        XElement BrakeWheelLock = LegacyPropertyXMLHelper.GetNode(BreakDict, "WheelLock");
                        XElement BrakeVibrationUndersteer = LegacyPropertyXMLHelper.GetNode(BreakDict, "VibrationUndersteer");
                        XElement BrakeAbsVibration = LegacyPropertyXMLHelper.GetNode(BreakDict, "AbsVibration");
                        XElement BrakeVibrationOversteer = LegacyPropertyXMLHelper.GetNode(BreakDict, "VibrationOversteer");
                        XElement BrakeVibrationUndersteerFrictionLimitAngle = LegacyPropertyXMLHelper.GetNode(BreakDict, "VibrationUndersteerFrictionLimitAngle");
                        XElement BrakeABS = LegacyPropertyXMLHelper.GetNode(BreakDict, "Abs");

                        GetDoubleFromNode(BrakeSuspensionTravelThreshold, ref VibrationProperty.BrakeProfile.SuspensionTravelThreshhold);
                        GetBoolFromNode(BrakeSuspensionTravel, ref VibrationProperty.BrakeProfile.SuspensionTravelEnabled);
                        GetDoubleFromNode(BrakeVibrationOversteerFrictionLimitAngle, ref VibrationProperty.BrakeProfile.OverSteerFricitonLimitAngle);
                        GetBoolFromNode(BrakeWheelLock, ref VibrationProperty.BrakeProfile.WheelLockEnabled);
                        GetBoolFromNode(BrakeVibrationUndersteer, ref VibrationProperty.BrakeProfile.UnderSteerEnabled);
                        GetIntFromNode(BrakeAbsVibration, ref VibrationProperty.BrakeProfile.ABSDuration);
                        GetBoolFromNode(BrakeVibrationOversteer, ref VibrationProperty.BrakeProfile.OverSteerEnabled);
                        GetDoubleFromNode(BrakeVibrationUndersteerFrictionLimitAngle, ref VibrationProperty.BrakeProfile.UnderSteerFrictionLimitAngle);
                        GetBoolFromNode(BrakeABS, ref VibrationProperty.BrakeProfile.ABSEnabled);

                    }

                    // The throttle section follows the same style. WheelSpin and RevLimiter are
                    // flags for WheelSpinEnabled and RevEnabled, while RevLimiterThreshold is a
                    // double stored in RevThreshhold.
                    Dictionary<String, XElement> ThrottleDict = LegacyPropertyXMLHelper.Childrens2Dict(LegacyPropertyXMLHelper.GetNode(VibrDict, "Throttle"));
                    if (ThrottleDict != null)
                    {
                        XElement ThrottleWheelSpin = LegacyPropertyXMLHelper.GetNode(ThrottleDict, "WheelSpin");
                        XElement ThrottleVibrationUndersteer = LegacyPropertyXMLHelper.GetNode(ThrottleDict, "VibrationUndersteer");
                        XElement ThrottleRevLimiterThreshold = LegacyPropertyXMLHelper.GetNode(ThrottleDict, "RevLimiterThreshold");
                        XElement ThrottleRevLimiter = LegacyPropertyXMLHelper.GetNode(ThrottleDict, "RevLimiter");
                        XElement ThrottleVibrationOversteerFrictionLimitAngle = LegacyPropertyXMLHelper.GetNode(ThrottleDict, "VibrationOversteerFrictionLimitAngle");
                        XElement ThrottleVibrationOversteer = LegacyPropertyXMLHelper.GetNode(ThrottleDict, "VibrationOversteer");
                        XElement ThrottleVibrationUndersteerFrictionLimitAngle = LegacyPropertyXMLHelper.GetNode(ThrottleDict, "VibrationUndersteerFrictionLimitAngle");
                        XElement ThrottleSuspensionTravelTreshold = LegacyPropertyXMLHelper.GetNode(ThrottleDict, "SuspensionTravelThreshold");
                        XElement ThrottleSuspensionTravel = LegacyPropertyXMLHelper.GetNode(ThrottleDict, "SuspensionTravel");

                        GetBoolFromNode(ThrottleWheelSpin, ref VibrationProperty.ThrottleProfile.WheelSpinEnabled);
                        GetBoolFromNode(ThrottleVibrationUndersteer, ref VibrationProperty.ThrottleProfile.UnderSteerEnabled);
                        GetDoubleFromNode(ThrottleRevLimiterThreshold, ref VibrationProperty.ThrottleProfile.RevThreshhold);
                        GetBoolFromNode(ThrottleRevLimiter, ref VibrationProperty.ThrottleProfile.RevEnabled);
                        GetBoolFromNode(ThrottleVibrationUndersteer, ref VibrationProperty.ThrottleProfile.UnderSteerEnabled);
                        GetDoubleFromNode(ThrottleVibrationOversteerFrictionLimitAngle, ref VibrationProperty.ThrottleProfile.OverSteerFrictionLimitAngle);
                        GetBoolFromNode(ThrottleVibrationOversteer, ref VibrationProperty.ThrottleProfile.OverSteerEnabled);
                        GetDoubleFromNode(ThrottleVibrationUndersteerFrictionLimitAngle, ref VibrationProperty.ThrottleProfile.UnderSteerFrictionLimitAngle);
                        GetDoubleFromNode(ThrottleSuspensionTravelTreshold, ref VibrationProperty.ThrottleProfile.SuspensionTravelThreshhold);
                        GetBoolFromNode(ThrottleSuspensionTravel, ref VibrationProperty.ThrottleProfile.SuspensionTravelEnabled);
                    }

                    // Reached whenever the Vibration dictionary exists, even if none of the three
                    // children were found, so the legacy element is removed and a profile of
                    // defaults is returned.
                    Vibration.Remove();
                    return VibrationProperty;
                }
                
                return null;

            }
            catch (Exception Ex)
            {
                return null;
            }


        }

        /// <summary>
        /// Moves a file to 3.8 by converting the Vibration section through
        /// GetPropertyVibrationProfile and writing the result with VibrationProfileSave. The file
        /// is saved whether or not a profile was produced.
        /// </summary>
        private static string UpdateFrom3_7To3_8(string File)
        {
            try
            {
                XDocument XmlFile;
                XmlFile = XDocument.Load(File);
                XElement XmlRoot = XmlFile.Root;
                // Mutates XmlFile: the root attributes are rewritten, and the Vibration element is
                // detached when conversion succeeded.
                VibrationProfile _Vibration = GetPropertyVibrationProfile(XmlFile);
                if (_Vibration != null)
                {
                    //Write new profile to XML
                    ObriRio.FeaturePropertyUtilXML FPTuningMenu = new FeaturePropertyUtilXML();
                    FPTuningMenu.SetXMLRoot(XmlRoot);
                    FPTuningMenu.VibrationProfileSave(_Vibration);
                }

                //Save
                XmlFile.Save(File);
            }
            catch (Exception Ex)
            {

                return "0";
            }



            return "3.8";
        }


        #endregion


        #region Util functions

        /// <summary>
        /// All helpers below share one contract: a null node or text that fails to convert leaves
        /// Value exactly as it was, and conversion errors are swallowed. Here the text must be an
        /// integer from 0 to 255. For example, "300" overflows and the previous value stays.
        /// </summary>
        private static void GetByteFromNode(XElement Node, ref Byte Value)
        {
            if (Node == null) return;
            try
            {
                byte ret = Convert.ToByte(Node.Value);
                Value = ret;     
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Convert.ToInt32 accepts surrounding whitespace and a leading sign. For example, " -5 "
        /// gives -5, while "5.0" or "" throws and keeps the old value.
        /// </summary>
        private static void GetIntFromNode(XElement Node, ref Int32 Value)
        {
            if (Node == null) return;
            try
            {
                Int32 ret = Convert.ToInt32(Node.Value);
                Value = ret;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Negative text such as "-1" overflows UInt32 and is ignored, so unsigned fields never
        /// receive a negative-derived value.
        /// </summary>
        private static void GetUIntFromNode(XElement Node, ref UInt32 Value)
        {
            if (Node == null) return;
            try
            {
                UInt32 ret = Convert.ToUInt32(Node.Value);
                Value = ret;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This is the only helper here that passes the invariant culture, so a decimal point is
        /// always "." regardless of the system locale.
        /// </summary>
        private static void GetDoubleFromNode(XElement Node, ref Double Value)
        {
            if (Node == null) return;
            try
            {
                Double ret = Convert.ToDouble(Node.Value, CultureInfo.InvariantCulture);
                Value = ret;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Reads a wider unsigned value and stores a tenth of it, truncated by integer division.
        /// For example, "1234" gives 123 and "7" gives 0. Negative text throws and keeps the old
        /// value.
        /// </summary>
        private static void GetByteDividedBy10FromNode(XElement Node, ref Byte Value)
        {
            if (Node == null) return;
            try
            {
                UInt64 BigValue = Convert.ToUInt64(Node.Value);
                Value = (Byte)(BigValue / 10);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Accepts integers from -128 to 127; text outside that range overflows and keeps the
        /// previous value.
        /// </summary>
        private static void GetSByteFromNode(XElement Node, ref SByte Value)
        {
            if (Node == null) return;
            try
            {
                SByte ret = Convert.ToSByte(Node.Value);
                Value = ret;
            }
            catch (Exception) { }
        }
        #endregion
    }
}
