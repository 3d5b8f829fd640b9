/*
 * Configures a set of racing games so they send telemetry to this program, and reads back
 * telemetry flags from some of their settings files. Enable maps a (MajorId, MinorId) pair to one
 * private setup routine. That routine either reports that nothing is needed, returns manual steps,
 * copies a plugin DLL into a folder built from Steam app manifest data, or rewrites a settings
 * file under the user's Documents folder. Most file-editing routines share one order of steps:
 * load the file, check the target node, prompt for a UDP port seeded from a per-pair registry
 * value, write the loopback address, port and enable flags, save, and only then store the port
 * back in the registry. StatusGet uses the same id pairs to find an XML settings file and copies
 * two boolean attributes from it into the caller's flags.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows;
using System.Collections.Generic;
using System.Linq;

namespace ObriRio
{
    /// <summary>
    /// Constains method for enabling Telemetry support in one or more games.
    /// </summary>
    public static class PCGameFeatureTelemetry
    {
        /// <summary>
        /// Enables game telemetry
        /// </summary>
        /// <param name="MajorId"></param>
        /// <param name="MinorId"></param>
        /// <param name="SteamId"></param>
        /// <param name="GameSteamFiles"></param>
        /// <param name="Message">Message</param>
        /// <returns></returns>
        public static bool Enable(int MajorId, int MinorId, string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            // The trace runs before dispatch. Every branch below returns at once, so each call
            // runs at most one setup routine. The pairs routed here are (0,0), (0,1), (1,0),
            // (1,1), (2,0), (2,1), (4,0) through (4,8), (5,0), (6,0), (8,0), (8,1), (9,0), (10,0),
            // (11,0), (11,1), (14,0) and (15,0).
            LOGGER.Trace(LOG_LEVEL.INFO, "PCGameFeatureTelemetry::Setup | " + MajorId.ToString() + " " + MinorId.ToString());

            // Assetto Corsa
            if ((0 == MajorId) && (0 == MinorId))
            {
                // The routines share one contract for the return value. True means the file or
                // plugin was written or nothing is needed; the file-editing routines also return
                // true when the port prompt is cancelled or rejected. False means a load, lookup
                // or copy failed, or that the user still has to follow steps placed in Message.
                return PrivateAssettoCorsaSetup(ref Message);
            }
            // Assetto Corsa Competizione
            else if ((0 == MajorId) && (1 == MinorId))
            {
                // Like (0,0), this pair touches no files; the routine only fills Message and
                // returns true.
                return PrivateAssettoCorsaCompetizioneSetup(ref Message);
            }
            // Automobilista
            if ((1 == MajorId) && (0 == MinorId))
            {
                // Only the Steam-based routines receive SteamId and GameSteamFiles, because their
                // plugin destination is built from app manifest data rather than from a fixed
                // Documents path.
                return PrivateAutomobilistaSetup(SteamId, GameSteamFiles, ref Message);
            }
            // Automobilista2
            if ((1 == MajorId) && (1 == MinorId))
            {
                // SteamId and GameSteamFiles are passed on, but this routine never reads them; it
                // only returns manual steps with false.
                return PrivateAutomobilista2Setup(SteamId, GameSteamFiles, ref Message);
            }
            // Dirt Rally
            else if ((2 == MajorId) && (0 == MinorId))
            {
                // (2,0) and (2,1) both reach one routine. It reads the minor id to choose the
                // settings folder and display name, and it keys the remembered UDP port by the
                // full pair.
                return PrivateDirtRallySetup(ref Message, MajorId, MinorId);
            }
            // Dirt Rally 2.0
            else if ((2 == MajorId) && (1 == MinorId))
            {
                // MinorId 1 is the only value that switches PrivateDirtRallySetup to its second
                // folder and name.
                return PrivateDirtRallySetup(ref Message, MajorId, MinorId);
            }
            // F1 2014
            else if ((4 == MajorId) && (0 == MinorId))
            {
                // The (4,x) routines take the ids only to load and store the remembered UDP port.
                // The settings folder inside each routine is fixed, so each pair's registry entry
                // belongs to the routine it is routed to.
                return PrivateF12014Setup(ref Message, MajorId, MinorId);
            }
            // F1 2015
            else if ((4 == MajorId) && (1 == MinorId))
            {
                return PrivateF12015Setup(ref Message, MajorId, MinorId);
            }
            // F1 2016
            else if ((4 == MajorId) && (2 == MinorId))
            {
                // (4,2) reaches the only routine that looks for a node named udp0 under motion
                // instead of udp.
                return PrivateF12016Setup(ref Message, MajorId, MinorId);
            }
            // F1 2017
            else if ((4 == MajorId) && (3 == MinorId))
            {
                return PrivateF12017Setup(ref Message, MajorId, MinorId);
            }
            // F1 2018
            else if ((4 == MajorId) && (4 == MinorId))
            {
                // From (4,4) onward the routines also write a format attribute, set to a literal
                // year string inside each routine.
                return PrivateF12018Setup(ref Message, MajorId, MinorId);
            }
            // F1 2019
            else if ((4 == MajorId) && (5 == MinorId))
            {
                return PrivateF12019Setup(ref Message, MajorId, MinorId);
            }
            // F1 2020
            else if ((4 == MajorId) && (6 == MinorId))
            {
                // (4,6) through (4,8) additionally write a sendRate attribute; (4,6) uses a
                // different literal from the two after it.
                return PrivateF12020Setup(ref Message, MajorId, MinorId);
            }
            // F1 2021
            else if ((4 == MajorId) && (7 == MinorId))
            {
                return PrivateF12021Setup(ref Message, MajorId, MinorId);
            }
            // F1 22
            else if ((4 == MajorId) && (8 == MinorId))
            {
                return PrivateF12022Setup(ref Message, MajorId, MinorId);
            }
            // iRacing
            else if ((5 == MajorId) && (0 == MinorId))
            {
                // This is a no-setup case: Message is set to a fixed text and true is returned.
                return PrivateIRacingSetup(ref Message);
            }
            // KartKraft
            else if ((6 == MajorId) && (0 == MinorId))
            {
                // The routine changes no files; it returns false with numbered steps for the user,
                // including a fixed port in the text.
                return PrivateKartKraftSetup(ref Message);
            }
            // Project Cars
            else if ((8 == MajorId) && (0 == MinorId))
            {
                // This returns instructions only, with false, like (8,1) and (1,1).
                return PrivateProjectCarsSetup(ref Message);
            }
            // Project Cars 2
            else if ((8 == MajorId) && (1 == MinorId))
            {
                return PrivateProjectCars2Setup(ref Message);
            }
            // Race 07
            else if ((9 == MajorId) && (0 == MinorId))
            {
                // This is a no-setup case with a fixed message and true.
                return PrivateRace07Setup(ref Message);
            }
            // Raceroom Experience
            else if ((10 == MajorId) && (0 == MinorId))
            {
                return PrivateRaceroomExperienceSetup(ref Message);
            }
            // rFactor
            else if ((11 == MajorId) && (0 == MinorId))
            {
                // (11,0) and (11,1) copy different DLLs into different subfolders of the same
                // manifest-derived install path. Only the (11,1) routine creates its target folder
                // first.
                return PrivateRFactorSetup(SteamId, GameSteamFiles, ref Message);
            }
            // rFactor2
            else if ((11 == MajorId) && (1 == MinorId))
            {
                return PrivateRFactor2Setup(SteamId, GameSteamFiles, ref Message);
            }
            // GRID (2019)
            else if ((14 == MajorId) && (0 == MinorId))
            {
                // (14,0) edits an XML file with the motion_platform/udp layout, the same layout as
                // the (2,x) routine, not the motion/udp layout of the (4,x) routines.
                return PrivateGRID2019Setup(ref Message, MajorId, MinorId);
            }
            // WRC Generations
            else if ((15 == MajorId) && (0 == MinorId))
            {
                // (15,0) is the only routine that edits a plain text .cfg file line by line
                // instead of XML attributes.
                return PrivateWRCGenerationsSetup(ref Message, MajorId, MinorId);
            }
            // Any other pair, such as (3,0) or (4,9), ends here. No routine runs, Message keeps
            // whatever the caller passed in, and the call still reports success.
            return true;
        }

        /// <summary>
        /// Gets telemetry/Jalnerio status
        /// </summary>
        /// <param name="MajorId"></param>
        /// <param name="MinorId"></param>
        /// <param name="IsGameTelemetryEnabled"></param>
        /// <param name="IsJalnerioNativeSupportEnabled"></param>
        /// <returns></returns>
        public static bool StatusGet(int MajorId, int MinorId, ref bool IsGameTelemetryEnabled, ref bool IsJalnerioNativeSupportEnabled)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string ConfigFile = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // ConfigFile starts as the Documents folder path, and only branches that append a game
            // folder go on to read a file. The empty branches and every unlisted pair end at the
            // final return false, so the return value alone does not separate an unsupported pair
            // from a read failure.
            if ((0 == MajorId) && (0 == MinorId)) // Assetto Corsa
            {
            }
            else if ((0 == MajorId) && (1 == MinorId)) // Assetto Corsa Competizione
            {
            }
            else if ((1 == MajorId) && (0 == MinorId)) // Automobilista
            {
            }
            else if ((1 == MajorId) && (1 == MinorId)) // Automobilista 2
            {
            }
            else if ((2 == MajorId) && (0 == MinorId)) // Dirtrally 1
            {
            }
            else if ((2 == MajorId) && (1 == MinorId)) // Dirtrally 2
            {
            }
            else if ((4 == MajorId) && (0 == MinorId)) // F1 2014
            {
            }
            else if ((4 == MajorId) && (1 == MinorId)) // F1 2015
            {
            }
            else if ((4 == MajorId) && (2 == MinorId)) // F1 2016
            {
            }
            else if ((4 == MajorId) && (3 == MinorId)) // F1 2017
            {
                ConfigFile += "\\My Games\\F1 2017\\hardwaresettings\\hardware_settings_config.xml";
                // The helper writes the ref flags itself. On an early false they may keep the
                // caller's values, or only the first flag may have been updated.
                return PrivateF1TelemetryStatusGet(ConfigFile, ref IsGameTelemetryEnabled, ref IsJalnerioNativeSupportEnabled);
            }
            else if ((4 == MajorId) && (4 == MinorId)) // F1 2018
            {
                // This follows the same pattern as (4,3). Only the folder name changes; the node
                // paths read by the helper are identical.
                ConfigFile += "\\My Games\\F1 2018\\hardwaresettings\\hardware_settings_config.xml";
                return PrivateF1TelemetryStatusGet(ConfigFile, ref IsGameTelemetryEnabled, ref IsJalnerioNativeSupportEnabled);
            }
            else if ((4 == MajorId) && (5 == MinorId)) // F1 2019
            {
                ConfigFile += "\\My Games\\F1 2019\\hardwaresettings\\hardware_settings_config.xml";
                return PrivateF1TelemetryStatusGet(ConfigFile, ref IsGameTelemetryEnabled, ref IsJalnerioNativeSupportEnabled);
            }
            else if ((4 == MajorId) && (6 == MinorId)) // F1 2020
            {
                // This folder must stay in step with the one PrivateF12020Setup writes to, or the
                // status would describe a different file from the one setup changed.
                ConfigFile += "\\My Games\\F1 2020\\hardwaresettings\\hardware_settings_config.xml";
                return PrivateF1TelemetryStatusGet(ConfigFile, ref IsGameTelemetryEnabled, ref IsJalnerioNativeSupportEnabled);
            }
            else if ((4 == MajorId) && (7 == MinorId)) // F1 2021
            {
                ConfigFile += "\\My Games\\F1 2021\\hardwaresettings\\hardware_settings_config.xml";
                return PrivateF1TelemetryStatusGet(ConfigFile, ref IsGameTelemetryEnabled, ref IsJalnerioNativeSupportEnabled);
            }
            else if ((4 == MajorId) && (8 == MinorId)) // F1 2022
            {
                // (4,8) uses a folder name without the full year. It must match the path used in
                // PrivateF12022Setup.
                ConfigFile += "\\My Games\\F1 22\\hardwaresettings\\hardware_settings_config.xml";
                return PrivateF1TelemetryStatusGet(ConfigFile, ref IsGameTelemetryEnabled, ref IsJalnerioNativeSupportEnabled);
            }

            // This is reached for (0,0) through (4,2) and for every unlisted pair. Both ref flags
            // are left exactly as the caller passed them.
            return false;
        }

        /// <summary>
        /// Assetto Corsa Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateAssettoCorsaSetup(ref string Message)
        {
            // No file is touched; success is reported with a fixed message.
            Message = "Assetto Corsa: No Setup needed";
            return true;
        }

        /// <summary>
        /// Assetto Corsa Competizione Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateAssettoCorsaCompetizioneSetup(ref string Message)
        {
            // The same no-setup pattern as the (0,0) routine.
            Message = "Assetto Corsa Competizione: No Setup needed";
            return true;
        }

        /// <summary>
        /// Automobilista Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateAutomobilistaSetup(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            // ValueDir receives a directory from the Steam helper, and installdir names the game
            // folder beneath it. Example: ValueDir C:\A with installdir B gives the destination
            // C:\A\common\B\plugins\PodiumrFactorPlugin.dll.
            string ValueDir = "";

            // Each lookup failure stops before any file operation. It logs, sets a message naming
            // what was missing, and returns false.
            if (!GameSteamFiles.AppManifestFilePathGet(SteamId, ref ValueDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateAutomobilistaSetup | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "Automobilista: Manifest file not found";
                return false;
            }

            string ValueInstallDir = "";

            // installdir is read from the same app manifest, keyed by the same SteamId as the path
            // lookup above.
            if (!GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref ValueInstallDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateAutomobilistaSetup | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "Automobilista: installdir not found";
                return false;
            }

            // Source plugin
            string PluginSrc = "plugin\\PodiumrFactorPlugin.dll";

            // Destination plugin
            string PluginDst = ValueDir + "\\common\\" + ValueInstallDir + @"\plugins\PodiumrFactorPlugin.dll";

            // PluginSrc is a relative path, so it resolves against the process's current
            // directory. File.Copy with overwrite true replaces an existing DLL. The plugins
            // folder is not created here, so a missing folder makes the copy throw.
            try
            {
                // Copy source plugin to destination plugin
                System.IO.File.Copy(PluginSrc, PluginDst, true);
                Message = "Automobilista: Plugin copy success";
            }
            catch (Exception e)
            {
                // Any exception from the copy lands here. This message leaves out the exception
                // text, which goes only to the log; the (11,x) routines include it in Message.
                Message = "Automobilista: Plugin copy failed! Please make sure that the game is not running";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateAutomobilistaSetup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Automobilista Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateAutomobilista2Setup(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            // Both parameters are unused. The steps are joined with Environment.NewLine after a
            // heading line, and each numbered step ends with a zero-width space character.
            Message = "Enable Automobilista 2 telemetry:" + System.Environment.NewLine +
                      "1. Start the game \"Automobilista 2\"\u200B" + System.Environment.NewLine +
                      "2. Go to \"Options\"\u200B" + System.Environment.NewLine +
                      "3. Go to \"System\"\u200B" + System.Environment.NewLine +
                      "4. Set \"SHARED MEMORY\" to \"Project CARS 2\"\u200B";
            // False here does not come from any failed operation; it marks that telemetry is not
            // on yet and the user has to act in the game.
            return false;
        }

        /// <summary>
        /// Dirt Rally Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateDirtRallySetup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string ParentDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // These are the defaults for any minor id other than 1, including values Enable never
            // passes.
            string Dir = "My Games\\Dirt Rally\\hardwaresettings";
            string Game = "Dirt Rally";

            if (1 == idMinor)
            {
                Dir = "My Games\\DiRT Rally 2.0\\hardwaresettings";
                // Game is used in the success and failure messages, so both texts follow the
                // folder choice.
                Game = "Dirt Rally 2.0";
            }

            // Example: Documents at C:\D with MinorId 1 gives C:\D\My Games\DiRT Rally
            // 2.0\hardwaresettings\hardware_settings_config.xml.
            string FilePath = ParentDir + "\\" + Dir + "\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                // Load throws if the folder or file is missing or the XML is malformed. The catch
                // below turns that into false with the parser's message.
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion_platform/udp");
                // An absent motion_platform/udp element returns false without setting Message, so
                // the caller keeps whatever Message held before the call.
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateDirtRallySetup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                // A registry value stored for this pair replaces the 20888 fallback. The method's
                // return is ignored, so a missing value silently keeps 20888. The result seeds the
                // prompt, so a port chosen in an earlier setup is offered again.
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // On cancel or invalid input nothing has been saved yet, so the file on disk is
                // unchanged. Message holds the prompt's reason, and the routine still returns
                // true.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("extradata").Value = "3";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                // port receives the validated string from the prompt unchanged, for example
                // "5000".
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;
                XmlNodeListFile[0].Attributes.GetNamedItem("delay").Value = "1";

                // Save XML file
                XmlDoc.Save(FilePath);
                // The port reaches the registry only after the XML save returned, so a failed save
                // never changes the remembered default. The registry call's own result is not
                // checked.
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = Game + ": Config file setup success";
            }
            catch (Exception e)
            {
                // The parser or I/O message is placed in Message so the user sees why the file
                // could not be changed.
                Message = Game + ": Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateDirtRallySetup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// WRC Generations Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        private static bool PrivateWRCGenerationsSetup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string ParentDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            
            // Our Special paths
            string RelativeDir = "My Games\\WRCG";
            // Game is used only in the failure message; the success text below is a literal.
            string Game = "WRC Generations";
            
            // define file path
            string FilePath = ParentDir + "\\" + RelativeDir + "\\" + "\\UserSettings.cfg";

            // There is no node check in this routine. A missing folder or file throws from the
            // StreamReader constructor and ends in the catch with the CFG error text.
            try
            {
                // Open file to Read and Parse.
                var cfgRead = new System.IO.StreamReader(FilePath);
                // The whole file is read into memory, and the reader is closed before the same
                // path is reopened for writing further down.
                string content = cfgRead.ReadToEnd();
                cfgRead.Close();
                
                // lets split the string and separte into lines
                List<string> contentLines = new List<string>();
                // The split is on '\n' only, so lines keep any trailing '\r'. Untouched lines are
                // written back with it, while replaced lines are rebuilt from the constants below
                // without it.
                contentLines = content.Split('\n').ToList();
                
                // defaults
                string UdpPortDefault = "20888";

                // load new Udp port if necessary
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault); //load UDP port
                string UdpPort = UdpPortDefault;
                // Cancel or an invalid port returns true before anything is written, so the .cfg
                // file stays as it was.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message)) //prompt for UDP port
                {
                    return true;
                }
                
                // this is the hardcoded telemetry rate
                string WRC_TELEMETRY = "WRC.Telemetry.TelemetryRate = 60;";

                // these will be our inmutable options
                string WRC_TELEMETRY_ADDRESS = "WRC.Telemetry.TelemetryAdress = \"127.0.0.1\";";
                string WRC_TELEMETRY_ENABLED = "WRC.Telemetry.EnableTelemetry = true;";
                // Example: port 20888 gives the line WRC.Telemetry.TelemetryPort = 20888; which
                // replaces the whole existing port line.
                string WRC_TELEMETRY_PORT = "WRC.Telemetry.TelemetryPort = " + UdpPort + ";";

                // let traverse each line
                var sb = new List<string>();
                // Each line is tested with Contains against four key names in a fixed order, so
                // the first match wins and the whole line, including indentation or trailing text,
                // is replaced. Keys that do not occur in the file are never added, so a file
                // lacking them is saved with only the lines it already had.
                foreach (var line in contentLines)
                { 
                    // A line containing this key is replaced before the other three keys are
                    // tested.
                    if (line.Contains("WRC.Telemetry.TelemetryRate"))
                    {
                        sb.Add(WRC_TELEMETRY);
                    }
                    else if (line.Contains("WRC.Telemetry.TelemetryAdress"))
                    {
                        sb.Add(WRC_TELEMETRY_ADDRESS);
                    }
                    else if (line.Contains("WRC.Telemetry.EnableTelemetry"))
                    {
                        sb.Add(WRC_TELEMETRY_ENABLED);
                    }
                    else if (line.Contains("WRC.Telemetry.TelemetryPort"))
                    {
                        sb.Add(WRC_TELEMETRY_PORT);
                    }
                    else
                    {
                        // Non-matching lines are copied verbatim, so the order and count of lines
                        // match the original file.
                        sb.Add(line);
                    }

                }

                // aggregate the lines into a final string
                var finaltxt = sb.Aggregate((a, b) => a + "\n" + b);


                // write back text with same name (override)
                System.IO.StreamWriter cfgRewrite = new System.IO.StreamWriter(FilePath);
                // finaltxt joins the lines again with '\n'. Split always returns at least one
                // element, so Aggregate always has input; an empty file stays an empty string.
                cfgRewrite.Write(finaltxt);
                // A StreamWriter opened on a path overwrites the existing file, and Close flushes
                // the text. Unlike the XML routines, this one never calls PrivateUdpPortSave, so
                // the entered port is not remembered for the next prompt.
                cfgRewrite.Close();

                //Write success message
                Message = "WRC Generations: Config file setup success";
            }
            catch (Exception e)
            {
                // Read, write and access exceptions all end here with false and the exception text
                // in Message.
                Message = Game + ": Config file setup failed! (CFG error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateWRCGenerationsSetup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 2014 Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateF12014Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The folder is fixed for this routine. idMajor and idMinor only select the registry
            // value used for the port.
            FilePath += "\\My Games\\F1 2014\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                // A missing file or malformed XML throws and is reported by the catch with the XML
                // error text.
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                // This routine uses the motion/udp path. If that element is missing, false is
                // returned and Message keeps the caller's value.
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12014Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                // The registry value, when present, overrides the 20888 fallback shown in the
                // prompt.
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // A cancelled or rejected prompt leaves the file unsaved and still returns true.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;

                // Save XML file
                XmlDoc.Save(FilePath);
                // The port is remembered under the pair's registry value only after the file was
                // saved.
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = "F1 2014: Config file setup success";
            }
            catch (Exception e)
            {
                // Message names the game and includes the exception text; the same text goes to
                // the log.
                Message = "F1 2014: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12014Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 2015 Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateF12015Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The steps are the same as in the (4,0) routine; only the folder name and message
            // text differ.
            FilePath += "\\My Games\\F1 2015\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                // A file without motion/udp fails here with false and Message left unchanged.
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12015Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // The prompt starts at this pair's remembered port or at 20888.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;

                // Save XML file
                XmlDoc.Save(FilePath);
                // This runs only after Save returned without an exception.
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = "F1 2015: Config file setup success";
            }
            catch (Exception e)
            {
                Message = "F1 2015: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12015Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 2016 Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateF12016Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // This game's settings live under its own folder name in My Games.
            FilePath += "\\My Games\\F1 2016\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp0");
                // This game's node is named udp0 under motion, so a file that has only a udp node
                // fails this check.
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12016Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // On cancel or an invalid port, the in-memory document is discarded without
                // saving.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;

                // Save XML file
                XmlDoc.Save(FilePath);
                // The registry value name for this routine is built from the pair Enable passes,
                // normally 4_2.
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = "F1 2016: Config file setup success";
            }
            catch (Exception e)
            {
                Message = "F1 2016: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12016Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 2017 Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateF12017Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // This folder name is also the one StatusGet appends for (4,3), so setup and status
            // read the same file.
            FilePath += "\\My Games\\F1 2017\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                // The status helper checks the same motion/udp path, so a file that passes here is
                // also readable there.
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12017Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // The port prompt comes after the node check, so the user is not asked for a port
                // when the file cannot be changed.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;

                // Save XML file
                XmlDoc.Save(FilePath);
                // For pair (4,3) this stores the port under the value name 4_3.
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = "F1 2017: Config file setup success";
            }
            catch (Exception e)
            {
                Message = "F1 2017: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12017Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 2018 Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateF12018Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // This is the same settings folder that StatusGet reads for (4,4).
            FilePath += "\\My Games\\F1 2018\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                // An empty node list returns false without a message; the attribute writes below
                // are skipped.
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12018Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;
                // format gets the literal "2018". Like every attribute set here, it must already
                // exist in the file or GetNamedItem returns null and the write throws.
                XmlNodeListFile[0].Attributes.GetNamedItem("format").Value = "2018";

                // Save XML file
                XmlDoc.Save(FilePath);
                // The port is saved only after the document with the new format attribute was
                // written.
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = "F1 2018: Config file setup success";
            }
            catch (Exception e)
            {
                Message = "F1 2018: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12018Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 2019 Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateF12019Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // This is the same folder that StatusGet appends for (4,5).
            FilePath += "\\My Games\\F1 2019\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12019Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // A cancel or an invalid entry stops here, before any attribute is changed in
                // memory.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;
                // format gets the literal "2019"; the other attributes match those of the (4,4)
                // routine.
                XmlNodeListFile[0].Attributes.GetNamedItem("format").Value = "2019";

                // Save XML file
                XmlDoc.Save(FilePath);
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = "F1 2019: Config file setup success";
            }
            catch (Exception e)
            {
                Message = "F1 2019: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12019Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 2020 Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateF12020Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // This is the same folder that StatusGet appends for (4,6).
            FilePath += "\\My Games\\F1 2020\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12020Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // The prompt result decides the port attribute; a rejected entry ends the routine
                // with true and no save.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;
                // format gets "2020" and sendRate the literal "20". Both must already exist on the
                // udp node.
                XmlNodeListFile[0].Attributes.GetNamedItem("format").Value = "2020";
                XmlNodeListFile[0].Attributes.GetNamedItem("sendRate").Value = "20";

                // Save XML file
                XmlDoc.Save(FilePath);
                // For pair (4,6) the value name is 4_6.
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = "F1 2020: Config file setup success";
            }
            catch (Exception e)
            {
                Message = "F1 2020: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12020Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 2021 Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateF12021Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // This is the same folder that StatusGet appends for (4,7).
            FilePath += "\\My Games\\F1 2021\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12021Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // As in the other routines, the file is only saved after a valid port was entered.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;
                // format gets "2021" and sendRate the literal "60hz", written exactly as given.
                XmlNodeListFile[0].Attributes.GetNamedItem("format").Value = "2021";
                XmlNodeListFile[0].Attributes.GetNamedItem("sendRate").Value = "60hz";

                // Save XML file
                XmlDoc.Save(FilePath);
                // For pair (4,7) the value name is 4_7.
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = "F1 2021: Config file setup success";
            }
            catch (Exception e)
            {
                Message = "F1 2021: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12021Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 2022 Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateF12022Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The folder name has no full year, matching the path StatusGet appends for (4,8).
            FilePath += "\\My Games\\F1 22\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12022Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // On a rejected port the file stays untouched and true is returned.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;
                // format gets "2022" and sendRate "60hz", the same sendRate literal as the (4,7)
                // routine.
                XmlNodeListFile[0].Attributes.GetNamedItem("format").Value = "2022";
                XmlNodeListFile[0].Attributes.GetNamedItem("sendRate").Value = "60hz";

                // Save XML file
                XmlDoc.Save(FilePath);
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                // The success text uses the same short name as the folder.
                Message = "F1 22: Config file setup success";
            }
            catch (Exception e)
            {
                Message = "F1 22: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12021Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }


        /// <summary>
        /// GRID (2019) Setup
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <returns></returns>
        private static bool PrivateGRID2019Setup(ref string Message, int idMajor, int idMinor)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The folder is fixed; the ids only key the remembered port.
            FilePath += "\\My Games\\GRID (2019)\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion_platform/udp");
                // This routine uses the motion_platform/udp layout, like the (2,x) routine, not
                // motion/udp.
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGRID2019Setup | Node List is Empty!");
                    return false;
                }

                // Set Udp Port
                string UdpPortDefault = "20888";
                PCGameFeatureTelemetry.UdpPortDefaultLoad(idMajor, idMinor, ref UdpPortDefault);
                string UdpPort = UdpPortDefault;
                // The prompt is seeded with the port stored for pair (14,0), or with 20888.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;

                // Save XML file
                XmlDoc.Save(FilePath);
                // For pair (14,0) the value name is 14_0.
                PrivateUdpPortSave(idMajor, idMinor, UdpPort);
                Message = "GRID 2019: Config file setup success";
            }
            catch (Exception e)
            {
                // Load, attribute and save failures all produce this message with the exception
                // text.
                Message = "GRID 2019: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12019Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// F1 Telemetry Status Get
        /// </summary>
        /// <param name="F1ConfigFile"></param>
        /// <param name="IsGameTelemetryEnabled"></param>
        /// <param name="IsJalnerioNativeSupportEnabled"></param>
        /// <returns></returns>
        private static bool PrivateF1TelemetryStatusGet(string F1ConfigFile, ref bool IsGameTelemetryEnabled, ref bool IsJalnerioNativeSupportEnabled)
        {
            // The whole read is guarded, so a missing file, bad XML or missing attribute all end
            // in false rather than an exception.
            try
            {
                XmlDocument Doc = new XmlDocument();
                // F1ConfigFile is the full path built by StatusGet.
                Doc.Load(F1ConfigFile);

                // Game Telemetry
                XmlNodeList NodeList = Doc.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");
                // If there is no motion/udp node, false is returned and neither flag is changed.
                if (NodeList.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF1TelemetryStatusGet | Node List <udp> is Empty!");
                    return false;
                }
                // bool.TryParse ignores case and surrounding whitespace; any other text sets the
                // flag to false. Attributes["enabled"] is null when the attribute is missing, so
                // .Value throws and the catch returns false.
                bool.TryParse(NodeList[0].Attributes["enabled"].Value.ToString(), out IsGameTelemetryEnabled);

                // Jalnerio Native Support
                NodeList = Doc.DocumentElement.SelectNodes("/hardware_settings_config/led_display");
                // The first flag has already been written at this point, so a missing led_display
                // node returns false with only IsGameTelemetryEnabled updated.
                if (NodeList.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF1TelemetryStatusGet | Node List <led_display> is Empty!");
                    return false;
                }
                // Same parsing as above: an unparsable value sets the second flag to false, and a
                // missing attribute throws into the catch.
                bool.TryParse(NodeList[0].Attributes["jalnerioNativeSupport"].Value.ToString(), out IsJalnerioNativeSupportEnabled);
            }
            catch (Exception e)
            {
                // Errors are logged only; the method has no Message parameter to report them to
                // the user.
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF1TelemetryStatusGet " + e.Message.ToString());
                return false;
            }
            // True means both nodes were found and both flags were assigned from the file.
            return true;
        }

        /// <summary>
        /// iRacing Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateIRacingSetup(ref string Message)
        {
            // This is a no-setup case with a fixed message and true.
            Message = "iRacing: No Setup needed";
            return true;
        }

        /// <summary>
        /// KartKraft Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateKartKraftSetup(ref string Message)
        {
            // The port named in the text is fixed. This routine neither prompts nor reads the
            // registry, so the text can differ from ports stored for other pairs.
            Message = "Enable KartKraft telemetry:" + System.Environment.NewLine +
                      "1. Start the game \"KartKraft\"\u200B" + System.Environment.NewLine +
                      "2. Go to \"Preferences\"\u200B" + System.Environment.NewLine +
                      "3. Go to \"Game\"\u200B" + System.Environment.NewLine +
                      "4. Go to \"Telemetry\"\u200B Tab" + System.Environment.NewLine +
                      "5. Set \"UDP OUTPUT\" to \"ON\"\u200B" + System.Environment.NewLine +
                      "6. Set \"PORT\" to \"5000\"\u200B";
            // False marks that the user still has to change the setting in the game.
            return false;
        }


        /// <summary>
        /// GRID Autosport Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateGameGridSetup(ref string Message)
        {
            // We'll get the parent directory where all games store it's
            // settings, usually for F1 games
            string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The path is fixed, and this routine takes no id pair.
            FilePath += "\\My Games\\GRID Autosport\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                // Open XML file
                XmlDocument XmlDoc = new XmlDocument();
                // Load failures are reported by the catch below with the XML error text.
                XmlDoc.Load(FilePath);

                // Get Node List
                XmlNodeList XmlNodeListFile = XmlDoc.DocumentElement.SelectNodes("/hardware_settings_config/motion");
                // This selects the motion element itself, not a udp child, so enabled, ip and port
                // are expected as attributes of motion.
                if (XmlNodeListFile.Count <= 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGameGridSetup | Node List is Empty!");
                    return false;
                }

                // Set default Udp Port
                string UdpPortDefault = "20888";

                // Get Udp Port to Save
                string UdpPort = UdpPortDefault;
                // There is no registry lookup here, so the prompt always starts at 20888.
                // PrivateUdpPortSave is not called after saving either, so the chosen port is not
                // remembered.
                if (false == PrivateUdpPortGet(UdpPortDefault, ref UdpPort, ref Message))
                {
                    return true;
                }

                // Set node list values
                XmlNodeListFile[0].Attributes.GetNamedItem("enabled").Value = "true";
                XmlNodeListFile[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                XmlNodeListFile[0].Attributes.GetNamedItem("port").Value = UdpPort;

                // Save XML file
                XmlDoc.Save(FilePath);
                // This is set only after Save returned without an exception.
                Message = "Grid Autosport: Config file setup success";
            }
            catch (Exception e)
            {
                // The exception text is shown to the user and also logged.
                Message = "Grid Autosport: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGameGridSetup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// ProjectCars Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateProjectCarsSetup(ref string Message)
        {
            // This returns instructions only; no file or registry value is touched.
            Message = "Enable Project CARS telemetry:" + System.Environment.NewLine +
                      "1. Start the game \"Project CARS\"\u200B" + System.Environment.NewLine +
                      "2. Go to \"Options & Help\"\u200B" + System.Environment.NewLine +
                      "3. Go to \"Visuals\"\u200B" + System.Environment.NewLine +
                      "4. Go to \"Hardware\"\u200B" + System.Environment.NewLine +
                      "5. Set \"Use Shared Memory\" to \"Yes\"\u200B";
            // False signals that the user must act in the game.
            return false;
        }

        /// <summary>
        /// ProjectCars2 Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateProjectCars2Setup(ref string Message)
        {
            // These steps follow the same shape as the (1,1) routine's text.
            Message = "Enable Project CARS 2 telemetry:" + System.Environment.NewLine +
                      "1. Start the game \"Project CARS 2\"\u200B" + System.Environment.NewLine +
                      "2. Go to \"Options\"\u200B" + System.Environment.NewLine +
                      "3. Go to \"System\"\u200B" + System.Environment.NewLine +
                      "4. Set \"Shared Memory\" to \"Project CARS 2\"\u200B";
            // False signals that the user must act in the game.
            return false;
        }

        /// <summary>
        /// Race07 Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateRace07Setup(ref string Message)
        {
            // This is a no-setup case with a fixed message and true.
            Message = "Race 07: No Setup needed";
            return true;
        }

        /// <summary>
        /// Raceroom Experience Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateRaceroomExperienceSetup(ref string Message)
        {
            // This is a no-setup case with a fixed message and true.
            Message = "Raceroom Experience: No Setup needed";
            return true;
        }

        /// <summary>
        /// rFactor Setup
        /// </summary>
        /// <returns></returns>
        private static bool PrivateRFactorSetup(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            // The path logic is the same as in the (1,0) routine:
            // ValueDir\common\installdir\plugins holds the copied DLL.
            string ValueDir = "";

            // A failed path lookup stops before installdir is read.
            if (!GameSteamFiles.AppManifestFilePathGet(SteamId, ref ValueDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactorSetup | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "rFactor: Manifest file not found";
                return false;
            }

            string ValueInstallDir = "";

            // installdir comes from the same manifest, keyed by SteamId.
            if (!GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref ValueInstallDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactorSetup | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "rFactor: installdir not found";
                return false;
            }

            // Source plugin
            string PluginSrc = "plugin\\PodiumrFactorPlugin.dll";

            // Destination plugin
            string PluginDst = ValueDir + "\\common\\" + ValueInstallDir + @"\plugins\PodiumrFactorPlugin.dll";
            // The plugins subfolder is not created here. If it does not exist, File.Copy throws
            // and Message includes the exception text.
            try
            {
                // Copy source plugin to destination plugin
                System.IO.File.Copy(PluginSrc, PluginDst, true);
                Message = "rFactor: Plugin copy success";
            }
            catch (Exception e)
            {
                // Unlike the (1,0) routine, this message includes the exception text.
                Message = "rFactor: Plugin copy failed! (" + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactorSetup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// rFactor2 Setup
        /// </summary>
        /// <param name="SteamId"></param>
        /// <param name="GameSteamFiles"></param>
        /// <returns></returns>
        private static bool PrivateRFactor2Setup(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            // The target for this routine is ValueDir\common\installdir\Bin64\plugins. Example:
            // ValueDir C:\A with installdir B gives
            // C:\A\common\B\Bin64\plugins\PodiumrFactor2Plugin64.dll.
            string ValueDir = "";

            // A failed manifest path lookup returns false before any folder is created.
            if (!GameSteamFiles.AppManifestFilePathGet(SteamId, ref ValueDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactor2Setup | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "rFactor 2: Manifest file not found";
                return false;
            }

            string ValueInstallDir = "";

            // installdir is read only after the manifest path was found.
            if (!GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref ValueInstallDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactor2Setup | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "rFactor 2: installdir not found";
                return false;
            }

            // Create the required plugins directory.
            // 17/02/2022 It seems the current setup requires the directory
            // to be created beforehand
            string PluginDirectory = ValueDir + "\\common\\" + ValueInstallDir + @"\Bin64\plugins";

            // Directory.CreateDirectory also creates any missing parent folders. The Exists check
            // only skips the call when the folder is already there. The folder must exist before
            // the copy because File.Copy does not create folders.
            if (!Directory.Exists(PluginDirectory))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(PluginDirectory);
                }
                catch (Exception e)
                {
                    // A creation failure, for example from missing write access, returns before
                    // any copy is tried.
                    Message = "rFactor 2: Plugin directory creation failed! (" + e.Message.ToString() + ")";
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactor2Setup | " + e.Message.ToString());
                    return false;
                }
            }

            // Source plugin
            string PluginSrc = "plugin\\PodiumrFactor2Plugin64.dll";
            // Destination plugin
            string PluginDst = ValueDir + "\\common\\" + ValueInstallDir + @"\Bin64\plugins\PodiumrFactor2Plugin64.dll";

            // The relative source path resolves against the process's current directory, and
            // overwrite true replaces a DLL already in place.
            try
            {
                // Copy source plugin to destination plugin
                System.IO.File.Copy(PluginSrc, PluginDst, true);
                Message = "rFactor 2: Plugin copy success";
            }
            catch (Exception e)
            {
                // Message includes the exception text, such as a sharing violation on a locked
                // DLL.
                Message = "rFactor 2: Plugin copy failed! (" + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactor2Setup | " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// UDP port get
        /// </summary>
        /// <param name="UdpPortDefault"></param>
        /// <param name="UdpPortNew"></param>
        /// <param name="Message"></param>
        /// <returns></returns>
        private static bool PrivateUdpPortGet(string UdpPortDefault, ref string UdpPortNew, ref string Message)
        {
            // Info is the prompt text; the title and button labels are passed directly below.
            string Info = "Set the UDP port to be used by VelvaLio:";
            // The input box is pre-filled with UdpPortDefault, and a null return is treated as
            // cancel. Every caller that edits a file returns true when this method returns false,
            // leaving the file untouched with one of the two messages set here.
            string Input = PCUiPrompt.Instance.ShowInput("Enable Telemetry", Info, "Ok", "Cancel", UdpPortDefault);
            if (null == Input)
            {
                Message = "Enable Telemetry: UDP port setup cancelled";
                return false;
            }
            // UdpPortNum is only used for validation; the result handed back is the raw input
            // string.
            int UdpPortNum = 0;
            // Example: "20888" parses and lies in 1 to 65535, so it passes, while "0", "65536" and
            // "abc" fail. The range checks run only after a successful parse because &&
            // short-circuits.
            bool IsUdpPortNumeric = int.TryParse(Input, out UdpPortNum) && (UdpPortNum > 0) && (UdpPortNum < 65536);
            if ((false == IsUdpPortNumeric))
            {
                Message = "Enable Telemetry Failed! Invalid UDP port. Please try again." +
                          System.Environment.NewLine + "Must be numbers only from 1 to 65535.";
                return false;
            }

            // UdpPortNew is set only on success, so on every false path the caller's variable
            // keeps its default value.
            UdpPortNew = Input;
            return true;
        }

        /// <summary>
        /// UDP port save
        /// </summary>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <param name="sUdpPort"></param>
        /// <returns></returns>
        private static bool PrivateUdpPortSave(int idMajor, int idMinor, string sUdpPort)
        {
            // Callers pass a port already accepted by PrivateUdpPortGet, so parsing normally
            // succeeds; on failure nothing is written.
            int UdpPortNew = 0;
            if (false == int.TryParse(sUdpPort, out UdpPortNew))
            {
                return false;
            }

            // Save port to registry
            string sKey = idMajor.ToString() + "_" + idMinor.ToString();
            // The value name is idMajor_idMinor, for example "4_8" for pair (4,8). It is stored as
            // an integer under a fixed current-user key that UdpPortDefaultLoad reads back. The
            // setup routines ignore the bool this method returns.
            PCUtilRegistry.CreateRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings\\Port", sKey, UdpPortNew);
            return true;
        }

        /// <summary>
        /// UDP port load
        /// </summary>
        /// <param name="idMajor"></param>
        /// <param name="idMinor"></param>
        /// <param name="sUdpPort"></param>
        /// <returns></returns>
        public static bool UdpPortDefaultLoad(int idMajor, int idMinor, ref string sUdpPort)
        {
            // UdpPort receives the stored integer when the read succeeds.
            int UdpPort = 0;

            // Load port from registry
            string sKey = idMajor.ToString() + "_" + idMinor.ToString();
            // This uses the same key and value name that PrivateUdpPortSave writes. On a failed
            // read the method returns false, and sUdpPort keeps the caller's default, for example
            // "20888".
            if (false == PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings\\Port", sKey, ref UdpPort))
            {
                return false;
            }

            // Example: a stored 5000 becomes "5000". The stored value is not range-checked here;
            // the port prompt validates whatever the user finally confirms.
            sUdpPort = UdpPort.ToString();
            return true;
        }
    }
}
