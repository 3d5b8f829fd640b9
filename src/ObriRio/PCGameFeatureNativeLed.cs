/*
 * Switches a game's built-in wheel LED and display support on or off for a game picked by a pair
 * of numeric ids, or tells the user how to do it inside the game. Enable and Disable map each
 * (MajorId, MinorId) pair to one private handler, pass true or false as the direction, and return
 * that handler's bool together with the Message it fills. Some handlers edit a config file: a text
 * file found through the Steam app manifest, or an XML file under the user's Documents folder.
 * Others only build numbered in-game steps or report that nothing is needed. Two handlers prompt
 * for a profile name and keep the last one in a per-user registry value, which carries state
 * between calls.
 */
using System;
using System.IO;
using System.Xml;

namespace ObriRio
{
    /// <summary>
    /// Static holder with no fields, so each call starts fresh apart from what the files and
    /// registry values already hold; the handlers share only the Message out-parameter pattern and
    /// the true/false direction flag.
    /// </summary>
    public static class PCGameFeatureNativeLed
    {
        /// <summary>
        /// Checks the pairs one by one and returns on the first match, so only one handler runs per
        /// call. Pairs with no branch, for example (3, 0) or (6, 1), fall to the final return:
        /// true, with Message left as the caller passed it. Handlers that edit files need SteamId
        /// and GameSteamFiles only for the manifest-based games; the others ignore them.
        /// </summary>
        public static bool Enable(int MajorId, int MinorId, string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            // Logs the pair before dispatch, so a trace shows which id pair was requested even
            // when no branch matches.
            LOGGER.Trace(LOG_LEVEL.INFO, "PCGameFeatureNativeLed::Enable | " + MajorId.ToString() + " " + MinorId.ToString());

            /* AssettoCorsa */
            if (0 == MajorId && 0 == MinorId)    return PrivateAssettoCorsa(SteamId, GameSteamFiles, ref Message, true);
            /* AssettoCorsaCompetizione */
            if (0 == MajorId && 1 == MinorId)    return PrivateAssettoCorsaCompetizione(ref Message, true);
            /* AssettoCorsaEvo */ 
            if (0 == MajorId && 2 == MinorId)    return PrivateAssettoCorsaEvo(ref Message, true);
            /* Automobilista */
            if (1 == MajorId && 0 == MinorId)    return PrivateAutomobilista(SteamId, GameSteamFiles, ref Message, true);
            /* Automobilista2*/
            if (1 == MajorId && 1 == MinorId)    return PrivateAutomobilista2(ref Message, true);
            /* DirtRally */
            if (2 == MajorId && 0 == MinorId)    return PrivateDirtRally(MinorId, ref Message, true);
            /* DirtRally2 */
            if (2 == MajorId && 1 == MinorId)    return PrivateDirtRally(MinorId, ref Message, true);
            /* F12014 */
            if (4 == MajorId && 0 == MinorId)    return PrivateF12014(ref Message, true);
            /* F12015 */
            if (4 == MajorId && 1 == MinorId)    return PrivateF12015(ref Message, true);
            /* F12016 */
            if (4 == MajorId && 2 == MinorId)    return PrivateF12016(ref Message, true);
            /* F12017 */
            if (4 == MajorId && 3 == MinorId)    return PrivateF12017(ref Message, true);
            /* F12018 */
            if (4 == MajorId && 4 == MinorId)    return PrivateF12018(ref Message, true);
            /* F12019 */
            if (4 == MajorId && 5 == MinorId)    return PrivateF12019(ref Message, true);
            /* F12020 */
            if (4 == MajorId && 6 == MinorId)    return PrivateF12020(ref Message, true);
            /* F12021 */
            if (4 == MajorId && 7 == MinorId)    return PrivateF12021(ref Message, true);
            /* F12022 */
            if (4 == MajorId && 8 == MinorId)    return PrivateF12022(ref Message, true);
            /* F12023 */
            if (4 == MajorId && 9 == MinorId)    return PrivateF12023(ref Message, true);
            /* F12024 */
            if (4 == MajorId && 10 == MinorId)    return PrivateF12024(ref Message, true);
            /* F12025 */
            if (4 == MajorId && 11 == MinorId)    return PrivateF12025(ref Message, true);
            /* IRacing */
            if (5 == MajorId && 0 == MinorId)    return PrivateIRacing(ref Message, true);
            /* KartKraft */
            if (6 == MajorId && 0 == MinorId)    return PrivateKartKraft(ref Message);
            /* ProjectCars */
            if (8 == MajorId && 0 == MinorId)    return PrivateProjectCars(ref Message, true);
            /* ProjectCars2 */
            if (8 == MajorId && 1 == MinorId)    return PrivateProjectCars2(ref Message, true);
            /* Race07 */
            if (9 == MajorId && 0 == MinorId)    return PrivateRace07(ref Message);
            /* RaceRoom */
            if (10 == MajorId && 0 == MinorId)   return PrivateRaceroomExperience(ref Message, true);
            /* RFactor */
            if (11 == MajorId && 0 == MinorId)   return PrivateRFactor(ref Message);
            /* RFactor2 */
            if (11 == MajorId && 1 == MinorId)   return PrivateRFactor2(SteamId, GameSteamFiles, ref Message, true);
            /* LaMansUltimate */
            if (11 == MajorId && 2 == MinorId)   return PrivateLMU(SteamId, GameSteamFiles, ref Message, true);
            /* GRID2019 */
            if (14 == MajorId && 0 == MinorId)   return PrivateGRID2019(ref Message, true);
            /* WRCGenerations */
            if (15 == MajorId && 0 == MinorId)   return PrivateWRCGenerations(ref Message);
            /* WRC23 */
            if (16 == MajorId && 0 == MinorId)   return PrivateWRC23(ref Message);
            /* ForzaMotorsport */
            if (17 == MajorId && 0 == MinorId)   return PrivateForzaMotorsport(ref Message);
            /* BeamNG.drive */
            if (18 == MajorId && 0 == MinorId)   return PrivateBeamNg(ref Message);

            // Reached only when no pair matched, so the caller gets success with no message text
            // set.
            return true;
        }

