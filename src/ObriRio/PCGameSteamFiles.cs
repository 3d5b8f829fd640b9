using System.Collections.Generic;

namespace ObriRio
{
    /// <summary>
    /// Collects the Steam library SteamApps directories and their *.acf manifest files. The lookups
    /// find nothing until Initialize has succeeded.
    /// </summary>
    public class PCGameSteamFiles
    {
        private string m_SteamAppsDirectory = null;
        private List<string> m_SteamAppsDirectoriesList = new List<string>();
        /// <summary>
        /// Key is the library SteamApps directory. Value is the full manifest file path.
        /// </summary>
        private List<KeyValuePair<string, string>> m_AppManifestFileNameList = new List<KeyValuePair<string, string>>();

        public PCGameSteamFiles()
        {
            ;
        }

        public List<string> SteamAppsDirectoriesList { 
            get
            {
                return m_SteamAppsDirectoriesList;
            }
        }

        public List<KeyValuePair<string, string>> AppManifestFileNameList
        {
            get
            {
                return m_AppManifestFileNameList;
            }
        }

        /// <summary>
        /// The steps must run in this order because each one reads what the previous one stored:
        /// the Steam path, then the libraries listed under it, then the manifests in every library.
        /// Stops at the first step that fails.
        /// </summary>
        public bool Initialize()
        {
            /* get steam apps directory path */
            if (false == PrivateSteamPathGet())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::Initialize | PrivateSteamPathGet() Failed!");
                return false;
            }

            /* get libraryfolders.vdf parse the file, and find the other library folder */
            if (false == PrivateLibraryFolderFromVdfFileGet())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::Initialize | GameLibraryList is empty");
                return false;
            }

            /* get list of object that contains steam id, directory and app manifest file name */
            if (false == PrivateAppManifestFileFromSteamAppsGet())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::Initialize | PrivateAppManifestFileFromSteamAppsGet failed!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Takes the first entry, in list order, whose manifest file is appmanifest_(Id).acf, so the
        /// default library is checked first. Path receives the library directory, not the file,
        /// with doubled backslashes from the vdf text collapsed to single ones.
        /// </summary>
        public bool AppManifestFilePathGet(string Id, ref string Path)
        {
            foreach (var entry in AppManifestFileNameList)
            {
                if (string.Equals(System.IO.Path.GetFileName(entry.Value), "appmanifest_" + Id + ".acf", System.StringComparison.OrdinalIgnoreCase))
                {
                    Path = entry.Key.Replace(@"\\", @"\");
                    return true;
                }
            }
            LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::AppManifestFileContentPathGet | SteamId[" + Id + "] not found");
            return false;
        }

        /// <summary>
        /// Parses the first manifest named appmanifest_(Id).acf and returns the Value of the first node
        /// with Key anywhere in it. Value is null when that key names a block, and it is left
        /// untouched on failure.
        /// </summary>
        public bool AppManifestFileValueGet(string Id, string Key, ref string Value)
        {
            bool IsFound = false;
            string ManifestContent = "";

            foreach (var entry in AppManifestFileNameList)
            {
                if (string.Equals(System.IO.Path.GetFileName(entry.Value), "appmanifest_" + Id + ".acf", System.StringComparison.OrdinalIgnoreCase))
                {
                    PCUtilDirectoriesAndFiles.ReadFileContentToString(entry.Value, ref ManifestContent);
                    IsFound = true;
                    break;
                }
            }

            if (true == IsFound)
            {
                var SteamFileTree = new PCSteamFileTree(ManifestContent);
                var node = SteamFileTree.ParentNode.SearchKey(Key);
                if (null == node)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::AppManifestFileContentGet | SteamId[" + Id + "] not found");
                    return false;
                }

                Value = node.Value;
                return true;
            }
            LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::AppManifestFileContentGet | AppManifestFile[" + Id + "] not found");
            return false;
        }
        private bool PrivateSteamPathGet()
        {
            if (false == PCUtilRegistry.GetRegistryValueCurrentUser(@"SOFTWARE\Valve\Steam", "SteamPath", ref m_SteamAppsDirectory))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateSteamPathGet | PCUtilRegistry.GetRegistryValueCurrentUser() Failed! ");
                return false;
            }

