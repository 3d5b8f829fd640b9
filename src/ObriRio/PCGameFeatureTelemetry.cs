/*
 * Turns on telemetry output for a racing title chosen by a MajorId/MinorId pair, and reads back
 * for some titles whether it is on. Enable sends each known pair to one private handler, which
 * does one of four things: reports that no setup is needed, returns manual steps in Message,
 * copies a plugin DLL into the folder found through the app manifest, or edits the title's config
 * file under Documents\My Games. The file-editing handlers first load the file. They then ask the
 * user for a receive port and a forward port through PrivateUdpPortGet, with defaults from
 * UdpPortDefaultLoad, and write the file. Only after that do they store both ports in the current
 * user's registry under the name "major_minor". StatusGet reads the enabled flags back from
 * hardware_settings_config.xml files.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObriRio
{
    /// <summary>
    /// The class holds no fields. The only state its members share is the registry values under
    /// Settings\Port and Settings\PortForeward. PrivateUdpPortSave and PrivateUdpPortForewardSave
    /// write them and UdpPortDefaultLoad reads them, so a port pair saved for an id pair becomes
    /// the pre-filled default the next time that pair is set up.
    /// </summary>
    public static class PCGameFeatureTelemetry
    {
        /// <summary>
        /// Returns the chosen handler's result, with Message set for display. The bool does not
        /// simply mean success. Manual-step handlers return false with the steps in Message, "no
        /// setup needed" handlers return true, and a cancelled port prompt also returns true. A
        /// pair that matches no branch returns true and leaves Message as it was passed in. SteamId
        /// and GameSteamFiles are only forwarded to the 1/0, 1/1 and 11/0 to 11/2 handlers.
        /// </summary>
        public static bool Enable(int MajorId, int MinorId, string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            // Logged before dispatch, so every call leaves a trace entry with both ids, including
            // calls whose pair matches nothing.
            LOGGER.Trace(LOG_LEVEL.INFO, "PCGameFeatureTelemetry::Setup | " + MajorId.ToString() + " " + MinorId.ToString());

            // Assetto Corsa
            if (0 == MajorId && 0 == MinorId)
                return PrivateAssettoCorsaSetup(ref Message);
            else if (0 == MajorId && 1 == MinorId)
                return PrivateAssettoCorsaCompetizioneSetup(ref Message);
            else if (0 == MajorId && 2 == MinorId)
                return PrivateAssettoCorsaEvoSetup(ref Message);
            // Automobilista
            else if (1 == MajorId && 0 == MinorId)
                return PrivateAutomobilistaSetup(SteamId, GameSteamFiles, ref Message);
            // Automobilista 2
            else if (1 == MajorId && 1 == MinorId)
                return PrivateAutomobilista2Setup(SteamId, GameSteamFiles, ref Message);
            // DiRT Rally
            else if (2 == MajorId && 0 == MinorId)
                return PrivateDirtRallySetup(ref Message, MajorId, MinorId);
            // DiRT Rally 2
            else if (2 == MajorId && 1 == MinorId)
                return PrivateDirtRallySetup(ref Message, MajorId, MinorId);
            // F1 2014
            else if (4 == MajorId && 0 == MinorId)
                return PrivateF12014Setup(ref Message, MajorId, MinorId);
            // F1 2015
            else if (4 == MajorId && 1 == MinorId)
                return PrivateF12015Setup(ref Message, MajorId, MinorId);
            // F1 2016
            else if (4 == MajorId && 2 == MinorId)
                return PrivateF12016Setup(ref Message, MajorId, MinorId);
            // F1 2017
            else if (4 == MajorId && 3 == MinorId)
                return PrivateF12017Setup(ref Message, MajorId, MinorId);
            // F1 2018
            else if (4 == MajorId && 4 == MinorId)
                return PrivateF12018Setup(ref Message, MajorId, MinorId);
            // F1 2019
            else if (4 == MajorId && 5 == MinorId)
                return PrivateF12019Setup(ref Message, MajorId, MinorId);
            // F1 2020
            else if (4 == MajorId && 6 == MinorId)
                return PrivateF12020Setup(ref Message, MajorId, MinorId);
            // F1 2021
            else if (4 == MajorId && 7 == MinorId)
                return PrivateF12021Setup(ref Message, MajorId, MinorId);
            // F1 2022
            else if (4 == MajorId && 8 == MinorId)
                return PrivateF12022Setup(ref Message, MajorId, MinorId);
            // F1 2023
            else if (4 == MajorId && 9 == MinorId)
                return PrivateF12023Setup(ref Message, MajorId, MinorId);
            // F1 2024
            else if (4 == MajorId && 10 == MinorId)
                return PrivateF12024Setup(ref Message, MajorId, MinorId);
            // F1 2025
            else if (4 == MajorId && 11 == MinorId)
                return PrivateF12025Setup(ref Message, MajorId, MinorId);
            // IRacing
            else if (5 == MajorId && 0 == MinorId)
                return PrivateIRacingSetup(ref Message);
            // KartKraft
            else if (6 == MajorId && 0 == MinorId)
                return PrivateKartKraftSetup(ref Message);
            // Project CARS
            else if (8 == MajorId && 0 == MinorId)
                return PrivateProjectCarsSetup(ref Message);
            // Project CARS 2
            else if (8 == MajorId && 1 == MinorId)
                return PrivateProjectCars2Setup(ref Message);
            // RACE 07
            else if (9 == MajorId && 0 == MinorId)
                return PrivateRace07Setup(ref Message);
            // Raceroom Experience
            else if (10 == MajorId && 0 == MinorId)
                return PrivateRaceroomExperienceSetup(ref Message);
            // rFactor
            else if (11 == MajorId && 0 == MinorId)
                return PrivateRFactorSetup(SteamId, GameSteamFiles, ref Message);
            // rFactor 2
            else if (11 == MajorId && 1 == MinorId)
                return PrivateRFactor2Setup(SteamId, GameSteamFiles, ref Message);
            // Le Mans Ultimate
            else if (11 == MajorId && 2 == MinorId)
                return PrivateLMUSetup(SteamId, GameSteamFiles, ref Message);
            // GRID (2019)
            else if (14 == MajorId && 0 == MinorId)
                return PrivateGRID2019Setup(ref Message, MajorId, MinorId);
            // WRC Generations
            else if (15 == MajorId && 0 == MinorId)
                return PrivateWRCGenerationsSetup(ref Message, MajorId, MinorId);
            // EA - WRC (2023)
            else if (16 == MajorId && 0 == MinorId)
                return PrivateWRC23Setup(ref Message, MajorId, MinorId);
            // Forza Motorsport
            else if (17 == MajorId && 0 == MinorId)
                return PrivateForzaMotorsportSetup(ref Message, MajorId, MinorId);
            // BeamNG.drive
            else if (18 == MajorId && 0 == MinorId)
                return PrivateBeamNgSetup(ref Message, MajorId, MinorId);

            // Reached only when no branch matched. For example, MajorId 3 with MinorId 0 ends here
            // and reports true, although nothing was set up and Message is unchanged.
            return true;
        }

        /// <summary>
        /// Reports through the two ref flags, and the return value says whether they were read.
        /// Only pairs 4/3 through 4/10 read a file. Every other pair, listed or not, returns false
        /// and leaves both flags untouched. A false result can still follow a partial write, as
        /// PrivateF1TelemetryStatusGet explains.
        /// </summary>
        public static bool StatusGet(int MajorId, int MinorId, ref bool IsGameTelemetryEnabled, ref bool IsFanatecNativeSupportEnabled)
        {
            // This is the current user's Documents folder (SpecialFolder.Personal). It is fetched
            // before the branch tests, so it is looked up even for pairs that return false
            // straight away.
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // Pairs 0/0 through 4/2 have their own branches, but each one just returns false
            // without reading anything, so they behave exactly like an unknown pair.
            if (0 == MajorId && 0 == MinorId)
            {
                return false;
            }
            else if (0 == MajorId && 1 == MinorId)
            {
                return false;
            }
            else if (0 == MajorId && 2 == MinorId)
            {
                return false;
            }
            else if (1 == MajorId && 0 == MinorId)
            {
                return false;
            }
            else if (1 == MajorId && 1 == MinorId)
            {
                return false;
            }
            else if (2 == MajorId && 0 == MinorId)
            {
                return false;
            }
            else if (2 == MajorId && 1 == MinorId)
            {
                return false;
            }
            else if (4 == MajorId && 0 == MinorId)
            {
                return false;
            }
            else if (4 == MajorId && 1 == MinorId)
            {
                return false;
            }
            else if (4 == MajorId && 2 == MinorId)
            {
                return false;
            }
            else if (4 == MajorId && 3 == MinorId)
            {
                // Each of these branches passes a fixed path to the same reader. Only the title
                // folder name differs: the four-digit year form is used up to 4/7, and the
                // two-digit form from 4/8 on.
                return PrivateF1TelemetryStatusGet(pPersonalPath + "\\My Games\\F1 2017\\hardwaresettings\\hardware_settings_config.xml", ref IsGameTelemetryEnabled, ref IsFanatecNativeSupportEnabled);
            }
            else if (4 == MajorId && 4 == MinorId)
            {
                return PrivateF1TelemetryStatusGet(pPersonalPath + "\\My Games\\F1 2018\\hardwaresettings\\hardware_settings_config.xml", ref IsGameTelemetryEnabled, ref IsFanatecNativeSupportEnabled);
            }
            else if (4 == MajorId && 5 == MinorId)
            {
                return PrivateF1TelemetryStatusGet(pPersonalPath + "\\My Games\\F1 2019\\hardwaresettings\\hardware_settings_config.xml", ref IsGameTelemetryEnabled, ref IsFanatecNativeSupportEnabled);
            }
            else if (4 == MajorId && 6 == MinorId)
            {
                return PrivateF1TelemetryStatusGet(pPersonalPath + "\\My Games\\F1 2020\\hardwaresettings\\hardware_settings_config.xml", ref IsGameTelemetryEnabled, ref IsFanatecNativeSupportEnabled);
            }
            else if (4 == MajorId && 7 == MinorId)
            {
                return PrivateF1TelemetryStatusGet(pPersonalPath + "\\My Games\\F1 2021\\hardwaresettings\\hardware_settings_config.xml", ref IsGameTelemetryEnabled, ref IsFanatecNativeSupportEnabled);
            }
            else if (4 == MajorId && 8 == MinorId)
            {
                return PrivateF1TelemetryStatusGet(pPersonalPath + "\\My Games\\F1 22\\hardwaresettings\\hardware_settings_config.xml", ref IsGameTelemetryEnabled, ref IsFanatecNativeSupportEnabled);
            }
            else if (4 == MajorId && 9 == MinorId)
            {
                return PrivateF1TelemetryStatusGet(pPersonalPath + "\\My Games\\F1 23\\hardwaresettings\\hardware_settings_config.xml", ref IsGameTelemetryEnabled, ref IsFanatecNativeSupportEnabled);
            }
            else if (4 == MajorId && 10 == MinorId)
            {
                return PrivateF1TelemetryStatusGet(pPersonalPath + "\\My Games\\F1 24\\hardwaresettings\\hardware_settings_config.xml", ref IsGameTelemetryEnabled, ref IsFanatecNativeSupportEnabled);
            }

            // Pairs past 4/10, such as 4/11, and any other unlisted pair end here with false and
            // unchanged flags.
            return false;
        }

        /// <summary>
        /// This and the other "no setup needed" handlers only set Message and return true. Nothing
        /// on disk or in the registry is touched.
        /// </summary>
        private static bool PrivateAssettoCorsaSetup(ref string Message)
        {
            Message = "Assetto Corsa: No Setup needed";
            return true;
        }

        /// <summary>
        /// Same pattern as the 0/0 handler; only the title text in Message differs.
        /// </summary>
        private static bool PrivateAssettoCorsaCompetizioneSetup(ref string Message)
        {
            Message = "Assetto Corsa Competizione: No Setup needed";
            return true;
        }

        private static bool PrivateAssettoCorsaEvoSetup(ref string Message)
        {
            Message = "Assetto Corsa Evo: No Setup needed";
            return true;
        }

        /// <summary>
        /// Finds the game folder in two lookups. AppManifestFilePathGet fills Directory with the
        /// folder whose common subfolder holds the install, then AppManifestFileValueGet reads the
        /// manifest's installdir value. If either lookup fails, the method returns false with its
        /// own Message before any file is touched. The copy then goes to
        /// Directory\common\&lt;installdir&gt;\plugins.
        /// </summary>
        private static bool PrivateAutomobilistaSetup(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            string Directory = "";
            if (GameSteamFiles.AppManifestFilePathGet(SteamId, ref Directory) == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateAutomobilistaSetup | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "Automobilista: Manifest file not found";
                return false;
            }

            string InstallDir = "";
            if (GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref InstallDir) == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateAutomobilistaSetup | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "Automobilista: installdir not found";
                return false;
            }

            // This is a relative path, so File.Copy resolves it against the process's current
            // working directory, which need not be the executable's folder. The DLL must sit in a
            // plugin subfolder there.
            string sourcePath = "plugin\\PodiumrFactorPlugin.dll";
            // For example, Directory C:\Lib with installdir Game gives
            // C:\Lib\common\Game\plugins\PodiumrFactorPlugin.dll. The plugins folder is not
            // created here, so File.Copy throws if it is missing.
            string targetPath = Directory + "\\common\\" + InstallDir + "\\plugins\\PodiumrFactorPlugin.dll";

            try
            {
                // Passing true lets the copy replace an existing DLL. Any exception, such as a
                // locked target or a missing source, goes to the catch, which always shows the
                // "game running" text and does not include the exception text.
                System.IO.File.Copy(sourcePath, targetPath, true);
                Message = "Automobilista: Plugin copy success";
            }
            catch (Exception e)
            {
                Message = "Automobilista: Plugin copy failed! Please make sure that the game is not running";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateAutomobilistaSetup | " + e.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Manual-setup handler. SteamId and GameSteamFiles are accepted to fit the dispatch call
        /// but are never read. It returns false with the steps in Message, and nothing on disk
        /// changes.
        /// </summary>
        private static bool PrivateAutomobilista2Setup(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            Message = "Enable Automobilista 2 telemetry:"
                + System.Environment.NewLine + "1. Start the game \"Automobilista 2\"\u200B"
                + System.Environment.NewLine + "2. Go to \"Options\"\u200B"
                + System.Environment.NewLine + "3. Go to \"System\"\u200B"
                + System.Environment.NewLine + "4. Set \"SHARED MEMORY\" to \"Project CARS 2\"\u200B";

            return false;
        }

        /// <summary>
        /// Shared by pairs 2/0 and 2/1. Only idMinor picks the folder and display name, so any
        /// idMinor other than 1 falls back to the first folder. Both ids also form the registry
        /// value name for the saved ports, so 2/0 and 2/1 keep separate port settings.
        /// </summary>
        private static bool PrivateDirtRallySetup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string pXmlFolder = "My Games\\Dirt Rally\\hardwaresettings";
            string pGameName = "Dirt Rally";
            if (1 == idMinor)
            {
                pXmlFolder = "My Games\\DiRT Rally 2.0\\hardwaresettings";
                pGameName = "Dirt Rally 2.0";
            }
            // Joins Documents, the chosen folder and the fixed file name. The folder strings have
            // no leading separator, so the explicit backslash between the parts is required.
            string pXmlFile = pPersonalPath + "\\" + pXmlFolder + "\\hardware_settings_config.xml";
            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                // Load throws if the folder or file is missing or the XML is malformed. The catch
                // then reports an XML error with the exception text, before any prompt is shown.
                pXmlDocument.Load(pXmlFile);

                // An absolute XPath from the document root. Only the first matching udp element is
                // edited; any further matches are left as they are.
                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion_platform/udp");

                // If the file has no such element, the method returns false without prompting.
                // Message keeps whatever value the caller passed in, and only the log records the
                // reason.
                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateDirtRallySetup | Node List is Empty!");
                    return false;
                }

                // These literal defaults are used when the registry has no saved pair for these
                // ids. UdpPortDefaultLoad overwrites both only when both registry values exist,
                // and its result is not checked here.
                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                // The current values are passed in as the prompt defaults, and the same variables
                // receive the accepted entries. On cancel or invalid input this returns true, with
                // Message already set by PrivateUdpPortGet and both the file and the registry
                // unchanged.
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                // Every attribute write happens in memory before Save. GetNamedItem yields null
                // for a missing attribute, so the .Value write throws and the catch runs before
                // the file is written. The ip value is the IPv4 loopback address, so the game
                // sends to this machine.
                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                // extradata and delay get fixed literal values. Only the receive port goes into
                // the file; the forward port is only stored in the registry.
                pXmlNodeList[0].Attributes.GetNamedItem("extradata").Value = "3";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlNodeList[0].Attributes.GetNamedItem("delay").Value = "1";
                // Save runs before the registry writes, so the stored defaults change only after
                // the config file has been written without an exception.
                pXmlDocument.Save(pXmlFile);
                // The results of both save calls are ignored. They return false only for text that
                // does not parse, and each port here is a literal default, a registry integer or
                // input already checked by Int32.TryParse.
                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = pGameName + ": Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                // Every exception from Load, the attribute writes or Save ends here, including a
                // file held open by another process. Message carries the exception text.
                Message = pGameName + ": Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateDirtRallySetup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Edits a plain-text cfg instead of XML. It reads the whole file and replaces any line
        /// that mentions one of four telemetry keys with a fixed assignment. All other lines are
        /// kept, and the result is written back over the same path.
        /// </summary>
        private static bool PrivateWRCGenerationsSetup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string pFolder = "My Games\\WRCG";
            string pGameName = "WRC Generations";
            string pCfgFile = pPersonalPath + "\\" + pFolder + "\\\\UserSettings.cfg";
            try
            {
                // The reader is closed before the writer later opens the same path for writing,
                // which needs the file released.
                System.IO.StreamReader pCfgFile_Reader = new System.IO.StreamReader(pCfgFile);
                string pConfigTxt_Replaced = pCfgFile_Reader.ReadToEnd();
                pCfgFile_Reader.Close();

                List<string> pConfigLines = new List<string>();
                List<string> pConfigLinesNew = new List<string>();
                // Split on '\n' always returns at least one element, even for an empty file, so
                // the Aggregate below never gets an empty list.
                pConfigLines = pConfigTxt_Replaced.Split('\n').ToList<String>();

                // Same default-and-prompt sequence as the XML handlers. It runs after the file is
                // read, so a missing file fails in the catch before the user is asked anything.
                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                // Replacement lines use the cfg's own "key = value;" form: rate 60, loopback
                // address, enabled, and the chosen receive port. For example, port 20888 gives
                // WRC.Telemetry.TelemetryPort = 20888;.
                string pUdpFreq = "WRC.Telemetry.TelemetryRate = 60;";
                string pUdpIp = "WRC.Telemetry.TelemetryAdress = \"127.0.0.1\";";
                string pUdpEnable = "WRC.Telemetry.EnableTelemetry = true;";
                string pUdpPortSetting = "WRC.Telemetry.TelemetryPort = " + pUdpPort + ";";
                // Matching uses Contains, so a line is replaced when the key text appears anywhere
                // in it. If several lines match one key, each becomes the same assignment. A key
                // that appears on no line is not added.
                foreach (string pLine in pConfigLines)
                {
                    if (pLine.Contains("WRC.Telemetry.TelemetryRate"))
                    {
                        pConfigLinesNew.Add(pUdpFreq);
                    }
                    else if (pLine.Contains("WRC.Telemetry.TelemetryAdress"))
                    {
                        pConfigLinesNew.Add(pUdpIp);
                    }
                    else if (pLine.Contains("WRC.Telemetry.EnableTelemetry"))
                    {
                        pConfigLinesNew.Add(pUdpEnable);
                    }
                    else if (pLine.Contains("WRC.Telemetry.TelemetryPort"))
                    {
                        pConfigLinesNew.Add(pUdpPortSetting);
                    }
                    else
                    {
                        pConfigLinesNew.Add(pLine);
                    }
                }
                // Rejoins the lines with '\n', giving the same number of lines as were read. For
                // example, the pieces "a", "b", "" give "a\nb\n", so a trailing newline in the
                // file survives.
                string sNewString = pConfigLinesNew.Aggregate((a, b) => a + '\n' + b);

                // StreamWriter(path) truncates the existing file and writes UTF-8 text.
                System.IO.StreamWriter pCfgFile_Writer = new System.IO.StreamWriter(pCfgFile);
                pCfgFile_Writer.Write(sNewString);
                pCfgFile_Writer.Close();
                
                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = pGameName + ": Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = pGameName + ": Config file setup failed! (CFG error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateWRCGenerationsSetup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same flow as the 2/x handler, but on a fixed path. It loads the file, takes the first
        /// /hardware_settings_config/motion/udp element, prompts for ports, and sets enabled, ip
        /// and port. It then saves and stores both ports under the value name 4_0.
        /// </summary>
        private static bool PrivateF12014Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The path is fixed per handler. Unlike the 2/x handler, idMinor does not choose the
            // folder; it is only used for the registry name.
            string xmlFile = pPersonalPath + "\\My Games\\F1 2014\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                // An empty match returns false before the prompt. The config file stays untouched
                // and Message is not set.
                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12014Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 2014: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 2014: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12014Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Identical to the 4/0 handler apart from the folder, the message text and the registry
        /// name 4_1.
        /// </summary>
        private static bool PrivateF12015Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 2015\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12015Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 2015: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 2015: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12015Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Differs from the 4/0 and 4/1 handlers in the element it looks for: udp0 under motion,
        /// not udp.
        /// </summary>
        private static bool PrivateF12016Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 2016\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                // udp0 must be a direct child of motion. A file that has only a udp element there
                // gives an empty list, and the method returns false.
                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp0");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12016Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 2016: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 2016: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12016Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same steps as the 4/0 handler. This pair is also the first one whose file StatusGet
        /// reads, through the same motion/udp path.
        /// </summary>
        private static bool PrivateF12017Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 2017\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12017Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 2017: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 2017: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12017Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Also sets a format attribute to "2018". Like the other attributes, it must already exist
        /// on the element, because GetNamedItem only finds attributes and does not create them.
        /// </summary>
        private static bool PrivateF12018Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 2018\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12018Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                // If format is absent, the .Value write throws and the catch runs before Save,
                // leaving the file as it was.
                pXmlNodeList[0].Attributes.GetNamedItem("format").Value = "2018";
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 2018: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 2018: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12018Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same as the 4/4 handler, with format "2019" and this pair's own folder and message.
        /// </summary>
        private static bool PrivateF12019Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 2019\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12019Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlNodeList[0].Attributes.GetNamedItem("format").Value = "2019";
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 2019: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 2019: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12019Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Also writes sendRate as the bare text "20", while the handlers from 4/7 on write "60hz"
        /// to the same attribute.
        /// </summary>
        private static bool PrivateF12020Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 2020\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12020Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlNodeList[0].Attributes.GetNamedItem("format").Value = "2020";
                pXmlNodeList[0].Attributes.GetNamedItem("sendRate").Value = "20";
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 2020: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 2020: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12020Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Writes format "2021", sendRate "60hz" and broadcast "false". The 4/8 through 4/11
        /// handlers write the same three attributes, each with its own format year.
        /// </summary>
        private static bool PrivateF12021Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 2021\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12021Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlNodeList[0].Attributes.GetNamedItem("format").Value = "2021";
                pXmlNodeList[0].Attributes.GetNamedItem("sendRate").Value = "60hz";
                pXmlNodeList[0].Attributes.GetNamedItem("broadcast").Value = "false";
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 2021: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 2021: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12021Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// The folder and the message use the two-digit name, but format is still written as the
        /// four-digit year "2022".
        /// </summary>
        private static bool PrivateF12022Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 22\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12022Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlNodeList[0].Attributes.GetNamedItem("format").Value = "2022";
                pXmlNodeList[0].Attributes.GetNamedItem("sendRate").Value = "60hz";
                pXmlNodeList[0].Attributes.GetNamedItem("broadcast").Value = "false";
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 22: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 22: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12022Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same as the 4/8 handler, with format "2023" and its own folder and registry name 4_9.
        /// </summary>
        private static bool PrivateF12023Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 23\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12023Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlNodeList[0].Attributes.GetNamedItem("format").Value = "2023";
                pXmlNodeList[0].Attributes.GetNamedItem("sendRate").Value = "60hz";
                pXmlNodeList[0].Attributes.GetNamedItem("broadcast").Value = "false";
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 23: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 23: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12023Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same as the 4/9 handler, plus a fallback to a Beta folder when only that one has the
        /// config file.
        /// </summary>
        private static bool PrivateF12024Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 24\\hardwaresettings\\hardware_settings_config.xml";
            string xmlFileBeta = pPersonalPath + "\\My Games\\F1 24 Beta\\hardwaresettings\\hardware_settings_config.xml";
            // The beta file is used only when it exists and the regular one does not. If both
            // exist, the regular file is used. If neither exists, Load throws on the regular path
            // and the catch reports it.
            if (System.IO.File.Exists(xmlFileBeta) && !System.IO.File.Exists(xmlFile))
            {
                xmlFile = xmlFileBeta;
            }

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12024Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlNodeList[0].Attributes.GetNamedItem("format").Value = "2024";
                pXmlNodeList[0].Attributes.GetNamedItem("sendRate").Value = "60hz";
                pXmlNodeList[0].Attributes.GetNamedItem("broadcast").Value = "false";
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 24: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 24: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12024Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same as the 4/10 handler, including the Beta fallback, with format "2025" and its own
        /// folders.
        /// </summary>
        private static bool PrivateF12025Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\F1 25\\hardwaresettings\\hardware_settings_config.xml";
            string xmlFileBeta = pPersonalPath + "\\My Games\\F1 25 Beta\\hardwaresettings\\hardware_settings_config.xml";
            // The same precedence applies: the regular file wins whenever it exists.
            if (System.IO.File.Exists(xmlFileBeta) && !System.IO.File.Exists(xmlFile))
            {
                xmlFile = xmlFileBeta;
            }

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12025Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlNodeList[0].Attributes.GetNamedItem("format").Value = "2025";
                pXmlNodeList[0].Attributes.GetNamedItem("sendRate").Value = "60hz";
                pXmlNodeList[0].Attributes.GetNamedItem("broadcast").Value = "false";
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "F1 25: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "F1 25: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF12025Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same as the 4/0 handler except for the element path, which is motion_platform/udp as in
        /// the 2/x handler, and the folder name.
        /// </summary>
        private static bool PrivateGRID2019Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\GRID (2019)\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion_platform/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGRID2019Setup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;
                pXmlDocument.Save(xmlFile);

                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "GRID 2019: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "GRID 2019: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGRID2019Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads two flags from one file: enabled on the first motion/udp element, then
        /// jalnerioNativeSupport on the first led_display element. It returns true only when both
        /// elements exist and nothing throws. The udp flag is already written before the
        /// led_display check, so a false result can come with IsGameTelemetryEnabled changed.
        /// </summary>
        private static bool PrivateF1TelemetryStatusGet(string F1ConfigFile, ref bool IsGameTelemetryEnabled, ref bool IsFanatecNativeSupportEnabled)
        {
            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(F1ConfigFile);

                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion/udp");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF1TelemetryStatusGet | Node List <udp> is Empty!");
                    return false;
                }

                // Attributes["enabled"] is null when the attribute is absent, so the .Value access
                // throws into the catch. bool.TryParse ignores case and surrounding spaces, and it
                // sets the out value to false for any other text. For example, "True" gives true
                // and "1" gives false. Its own result is not checked.
                bool.TryParse(pXmlNodeList[0].Attributes["enabled"].Value.ToString(), out IsGameTelemetryEnabled);

                // Reuses the list variable for the second query, since the first result is not
                // needed once the flag is parsed.
                pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/led_display");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF1TelemetryStatusGet | Node List <led_display> is Empty!");
                    return false;
                }

                // Same parsing rules as the udp flag. The result goes to
                // IsFanatecNativeSupportEnabled, and a missing attribute throws into the catch.
                bool.TryParse(pXmlNodeList[0].Attributes["jalnerioNativeSupport"].Value.ToString(), out IsFanatecNativeSupportEnabled);
            }
            catch (Exception e)
            {
                // Any load, XPath or missing-attribute error ends as false with only a log entry,
                // since this method has no Message to fill.
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateF1TelemetryStatusGet " + e.Message.ToString());
                return false;
            }

            return true;
        }

        private static bool PrivateIRacingSetup(ref string Message)
        {
            Message = "iRacing: No Setup needed";
            return true;
        }

        /// <summary>
        /// Manual steps only. It returns false although nothing failed, and nothing on disk or in
        /// the registry changes. The port in the text is fixed and does not come from the prompt or
        /// the registry.
        /// </summary>
        private static bool PrivateKartKraftSetup(ref string Message)
        {
            Message = "Enable KartKraft telemetry:"
                + System.Environment.NewLine + "1. Start the game \"KartKraft\"\u200B"
                + System.Environment.NewLine + "2. Go to \"Preferences\"\u200B"
                + System.Environment.NewLine + "3. Go to \"Game\"\u200B"
                + System.Environment.NewLine + "4. Go to \"Telemetry\"\u200B Tab"
                + System.Environment.NewLine + "5. Set \"UDP OUTPUT\" to \"ON\"\u200B"
                + System.Environment.NewLine + "6. Set \"PORT\" to \"5000\"\u200B";

            return false;
        }

        /// <summary>
        /// Unlike the other XML handlers, this one selects /hardware_settings_config/motion itself
        /// rather than a udp child, and writes enabled, ip and port onto that element. The load,
        /// prompt and exception handling are the same as in the 4/0 handler.
        /// </summary>
        private static bool PrivateGameGridSetup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string xmlFile = pPersonalPath + "\\My Games\\GRID Autosport\\hardwaresettings\\hardware_settings_config.xml";

            try
            {
                System.Xml.XmlDocument pXmlDocument = new System.Xml.XmlDocument();
                pXmlDocument.Load(xmlFile);

                // An absolute path to motion, so these attributes must sit on the motion element
                // itself.
                var pXmlNodeList = pXmlDocument.DocumentElement.SelectNodes("/hardware_settings_config/motion");

                if (0 >= pXmlNodeList.Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGameGridSetup | Node List is Empty!");
                    return false;
                }

                string pUdpPort = "20888";
                string pUdpPortForeward = "20889";
                UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                {
                    return true;
                }

                pXmlNodeList[0].Attributes.GetNamedItem("enabled").Value = "true";
                pXmlNodeList[0].Attributes.GetNamedItem("ip").Value = "127.0.0.1";
                pXmlNodeList[0].Attributes.GetNamedItem("port").Value = pUdpPort;

                pXmlDocument.Save(xmlFile);

                Message = "Grid Autosport: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "Grid Autosport: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateGameGridSetup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Manual steps for pair 8/0. It returns false with the steps in Message and performs no
        /// file work.
        /// </summary>
        private static bool PrivateProjectCarsSetup(ref string Message)
        {
            Message = "Enable Project CARS telemetry:"
                + System.Environment.NewLine + "1. Start the game \"Project CARS\"\u200B"
                + System.Environment.NewLine + "2. Go to \"Options & Help\"\u200B"
                + System.Environment.NewLine + "3. Go to \"Visuals\"\u200B"
                + System.Environment.NewLine + "4. Go to \"Hardware\"\u200B"
                + System.Environment.NewLine + "5. Set \"Use Shared Memory\" to \"Yes\"\u200B";

            return false;
        }

        /// <summary>
        /// Manual steps for pair 8/1. They match the 1/1 text apart from the title and the letter
        /// case of one option name.
        /// </summary>
        private static bool PrivateProjectCars2Setup(ref string Message)
        {
            Message = "Enable Project CARS 2 telemetry:"
                + System.Environment.NewLine + "1. Start the game \"Project CARS 2\"\u200B"
                + System.Environment.NewLine + "2. Go to \"Options\"\u200B"
                + System.Environment.NewLine + "3. Go to \"System\"\u200B"
                + System.Environment.NewLine + "4. Set \"Shared Memory\" to \"Project CARS 2\"\u200B";

            return false;
        }

        /// <summary>
        /// Like the 0/0 handler, this and the next method only set Message and return true.
        /// </summary>
        private static bool PrivateRace07Setup(ref string Message)
        {
            Message = "Race 07: No Setup needed";
            return true;
        }
        
        private static bool PrivateRaceroomExperienceSetup(ref string Message)
        {
            Message = "Raceroom Experience: No Setup needed";
            return true;
        }

        /// <summary>
        /// Same two manifest lookups, the same DLL and the same target folder as the 1/0 handler.
        /// The only difference is that the failure Message here includes the exception text.
        /// </summary>
        private static bool PrivateRFactorSetup(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            string Directory = "";
            if (GameSteamFiles.AppManifestFilePathGet(SteamId, ref Directory) == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactorSetup | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "rFactor: Manifest file not found";
                return false;
            }

            string InstallDir = "";
            if (GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref InstallDir) == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactorSetup | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "rFactor: installdir not found";
                return false;
            }

            string sourcePath = "plugin\\PodiumrFactorPlugin.dll";
            string targetPath = Directory + "\\common\\" + InstallDir + "\\plugins\\PodiumrFactorPlugin.dll";

            try
            {
                // This also overwrites any existing DLL. A missing plugins folder under the
                // install folder makes it throw, because this handler does not create it.
                System.IO.File.Copy(sourcePath, targetPath, true);
                Message = "rFactor: Plugin copy success";
            }
            catch (Exception e)
            {
                Message = "rFactor: Plugin copy failed! (" + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactorSetup | " + e.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies a different DLL into Bin64\plugins under the install folder and creates that
        /// folder first, because File.Copy does not create missing directories.
        /// </summary>
        private static bool PrivateRFactor2Setup(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            string Directory = "";
            if (GameSteamFiles.AppManifestFilePathGet(SteamId, ref Directory) == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactor2Setup | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "rFactor 2: Manifest file not found";
                return false;
            }

            string InstallDir = "";
            if (GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref InstallDir) == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactor2Setup | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "rFactor 2: installdir not found";
                return false;
            }

            // directoryPath and targetPath are built from the same parts, so the folder created
            // below is exactly the one the copy writes into.
            string directoryPath = Directory + "\\common\\" + InstallDir + "\\Bin64\\plugins";
            string sourcePath = "plugin\\PodiumrFactor2Plugin64.dll";
            string targetPath = Directory + "\\common\\" + InstallDir + "\\Bin64\\plugins\\PodiumrFactor2Plugin64.dll";

            try
            {
                // System.IO.Directory is written out in full because the local string named
                // Directory hides the type name inside this method. CreateDirectory also creates
                // any missing parent folders.
                if (!System.IO.Directory.Exists(directoryPath))
                {
                    System.IO.Directory.CreateDirectory(directoryPath);
                }
                System.IO.File.Copy(sourcePath, targetPath, true);
                Message = "rFactor 2: Plugin copy success";
            }
            catch (Exception e)
            {
                Message = "rFactor 2: Plugin copy failed! (" + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateRFactor2Setup | " + e.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same lookups, folder creation and DLL as the 11/1 handler. The target is a plugins
        /// folder directly under the install folder, not under Bin64.
        /// </summary>
        private static bool PrivateLMUSetup(string SteamId, PCGameSteamFiles GameSteamFiles, ref string Message)
        {
            string Directory = "";
            if (GameSteamFiles.AppManifestFilePathGet(SteamId, ref Directory) == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateLMUSetup | GameSteamFiles.AppManifestFilePathGet Failed!");
                Message = "Le Mans Ultimate: Manifest file not found";
                return false;
            }

            string InstallDir = "";
            if (GameSteamFiles.AppManifestFileValueGet(SteamId, "installdir", ref InstallDir) == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateLMUSetup | GameSteamFiles.AppManifestFileValueGet Failed!");
                Message = "Le Mans Ultimate: installdir not found";
                return false;
            }

            string directoryPath = Directory + "\\common\\" + InstallDir + "\\" + "\\plugins";
            string sourcePath = "plugin\\PodiumrFactor2Plugin64.dll";
            string targetPath = Directory + "\\common\\" + InstallDir + "\\" + "\\plugins\\PodiumrFactor2Plugin64.dll";

            try
            {
                if (!System.IO.Directory.Exists(directoryPath))
                {
                    System.IO.Directory.CreateDirectory(directoryPath);
                }
                System.IO.File.Copy(sourcePath, targetPath, true);
                Message = "Le Mans Ultimate: Plugin copy success";
            }
            catch (Exception e)
            {
                Message = "Le Mans Ultimate: Plugin copy failed! (" + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateLMUSetup | " + e.Message.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works on a JSON config instead of XML. It copies a packet-structure file from the
        /// installation data folder into the telemetry udp folder and loads Config.json into Root
        /// with Newtonsoft.Json. If no packet's structure contains the marker text, it adds one
        /// aimed at loopback. It then sets every matching packet's port, writes the whole Root back
        /// and stores both ports.
        /// </summary>
        private static bool PrivateWRC23Setup(ref string Message, int idMajor, int idMinor)
        {
            string pPersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string sConfigJsonFile = pPersonalPath + "\\My Games\\WRC\\telemetry\\Config.json";

            // The port defaults are set outside the try and are replaced only on the branch that
            // adds a new packet.
            bool bFanaLabFound = false;
            string pUdpPort = "20888";
            string pUdpPortForeward = "20889";
            Root root = new Root();

            try
            {
                string pJsonFileSource = DIR.INSTALLATIONXMLFOLDER + "\\wrc_fanalab.json";
                string pJsonFileTarget = pPersonalPath + "\\My Games\\WRC\\telemetry\\udp\\wrc_fanalab.json";

                // The structure file is copied before Config.json is read, so this happens whether
                // or not the config later needs a new entry.
                PCUtilDirectoriesAndFiles.Copy(pJsonFileSource, pJsonFileTarget, true);

                // OpenText opens the file as UTF-8 text. The using block closes it before the same
                // path is recreated below.
                using (System.IO.StreamReader r = System.IO.File.OpenText(sConfigJsonFile))
                {
                    var serializer = new Newtonsoft.Json.JsonSerializer();
                    root = (Root)serializer.Deserialize(r, typeof(Root));
                }

                // Checks every packet, so a single match anywhere is enough to skip the prompt and
                // the new entry.
                foreach (Packet pPacket in root.udp.packets)
                {
                    if (pPacket.structure.Contains("_fanalab"))
                    {
                        bFanaLabFound = true;
                    }
                }

                if (!bFanaLabFound)
                {
                    // The registry defaults and the prompt are used only on this branch. When a
                    // matching packet already exists, pUdpPort keeps the literal "20888", so the
                    // loop below sets each matching packet's port to 20888 and the registry stores
                    // 20888.
                    UdpPortDefaultLoad(idMajor, idMinor, ref pUdpPort, ref pUdpPortForeward);
                    if (!PrivateUdpPortGet(pUdpPort, pUdpPortForeward, ref pUdpPort, ref pUdpPortForeward, ref Message))
                    {
                        // A cancel returns true before anything is added or written, although the
                        // structure file copy above has already happened.
                        return true;
                    }

                    Packet pPacket = new Packet();
                    pPacket.structure = "wrc_fanalab";
                    pPacket.packet = "session_update";
                    pPacket.ip = "127.0.0.1";
                    // Convert.ToInt32 accepts every value that can reach this point: a literal
                    // default, a registry integer turned into text, or input already parsed by
                    // Int32.TryParse.
                    pPacket.port = Convert.ToInt32(pUdpPort);
                    // frequencyHz is given the fixed value -1 and the entry is enabled. packet
                    // names session_update and structure names the copied file's structure.
                    pPacket.frequencyHz = -1;
                    pPacket.bEnabled = true;
                    root.udp.packets.Add(pPacket);
                }

                // The newly added entry matches here too, so its port is set again to the same
                // value. Existing matching entries are moved to the current pUdpPort.
                foreach (Packet pPacket in root.udp.packets)
                {
                    if (pPacket.structure.Contains("_fanalab"))
                    {
                        if (pPacket.port != Convert.ToInt32(pUdpPort))
                        {
                            pPacket.port = Convert.ToInt32(pUdpPort);
                        }
                    }
                }

                // CreateText truncates Config.json and writes the whole Root back with the default
                // serializer settings.
                using (System.IO.StreamWriter w = System.IO.File.CreateText(sConfigJsonFile))
                {
                    var serializer = new Newtonsoft.Json.JsonSerializer();
                    serializer.Serialize(w, root);
                }

                // As in the XML handlers, the ports are stored only after the config file has been
                // written.
                PrivateUdpPortSave(idMajor, idMinor, pUdpPort);
                PrivateUdpPortForewardSave(idMajor, idMinor, pUdpPortForeward);

                Message = "EA WRC: Config file setup success";
                return true;
            }
            catch (Exception e)
            {
                Message = "EA WRC: Config file setup failed! (XML error: " + e.Message.ToString() + ")";
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameFeatureTelemetry::PrivateWRC23Setup | " + e.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Manual steps only. idMajor and idMinor are not read, and the port in the text is fixed
        /// rather than prompted or stored.
        /// </summary>
        private static bool PrivateForzaMotorsportSetup(ref string Message, int idMajor, int idMinor)
        {
            Message = "Enable Forza Motorsport telemetry:"
                + System.Environment.NewLine + "1. Start the game \"Forza Motorsport\"\u200B"
                + System.Environment.NewLine + "2. Go to \"Settings\"\u200B"
                + System.Environment.NewLine + "3. Go to \"Gameplay & HUD\"\u200B"
                + System.Environment.NewLine + "4. Go to \"UDP RACE TELEMETRY\"\u200B"
                + System.Environment.NewLine + "5. Enable \"Data Out\"\u200B"
                + System.Environment.NewLine + "6. Set \"Data Out IP Address\"\u200B to \"127.0.0.1\"\u200B"
                + System.Environment.NewLine + "7. Set \"Data Out IP Port\" to \"7000\u200B\"\u200B"
                + System.Environment.NewLine + "8. Set \"Data Out Packet Format\" to \"Dash\"\u200B";

            return false;
        }

        /// <summary>
        /// Manual steps only, with a fixed loopback address and port in the text. It returns false
        /// and changes nothing.
        /// </summary>
        private static bool PrivateBeamNgSetup(ref string Message, int idMajor, int idMinor)
        {
            Message = "Enable BeamNG.drive telemetry:"
                + System.Environment.NewLine + "1. Start the game \"BeamNG.drive\"\u200B"
                + System.Environment.NewLine + "2. Go to \"Options\"\u200B"
                + System.Environment.NewLine + "3. Go to \"... OTHER\"\u200B"
                + System.Environment.NewLine + "4. Under \"Utilities\" enable \"OutGauge support\"\u200B"
                + System.Environment.NewLine + "6. Set \"IP\"\u200B to \"127.0.0.1\"\u200B"
                + System.Environment.NewLine + "7. Set \"Port\" to \"4444\u200B\"\u200B";

            return false;
        }

        /// <summary>
        /// Shows two modal prompts in order: the receive port, then the forward port. Each answer
        /// must parse as an Int32 between 1 and 65535. A cancel or a bad value stops with false and
        /// a reason in Message. UdpPortNew is set as soon as the first answer passes, so it can
        /// already have changed when the second prompt then fails. UdpPortForewardNew changes only
        /// on full success.
        /// </summary>
        private static bool PrivateUdpPortGet(string UdpPortDefault, string UdpPortForewardDefault, ref string UdpPortNew, ref string UdpPortForewardNew, ref string Message)
        {
            string pPrompt = "Set the UDP port to be used by FanaLab:";
            // The caller's default is shown pre-filled. A null result is treated as a cancel,
            // separately from an empty or non-numeric entry.
            string sRes = PCUiPrompt.Instance.ShowInput("Enable Telemetry", pPrompt, "Ok", "Cancel", UdpPortDefault);
            if (null == sRes)
            {
                Message = "Enable Telemetry: UDP port setup cancelled";
                return false;
            }

            int iResTemp = 0;
            bool bTryParseRes = Int32.TryParse(sRes, out iResTemp);
            // The range check runs on the parsed value, and a failed parse leaves iResTemp at 0,
            // so it fails here too. For example, "70000" parses but is above 65535, "0" and "-1"
            // are below 1, and "abc" fails the parse.
            bool bIsPortOk = (iResTemp > 0 && iResTemp < 65536) ? true : false;
            if (!bTryParseRes || !bIsPortOk)
            {
                Message = "Enable Telemetry Failed! Invalid UDP port. Please try again." + Environment.NewLine + "Must be numbers only from 1 to 65535.";
                return false;
            }

            // Stores the text as typed, not the parsed number. Surrounding spaces that
            // Int32.TryParse accepts therefore stay in the string that the handlers write into
            // config files.
            UdpPortNew = sRes;

            // The receive port just accepted is shown in this text, so the user can enter the same
            // number to turn forwarding off.
            pPrompt = "Fanalab forewards UDP packets to the port defined here." + Environment.NewLine + "Setting this to the same port Fanalab receives UDP packets (" + sRes + ")" + Environment.NewLine + "will disable UDP Forewarding";
            sRes = PCUiPrompt.Instance.ShowInput("Enable Telemetry", pPrompt, "Ok", "Cancel", UdpPortForewardDefault);
            if (null == sRes)
            {
                Message = "Enable Telemetry: UDP port forewarding setup cancelled";
                return false;
            }

            // Reset before the second parse. TryParse overwrites it anyway, with 0 on failure.
            iResTemp = 0;
            bTryParseRes = Int32.TryParse(sRes, out iResTemp);
            bIsPortOk = (iResTemp > 0 && iResTemp < 65536) ? true : false;
            if (!bTryParseRes || !bIsPortOk)
            {
                Message = "Enable Telemetry Failed! Invalid UDP forewarding port. Please try again." + Environment.NewLine + "Must be numbers only from 1 to 65535.";
                return false;
            }

            UdpPortForewardNew = sRes;

            return true;
        }

        /// <summary>
        /// Stores the port as an integer value named "&lt;major&gt;_&lt;minor&gt;" under the
        /// Settings\Port key of the current user's registry. For example, pair 4/5 with "20888"
        /// writes 20888 under the name 4_5. It returns false without writing when the text does not
        /// parse, and it does no range check.
        /// </summary>
        private static bool PrivateUdpPortSave(int idMajor, int idMinor, string sUdpPort)
        {
            int iUdpPort = 0;
            bool bTryParseRes = Int32.TryParse(sUdpPort, out iUdpPort);
            if (!bTryParseRes)
            {
                return false;
            }

            // The same name format is built in UdpPortDefaultLoad, so saves and loads for one pair
            // meet at the same value.
            string sName = idMajor.ToString() + "_" + idMinor.ToString();
            PCUtilRegistry.CreateRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings\\Port", sName, iUdpPort);

            return true;
        }

        /// <summary>
        /// Same as PrivateUdpPortSave but under the sibling PortForeward key, so both ports of one
        /// id pair share a value name in two keys.
        /// </summary>
        private static bool PrivateUdpPortForewardSave(int idMajor, int idMinor, string sUdpPortForeward)
        {
            int iUdpPortForeward = 0;
            bool bTryParseRes = Int32.TryParse(sUdpPortForeward, out iUdpPortForeward);
            if (!bTryParseRes)
            {
                return false;
            }

            string sName = idMajor.ToString() + "_" + idMinor.ToString();
            PCUtilRegistry.CreateRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings\\PortForeward", sName, iUdpPortForeward);

            return true;
        }

        /// <summary>
        /// Public, so code outside the setup path can read the saved ports. Both registry values
        /// must be present. If either Port or PortForeward is missing, it returns false and neither
        /// ref string changes, because both are assigned only at the end. The handlers pre-fill
        /// "20888" and "20889" and ignore the result, so those literals stay the defaults until a
        /// pair is first saved.
        /// </summary>
        public static bool UdpPortDefaultLoad(int idMajor, int idMinor, ref string sUdpPort, ref string sUdpPortForeward)
        {
            int iUdpPort = 0;
            int iUdpPortForeward = 0;
            string sName = idMajor.ToString() + "_" + idMinor.ToString();
            if (!PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings\\Port", sName, ref iUdpPort))
            {
                return false;
            }
            if (!PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings\\PortForeward", sName, ref iUdpPortForeward))
            {
                return false;
            }

            // The integers are turned back into decimal text, for example 20888 becomes "20888",
            // the same form the prompt and the config writers use.
            sUdpPort = iUdpPort.ToString();
            sUdpPortForeward = iUdpPortForeward.ToString();

            return true;
        }
    }
}
