/*
 * Migrates an XML settings profile on disk, one version step at a time, up to the version the
 * application uses. Update parses the profile's version string as a decimal and compares it with
 * the application's version. While the profile is older, Update calls the step method for its
 * exact version and then calls itself with the version string that step returns. The step methods
 * in this file load the file, replace the Settings root's attributes with a new Version, reshape
 * elements, save, and return the new version, or "0" if anything throws. Update returns 0 for an
 * up-to-date profile, 1 for one newer than the application, and -1 for an unmatched version or a
 * failed step.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace ProfileUpdater
{
    public static partial class PWSProfile
    {
        /// <summary>
        /// Each call applies at most one step, so the recursion depth equals the number of steps.
        /// For example, a 1.0 profile headed for 1.3 goes 1.0 to 1.2 to 1.3. That is two step calls
        /// plus a final call that finds the strings equal and returns 0.
        /// </summary>
        public static int Update(string File, string Version,string CurrentVersionUsed)
        {
            // A null or non-numeric version string reads as 0 and is reported as -1.
            decimal.TryParse(Version, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal currVersion);
            // Unlike the profile version, this value is converted without TryParse, so non-numeric
            // text here throws out of Update instead of turning into -1.
            decimal appVersion = Convert.ToDecimal(CurrentVersionUsed, System.Globalization.CultureInfo.InvariantCulture);
            // A profile marked "2.2" is reported as current before any other comparison, even when
            // the application version differs. The match is on the exact string, so "2.20" falls
            // through to the numeric checks.
            if(Version=="2.2")
            {
                return 0;
            }
            int returnValue = -1;
            // Equality is tested on the raw strings, not on the decimals. If the two differ only
            // in form, such as "3.0" against "3", the decimals are equal, so neither the greater
            // nor the lesser branch matches and the method returns -1.
            if (Version == CurrentVersionUsed)
            {
                returnValue = 0;
            }
            else if(currVersion == 0)
            {
                // Reached for unparsable text and for the "0" a failed step returns, so a failure
                // anywhere in the chain surfaces as -1 on the next recursion.
                returnValue = -1;
            }
            else if(currVersion > appVersion)
            {
                // A profile written by a newer application is left untouched.
                returnValue = 1;
            }
            else if(currVersion < appVersion)
            {
                // Every branch overwrites ToVersion before it is used. If no branch matches,
                // nothing is changed and the -1 set above is returned. This happens for an older
                // version that is not listed, such as 0.9 or 1.05.
                string ToVersion = "0";
                // The branches compare decimals, so "1", "1.0" and "1.00" all take this step.
                if (currVersion == 1)
                {
                    ToVersion = UpdateFrom1_0To1_2(File);
                    returnValue = Update(File, ToVersion,CurrentVersionUsed);
                }
                else if(currVersion == Convert.ToDecimal(1.1, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // Converting the double literal 1.1 yields the decimal 1.1, so this equality
                    // matches a parsed "1.1"; the same holds for every later literal. A 1.1
                    // profile goes straight to 1.2 through its own step.
                    ToVersion = UpdateFrom1_1To1_2(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(1.2, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom1_2To1_3(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(1.3, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // There are no branches for 1.4 through 1.9, so a 1.3 profile jumps directly
                    // to 2.0.
                    ToVersion = UpdateFrom1_3To2_0(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(2.0, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom2_0To2_1(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(2.1, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // The chain moves 2.0 to 2.1 and then 2.1 to 3.0, so it never produces "2.2".
                    // The early return for "2.2" only concerns files that already carry that
                    // value.
                    ToVersion = UpdateFrom2_1To3_0(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.0, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_0To3_1(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.1, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_1To3_2(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.2, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_2To3_3(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.3, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_3To3_4(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.4, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_4To3_5(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.5, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_5To3_6(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.6, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_6To3_7(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.7, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_7To3_8(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.8, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_8To3_9(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(3.9, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom3_9To4_0(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(4.0, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // File is the path, not the file's contents, so this tests the path text. A
                    // 4.0 profile whose path contains "Recommended FFB Settings" is reported as
                    // current and stays at 4.0 without running later steps.
                    if (File.Contains("Recommended FFB Settings"))
                    {
                        return 0;
                    }
                    ToVersion = UpdateFrom4_0To4_1(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(4.1, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom4_1To4_2(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(4.2, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom4_2To4_3(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(4.3, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom4_3To4_4(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(4.4, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom4_4To4_5(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(4.5, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom4_5To4_6(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(4.6, System.Globalization.CultureInfo.InvariantCulture))
                {
                    ToVersion = UpdateFrom4_6To4_7(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
                else if (currVersion == Convert.ToDecimal(4.7, System.Globalization.CultureInfo.InvariantCulture))
                {
                    // 4.7 is the last version this method dispatches. A profile at 4.8 or above
                    // that is still older than the application falls through every branch and
                    // yields -1.
                    ToVersion = UpdateFrom4_7To4_8(File);
                    returnValue = Update(File, ToVersion, CurrentVersionUsed);
                }
            }
            // Recursive results pass through unchanged, so the outermost call returns whatever the
            // last call decided.
            return returnValue;
        }

        /// <summary>
        /// Moves a 1.0 profile to 1.2. It renames the Device attributes, renames TuningMenu's LIN
        /// to FFS, and adds two identical rev LED blocks filled with default values. All edits
        /// happen in memory and Save runs last, so an exception before it leaves the file as it was
        /// and returns "0".
        /// </summary>
        private static string UpdateFrom1_0To1_2(string File)
        {
            try
            {

                XmlDocument xmlDoc = new XmlDocument();
                // Load and Save use the same path, so the profile is overwritten in place.
                xmlDoc.Load(File);
                // Selecting "Settings" from the document matches only a root element with that
                // name. Any other root gives null, and the next line throws into the catch.
                XmlNode Settings = xmlDoc.SelectSingleNode("Settings");
                // Clearing every root attribute before adding Version also drops any other
                // attributes the root carried.
                Settings.Attributes.RemoveAll();
                XmlAttribute Attribute = null;
                Attribute = xmlDoc.CreateAttribute("Version");
                Attribute.Value = "1.2";
                Settings.Attributes.Append(Attribute);
                XmlNode Device = Settings.SelectSingleNode("Device");
                string BaseTypeID = "0";
                // The old Base value is kept as WheelType and also drives the BaseType lookup
                // below. A missing Base, Rim, Pedal or BME attribute throws on .Value and aborts
                // the step.
                string WheelTypeID = Device.Attributes["Base"].Value.ToString();
                string SWTypeID = Device.Attributes["Rim"].Value.ToString();
                string PedalTypeID = Device.Attributes["Pedal"].Value.ToString();
                string BMEUsed = Device.Attributes["BME"].Value.ToString();
                // Maps old Base codes 10 through 17 onto BaseType values. For example, Base "12"
                // becomes BaseType "5" with WheelType "12". Any other code leaves BaseType at "0".
                if (WheelTypeID == "10")
                {
                    BaseTypeID = "1";
                }
                else if (WheelTypeID == "11")
                {
                    BaseTypeID = "3";
                }
                else if (WheelTypeID == "12")
                {
                    BaseTypeID = "5";
                }
                else if (WheelTypeID == "13")
                {
                    BaseTypeID = "2";
                }
                else if (WheelTypeID == "14")
                {
                    BaseTypeID = "6";
                }
                else if (WheelTypeID == "15")
                {
                    BaseTypeID = "8";
                }
                else if (WheelTypeID == "16")
                {
                    BaseTypeID = "7";
                }
                else if (WheelTypeID == "17")
                {
                    BaseTypeID = "10";
                }
                // The values were read into locals above because this line clears them all. They
                // are then re-added under their new names in a fixed order, starting with
                // BaseType.
                Device.Attributes.RemoveAll();
                XmlAttribute BaseTypeAttribute = null;
                BaseTypeAttribute = xmlDoc.CreateAttribute("BaseType");
                BaseTypeAttribute.Value = BaseTypeID;
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("WheelType");
                BaseTypeAttribute.Value = WheelTypeID;
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("SWType");
                BaseTypeAttribute.Value = SWTypeID;
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("PedalType");
                BaseTypeAttribute.Value = PedalTypeID;
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("BME");
                BaseTypeAttribute.Value = BMEUsed;
                Device.Attributes.Append(BaseTypeAttribute);

                XmlNode TuningMenu = Settings.SelectSingleNode("TuningMenu");
                if (TuningMenu != null)
                {
                    // If TuningMenu has no LIN child, LINElement is null and the step fails with
                    // "0". FFS is appended, so it becomes TuningMenu's last child rather than
                    // taking LIN's old position.
                    XmlNode LINElement = TuningMenu.SelectSingleNode("LIN");
                    string LINValue = LINElement.InnerText.ToString();
                    TuningMenu.RemoveChild(LINElement);
                    XmlElement ffs = xmlDoc.CreateElement("FFS");
                    ffs.InnerText = LINValue;
                    TuningMenu.AppendChild(ffs);
                }

                // These are defaults for the new raw rev LED block. There are nine thresholds from
                // 6500 to 8100 in steps of 200, a flash point of 8200 (100 above the ninth),
                // limits of 1000 and 20000, and an interval of 200.
                XmlElement RpmSliderRaw1 = xmlDoc.CreateElement("RpmSliderRaw1");
                XmlElement RpmSliderRaw2 = xmlDoc.CreateElement("RpmSliderRaw2");
                XmlElement RpmSliderRaw3 = xmlDoc.CreateElement("RpmSliderRaw3");
                XmlElement RpmSliderRaw4 = xmlDoc.CreateElement("RpmSliderRaw4");
                XmlElement RpmSliderRaw5 = xmlDoc.CreateElement("RpmSliderRaw5");
                XmlElement RpmSliderRaw6 = xmlDoc.CreateElement("RpmSliderRaw6");
                XmlElement RpmSliderRaw7 = xmlDoc.CreateElement("RpmSliderRaw7");
                XmlElement RpmSliderRaw8 = xmlDoc.CreateElement("RpmSliderRaw8");
                XmlElement RpmSliderRaw9 = xmlDoc.CreateElement("RpmSliderRaw9");
                XmlElement RpmSliderRawFlash = xmlDoc.CreateElement("RpmSliderRawFlash");
                XmlElement RpmSliderRawRpmMin = xmlDoc.CreateElement("RpmSliderRawRpmMin");
                XmlElement RpmSliderRawRpmMax = xmlDoc.CreateElement("RpmSliderRawRpmMax");
                XmlElement RpmSliderRawFlashIntervall = xmlDoc.CreateElement("RpmSliderRawFlashIntervall");
                RpmSliderRaw1.InnerText = "6500";
                RpmSliderRaw2.InnerText = "6700";
                RpmSliderRaw3.InnerText = "6900";
                RpmSliderRaw4.InnerText = "7100";
                RpmSliderRaw5.InnerText = "7300";
                RpmSliderRaw6.InnerText = "7500";
                RpmSliderRaw7.InnerText = "7700";
                RpmSliderRaw8.InnerText = "7900";
                RpmSliderRaw9.InnerText = "8100";
                RpmSliderRawFlash.InnerText = "8200";
                RpmSliderRawRpmMin.InnerText = "1000";
                RpmSliderRawRpmMax.InnerText = "20000";
                RpmSliderRawFlashIntervall.InnerText = "200";

                // Rpm gets fixed text and a Disabled attribute set to "False", and it is added as
                // the block's last child.
                XmlElement Rpm = xmlDoc.CreateElement("Rpm");
                Rpm.InnerText = "18321838899";
                XmlAttribute DisabledAttribute = null;
                DisabledAttribute = xmlDoc.CreateAttribute("Disabled");
                DisabledAttribute.Value = "False";
                Rpm.Attributes.Append(DisabledAttribute);


                // The variable RevLedRawBase holds the element named RevLedRaw. The element
                // actually named RevLedRawBase is built next, in RevLedRawBase2.
                XmlElement RevLedRawBase = xmlDoc.CreateElement("RevLedRaw");
                RevLedRawBase.AppendChild(RpmSliderRaw1);
                RevLedRawBase.AppendChild(RpmSliderRaw2);
                RevLedRawBase.AppendChild(RpmSliderRaw3);
                RevLedRawBase.AppendChild(RpmSliderRaw4);
                RevLedRawBase.AppendChild(RpmSliderRaw5);
                RevLedRawBase.AppendChild(RpmSliderRaw6);
                RevLedRawBase.AppendChild(RpmSliderRaw7);
                RevLedRawBase.AppendChild(RpmSliderRaw8);
                RevLedRawBase.AppendChild(RpmSliderRaw9);
                RevLedRawBase.AppendChild(RpmSliderRawFlash);
                RevLedRawBase.AppendChild(RpmSliderRawRpmMin);
                RevLedRawBase.AppendChild(RpmSliderRawRpmMax);
                RevLedRawBase.AppendChild(RpmSliderRawFlashIntervall);
                RevLedRawBase.AppendChild(Rpm);

                XmlElement RevLedRawBase2 = xmlDoc.CreateElement("RevLedRawBase");
                // Deep clones are needed because a node can have only one parent, and appending
                // the originals would move them out of the first block. Looping over the first
                // block's ChildNodes is unaffected because the clones go to a different parent.
                foreach (XmlNode RevLedChild in RevLedRawBase.ChildNodes)
                {
                    RevLedRawBase2.AppendChild(RevLedChild.CloneNode(true));
                }

                // Both blocks are appended at the end of Settings without checking for existing
                // elements of the same name.
                Settings.AppendChild(RevLedRawBase);
                Settings.AppendChild(RevLedRawBase2);
                xmlDoc.Save(File);
            }
            catch (Exception ex)
            {
                // The exception is discarded, and the "0" makes the next Update call return -1.
                return "0";
            }
            // Reached only after Save has completed.
            return "1.2";
        }

        /// <summary>
        /// Moves a 1.1 profile to 1.2 with the same Device and LIN rewrite as the 1.0 step. Instead
        /// of adding rev LED blocks, it resets a flash interval of "99" to "0" in each of the four
        /// rev LED sections that exists.
        /// </summary>
        private static string UpdateFrom1_1To1_2(string File)
        {
            try
            {

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(File);
                XmlNode Settings = xmlDoc.SelectSingleNode("Settings");
                Settings.Attributes.RemoveAll();
                XmlAttribute Attribute = null;
                Attribute = xmlDoc.CreateAttribute("Version");
                Attribute.Value = "1.2";
                Settings.Attributes.Append(Attribute);
                XmlNode Device = Settings.SelectSingleNode("Device");
                string BaseTypeID = "0";
                string WheelTypeID = Device.Attributes["Base"].Value.ToString();
                string SWTypeID = Device.Attributes["Rim"].Value.ToString();
                string PedalTypeID = Device.Attributes["Pedal"].Value.ToString();
                string BMEUsed = Device.Attributes["BME"].Value.ToString();

                // This is the same Base-to-BaseType table as in the 1.0 step, duplicated here, so
                // a change to one table does not reach the other.
                if (WheelTypeID == "10")
                {
                    BaseTypeID = "1";
                }
                else if (WheelTypeID == "11")
                {
                    BaseTypeID = "3";
                }
                else if (WheelTypeID == "12")
                {
                    BaseTypeID = "5";
                }
                else if (WheelTypeID == "13")
                {
                    BaseTypeID = "2";
                }
                else if (WheelTypeID == "14")
                {
                    BaseTypeID = "6";
                }
                else if (WheelTypeID == "15")
                {
                    BaseTypeID = "8";
                }
                else if (WheelTypeID == "16")
                {
                    BaseTypeID = "7";
                }
                else if (WheelTypeID == "17")
                {
                    BaseTypeID = "10";
                }
                Device.Attributes.RemoveAll();
                XmlAttribute BaseTypeAttribute = null;
                BaseTypeAttribute = xmlDoc.CreateAttribute("BaseType");
                BaseTypeAttribute.Value = BaseTypeID;
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("WheelType");
                BaseTypeAttribute.Value = WheelTypeID;
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("SWType");
                BaseTypeAttribute.Value = SWTypeID;
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("PedalType");
                BaseTypeAttribute.Value = PedalTypeID;
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("BME");
                BaseTypeAttribute.Value = BMEUsed;
                Device.Attributes.Append(BaseTypeAttribute);



                // Each section is optional, but a present section must contain its interval child.
                // A missing child throws, and the whole step returns "0" with nothing saved. The
                // plain sections use RpmSliderFlashIntervall and the raw ones use
                // RpmSliderRawFlashIntervall.
                XmlNode RevLed = Settings.SelectSingleNode("RevLed");
                if (RevLed != null)
                {
                    XmlNode Interval = RevLed.SelectSingleNode("RpmSliderFlashIntervall");
                    // Only the exact text "99" is rewritten, so values such as "100" or " 99" stay
                    // as they are.
                    if (Interval.InnerText.ToString() == "99")
                    {
                        Interval.InnerText = "0";
                    }
                }
                XmlNode RevLedRaw = Settings.SelectSingleNode("RevLedRaw");
                if (RevLedRaw != null)
                {
                    XmlNode IntervalRaw = RevLedRaw.SelectSingleNode("RpmSliderRawFlashIntervall");
                    if (IntervalRaw.InnerText.ToString() == "99")
                    {
                        IntervalRaw.InnerText = "0";
                    }
                }

                XmlNode RevLedBase = Settings.SelectSingleNode("RevLedBase");
                if (RevLedBase != null)
                {
                    XmlNode Interval = RevLedBase.SelectSingleNode("RpmSliderFlashIntervall");
                    if (Interval.InnerText.ToString() == "99")
                    {
                        Interval.InnerText = "0";
                    }
                }
                XmlNode RevLedRawBase = Settings.SelectSingleNode("RevLedRawBase");
                if (RevLedRawBase != null)
                {
                    XmlNode IntervalRaw = RevLedRawBase.SelectSingleNode("RpmSliderRawFlashIntervall");
                    if (IntervalRaw.InnerText.ToString() == "99")
                    {
                        IntervalRaw.InnerText = "0";
                    }
                }
                // This is the same LIN-to-FFS rename as in the 1.0 step, with the same failure
                // when LIN is absent.
                XmlNode TuningMenu = Settings.SelectSingleNode("TuningMenu");
                if (TuningMenu != null)
                {
                    XmlNode LINElement = TuningMenu.SelectSingleNode("LIN");
                    string LINValue = LINElement.InnerText.ToString();
                    TuningMenu.RemoveChild(LINElement);
                    XmlElement ffs = xmlDoc.CreateElement("FFS");
                    ffs.InnerText = LINValue;
                    TuningMenu.AppendChild(ffs);
                }
                xmlDoc.Save(File);
            }
            catch (Exception ex)
            {
                return "0";
            }
            return "1.2";
        }

        /// <summary>
        /// Moves 1.2 to 1.3 by rebuilding the Device attributes in a fixed order and adding APM
        /// with the value "False". All five existing attributes must be present.
        /// </summary>
        private static string UpdateFrom1_2To1_3(string File)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(File);
                XmlNode Settings = xmlDoc.SelectSingleNode("Settings");
                Settings.Attributes.RemoveAll();
                XmlAttribute Attribute = null;
                Attribute = xmlDoc.CreateAttribute("Version");
                Attribute.Value = "1.3";
                Settings.Attributes.Append(Attribute);
                XmlNode Device = Settings.SelectSingleNode("Device");
                XmlAttribute BaseTypeAttribute = null;
                // Appending an attribute whose name already exists replaces the old one and puts
                // the new one at the end. Each value is read before its replacement is appended,
                // so values are kept while the order becomes BaseType, WheelType, SWType,
                // PedalType, BME. A missing attribute throws and the step returns "0".
                BaseTypeAttribute = xmlDoc.CreateAttribute("BaseType");
                BaseTypeAttribute.Value = Device.Attributes["BaseType"].Value.ToString();
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("WheelType");
                BaseTypeAttribute.Value = Device.Attributes["WheelType"].Value.ToString();
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("SWType");
                BaseTypeAttribute.Value = Device.Attributes["SWType"].Value.ToString();
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("PedalType");
                BaseTypeAttribute.Value = Device.Attributes["PedalType"].Value.ToString();
                Device.Attributes.Append(BaseTypeAttribute);
                BaseTypeAttribute = xmlDoc.CreateAttribute("BME");
                BaseTypeAttribute.Value = Device.Attributes["BME"].Value.ToString();
                Device.Attributes.Append(BaseTypeAttribute);
                // An APM attribute already on Device would be replaced and set to "False" as well.
                BaseTypeAttribute = xmlDoc.CreateAttribute("APM");
                BaseTypeAttribute.Value = "False";
                Device.Attributes.Append(BaseTypeAttribute);
                xmlDoc.Save(File);
            }
            catch (Exception ex)
            {
                return "0";
            }
            return "1.3";
        }

        /// <summary>
        /// Moves 1.3 to 2.0 by changing the Version and, when TuningMenu exists, recoding its FFS
        /// and MPS values. Without TuningMenu, only the version changes.
        /// </summary>
        private static string UpdateFrom1_3To2_0(string File)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(File);
                XmlNode Settings = xmlDoc.SelectSingleNode("Settings");
                Settings.Attributes.RemoveAll();
                XmlAttribute Attribute = null;
                Attribute = xmlDoc.CreateAttribute("Version");
                Attribute.Value = "2.0";
                Settings.Attributes.Append(Attribute);
                XmlNode TuningMenu = Settings.SelectSingleNode("TuningMenu");
                if (TuningMenu != null)
                {
                    XmlNode FFSElement = TuningMenu.SelectSingleNode("FFS");
                    // FFS is inverted: "1" becomes "0" and any other text, including empty,
                    // becomes "1". Running the step twice would flip it back, which the new
                    // version value prevents by routing the file elsewhere next time. A missing
                    // FFS element throws.
                    FFSElement.InnerText = FFSElement.InnerText.ToString()=="1"?"0":"1";
                    XmlNode MPSElement = TuningMenu.SelectSingleNode("MPS");
                    // MPS is remapped 0 to 3, 1 to 0, and 3 to 1. The else-if chain applies only
                    // one mapping, so a "0" that becomes "3" is not then turned into "1". Other
                    // values, such as "2", are kept, and a missing MPS element throws and aborts
                    // the step.
                    if(MPSElement.InnerText.ToString()=="0")
                    {
                        MPSElement.InnerText = "3";

                    }
                    else if (MPSElement.InnerText.ToString() == "1")
                    {
                        MPSElement.InnerText = "0";

                    }
                    else if (MPSElement.InnerText.ToString() == "3")
                    {
                        MPSElement.InnerText = "1";
                    }
                }
                // Saving happens only after both values are recoded, so a failure on MPS leaves
                // the FFS change unsaved too.
                xmlDoc.Save(File);
            }
            catch (Exception ex)
            {
                return "0";
            }
            return "2.0";
        }
    }
}
