/*
 * Reads and writes wheel-settings profiles, which are .pws XML files, and the per-game XML lists
 * that link profiles and custom car names to car ids. Save builds a Settings document with Device
 * and Game elements and lets FeaturePropertyUtilXML append each selected feature section. Load
 * does the reverse: it converts tuning-menu values for firmware without auto setup, gathers the
 * sections in one FeaturePropertyAggregation and hands it to the profile handler in a single call.
 * The PreLoad methods read single parts of a profile without applying it, such as the version and
 * device attributes used for listing and filtering, or per-feature binding containers used for
 * display. The car-list methods find a file from a major/minor game id pair and either rewrite it
 * from a UI collection or edit it in place, and the profile listing uses the same lookup to mark
 * profiles bound to cars.
 */
using EndorFanatecSdkDll;
using FeatureControl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;
using static ObriRio.PCUiUserControlTabSaveLoad;
using static ObriRio.PCXmlFileGameConfig;
using static ObriRio.PCXmlFileWheelSettings;
using static ObriRio.PCXmlFileWheelSettings.FileWheelSetting;

namespace ObriRio
{
    /// <summary>
    /// Holds no fields. The methods work on files found through the DIR folders or the game id
    /// pair, and several of them also read or drive UI tab settings and the device thread.
    /// </summary>
    public static class PCXmlFileWheelSettings
    {
        #region Structures
        /// <summary>
        /// Row describing one .pws file for the save/load list, filled by the two PwsFilesGet
        /// overloads. In the parameterless overload the car-binding fields keep their defaults of
        /// false and null.
        /// </summary>
        public class FileWheelSetting
        {
            public string Name { get; set; }
            /// <summary>
            /// Text produced by PCUtilDirectoriesAndFiles.GetLastWriteTime, not a parsed date
            /// value.
            /// </summary>
            public string Date { get; set; }
            /// <summary>
            /// Game ids held as strings. They are "-1" when the parameterless listing could not
            /// read a Game element.
            /// </summary>
            public string MajorId { get; set; }
            public string MinorId { get; set; }
            public string Version { get; set; }
            public bool IsRecommendedProfile { get; set; }
            public bool IsProfileBoundToCar { get; set; } = false;
            /// <summary>
            /// Runs parallel to BoundCarsName: entry i of each list comes from the same car node of
            /// the profile-cars list.
            /// </summary>
            public List<string> BoundCarsId { get; set; } = null;
            public List<string> BoundCarsName { get; set; } = null;
        }
        #endregion

        #region PWS Get and Duplicate
        /// <summary>
        /// Lists every .pws file in the application settings folder and reads each file's own Game
        /// element for the ids. Files whose Settings version cannot be read are skipped, so an
        /// unparseable file simply does not appear in the result.
        /// </summary>
        public static List<FileWheelSetting> PwsFilesGet()
        {
            string[] files = new string[] { };
            PCUtilDirectoriesAndFiles.GetFiles(DIR.APPDATASETTINGSFOLDER, @"*.pws", ref files);

            List<FileWheelSetting> file_list = new List<FileWheelSetting>();
            foreach (string file in files)
            {
                string date = "";
                PCUtilDirectoriesAndFiles.GetLastWriteTime(file, ref date);
                // These defaults stay when PrivateGetGameFromXml fails. That method assigns
                // MajorId before MinorId, so a file with a MajorId attribute but no MinorId
                // attribute ends up with a real major and a minor of "-1".
                string major = "-1";
                string minor = "-1";
                PrivateGetGameFromXml(file, ref major, ref minor);

                string name = "";
                PCUtilDirectoriesAndFiles.GetFileName(file, ref name);
                string version = "";
                // PreLoadVersion also serves as the validity check: it returns false when the file
                // cannot be parsed or has no Settings root.
                if (PreLoadVersion(file, ref version)) 
                {
                    FileWheelSetting item = new FileWheelSetting();
                    item.Name = name;
                    item.Date = date;
                    item.MajorId = major;
                    item.MinorId = minor;
                    item.Version = version;
                    item.IsRecommendedProfile = false;
                    item.IsProfileBoundToCar = false;

                    file_list.Add(item);
                }
            }
            return file_list;
        }

        /// <summary>
        /// Lists the .pws files in a given folder for one known game. The ids come from the caller
        /// rather than from each file, and each row also gets the recommended flag and the cars the
        /// profile is bound to in that game's profile-cars list.
        /// </summary>
        public static List<FileWheelSetting> PwsFilesGet(string Dir, string MajorId, string MinorId)
        {
            string[] files = new string[] { };
            PCUtilDirectoriesAndFiles.GetFiles(Dir, "*.pws", ref files);
 
            List<FileWheelSetting> file_list = new List<FileWheelSetting>();
            foreach (string file in files)
            {
                string date = "";
                PCUtilDirectoriesAndFiles.GetLastWriteTime(file, ref date);

                string filename = "";
                PCUtilDirectoriesAndFiles.GetFileName(file, ref filename);

                string version = "";
                if (PreLoadVersion(file, ref version))
                {
                    FileWheelSetting item = new FileWheelSetting();
                    item.Name = filename;
                    item.Date = date;
                    item.MajorId = MajorId;
                    item.MinorId = MinorId;
                    item.Version = version;

                    bool isRecommended = false;
                    // The return value is ignored; on any failure the flag stays false.
                    PreLoadIsRecommended(file, ref isRecommended);
                    item.IsRecommendedProfile = isRecommended;

                    bool isBoundToCar = false;
                    // Fresh lists are made for each file because PreLoadIsBoundToCar appends to
                    // the lists it is given and does not clear them.
                    List<string> boundCarsId = new List<string>();
                    List<string> boundCarsName = new List<string>();
                    // The bare file name is compared with each Profile attribute. A game pair with
                    // no mapped list makes the call return false, which leaves the item unbound
                    // with empty lists.
                    PreLoadIsBoundToCar(filename, MajorId, MinorId, ref isBoundToCar, ref boundCarsId, ref boundCarsName);
                    item.IsProfileBoundToCar = isBoundToCar;
                    item.BoundCarsId = boundCarsId;
                    item.BoundCarsName = boundCarsName;

                    file_list.Add(item);
                }
            }
            return file_list;
        }

