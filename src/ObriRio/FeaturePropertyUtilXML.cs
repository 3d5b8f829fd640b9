/*
 * Reads and writes feature profiles (flag LEDs, button LEDs, tuning menu, display LEDs, vibration,
 * force feedback, ITM and rev LEDs) as JSON text held inside an XML element tree. The root comes
 * from SetXMLRoot or LoadXMLFile and must be set before any load. Each save serializes a profile
 * with FeaturePropertyUtilJsonParser, wraps it through PCBehaviorXMLUtility as an element with a
 * JSON child, and appends it to the root. Each load reads the JSON text under the first child with
 * the matching name and parses it back. Every load except TuningMenuLoad and ITMProfileLoad then
 * stamps game ids read from the root's Game element.
 */
using FeatureControl;
using ProfileUpdater;
using System;
using System.CodeDom;
using System.Xml.Linq;

namespace ObriRio
{
    class FeaturePropertyUtilXML
    {
        /// <summary>
        /// Every load and save uses this tree. Saves only add to it, and nothing in this class
        /// writes the tree back to a file.
        /// </summary>
        private XElement _XRoot;
        public FeaturePropertyUtilXML()
        {
        }
        public void SetXMLRoot(XElement Root)
        {
            _XRoot = Root;
        }
        /// <summary>
        /// The root is replaced only when loading succeeds. On any exception the previous root
        /// stays, the error is logged and false is returned.
        /// </summary>
        public bool LoadXMLFile(string FileName)
        {
            try
            {
                var xmlDocument = XDocument.Load(FileName);
                _XRoot = xmlDocument.Root;
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both ids are reset to -1 first, so a profile keeps -1 when no root is set, and a null
        /// profile is left unchanged. With a root, the Game element and both attributes are read
        /// without checks. A missing element or attribute, or a value Convert.ToInt32 cannot parse,
        /// therefore throws out of the calling load method.
        /// </summary>
        private void GetGameIdFromXml(ProfileBase profile)
        {
            if (profile != null)
            {
                profile.GameMajorId = -1;
                profile.GameMinorId = -1;
                if (_XRoot != null)
                {
                    var node = _XRoot.Element("Game");
                    var majorIdAttribute = node.Attribute("MajorId");
                    var minorIdAttribute = node.Attribute("MinorId");
                    profile.GameMajorId = Convert.ToInt32(majorIdAttribute.Value);
                    profile.GameMinorId = Convert.ToInt32(minorIdAttribute.Value);
                }
            }
        }
        /// <summary>
        /// Loads have no try/catch. A null root makes GetJsonElement throw, and parser or game id
        /// exceptions also reach the caller.
        /// </summary>
        public FlagLedsProfile FlagLedsLoad()
        {
            var Profile = FeaturePropertyUtilJsonParser.FlagLedsFromJson(PCBehaviorXMLUtility.GetJsonElement(_XRoot, "FlagLed"));
            GetGameIdFromXml(Profile);
            return Profile;
        }
        public FPButtonLedProfile ButtonLedProfileLoad()
        {
            var Profile = FeaturePropertyUtilJsonParser.ButtonLedFromJson(PCBehaviorXMLUtility.GetJsonElement(_XRoot, "ButtonLedProfile"));
            GetGameIdFromXml(Profile);
            return Profile;
        }
        /// <summary>
        /// Unlike most loads, this result gets no game ids stamped onto it.
        /// </summary>
        public FeaturePropertyTuningMenu TuningMenuLoad()
        {
            return FeaturePropertyUtilJsonParser.TuningMenuProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(_XRoot, "TuningMenuProfile"));
        }

        /// <summary>
        /// Each call appends a new element. Because GetJsonElement reads the first child with a
        /// given name, saving twice under one name leaves the earlier copy as the one that loads.
        /// </summary>
        public bool FlagLedsSave(FlagLedsProfile FlagLedsProps)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.FlagLedsToJson(FlagLedsProps);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("FlagLed", JSONStr);
                // A null root throws here, and the catch turns that into a logged false.
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Swaps the ColorIndex of color entries 3 and 5 in each of the 13 flag states of the
        /// passed profile, then saves it the same way as FlagLedsSave. The caller's object keeps
        /// the swapped order afterwards, and a second call on the same object swaps the entries
        /// back. The swaps run before the try block. A strip with fewer than six colors, or a null
        /// state, therefore throws to the caller instead of returning false.
        /// </summary>
        public bool FlagLedsSaveBentley(FlagLedsProfile FlagLedProps)
        {
            int temp;
            int temp2;

            temp = FlagLedProps.IsAbsInAction.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsAbsInAction.ColorStrip.Colors[3].ColorIndex;
            // Both values are read into temps before either is overwritten. Example: [3]=2 and
            // [5]=7 become [3]=7 and [5]=2.
            FlagLedProps.IsAbsInAction.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsAbsInAction.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsDrsAllowed.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsDrsAllowed.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsDrsAllowed.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsDrsAllowed.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsDrsInAction.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsDrsInAction.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsDrsInAction.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsDrsInAction.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsFlagBlue.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsFlagBlue.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsFlagBlue.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsFlagBlue.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsFlagGreen.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsFlagGreen.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsFlagGreen.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsFlagGreen.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsFlagRed.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsFlagRed.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsFlagRed.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsFlagRed.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsFlagWhite.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsFlagWhite.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsFlagWhite.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsFlagWhite.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsFlagYellow.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsFlagYellow.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsFlagYellow.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsFlagYellow.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsInPit.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsInPit.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsInPit.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsInPit.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsPitLimiterOn.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsPitLimiterOn.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsPitLimiterOn.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsPitLimiterOn.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.IsTCInAction.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.IsTCInAction.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.IsTCInAction.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.IsTCInAction.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.WheelSpin.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.WheelSpin.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.WheelSpin.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.WheelSpin.ColorStrip.Colors[5].ColorIndex = temp2;

            temp = FlagLedProps.WheelLock.ColorStrip.Colors[5].ColorIndex;
            temp2 = FlagLedProps.WheelLock.ColorStrip.Colors[3].ColorIndex;
            FlagLedProps.WheelLock.ColorStrip.Colors[3].ColorIndex = temp;
            FlagLedProps.WheelLock.ColorStrip.Colors[5].ColorIndex = temp2;

            // The same serialize, wrap and append steps as FlagLedsSave, now using the swapped
            // colors.
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.FlagLedsToJson(FlagLedProps);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("FlagLed", JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }

        public bool ButtonLedProfileSave(FPButtonLedProfile Profile)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.ButtonLedProfileToJson(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("ButtonLedProfile", JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }
        public bool ButtonLedProfileSave(FPButtonLedProfile Profile, string ButtonLedType)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.ButtonLedProfileToJson(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("ButtonLedProfile", JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// This writes under the same ButtonLedProfile name as ButtonLedProfileSave, so
        /// ButtonLedProfileLoad reads whichever of the two was appended first.
        /// </summary>
        public bool ButtonLedProfileSaveVariant1(FPButtonLedProfileVariant1 Profile)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.ButtonLedProfileToJsonVariant1(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("ButtonLedProfile", JSONStr);
                // Adding the element directly has the same effect as the one-item object array
                // used by the other saves.
                _XRoot.Add(xelement);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }
        public bool TuningMenuSave(FeaturePropertyTuningMenu TuningMenuProfile)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.TuningMenuProfileToJson(TuningMenuProfile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("TuningMenuProfile", JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Display LED, vibration and force feedback profiles load the same way as flag LEDs,
        /// including the game id stamp and the lack of exception handling.
        /// </summary>
        public DisplayLedProfile DisplayLedProfileLoad()
        {
            var profile = FeaturePropertyUtilJsonParser.DisplayLedProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(_XRoot, "DisplayLedProfile"));
            GetGameIdFromXml(profile);
            return profile;
        }
        public VibrationProfile VibrationProfileLoad()
        {
            var profile = FeaturePropertyUtilJsonParser.VibrationProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(_XRoot, "VibrationProfile"));
            GetGameIdFromXml(profile);
            return profile;
        }
        public FeaturePropertyDynamicFFB FFBProfileLoad()
        {
            var profile = FeaturePropertyUtilJsonParser.FFBProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(_XRoot, "FFBProfile"));
            GetGameIdFromXml(profile);
            return profile;
        }


        /// <summary>
        /// Like the other saves, any failure, including a null root, is logged and returned as
        /// false.
        /// </summary>
        public bool DisplayLedProfileSave(DisplayLedProfile Profile)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.DisplayLedProfileToJson(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("DisplayLedProfile", JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }

        public bool VibrationProfileSave(VibrationProfile Profile)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.VibrationProfileToJson(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("VibrationProfile", JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }

        public bool FFBProfileSave(FeaturePropertyDynamicFFB Profile)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.FFBProfileToJson(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("FFBProfile", JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// XML element names are case-sensitive, so the ITMPRofile spelling must match exactly
        /// between this load and both ITM saves. Like TuningMenuLoad, this load stamps no game ids.
        /// </summary>
        public ITMProfile ITMProfileLoad()
        {
            return FeaturePropertyUtilJsonParser.ITMProfileFromJSON(PCBehaviorXMLUtility.GetJsonElement(_XRoot, "ITMPRofile"));
        }
        public bool ITMProfileSave(ITMProfile Profile)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.ITMProfileToJson(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("ITMPRofile", JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// saves the profile for a custom game with all sub profiles disabled
        /// </summary>
        /// <param name="Profile"></param>
        /// <returns></returns>
        public bool ITMProfileSaveCustomGame(ITMProfile Profile)
        {
            // The passed profile is changed in place before saving, so the caller sees all flags
            // off and the page indexes below afterwards. A null sub-profile throws here, outside
            // the try block.
            Profile.IsEnabled = false;
            Profile.BaseProfile.IsEnabled = false;
            Profile.BmeProfile.IsEnabled = false;
            Profile.BentleyProfile.IsEnabled = false;
            Profile.GtswxProfile.IsEnabled = false;

            // generate force registered custom profile on specified page with value 1
            if (Profile.BaseProfile.PageAnalysisIDX < 0)
            {
                // Example: a PageAnalysisIDX of -1 becomes 1, while 3 stays 3. The base analysis
                // page is the only page index left unchanged.
                Profile.BaseProfile.PageAnalysisIDX = 1;
            }
            // reset other pages
            Profile.BaseProfile.PageIDX = -1;
            Profile.BaseProfile.PageFavIDX = -1;
            Profile.BmeProfile.PageIDX = -1;
            Profile.BmeProfile.PageFavIDX = -1;
            Profile.BmeProfile.PageAnalysisIDX = -1;
            Profile.BentleyProfile.PageIDX = -1;
            Profile.BentleyProfile.PageFavIDX = -1;
            Profile.GtswxProfile.PageIDX = -1;
            Profile.GtswxProfile.PageFavIDX = -1;

            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.ITMProfileToJson(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement("ITMPRofile", JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// The caller picks the element name, and RevLedProfileLoad must receive that same name to
        /// read the profile back. FlagLedSave also takes a name, but FlagLedsLoad only reads the
        /// element named FlagLed.
        /// </summary>
        public bool RevLedSave(RevLedProfile Profile, string Name)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.RevLedsToJson(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement(Name, JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }
        public bool FlagLedSave(FlagLedsProfile Profile, string Name)
        {
            try
            {
                var JSONStr = FeaturePropertyUtilJsonParser.FlagLedsToJson(Profile);
                XElement xelement = PCBehaviorXMLUtility.GetXElement(Name, JSONStr);
                _XRoot.Add(new object[] { xelement });
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// An absent element gives the parser an empty JSON string. Game ids are stamped as in the
        /// other rev-free loads.
        /// </summary>
        public RevLedProfile RevLedProfileLoad(string name)
        {
            var Profile = FeaturePropertyUtilJsonParser.RevLedProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(_XRoot, name));
            GetGameIdFromXml(Profile);
            return Profile;
        }
    }
}