        /// <summary>
        /// Mirrors Enable branch for branch, with false as the direction, so a handler reverts the
        /// same keys that Enable set. Handlers with no direction parameter, such as
        /// PrivateKartKraft, produce the same result either way.
        /// </summary>
        public static bool Disable(int MajorId, int MinorId, string FolderPath, string IniPath, string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            // Same trace as Enable but tagged Disable, so the two paths can be told apart in the
            // log.
            LOGGER.Trace(LOG_LEVEL.INFO, "PCGameFeatureNativeLed::Disable | " + MajorId.ToString() + " " + MinorId.ToString());

            /* AssettoCorsa */
            if (0 == MajorId && 0 == MinorId)   return PrivateAssettoCorsa(SteamId, GameSteamFiles, ref Message, false);
            /* AssettoCorsaCompetizione */
            if (0 == MajorId && 1 == MinorId)   return PrivateAssettoCorsaCompetizione(ref Message, false);
            /* AssettoCorsaEvo */
            if (0 == MajorId && 2 == MinorId)   return PrivateAssettoCorsaEvo(ref Message, false);
            /* Automobilista */
            if (1 == MajorId && 0 == MinorId)   return PrivateAutomobilista(SteamId, GameSteamFiles, ref Message, false);
            /* Automobilista2*/
            if (1 == MajorId && 1 == MinorId)    return PrivateAutomobilista2(ref Message, false);
            /* DirtRally */
            if (2 == MajorId && 0 == MinorId)    return PrivateDirtRally(MinorId, ref Message, false);
            /* DirtRally2 */
            if (2 == MajorId && 1 == MinorId)    return PrivateDirtRally(MinorId, ref Message, false);
            /* F12014 */
            if (4 == MajorId && 0 == MinorId)    return PrivateF12014(ref Message, false);
            /* F12015 */
            if (4 == MajorId && 1 == MinorId)    return PrivateF12015(ref Message, false);
            /* F12016 */
            if (4 == MajorId && 2 == MinorId)    return PrivateF12016(ref Message, false);
            /* F12017 */
            if (4 == MajorId && 3 == MinorId)    return PrivateF12017(ref Message, false);
            /* F12018 */
            if (4 == MajorId && 4 == MinorId)    return PrivateF12018(ref Message, false);
            /* F12019 */
            if (4 == MajorId && 5 == MinorId)    return PrivateF12019(ref Message, false);
            /* F12020 */
            if (4 == MajorId && 6 == MinorId)    return PrivateF12020(ref Message, false);
            /* F12021 */
            if (4 == MajorId && 7 == MinorId)    return PrivateF12021(ref Message, false);
            /* F12022 */
            if (4 == MajorId && 8 == MinorId)    return PrivateF12022(ref Message, false);
            /* F12023 */
            if (4 == MajorId && 9 == MinorId)    return PrivateF12023(ref Message, false);
            /* F12024 */
            if (4 == MajorId && 10 == MinorId)    return PrivateF12024(ref Message, false);
            /* F12025 */
            if (4 == MajorId && 11 == MinorId)    return PrivateF12025(ref Message, false);
            /* IRacing */
            if (5 == MajorId && 0 == MinorId)    return PrivateIRacing(ref Message, false);
            /* KartKraft */
            if (6 == MajorId && 0 == MinorId)    return PrivateKartKraft(ref Message);
            /* ProjectCars */
            if (8 == MajorId && 0 == MinorId)    return PrivateProjectCars(ref Message, false);
            /* ProjectCars2 */
            if (8 == MajorId && 1 == MinorId)    return PrivateProjectCars2(ref Message, false);
            /* Race07 */
            if (9 == MajorId && 0 == MinorId)    return PrivateRace07(ref Message);
            /* RaceRoom */
            if (10 == MajorId && 0 == MinorId)   return PrivateRaceroomExperience(ref Message, false);
            /* RFactor */
            if (11 == MajorId && 0 == MinorId)   return PrivateRFactor(ref Message);
            /* RFactor2 */
            if (11 == MajorId && 1 == MinorId)   return PrivateRFactor2(SteamId, GameSteamFiles, ref Message, false);
            /* LaMansUltimate */
            if (11 == MajorId && 2 == MinorId)   return PrivateLMU(SteamId, GameSteamFiles, ref Message, false);
            /* GRID2019 */
            if (14 == MajorId && 0 == MinorId)   return PrivateGRID2019(ref Message, false);
            /* WRCGenerations */
            if (15 == MajorId && 0 == MinorId)   return PrivateWRCGenerations(ref Message);
            /* WRC23 */
            if (16 == MajorId && 0 == MinorId)   return PrivateWRC23(ref Message);
            /* ForzaMotorsport */
            if (17 == MajorId && 0 == MinorId)   return PrivateForzaMotorsport(ref Message);
            /* BeamNG.drive */
            if (18 == MajorId && 0 == MinorId)   return PrivateBeamNg(ref Message);

            // Same fall-through as Enable: an unmatched pair reports success with Message
            // untouched.
            return true;
        }

        /// <summary>
        /// Resolves the install folder through the Steam app manifest, then rewrites one key line
        /// in a cfg ini. Each of the four steps can fail on its own, and each failure sets its own
        /// Message and returns false right away, so later steps never run on a bad path.
        /// </summary>
        private static bool PrivateAssettoCorsa(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message, bool Enable)
        {
            // Starts empty and is filled by reference; it must be set before the path is built
            // below.
            string FolderPath = "";
            // On failure FolderPath may still be empty, so the method returns before any path is
            // built from it.
            if (false == GameSteamFiles.AppManifestFilePathGet(SteamId, ref FolderPath))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateAssettoCorsa | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "Assetto Corsa: Manifest file not found";
                return false;
            }

