using System;
using System.Collections.Generic;

namespace ObriRio
{
    /// <summary>
    /// Collects Steam SteamApps folders and their .acf manifest files. The lookups find nothing
    /// until Initialize has succeeded.
    /// </summary>
    public class PCGameSteamFiles
    {
        // Private member variables
        private List<System.Collections.Generic.KeyValuePair<string, string>> m_AppManifestFileNameList = new List<System.Collections.Generic.KeyValuePair<string, string>>();  // List to store SteamApps game library path and its manifest file path as key-value 
        /// <summary>
        /// Holds the registry Steam path, and after PrivateSteamPathGet that path with \SteamApps
        /// appended. libraryfolders.vdf is searched there, which fixes the step order in
        /// Initialize.
        /// </summary>
        private string m_SteamAppsDirectory; // Path to the SteamApps directory         
        private List<string> m_SteamAppsDirectoriesList = new List<string>(); // List to store SteamApps directory path

        // Constructor
        public PCGameSteamFiles()
        {
        }

        // Accessor method for SteamAppsDirectoriesList
        public List<string> SteamAppsDirectoriesList
        {
            get { return m_SteamAppsDirectoriesList; }
        }

        // Accessor method for AppManifestFileNameList
        public List<KeyValuePair<string, string>> AppManifestFileNameList
        {
            get { return m_AppManifestFileNameList; }
        }

        // Method to initialize the search for Steam games
        public bool Initialize()
        {
            // Tried to define SteamApps directory based on windows registry
            if (!PrivateSteamPathGet())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::Initialize | PrivateSteamPathGet() Failed!");

                return false;
            }

            // Steam library folders from libraryfolders.vdf
            if (!PrivateLibraryFolderFromVdfFileGet())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::Initialize | GameLibraryList is empty");

                return false;
            }

            // All appmanifest_(Id) file paths from the available SteamApps paths
            if (!PrivateAppManifestFileFromSteamAppsGet())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::Initialize | PrivateAppManifestFileFromSteamAppsGet failed!");

