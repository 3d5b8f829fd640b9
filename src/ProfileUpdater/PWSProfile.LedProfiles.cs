/*
 * Migrates a profile XML file on disk step by step through format versions 3.1 up to 4.8, one
 * private method per step, plus converters that turn legacy LED settings into the current profile
 * types. Each step loads the file into an XDocument, rewrites the root's attributes so that
 * Version names the target, converts or removes one group of child elements, then saves the file
 * back to the same path. A step returns its target version string on success and "0" whenever
 * anything inside it throws, so any failure is reported only through that return value. The 3.x
 * steps parse legacy elements through the converters in this file and write the result through
 * FeaturePropertyUtilXML; the 4.x steps instead parse JSON held inside elements, adjust fields,
 * remove the old element and save the adjusted profile again.
 */
using FeatureControl;
using ObriRio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ProfileUpdater
{
    public static partial class PWSProfile
    {

        /// <summary>
        /// Reads the "LedFlags" child of the root into a FlagLedsProfile, and as a side effect
        /// rewrites the root's attributes in the passed document to Version 3.2 while keeping
        /// IsRecommended. It returns null when the LedFlags node yields no dictionary, and also
        /// when any step throws, for example when the "Enabled" child is absent and its Value is
        /// read on null.
        /// </summary>
        public static FlagLedsProfile GetPropertyFlagLeds(XDocument XmlFile)
        {
            try
            {
                var RootNodes = LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
                var ProVersion = XmlFile.Root;
                // IsRecommended has to be read before RemoveAttributes below, because that call
                // drops every attribute on the root, this one included.
                var Recommended = ProVersion.Attribute("IsRecommended");
                bool IsRecommended = false;
                if (Recommended != null)
                {
                    // Only the exact text "True" counts; "true" or "1" leave the flag false, so
                    // the attribute is not written back.
                    if (Recommended.Value == "True")
                        IsRecommended = true;
                }
                // After this line and the next, the root carries Version="3.2" and, at most,
                // IsRecommended="True". Nothing else survives.
                ProVersion.RemoveAttributes();
                ProVersion.SetAttributeValue("Version", "3.2");
                if (IsRecommended)
                    ProVersion.SetAttributeValue("IsRecommended", "True");

                // The root's children go into a dictionary, the "LedFlags" element is looked up by
                // name, and then that element's own children go into a second dictionary keyed by
                // name.
                var FlagLedItemDict = LegacyPropertyXMLHelper.Childrens2Dict(LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(ProVersion),
                    "LedFlags"));
               

                var Property = new FlagLedsProfile();

                if (FlagLedItemDict != null)
                {
                    var Enabled = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "Enabled");
                    var BrightnessXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "Brightness");
                    var WheelSpinXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "WheelSpin");
                    var WheelLockXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "WheelLock");
                    var IsInPitXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsInPit");
                    var IsPitLimiterOnXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsPitLimiterOn");
                    var IsAbsInActionXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsAbsInAction");
                    var IsTcInActionXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsTcInAction");
                    var IsDrsAllowedXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsDrsAllowed");
                    var IsDrsActiveXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsDrsActive");
                    var IsFlagRedXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsFlagRed");
                    var IsFlagYellowXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsFlagYellow");
                    var IsFlagBlueXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsFlagBlue");
                    var IsFlagGreenXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsFlagGreen");
                    var IsFlagWhiteXml = LegacyPropertyXMLHelper.GetNode(FlagLedItemDict, "IsFlagWhite");

                    // Any Enabled text other than exactly "True" turns the profile off.
                    Property.IsEnabled = Enabled.Value == "True";
                    // Each named child goes through FlagLedFromNode; DRS active maps to
                    // IsDrsInAction and the TC node to IsTCInAction.
                    Property.WheelSpin = FlagLedFromNode(WheelSpinXml);
                    Property.WheelLock = FlagLedFromNode(WheelLockXml);
                    Property.IsInPit = FlagLedFromNode(IsInPitXml);
                    Property.IsPitLimiterOn = FlagLedFromNode(IsPitLimiterOnXml);
                    Property.IsAbsInAction = FlagLedFromNode(IsAbsInActionXml);
                    Property.IsTCInAction = FlagLedFromNode(IsTcInActionXml);
                    Property.IsDrsAllowed = FlagLedFromNode(IsDrsAllowedXml);
                    Property.IsDrsInAction = FlagLedFromNode(IsDrsActiveXml);
                    Property.IsFlagRed = FlagLedFromNode(IsFlagRedXml);
                    Property.IsFlagYellow = FlagLedFromNode(IsFlagYellowXml);
                    Property.IsFlagBlue = FlagLedFromNode(IsFlagBlueXml);
                    Property.IsFlagGreen = FlagLedFromNode(IsFlagGreenXml);
                    Property.IsFlagWhite = FlagLedFromNode(IsFlagWhiteXml);

                    return Property;
                }
                return null;
            }
            catch (Exception)
            {
                // Any exception while reading the legacy nodes is swallowed here, so the caller
                // cannot tell a broken file apart from one that has no LedFlags.
                return null;
            }
        }

        /// <summary>
        /// Migration step 3.1 to 3.2: converts the legacy LedFlags element into a FlagLedsProfile
        /// and saves it through FeaturePropertyUtilXML into the same root.
        /// </summary>
        private static string UpdateFrom3_1To3_2(string File)
        {
            try
            {
                XDocument doc = XDocument.Load(File);
                var XPropertyFile = doc.Root;

                // Beyond parsing, this call also stamps Version 3.2 on the root. If it throws
                // before reaching that point, the file is saved with its old attributes, yet this
                // method still returns "3.2".
                var FlagLedPRoperty = GetPropertyFlagLeds(doc);

                if (FlagLedPRoperty != null)
                {
                    var UtilsxmL = new FeaturePropertyUtilXML();
                    UtilsxmL.SetXMLRoot(XPropertyFile);
                    UtilsxmL.FlagLedsSave(FlagLedPRoperty);
                }

                // The file is saved even when no flag LED profile was found, so the updated root
                // attributes still reach disk.
                doc.Save(File);

            }
            catch (Exception)
            {
                // "0" tells the caller the step failed. If the exception happened before doc.Save,
                // the file on disk is unchanged.
                return "0";
            }

            return "3.2";
        }

     


        /// <summary>
        /// Builds a RevLedProfile from a legacy rev LED property by copying each forward and
        /// backward gear entry in order, then the default gear, the three color strips, the enable
        /// flags and the raw RPM bounds.
        /// </summary>
        public static RevLedProfile RevLedProfileFromLegacyProp
            (LegacyPropertyRevLED Prop)
        {
            var oProf = new RevLedProfile();
            // Forward and backward gears are appended in their legacy order, so list positions in
            // the new profile match the legacy indexes.
            foreach (var ItemForward in Prop.m_RevLedPropGearForward)
            {              
                oProf.RevLedGearsForward.Add(FromLegacyGearProp(ItemForward));
            }
            foreach (var ItemBackward in Prop.m_RevLedPropGearBackward)
            {
                oProf.RevLedGearsBackward.Add(FromLegacyGearProp(ItemBackward));
            }

            oProf.RevLedGearDefault = FromLegacyGearProp(Prop.DefaultGearProperty);
            oProf.PitLaneColorStrip = ColorFromLegacyColor(Prop.PitLaneColorStrip);
            // Pit limiter and flash strips come from the legacy color list fields, while the pit
            // lane strip comes from the PitLaneColorStrip property.
            oProf.PitLimiterColorStrip = ColorFromLegacyColor(Prop.m_PitLimiterColorList);
            oProf.FlashColorStrip = ColorFromLegacyColor(Prop.m_RevLedFlashColorList);
            oProf.IsPitLaneEnabled = Prop.m_IsPitLaneEnabled;
            oProf.IsPitLimiterEnabled = Prop.m_IsPitLimiterEnabled;
            oProf.IsFlashEnabled = Prop.m_IsRevLedFlashEnabled;
            oProf.IsEnabled = Prop.IsRevLedEnabled;
            oProf.IsInRawMode = Prop.m_IsInRawMode;
            oProf.IsPerGearMode = Prop.m_IsRevLedPerGearEnabled;
            // The raw RPM bounds become the UI bounds one to one, without any scaling.
            oProf.MinRPMUI = Prop.RPMRawMin;
            oProf.MaxRPMUI = Prop.RPMRawMax;
            return oProf;

        }

        /// <summary>
        /// Copies a legacy strip into a new nine-LED strip, keeping only each LED's color index.
        /// Only positions 0 through 8 are read, so the legacy strip must answer ColorGet for those
        /// nine indexes.
        /// </summary>
        public static LedColorStrip ColorFromLegacyColor(LegacyPropertyRevLEDColorStrip RevColor)
        {
            LedColorStrip oStrip = new LedColorStrip(9);
            foreach (var Idx in Enumerable.Range(0, 9))
            {
                // Each LED is rebuilt from its ColorIndex alone; for example, index 4 with
                // ColorIndex 7 becomes new LedColor(7) at position 4.
                oStrip.LedColorSet(Idx, new LedColor(RevColor.ColorGet(Idx).ColorIndex));
            }
            return oStrip;
        }

        /// <summary>
        /// Converts one legacy rev LED gear: both nine-LED color strips, the nine percentage
        /// thresholds, the nine raw thresholds and the flash periods and thresholds.
        /// </summary>
        public static RevLedGearProfile FromLegacyGearProp(LegacyPropertyRevLEDGear Prop)
        {
            var oProfGear = new RevLedGearProfile();
            oProfGear.ColorRaw = ColorFromLegacyColor(Prop.ColorRaw);
            oProfGear.ColorPerecentage = ColorFromLegacyColor(Prop.ColorPercentage);
            // Thresholds are copied slot by slot for indexes 0 to 8, so both the legacy arrays and
            // the target arrays must have at least nine entries.
            foreach (var Idx in Enumerable.Range(0, 9))
            {
                oProfGear.RPMPercentageThreshold[Idx] = Prop.RevPercentage[Idx];
            }

            foreach (var Idx in Enumerable.Range(0, 9))
            {
                oProfGear.RPMRawThreshold[Idx] = Prop.RevRaw[Idx];
            }
            // Flash period and flash threshold are carried over separately for percentage mode and
            // raw mode.
            oProfGear.PeriodFlashPercentage = Prop.FlashPeriodPercentage;
            oProfGear.PeriodFlashRaw = Prop.FlashPeriodRaw;
            oProfGear.RPMFlashRawThreshold = Prop.RevFlashRaw;
            oProfGear.RPMFlashPercentageThreshold = Prop.RevFlashPercentage;
            
            return oProfGear;

        }

        /// <summary>
        /// Finds the root child called Name, parses it as a legacy rev LED property and converts
        /// it. It returns null when parsing yields null or when any step throws, such as a missing
        /// node.
        /// </summary>
        public static RevLedProfile GetRevLedProfile(XDocument XmlFile, string Name)
        {
            try
            {
                var RootNodes = LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
                var RevNode = LegacyPropertyXMLHelper.GetNode(RootNodes, Name);
                // Any null result from FromXMLElement ends in the null return at the end of the
                // method.
                var RevProp = LegacyPropertyRevLED.FromXMLElement(RevNode);
                if (RevProp != null)
                {
                    return RevLedProfileFromLegacyProp(RevProp);
                }
            }
            catch (Exception)
            {
                // Failures are swallowed, so callers only see null and skip that profile.
                return null;
            }
            return null;
        }

        /// <summary>
        /// Update from 3.2 to 3.3
        /// Reworked the structur of the RevLED property
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        private static string UpdateFrom3_2To3_3(string File)
        {
            try
            {
                XDocument doc = XDocument.Load(File);
                var XPropertyFile = doc.Root;
                // As in the 3.2 step, the recommended flag is captured before the root's
                // attributes are cleared and Version is set to 3.3.
                var Recommended = XPropertyFile.Attribute("IsRecommended");
                bool IsRecommended = false;
                if (Recommended != null)
                {
                    if (Recommended.Value == "True")
                        IsRecommended = true;
                }
                XPropertyFile.RemoveAttributes();
                XPropertyFile.SetAttributeValue("Version", "3.3");
                if (IsRecommended)
                    XPropertyFile.SetAttributeValue("IsRecommended", "True");

                // The legacy element "BehaviorRevLedWheel" is written again under
                // "RevLedProfileWheel". The legacy element is left in place here; the 3.6 step
                // removes it.
                var RevWheelProperty = GetRevLedProfile(doc,"BehaviorRevLedWheel");

                if (RevWheelProperty != null)
                {
                    var UtilsxmL = new FeaturePropertyUtilXML();
                    UtilsxmL.SetXMLRoot(XPropertyFile);
                    UtilsxmL.RevLedSave(RevWheelProperty, "RevLedProfileWheel");
                }

                // The base profile follows the same path with its own names, in its own
                // FeaturePropertyUtilXML, and it does not depend on the wheel conversion
                // succeeding.
                var RevBaseProperty = GetRevLedProfile(doc, "BehaviorRevLedBase");
                if (RevBaseProperty != null)
                {
                    var UtilsxmL = new FeaturePropertyUtilXML();
                    UtilsxmL.SetXMLRoot(XPropertyFile);
                    UtilsxmL.RevLedSave(RevBaseProperty, "RevLedProfileBase");
                }

                doc.Save(File);
            }
            catch (Exception)
            {
                return "0";
            }
            return "3.3";
        }

        /// <summary>
        /// Builds a DisplayLedProfile from a legacy display LED property: the shift brackets get
        /// their own converter, every other display item goes through DisplayLedItemFromLegacyProp,
        /// and IsEnabled is copied as is.
        /// </summary>
        public static DisplayLedProfile DisplayLedFromLegacyProp(LegacyPropertyDisplayLED Prop)
        {
            var Profile = new DisplayLedProfile()
            {
                ShiftBracketsItem = ShiftBracketsFromLegacyProp(Prop.ShiftBracketsProperty),
                Speed = DisplayLedItemFromLegacyProp(Prop.Speed),
                iRPM = DisplayLedItemFromLegacyProp(Prop.iRPM),
                Fuel_I = DisplayLedItemFromLegacyProp(Prop.Fuel_I),
                Gear = DisplayLedItemFromLegacyProp(Prop.Gear),
                TCGraphics = DisplayLedItemFromLegacyProp(Prop.TCGraphics),
                IsTcInAction = DisplayLedItemFromLegacyProp(Prop.IsTcInAction),
                ABSGraphics = DisplayLedItemFromLegacyProp(Prop.ABSGraphics),
                IsAbsInAction = DisplayLedItemFromLegacyProp(Prop.IsAbsInAction),
                EngineMap = DisplayLedItemFromLegacyProp(Prop.EngineMap),
                IsDrsAllowed = DisplayLedItemFromLegacyProp(Prop.IsDrsAllowed),
                IsPitLimiterOn = DisplayLedItemFromLegacyProp(Prop.IsPitLimiterOn),
                IsInPitLedDisplay = DisplayLedItemFromLegacyProp(Prop.IsInPitLedDisplay),
                LapNumber = DisplayLedItemFromLegacyProp(Prop.LapNumber),
                Position = DisplayLedItemFromLegacyProp(Prop.Position),
                Sector = DisplayLedItemFromLegacyProp(Prop.Sector),
                iERS = DisplayLedItemFromLegacyProp(Prop.iERS),
                iBrakeBias= DisplayLedItemFromLegacyProp(Prop.iBrakeBias),
                IsEnabled= Prop.IsEnabled
            };

            return Profile;
            
        }

        /// <summary>
        /// Only Prio is carried over from a legacy display item; every other field of the new
        /// DisplayLedItem keeps its default value.
        /// </summary>
        public static DisplayLedItem DisplayLedItemFromLegacyProp(LegacyPropertyDisplayLEDItem Prop)
        {
            var Profile = new DisplayLedItem()
            {
                 Prio = Prop.Prio
            };
            return Profile;
        }

        /// <summary>
        /// Converts legacy shift bracket settings, storing positive gears at indexes 0 up to
        /// MaxGear-1 and negative gears at -1 down to MinGear.
        /// </summary>
        public static ShiftBracketsGearItem.DisplayLedShiftBrackets ShiftBracketsFromLegacyProp
            (LegacyPropertyDisplayLEDShiftBrackets Prop)
        {
            var Profile = new ShiftBracketsGearItem.DisplayLedShiftBrackets()
            {
            };
            // The legacy raw bounds are cast to uint, so a negative value would wrap to a large
            // number rather than throw.
            Profile.MinRPMUI =(uint)Prop.RawMin;
            Profile.MaxRPMUI = (uint)Prop.RawMax;
            // Forward gears: when MaxGear is 6, indexes 0 through 5 are read and set, and the
            // final false is passed to every call.
            for (int idx = 0; idx < Prop.MaxGear; idx++)
            {
                Profile.RPMGearProfileSetOrAppend(FromLegacyGearProp(Prop.GetGearProperty(idx)), idx,false); 
            }
            // Reverse gears: when MinGear is -2, the loop runs for idx 0 and 1, which gives loc -1
            // and -2. A MinGear of 0 or above skips the loop.
            for (int idx = 0; idx < -Prop.MinGear; idx++)
            {
                var loc = -idx - 1;
                Profile.RPMGearProfileSetOrAppend(FromLegacyGearProp(Prop.GetGearProperty(loc)), loc,false);
            }
            // The default gear is converted with the same per-gear overload as the indexed gears.
            Profile.GearDefault =
                FromLegacyGearProp(Prop.DefaultGear);
            Profile.IsPerGearMode = Prop.UsePerGearFeature;
            Profile.IsRawEnabled = Prop.RawEnabled;       
            return Profile;
        }

        /// <summary>
        /// The shift bracket gear overload keeps only the flash percentage and the flash raw value.
        /// </summary>
        public static ShiftBracketsGearItem FromLegacyGearProp(LegacyPropertyDisplayLEDShiftBracketsGear Prop)
        {
            var Profile = new ShiftBracketsGearItem()
            {
                FlashPercentage = Prop.FlashPercentage,
                FlashRaw = Prop.FlashRaw
            };
            return Profile;
        }

        /// <summary>
        /// Works the same way as GetRevLedProfile, but for the display LED element called Name. It
        /// returns null when the element cannot be parsed or when anything throws.
        /// </summary>
        public static DisplayLedProfile GetDisplayLedProfile(XDocument XmlFile, string Name)
        {
            try
            {
                var RootNodes = LegacyPropertyXMLHelper.Childrens2Dict(XmlFile.Root);
                var DisplayNode = LegacyPropertyXMLHelper.GetNode(RootNodes, Name);
                var DisplayProp = LegacyPropertyDisplayLED.FromXMLElement(DisplayNode);
                if (DisplayProp != null)
                {
                    return DisplayLedFromLegacyProp(DisplayProp);
                }
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }


        /// <summary>
        /// Update from 3.3 to 3.4
        /// Reworked the DisplayLedProfile
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        private static string UpdateFrom3_3To3_4(string File)
        {
            try
            {
                XDocument doc = XDocument.Load(File);
                var XPropertyFile = doc.Root;
                // The IsRecommended handling matches the earlier steps, here stamping Version 3.4.
                var Recommended = XPropertyFile.Attribute("IsRecommended");
                bool IsRecommended = false;
                if (Recommended != null)
                {
                    if (Recommended.Value == "True")
                        IsRecommended = true;
                }
                XPropertyFile.RemoveAttributes();
                XPropertyFile.SetAttributeValue("Version", "3.4");
                if (IsRecommended)
                    XPropertyFile.SetAttributeValue("IsRecommended", "True");

                // The legacy "BehaviorDisplayLed" element is read and saved in the new format
                // through DisplayLedProfileSave. The old element stays until the 3.6 step.
                var DisplayLedProperty = GetDisplayLedProfile(doc, "BehaviorDisplayLed");

                if (DisplayLedProperty != null)
                {
                    var UtilsxmL = new FeaturePropertyUtilXML();
                    UtilsxmL.SetXMLRoot(XPropertyFile);
                    UtilsxmL.DisplayLedProfileSave(DisplayLedProperty);
                }

                doc.Save(File);
            }
            catch (Exception)
            {
                return "0";
            }
            return "3.4";
        }

        /// <summary>
        /// Removes the child of ParentNode called NodeName when the name lookup finds one; when the
        /// lookup returns null it does nothing.
        /// </summary>
        private static void RemoveNodeIfAvailable(XElement ParentNode, string NodeName)
        {
            var Node = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(ParentNode),
                                                        NodeName);
            if (Node == null)
                return;
            Node.Remove();
        }
        /// <summary>
        /// Migration step 3.5 to 3.6: keeps IsRecommended, sets Version 3.6 and deletes the legacy
        /// LED and ITM elements, including the three Behavior* sources that the 3.3 and 3.4 steps
        /// read.
        /// </summary>
        private static string UpdateFrom3_5To3_6(string File)
        {
            try
            {
                XDocument doc = XDocument.Load(File);
                var XPropertyFile = doc.Root;
                var Recommended = XPropertyFile.Attribute("IsRecommended");
                bool IsRecommended = false;
                if (Recommended != null)
                {
                    if (Recommended.Value == "True")
                        IsRecommended = true;
                }
                XPropertyFile.RemoveAttributes();
                XPropertyFile.SetAttributeValue("Version", "3.6");
                if (IsRecommended)
                    XPropertyFile.SetAttributeValue("IsRecommended", "True");
                // Each removal tolerates a missing element, so files that never held some of these
                // names migrate as well.
                RemoveNodeIfAvailable(XPropertyFile, "ThreeDigitLed");
                RemoveNodeIfAvailable(XPropertyFile, "RevLed");
                RemoveNodeIfAvailable(XPropertyFile, "RevLedRaw");
                RemoveNodeIfAvailable(XPropertyFile, "RevLedBase");
                RemoveNodeIfAvailable(XPropertyFile, "RevLedRawBase");
                RemoveNodeIfAvailable(XPropertyFile, "LedFlags");
                RemoveNodeIfAvailable(XPropertyFile, "ITM");
                RemoveNodeIfAvailable(XPropertyFile, "ITM_BME");
                RemoveNodeIfAvailable(XPropertyFile, "ITM_SW");
                RemoveNodeIfAvailable(XPropertyFile, "BehaviorRevLedWheel");
                RemoveNodeIfAvailable(XPropertyFile, "BehaviorRevLedBase");
                RemoveNodeIfAvailable(XPropertyFile, "BehaviorDisplayLed");
                doc.Save(File);
            }
            catch (Exception)
            {
                return "0";
            }
            return "3.6";
        }

        /// <summary>
        /// Maps six older telemetry channels onto the flag channels, such as ISP2PAVAILABLE to
        /// FLAGSALL and ISINDICATORLEFT to FLAGWHITE. Any other channel is returned as it is.
        /// </summary>
        private static ObriRio.TelmetryChannel ChangeTelemetryChannel(ObriRio.TelmetryChannel oldChannel)
        {
            if(oldChannel == ObriRio.TelmetryChannel.ISP2PAVAILABLE)
            {
                return ObriRio.TelmetryChannel.FLAGSALL;
            }
            else if (oldChannel == ObriRio.TelmetryChannel.ISP2PACTIVE)
            {
                return ObriRio.TelmetryChannel.FLAGRED;
            }
            else if (oldChannel == ObriRio.TelmetryChannel.ISLIGHTSON)
            {
                return ObriRio.TelmetryChannel.FLAGYELLOW;
            }
            else if (oldChannel == ObriRio.TelmetryChannel.ISRAINLIGHTS)
            {
                return ObriRio.TelmetryChannel.FLAGBLUE;
            }
            else if (oldChannel == ObriRio.TelmetryChannel.ISFLASHINGLIGHTS)
            {
                return ObriRio.TelmetryChannel.FLAGGREEN;
            }
            else if (oldChannel == ObriRio.TelmetryChannel.ISINDICATORLEFT)
            {
                return ObriRio.TelmetryChannel.FLAGWHITE;
            }
            else
            {
                // Because unmatched channels pass through unchanged, calling this on a channel
                // that is already migrated, such as FLAGRED, returns FLAGRED.
                return oldChannel;
            }
        }

        /// <summary>
        /// Update from 4.7 to 4.8
        /// Anpassung der Telemetryquelle für Button-LEDs wegen neuer Telemetrie-Definitionen
        /// (bei Nutzung aller ISP2P-Flags als Telemetrie-Quellen fielen alle Button-LEDs auf rot, da veralterte Quellen angesprochen wurden)
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        private static string UpdateFrom4_7To4_8(string File)
        {
            // Migration step 4.7 to 4.8: remaps the telemetry channels of the button LED profile
            // stored as JSON under "ButtonLedProfile". The file is saved with Version 4.8 even
            // when no profile parses.
            try
            {
                string NewVersion = "4.8";
                XDocument doc = XDocument.Load(File);
                var XPropertyFile = doc.Root;
                // From this step on, the root keeps only Version; IsRecommended is not captured
                // and re-added as in the 3.x steps.
                XPropertyFile.RemoveAttributes();
                XPropertyFile.SetAttributeValue("Version", NewVersion);


                // The JSON is read before the element is removed below, because the removal would
                // otherwise take the source data with it.
                var ButtonLeds =
                   PCBehaviorXMLUtility.GetJsonElement(XPropertyFile, "ButtonLedProfile");
                var Profile = FeaturePropertyUtilJsonParser.ButtonLedFromJson(ButtonLeds);
                if(Profile != null)
                {
                    var Node = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(XPropertyFile),
                                                         "ButtonLedProfile");
                    if (Node != null)
                    {
                        Node.Remove();
                    }
                    // Indexes 0 to 11 are visited in each of the three button LED lists, so each
                    // list must have at least 12 entries or the step throws and returns "0". Every
                    // one of the three priorities of every button is run through
                    // ChangeTelemetryChannel.
                    for(int i=0;i<12;i++)
                    {
                        var OldChannelBmwHigh = Profile.ButtonLedsBMW[i].Telemetry.HighPrio.Channel;
                        var OldChannelBmwMid = Profile.ButtonLedsBMW[i].Telemetry.MedPrio.Channel;
                        var OldChannelBmwLow = Profile.ButtonLedsBMW[i].Telemetry.LowPrio.Channel;

                        var OldChannelBmrHigh = Profile.ButtonLedsBMR[i].Telemetry.HighPrio.Channel;
                        var OldChannelBmrMid = Profile.ButtonLedsBMR[i].Telemetry.MedPrio.Channel;
                        var OldChannelBmrLow = Profile.ButtonLedsBMR[i].Telemetry.LowPrio.Channel;

                        var OldChannelGtswxHigh = Profile.ButtonLedsGTSWX[i].Telemetry.HighPrio.Channel;
                        var OldChannelGtswxMid = Profile.ButtonLedsGTSWX[i].Telemetry.MedPrio.Channel;
                        var OldChannelGtswxLow = Profile.ButtonLedsGTSWX[i].Telemetry.LowPrio.Channel;

                        var NewChannelBmwHigh = ChangeTelemetryChannel(OldChannelBmwHigh);
                        var NewChannelBmwMid = ChangeTelemetryChannel(OldChannelBmwMid);
                        var NewChannelBmwLow = ChangeTelemetryChannel(OldChannelBmwLow);

                        var NewChannelBmrHigh = ChangeTelemetryChannel(OldChannelBmrHigh);
                        var NewChannelBmrMid = ChangeTelemetryChannel(OldChannelBmrMid);
                        var NewChannelBmrLow = ChangeTelemetryChannel(OldChannelBmrLow);

                        var NewChannelGtswxHigh = ChangeTelemetryChannel(OldChannelGtswxHigh);
                        var NewChannelGtswxMid = ChangeTelemetryChannel(OldChannelGtswxMid);
                        var NewChannelGtswxLow = ChangeTelemetryChannel(OldChannelGtswxLow);

                        // The remapped channels are written back only after all nine old values
                        // for this button have been read.
                        Profile.ButtonLedsBMW[i].Telemetry.HighPrio.Channel = NewChannelBmwHigh;
                        Profile.ButtonLedsBMW[i].Telemetry.MedPrio.Channel = NewChannelBmwMid;
                        Profile.ButtonLedsBMW[i].Telemetry.LowPrio.Channel = NewChannelBmwLow;

                        Profile.ButtonLedsBMR[i].Telemetry.HighPrio.Channel = NewChannelBmrHigh;
                        Profile.ButtonLedsBMR[i].Telemetry.MedPrio.Channel = NewChannelBmrMid;
                        Profile.ButtonLedsBMR[i].Telemetry.LowPrio.Channel = NewChannelBmrLow;

                        Profile.ButtonLedsGTSWX[i].Telemetry.HighPrio.Channel = NewChannelGtswxHigh;
                        Profile.ButtonLedsGTSWX[i].Telemetry.MedPrio.Channel = NewChannelGtswxMid;
                        Profile.ButtonLedsGTSWX[i].Telemetry.LowPrio.Channel = NewChannelGtswxLow;
                    }
                    var ProfileIn = new FPButtonLedProfile();
                    ProfileIn = Profile;
                    // The modified profile is saved again into the same root under the element
                    // name chosen by ButtonLedProfileSave.
                    var Utilsxml = new FeaturePropertyUtilXML();
                    Utilsxml.SetXMLRoot(XPropertyFile);
                    Utilsxml.ButtonLedProfileSave(ProfileIn);
                }
                doc.Save(File);
            }
            catch (Exception)
            {
                return "0";
            }
            return "4.8";
        }

        private static bool PrivateIsCustomGame(string File)
        {
            XmlDocument document = new XmlDocument();
            document.Load(File);
            // A missing Settings or Game node makes a later line dereference null, and text that
            // is not a number makes Convert.ToInt32 throw. The caller's try block turns either
            // into a "0" result.
            XmlNode node1 = document.SelectSingleNode("Settings");
            XmlNode node2 = node1.SelectSingleNode("Game");
            XmlAttribute attribute1 = node2.Attributes["MajorId"];
            bool result = false;

            // When the MajorId attribute is absent, the short-circuit skips the conversion and the
            // result stays false.
            if (attribute1 != null && Convert.ToInt32(attribute1.Value) > 999)
            {
                result = true;
            }

            // This save rewrites the file on disk before the caller loads its own copy.
            document.Save(File);
            return result;
        }

        /// <summary>
        /// Migration step 4.6 to 4.7: sets Version 4.7 and, only when the custom game check returns
        /// true, rewrites the ITM profile found as JSON under "ITMPRofile" with every part disabled
        /// and its page indexes cleared.
        /// </summary>
        private static string UpdateFrom4_6To4_7(string File)
        {
            try
            {
                // This check opens and saves the file separately, and it finishes before the
                // XDocument load below, so the document works on the file as that save left it.
                bool IsCustomGame = PrivateIsCustomGame(File);
               
                string NewVersion = "4.7";
                XDocument doc = XDocument.Load(File);
                var XPropertyFile = doc.Root;
                XPropertyFile.RemoveAttributes();                
                XPropertyFile.SetAttributeValue("Version", NewVersion);

                var ITM =
                    PCBehaviorXMLUtility.GetJsonElement(XPropertyFile, "ITMPRofile");
                var ITMps = FeaturePropertyUtilJsonParser.ITMProfileFromJSON(ITM);
                // Without an ITM element, or when the game check is false, only the version change
                // is saved.
                if (ITM != null)
                {
                    if (IsCustomGame == true)
                    {
                        var Node = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(XPropertyFile),
                                                             "ITMPRofile");
                        if (Node != null)
                        {
                            Node.Remove();
                        }
                        var Utilsxml = new FeaturePropertyUtilXML();
                        Utilsxml.SetXMLRoot(XPropertyFile);
                        // The top-level profile and all four sub-profiles are switched off.
                        ITMps.IsEnabled = false;
                        ITMps.IsEnabled = false;
                        ITMps.BaseProfile.IsEnabled = false;
                        ITMps.BmeProfile.IsEnabled = false;
                        ITMps.BentleyProfile.IsEnabled = false;
                        ITMps.GtswxProfile.IsEnabled = false;
                        // A negative base analysis page becomes 1 and any other value is kept; for
                        // example, -1 becomes 1 and 3 stays 3. Every other page index below is set
                        // to -1.
                        if(ITMps.BaseProfile.PageAnalysisIDX < 0){ ITMps.BaseProfile.PageAnalysisIDX = 1; }
                        ITMps.BaseProfile.PageIDX = -1;
                        ITMps.BaseProfile.PageFavIDX = -1;
                        ITMps.BmeProfile.PageIDX = -1;
                        ITMps.BmeProfile.PageFavIDX = -1;
                        ITMps.BmeProfile.PageAnalysisIDX = -1;
                        ITMps.BentleyProfile.PageIDX = -1;
                        ITMps.BentleyProfile.PageFavIDX = -1;
                        ITMps.GtswxProfile.PageIDX = -1;
                        ITMps.GtswxProfile.PageFavIDX = -1;
                        Utilsxml.ITMProfileSave(ITMps);
                    }

                }
                doc.Save(File);
            }
            catch (Exception)
            {
                return "0";
            }
            return "4.7";
        }

        /// <summary>
        /// Update from 4.5 to 4.6
        /// Bei der RPM-Led-Helligkeit sowie beim Flag-Led-Wert wurde die Range angepasst.
        /// Es müssen neue Werte abgespeichert werden.
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        private static string UpdateFrom4_5To4_6(string File)
        {
            // Migration step 4.5 to 4.6: forces Brightness to 100 in the wheel rev LED profile and
            // the flag LED profile, each read from JSON and written back under its own element
            // name.
            try
            {
                string NewVersion = "4.6";
                XDocument doc = XDocument.Load(File);
                var XPropertyFile = doc.Root;
                XPropertyFile.RemoveAttributes();
                XPropertyFile.SetAttributeValue("Version", NewVersion);

                // Both JSON elements are read before either element is removed, and each profile
                // is handled on its own, so one missing profile does not stop the other.
                var RevWheel =
                    PCBehaviorXMLUtility.GetJsonElement(XPropertyFile, "RevLedProfileWheel");
                var FlagLed =
                    PCBehaviorXMLUtility.GetJsonElement(XPropertyFile, "FlagLed");
                var RevWheelPs = FeaturePropertyUtilJsonParser.RevLedProfileFromJson(RevWheel);
                var FlagLedPs = FeaturePropertyUtilJsonParser.FlagLedsFromJson(FlagLed);

                if (RevWheelPs != null)
                {
                    var Node = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(XPropertyFile),
                                                            "RevLedProfileWheel");
                    if (Node != null)
                    {
                        Node.Remove();
                    }
                    var Utilsxml = new FeaturePropertyUtilXML();
                    Utilsxml.SetXMLRoot(XPropertyFile);
                    // Whatever brightness was stored, the wheel profile now holds 100. The old
                    // element was removed first, so the save writes the converted profile under
                    // the same name.
                    RevWheelPs.Brightness = 100;
                    Utilsxml.RevLedSave(RevWheelPs, "RevLedProfileWheel");
                }
                if (FlagLedPs != null)
                {
                    var Node = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(XPropertyFile),
                                                            "FlagLed");
                    if (Node != null)
                    {
                        Node.Remove();
                    }
                    var Utilsxml = new FeaturePropertyUtilXML();
                    Utilsxml.SetXMLRoot(XPropertyFile);
                    // The flag LED profile is reset the same way and saved under "FlagLed".
                    FlagLedPs.Brightness = 100;
                    Utilsxml.FlagLedSave(FlagLedPs, "FlagLed");
                }
                doc.Save(File);
            }
            catch (Exception)
            {
                return "0";
            }
            return "4.6";
        }

        /// <summary>
        /// Update from 4.4 to 4.5
        /// Redesign of the display Profile, also we have to show RevProps
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        private static string UpdateFrom4_4To4_5(string File)
        {
            // Migration step 4.4 to 4.5: reparses the display, wheel rev and base rev profiles
            // from JSON, sets their IsSupported flags from the display profile's game id, and
            // writes each one back under its old name.
            try
            {

                string NewVersion = "4.5";
                XDocument doc = XDocument.Load(File);
                var XPropertyFile = doc.Root;
                XPropertyFile.RemoveAttributes();
                XPropertyFile.SetAttributeValue("Version", NewVersion);

                var DisplayJson =
                    PCBehaviorXMLUtility.GetJsonElement(XPropertyFile, "DisplayLedProfile");
                var RevBase =
                     PCBehaviorXMLUtility.GetJsonElement(XPropertyFile, "RevLedProfileBase");
                var RevWheel =
                    PCBehaviorXMLUtility.GetJsonElement(XPropertyFile, "RevLedProfileWheel");
                // All three profiles are parsed up front, because the rev blocks below depend on
                // the display profile's game id.
                var RevBasePs = FeaturePropertyUtilJsonParser.RevLedProfileFromJson(RevBase);
                var RevWheelPs = FeaturePropertyUtilJsonParser.RevLedProfileFromJson(RevWheel);
                var DisplaPs = FeaturePropertyUtilJsonParser.DisplayLedProfileFromJson(DisplayJson);
               

                if (DisplaPs != null)
                {
                    var Node = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(XPropertyFile),
                                                            "DisplayLedProfile");
                    if(Node != null)
                    {
                        Node.Remove();
                    }
                    // A GameMajorId of 16 or 17 marks the display profile unsupported and
                    // disabled. Any other id only sets IsSupported to true and leaves IsEnabled as
                    // stored.
                    if (DisplaPs.GameMajorId == 16 || DisplaPs.GameMajorId == 17)
                    {
                        DisplaPs.IsEnabled = false;
                        DisplaPs.IsSupported = false;                        
                    }
                    else
                    {
                        DisplaPs.IsSupported = true;
                    }
                    var Utilsxml = new FeaturePropertyUtilXML();
                    Utilsxml.SetXMLRoot(XPropertyFile);
                    Utilsxml.DisplayLedProfileSave(DisplaPs);
                }


                if (RevWheelPs != null)
                {
                    var Node = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(XPropertyFile),
                                                            "RevLedProfileWheel");
                    if (Node != null)
                    {
                        Node.Remove();
                    }
                    // The game id is read from the display profile even in the rev blocks, so both
                    // rev profiles follow the same support rule. If no display profile was parsed,
                    // the rev profiles are marked supported and keep their enabled flag.
                    if (DisplaPs != null && (DisplaPs.GameMajorId == 16 || DisplaPs.GameMajorId == 17))
                    {
                        RevWheelPs.IsEnabled = false;
                        RevWheelPs.IsSupported = false;
                    }
                    else
                    {
                        RevWheelPs.IsSupported = true;
                    }
                    var Utilsxml = new FeaturePropertyUtilXML();
                    Utilsxml.SetXMLRoot(XPropertyFile);
                    Utilsxml.RevLedSave(RevWheelPs, "RevLedProfileWheel");
                }

                if (RevBasePs != null)
                {
                    var Node = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(XPropertyFile),
                                                            "RevLedProfileBase");
                    if (Node != null)
                    {
                        Node.Remove();
                    }
                    if (DisplaPs != null && (DisplaPs.GameMajorId == 16 || DisplaPs.GameMajorId == 17))
                    {
                        RevBasePs.IsEnabled = false;
                        RevBasePs.IsSupported = false;
                    }
                    else
                    {
                        RevBasePs.IsSupported = true;
                    }
                    var Utilsxml = new FeaturePropertyUtilXML();
                    Utilsxml.SetXMLRoot(XPropertyFile);
                    Utilsxml.RevLedSave(RevBasePs, "RevLedProfileBase");
                }

                doc.Save(File);
            }
            catch (Exception)
            {
                return "0";
            }
            return "4.5";
        }

        /// <summary>
        /// Update from 4.3 to 4.4
        /// Rework of GTSWX-Software, BME corresponds to Base, GTSWX is the old SW
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        private static string UpdateFrom4_3To4_4(string File)
        {
            // Migration step 4.3 to 4.4: reads the ITM profile from JSON and fills its GTSWX and
            // Bentley entries from the BME entry before saving it again.
            try
            {

                string NewVersion = "4.4";
                XDocument doc = XDocument.Load(File);
                var XPropertyFile = doc.Root;
                XPropertyFile.RemoveAttributes();
                XPropertyFile.SetAttributeValue("Version", NewVersion);

                var ITM =
                    PCBehaviorXMLUtility.GetJsonElement(XPropertyFile, "ITMPRofile");
                var ITMPs = FeaturePropertyUtilJsonParser.ItmFromJson(ITM);
                // When the ITM JSON is missing or does not parse, only the version change is
                // saved.
                if (ITMPs != null)
                {
                    var Node = LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(XPropertyFile),
                                                             "ITMPRofile");
                    if (Node != null)
                    {
                        Node.Remove();
                    }

                    // Both entries are assigned from BmeProfile, so after this step all three
                    // slots are populated from the same source.
                    ITMPs.GtswxProfile = ITMPs.BmeProfile;
                    ITMPs.BentleyProfile = ITMPs.BmeProfile;
                    var Utilsxml = new FeaturePropertyUtilXML();
                    Utilsxml.SetXMLRoot(XPropertyFile);
                    Utilsxml.ITMProfileSave(ITMPs);
                }
                doc.Save(File);
            }
            catch (Exception)
            {
                return "0";
            }
            return "4.4";
        }
    }
}