            // Holds the manifest's installdir value, the folder name under common used in the path
            // below.
            string InstallDir = "";
            // Reads the installdir key from the same manifest that the previous call located.
            if (false == GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref InstallDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateAssettoCorsa | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "Assetto Corsa: installdir not found";
                return false;
            }

            // For example, FolderPath "D:\Lib" and installdir "Game" give
            // "D:\Lib\common\Game\system\cfg\jalnerio.ini".
            string IniFile = FolderPath + "\\common\\" + InstallDir + "\\system\\cfg\\jalnerio.ini";
            // Checking existence first gives the user a "not found" message instead of a generic
            // edit failure when the game layout differs.
            if (false == PCUtilDirectoriesAndFiles.FileExists(IniFile))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateAssettoCorsa | PCUtilDirectoriesAndFiles.FileExists Failed!");
                Message = "Assetto Corsa: jalnerio.ini not found";
                return false;
            }

            // Defaults to the off line; for example Enable false writes "ENABLED=0" and Enable
            // true writes "ENABLED=1".
            string SettingMatch = "ENABLED=0";
            if (true == Enable)
                SettingMatch = "ENABLED=1";

            // Given the key prefix to look for and the whole line to write; the replacement
            // carries the same prefix, so the key can still be found on the next toggle.
            if (false == PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent(IniFile, "ENABLED=", SettingMatch))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateAssettoCorsa | PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent Failed!");
                Message = "Assetto Corsa: jalnerio.ini edit failed";
                return false;
            }

            // Set only after the edit call reports success.
            Message = "Assetto Corsa: jalnerio.ini edit success";
            return true;
        }

        /// <summary>
        /// Edits no file; it returns numbered steps for the user to follow in the game's menus and
        /// returns false, so the caller can tell it apart from a handler that changed a file.
        /// </summary>
        private static bool PrivateAssettoCorsaCompetizione(ref string Message, bool Enable)
        {
            // Heads the message: "Disable" when Enable is true and "Enable" when it is false.
            string FlagText = "Enable";
            if (true == Enable)
                FlagText = "Disable";

            // The value named in step 4; Enable true gives the quoted "ENABLED", false gives
            // "DISABLED", each kept in literal quotes inside the text.
            string EnableText = "\"DISABLED\"";
            if (true == Enable)
                EnableText = "\"ENABLED\"";

            // Seven steps joined with Environment.NewLine, so the text wraps correctly in whatever
            // control shows Message on the current platform.
            string Setup = FlagText + " Assetto Corsa Competizione VelvaLio support:"
                + Environment.NewLine + "1. Start the game \"Assetto Corsa Competizione\"​"
                + Environment.NewLine + "2. Go to \"OPTIONS\"​"
                + Environment.NewLine + "3. Go to \"GENERAL\"​"
                + Environment.NewLine + "4. Set \"JALNERIO LEDS\" to " + EnableText
                + Environment.NewLine + "5. Go back to to \"OPTIONS\""
                + Environment.NewLine + "6. Go to \"CONTROLS\""
                + Environment.NewLine + "7. Set \"MANUFACTURER EXTRAS\" to \"ENABLED\"";

            // Message is the only output; nothing is written to disk or to the registry.
            Message = Setup;

            // False even though Message now holds the steps.
            return false;
        }

        /// <summary>
        /// Sets a fixed notice and returns false whatever the direction.
        /// </summary>
        private static bool PrivateAssettoCorsaEvo(ref string Message, bool Enable)
        {
            Message = "Assetto Corsa Evo: No action possible currently." + Environment.NewLine + "Title is still in development";
            return false;
        }

        /// <summary>
        /// Same manifest lookup as PrivateAssettoCorsa, then asks the user for a controller preset
        /// name, edits two keys in that preset's ini, and stores the name in the registry on
        /// success. A cancel or any failed step returns false before the registry is touched.
        /// </summary>
        private static bool PrivateAutomobilista(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message, bool Enable)
        {
            string FolderPath = "";
            if (false == GameSteamFiles.AppManifestFilePathGet(SteamId, ref FolderPath))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateAutomobilista | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "Automobilista: Manifest file not found";
                return false;
            }

            string InstallDir = "";
            if (false == GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref InstallDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateAutomobilista | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "Automobilista: installdir not found";
                return false;
            }

            // Heads the prompt title: "Disable" when Enable is true, "Enable" otherwise.
            string FlagText = "Enable";
            if (true == Enable)
                FlagText = "Disable";

            // Prompt body: menu steps that show where to find the preset name, ending with the
            // request to type it.
            string InstructionsText = "To check the current controller presets:" + Environment.NewLine +
                "1. Start the game \"Automobilista\"​" + Environment.NewLine +
                "2. Go to \"GAME SETTINGS\" (Gear icon)​" + Environment.NewLine +
                "3. Go to \"CONTROLS\"​" + Environment.NewLine +
                "4. Select a \"CONTROLLER PRESETS\"" + Environment.NewLine + Environment.NewLine +
                "Enter Controller Presets name:";

            // Read before the prompt so it can be the prompt's default; the first call ever seeds
            // the registry with a built-in name (see PrivateAutomobilistaDefaultPresetGet).
            string PreviousPresetFromRegistry = PrivateAutomobilistaDefaultPresetGet();
            // The returned text becomes part of a file name below, with no trimming; for example
            // an input of "My Wheel" targets My Wheel.ini.
            string Preset = PCUiPrompt.Instance.ShowInput(FlagText + " Automobilista VelvaLio support: ", InstructionsText, "Ok", "Cancel", PreviousPresetFromRegistry); ;
            // Null is treated as cancel; an empty string is not null and goes on to the file check
            // as ".ini".
            if (Preset == null)
            {
                Message = "Automobilista: Setup cancelled";
                return false;
            }

            // Note the capital C in Common here, unlike PrivateAssettoCorsa; Windows paths are
            // case-insensitive, so both forms find the same folder there.
            string IniFile = FolderPath + "\\Common\\" + InstallDir + "\\UserData\\Controller\\" + Preset + ".ini";
            if (false == PCUtilDirectoriesAndFiles.FileExists(IniFile))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateAutomobilista | PCUtilDirectoriesAndFiles.FileExists Failed!");
                Message = "Automobilista: " + Preset + ".ini not found";
                return false;
            }

            // Both keys default to the quoted "0" value; Enable true switches both to "1"
            // together, so the two settings never differ after a successful run.
            string SettingMatch1 = "Use Additional Hardware Features=\"0\"";
            string SettingMatch2 = "Hardware 3Digit Display=\"0\"";
            if (true == Enable)
            {
                SettingMatch1 = "Use Additional Hardware Features=\"1\"";
                SettingMatch2 = "Hardware 3Digit Display=\"1\"";
            }

            // Failure here returns before the second key is touched, leaving the file unchanged by
            // this method.
            if (false == PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent(IniFile, "Use Additional Hardware Features", SettingMatch1))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateAutomobilista | PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent Failed!");
                Message = "Automobilista: " + Preset + ".ini edit failed";
                return false;
            }

            // If this fails the first key has already been rewritten, so the file keeps the new
            // first value with the old second one.
            if (false == PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent(IniFile, "Hardware 3Digit Display", SettingMatch2))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateAutomobilista | PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent Failed!");
                Message = "Automobilista: " + Preset + ".ini edit failed";
                return false;
            }

            // Reached only after both edits succeed, so a failed or cancelled run never replaces
            // the remembered preset.
            PrivateAutomobilistaDefaultPresetSet(PreviousPresetFromRegistry, Preset);

            // Success text tells the user to restart the game; the edit only changes the file on
            // disk.
            Message = "Automobilista: " + Preset + ".ini edit success" + Environment.NewLine + "Please restart Automobilista for the changes to take effect.";
            return true;
        }

        /// <summary>
        /// Instruction-only, like PrivateAssettoCorsaCompetizione, but returns true; only the final
        /// step's value changes, quoted Yes for Enable true and quoted No otherwise.
        /// </summary>
        private static bool PrivateAutomobilista2(ref string Message, bool Enable)
        {
            string FlagText = "Enable";
            if (true == Enable)
                FlagText = "Disable";

            string EnableText = "\"No\"";
            if (true == Enable)
                EnableText = "\"Yes\"";

            string Setup = FlagText + " Automobilista 2 VelvaLio support:"
                + Environment.NewLine + "1. Start the game \"Automobilista 2\"​"
                + Environment.NewLine + "2. Go to \"Options\"​"
                + Environment.NewLine + "3. Go to \"Controls\"​"
                + Environment.NewLine + "4. Go to \"Configuration\"​"
                + Environment.NewLine + "5. Set \"RPM/Gear Display\" to " + EnableText;

            Message = Setup;
            return true;
        }

        /// <summary>
        /// Returns the remembered preset name from the current-user registry, falling back to a
        /// built-in default.
        /// </summary>
        private static string PrivateAutomobilistaDefaultPresetGet()
        {
            string PreviousPreset = string.Empty;
            // A failed read, such as a missing value on first run, takes the fallback branch.
            if (false == PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DefaultPresetAutomobilista", ref PreviousPreset))
            {
                // The default is written back at once, so later reads succeed and return it until
                // PrivateAutomobilistaDefaultPresetSet changes it.
                PreviousPreset = "Jalnerio ClubSport Wheel";
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DefaultPresetAutomobilista", PreviousPreset);
            }

            // Never null on the fallback path; on a successful read it is whatever the registry
            // helper filled in.
            return PreviousPreset;
        }

        /// <summary>
        /// Writes the new name only when it differs, which avoids a registry write on every repeat
        /// run with the same preset.
        /// </summary>
        private static void PrivateAutomobilistaDefaultPresetSet(string OldPreset, string NewPreset)
        {
            // string.Equals is ordinal and case-sensitive here, so "Wheel" and "wheel" count as
            // different and trigger a write.
            if (false == string.Equals(OldPreset, NewPreset))
            {
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DefaultPresetAutomobilista", NewPreset);
            }
        }

        /// <summary>
        /// Handles two games that share one XML layout; MinorId picks the Documents subfolder and
        /// the label used in Message. Everything from load to save sits in one try block, so any
        /// I/O, XML or missing-node error becomes a false result with the exception text in
        /// Message.
        /// </summary>
        private static bool PrivateDirtRally(int MinorId, ref string Message, bool Enable)
        {
            // SpecialFolder.Personal is the same folder as MyDocuments, the user's Documents
            // folder on Windows.
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            /* DirtRally */
            string XmlPath = @"My Games\Dirt Rally\hardwaresettings";
            string GameName = "Dirt Rally";
            // Only MinorId 1 switches paths; any other value, including the 0 that Enable passes,
            // keeps the first folder and label.
            if (1 == MinorId)
            {
                XmlPath     = @"My Games\DiRT Rally 2.0\hardwaresettings";
                GameName    = "Dirt Rally 2.0";
            }

            // For example a Documents folder of C:\Users\U with MinorId 1 gives C:\Users\U\My
            // Games\DiRT Rally 2.0\hardwaresettings\hardware_settings_config.xml.
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";
            try
            {
                // Load throws if the file or folder is missing or the XML is malformed; the catch
                // below turns that into the failure message.
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                // The XPath starts with "/", so it is evaluated from the document root; a root
                // element with another name yields zero nodes rather than an exception.
                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/motion_platform/jalnerio");
                int ConfigNodeCount     = configNodes.Count;
                // With no matching node the method returns false before the save, so the file is
                // left as it was.
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateDirtRally | Node List is Empty!");
                    return false;
                }

                // Only the first matched node is changed; any further matches keep their values.
                // If the node has no enabled attribute, GetNamedItem returns null and the
                // resulting exception lands in the catch.
                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("enabled").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("enabled").Value = "false";
                }

                // Save writes the whole document back over the same path, so other settings in the
                // file are rewritten from the loaded copy.
                doc.Save(XmlFile);

                Message = GameName + ": Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                // The exception text is embedded in the user message, so file-not-found and parse
                // errors are told apart without reading the log.
                Message = GameName + ": Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateDirtRallySetup | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same load, edit and save pattern as PrivateDirtRally, but on a different node and
        /// attribute, as the XPath and attribute name below show.
        /// </summary>
        private static bool PrivateF12014(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 2014\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                // This one handler targets motion/udp; the later XML handlers from PrivateF12015
                // on use led_display.
                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                int ConfigNodeCount     = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12014 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                doc.Save(XmlFile);

                Message = "F1 2014: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 2014: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12014 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Sets jalnerioNativeSupport on the first led_display node and saves. The handlers up to
        /// PrivateF12025 repeat this and differ only in folder and label.
        /// </summary>
        private static bool PrivateF12015(ref string Message, bool Enable)
        {
            // Four-digit label in the folder name; the same file name and hardwaresettings
            // subfolder are used by every XML handler here.
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 2015\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                // Only the root's direct led_display children match; a led_display nested deeper
                // is not found by this path.
                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12015 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                // Nothing is written unless the node was found and the attribute set without an
                // exception.
                doc.Save(XmlFile);

                Message = "F1 2015: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 2015: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12015 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same steps as PrivateF12015; only the folder and the label in Message change.
        /// </summary>
        private static bool PrivateF12016(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 2016\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                // An empty result returns false before any write, so a file without this node is
                // never saved.
                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12016 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                // The save happens inside the try, so a read-only or locked file also ends in the
                // catch.
                doc.Save(XmlFile);

                Message = "F1 2016: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 2016: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12016 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same steps as PrivateF12015 for its own Documents subfolder.
        /// </summary>
        private static bool PrivateF12017(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 2017\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                // Node lookup is by element path only; attribute values on led_display do not
                // affect which node is picked.
                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12017 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                // Save overwrites the loaded file in place; there is no backup copy.
                doc.Save(XmlFile);

                Message = "F1 2017: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 2017: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12017 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same steps as PrivateF12015 for its own Documents subfolder.
        /// </summary>
        private static bool PrivateF12018(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 2018\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                // If several led_display children exist, index 0 below picks the first in document
                // order.
                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12018 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                doc.Save(XmlFile);

                Message = "F1 2018: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 2018: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12018 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same steps as PrivateF12015 for its own Documents subfolder.
        /// </summary>
        private static bool PrivateF12019(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 2019\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                // Missing node and missing attribute end differently: the first returns false with
                // only a log line, the second goes through the catch and sets Message.
                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12019 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                doc.Save(XmlFile);

                Message = "F1 2019: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 2019: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12019 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same steps as PrivateF12015 for its own Documents subfolder.
        /// </summary>
        private static bool PrivateF12020(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 2020\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12020 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                // Reached only when the attribute assignment did not throw.
                doc.Save(XmlFile);

                Message = "F1 2020: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 2020: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12020 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same steps as PrivateF12015; this is the last handler whose folder name uses a
        /// four-digit label.
        /// </summary>
        private static bool PrivateF12021(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 2021\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12021 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                doc.Save(XmlFile);

                Message = "F1 2021: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 2021: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12021 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// From this handler on the folder name uses a two-digit label, so the path differs in form
        /// as well as number from PrivateF12021.
        /// </summary>
        private static bool PrivateF12022(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 22\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12022 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                doc.Save(XmlFile);

                Message = "F1 22: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 22: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12022 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same steps as PrivateF12022 for its own two-digit folder.
        /// </summary>
        private static bool PrivateF12023(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 23\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12023 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                doc.Save(XmlFile);

                Message = "F1 23: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 23: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12023 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Adds a fallback to a Beta folder before the usual load, edit and save steps.
        /// </summary>
        private static bool PrivateF12024(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 24\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";
            // Built with the same file name under a second folder whose name adds a Beta suffix.
            string XmlFileBeta = Folder + "\\" + @"My Games\F1 24 Beta\hardwaresettings" + "\\hardware_settings_config.xml";

            // The Beta file is used only when it exists and the main one does not; when both exist
            // the main file wins, and when neither exists the main path is loaded and the
            // missing-file exception reaches the catch.
            if (System.IO.File.Exists(XmlFileBeta) && System.IO.File.Exists(XmlFile) == false)
            {
                XmlFile = XmlFileBeta;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12024 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                // Saves to whichever path was chosen above, so a Beta file is edited in its own
                // folder.
                doc.Save(XmlFile);

                Message = "F1 24: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 24: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12024 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same Beta fallback and edit steps as PrivateF12024 for the next folder pair.
        /// </summary>
        private static bool PrivateF12025(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\F1 25\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";
            string XmlFileBeta = Folder + "\\" + @"My Games\F1 25 Beta\hardwaresettings" + "\\hardware_settings_config.xml";

            // Same rule as PrivateF12024: Beta only when the main file is absent.
            if (System.IO.File.Exists(XmlFileBeta) && System.IO.File.Exists(XmlFile) == false)
            {
                XmlFile = XmlFileBeta;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12025 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                // Message always names the main title, even when the Beta file was the one edited.
                doc.Save(XmlFile);

                Message = "F1 25: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "F1 25: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12025 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Uses the same node and attribute as PrivateDirtRally (motion_platform/jalnerio,
        /// "enabled"), not led_display.
        /// </summary>
        private static bool PrivateGRID2019(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath = @"My Games\GRID (2019)\hardwaresettings";
            string XmlFile = Folder + "\\" + XmlPath + "\\hardware_settings_config.xml";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/motion_platform/jalnerio");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGRID2019 | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("enabled").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("enabled").Value = "false";
                }

                doc.Save(XmlFile);

                Message = "GRID 2019: Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = "GRID 2019: Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGRID2019 | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Instruction-only and returns false, like PrivateAssettoCorsaCompetizione; step 4's value
        /// is quoted "Checked" for Enable true and "Unchecked" otherwise.
        /// </summary>
        private static bool PrivateIRacing(ref string Message, bool Enable)
        {
            string FlagText = "Enable";
            if (true == Enable)
                FlagText = "Disable";

            string EnableText = "\"Unchecked\"";
            if (true == Enable)
                EnableText = "\"Checked\"";

            string Setup = FlagText + " iRacing VelvaLio support:"
                + Environment.NewLine + "1. Start the game \"iRacing\"​"
                + Environment.NewLine + "2. Go to \"OPTIONS\"​"
                + Environment.NewLine + "3. Go to \"EXTERNAL DISPLAY\"​"
                + Environment.NewLine + "4. Set \"Use wheel shift indicator\" to " + EnableText;

            Message = Setup;
            return false;
        }

        /// <summary>
        /// Takes no direction and always succeeds, so Enable and Disable give the same message.
        /// </summary>
        private static bool PrivateKartKraft(ref string Message)
        {
            Message = "KartKraft: No Setup Needed";
            return true;
        }

        /// <summary>
        /// Same led_display edit as PrivateF12015 for a fixed folder under My Games, with its label
        /// kept in GameName so both the success and failure messages can use it.
        /// </summary>
        private static bool PrivateGameGridSetup(ref string Message, bool Enable)
        {
            string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string XmlPath1 = @"My Games\GRID Autosport\hardwaresettings";
            string GameName = "Grid Autosport";
            string XmlFile = Folder + "\\" + XmlPath1 + "\\hardware_settings_config.xml";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);

                XmlNodeList configNodes = doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                int ConfigNodeCount = configNodes.Count;
                if (0 >= ConfigNodeCount)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGameGridSetup | Node List is Empty!");
                    return false;
                }

                if (true == Enable)
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "true";
                }
                else
                {
                    configNodes[0].Attributes.GetNamedItem("jalnerioNativeSupport").Value = "false";
                }

                doc.Save(XmlFile);
                Message = GameName + ": Config file setup success";
                return true;
            }
            catch (Exception ex)
            {
                Message = GameName + ": Config file setup failed! (XML error: " + ex.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateGameGridSetup | " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Instruction-only with five menu steps; returns false, and only the last step's Yes or No
        /// depends on Enable.
        /// </summary>
        private static bool PrivateProjectCars(ref string Message, bool Enable)
        {
            string FlagText = "Enable";
            if (true == Enable)
                FlagText = "Disable";

            string EnableText = "\"No\"";
            if (true == Enable)
                EnableText = "\"Yes\"";

            string Setup = FlagText + " Project CARS VelvaLio support:"
                + Environment.NewLine + "1. Start the game \"Project CARS\"​"
                + Environment.NewLine + "2. Go to \"Options & Help\"​"
                + Environment.NewLine + "3. Go to \"Controls\"​"
                + Environment.NewLine + "4. Go to \"Configuration\"​"
                + Environment.NewLine + "5. Set \"RPM/Gear Display\" to " + EnableText;

            Message = Setup;
            return false;
        }

        /// <summary>
        /// Same instructions as PrivateProjectCars except the title and the menu name in step 2;
        /// also returns false.
        /// </summary>
        private static bool PrivateProjectCars2(ref string Message, bool Enable)
        {
            string FlagText = "Enable";
            if (true == Enable)
                FlagText = "Disable";

            string EnableText = "\"No\"";
            if (true == Enable)
                EnableText = "\"Yes\"";

            string Setup = FlagText + " Project CARS 2 VelvaLio support:"
                + Environment.NewLine + "1. Start the game \"Project CARS 2\"​"
                + Environment.NewLine + "2. Go to \"Options\"​"
                + Environment.NewLine + "3. Go to \"Controls\"​"
                + Environment.NewLine + "4. Go to \"Configuration\"​"
                + Environment.NewLine + "5. Set \"RPM/Gear Display\" to " + EnableText;

            Message = Setup;
            return false;
        }

        /// <summary>
        /// Direction-independent notice that always succeeds.
        /// </summary>
        private static bool PrivateRace07(ref string Message)
        {
            Message = "Race 07: No Setup needed";
            return true;
        }

        /// <summary>
        /// Instruction-only but returns true; steps 1 to 7 are shared and the direction picks which
        /// steps 8 and 9 are appended.
        /// </summary>
        private static bool PrivateRaceroomExperience(ref string Message, bool Enable)
        {
            string FlagText = "Enable";
            if (true == Enable)
                FlagText = "Disable";

            string Setup = FlagText + " Raceroom Experience VelvaLio support:"
                + Environment.NewLine + "1. Start the game \"RaceRoom Racing Experience\"​"
                + Environment.NewLine + "2. Go to \"Settings\" (Gear icon)​"
                + Environment.NewLine + "3. Go to \"Control Settings\"​"
                + Environment.NewLine + "4. Go to \"Edit Assignments\"​"
                + Environment.NewLine + "5. Scroll and find section \"Gameplay\"​"
                + Environment.NewLine + "6. Under \"Gameplay\", map any button or keyboard key for \"Rev LEDs toggle\"​"
                + Environment.NewLine + "7. Under \"Gameplay\", map any button or keyboard key for \"Jalnerio® LED Display\"​"
                + Environment.NewLine;
            // Enable true gives one key press per toggle; the other branch asks the user to press
            // repeatedly until the game shows the off state.
            if (true == Enable)
            {
                Setup = Setup + "8. Press the mapped key/button for \"Rev LEDs toggle\"​ to enable the wheel Rev LEDs."
                    + Environment.NewLine;
                Setup = Setup + "9. Press the mapped key/button for \"Jalnerio® LED Display\"​ to enable the wheel LED Display."
                    + Environment.NewLine;
            }
            else
            {
                Setup = Setup + "8. Press the mapped key/button several time for \"Rev LEDs toggle\"​ until \"LEDs used: None.\" is shown in the game."
                    + Environment.NewLine;
                Setup = Setup + "9. Press the mapped key/button several time for \"Jalnerio® LED Display\"​ until \"OFF\" is shown in the wheel LED Display."
                    + Environment.NewLine;
            }
            Message = Setup;
            return true;
        }

        /// <summary>
        /// Direction-independent notice that always succeeds.
        /// </summary>
        private static bool PrivateRFactor(ref string Message)
        {
            Message = "rFactor: No Setup needed";
            return true;
        }

        /// <summary>
        /// Like PrivateAutomobilista but edits two JSON files: the chosen controller profile and
        /// the player's Controller.JSON. Each key is written to both files before the results are
        /// checked, and the profile name is stored in the registry only after all four writes
        /// report success.
        /// </summary>
        private static bool PrivateRFactor2(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message, bool Enable)
        {
            string FolderPath = "";
            if (false == GameSteamFiles.AppManifestFilePathGet(SteamId, ref FolderPath))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateRFactor2 | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "rFactor 2: Manifest file not found";
                return false;
            }

            string InstallDir = "";
            if (false == GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref InstallDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateRFactor2 | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "rFactor 2: installdir not found";
                return false;
            }

            string FlagText = "Enable";
            if (true == Enable)
                FlagText = "Disable";

            string InstructionsText = "To check the current controller profile:" + Environment.NewLine +
                "1. Start the game \"rFactor 2\"​" + Environment.NewLine +
                "2. Go to \"SETTINGS \"​" + Environment.NewLine +
                "3. Go to \"CALIBRATE CONTROLS\"​" + Environment.NewLine +
                "4. Controller profile can be seen at the left of the screen" + Environment.NewLine + Environment.NewLine +
                "Enter Controller profile name:";

            // Read first so the prompt can offer the last successful profile name, with a built-in
            // default on first use.
            string PreviousProfileFromRegistry = PrivateRFactor2DefaultProfileGet();
            string Profile = PCUiPrompt.Instance.ShowInput(FlagText + " rFactor 2 VelvaLio support: ", InstructionsText, "Ok", "Cancel", PreviousProfileFromRegistry);
            // Null is treated as cancel; the method returns before any file is touched.
            if (Profile == null)
            {
                Message = "rFactor 2: Setup cancelled";
                return false;
            }

            // The profile file name comes straight from user input plus ".JSON"; for example "My
            // Wheel" gives UserData\Controller\My Wheel.JSON.
            string IniFile = FolderPath + "\\Common\\" + InstallDir + "\\UserData\\Controller\\" + Profile + ".JSON";
            // Fixed path that does not depend on the profile; only the profile file gets an
            // existence check below, so this file's absence shows up only through the edit result.
            string IniFile2 = FolderPath + "\\Common\\" + InstallDir + "\\UserData\\player\\Controller.JSON";

            if (false == PCUtilDirectoriesAndFiles.FileExists(IniFile))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateRFactor2 | PCUtilDirectoriesAndFiles.FileExists Failed!");
                Message = "rFactor 2: Controller profile not found";
                return false;
            }

            // Each replacement line keeps the quoted key and ends with a comma, as a member in the
            // middle of a JSON object.
            string SettingMatch1 = "\"Use Additional Hardware Features\":false,";
            string SettingMatch2 = "\"Hardware 3Digit Display\":0,";
            if (true == Enable)
            {
                SettingMatch1 = "\"Use Additional Hardware Features\":true,";
                SettingMatch2 = "\"Hardware 3Digit Display\":1,";
            }

            // Both calls run even if the first fails, so the second file may be changed while the
            // profile file is not.
            bool Result1 = PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent(IniFile, "\"Use Additional Hardware Features\"", SettingMatch1);
            bool Result2 = PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent(IniFile2, "\"Use Additional Hardware Features\"", SettingMatch1);
            if (false == Result1 || false == Result2)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateRFactor2 | PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent \"Use Additional Hardware Features\" Failed!");
                Message = "rFactor 2: Controller profile edit failed";
                return false;
            }

            // Reached only after the first key was written to both files; a failure here leaves
            // that first key changed in both.
            Result1 = PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent(IniFile, "\"Hardware 3Digit Display\"", SettingMatch2);
            Result2 = PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent(IniFile2, "\"Hardware 3Digit Display\"", SettingMatch2);
            if (false == Result1 || false == Result2)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateRFactor2 | PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent \"Hardware 3Digit Display\" Failed!");
                Message = "rFactor 2: Controller profile edit failed";
                return false;
            }

            // Save Default Profile Name
            PrivateRFactor2DefaultProfileSet(PreviousProfileFromRegistry, Profile);

            // Success text asks for a restart; only the files on disk change.
            Message = "rFactor 2: Controller profile edit success." + Environment.NewLine + "Please restart rFactor 2 for the changes to take effect.";
            return true;
        }

        /// <summary>
        /// Edits one fixed JSON file under UserData\Player with no prompt and no registry use. The
        /// manifest lookup, the existence check and the two key edits run in order, and each
        /// failure returns false at once.
        /// </summary>
        private static bool PrivateLMU(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message, bool Enable)
        {
            string FolderPath = "";
            if (false == GameSteamFiles.AppManifestFilePathGet(SteamId, ref FolderPath))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateLMU | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "Le Mans Ultimate: Manifest file not found";
                return false;
            }

            string InstallDir = "";
            if (false == GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref InstallDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateRFactor2 | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "Le Mans Ultimate: installdir not found";
                return false;
            }

            // File name is fixed rather than asked for, so every run targets the same file.
            string PlayerFile = "direct input";
            string IniFile = FolderPath + "\\Common\\" + InstallDir + "\\UserData\\Player\\" + PlayerFile + ".JSON";

            if (false == PCUtilDirectoriesAndFiles.FileExists(IniFile))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateLMU | PCUtilDirectoriesAndFiles.FileExists Failed!");
                Message = "Le Mans Ultimate: Controller profile not found";
                return false;
            }

            // Replacement lines start with eight spaces, so the written line keeps that indent;
            // the "use leds" line has no trailing comma, unlike the "Hardware 3Digit Display"
            // line.
            string SettingMatch1 = "        \"Hardware 3Digit Display\":0,";
            string SettingMatch2 = "        \"use leds\":false";
            if (true == Enable)
            {
                SettingMatch1 = "        \"Hardware 3Digit Display\":1,";
                SettingMatch2 = "        \"use leds\":true";
            }

            // A failure here returns before the "use leds" key is touched.
            if (false == PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent(IniFile, "\"Hardware 3Digit Display\"", SettingMatch1))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateLMU | PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent \"Hardware 3Digit Display\" Failed!");
                Message = "Le Mans Ultimate: Controller profile edit failed";
                return false;
            }

            // If this fails the 3Digit key has already been rewritten and stays changed.
            if (false == PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent(IniFile, "\"use leds\"", SettingMatch2))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureNativeLed::PrivateLMU | PCUtilDirectoriesAndFiles.ReplaceLineFromFileContent \"use leds\" Failed!");
                Message = "Le Mans Ultimate: Controller profile edit failed";
                return false;
            }

            // Unlike PrivateRFactor2 this message does not ask for a restart.
            Message = "Le Mans Ultimate: Controller profile edit success.";
            return true;
        }

        /// <summary>
        /// Same read-or-seed pattern as PrivateAutomobilistaDefaultPresetGet, but under its own
        /// value name and with a different default name.
        /// </summary>
        private static string PrivateRFactor2DefaultProfileGet()
        {
            string PreviousProfile = string.Empty;
            if (false == PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DefaultProfileRFactor2", ref PreviousProfile))
            {
                PreviousProfile = "ClubSport Wheel";
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DefaultProfileRFactor2", PreviousProfile);
            }

            return PreviousProfile;
        }

        /// <summary>
        /// Writes only when the name changed, using ordinal case-sensitive comparison.
        /// </summary>
        private static void PrivateRFactor2DefaultProfileSet(string OldProfile, string NewProfile)
        {
            if (false == string.Equals(OldProfile, NewProfile))
            {
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DefaultProfileRFactor2", NewProfile);
            }

            return;
        }

        /// <summary>
        /// Same read-or-seed pattern under a value name of its own, so its stored name never mixes
        /// with the other two.
        /// </summary>
        private static string PrivateLMUDefaultProfileGet()
        {
            string PreviousProfile = string.Empty;
            if (false == PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DefaultProfileLMU", ref PreviousProfile))
            {
                PreviousProfile = "ClubSport Wheel";
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DefaultProfileLMU", PreviousProfile);
            }

            return PreviousProfile;
        }

        /// <summary>
        /// Same conditional write as PrivateRFactor2DefaultProfileSet, under this method's own
        /// value name.
        /// </summary>
        private static void PrivateLMUDefaultProfileSet(string OldProfile, string NewProfile)
        {
            if (false == string.Equals(OldProfile, NewProfile))
            {
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DefaultProfileLMU", NewProfile);
            }

            return;
        }

        /// <summary>
        /// Direction-independent notice that always succeeds.
        /// </summary>
        private static bool PrivateWRCGenerations(ref string Message)
        {
            Message = "WRC Generations: No Setup Needed";
            return true;
        }

        /// <summary>
        /// Always returns the same steps and true; it takes no direction, so Enable and Disable
        /// show identical text, which starts with a space because no direction word comes before
        /// it.
        /// </summary>
        private static bool PrivateWRC23(ref string Message)
        {
            string Setup = " EA WRC VelvaLio support:"
                + Environment.NewLine + "1. Start the game \"EA WRC\"​"
                + Environment.NewLine + "2. Go to \"Options & Extras\""
                + Environment.NewLine + "3. Go to \"CONTROLS \"\u200B"
                + Environment.NewLine + "4. Click on the \"Wheel Base Device Entry\"​"
                + Environment.NewLine + "5. Go to \"Edit Device\"​"
                + Environment.NewLine + "6. Go to \"VIBRATION \"\u200B"
                + Environment.NewLine + "7. Set \"Brake Pedal Vibration\"​ and \"Throttle Pedal Vibration\" to 0"
                + Environment.NewLine;

            Message = Setup;
            return true;
        }

        /// <summary>
        /// Direction-independent notice that always succeeds.
        /// </summary>
        private static bool PrivateForzaMotorsport(ref string Message)
        {
            Message = "Forza Motorsport: No Setup Needed";
            return true;
        }

        /// <summary>
        /// Direction-independent notice that always succeeds; it is the last branch both
        /// dispatchers check.
        /// </summary>
        private static bool PrivateBeamNg(ref string Message)
        {
            Message = "BeamNG.drive: No Setup Needed";
            return true;
        }
    }
}