                return false;
            }

            return true;
        }

        // ACF
        // Method to get the content file path of a specific Steam game (SteamLibrary(path) and appmanifest(path))
        public bool AppManifestFilePathGet(string Id, ref string Path)
        {
            // Iterate the AppManifestFileNameList to get the right manifest file
            foreach (var nameValuePair in AppManifestFileNameList)
            {
                // Id is matched against the manifest file name appmanifest_(Id).acf, and the first
                // entry in list order wins. Path receives the SteamApps folder holding the manifest,
                // not the manifest file.
                if (string.Equals(System.IO.Path.GetFileName(nameValuePair.Value), "appmanifest_" + Id + ".acf", StringComparison.OrdinalIgnoreCase))
                {
                    // Remove extra '\' characters and assign the path to the reference variable
                    Path = nameValuePair.Key.Replace("\\\\", "\\");

                    return true;
                }
            }

            // Log an error if the Steam ID is not found
            LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::AppManifestFileContentPathGet | SteamId[" + Id + "] not found");

            return false;
        }

        // Method to get the content of a specific Steam game from the manifest file
        public bool AppManifestFileValueGet(string Id, string Key, ref string Value)
        {
            bool bIdFound = false;
            string fileContents = "";

            // Iterate the AppManifestFileNameList to get the right manifest file
            foreach (var pair in AppManifestFileNameList)
            {
                if (string.Equals(System.IO.Path.GetFileName(pair.Value), "appmanifest_" + Id + ".acf", StringComparison.OrdinalIgnoreCase))
                {
                    // The read result is not checked, and the contents are parsed as returned.
                    PCUtilDirectoriesAndFiles.ReadFileContentToString(pair.Value, ref fileContents);
                    bIdFound = true;
                    break;
                }
            }

            if (bIdFound)
            {
                PCSteamFileTree fileTree = new PCSteamFileTree(fileContents);

                // Search starts at the manifest root and goes depth-first, so the first node with
                // this key anywhere in the file is used.
                PCSteamFileNode steamFileStree = fileTree.ParentNode.SearchKey(Key);
                if (null == steamFileStree)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::AppManifestFileContentGet | SteamId[" + Id + "] not found");

                    return false;
                }

                // Block keys have a null Value, so they are reported as found with a null result.
                Value = steamFileStree.Value;

                return true;
            }

            // Log an error if the Steam ID is not found
            LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::AppManifestFileContentGet | AppManifestFile[" + Id + "] not found");

            return false;
        }

        // Get the SteamApps directory path from the registry

        private bool PrivateSteamPathGet()
        {
            if (!PCUtilRegistry.GetRegistryValueCurrentUser(@"SOFTWARE\Valve\Steam", "SteamPath", ref m_SteamAppsDirectory))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateSteamPathGet | PCUtilRegistry.GetRegistryValueCurrentUser() Failed! ");

                return false;
            }

            if (!PCUtilDirectoriesAndFiles.PathExists(m_SteamAppsDirectory))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateSteamPathGet | PCUtilDirectories.Exists() Failed!");

                return false;
            }

            LOGGER.Trace(LOG_LEVEL.STEAM_GAMES, "PCGameSteamSearch::PrivateSteamPathGet | " + m_SteamAppsDirectory + " Steam Path found");

            // The += also changes m_SteamAppsDirectory itself, e.g. C:\Steam becomes
            // C:\Steam\SteamApps. That folder is both the first list entry and where
            // libraryfolders.vdf is looked for.
            m_SteamAppsDirectoriesList.Add(m_SteamAppsDirectory += @"\SteamApps");

            return true;
        }

        private bool PrivateLibraryFolderFromVdfFileGet()
        {
            string[] Files = null;

            // Get the SteamLibrary directories from the Vdf file
            if (!PCUtilDirectoriesAndFiles.GetFiles(m_SteamAppsDirectory, "libraryfolders.vdf", ref Files))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | PCUtilDirectories.GetFiles() Failed!");

                return false;
            }

            if (0 == Files.Length)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | libraryfolders.vdf is not found!");

                return false;
            }

            // Open the libraryfolders.vdf file if exists
            string containerString = "";

            // Only the first matching file is read.
            if (!PCUtilDirectoriesAndFiles.ReadFileContentToString(Files[0], ref containerString))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | PCUtilDirectories.ReadFileContentToString() Failed!");

                return false;
            }

            // Create a file tree to parse the libraryfolder information
            PCSteamFileTree fileTree = new PCSteamFileTree(containerString);

            // Add the libraries found in the libraryfolders.vdf file to the list of steam app paths
            foreach (PCSteamFileNode Node in fileTree.ParentNode.Children)
            {
                int temp;
                // Only root children with numeric keys are treated as library entries. Other keys
                // are skipped.
                if (int.TryParse(Node.Key, out temp))
                {
                    // When the value is not an existing path, each child value is tried as a
                    // library path instead. This includes nested blocks, whose Value the parser
                    // never sets. Children that are not existing paths are only logged.
                    if (!PCUtilDirectoriesAndFiles.PathExists(Node.Value))
                    {
                        LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | PCUtilDirectories.Exists() Failed!");

                        foreach (PCSteamFileNode ChildNode in Node.Children)
                        {
                            if (int.TryParse(Node.Key, out temp))
                            {
                                if (!PCUtilDirectoriesAndFiles.PathExists(ChildNode.Value))
                                {
                                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | PCUtilDirectories.Exists() Failed!");
                                }
                                else
                                {
                                    LOGGER.Trace(LOG_LEVEL.STEAM_GAMES, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | " + ChildNode.Value + " steamapps library found");
                                    m_SteamAppsDirectoriesList.Add(ChildNode.Value + @"\SteamApps");
                                }
                            }
                        }

                        continue;
                    }

                    LOGGER.Trace(LOG_LEVEL.STEAM_GAMES, "PCGameSteamSearch::PrivateLibraryFolderFromVdfFileGet | " + Node.Value + " steamapps library found");

                    m_SteamAppsDirectoriesList.Add(Node.Value + @"\SteamApps");
                }
            }

            // Returns true even when no library entry was added, since the Steam path's own
            // SteamApps folder is already listed.
            return true;
        }

        // Method to get the list of Steam game installation paths (SteamLibrary(path) and appmanifest(path)) 
        private bool PrivateAppManifestFileFromSteamAppsGet()
        {
            // Iterate over the SteamApps directories list and get all appmanifest file path
            foreach (var pair in m_SteamAppsDirectoriesList)
            {
                string[] Files = new string[] { };

                PCUtilDirectoriesAndFiles.GetFiles(pair, "*.acf", ref Files);

                UInt16 i = 0;
                while (i < Files.Length)
                {
                    // Key is the SteamApps folder and Value the full manifest path.
                    // AppManifestFilePathGet returns the key, and AppManifestFileValueGet reads
                    // the file named by the value.
                    KeyValuePair<string, string> temp = new KeyValuePair<string, string>(pair, Files[i]);

                    m_AppManifestFileNameList.Add(temp);

                    LOGGER.Trace(LOG_LEVEL.STEAM_GAMES, "PCGameSteamSearch::PrivateAppManifestFileFromSteamAppsGet | " + pair + " [" + Files[i] + "]");

                    i++;
                }
            }

            // Always succeeds; a folder without .acf files adds nothing.
            return true;
        }
    }; // End of Class PCGameSteamFiles
}