            /* we found the steam directory, now we check if directory exist. */
            if (false == PCUtilDirectoriesAndFiles.PathExists(m_SteamAppsDirectory))
            {
                return false;
            }

            LOGGER.Trace(LOG_LEVEL.STEAM_GAMES, "PCGameSteamSearch::PrivateSteamPathGet | " + m_SteamAppsDirectory + " Steam Path found");
            /* preempty the Steam Path with SteamApps folder for uniformity */
            m_SteamAppsDirectory = m_SteamAppsDirectory + @"\SteamApps";
            m_SteamAppsDirectoriesList.Add(m_SteamAppsDirectory);
            return true;
        }

        private bool PrivateLibraryFolderFromVdfFileGet()
        {
            string[] libraryFolderFileName = null;

            // Only the first file found is parsed.
            if (false == PCUtilDirectoriesAndFiles.GetFiles(m_SteamAppsDirectory, "libraryfolders.vdf", ref libraryFolderFileName))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | PCUtilDirectories.GetFiles() Failed!");
                return false;
            }

            /* check the size content. */
            if (libraryFolderFileName.Length == 0)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | libraryfolders.vdf is not found!");
                return false;
            }

            /* get the content of the vdf file. */
            string libraryFolderFileContent = "";
            if (false == PCUtilDirectoriesAndFiles.ReadFileContentToString(libraryFolderFileName[0], ref libraryFolderFileContent))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | PCUtilDirectories.ReadFileContentToString() Failed!");
                return false;
            }

            /* parser the libraryfolders.vdf content */
            var SteamFileTree = new PCSteamFileTree(libraryFolderFileContent);

            foreach (var childNode in SteamFileTree.ParentNode.Children)
            {
                // Only numbered entries name libraries. Other top-level keys are skipped.
                if (int.TryParse(childNode.Key, out int Number))
                {
                    // An entry whose Value is an existing directory is a library path on its own.
                    // Otherwise its nested entries are searched for one that is.
                    if (false == PCUtilDirectoriesAndFiles.PathExists(childNode.Value))
                    {
                        /* if the folder does not exist, then this is a library folder, and we search apps folder within this library folder in each childNode. */
                        foreach (var child in childNode.Children)
                        {
                            if (int.TryParse(childNode.Key, out int Number2))
                            {
                                if (true == PCUtilDirectoriesAndFiles.PathExists(child.Value))
                                {
                                    LOGGER.Trace(LOG_LEVEL.STEAM_GAMES, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | " + child.Value + " steamapps library found");
                                    m_SteamAppsDirectoriesList.Add(child.Value + @"\SteamApps");
                                }
                            }
                        }
                        /* do not proceed, go to the next directory */
                        continue;
                    }

                    LOGGER.Trace(LOG_LEVEL.STEAM_GAMES, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | " + childNode.Value + " steamapps library found");
                    m_SteamAppsDirectoriesList.Add(childNode.Value + @"\SteamApps");
                }
            }
            return true;
        }

        private bool PrivateAppManifestFileFromSteamAppsGet()
        {
            /* for each steam apps library in the steam app directory list, we find all the *.acf files (app manifest, game manifests) contained inside. */
            foreach (var libraryDirectory in m_SteamAppsDirectoriesList)
            {
                // Starts empty so the loop runs zero times if GetFiles leaves it unchanged.
                string[] filesFound = new string[] { };
                PCUtilDirectoriesAndFiles.GetFiles(libraryDirectory, @"*.acf", ref filesFound);
                foreach (var filename in filesFound)
                {
                    KeyValuePair<string, string> ManifestFile = new KeyValuePair<string, string>(libraryDirectory, filename);
                    m_AppManifestFileNameList.Add(ManifestFile);
                    LOGGER.Trace(LOG_LEVEL.STEAM_GAMES, "PCGameSteamSearch::PrivateAppManifestFileFromSteamAppsGet | " + libraryDirectory + " [" + filename + "]");
                }
            }
            return true;
        }
    }
}