        /// <summary>
        /// For each game in the config, copies the embedded recommended profiles whose Device
        /// BaseType equals BaseType into a per-game subfolder of the settings folder. For each one
        /// whose BaseType differs, it deletes the local copy, so after a run only the matching base
        /// type's profiles from that embedded set remain locally.
        /// </summary>
        public static void PwsRecommendedProfileDuplicateLocally(short BaseType, short WheelType)
        {
            PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();
            GameConfig.Initialize();
            for(int i = 0; i < GameConfig.Count; i++)
            {
                int id = GameConfig.MajorIdList[i];
                int sim = GameConfig.MinorIdList[i];
                var assembly = Assembly.GetExecutingAssembly();

                foreach(var res in assembly.GetManifestResourceNames())
                {
                    // Plain substring test on the manifest resource name. For example, ids 4 and 9
                    // select every resource whose name contains "recommendedProfiles._4_9".
                    if(res.Contains("recommendedProfiles._" + id.ToString() + "_" + sim.ToString()))
                    {
                        using (Stream stream = assembly.GetManifestResourceStream(res))
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            // The whole resource is read as text so PreLoadDeviceInfo can parse it
                            // with IsString true. The four outputs that are not needed all go into
                            // one dummy variable.
                            string data = reader.ReadToEnd();
                            string BT = "";
                            string WT = "";
                            string unused = "";
                            PreLoadDeviceInfo(data, ref BT, ref WT, ref unused, ref unused, ref unused, ref unused, true);
                            // BaseType alone decides between copying and deleting.
                            if (BaseType == Convert.ToInt16(BT))
                            {
                                string match = "recommendedProfiles._" + id.ToString() + "_" + sim.ToString();
                                int contindex = res.IndexOf(match);
                                // Takes the text after the match plus one separator character. For
                                // example, "X.recommendedProfiles._4_9.Grip.pws" gives "Grip.pws".
                                string filename = res.Substring(contindex + match.Length + 1);

                                // The target folder is named after the pair, for example <settings
                                // folder>\4_9.
                                string path = DIR.APPDATASETTINGSFOLDER + "\\" + id.ToString() + "_" + sim.ToString();
                                try
                                {
                                    Directory.CreateDirectory(path);
                                    // File.Create overwrites any existing copy, so running this
                                    // again refreshes the local profile from the embedded one.
                                    Stream w_stream = File.Create(path + "\\" + filename);
                                    // The reader above has already consumed the stream, so it is
                                    // rewound before the raw bytes are copied.
                                    stream.Position = 0;
                                    stream.CopyTo(w_stream);
                                    stream.Close();
                                    w_stream.Close();
                                }
                                catch (Exception ex)
                                {
                                    // The error is logged and the loop moves on to the next
                                    // resource.
                                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PwsRecommendedProfileDuplicateLocally | Failed! " + ex.Message.ToString());
                                }
                            }
                            else
                            {
                                string match = "recommendedProfiles._" + id.ToString() + "_" + sim.ToString();
                                int contindex = res.IndexOf(match);
                                string filename = res.Substring(contindex + match.Length + 1);

                                string path = DIR.APPDATASETTINGSFOLDER + "\\" + id.ToString() + "_" + sim.ToString();

                                try
                                {
                                    // Removes a local copy left over from an earlier run for
                                    // another base type; a missing file is not treated as an
                                    // error.
                                    if(File.Exists(path + "\\" + filename))
                                    {
                                        File.Delete(path + "\\" + filename);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PwsRecommendedProfileDuplicateLocally | Failed! " + ex.Message.ToString());
                                }
                            }
                        }
                    }
                }
            } 
        }

        #endregion

        #region Save PWS
        /// <summary>
        /// Writes a complete .pws file: a Settings root stamped with version "4.8", a Device
        /// element holding the hardware strings, a Game element with the ids, then one section for
        /// each enabled flag. The sections come from the profile handler's current feature copies
        /// and the device thread's tuning menu. Any exception returns false with Message set; on
        /// success Message is left unchanged.
        /// </summary>
        public static bool Save(string Dir, string FileName, string BaseType, string WheelType, string SWType, string PedalType,
                        string ButtonModuleType, string ButtonLedType, string IsAPMConnected,
                        bool TuningMenuSave,
                        bool DynamicFfbSave, bool VibrationSave, bool LedSave, bool ItmSave,
                        string MajorId, string MinorId, bool IsAutoSetupAvailable, bool IsCustomGame, ref string Message)
        {
            try
            {

                // Snapshot of the live feature data; each enabled section below reads its copy
                // from it.
                FeatureControl.FeaturePropertyAggregation fpa = PCThreadDeviceWheelMain._FanalabProfileHandler.FeaturePropertyGet();

                // Load passes this same string to ProfileUpdater as its target-version argument.
                string appVersion = "4.8";

                XElement root = new XElement("Settings", new XAttribute("Version", appVersion));
                XDocument doc = new XDocument(
                  new XDeclaration("1.0", "utf-8", "yes"),
                  null, root);

                // ButtonLedType is not stored in this element; it only reaches the button LED
                // section below.
                XElement DeviceElement = new XElement("Device", new XAttribute("BaseType", BaseType), new XAttribute("WheelType", WheelType),
                    new XAttribute("SWType", SWType), new XAttribute("PedalType", PedalType), new XAttribute("ButtonModuleType", ButtonModuleType), new XAttribute("APM", IsAPMConnected));

                XElement GameElement = new XElement("Game", new XAttribute("MajorId", MajorId), new XAttribute("MinorId", MinorId));

                root.Add(DeviceElement);
                root.Add(GameElement);

                FeaturePropertyUtilXML features = new FeaturePropertyUtilXML();
                // Every section save below writes under this root, so the sections become children
                // of Settings that follow Device and Game.
                features.SetXMLRoot(root);


                if (TuningMenuSave)
                {
                    FeatureControl.FeaturePropertyTuningMenu TMData = PCThreadDeviceWheelMain.Instance.TuningMenuDataGet();
                    // Without auto setup the values are remapped before writing, and Load applies
                    // the inverse mapping. For example, MPS NEW_SINE is written as SINE and read
                    // back as NEW_SINE.
                    if(!IsAutoSetupAvailable)
                        PrivateTryConvertOldToNewFWValues(ref TMData);

                    features.TuningMenuSave(TMData);
                    PCUiUserControlTabTuningMenu.ItemSettings.XmlBuildFromSettings();
                }

                if (DynamicFfbSave)
                {
                    features.FFBProfileSave(fpa.DynamicFFBCopyGet);
                }

                if (VibrationSave)
                {
                    features.VibrationProfileSave(fpa.VibrationCopyGet);
                }


                if (LedSave)
                {
                    features.DisplayLedProfileSave(fpa.DisplayLedCopyGet);
                    features.FlagLedsSave(fpa.FlagLedCopyGet);
                    // Wheel and base rev LED data share RevLedSave and are told apart only by the
                    // element name, which Load uses to read them back.
                    features.RevLedSave(fpa.RevLedWheelCopyGet, "RevLedProfileWheel");
                    features.RevLedSave(fpa.RevLedBaseCopyGet, "RevLedProfileBase");
                    features.ButtonLedProfileSave(fpa.ButtonLedProfileCopyGet, ButtonLedType);
                }


                // Custom games use a separate ITM writer. When ItmSave is false, neither branch
                // runs.
                if (ItmSave && !IsCustomGame)
                {
                    features.ITMProfileSave(fpa.ITMProfileCopyGet);
                }
                else if(ItmSave & IsCustomGame)
                {
                    features.ITMProfileSaveCustomGame(fpa.ITMProfileCopyGet);
                }


                // The directory and an empty file are created first; doc.Save then replaces the
                // whole content of the file.
                if (!PCUtilDirectoriesAndFiles.PathExists(Dir))
                {
                    PCUtilDirectoriesAndFiles.CreateDirectory(Dir);
                }
                if (!PCUtilDirectoriesAndFiles.FileExists(Dir + "\\" + FileName))
                {
                    PCUtilDirectoriesAndFiles.CreateFile(Dir + "\\" + FileName);
                }
                doc.Save(Dir + "\\" + FileName);
            }
            catch (Exception ex)
            {
                Message = "Save failed! (" + ex.Message.ToString() + ")";
                return false;
            }
            return true;
        }
        #endregion

