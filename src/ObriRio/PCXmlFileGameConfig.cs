/*
 * Builds an index-aligned table of games from two XML files and lays the user's per-game choices
 * from the registry over it. Initialize clears every list, then calls PrivateRead on the
 * installation file and, when it exists, the user's file, in that order, so shipped games take the
 * lower indices. Each game read appends once to every list, so the same index addresses one game
 * across all of them. The SaveChanges and delete methods write to the registry key that PrivateKey
 * builds, and the lists keep their old values until Initialize runs again; SearchSteamGames is the
 * exception and updates its list and the registry together. The car-list getters all route to
 * PrivateCarListGet, which reads a flat XML file from the app data folder into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ObriRio
{
    /// <summary>
    /// The game list: every Game of the shipped Configuration.xml, then every Game of the user's
    /// CustomGameConfig.xml, kept as parallel lists (one index per game in every list). The
    /// user's choices per game live in the registry under SUBKEY.GAMES\major_minor.
    /// </summary>
    public class PCXmlFileGameConfig
    {
        /// <summary>
        /// Per-game values as they were read; GameProfile is the default profile file name.
        /// </summary>
        public class GameAttributes
        {
            /// <summary>
            /// Filled from the registry's DefaultProfile value for the game, or "" when none is
            /// stored; it always equals the same game's GameProfileList entry.
            /// </summary>
            public string GameProfile = "";
        }

        /// <summary>
        /// Every list below gets one entry per game in PrivateRead, so they stay equal in length
        /// and Count can be taken from any of them.
        /// </summary>
        public List<int> MajorIdList { get; } = new List<int>();
        public List<int> MinorIdList { get; } = new List<int>();
        public List<string> TitleList { get; } = new List<string>();
        public List<string> ImageLogoList { get; } = new List<string>();
        public List<string> ExeLaunchList { get; } = new List<string>();
        public List<string> SteamLaunchList { get; } = new List<string>();
        public List<string> SteamIdList { get; } = new List<string>();
        public List<string> GameProfileList { get; } = new List<string>();
        public List<string> IniPathList { get; } = new List<string>();
        public List<string> RecommendedSettingsLink { get; } = new List<string>();
        /// <summary>
        /// Each inner list holds every exe element value of one game and may be empty;
        /// TelemetryListList holds that game's split telemetry keys.
        /// </summary>
        public List<List<string>> ExeNameListList { get; } = new List<List<string>>();
        public List<List<string>> TelemetryListList { get; } = new List<List<string>>();
        /// <summary>
        /// IsSupported comes from the XML attribute (false when absent); the launch, Steam,
        /// favorite and hidden flags come from the registry (false when absent); IsCustomGame marks
        /// games read from the user's file.
        /// </summary>
        public List<bool> IsSupportedList { get; } = new List<bool>();
        public List<bool> IsLaunchViaExeList { get; } = new List<bool>();
        public List<bool> IsSteamInstalledList { get; } = new List<bool>();
        public List<bool> IsFavoriteList { get; } = new List<bool>();
        public List<bool> IsHiddenList { get; } = new List<bool>();
        public List<bool> IsCustomGameList { get; } = new List<bool>();
        public List<GameAttributes> AttributeList { get; } = new List<GameAttributes>();

        public int Count { get { return MajorIdList.Count; } }

        /// <summary>
        /// Reloads every list. A missing custom file is normal (no custom game yet); a missing or
        /// broken file returns false with the games read so far.
        /// </summary>
        public bool Initialize()
        {
            // Casting to the non-generic IList lets one loop clear lists of different element
            // types; a list that is missing from this array would keep stale entries after a
            // reload and fall out of step with the others.
            foreach (System.Collections.IList List in new System.Collections.IList[] { MajorIdList, MinorIdList, TitleList, ImageLogoList,
                ExeLaunchList, SteamLaunchList, SteamIdList, GameProfileList, IniPathList, RecommendedSettingsLink, ExeNameListList,
                TelemetryListList, IsSupportedList, IsLaunchViaExeList, IsSteamInstalledList, IsFavoriteList, IsHiddenList, IsCustomGameList, AttributeList })
            {
                List.Clear();
            }

            // Shipped games are read first and take the first indices.
            bool Result = PrivateRead(DIR.INSTALLATIONXMLFOLDER + "\\" + FILE.CONFIGXML, false);
            string CustomXml = DIR.APPDATAXMLFOLDER + "\\" + FILE.CUSTOMGAMEXML;
            if (PCUtilDirectoriesAndFiles.FileExists(CustomXml))
            {
                // PrivateRead is called before the && so the custom file is still read when the
                // shipped one failed; the result is false if either read failed, and games read
                // before a bad entry stay in the lists.
                Result = PrivateRead(CustomXml, true) && Result;
            }
            return Result;
        }

        /// <summary>
        /// Index of the game with these ids, or -1.
        /// </summary>
        public int GameIndexGet(int MajorId, int MinorId)
        {
            // Linear scan where the first match wins, so a custom game reusing a shipped game's
            // ids is never found by id.
            for (int i = 0; i < Count; i++)
            {
                if (MajorIdList[i] == MajorId && MinorIdList[i] == MinorId)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Index of the first game whose Tag element holds Value, or -1. Only the "exe" detection
        /// names are kept per game; they match in any letter case, as Windows file names do.
        /// </summary>
        public int GameIndexGet(string Tag, string Value)
        {
            for (int i = 0; i < Count; i++)
            {
                // Any Tag other than "exe" gives -1; e.g. Value "GAME.EXE" matches a stored
                // "game.exe".
                if (Tag == "exe" && ExeNameListList[i].Any(Exe => string.Equals(Exe, Value, StringComparison.OrdinalIgnoreCase)))
                {
                    return i;
                }
            }
            return -1;
        }

        public bool GameProfileSaveChanges(int MajorId, int MinorId, string Profile)
        {
            // The next PrivateRead takes this value as the game's profile, because a stored
            // registry value replaces the empty default there.
            return PCUtilRegistry.SetRegistryValueCurrentUser(PrivateKey(MajorId, MinorId), REGISTRY.KEYGAMES.DEFAULTPROFILE, Profile);
        }

        public bool ExeLaunchSaveChanges(int MajorId, int MinorId, string ExePath)
        {
            // Stored values override the XML exelaunch element on the next read.
            return PCUtilRegistry.SetRegistryValueCurrentUser(PrivateKey(MajorId, MinorId), REGISTRY.KEYGAMES.EXELAUNCH, ExePath);
        }

        public bool IsExeLaunchSaveChanges(int MajorId, int MinorId, bool IsExeLaunch)
        {
            return PCUtilRegistry.SetRegistryValueCurrentUser(PrivateKey(MajorId, MinorId), REGISTRY.KEYGAMES.ISEXELAUNCH, IsExeLaunch);
        }

        public bool IsFavoriteSaveChanges(int MajorId, int MinorId, bool IsFavorite)
        {
            return PCUtilRegistry.SetRegistryValueCurrentUser(PrivateKey(MajorId, MinorId), REGISTRY.KEYGAMES.ISFAVORITE, IsFavorite);
        }

        public bool IsHiddenSaveChanges(int MajorId, int MinorId, bool IsHidden)
        {
            return PCUtilRegistry.SetRegistryValueCurrentUser(PrivateKey(MajorId, MinorId), REGISTRY.KEYGAMES.ISHIDDEN, IsHidden);
        }

        /// <summary>
        /// Removes the game's entry from CustomGameConfig.xml and its registry values. The lists
        /// keep it until the next Initialize.
        /// </summary>
        public void CustomGameDelete(int MajorId, int MinorId)
        {
            string CustomXml = DIR.APPDATAXMLFOLDER + "\\" + FILE.CUSTOMGAMEXML;
            try
            {
                // Load, Remove and Save share one try, so any failure (missing file, or a Game
                // lacking majorId, whose int cast throws during Remove) leaves the file as it was
                // and is only logged; the registry cleanup below still runs.
                XDocument Document = XDocument.Load(CustomXml);
                // Every Game element with both ids is removed, so duplicate entries go together.
                Document.Root.Elements("Game").Where(Game => (int)Game.Attribute("majorId") == MajorId && (int)Game.Attribute("minorId") == MinorId).Remove();
                Document.Save(CustomXml);
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileGameConfig::CustomGameDelete | " + CustomXml + " (" + ex.Message + ")");
            }
            // All six per-game values are deleted; absent ones make DeleteRegistryValueCurrentUser
            // return false, which is ignored, and the subkey itself is kept.
            foreach (string Name in new[] { REGISTRY.KEYGAMES.ISHIDDEN, REGISTRY.KEYGAMES.ISFAVORITE, REGISTRY.KEYGAMES.EXELAUNCH,
                REGISTRY.KEYGAMES.ISEXELAUNCH, REGISTRY.KEYGAMES.ISSTEAMINSTALLED, REGISTRY.KEYGAMES.DEFAULTPROFILE })
            {
                PCUtilRegistry.DeleteRegistryValueCurrentUser(PrivateKey(MajorId, MinorId), Name);
            }
        }

        /// <summary>
        /// A game counts as Steam-installed when a manifest "appmanifest_&lt;steam id&gt;.acf" is in
        /// the list (Value = manifest path). The result is kept in the registry for later starts.
        /// </summary>
        public void SearchSteamGames(List<KeyValuePair<string, string>> AppManifests)
        {
            for (int i = 0; i < Count; i++)
            {
                // E.g. Steam id "123" gives "appmanifest_123.acf", matched against the end of each
                // manifest path; the pairs' keys are not used.
                string Manifest = "appmanifest_" + SteamIdList[i] + ".acf";
                // An empty Steam id always counts as not installed.
                bool IsInstalled = SteamIdList[i] != "" && AppManifests.Any(Entry => Entry.Value.EndsWith(Manifest, StringComparison.OrdinalIgnoreCase));
                IsSteamInstalledList[i] = IsInstalled;
                // The result is written on every search, including false, so a game that is no
                // longer found loses its installed mark in the registry as well.
                PCUtilRegistry.SetRegistryValueCurrentUser(PrivateKey(MajorIdList[i], MinorIdList[i]), REGISTRY.KEYGAMES.ISSTEAMINSTALLED, IsInstalled);
            }
        }

        #region Car lists (car id -> car name; profile car lists: car id -> profile file)
        /// <summary>
        /// Each getter reloads its file on every call and returns a new dictionary.
        /// </summary>
        public Dictionary<string, string> AssettoCorsaCarListGet() { return PrivateCarListGet(FILE.CARSLIST_AC); }
        public Dictionary<string, string> AssettoCorsaCompetizioneCarListGet() { return PrivateCarListGet(FILE.CARSLIST_ACC); }
        public Dictionary<string, string> AMS2CarListGet() { return PrivateCarListGet(FILE.CARSLIST_AMS2); }
        public Dictionary<string, string> F1_2021CarListGet() { return PrivateCarListGet(FILE.CARSLIST_F12021); }
        public Dictionary<string, string> F1_22CarListGet() { return PrivateCarListGet(FILE.CARSLIST_F122); }
        public Dictionary<string, string> F1_23CarListGet() { return PrivateCarListGet(FILE.CARSLIST_F123); }
        public Dictionary<string, string> F1_24CarListGet() { return PrivateCarListGet(FILE.CARSLIST_F124); }
        public Dictionary<string, string> F1_25CarListGet() { return PrivateCarListGet(FILE.CARSLIST_F125); }
        public Dictionary<string, string> iRacingCarListGet() { return PrivateCarListGet(FILE.CARSLIST_iRacing); }
        public Dictionary<string, string> R3ECarListGet() { return PrivateCarListGet(FILE.CARSLIST_R3E); }
        public Dictionary<string, string> rF2CarListGet() { return PrivateCarListGet(FILE.CARSLIST_rF2); }
        public Dictionary<string, string> LMUCarListGet() { return PrivateCarListGet(FILE.CARSLIST_LMU); }
        public Dictionary<string, string> WRC23CarListGet() { return PrivateCarListGet(FILE.CARSLIST_WRC23); }
        public Dictionary<string, string> FMCarListGet() { return PrivateCarListGet(FILE.CARSLIST_FM); }

        public Dictionary<string, string> AssettoCorsaCustomCarListGet() { return PrivateCarListGet(FILE.CARSLIST_AC_CUSTOM); }
        public Dictionary<string, string> AMS2CustomCarListGet() { return PrivateCarListGet(FILE.CARSLIST_AMS2_CUSTOM); }
        public Dictionary<string, string> rF2CustomCarListGet() { return PrivateCarListGet(FILE.CARSLIST_rF2_CUSTOM); }
        /// <summary>
        /// These overloads copy the custom entries into the caller's sorted list, changing it in
        /// place, and return that same object; a custom id replaces a shipped one.
        /// </summary>
        public SortedDictionary<string, string> AssettoCorsaCustomCarListGet(SortedDictionary<string, string> CarList) { return PrivateMerge(CarList, AssettoCorsaCustomCarListGet()); }
        public SortedDictionary<string, string> AMS2CustomCarListGet(SortedDictionary<string, string> CarList) { return PrivateMerge(CarList, AMS2CustomCarListGet()); }
        public SortedDictionary<string, string> rF2CustomCarListGet(SortedDictionary<string, string> CarList) { return PrivateMerge(CarList, rF2CustomCarListGet()); }

        public Dictionary<string, string> AssettoCorsaProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_AC, "Profile"); }
        public Dictionary<string, string> AssettoCorsaCompetizioneProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_ACC, "Profile"); }
        public Dictionary<string, string> AMS2ProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_AMS2, "Profile"); }
        public Dictionary<string, string> F1_2021ProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_F12021, "Profile"); }
        public Dictionary<string, string> F1_22ProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_F122, "Profile"); }
        public Dictionary<string, string> F1_23ProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_F123, "Profile"); }
        public Dictionary<string, string> F1_24ProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_F124, "Profile"); }
        public Dictionary<string, string> F1_25ProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_F125, "Profile"); }
        public Dictionary<string, string> iRacingProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_iRacing, "Profile"); }
        public Dictionary<string, string> R3EProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_R3E, "Profile"); }
        public Dictionary<string, string> rF2ProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_rF2, "Profile"); }
        public Dictionary<string, string> LMUProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_LMU, "Profile"); }
        public Dictionary<string, string> WRC23ProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_WRC23, "Profile"); }
        public Dictionary<string, string> FMProfileCarListGet() { return PrivateCarListGet(FILE.PROFILECARSLIST_FM, "Profile"); }
        #endregion

        private static string PrivateKey(int MajorId, int MinorId)
        {
            // E.g. ids 3 and 1 give GAMES + "\3_1".
            return REGISTRY.SUBKEY.GAMES + "\\" + MajorId.ToString() + "_" + MinorId.ToString();
        }

        /// <summary>
        /// Appends one list per Game element. Values are parsed before anything is added, so a
        /// bad entry leaves all lists the same length. A Game without a telemetry element takes
        /// the file's top-level telemetry keys (space separated).
        /// </summary>
        private bool PrivateRead(string XmlFile, bool IsCustom)
        {
            try
            {
                // Load throws on a missing or malformed file, which lands in the catch below; the
                // root telemetry element, "" when absent, is the default for games without their
                // own.
                XElement Root = XDocument.Load(XmlFile).Root;
                string TelemetryDefault = (string)Root.Element("telemetry") ?? "";
                foreach (XElement Game in Root.Elements("Game"))
                {
                    // The int casts throw when majorId or minorId is missing or not an integer,
                    // which ends reading of the whole file at that game: earlier games stay and
                    // later ones are skipped. isSupported accepts "true", "false", "1" or "0" and
                    // is false when absent.
                    int MajorId = (int)Game.Attribute("majorId");
                    int MinorId = (int)Game.Attribute("minorId");
                    bool IsSupported = (bool?)Game.Attribute("isSupported") ?? false;
                    string Key = PrivateKey(MajorId, MinorId);
                    // The XML exelaunch is only a fallback: the registry Get below replaces it
                    // when a value is stored and leaves it as it is otherwise.
                    string ExeLaunch = (string)Game.Element("exelaunch") ?? "";
                    string Profile = "";
                    bool IsLaunchViaExe = false, IsSteamInstalled = false, IsFavorite = false, IsHidden = false;
                    PCUtilRegistry.GetRegistryValueCurrentUser(Key, REGISTRY.KEYGAMES.EXELAUNCH, ref ExeLaunch);
                    PCUtilRegistry.GetRegistryValueCurrentUser(Key, REGISTRY.KEYGAMES.DEFAULTPROFILE, ref Profile);
                    PCUtilRegistry.GetRegistryValueCurrentUser(Key, REGISTRY.KEYGAMES.ISEXELAUNCH, ref IsLaunchViaExe);
                    PCUtilRegistry.GetRegistryValueCurrentUser(Key, REGISTRY.KEYGAMES.ISSTEAMINSTALLED, ref IsSteamInstalled);
                    PCUtilRegistry.GetRegistryValueCurrentUser(Key, REGISTRY.KEYGAMES.ISFAVORITE, ref IsFavorite);
                    PCUtilRegistry.GetRegistryValueCurrentUser(Key, REGISTRY.KEYGAMES.ISHIDDEN, ref IsHidden);

                    MajorIdList.Add(MajorId);
                    MinorIdList.Add(MinorId);
                    TitleList.Add((string)Game.Element("title") ?? "");
                    ImageLogoList.Add((string)Game.Element("img") ?? "");
                    ExeNameListList.Add(Game.Elements("exe").Select(Exe => Exe.Value).ToList());
                    // The Steam id is the id attribute of steamlaunch, and the launch entry is
                    // that element's text.
                    SteamIdList.Add((string)Game.Element("steamlaunch")?.Attribute("id") ?? "");
                    SteamLaunchList.Add((string)Game.Element("steamlaunch") ?? "");
                    // Splitting with null separators splits on any whitespace, e.g. "a  b\tc"
                    // gives a, b, c. A telemetry element that is present but empty yields "" and
                    // therefore no keys, not the file default.
                    TelemetryListList.Add(((string)Game.Element("telemetry") ?? TelemetryDefault).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).ToList());
                    IniPathList.Add((string)Game.Element("ini") ?? "");
                    RecommendedSettingsLink.Add((string)Game.Element("recommended") ?? "");
                    ExeLaunchList.Add(ExeLaunch);
                    GameProfileList.Add(Profile);
                    AttributeList.Add(new GameAttributes { GameProfile = Profile });
                    IsSupportedList.Add(IsSupported);
                    IsLaunchViaExeList.Add(IsLaunchViaExe);
                    IsSteamInstalledList.Add(IsSteamInstalled);
                    IsFavoriteList.Add(IsFavorite);
                    IsHiddenList.Add(IsHidden);
                    IsCustomGameList.Add(IsCustom);
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileGameConfig::PrivateRead | " + XmlFile + " (" + ex.Message + ")");
                return false;
            }
            // Count is the running total, so after the custom file it includes the shipped games
            // too.
            LOGGER.Trace(LOG_LEVEL.XML, "PCXmlFileGameConfig::PrivateRead | " + XmlFile + " read, " + Count.ToString() + " games");
            return true;
        }

        /// <summary>
        /// One reader for every car list: a root whose children are named by car id and carry the
        /// value in an attribute (CarName, or Profile in the profile car lists). A missing or
        /// broken file gives an empty list; a repeated id keeps its last value.
        /// </summary>
        private static Dictionary<string, string> PrivateCarListGet(string FileName, string ValueAttribute = "CarName")
        {
            var Cars = new Dictionary<string, string>();
            string XmlFile = DIR.APPDATAXMLFOLDER + "\\" + FileName;
            try
            {
                // Each child's element name is the id, e.g. <car_a CarName="Car A"/> gives "car_a"
                // mapped to "Car A"; a missing attribute gives "". The whole document parses
                // before the loop, so a malformed file gives no entries at all.
                foreach (XElement Car in XDocument.Load(XmlFile).Root.Elements())
                {
                    Cars[Car.Name.LocalName] = (string)Car.Attribute(ValueAttribute) ?? "";
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileGameConfig::PrivateCarListGet | " + XmlFile + " (" + ex.Message + ")");
            }
            return Cars;
        }

        private static SortedDictionary<string, string> PrivateMerge(SortedDictionary<string, string> CarList, Dictionary<string, string> Custom)
        {
            foreach (var Car in Custom)
            {
                // Indexer assignment lets a custom entry overwrite a shipped entry with the same
                // id instead of throwing, as Add would.
                CarList[Car.Key] = Car.Value;
            }
            return CarList;
        }
    }
}
