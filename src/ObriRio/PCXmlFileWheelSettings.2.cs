/*
 * Reads, writes and inspects wheel-settings profiles. A profile is an XML file with a Settings
 * root that holds Device, Game and per-feature sections. The code also keeps per-game XML lists
 * that bind car ids to profile names. Save serialises the static setting containers of the UI tabs
 * into a profile, and Load transforms a profile's sections back into those same containers and
 * runs their commands, so the two share that live state. The PreLoad methods read one piece of a
 * file without going through Load. PwsFilesGet lists *.pws files through those PreLoad helpers,
 * and the car-list methods find their file through the GetPathto methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Text.RegularExpressions;
using System.Reflection;

namespace ObriRio
{
    /// <summary>
    /// Has no fields of its own. Every piece of state it touches lives either in the tab controls'
    /// static ItemSettings containers or in files under the DIR folders, so calls from different
    /// places all act on the same live settings.
    /// </summary>
    public static class PCXmlFileWheelSettings
    {
        /// <summary>
        /// Check the wheel setting files
        /// </summary>
        static public List<FileWheelSetting> PwsFilesGet()
        {
            // Starts empty so that, if GetFiles fills nothing through the ref, the loop runs zero
            // times and an empty list is returned.
            string[] Files = new string[] { };
            // This overload always scans the application settings folder; the overload below takes
            // the folder from the caller.
            PCUtilDirectoriesAndFiles.GetFiles(DIR.APPDATASETTINGSFOLDER, "*.pws", ref Files);

            List<FileWheelSetting> vFileWheelSettings = new List<FileWheelSetting>();

            foreach (string File in Files)
            {
                string LastWriteTime = "";
                PCUtilDirectoriesAndFiles.GetLastWriteTime(File, ref LastWriteTime);

                // These "-1" defaults remain when PrivateGetGameFromXml cannot read the Game node,
                // because that method only logs the error and leaves the refs as they were.
                string MajorId = "-1";
                string MinorId = "-1";

                PrivateGetGameFromXml(File, ref MajorId, ref MinorId);

                string filename = "";
                PCUtilDirectoriesAndFiles.GetFileName(File, ref filename);

                string Version = "";
                // PreLoadVersion doubles as a validity check. A file that doesn't parse, or whose
                // root isn't Settings, returns false and is left out of the list. A Settings root
                // with no Version attribute still passes and is reported as "0.0".
                if (PreLoadVersion(File, ref Version))
                {
                    FileWheelSetting NewFile = new FileWheelSetting();
                    NewFile.Name = filename;
                    NewFile.Date = LastWriteTime;
                    NewFile.MajorId = MajorId;
                    NewFile.MinorId = MinorId;
                    NewFile.Version = Version;
                    // This overload never looks up recommendation or car binding, so both flags
                    // are false and BoundCarsId and BoundCarsName stay null.
                    NewFile.IsRecommendedProfile = false;
                    NewFile.IsProfileBoundToCar = false;
                    vFileWheelSettings.Add(NewFile);
                }
            }
            return vFileWheelSettings;
        }

        /// <summary>
        /// Check the wheel setting files
        /// </summary>
        static public List<FileWheelSetting> PwsFilesGet(string Dir, string MajorId, string MinorId)
        {
            // Here the game ids come from the caller and are stamped on every entry, instead of
            // being read from each file's Game node as the overload above does; Dir is scanned for
            // *.pws in the same way.
            string[] Files = new string[] { };
            PCUtilDirectoriesAndFiles.GetFiles(Dir, "*.pws", ref Files);

            List<FileWheelSetting> vFileWheelSettings = new List<FileWheelSetting>();

            foreach (string File in Files)
            {
                string LastWriteTime = "";
                PCUtilDirectoriesAndFiles.GetLastWriteTime(File, ref LastWriteTime);

                string filename = "";
                PCUtilDirectoriesAndFiles.GetFileName(File, ref filename);

                string Version = "";
                if (PreLoadVersion(File, ref Version))
                {
                    FileWheelSetting NewFile = new FileWheelSetting();
                    NewFile.Name = filename;
                    NewFile.Date = LastWriteTime;
                    NewFile.MajorId = MajorId;
                    NewFile.MinorId = MinorId;
                    NewFile.Version = Version;

                    //--
                    bool IsRecommended = false;
                    // The return value is ignored. If the file can't be read, the flag keeps its
                    // false default, and a missing IsRecommended attribute also gives false.
                    PreLoadIsRecommended(File, ref IsRecommended);
                    NewFile.IsRecommendedProfile = IsRecommended;

                    //--
                    bool IsBoundToCar = false;
                    List<string> BoundCarsId = new List<string>();
                    List<string> BoundCarsName = new List<string>();
                    // Binding is found by comparing each Profile attribute in the game's
                    // profile-cars list with filename exactly, so the names stored there must have
                    // the same form as those GetFileName returns. For a game with no list path it
                    // returns false before touching anything, leaving the flag false and both
                    // lists empty.
                    PreLoadIsBoundToCar(filename, MajorId, MinorId, ref IsBoundToCar, ref BoundCarsId, ref BoundCarsName);
                    NewFile.IsProfileBoundToCar = IsBoundToCar;
                    NewFile.BoundCarsId = BoundCarsId;
                    NewFile.BoundCarsName = BoundCarsName;
                    vFileWheelSettings.Add(NewFile);
                }
            }
            return vFileWheelSettings;
        }

        /// <summary>
        /// For each game in the game config, finds embedded resources whose names contain
        /// recommendedProfiles._{MajorId}_{MinorId} and reads each one's Device BaseType. A
        /// resource whose BaseType equals the argument is copied into the settings folder; for one
        /// that doesn't, the local copy is deleted. Afterwards each game's local folder holds the
        /// recommended profiles for this base and none for other bases. Copy and delete failures
        /// are logged and the loop moves on.
        /// </summary>
        static public void PwsRecommendedProfileDuplicateLocally(Int16 BaseType, Int16 WheelType)
        {
            PCXmlFileGameConfig vPCXmlFileGameConfig = new PCXmlFileGameConfig();
            // Initialize runs before Count and the id lists are read; entry i of MajorIdList and
            // entry i of MinorIdList are used together as one game.
            vPCXmlFileGameConfig.Initialize();
            for (int i = 0; i < vPCXmlFileGameConfig.Count; i++)
            {
                Int32 MajorId = vPCXmlFileGameConfig.MajorIdList[i];
                Int32 MinorId = vPCXmlFileGameConfig.MinorIdList[i];

                // Resource names are scanned again for every game. The name test below is a
                // substring match, so whatever comes before recommendedProfiles in the name
                // doesn't matter.
                var Assembly = System.Reflection.Assembly.GetExecutingAssembly();
                foreach (string resourceName in Assembly.GetManifestResourceNames())
                {
                    // For MajorId 3 and MinorId 1, the test looks for recommendedProfiles._3_1
                    // anywhere in the resource name.
                    if (resourceName.Contains("recommendedProfiles._" + MajorId.ToString() + "_" + MinorId.ToString()))
                    {
                        using (Stream stream = Assembly.GetManifestResourceStream(resourceName))
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                // The whole resource is read as text so its device info can be
                                // checked before anything is written; this leaves the stream
                                // positioned at its end.
                                string result = reader.ReadToEnd();

                                string _BaseType = "";
                                string _WheelType = "";
                                string SWType = "";
                                string PedalType = "";
                                string BME = "";
                                string APM = "";

                                // The final true makes PreLoadDeviceInfo parse its first argument
                                // as XML text instead of treating it as a path. Only the base type
                                // is compared; the other outputs are not used here.
                                PreLoadDeviceInfo(result, ref _BaseType, ref _WheelType, ref SWType, ref PedalType, ref BME, ref APM, true);
                                if (BaseType == Convert.ToInt16(_BaseType))
                                {
                                    string ToFind = "recommendedProfiles._" + MajorId.ToString() + "_" + MinorId.ToString();
                                    Int32 Pos = resourceName.IndexOf(ToFind);
                                    // The local file name is whatever follows the prefix, after
                                    // skipping one separator character. For resource
                                    // A.recommendedProfiles._3_1.B.pws, Pos is 2, Pos plus the
                                    // prefix length of 24 lands on the dot after 1, and the extra
                                    // 1 gives B.pws.
                                    string File = resourceName.Substring(Pos + ToFind.Length + 1);

                                    // Each game gets its own subfolder named {MajorId}_{MinorId}
                                    // under the settings folder, such as 3_1 in the example above.
                                    string newFileDir = DIR.APPDATASETTINGSFOLDER + @"\" + MajorId.ToString() + "_" + MinorId.ToString();

                                    try
                                    {
                                        // Directory.CreateDirectory does nothing when the folder
                                        // already exists, so it can run for every matching
                                        // resource.
                                        System.IO.Directory.CreateDirectory(newFileDir);

                                        // File.Create overwrites an existing file of the same
                                        // name, so the embedded profile replaces any local copy on
                                        // every call.
                                        using (var fileStream = System.IO.File.Create(newFileDir + "\\" + File))
                                        {
                                            // The reader above consumed the stream, so the
                                            // position is rewound to 0; otherwise CopyTo would
                                            // start at the end and write nothing.
                                            stream.Position = 0;
                                            stream.CopyTo(fileStream);
                                            stream.Close();
                                            fileStream.Close();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PwsRecommendedProfileDuplicateLocally | Failed! " + ex.Message.ToString());
                                    }
                                }
                                else
                                {
                                    // A resource for another base is not copied. Any local file
                                    // with the same derived name is deleted, so profiles for a
                                    // different base don't stay in the folder.
                                    string ToFind = "recommendedProfiles._" + MajorId.ToString() + "_" + MinorId.ToString();
                                    Int32 Pos = resourceName.IndexOf(ToFind);
                                    string File = resourceName.Substring(Pos + ToFind.Length + 1);
                                    string newFileDir = DIR.APPDATASETTINGSFOLDER + @"\" + MajorId.ToString() + "_" + MinorId.ToString();

                                    try
                                    {
                                        if (System.IO.File.Exists(newFileDir + "\\" + File))
                                        {
                                            System.IO.File.Delete(newFileDir + "\\" + File);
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
        }

        /// <summary>
        /// Save the wheel setting files
        /// </summary>
        static public bool Save(
            string Dir,
            string FileName,
            string BaseType,
            string WheelType,
            string SWType,
            string PedalType,
            string IsPBMEConnected,
            string IsAPMConnected,
            bool TuningMenuSave,
            bool DynamicFfbSave,
            bool VibrationSave,
            bool LedSave,
            bool ItmSave,
            string MajorId,
            string MinorId,
            bool IsAutoSetupAvailable,
            ref string Message)
        {
            // Builds the document in memory first: the Settings root, then Device and Game, then
            // one section per true flag in the order below. The file is written only by the final
            // XmlDoc.Save. Any exception at any step is caught and reported through Message with a
            // false return.
            try
            {
                // The Version written here is what PreLoadVersion reports when PwsFilesGet lists
                // the file.
                XElement Settings = new XElement("Settings", new XAttribute("Version", "2.1"));

                // XDocument ignores the null in the middle, so the document holds just the
                // declaration and the Settings root.
                XDocument XmlDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), null, Settings);

                // PreLoadDeviceInfo reads all six of these attributes and fails if any one is
                // missing, so every profile needs all of them, even when a value is empty.
                XElement Device = new XElement("Device",
                    new XAttribute("BaseType", BaseType),
                    new XAttribute("WheelType", WheelType),
                    new XAttribute("SWType", SWType),
                    new XAttribute("PedalType", PedalType),
                    new XAttribute("BME", IsPBMEConnected),
                    new XAttribute("APM", IsAPMConnected));

                // PrivateGetGameFromXml reads these back through the absolute path /Settings/Game.
                XElement Game = new XElement("Game",
                    new XAttribute("MajorId", MajorId),
                    new XAttribute("MinorId", MinorId));

                Settings.Add(Device);
                Settings.Add(Game);

                if (TuningMenuSave)
                {
                    // Remaps the live MPS and FFS values before they are serialised. MPS 0 becomes
                    // 3, 1 becomes 0 and 3 becomes 1; FFS 0 becomes 1 and any other value becomes
                    // 0. Nothing changes when auto setup is available.
                    PrivateTryConvertOldToNewFWValues(IsAutoSetupAvailable);

                    // The tuning XML is built here, after the remap above and before the reverse
                    // remap below.
                    PCUiUserControlTabTuningMenu.ItemSettings.XmlBuildFromSettings();
                    // Applies the reverse mapping to the live container once the XML has been
                    // built. MPS 0→3→0, 1→0→1 and 3→1→3 end where they started. FFS 0→1→0 and
                    // 1→0→1 also return, but an FFS of 2 ends as 1. MPS values other than 0, 1 and
                    // 3 are untouched by both steps. This is the same mapping
                    // PrivateTryConvertNewToOldFWValues applies during Load.
                    if(!IsAutoSetupAvailable)
                    {
                        if (PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue == 0)
                        {
                            PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = 1;
                        }
                        else if (PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue == 1)
                        {
                            PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = 3;
                        }
                        else if (PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue == 3)
                        {
                            PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = 0;
                        }
                        if (PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue == 0)
                        {
                            PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 1;
                        }
                        else
                        {
                            PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 0;
                        }
                    }
                    // XmlParentNode is read after the restore above and added under Settings; Load
                    // asks for it under the name TuningMenu.
                    XElement NodeTuningMenu = PCUiUserControlTabTuningMenu.ItemSettings.XmlParentNode;
                    Settings.Add(NodeTuningMenu);
                }

                if (DynamicFfbSave)
                {
                    PCUiUserControlTabDynamicFfbMenu.ItemSettings.XmlBuildFromSettings();
                    XElement NodeDynamicFfb = PCUiUserControlTabDynamicFfbMenu.ItemSettings.XmlParentNode;
                    Settings.Add(NodeDynamicFfb);
                }

                if (VibrationSave)
                {
                    PCUiUserControlTabVibration.ItemSettings.XmlBuildFromSettings();
                    XElement NodeVibration = PCUiUserControlTabVibration.ItemSettings.XmlParentNode;
                    Settings.Add(NodeVibration);
                }

                // Seven LED-related sections are written in this fixed order. The two Base rev
                // containers use XmlBuildFromSettingsBase, and the backlight container uses its
                // own builder instead of XmlBuildFromSettings. Load reads them back under the
                // names ThreeDigitLed, RevLed, RevLedRaw, RevLedBase, RevLedRawBase, LedFlags and
                // LedBacklightButtons.
                if (LedSave)
                {
                    PCUiUserControlTabLed.ItemSettingsDisplayLed.XmlBuildFromSettings();
                    XElement NodeDisplayLed = PCUiUserControlTabLed.ItemSettingsDisplayLed.XmlParentNode;
                    Settings.Add(NodeDisplayLed);

                    PCUiUserControlTabLed.ItemSettingsRevLed.XmlBuildFromSettings();
                    XElement NodeRev = PCUiUserControlTabLed.ItemSettingsRevLed.XmlParentNode;
                    Settings.Add(NodeRev);

                    PCUiUserControlTabLed.ItemSettingsRevLedRaw.XmlBuildFromSettings();
                    XElement NodeRevLedRaw = PCUiUserControlTabLed.ItemSettingsRevLedRaw.XmlParentNode;
                    Settings.Add(NodeRevLedRaw);

                    PCUiUserControlTabLed.ItemSettingsRevLedBase.XmlBuildFromSettingsBase();
                    XElement NodeBaseRev = PCUiUserControlTabLed.ItemSettingsRevLedBase.XmlParentNode;
                    Settings.Add(NodeBaseRev);

                    PCUiUserControlTabLed.ItemSettingsRevLedRawBase.XmlBuildFromSettingsBase();
                    XElement NodeRevLedRawBase = PCUiUserControlTabLed.ItemSettingsRevLedRawBase.XmlParentNode;
                    Settings.Add(NodeRevLedRawBase);

                    PCUiUserControlTabLed.ItemSettingsLedFlags.XmlBuildFromSettings();
                    XElement NodeLedFlags = PCUiUserControlTabLed.ItemSettingsLedFlags.XmlParentNode;
                    Settings.Add(NodeLedFlags);

                    PCUiUserControlTabLed.ItemSettingsBacklightButtons.XmlBuildFromSettingsBacklightButtons();
                    XElement NodeBacklightButtons = PCUiUserControlTabLed.ItemSettingsBacklightButtons.XmlParentNode;
                    Settings.Add(NodeBacklightButtons);
                }

                if (ItmSave)
                {
                    // Both ITM containers are built before either node is added; Load reads them
                    // back as ITM and ITM_BME.
                    PCUiUserControlTabITM.ItemSettings.XmlBuildFromSettings();
                    PCUiUserControlTabITM.RimItemSettings.XmlBuildFromSettings();

                    XElement NodeWheelBaseItm = PCUiUserControlTabITM.ItemSettings.XmlParentNode;
                    XElement NodeWheelRimItm = PCUiUserControlTabITM.RimItemSettings.XmlParentNode;

                    Settings.Add(NodeWheelBaseItm);
                    Settings.Add(NodeWheelRimItm);
                }

                // The folder and an empty file are created first when missing, and XmlDoc.Save
                // then writes the full document to that path.
                if (!PCUtilDirectoriesAndFiles.PathExists(Dir))
                {
                    PCUtilDirectoriesAndFiles.CreateDirectory(Dir);
                }
                if (!PCUtilDirectoriesAndFiles.FileExists(Dir + "\\" + FileName))
                {
                    PCUtilDirectoriesAndFiles.CreateFile(Dir + "\\" + FileName);
                }
                XmlDoc.Save(Dir + "\\" + FileName);
            }
            catch(Exception ex)
            {
                // Message is written only on failure; on success it keeps whatever value the
                // caller passed in.
                Message = "Save failed! (" + ex.Message.ToString() + ")";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Save user custom cars list
        /// </summary>
        static public bool SaveCarsListCustomAdd(ObservableCollection<PCUiUserControlTabSaveLoad.CarListItem> CarListCustom, string MajorId, string MinorId)
        {
            // Rewrites the game's custom car list from the whole collection, not just the new
            // items. The existing file is loaded only to confirm that it exists and parses;
            // RemoveAll then drops its contents and the list is rebuilt.
            string FileFullName = null;

            FileFullName = GetPathtoCarsListCustom(MajorId, MinorId);

            // Null means the game has no custom list; GetPathtoCarsListCustom has paths only for
            // AC, AMS2, pCars2 and rF2.
            if (FileFullName == null)
            {
                return false;
            }

            XmlDocument xDoc = new XmlDocument();

            try
            {
                // A missing or unreadable file makes the method log and return false; it never
                // creates the file.
                xDoc.Load(FileFullName);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveCarsListCustomAdd | XDocument.Load Failed! " + ex.Message.ToString());
                return false;
            }
            XmlNode docNode;
            // RemoveAll clears every child, including the old declaration, so the declaration and
            // the root are recreated before any item is added.
            xDoc.RemoveAll();
            //create "header"
            docNode = xDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xDoc.AppendChild(docNode);

            //create "root" element
            docNode = xDoc.CreateElement("CarName");
            xDoc.AppendChild(docNode);

            // Fetches the CarName root appended just above, so that each item goes under it.
            docNode = xDoc.SelectSingleNode("CarName");

            foreach (PCUiUserControlTabSaveLoad.CarListItem CarItem in CarListCustom)
            {
                string CarId = CarItem.CarListItemId;
                string CarName = CarItem.CarListItemCarName;

                // Car ids become element names, so they pass through filterContent first.
                // CreateElement requires a valid XML name, so the filtered id must still be one.
                string filteredCarId = filterContent(CarId);

                // create a new <item> node
                XmlElement item = xDoc.CreateElement(filteredCarId);
                XmlAttribute newAtt = null;

                //insert CarName
                newAtt = xDoc.CreateAttribute("CarName");
                // The car name is stored as an attribute value without filtering, since attribute
                // values are escaped when the document is saved.
                newAtt.Value = CarName;
                item.Attributes.Append(newAtt);
                docNode.AppendChild(item);
            }
            xDoc.Save(FileFullName);
            return true;
        }

        /// <summary>
        /// Keeps, in their original order, only the characters XmlConvert.IsXmlChar accepts. For
        /// example, a control character such as U+0001 is dropped, while tabs and line breaks stay.
        /// </summary>
        public static String RemoveInvalidXmlChars(string content)
        {
            return new string(content.Where(ch => XmlConvert.IsXmlChar(ch)).ToArray());
        }

        /// <summary>
        /// Makes a car id usable as an element name. Each character in the class below becomes a
        /// space, and then every run of whitespace is removed, including any that was already in
        /// the id. For example, ab-cd (x) becomes ab cd  x and finally abcdx.
        /// </summary>
        static string filterContent(string content)
        {
            // define pattern and replaces string text
            string strRegex = @"[\\~#%&*{}()/:<>?|""-]";
            string strReplace = " ";

            // The class covers backslash, ~ # % & *, braces, parentheses, / : < > ? |, the double
            // quote and the hyphen. The hyphen is placed last so it is taken literally.
            Regex myRegex = new Regex(strRegex);
            string strValue = myRegex.Replace(content,strReplace);
            string s = Regex.Replace(strValue, @"\s+", "");

            return s;
        }

        /// <summary>
        /// Save profile cars list, when enable or disable or reorder
        /// </summary>
        static public bool SaveProfileCarsListChange(ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem> ProfileCarList, string MajorId, string MinorId)
        {
            // Rewrites the game's profile-cars list from the collection in its current order,
            // replacing every entry. As in SaveCarsListCustomAdd, the file must already exist and
            // parse, or nothing is written.
            string FileFullName = null;

            FileFullName = GetPathtoProfileCarsList(MajorId, MinorId);

            if(FileFullName == null)
            {
                return false;
            }

            XmlDocument xDoc = new XmlDocument();

            try
            {
                xDoc.Load(FileFullName);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsList | XDocument.Load Failed! " + ex.Message.ToString());
                return false;
            }
            XmlNode docNode;
            xDoc.RemoveAll();
            //create "header"
            docNode = xDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xDoc.AppendChild(docNode);

            //create "root" element
            docNode = xDoc.CreateElement("ProfileName");
            xDoc.AppendChild(docNode);

            docNode = xDoc.SelectSingleNode("ProfileName");
            foreach (PCUiUserControlTabSaveLoad.ProfileCarListItem CarItem in ProfileCarList)
            {
                string CarId = CarItem.ProfileCarListItemId;
                string ProfileName = CarItem.ProfileCarListItemProfileName;
                string CarName = CarItem.ProfileCarListItemCarName;

                // create a new <item> node
                XmlElement item = xDoc.CreateElement(CarId);
                XmlAttribute newAtt = null;

                //insert Profile
                newAtt = xDoc.CreateAttribute("Profile");
                // ProfileName is written exactly as the item holds it. PreLoadIsBoundToCar later
                // compares this value exactly, case included, with a profile file name.
                newAtt.Value = ProfileName;
                item.Attributes.Append(newAtt);
                
                //insert CarName
                newAtt = xDoc.CreateAttribute("CarName");
                newAtt.Value = CarName;
                item.Attributes.Append(newAtt);

                docNode.AppendChild(item);
            }
            xDoc.Save(FileFullName);
            return true;
        }

        /// <summary>
        /// Save profile cars list, when add file
        /// </summary>
        static public bool SaveProfileCarsListAdd(string CarId, string Profile, string CarName, string MajorId, string MinorId)
        {
            // Appends one entry to the existing list without rewriting the rest. There is no
            // duplicate check: adding the same id and profile twice gives two elements, and
            // PreLoadIsBoundToCar then reports that car twice.
            string FileFullName = null;

            FileFullName = GetPathtoProfileCarsList(MajorId, MinorId);

            if (FileFullName == null)
            {
                return false;
            }

            XmlDocument xDoc = new XmlDocument();

            try
            {
                xDoc.Load(FileFullName);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsList | XDocument.Load Failed! " + ex.Message.ToString());
                return false;
            }
            // The root is looked up by name, and the new element is appended as its last child.
            XmlNode docNode = xDoc.SelectSingleNode("ProfileName");

            // create a new <item> node
            XmlElement item = xDoc.CreateElement(CarId);
            XmlAttribute newAtt = null;

            //insert Profile
            newAtt = xDoc.CreateAttribute("Profile");
            // The extension is added here, so callers pass the profile name without .pws; the
            // single-entry remove accepts both forms.
            newAtt.Value = Profile + ".pws";
            item.Attributes.Append(newAtt);

            //insert CarName
            newAtt = xDoc.CreateAttribute("CarName");
            newAtt.Value = CarName;
            item.Attributes.Append(newAtt);

            docNode.AppendChild(item);

            xDoc.Save(FileFullName);

            return true;
        }

        /// <summary>
        /// Save profile cars list, when remove file
        /// </summary>
        static public bool SaveProfileCarsListRemove(ObservableCollection<PCUiUserControlTabSaveLoad.ProfileCarListItem> ProfileCarList, string MajorId, string MinorId)
        {
            // Rebuilds the file from whatever the collection holds, in the same way as
            // SaveProfileCarsListChange, so any entry missing from the collection is dropped from
            // the file.
            string FileFullName = null;

            FileFullName = GetPathtoProfileCarsList(MajorId, MinorId);

            if (FileFullName == null)
            {
                return false;
            }

            XmlDocument xDoc = new XmlDocument();

            try
            {
                xDoc.Load(FileFullName);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsList | XDocument.Load Failed! " + ex.Message.ToString());
                return false;
            }
            XmlNode docNode;
            xDoc.RemoveAll();
            //create "header"
            docNode = xDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xDoc.AppendChild(docNode);

            //create "root" element
            docNode = xDoc.CreateElement("ProfileName");
            xDoc.AppendChild(docNode);

            docNode = xDoc.SelectSingleNode("ProfileName");
            foreach (PCUiUserControlTabSaveLoad.ProfileCarListItem CarItem in ProfileCarList)
            {
                string CarId = CarItem.ProfileCarListItemId;
                string ProfileName = CarItem.ProfileCarListItemProfileName;
                string CarName = CarItem.ProfileCarListItemCarName;

                // create a new <item> node
                XmlElement item = xDoc.CreateElement(CarId);
                XmlAttribute newAtt = null;

                //insert Profile
                newAtt = xDoc.CreateAttribute("Profile");
                newAtt.Value = ProfileName;
                item.Attributes.Append(newAtt);

                //insert CarName
                newAtt = xDoc.CreateAttribute("CarName");
                newAtt.Value = CarName;
                item.Attributes.Append(newAtt);

                docNode.AppendChild(item);
            }
            xDoc.Save(FileFullName);
            return true;
        }

        /// <summary>
        /// Save profile cars list, when remove file
        /// </summary>
        static public bool SaveProfileCarsListRemove(string CarId, string Profile, string CarName, string MajorId, string MinorId)
        {
            // Removes every entry whose element name equals CarId and whose Profile attribute
            // equals Profile, with or without .pws, and leaves the rest in place. The XmlDocument
            // load only checks that the file exists and parses; the edit itself is done on a
            // second load as an XDocument.
            string FileFullName = null;

            FileFullName = GetPathtoProfileCarsList(MajorId, MinorId);

            if (FileFullName == null)
            {
                return false;
            }

            XmlDocument xDoc = new XmlDocument();

            try
            {
                xDoc.Load(FileFullName);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::SaveProfileCarsList | XDocument.Load Failed! " + ex.Message.ToString());
                return false;
            }
            XDocument document = XDocument.Load(FileFullName);
            // ToList collects the matches before any is removed, so removing nodes doesn't disturb
            // the Elements() sequence being walked. For CarId c1 and Profile P, entries c1 with P
            // or P.pws are removed, while c1 with Q and c2 with P stay.
            document.Root.Elements()
                     .Select(node => new { node, attr = node.Attribute("Profile") })
                     .Where(a => a.node.Name.LocalName == CarId && a.attr != null && (a.attr.Value == Profile || a.attr.Value == Profile + ".pws"))
                     .Select(a => a.node)
                     .ToList()
                     .ForEach(x => x.Remove());
            
                document.Save(FileFullName);
            
            // Returns true even when no entry matched.
            return true;
        }

        /// <summary>
        /// Load the wheel setting files
        /// </summary>
        public static bool Load(
            string FileName,
            bool IsLoadTuningMenu,
            bool IsLoadDynamicFfb,
            bool IsLoadVibration,
            bool IsLoadLed,
            bool IsLoadItm,
            bool IsAutoSetupAvailable)
        {

            // If the file can't be loaded, the error is logged and XmlDoc stays null, but every
            // requested section is still attempted. Each section sits in its own try, so one
            // failing section doesn't stop the others, and the method returns true in every case.
            XDocument XmlDoc = null;

            try
            {
                XmlDoc = XDocument.Load(FileName);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | XDocument.Load Failed! " + ex.Message.ToString());
            }

            if (IsLoadTuningMenu)
            {
                try
                {
                    // The tuning section is transformed into the live container and then remapped
                    // unless auto setup is available: MPS 3→0, 0→1 and 1→3, and FFS 0→1 with any
                    // other value →0. This reverses the remap Save applies before writing, so a
                    // profile saved from MPS 0 holds 3 and loads back as 0.
                    PCUiUserControlTabTuningMenu.ItemSettings.XmlTransformToSettings(XmlDoc, "TuningMenu");
                    PrivateTryConvertNewToOldFWValues(IsAutoSetupAvailable);

                    // InStandardMode is captured before SETUPIDX and SEN run their commands, and
                    // it is passed to its own command last, so the value from the file is applied
                    // after the other two.
                    bool StandardMode = PCUiUserControlTabTuningMenu.ItemSettings["InStandardMode"].BoolValue;

                    PCUiUserControlTabTuningMenu.ItemSettings["SETUPIDX"].Command.Execute(null);
                    PCUiUserControlTabTuningMenu.ItemSettings["SEN"].Command.Execute(null);
                    PCUiUserControlTabTuningMenu.ItemSettings["InStandardMode"].Command.Execute(StandardMode);
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | Tuning Menu Load Failed! " + ex.Message.ToString());
                }
            }

            if (IsLoadDynamicFfb)
            {
                try
                {
                    PCUiUserControlTabDynamicFfbMenu.ItemSettings.XmlTransformToSettings(XmlDoc, "DynamicFFB");
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | Dynamic FFB Load Failed! " + ex.Message.ToString());
                }
            }

            if (IsLoadVibration)
            {
                try
                {
                    PCUiUserControlTabVibration.ItemSettings.XmlTransformToSettings(XmlDoc, "Vibration");
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | Vibration Load Failed! " + ex.Message.ToString());
                }
            }

            if (IsLoadLed)
            {
                try
                {
                    PCUiUserControlTabLed.ItemSettingsDisplayLed.XmlTransformToSettings(XmlDoc, "ThreeDigitLed");
                    PCUiUserControlTabLed.ItemSettingsLedFlags.XmlTransformToSettings(XmlDoc, "LedFlags");

                    PCUiUserControlTabLed.ItemSettingsRevLed.XmlTransformToSettings(XmlDoc, "RevLed");
                    // Each LED container's enable command runs right after that container is
                    // loaded, and only when a command is attached. RevLedRaw and RevLedRawBase are
                    // loaded without running any command.
                    if (PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_ENABLED"].Command != null)
                    {
                        PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_ENABLED"].Command.Execute(null);
                    }

                    PCUiUserControlTabLed.ItemSettingsRevLedRaw.XmlTransformToSettings(XmlDoc, "RevLedRaw");

                    PCUiUserControlTabLed.ItemSettingsRevLedBase.XmlTransformToSettings(XmlDoc, "RevLedBase");
                    if (PCUiUserControlTabLed.ItemSettingsRevLedBase["REV_LED_ENABLED"].Command != null)
                    {
                        PCUiUserControlTabLed.ItemSettingsRevLedBase["REV_LED_ENABLED"].Command.Execute(null);
                    }
                    PCUiUserControlTabLed.ItemSettingsRevLedRawBase.XmlTransformToSettings(XmlDoc, "RevLedRawBase");

                    PCUiUserControlTabLed.ItemSettingsBacklightButtons.XmlTransformToSettings(XmlDoc, "LedBacklightButtons");
                    if (PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_BUTTONS_ENABLED"].Command != null)
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_BUTTONS_ENABLED"].Command.Execute(null);
                        // ColorChanged on the Button item runs only inside the same null check
                        // that guards the backlight enable command.
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].ColorChanged.Execute(null);
                    }
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | LED Load Failed! " + ex.Message.ToString());
                }
            }

            if (IsLoadItm)
            {
                try
                {
                    // The flag is read before the transform, so the enable command below runs only
                    // when loading changed it, for example from false before to true in the file.
                    bool ITM_ENABLED_OLD = PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue;

                    PCUiUserControlTabITM.ItemSettings.XmlTransformToSettings(XmlDoc, "ITM");

                    if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].Command != null)
                    {
                        bool ITM_ENABLED_NEW = PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue;
                        if (ITM_ENABLED_OLD != ITM_ENABLED_NEW)
                        {
                            PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].Command.Execute(null);
                        }
                        // Despite the Old prefix, these indices are read after the transform and
                        // the enable command, so they hold the loaded values. Exactly one page is
                        // applied. With ITM disabled, it is the analysis page. Otherwise it is the
                        // favourite page if that isn't OFF, then PAGEIDX if that isn't OFF, then
                        // the analysis page if that isn't OFF, and no page at all when all three
                        // are OFF.
                        Int32 Old_PAGEIDX = PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue;
                        Int32 Old_PAGEIDX_FAV = PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue;
                        Int32 Old_ANALYSIS = PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue;
                        //Set its own (FAV, LEFT, ANALYSIS) initial page 
                        if (!ITM_ENABLED_NEW)
                        {
                            PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].Command.Execute(Old_ANALYSIS);
                        }
                        else if (Old_PAGEIDX_FAV != (Int32)EITMPAGEIDX.OFF)
                        {
                            PCUiUserControlTabITM.ItemSettings["PAGEIDX"].Command.Execute(Old_PAGEIDX_FAV);
                        }
                        else if (Old_PAGEIDX != (Int32)EITMPAGEIDX.OFF)
                        {
                            PCUiUserControlTabITM.ItemSettings["PAGEIDX"].Command.Execute(Old_PAGEIDX);
                        }
                        else if (Old_ANALYSIS != (Int32)EITMPAGEIDX.OFF)
                        {
                            PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].Command.Execute(Old_ANALYSIS);
                        }

                        // The rim section is loaded only inside the ITM_ENABLED command check, so
                        // a base container without that command skips it. The rim picks its
                        // favourite page first and then PAGEIDX, each only when it isn't OFF.
                        PCUiUserControlTabITM.RimItemSettings.XmlTransformToSettings(XmlDoc, "ITM_BME");
                        
                        Int32 Rim_Old_PAGEIDX = PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].IntValue;
                        Int32 Rim_Old_PAGEIDX_FAV = PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].IntValue;
                        //Set its own (FAV, LEFT) initial page 
                        if (Rim_Old_PAGEIDX_FAV != (Int32)EITMPAGEIDX.OFF)
                        {
                            PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].Command.Execute(Rim_Old_PAGEIDX_FAV);
                        }
                        else if (Rim_Old_PAGEIDX != (Int32)EITMPAGEIDX.OFF)
                        {
                            PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].Command.Execute(Rim_Old_PAGEIDX);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | ITM Load Failed! " + ex.Message.ToString());
                }
            }
            return true;
        }

        //Try Convert
        private static void PrivateTryConvertNewToOldFWValues(bool IsAutoSetupAvailable)
        {
            // Maps tuning values read from a file back to the form the live container uses: MPS
            // 0→1, 1→3 and 3→0, with any other value unchanged; FFS 0→1 and any other value →0. It
            // does nothing when auto setup is available. Load calls it after transforming, and
            // Save repeats the same mapping after building its XML.
            if (IsAutoSetupAvailable)
            {
                return;
            }

            if (PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue == 0)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = 1;
            }
            else if (PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue == 1)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = 3;
            }
            else if (PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue == 3)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = 0;
            }

            {
                if (PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue == 0)
                {
                    PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 1;
                }
                else
                {
                    PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 0;
                }
            }            
        }

        //Try Convert
        private static void PrivateTryConvertOldToNewFWValues(bool IsAutoSetupAvailable)
        {
            // The inverse remap, used by Save before building the XML: MPS 0→3, 1→0 and 3→1, with
            // other values unchanged. FFS is handled as in the method above, so only FFS 0 and 1
            // survive a round trip. Running this method and then PrivateTryConvertNewToOldFWValues
            // returns MPS 0, 1 and 3 to their starting values.
            if (IsAutoSetupAvailable)
            {
                return;
            }

            if (PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue == 0)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = 3;
            }
            else if (PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue == 1)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = 0;
            }
            else if (PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue == 3)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = 1;
            }

            {
                if (PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue == 0)
                {
                    PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 1;
                }
                else
                {
                    PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 0;
                }
            }            
        }

        /// <summary>
        /// Check for recommendation
        /// </summary>
        public static bool PreLoadIsRecommended(string Path, ref bool IsRecommended)
        {
            // Returns false, with IsRecommended unchanged, when the file doesn't load or has no
            // Settings root. Once the file has loaded, the flag is reset to false and then set
            // from the root's IsRecommended attribute if present. Convert.ToBoolean accepts True
            // or False in any letter case; any other text throws, which is logged and returns
            // false with the flag left false.
            XmlDocument SettingsXmlDoc = new XmlDocument();

            try
            {
                SettingsXmlDoc.Load(Path);
                IsRecommended = false;
                XmlNode node = SettingsXmlDoc.SelectSingleNode("Settings");
                if (node.Attributes["IsRecommended"] != null)
                {
                    IsRecommended = Convert.ToBoolean(node.Attributes["IsRecommended"].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadIsRecommended | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check for boundary to certain game/car
        /// </summary>
        public static bool PreLoadIsBoundToCar(string name, string major, string minor, ref bool isBoundToCar, ref List<string> boundCarsId, ref List<string> boundCarsName)
        {
            // Scans every child of the ProfileName root in the game's list. Each child whose
            // Profile equals name exactly, case included, adds its element name to boundCarsId and
            // its CarName to boundCarsName at the same index. The lists are appended to and never
            // cleared, so callers pass fresh lists, as PwsFilesGet does.
            XmlDocument SettingsXmlDoc = new XmlDocument();
            string Path = null;

            // GetPathtoProfileCarsList parses the ids with Convert.ToInt16, so non-numeric ids
            // throw here, before the try below.
            Path = GetPathtoProfileCarsList(major, minor);

            if(Path == null)
            {
                return false;
            }

            try
            {
                SettingsXmlDoc.Load(Path);
                isBoundToCar = false;
                XmlNode node = SettingsXmlDoc.SelectSingleNode("ProfileName");
                foreach (XmlNode Levelnodes in node.ChildNodes) //Gets list of child.
                {
                    // A child without a Profile or CarName attribute throws, which ends the scan
                    // and returns false. Any matches found before it stay in the lists, and
                    // isBoundToCar stays true.
                    if (Levelnodes.Attributes["Profile"].Value.ToString() == name)
                    {
                        //match
                        isBoundToCar = true;
                        boundCarsId.Add(Levelnodes.Name.ToString());
                        boundCarsName.Add(Levelnodes.Attributes["CarName"].Value.ToString());                        
                    }
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadIsRecommended | Failed! " + ex.Message.ToString());
                return false;
            }
            return true;
        }

        public static string[] PreLoadBoundCars(string name, string major, string minor, ref List<string> BoundCars)
        {
            XmlDocument SettingsXmlDoc = new XmlDocument();
            string Path = null;

            Path = GetPathtoProfileCarsList(major, minor);
            return null;
        }

        /// <summary>
        /// Only nine game pairs have a list file, each in the XML folder. The major and minor ids
        /// must both match; any other pair, including -1 and -1, returns null.
        /// </summary>
        public static string GetPathtoProfileCarsList(string major, string minor)
        {
            // Both strings are parsed as 16-bit integers, so text that isn't a number, or a number
            // outside -32768 to 32767, throws here.
            Int16 MajorId = Convert.ToInt16(major);
            Int16 MinorId = Convert.ToInt16(minor);

            string Path = null;
            if (MajorId == (Int16)EGameMajor.GAME_AC && MinorId == (Int16)EGameMinor.GAME_AC)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_AC.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_AC && MinorId == (Int16)EGameMinor.GAME_ACC)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_ACC.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_AMS2 && MinorId == (Int16)EGameMinor.GAME_AMS2)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_AMS2.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_F1_2021 && MinorId == (Int16)EGameMinor.GAME_F1_2021)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_2021.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_F1_22 && MinorId == (Int16)EGameMinor.GAME_F1_22)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_22.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_IRACING && MinorId == (Int16)EGameMinor.GAME_IRACING)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_iRacing.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_PCARS2 && MinorId == (Int16)EGameMinor.GAME_PCARS2)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_pCars2.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_R3E && MinorId == (Int16)EGameMinor.GAME_R3E)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_R3E.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_RF2 && MinorId == (Int16)EGameMinor.GAME_RF2)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_rF2.xml";
            }
            else
            {
                Path = null;
            }
            return Path;
        }

        /// <summary>
        /// Same lookup as GetPathtoProfileCarsList, but for custom car lists, which exist only for
        /// AC, AMS2, pCars2 and rF2. ACC, F1, iRacing, R3E and any other pair return null.
        /// </summary>
        public static string GetPathtoCarsListCustom(string major, string minor)
        {
            Int16 MajorId = Convert.ToInt16(major);
            Int16 MinorId = Convert.ToInt16(minor);

            string Path = null;
            if (MajorId == (Int16)EGameMajor.GAME_AC && MinorId == (Int16)EGameMinor.GAME_AC)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\CarsList_AC_Custom.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_AMS2 && MinorId == (Int16)EGameMinor.GAME_AMS2)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\CarsList_AMS2_Custom.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_PCARS2 && MinorId == (Int16)EGameMinor.GAME_PCARS2)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\CarsList_pCars2_Custom.xml";
            }
            else if (MajorId == (Int16)EGameMajor.GAME_RF2 && MinorId == (Int16)EGameMinor.GAME_RF2)
            {
                Path = DIR.APPDATAXMLFOLDER + "\\CarsList_rF2_Custom.xml";
            }
            else
            {
                Path = null;
            }
            return Path;
        }

        /// <summary>
        /// Get the device info
        /// </summary>
        public static bool PreLoadDeviceInfo(string Path, ref string BaseType, ref string WheelType, ref string SWType, ref string PedalType, ref string BME, ref string APM, bool IsString = false)
        {
            // Returns false, after logging, when the input doesn't parse, has no Settings root
            // with a Device child, or lacks any of the six attributes. The refs are assigned in
            // order, so any assigned before a missing attribute keep their new values. When
            // IsString is true, Path holds XML text parsed by LoadXml; otherwise it is a file
            // path.
            bool Result = true;

            XmlDocument SettingsXmlDoc = new XmlDocument();

            try
            {
                if(IsString)
                {
                    SettingsXmlDoc.LoadXml(Path);
                } else
                {
                    SettingsXmlDoc.Load(Path);
                }
                // SelectSingleNode on the document matches only a root element named Settings. If
                // there is none, DataNode is null and the next line throws into the catch.
                XmlNode DataNode = SettingsXmlDoc.SelectSingleNode("Settings");
                XmlNode DeviceNode = DataNode.SelectSingleNode("Device");

                BaseType = DeviceNode.Attributes["BaseType"].Value.ToString();
                WheelType = DeviceNode.Attributes["WheelType"].Value.ToString();
                SWType = DeviceNode.Attributes["SWType"].Value.ToString();
                PedalType = DeviceNode.Attributes["PedalType"].Value.ToString();
                BME = DeviceNode.Attributes["BME"].Value.ToString();
                APM = DeviceNode.Attributes["APM"].Value.ToString();

            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadDeviceInfo | Failed! " + ex.Message.ToString());
                return false;
            }
            return Result;
        }

        /// <summary>
        /// Get the file version
        /// </summary>
        public static bool PreLoadVersion(string Path, ref string Version)
        {
            // Returns false when the file doesn't load or has no Settings root. A Settings root
            // without a Version attribute gives "0.0" and true, so such files still count as valid
            // in PwsFilesGet.
            bool Result = true;

            XmlDocument SettingsXmlDoc = new XmlDocument();

            try
            {
                SettingsXmlDoc.Load(Path);
                XmlNode DataNode = SettingsXmlDoc.SelectSingleNode("Settings");

                if ( DataNode.Attributes["Version"] != null )
                {
                    Version = DataNode.Attributes["Version"].Value.ToString();
                }
                else {
                    Version = "0.0";
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadVersion | Failed! " + ex.Message.ToString());
                return false;
            }
            return Result;
        }

        /// <summary>
        /// The container built by the constructor is replaced at once by a Clone of the live tuning
        /// container, and the file's TuningMenu section is transformed into that clone. Returns
        /// null when the transform reports false or any step throws. Unlike Load, no MPS or FFS
        /// remap is applied and no commands run.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadTuningMenu(string FileName)
        {
            PCControlBindingValueContainer vPCControlBindingValueContainer = new PCControlBindingValueContainer("TuningMenu");
            vPCControlBindingValueContainer = (PCControlBindingValueContainer)PCUiUserControlTabTuningMenu.ItemSettings.Clone();
            
            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if ( !vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "TuningMenu") )
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadTuningMenu | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        /// <summary>
        /// Same clone-then-transform pattern as PreLoadTuningMenu, for the Vibration section; null
        /// means the transform reported false or something threw.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadVibration(string FileName)
        {
            PCControlBindingValueContainer vPCControlBindingValueContainer = new PCControlBindingValueContainer("Vibration");
            vPCControlBindingValueContainer = (PCControlBindingValueContainer)PCUiUserControlTabVibration.ItemSettings.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "Vibration"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadVibration | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        /// <summary>
        /// Same pattern again, reading the ThreeDigitLed section into a clone of the display LED
        /// container.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadLedDisplay(string FileName)
        {
            PCControlBindingValueContainer vPCControlBindingValueContainer = new PCControlBindingValueContainer("ThreeDigitLed");
            vPCControlBindingValueContainer = (PCControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsDisplayLed.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "ThreeDigitLed"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedDisplay | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        /// <summary>
        /// Uses the LED container type: the Clone result is cast to it before the RevLed section is
        /// transformed into it.
        /// </summary>
        public static PCLedControlBindingValueContainer PreLoadRevLed(string FileName)
        {
            PCLedControlBindingValueContainer vPCControlBindingValueContainer = new PCLedControlBindingValueContainer("RevLed");
            vPCControlBindingValueContainer = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsRevLed.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "RevLed"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedRev | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        public static PCLedControlBindingValueContainer PreLoadRevLedRaw(string FileName)
        {
            PCLedControlBindingValueContainer vPCControlBindingValueContainer = new PCLedControlBindingValueContainer("RevLedRaw");
            vPCControlBindingValueContainer = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsRevLedRaw.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "RevLedRaw"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadRevLedRaw | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        public static PCLedControlBindingValueContainer PreLoadRevLedBase(string FileName)
        {
            PCLedControlBindingValueContainer vPCControlBindingValueContainer = new PCLedControlBindingValueContainer("RevLedBase");
            vPCControlBindingValueContainer = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsRevLedBase.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "RevLedBase"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedRev | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        public static PCLedControlBindingValueContainer PreLoadRevLedRawBase(string FileName)
        {
            PCLedControlBindingValueContainer vPCControlBindingValueContainer = new PCLedControlBindingValueContainer("RevLedRawBase");
            vPCControlBindingValueContainer = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsRevLedRawBase.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "RevLedRawBase"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadRevLedRawBase | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        public static PCLedControlBindingValueContainer PreLoadLedFlags(string FileName)
        {
            PCLedControlBindingValueContainer vPCControlBindingValueContainer = new PCLedControlBindingValueContainer("LedFlags");
            vPCControlBindingValueContainer = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsLedFlags.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "LedFlags"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadLedFlags | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        public static PCControlBindingValueContainer PreLoadDynamicFfb(string FileName)
        {
            PCControlBindingValueContainer vPCControlBindingValueContainer = new PCControlBindingValueContainer("DynamicFFB");
            vPCControlBindingValueContainer = (PCControlBindingValueContainer)PCUiUserControlTabDynamicFfbMenu.ItemSettings.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "DynamicFFB"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadDynamicFfb | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        public static PCControlBindingValueContainer PreLoadWheelBaseITM(string FileName)
        {
            PCControlBindingValueContainer vPCControlBindingValueContainer = new PCControlBindingValueContainer("ITM");
            vPCControlBindingValueContainer = (PCControlBindingValueContainer)PCUiUserControlTabITM.ItemSettings.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "ITM"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadWheelBaseITM | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        public static PCControlBindingValueContainer PreLoadWheelRimITM(string FileName)
        {
            PCControlBindingValueContainer vPCControlBindingValueContainer = new PCControlBindingValueContainer("ITM_BME");
            vPCControlBindingValueContainer = (PCControlBindingValueContainer)PCUiUserControlTabITM.RimItemSettings.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "ITM_BME"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadWheelRimITM | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        /// <summary>
        /// Builds an LED container but returns it through the base return type, so callers need a
        /// cast to reach LED-specific members; it reads the LedBacklightButtons section.
        /// </summary>
        public static PCControlBindingValueContainer PreLoadBacklightButtons(string FileName)
        {
            PCLedControlBindingValueContainer vPCControlBindingValueContainer = new PCLedControlBindingValueContainer("LedBacklightButtons");
            vPCControlBindingValueContainer = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsBacklightButtons.Clone();

            try
            {
                XDocument XmlDoc = XDocument.Load(FileName);

                if (!vPCControlBindingValueContainer.XmlTransformToSettings(XmlDoc, "LedBacklightButtons"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::PreLoadWheelRimITM | Failed! " + ex.Message.ToString());
                return null;
            }
            return vPCControlBindingValueContainer;
        }

        /// <summary>
        /// Reads MajorId and MinorId from the Game element under the Settings root. Failures are
        /// only logged. MajorId is assigned first, so a file missing only MinorId updates MajorId
        /// and leaves MinorId as the caller passed it.
        /// </summary>
        private static void PrivateGetGameFromXml(string XmlFile, ref string MajorId, ref string MinorId)
        {
            XmlDocument SettingsXmlDoc = new XmlDocument();
            XmlNode xmlnodeSettings = null;

            try
            {
                SettingsXmlDoc.Load(XmlFile);

                // An XPath that starts with / is evaluated from the document root, so the call
                // works on DocumentElement. A missing Game element makes xmlnodeSettings null, and
                // the next line throws into the catch.
                xmlnodeSettings = SettingsXmlDoc.DocumentElement.SelectSingleNode(@"/Settings/Game");

                MajorId = xmlnodeSettings.Attributes["MajorId"].Value;
                MinorId = xmlnodeSettings.Attributes["MinorId"].Value;
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileGameConfig::PrivateGetGameFromXml | SettingsXmlDoc.Load() " + XmlFile + "(" + ex.Message.ToString() + ")");
            }
        }

        /// <summary>
        /// Plain data for one profile as listed by PwsFilesGet. Date holds the last-write time as
        /// text, and the game ids are kept as strings. BoundCarsId and BoundCarsName are
        /// index-aligned, and the parameterless PwsFilesGet leaves both null.
        /// </summary>
        public class FileWheelSetting
        {
            public string Name { get; set; }
            public string Date { get; set; }
            public string MajorId { get; set; }
            public string MinorId { get; set; }
            public string Version { get; set; }

            public bool IsRecommendedProfile { get; set; }
            public bool IsProfileBoundToCar { get; set; }

            public List<string> BoundCarsId { get; set;}
            public List<string> BoundCarsName { get; set; }
        }
    }
}