        #region CarsListCustom Save
        /// <summary>
        /// Rewrites the game's custom car list entirely from CarListCustom. Each item becomes a
        /// child of the CarName root, with its id run through filterContent as the element name and
        /// its display name in a CarName attribute.
        /// </summary>
        public static bool SaveCarsListCustomAdd(System.Collections.ObjectModel.ObservableCollection<PCUiUserControlTabSaveLoad.CarListItem> CarListCustom, 
                                string MajorId, string MinorId,
                                ref string fileName)
        {
            string ConfigFilename = null;

            // Only four game pairs have a custom list; any other pair returns false before
            // anything is touched.
            ConfigFilename = GetPathtoCarsListCustom(MajorId, MinorId);

            if (ConfigFilename == null)
            {
                return false;
            }
            
            // Set before loading, so the caller receives the path even when the load or the save
            // fails.
            fileName = ConfigFilename;

            XmlDocument doc = new XmlDocument();

            try
            {
                // The existing file must exist and parse, even though its content is discarded
                // right after. A missing or broken file ends the call with false.
                doc.Load(ConfigFilename);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveCarsListCustomAdd | XDocument.Load Failed! " + ex.Message);
                return false;
            }

            // RemoveAll clears the whole document, including the declaration, so it is rebuilt
            // from scratch with a new declaration and root.
            doc.RemoveAll();
            XmlNode root = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(root);

            XmlNode datanode = doc.CreateElement("CarName");
            doc.AppendChild(datanode);

            // Selected again by name; this returns the element appended just above.
            datanode = doc.SelectSingleNode("CarName");
            //saving to xml
            foreach (var item in CarListCustom)
            {
                var Id = item.CarListItemId;
                var CarName = item.CarListItemCarName;

                string temp = filterContent(Id); //replace unaccepted characters(tags)
                var newNode = doc.CreateElement(temp);
                XmlAttribute newAttribute = null;
                 
                newAttribute = doc.CreateAttribute("CarName");
                newAttribute.Value = CarName;

                newNode.Attributes.Append(newAttribute);
                datanode.AppendChild(newNode);
            }
            
            try
            {
                doc.Save(ConfigFilename);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveCarsListCustomAdd | XDocument.Save Failed! " + ex.Message);
                return false;
            }
            
            return true;
        }

        public static string RemoveInvalidXmlChars(string content)
        {
            return new string(content.Where(ch => XmlConvert.IsXmlChar(ch)).ToArray());
        }
        
        /// <summary>
        /// Turns a car id into an element name. Each of ~ # % &amp; * { } ( ) / : &lt; &gt; ? | "
        /// and - becomes a space, then all whitespace is removed, so "my-car (2)" becomes "mycar2".
        /// </summary>
        private static string filterContent(string content)
        {
            // The hyphen is literal because it comes last in the class. The backslash before the
            // quote only escapes the quote and adds no backslash to the set.
            string pattern = @"[\~#%&*{}()/:<>?|\" + "\"" + "-]";
            string replacement = " ";
            
            Regex rgx = new Regex(pattern);
            
            string result = rgx.Replace(content, replacement);
            // Replacing with a space and then stripping whitespace means the listed characters and
            // any spaces already in the id all disappear.
            result = Regex.Replace(result, @"\s+", "");
            
            return result;
        }
        #endregion


        #region ProfileCarsList Save
        /// <summary>
        /// Rewrites the game's profile-cars list from ProfileCarList. Under a ProfileName root,
        /// each item becomes one element named by the raw car id, with Profile and CarName
        /// attributes. The Profile value is written as given, without the ".pws" that
        /// SaveProfileCarsListAdd appends.
        /// </summary>
        public static bool SaveProfileCarsListChange(System.Collections.ObjectModel.ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem> ProfileCarList, 
            string MajorId, string MinorId,
            ref string fileName)
        {
            string ConfigFilename = null;

            // A game pair without a mapped list returns false and leaves fileName untouched.
            ConfigFilename = GetPathtoProfileCarsList(MajorId, MinorId);

            if (ConfigFilename == null)
            {
                return false;
            }
            fileName = ConfigFilename;

            XmlDocument doc = new XmlDocument();

            try
            {
                // Loading only proves that the file exists and parses; its content is replaced
                // below.
                doc.Load(ConfigFilename);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsListChange | XDocument.Load Failed! " + ex.Message);
                return false;
            }


            // The whole document is cleared and rebuilt, so entries not in the collection are
            // dropped.
            doc.RemoveAll();
            XmlNode root = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(root);

            XmlNode datanode = doc.CreateElement("ProfileName");
            doc.AppendChild(datanode);

            datanode = doc.SelectSingleNode("ProfileName");
            //saving to xml
            foreach (var item in ProfileCarList)
            {
                var CarId = item.ProfileCarListItemId;
                var Profile = item.ProfileCarListItemProfileName;
                var CarName = item.ProfileCarListItemCarName;

                // The car id becomes the element name without going through filterContent, unlike
                // the custom car list.
                var newNode = doc.CreateElement(CarId);
                XmlAttribute newAttribute = null;
                newAttribute = doc.CreateAttribute("Profile");
                newAttribute.Value = Profile;

                XmlAttribute newCarNameAttribute = null;
                newCarNameAttribute = doc.CreateAttribute("CarName");
                newCarNameAttribute.Value = CarName;

                newNode.Attributes.Append(newAttribute);
                newNode.Attributes.Append(newCarNameAttribute);
                datanode.AppendChild(newNode);
            }
            
            try
            {
                doc.Save(ConfigFilename);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsListChange | XDocument.Save Failed! " + ex.Message);
                return false;
            }
            
            return true;
        }


        /// <summary>
        /// Appends one binding to the existing profile-cars list without rewriting the rest. It
        /// adds a child of ProfileName named CarId, with Profile set to the given name plus ".pws"
        /// and a CarName attribute. Existing entries are not checked, so adding the same pair twice
        /// leaves two identical nodes.
        /// </summary>
        public static bool SaveProfileCarsListAdd(string CarId, string Profile, string CarName,
                            string MajorId, string MinorId,
                            ref string fileName)
        {
            string ConfigFilename = null;

            ConfigFilename = GetPathtoProfileCarsList(MajorId, MinorId);

            if (ConfigFilename == null)
            {
                return false;
            }
            fileName = ConfigFilename;

            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(ConfigFilename);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsListAdd | XDocument.Load Failed! " + ex.Message);
                return false;
            }
          
            // Expects the file's root to be ProfileName, as written by the rewrite methods. New
            // nodes are appended after the existing ones.
            XmlNode datanode = doc.SelectSingleNode("ProfileName");

            var newNode = doc.CreateElement(CarId);

            XmlAttribute newProfileAttribute = null;
            newProfileAttribute = doc.CreateAttribute("Profile");
            // For example, "Grip" is stored as "Grip.pws". The single-item remove below accepts
            // either form.
            newProfileAttribute.Value = Profile + ".pws";

            XmlAttribute newCarNameAttribute = null;
            newCarNameAttribute = doc.CreateAttribute("CarName");
            newCarNameAttribute.Value = CarName;

            newNode.Attributes.Append(newProfileAttribute);
            newNode.Attributes.Append(newCarNameAttribute);
            datanode.AppendChild(newNode);
            
            try
            {
                doc.Save(ConfigFilename);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsListAdd | XDocument.Save Failed! " + ex.Message);
                return false;
            }
            
            return true;
        }


        /// <summary>
        /// Same rewrite as SaveProfileCarsListChange. The caller passes the list that should remain
        /// and the file is rebuilt from it, so anything not in the collection disappears from the
        /// file.
        /// </summary>
        public static bool SaveProfileCarsListRemove(System.Collections.ObjectModel.ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem> ProfileCarList,
            string MajorId, string MinorId,
            ref string fileName)
        {
            string ConfigFilename = null;

            ConfigFilename = GetPathtoProfileCarsList(MajorId, MinorId);

            if (ConfigFilename == null)
            {
                return false;
            }
            fileName = ConfigFilename;

            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(ConfigFilename);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsListRemove | XDocument.Load Failed! " + ex.Message);
                return false;
            }
            
            doc.RemoveAll();
            XmlNode root = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(root);

            XmlNode datanode = doc.CreateElement("ProfileName");
            doc.AppendChild(datanode);

            datanode = doc.SelectSingleNode("ProfileName");
            //saving to xml
            foreach (var item in ProfileCarList)
            {
                var CarId = item.ProfileCarListItemId;
                var Profile = item.ProfileCarListItemProfileName;
                var CarName = item.ProfileCarListItemCarName;

                var newNode = doc.CreateElement(CarId);
                XmlAttribute newProfileAttribute = null;
                newProfileAttribute = doc.CreateAttribute("Profile");
                newProfileAttribute.Value = Profile;

                XmlAttribute newCarNameAttribute = null;
                newCarNameAttribute = doc.CreateAttribute("CarName");
                newCarNameAttribute.Value = CarName;

                newNode.Attributes.Append(newProfileAttribute);
                newNode.Attributes.Append(newCarNameAttribute);
                datanode.AppendChild(newNode);
            }
            
            try
            {
                doc.Save(ConfigFilename);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsListRemove | XDocument.Save Failed! " + ex.Message);
                return false;
            }
            
            return true;
        }


        /// <summary>
        /// Removes, in place, every entry under the root whose element name equals CarId and whose
        /// Profile attribute equals Profile, with or without ".pws". CarName plays no part in the
        /// match. Returns true after saving, even when nothing matched.
        /// </summary>
        public static bool SaveProfileCarsListRemove(string CarId, string Profile, string CarName,
                    string MajorId, string MinorId)
        {
            string ConfigFilename = null;

            ConfigFilename = GetPathtoProfileCarsList(MajorId, MinorId);

            if (ConfigFilename == null)
            {
                return false;
            }

            XmlDocument doc = new XmlDocument();
            
            try
            {
                // This XmlDocument load only serves as a guarded parse check; a failure returns
                // false before the file is edited.
                doc.Load(ConfigFilename);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsList | XDocument.Load Failed! " + ex.Message);
                return false;
            }
            
            // The file is read again as an XDocument for the LINQ removal. This second load and
            // the save below are outside the try, so their exceptions reach the caller.
            XDocument xDoc = XDocument.Load(ConfigFilename);

            // Matches are gathered with ToList before removal so that removing nodes does not
            // change the Elements sequence being walked. Nodes without a Profile attribute are
            // never removed.
            xDoc.Root.Elements()
             .Select(node => new { node, attr = node.Attribute("Profile") })
             .Where(a => a.node.Name.LocalName == CarId && a.attr != null && (a.attr.Value == Profile || a.attr.Value == Profile + ".pws"))
             .Select(a => a.node)
             .ToList()
             .ForEach(x => x.Remove());

            xDoc.Save(ConfigFilename);

            return true;
        }

        #endregion

        #region Load PWS

        /// <summary>
        /// Applies a .pws file. It reads the version and returns false only when that fails, passes
        /// the file to ProfileUpdater, then loads each section whose flag is set into one
        /// FeaturePropertyAggregation that is handed to the profile handler at the end. Each
        /// section has its own try, so a broken section is logged and skipped while the others
        /// still load, and the method still returns true.
        /// </summary>
        public static bool Load(string FileName, bool IsLoadTuningMenu,
            bool IsLoadDynamicFfb, bool IsLoadVibration, bool IsLoadLed, bool IsLoadItm, 
            bool IsAutoSetupAvailable, short ButtonLedType)
        {

            // Every part starts as null. Most sections fill their slot only with non-null data, so
            // unselected or failed sections stay null in what FeaturePropertySet receives.
            var featureProperty = new FeatureControl.FeaturePropertyAggregation(null, null, null, null, null, null, null);

            string version = "";
            if (!PreLoadVersion(FileName, ref version))
                return false;

            // Runs with the file's stored version and "4.8", the version Save writes, before the
            // document is read here.
            ProfileUpdater.PWSProfile.Update(FileName, version, "4.8");

            XDocument doc = null;
            try
            {
                // If loading fails, doc stays null. Each enabled section then fails inside its own
                // try and is logged, and the aggregation is still applied.
                doc = XDocument.Load(FileName);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | XDocument.Load Failed! " + ex.Message);
            }
            
            if (IsLoadTuningMenu)
            {
                try
                {
                    FeaturePropertyUtilXML tuning = new FeaturePropertyUtilXML();
                    tuning.SetXMLRoot(doc.Root);
                    FeatureControl.FeaturePropertyTuningMenu TMData = tuning.TuningMenuLoad();

                    // Inverse of the mapping Save applies; for example, a stored MPS value of OFF
                    // becomes SINE here.
                    if(!IsAutoSetupAvailable)
                        PrivateTryConvertNewToOldFWValues(ref TMData);

                    // Tuning data goes straight to the device thread as well as into the
                    // aggregation.
                    PCThreadDeviceWheelMain.Instance.TuningMenuDataSet(TMData);
                    featureProperty.TuningMenuCopySet = TMData;

                    // toggle standard mode on/off
                    bool isstandardMode = TMData.IsInStandardMode;
                    // The current state is read from the tuning tab's settings, not from the
                    // device.
                    bool isInStandardMode = PCUiUserControlTabTuningMenu.ItemSettings["InStandardMode"].BoolValue;

                    // The command runs only when the two differ, so a profile whose standard-mode
                    // flag already matches the UI leaves the mode alone.
                    if (isstandardMode != isInStandardMode)
                    {
                        PCUiUserControlTabTuningMenu.ItemSettings["InStandardMode"].Command.Execute(isstandardMode);
                    }
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | Tuning Menu Load Failed! " + ex.Message);
                }
            }

            if (IsLoadDynamicFfb)
            {
                try
                {
                    FeaturePropertyUtilXML dynamicFfb = new FeaturePropertyUtilXML();
                    dynamicFfb.SetXMLRoot(doc.Root);
                    FeaturePropertyDynamicFFB dynamicFfbData = dynamicFfb.FFBProfileLoad();

                    if (dynamicFfbData != null)
                        featureProperty.DynamicFFBCopySet = dynamicFfbData;
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | Dynamic FFB Load Failed! " + ex.Message);
                }
            }

            if (IsLoadVibration)
            {
                try
                {
                    FeaturePropertyUtilXML pProp = new FeaturePropertyUtilXML();
                    pProp.SetXMLRoot(doc.Root);

                    FeatureControl.VibrationProfile pData = pProp.VibrationProfileLoad();

                    if (pData != null)
                        featureProperty.VibrationCopySet = pData;
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | ITM Load Failed! " + ex.Message);
                }
            }

            if (IsLoadLed)
            {
                try
                {
                    // Display LED settings are pushed into the UI container directly from the
                    // document, in addition to the DisplayLed copy set in the aggregation below.
                    PCUiUserControlTabLed.ItemSettingsDisplayLed.XmlTransformToSettings(doc, "ThreeDigitLed");


                    // Button Leds
                    FeaturePropertyUtilXML lblP = new FeaturePropertyUtilXML();
                    lblP.SetXMLRoot(doc.Root);
                    FPButtonLedProfile lblPD = lblP.ButtonLedProfileLoad();
                    
                    if (lblPD != null)
                    {
                        // LastUsed is overwritten only for the three matching button LED types;
                        // for any other type the value read from the file stays.
                        if(BUTTONLED_TYPE.PBMW == Convert.ToInt32(ButtonLedType))
                            lblPD.LastUsed = "BMW";
                        else if(BUTTONLED_TYPE.PBMR == Convert.ToInt32(ButtonLedType))
                            lblPD.LastUsed = "BMR";
                        else if(BUTTONLED_TYPE.GTSWX == Convert.ToInt32(ButtonLedType))
                            lblPD.LastUsed = "GTSWX";

                        featureProperty.ButtonLedProfileCopySet = lblPD;
                    }


                    // Display Led
                    FeaturePropertyUtilXML ldP = new FeaturePropertyUtilXML();
                    ldP.SetXMLRoot(doc.Root);
                    FeatureControl.DisplayLedProfile ldPD = ldP.DisplayLedProfileLoad();

                    if (ldPD != null)
                        featureProperty.DisplayLedCopySet = ldPD;


                    // RevLed12
                    FeaturePropertyUtilXML rlP = new FeaturePropertyUtilXML();
                    rlP.SetXMLRoot(doc.Root);
                    // Wheel and base rev LED profiles are read from separately named elements, the
                    // same names Save writes.
                    FeatureControl.RevLedProfile rlPD = rlP.RevLedProfileLoad("RevLedProfileWheel");

                    if (rlPD != null)
                        featureProperty.RevLedWheelCopySet = rlPD;


                    // RevLed8
                    FeaturePropertyUtilXML rlP8 = new FeaturePropertyUtilXML();
                    rlP8.SetXMLRoot(doc.Root);
                    FeatureControl.RevLedProfile rlPD8 = rlP8.RevLedProfileLoad("RevLedProfileBase");

                    if (rlPD8 != null)
                        featureProperty.RevLedBaseCopySet = rlPD8;


                    // Flags
                    FeaturePropertyUtilXML flP = new FeaturePropertyUtilXML();
                    flP.SetXMLRoot(doc.Root);
                    var flPD = flP.FlagLedsLoad();

                    // Unlike the other parts, the flag LED result is assigned even when it is
                    // null.
                    featureProperty.FlagLedCopySet = flPD;
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | LED Load Failed! " + ex.Message);
                }
            }


            if (IsLoadItm)
            {
                try
                {
                    // Base
                    FeaturePropertyUtilXML itmP = new FeaturePropertyUtilXML();
                    itmP.SetXMLRoot(doc.Root);
                    // The ITM section is also transformed into the UI's BaseSettings from the
                    // document, alongside the ITM copy in the aggregation.
                    PCUiUserControlTabITM.BaseSettings.XmlTransformToSettings(doc, "ITM");
                    FeatureControl.ITMProfile itmPD = itmP.ITMProfileLoad();

                    if (itmPD != null)
                        featureProperty.ITMProfileCopySet = itmPD;
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | ITM Load Failed! " + ex.Message);
                }
            }

            
            // Single hand-off of everything loaded above; it happens even when every section
            // failed.
            PCThreadDeviceWheelMain._FanalabProfileHandler.FeaturePropertySet(featureProperty);
    
            // Backlight
            if (featureProperty.HasButtonLed)
            {
                if(PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_BUTTONS_ENABLED"].Command != null)
                {
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_BUTTONS_ENABLED"].Command.Execute(null);
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].ColorChanged.Execute(null);
                }
            }

            // True means the version was readable, not that every section loaded.
            return true;
        }


        /// <summary>
        /// The TM values from firmware are internally different. They have to be checked and converted.
        /// </summary>
        /// <param name="TMData"></param>
        private static void PrivateTryConvertNewToOldFWValues(ref FeatureControl.FeaturePropertyTuningMenu TMData)
        {
            // MPS
            if (TMData.MPS == (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.OFF)
                TMData.MPS = (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.SINE;
            else if (TMData.MPS == (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.SINE)
                TMData.MPS = (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.NEW_SINE;
            else if (TMData.MPS == (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.NEW_SINE)
                TMData.MPS = (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.OFF;

            // FFS
            if (TMData.FFS == (int)FeaturePropertyTuningMenu.E_FFB_STRENGTH.STANDARD)
                TMData.FFS = (int)FeaturePropertyTuningMenu.E_FFB_STRENGTH.HIGH;
            else
                TMData.FFS = (int)FeaturePropertyTuningMenu.E_FFB_STRENGTH.STANDARD;
        }

        /// <summary>
        /// Remaps tuning values before Save for firmware without auto setup. The MPS mapping (OFF
        /// to NEW_SINE, SINE to OFF, NEW_SINE to SINE) is undone by
        /// PrivateTryConvertNewToOldFWValues on load, and MPS values outside those three are left
        /// alone. FFS maps STANDARD to HIGH and anything else to STANDARD, so STANDARD and HIGH
        /// survive a save and load, while any third value comes back as HIGH.
        /// </summary>
        private static void PrivateTryConvertOldToNewFWValues(ref FeatureControl.FeaturePropertyTuningMenu TMData)
        {
            // MPS
            if (TMData.MPS == (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.OFF)
                TMData.MPS = (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.NEW_SINE;
            else if (TMData.MPS == (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.SINE)
                TMData.MPS = (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.OFF;
            else if (TMData.MPS == (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.NEW_SINE)
                TMData.MPS = (int)FeaturePropertyTuningMenu.E_MARKER_PHASE.SINE;

            // FFS
            if (TMData.FFS == (int)FeaturePropertyTuningMenu.E_FFB_STRENGTH.STANDARD)
                TMData.FFS = (int)FeaturePropertyTuningMenu.E_FFB_STRENGTH.HIGH;
            else
                TMData.FFS = (int)FeaturePropertyTuningMenu.E_FFB_STRENGTH.STANDARD;
        }
        #endregion

        #region Pre Load PWS
        public static bool PreLoadIsRecommended(string Path, ref bool IsRecommended)
        {
            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(Path);

                IsRecommended = false;
                System.Xml.XmlNode SettingsNode = doc.SelectSingleNode("Settings");

                if (SettingsNode.Attributes["IsRecommended"] != null)
                {
                    // Convert.ToBoolean accepts "True" or "False" in any letter case, so "true"
                    // gives true.
                    IsRecommended = Convert.ToBoolean(SettingsNode.Attributes["IsRecommended"].Value.ToString());
                }
            }
            catch(Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadIsRecommended | Failed! " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects every car in the game's profile-cars list whose Profile attribute equals name
        /// exactly, appending the element names as ids and the CarName values to the caller's
        /// lists. Returns false when the pair has no mapped list, the file fails to load, any child
        /// lacks a Profile attribute, or a matching child lacks CarName. Matches found before such
        /// a child stay in the lists.
        /// </summary>
        public static bool PreLoadIsBoundToCar(string name, string major, string minor, ref bool isBoundToCar, ref List<string> boundCarsId, ref List<string> boundCarsName)
        {
            XmlDocument doc = new XmlDocument();

            string ConfigFilename = null;

            ConfigFilename = GetPathtoProfileCarsList(major, minor);

            if (ConfigFilename == null)
            {
                return false;
            }

            try
            {
                doc.Load(ConfigFilename);

                System.Xml.XmlNode node = doc.SelectSingleNode("ProfileName");
                System.Xml.XmlNodeList nodelist = node.ChildNodes;

                // Reset only after the file has loaded, so an early false leaves the flag with the
                // caller's value.
                isBoundToCar = false;

                foreach(System.Xml.XmlNode n in nodelist)
                {
                    // Case-sensitive exact comparison: "Grip" does not match "Grip.pws", so the
                    // stored form must equal the name passed in.
                    if(n.Attributes["Profile"].Value.ToString() == name)
                    {
                        isBoundToCar = true;
                        boundCarsId.Add(n.Name.ToString());
                        boundCarsName.Add(n.Attributes["CarName"].Value.ToString());
                    }
                }
            }
            catch(Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadIsRecommended | Failed! " + ex.Message);
                return false;
            }
            return true;
        }

        public static string[] PreLoadBoundCars(string name, string major, string minor, ref List<string> BoundCars)
        {
            XmlDocument doc = new XmlDocument();

            string ConfigFilename = null;

            ConfigFilename = GetPathtoProfileCarsList(major, minor);
            return null;
        }

        /// <summary>
        /// Maps a major/minor id pair to a fixed profile-cars list file in DIR.APPDATAXMLFOLDER and
        /// returns null for any unmapped pair; callers treat null as "no list for this game". Both
        /// strings go through Convert.ToInt16, so non-numeric or out-of-range text throws, a null
        /// string counts as 0, and "-1" is simply unmapped.
        /// </summary>
        public static string GetPathtoProfileCarsList(string major, string minor)
        {
            int id = Convert.ToInt16(major);    
            int sim = Convert.ToInt16(minor);
            string ConfigFilename = null;

            // Each branch needs both ids to match; for example, "0" with "2" matches no branch and
            // yields null.
            if ((id == 0) && (sim == 0))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_AC.xml";
            }
            else if ((id == 0) && (sim == 1))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_ACC.xml";
            }
            else if ((id == 1) && (sim == 1))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_AMS2.xml";
            }
            else if ((id == 4) && (sim == 7))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_2021.xml";
            }
            else if ((id == 4) && (sim == 8))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_22.xml";
            }
            else if ((id == 4) && (sim == 9))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_23.xml";
            }
            else if ((id == 4) && (sim == 10))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_24.xml";
            }
            else if ((id == 4) && (sim == 11))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_25.xml";
            }
            else if ((id == 5) && (sim == 0))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_iRacing.xml";
            }
            else if ((id == 8) && (sim == 1))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_pCars2.xml";
            }
            else if ((id == 10) && (sim == 0))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_R3E.xml";
            }
            else if ((id == 11) && (sim == 1))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_rF2.xml";
            }
            else if ((id == 11) && (sim == 2))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_LMU.xml";
            }
            else if ((id == 16) && (sim == 0))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_WRC_23.xml";
            }
            else if ((id == 17) && (sim == 0))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_FM.xml";
            }
            else
            {
                ConfigFilename = null;
            }

            return ConfigFilename;
        }

        /// <summary>
        /// Same lookup for the custom car lists, which exist for only four pairs. Every other pair
        /// yields null, including pairs that do have a profile-cars list.
        /// </summary>
        public static string GetPathtoCarsListCustom(string major, string minor)
        {
            int id = Convert.ToInt16(major);
            int sim = Convert.ToInt16(minor);
            string ConfigFilename = null;

            if ((id == 0) && (sim == 0))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\CarsList_AC_Custom.xml";
            }
            else if ((id == 1) && (sim == 1))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\CarsList_AMS2_Custom.xml";
            }
            else if ((id == 8) && (sim == 1))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\CarsList_pCars2_Custom.xml";
            }
            else if ((id == 11) && (sim == 1))
            {
                ConfigFilename = DIR.APPDATAXMLFOLDER + "\\CarsList_rF2_Custom.xml";
            }
            else
            {
                ConfigFilename = null;
            }

            return ConfigFilename;
        }

        /// <summary>
        /// Reads the six attributes of Settings/Device into the ref strings. With IsString true,
        /// Path is XML text rather than a file path, as used for embedded resources. Any missing
        /// node or attribute returns false, and outputs assigned before the failure keep their new
        /// values.
        /// </summary>
        public static bool PreLoadDeviceInfo(string Path, ref string BaseType, ref string WheelType,
                ref string SWType, ref string PedalType, ref string sButtonModuleType, ref string APM,
                bool IsString = false)
        {
            bool Return = true;

            XmlDocument doc = new XmlDocument();

            try
            {
                if(IsString)
                {
                    // LoadXml parses the string itself, whereas Load treats the same parameter as
                    // a file path or URI.
                    doc.LoadXml(Path);
                }
                else
                {
                    doc.Load(Path);
                }

                System.Xml.XmlNode SettingsNode = doc.SelectSingleNode("Settings");
                System.Xml.XmlNode DeviceNode = SettingsNode.SelectSingleNode("Device");

                BaseType = DeviceNode.Attributes["BaseType"].Value.ToString();
                WheelType = DeviceNode.Attributes["WheelType"].Value.ToString();
                SWType = DeviceNode.Attributes["SWType"].Value.ToString();
                PedalType = DeviceNode.Attributes["PedalType"].Value.ToString();
                sButtonModuleType = DeviceNode.Attributes["ButtonModuleType"].Value.ToString();
                APM = DeviceNode.Attributes["APM"].Value.ToString();
                if (APM == "0")
                    APM = "True";
            }
            catch (Exception)
            {
                return false;
            }
            return Return;
        }

        public static bool PreLoadVersion(string Path, ref string Version)
        {
            bool Return = true;

            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(Path);

                System.Xml.XmlNode SettingsNode = doc.SelectSingleNode("Settings");
                if (SettingsNode.Attributes["Version"] != null)
                    Version = SettingsNode.Attributes["Version"].Value.ToString();
                else
                    Version = "0.0";
            }
            catch (Exception)
            {
                return false;
            }
            return Return;
        }

        /// <summary>
        /// Builds a display container for the tuning menu stored in a file without applying it. It
        /// starts from a clone of the tab's ItemSettings and fills it through the view-model
        /// converter; null means the file or its tuning section could not be read.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadTuningMenu(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.FeaturePropertyTuningMenu TMData = md.TuningMenuLoad();
            if (TMData == null)
                return null;

            PCControlBindingValueContainer TMValues = (PCControlBindingValueContainer)PCUiUserControlTabTuningMenu.ItemSettings.Clone();
            PCViewModelTuningMenuModelConverter.TuningMenuViewModelGet(TMData, ref TMValues, 15, false, false);

            return TMValues;
        }
        /// <summary>
        /// Same preview pattern for vibration. The container constructed first is replaced by a
        /// clone of the tab's ItemSettings before anything is loaded.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadVibration(string FileName)
        {
            PCControlBindingValueContainer Values = new PCControlBindingValueContainer("Vibration");
            Values = (PCControlBindingValueContainer)PCUiUserControlTabVibration.ItemSettings.Clone();

            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.VibrationProfile Data = md.VibrationProfileLoad();
            if (Data == null)
                return null;

            PCViewModelVibrationConverter.VibrationViewModelGet(Data, ref Values);
            return Values;
        }
        /// <summary>
        /// The LED display preview fills a new "ThreeDigitLed" container rather than a clone of the
        /// UI settings.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadLedDisplay(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.DisplayLedProfile LEDDisplayData = md.DisplayLedProfileLoad();
            if (LEDDisplayData == null)
                return null;

            PCControlBindingValueContainer LEDDisplayValues = new PCControlBindingValueContainer("ThreeDigitLed");

            PCViewModelDisplayLEDModelConverter.GetControBindingContainer2(LEDDisplayValues, LEDDisplayData, 0, "ThreeDigitLed");
            return LEDDisplayValues;
        }
        /// <summary>
        /// Previews the wheel rev LED section, choosing the per-gear or the standard converter from
        /// the profile's IsPerGearMode flag.
        /// </summary>
        public static PCLedControlBindingValueContainer PreLoadRevLed(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.RevLedProfile RevData = md.RevLedProfileLoad("RevLedProfileWheel");
            if (RevData == null)
                return null;

            if (RevData.IsPerGearMode)
            {
                return PCViewModelRevLEDModelConverter.RevLedPerGearViewModelGet(RevData, "RevLed");
            }
            else
            {
                return PCViewModelRevLEDModelConverter.RevLedViewModelGet(RevData, "RevLed");
            }
        }
        /// <summary>
        /// Raw variant of the wheel rev LED preview; both converters here are given the "RevLedRaw"
        /// name.
        /// </summary>
        public static PCLedControlBindingValueContainer PreLoadRevLedRaw(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.RevLedProfile RevData = md.RevLedProfileLoad("RevLedProfileWheel");
            if (RevData == null)
                return null;

            if (RevData.IsPerGearMode)
            {
                return PCViewModelRevLEDModelConverter.RevLedRawPerGearViewModelGet(RevData, "RevLedRaw");
            }
            else
            {
                return PCViewModelRevLEDModelConverter.RevLedRawViewModelGet(RevData, "RevLedRaw");
            }
        }
        /// <summary>
        /// Base rev LED preview: reads the RevLedProfileBase element and chooses the converter by
        /// IsPerGearMode.
        /// </summary>
        public static PCLedControlBindingValueContainer PreLoadRevLedBase(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.RevLedProfile RevData = md.RevLedProfileLoad("RevLedProfileBase");

            if (RevData == null)
                return null;

            if (RevData.IsPerGearMode)
            {
                return PCViewModelRevLEDModelConverter.RevLedPerGearViewModelGet(RevData, "RevLedRaw");
            }
            else
            {
                return PCViewModelRevLEDModelConverter.RevLedViewModelGet(RevData, "RevLedBase");
            }
        }
        /// <summary>
        /// Raw base rev LED preview, with the same per-gear choice.
        /// </summary>
        public static PCLedControlBindingValueContainer PreLoadRevLedRawBase(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.RevLedProfile RevData = md.RevLedProfileLoad("RevLedProfileBase");

            if (RevData == null)
                return null;

            if (RevData.IsPerGearMode)
            {
                return PCViewModelRevLEDModelConverter.RevLedRawPerGearViewModelGet(RevData, "RevLedRaw");
            }
            else
            {
                return PCViewModelRevLEDModelConverter.RevLedRawViewModelGet(RevData, "RevLedRawBase");
            }
        }
        /// <summary>
        /// Flag LED preview into a new "LedFlags" container.
        /// </summary>
        public static PCLedControlBindingValueContainer PreLoadLedFlags(string FileName)
        {
            PCLedControlBindingValueContainer Values = new PCLedControlBindingValueContainer("LedFlags");

            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.FlagLedsProfile FlagsData = md.FlagLedsLoad();
            if (FlagsData == null)
                return null;

            BehaviorPropertyFlagLedLEDMVMConverter.GetControlBindingContainer(Values, FlagsData, "LedFlags");

            return Values;
        }
        /// <summary>
        /// Dynamic FFB preview, starting from a clone of the FFB tab's ItemSettings.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadDynamicFfb(string FileName)
        {
            PCControlBindingValueContainer Values = new PCControlBindingValueContainer("FFBProfile");
            Values = (PCControlBindingValueContainer)PCUiUserControlTabDynamicFfbMenu.ItemSettings.Clone();
            
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeaturePropertyDynamicFFB Data = md.FFBProfileLoad();
            if (Data == null)
                return null;

            PCViewModelFFBConverter.FFBViewModelGet(Data, ref Values);
            return Values;
        }
        /// <summary>
        /// The ITM previews share one pattern: the converter fills five containers from the ITM
        /// section in one call, and each method returns one of them. This one returns the base
        /// container.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadWheelBaseITM(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.ITMProfile ItmData = md.ITMProfileLoad();

            if (ItmData == null)
                return null;

            PCControlBindingValueContainer ItmBaseValues = new PCControlBindingValueContainer("ITM");
            PCControlBindingValueContainer ItmBmeValues = new PCControlBindingValueContainer("ITM_BME");
            PCControlBindingValueContainer ItmSwValues = new PCControlBindingValueContainer("ITM_SW");
            PCControlBindingValueContainer ItmBatValues = new PCControlBindingValueContainer("ITM_BENTLEY");
            PCControlBindingValueContainer ItmGtsWxValues = new PCControlBindingValueContainer("ITM_GTSWX");

            PCViewModelITMModelConverter.GetControlBindingContainer(ItmBaseValues, ItmBmeValues, ItmSwValues, ItmBatValues, ItmGtsWxValues, ItmData);
            return ItmBaseValues;
        }
        /// <summary>
        /// Returns the "ITM_BME" container from the same conversion.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadWheelRimITM(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.ITMProfile ItmData = md.ITMProfileLoad();

            if (ItmData == null)
                return null;

            PCControlBindingValueContainer ItmBaseValues = new PCControlBindingValueContainer("ITM");
            PCControlBindingValueContainer ItmBmeValues = new PCControlBindingValueContainer("ITM_BME");
            PCControlBindingValueContainer ItmSwValues = new PCControlBindingValueContainer("ITM_SW");
            PCControlBindingValueContainer ItmBatValues = new PCControlBindingValueContainer("ITM_BENTLEY");
            PCControlBindingValueContainer ItmGtsWxValues = new PCControlBindingValueContainer("ITM_GTSWX");

            PCViewModelITMModelConverter.GetControlBindingContainer(ItmBaseValues, ItmBmeValues, ItmSwValues, ItmBatValues, ItmGtsWxValues, ItmData);
            return ItmBmeValues;
        }
        /// <summary>
        /// Returns the fourth container of the same conversion.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadBentleyITM(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.ITMProfile ItmData = md.ITMProfileLoad();

            if (ItmData == null)
                return null;

            PCControlBindingValueContainer ItmBaseValues = new PCControlBindingValueContainer("ITM");
            PCControlBindingValueContainer ItmBmeValues = new PCControlBindingValueContainer("ITM_BME");
            PCControlBindingValueContainer ItmSwValues = new PCControlBindingValueContainer("ITM_SW");
            PCControlBindingValueContainer ItmBatValues = new PCControlBindingValueContainer("ITM_BENTLEY");
            PCControlBindingValueContainer ItmGtsWxValues = new PCControlBindingValueContainer("ITM_GTSWX");

            PCViewModelITMModelConverter.GetControlBindingContainer(ItmBaseValues, ItmBmeValues, ItmSwValues, ItmBatValues, ItmGtsWxValues, ItmData);
            return ItmBatValues;
        }
        /// <summary>
        /// Returns the "ITM_GTSWX" container from the same conversion.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadGtswxITM(string FileName)
        {
            var md = new FeaturePropertyUtilXML();
            if (!md.LoadXMLFile(FileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Load XML File in PreLoadFlags!");
                return null;
            }

            FeatureControl.ITMProfile ItmData = md.ITMProfileLoad();

            if (ItmData == null)
                return null;

            PCControlBindingValueContainer ItmBaseValues = new PCControlBindingValueContainer("ITM");
            PCControlBindingValueContainer ItmBmeValues = new PCControlBindingValueContainer("ITM_BME");
            PCControlBindingValueContainer ItmSwValues = new PCControlBindingValueContainer("ITM_SW");
            PCControlBindingValueContainer ItmBatValues = new PCControlBindingValueContainer("ITM_BENTLEY");
            PCControlBindingValueContainer ItmGtsWxValues = new PCControlBindingValueContainer("ITM_GTSWX");

            PCViewModelITMModelConverter.GetControlBindingContainer(ItmBaseValues, ItmBmeValues, ItmSwValues, ItmBatValues, ItmGtsWxValues, ItmData);
            return ItmGtsWxValues;
        }
        /// <summary>
        /// The backlight preview works on the XML directly rather than through
        /// FeaturePropertyUtilXML. A clone of the tab's backlight settings is transformed from the
        /// document's "LedBacklightButtons" part.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadBacklightButtons(string FileName)
        {
            PCLedControlBindingValueContainer Values = new PCLedControlBindingValueContainer("LedBacklightButtons");

            Values = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsBacklightButtons.Clone();

            // Xml Load

            try
            {
                XDocument doc = XDocument.Load(FileName);
                // A false result from the transform is reported as null, the same as an exception.
                if (!Values.XmlTransformToSettings(doc, "LedBacklightButtons"))
                    return null;


            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadWheelRimITM | Failed! " + ex.Message);
                return null;
            }

            return Values;
        }

        #endregion

        #region Other private methods
        /// <summary>
        /// Reads the MajorId and MinorId attributes of /Settings/Game into the refs. On any failure
        /// it logs and returns, leaving the refs as they were, or with only MajorId updated when
        /// just the MinorId attribute is missing.
        /// </summary>
        private static void PrivateGetGameFromXml(string XmlFile, ref string MajorId, ref string MinorId)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode settingsNode = null;
            try
            {
                doc.Load(XmlFile);
                settingsNode = doc.DocumentElement.SelectSingleNode("/Settings/Game");
                MajorId = settingsNode.Attributes["MajorId"].Value;
                MinorId = settingsNode.Attributes["MinorId"].Value;
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileGameConfig::PrivateGetGameFromXml | " +
                    "SettingsXmlDoc.Load() " + XmlFile + "(" + ex.Message.ToString() + ")");
            }
        }
        #endregion
    }
}
