/*
 * Backs the game list box: it reads the game configuration through PCXmlFileGameConfig and builds
 * an ordered list of rows, made of section separators, an add-game button and one entry per
 * configured game. It also exposes commands that launch, hide, favorite and switch the launch mode
 * of games, and that add, edit or delete custom games. Commands that change a game receive its
 * configuration index, load a fresh configuration, save the change, and then call GameListBuild.
 * GameListBuild replaces GameList, gives PCUiUserControlTabSaveLoad a default selection and
 * refreshes the tray favorites menu. Most commands then ask PCUiUserControlTabSaveLoad to rebuild
 * its own list, and several call the LaunchViaExeClicked delegate, so that delegate must be set
 * before they run. Custom games are kept in a separate CustomGameConfig.xml and take their majorId
 * from a counter in the current user's registry.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using System.Timers;



namespace ObriRio
{
    /// <summary>
    /// Each settable property below stores its value and then calls OnPropertyChanged from
    /// PCUiModelBase with its own name, so bound controls refresh after every assignment, even when
    /// the value is unchanged.
    /// </summary>
    public class PCUiUserControlListboxGames : PCUiModelBase
    {
        /// <summary>
        /// Shared instance created during type initialization, so the first use of the class runs
        /// the constructor and its Steam file scan.
        /// </summary>
        public static PCUiUserControlListboxGames Instance = new PCUiUserControlListboxGames();
        /// <summary>
        /// Holds the Steam manifest names found at construction; GameListBuild passes
        /// AppManifestFileNameList to the configuration only when asked to search Steam.
        /// </summary>
        private PCGameSteamFiles m_GameSteamFiles = new PCGameSteamFiles();

        /// <summary>
        /// Parameterless callback type used by LaunchViaExeClicked, HideClicked and
        /// FavoriteClicked.
        /// </summary>
        public delegate void DelegateGameListboxActions();

        /// <summary>
        /// A failed Steam initialization is only logged; the object is still built, and later Steam
        /// searches use whatever AppManifestFileNameList holds at that point.
        /// </summary>
        public PCUiUserControlListboxGames()
        {
            if (false == m_GameSteamFiles.Initialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateGetAvailableSteamGames | m_GameSteamFiles.Initialize() Failed!");
                return;
            }
        }

        private bool m_IsGameDetected;
        public bool IsGameDetected
        {
            get => m_IsGameDetected;
            set
            {
                m_IsGameDetected = value;
                OnPropertyChanged("IsGameDetected");
            }
        }

        //================================================================================
        //================================================================================
        //==========================GAME LIST 
        //================================================================================
        //================================================================================
       


        public class GameListItem
        {
            /// <summary>
            /// In GameListBuild each item is one of three kinds: a separator when IsSeparator is
            /// set, the add-game button when IsAddGameButton is set, or, with both false, a game
            /// built from configuration entry GameListItemConfigIndex.
            /// </summary>
            public bool IsFavorite { get; set; }
            public bool IsAddGameButton { get; set; }
            public bool IsSeparator { get; set; }
            public bool IsCustomGame { get; set; }
            public bool IsCustomGameExeRunning { get; set; }
            /// <summary>
            /// Header text for separator rows; the second favorites separator uses an empty string
            /// as a blank spacer.
            /// </summary>
            public string SeparatorText { get; set; }
            /// <summary>
            /// Position of the game in the parallel configuration lists (TitleList, IsHiddenList
            /// and the rest); the commands receive this number as their parameter and index a
            /// freshly loaded configuration with it, so it must match the configuration the list
            /// was built from.
            /// </summary>
            public int GameListItemConfigIndex { get; set; }
            public string GameListItemTitle { get; set; }
            /// <summary>
            /// Major and minor ids are stored as text here, while the configuration and the XML and
            /// registry writers use them as numbers.
            /// </summary>
            public string GameListItemMajorId { get; set; }
            public string GameListItemMinorId { get; set; }
            public BitmapImage GameListItemImage { get; set; }
            public bool GameListItemIsEnabled { get; set; }
            /// <summary>
            /// A Visibility rather than a bool: Collapsed for a game that is hidden while ShowAll
            /// is false. For separators it shows whether the section has something to show. It
            /// stays at its default, Visible, for the add-game button.
            /// </summary>
            public Visibility GameListItemIsHidden { get; set; }
            public bool GameListItemIsExeLaunch { get; set; }
            public bool GameListItemIsSteamInstalled { get; set; }
            public bool GameListItemLaunch { get; set; }
            public bool GameListItemSupported { get; set; }
            /// <summary>
            /// True when the configuration holds a non-empty recommended settings link for the
            /// game.
            /// </summary>
            public bool GameListItemRecommendedLinkAvailable { get; set; }
        }

        /// <summary>
        /// GameListBuild swaps in a whole new collection instead of editing this one, so views see
        /// one GameList change notification per rebuild rather than per-item changes.
        /// </summary>
        private ObservableCollection<GameListItem> m_GameList = new ObservableCollection<GameListItem>();

        public ObservableCollection<GameListItem> GameList
        {
            get => m_GameList;
            set
            {
                m_GameList = value;
                OnPropertyChanged("GameList");
            }
        }


        //================================================================================
        //--------------------------GAME LIST SELECTED ITEM
        private GameListItem m_GameListSelectedItem;
        /// <summary>
        /// Notifying selection for this list box; GameListBuild does not set it and instead chooses
        /// the selection of PCUiUserControlTabSaveLoad.
        /// </summary>
        public GameListItem GameListSelectedItem
        {
            get => m_GameListSelectedItem;
            set
            {
                m_GameListSelectedItem = value;
                OnPropertyChanged("GameListSelectedItem");
            }
        }


        private string m_GameTitleSelected;
        /// <summary>
        /// Title of the game under the pointer, set through GameListItemHoveredCommand.
        /// </summary>
        public string GameTitleSelected
        {
            get => m_GameTitleSelected;
            set
            {
                m_GameTitleSelected = value;
                OnPropertyChanged("GameTitleSelected");
            }
        }


        private double m_ListboxGamesHeight;
        public double ListboxGamesHeight
        {
            get => m_ListboxGamesHeight;
            set
            {
                m_ListboxGamesHeight = value;
                OnPropertyChanged("ListboxGamesHeight");
            }
        }

        /// <summary>
        /// Collects favorite titles and their configuration indexes in list order and hands them,
        /// with their count, to the tray menu; nothing happens until the tray manager reports it is
        /// initialized.
        /// </summary>
        public void TrayManagerContextMenuItemBuild()
        {
            if (PCTrayManager.Instance.IsInitialized)
            {
                // Fixed capacity of 20: favorites past the twentieth are left out of the tray
                // menu, and unused slots stay null and 0, which is why the real count is passed
                // along with the arrays.
                string[] GameFavNameList = new string[20];
                int[] GameFavConfigIndexList = new int[20];
                int FavoriteGameListCount = 0;


                foreach (GameListItem item in GameList)
                {
                    if (item.IsFavorite && FavoriteGameListCount < GameFavNameList.Length)
                    {
                        GameFavNameList[FavoriteGameListCount] = item.GameListItemTitle;
                        GameFavConfigIndexList[FavoriteGameListCount] = item.GameListItemConfigIndex;
                        FavoriteGameListCount++;
                    }
                }

                PCTrayManager.Instance.ContextMenuBuild(GameFavNameList, GameFavConfigIndexList, FavoriteGameListCount);
            }
        }



        /// <summary>
        /// Rebuilds the whole list from a freshly loaded configuration. SearchSteam first lets the
        /// configuration match games against the Steam manifests found at construction, and ShowAll
        /// keeps games flagged hidden visible. Each game is placed by index arithmetic into a fixed
        /// skeleton of separators. The result replaces GameList, a default selection is pushed to
        /// PCUiUserControlTabSaveLoad and the tray menu is rebuilt.
        /// </summary>
        public void GameListBuild(bool SearchSteam, bool ShowAll)
        {
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();

            XMLConfig.Initialize();

            // The loop runs over this list's count and reads every other configuration list with
            // the same index, so all of those parallel lists must have the same length.
            List<string> MajorIdList = XMLConfig.ImageLogoList;

            if (SearchSteam == true)
            {
                // The Steam search runs before the loop reads the configuration, so any change it
                // makes to the lists is seen in this build.
                XMLConfig.SearchSteamGames(m_GameSteamFiles.AppManifestFileNameList);
            }

            int i = 0;
           
            // The favorites counter covers the Favorites header, the favorites and the blank
            // separator; the supported counter covers the available standard games placed so far.
            // Together they give the insertion positions below.
            int GameListFavoriteSeperatorIndex = 0;
            int GameListSupportedSeperatorIndex = 0;
            int GameListUnsupportedSeperatorIndex = 0;
            // Each flag is set true once its section has something to show, and true maps to
            // Visible for that section's separator after the loop.
            bool IsFavoriteGameHidden = false;
            bool IsAvailableGameHidden = false;
            bool IsUnavailableGameHidden = false;
            string FirstGameInitial = "";

            ObservableCollection<GameListItem> GameListTemp = new ObservableCollection<GameListItem>();

            // Skeleton built before any game, at indexes 0 to 4: Favorites header, blank
            // separator, add-game button, Custom Games header, Unavailable header. All insertion
            // positions below depend on this exact order.
            GameListItem GameItemFavoriteAdd = new GameListItem();
            GameItemFavoriteAdd.IsAddGameButton = false;
            GameItemFavoriteAdd.IsSeparator = true;
            GameItemFavoriteAdd.SeparatorText = "Favorites";
            GameListTemp.Insert(GameListTemp.Count, GameItemFavoriteAdd);
            // After both favorites separators the counter is 2; favorites are inserted at counter
            // minus 1, that is, just before the blank separator.
            GameListFavoriteSeperatorIndex++;

            GameListItem GameItemFavoriteBlank = new GameListItem();
            GameItemFavoriteBlank.IsAddGameButton = false;
            GameItemFavoriteBlank.IsSeparator = true;
            GameItemFavoriteBlank.SeparatorText = "";
            GameListTemp.Insert(GameListTemp.Count, GameItemFavoriteBlank);
            GameListFavoriteSeperatorIndex++;

            GameListItem GameItemListAdd = new GameListItem();
            GameItemListAdd.IsAddGameButton = true;
            GameItemListAdd.IsSeparator = false;
            GameListTemp.Insert(GameListTemp.Count, GameItemListAdd);

            GameListItem custom = new GameListItem();
            custom.IsAddGameButton = false;
            custom.IsSeparator = true;
            custom.SeparatorText = "Custom Games";
            GameListTemp.Insert(GameListTemp.Count, custom);

            GameListItem unavailable = new GameListItem();
            unavailable.IsAddGameButton = false;
            unavailable.IsSeparator = true;
            unavailable.SeparatorText = "Unavailable";
            GameListTemp.Insert(GameListTemp.Count, unavailable);


            LOGGER.Trace(LOG_LEVEL.UI_LISTBOX_GAMES, "PCUiUserControlListboxGames::GameListBuild | " +
                        "Building Game List, Search Steam[" + SearchSteam.ToString() + "] Show All[" + ShowAll.ToString() + "]");


            while (i < MajorIdList.Count)
            {
                string GameTitle = XMLConfig.TitleList[i];
                // A game counts as available when it can be launched either by exe or through an
                // installed Steam copy.
                bool GameIsEnabled = XMLConfig.IsLaunchViaExeList[i] || XMLConfig.IsSteamInstalledList[i];
                bool GameIsFavorite = XMLConfig.IsFavoriteList[i];
                // The hidden flag only applies when ShowAll is false; with ShowAll every game is
                // visible.
                bool GameIsHidden = XMLConfig.IsHiddenList[i] && (!ShowAll);
                bool GameCustom = XMLConfig.IsCustomGameList[i];

                GameListItem GameListItemTemp = new GameListItem();
                GameListItemTemp.IsAddGameButton = false;
                GameListItemTemp.IsSeparator = false;
                GameListItemTemp.IsCustomGame = GameCustom;
                GameListItemTemp.IsFavorite = GameIsFavorite;
                GameListItemTemp.GameListItemConfigIndex = i;

                BitmapImage GameItemImage = new BitmapImage();
                GameItemImage.BeginInit();
                if (GameCustom)
                {
                    // Custom games store a file path and fall back to a packaged placeholder image
                    // when that file is missing; built-in games store a path inside the
                    // application's packaged resources.
                    if (PCUtilDirectoriesAndFiles.FileExists(XMLConfig.ImageLogoList[i]))
                    {
                        GameItemImage.UriSource = new Uri(XMLConfig.ImageLogoList[i], UriKind.RelativeOrAbsolute);
                    }
                    else
                    {
                        GameItemImage.UriSource = new Uri("pack://application:,,,/image\\unavailable.png", UriKind.RelativeOrAbsolute);
                    }
                }
                else
                {
                    GameItemImage.UriSource = new Uri("pack://application:,,,/" + XMLConfig.ImageLogoList[i], UriKind.RelativeOrAbsolute);
                }
                // OnLoad reads the whole image into memory at EndInit, so the list does not keep
                // the file open; this matters because PrivateDeleteCustomGame deletes custom image
                // files.
                GameItemImage.CacheOption = BitmapCacheOption.OnLoad;
                GameItemImage.EndInit();
                GameItemImage.DecodePixelHeight = 600;

                GameListItemTemp.GameListItemImage = GameItemImage;
                GameListItemTemp.GameListItemTitle = XMLConfig.TitleList[i];
                GameListItemTemp.GameListItemMajorId = XMLConfig.MajorIdList[i].ToString();
                GameListItemTemp.GameListItemMinorId = XMLConfig.MinorIdList[i].ToString();
                GameListItemTemp.GameListItemIsExeLaunch = XMLConfig.IsLaunchViaExeList[i];
                GameListItemTemp.GameListItemIsSteamInstalled = XMLConfig.IsSteamInstalledList[i];
                GameListItemTemp.GameListItemIsEnabled = GameIsEnabled;
                GameListItemTemp.GameListItemSupported = XMLConfig.IsSupportedList[i];
                GameListItemTemp.GameListItemIsHidden = GameIsHidden == true ? Visibility.Collapsed : Visibility.Visible;
                GameListItemTemp.GameListItemRecommendedLinkAvailable = XMLConfig.RecommendedSettingsLink[i].ToString() == "" ? false : true;


                // Order of the tests decides the section: a favorite goes to Favorites even if it
                // is custom or unavailable. After that come available standard games, then custom
                // games, and last everything else.
                if (GameIsFavorite == true)
                {
                    // Example: with no favorites yet the counter is 2, so the first favorite lands
                    // at index 1 between the Favorites header and the blank separator. The counter
                    // then becomes 3, which moves every later section down by one.
                    GameListTemp.Insert(GameListFavoriteSeperatorIndex - 1, GameListItemTemp);
                    GameListFavoriteSeperatorIndex++;

                    // Only a favorite that is not hidden makes the favorites separators visible.
                    if (IsFavoriteGameHidden == false && GameIsHidden == false)
                    {
                        IsFavoriteGameHidden = true;
                    }
                }
                else if (GameIsEnabled == true && GameCustom == false)
                {
                    // Available games go after the blank separator and before the add-game button,
                    // in configuration order. Example: with one favorite (counter 3) and no
                    // available game yet, the index is 3, the add button's old slot, and the next
                    // available game goes to 4.
                    int IndexSupportedSeperator = GameListFavoriteSeperatorIndex + GameListSupportedSeperatorIndex;
                    GameListTemp.Insert(IndexSupportedSeperator, GameListItemTemp);
                    GameListSupportedSeperatorIndex++;

                    FirstGameInitial = GameIsHidden == true ? FirstGameInitial : GameTitle[0].ToString().ToUpper();
                }
                else if (GameCustom == true)
                {
                    // Any custom game, hidden or not, makes the Custom Games header visible.
                    IsAvailableGameHidden = true;
                    // The index skips the add-game button and the Custom Games header: with no
                    // favorites and no available games it is 2 + 0 + 2 = 4, right after the
                    // header. No counter advances here, so each custom game goes into that same
                    // slot and custom games appear in reverse configuration order.
                    int indexcustom = GameListFavoriteSeperatorIndex + GameListSupportedSeperatorIndex + 2;
                    GameListTemp.Insert(indexcustom, GameListItemTemp);

                    FirstGameInitial = GameIsHidden == true ? FirstGameInitial : GameTitle[0].ToString().ToUpper();
                }
                else
                {
                    // Games that are neither favorite, available nor custom are appended after the
                    // Unavailable header, in configuration order.
                    GameListTemp.Insert(GameListTemp.Count, GameListItemTemp);

                    // Only a visible unavailable game makes the Unavailable header show.
                    if (false == IsUnavailableGameHidden && false == GameIsHidden)
                    {
                        IsUnavailableGameHidden = true;
                    }
                }
                i++;

                // Builds a one-line state summary for the trace log, for example " | Disabled |
                // Hidden | Launch via Steam | Steam not ok".
                string GameStateText = "";
                if (GameListItemTemp.GameListItemIsEnabled)
                {
                    GameStateText += " | Enabled";
                }
                else
                {
                    GameStateText += " | Disabled";
                }
                if (GameListItemTemp.IsFavorite)
                {
                    GameStateText += " | Favorite";
                }
                if (Visibility.Collapsed == GameListItemTemp.GameListItemIsHidden)
                {
                    GameStateText += " | Hidden";
                }

                if (GameListItemTemp.GameListItemIsExeLaunch)
                {
                    GameStateText += " | Launch via Exe";
                }
                else
                {
                    GameStateText += " | Launch via Steam";
                }

                if (GameListItemTemp.GameListItemIsSteamInstalled)
                {
                    GameStateText += " | Steam ok";
                }
                else
                {
                    GameStateText += " | Steam not ok";
                }


                if (!GameListItemTemp.GameListItemSupported)
                {
                    GameStateText += " | Not Supported";
                }
                LOGGER.Trace(LOG_LEVEL.UI_LISTBOX_GAMES, "PCUiUserControlListboxGames::GameListBuild | " +
                    GameListItemTemp.GameListItemTitle + GameStateText);
            }

            // Separator visibility can only be set once every game has been placed; both favorites
            // separators share one flag.
            GameItemFavoriteAdd.GameListItemIsHidden = IsFavoriteGameHidden == true ? Visibility.Visible : Visibility.Collapsed;
            GameItemFavoriteBlank.GameListItemIsHidden = IsFavoriteGameHidden == true ? Visibility.Visible : Visibility.Collapsed;
            custom.GameListItemIsHidden = IsAvailableGameHidden == true ? Visibility.Visible : Visibility.Collapsed;
            unavailable.GameListItemIsHidden = IsUnavailableGameHidden == true ? Visibility.Visible : Visibility.Collapsed;

            // The skeleton alone gives five rows, so this branch runs on every build.
            if (GameListTemp.Count > 0)
            {
                // The field is assigned directly, and the single GameList notification is raised
                // after the default selection below has been chosen.
                m_GameList = GameListTemp;
                // The first row that is enabled, visible and not a separator becomes the selection
                // of PCUiUserControlTabSaveLoad. The add-game button never qualifies because its
                // enabled flag stays false. When no game qualifies, that selection is left as it
                // was.
                foreach (GameListItem gameitem in m_GameList)
                {
                    if ((true == gameitem.GameListItemIsEnabled) &&
                        (Visibility.Visible == gameitem.GameListItemIsHidden) &&
                        (false == gameitem.IsSeparator))
                    {
                        PCUiUserControlTabSaveLoad.Instance.GameListSelectedItem = gameitem;
                        break;
                    }
                }
                OnPropertyChanged("GameList");
            }

            // The tray favorites menu is rebuilt on every list build, so favoriting, hiding or
            // deleting also updates the tray.
            TrayManagerContextMenuItemBuild();
        }



        //================================================================================
        //--------------------------COMMAND Game List Launch Game
        private ICommand m_GameListLaunchGameCommand;
        /// <summary>
        /// Created once on first access; the relay passes the command parameter to
        /// PrivateLaunchGame and always allows execution. The other command properties below follow
        /// the same pattern.
        /// </summary>
        public ICommand GameListLaunchGameCommand
        {
            get
            {
                if (m_GameListLaunchGameCommand == null)
                {
                    m_GameListLaunchGameCommand = new PCUiCommandRelay(param => this.PrivateLaunchGame(param), param => true);
                }
                return m_GameListLaunchGameCommand;
            }
        }
        private void PrivateLaunchGame(object Param)
        {
            int GameListItemConfigIndex = Convert.ToInt32(Param);

            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            XMLConfig.Initialize();
            Process Proc = new Process();
            Proc.StartInfo.UseShellExecute = true;

            bool IsLaunchViaExe = XMLConfig.IsLaunchViaExeList[GameListItemConfigIndex];

            if (IsLaunchViaExe)
            {
                Proc.StartInfo.FileName = XMLConfig.ExeLaunchList[GameListItemConfigIndex];
            }
            else
            {
                Proc.StartInfo.FileName = XMLConfig.SteamLaunchList[GameListItemConfigIndex];
            }

            // Only the exe launch mode stops here: with no stored path it prompts the user to set
            // one and returns without starting anything.
            if (Proc.StartInfo.FileName == "")
            {
                if (IsLaunchViaExe)
                {
                    PCUiPrompt.Instance.Show("Setup exe path", "Exe path is not set, please set first", true, 2500);
                    return;
                }
            }

            try
            {
                Proc.Start();
            }
            catch (System.ComponentModel.Win32Exception Ex)
            {
                // Native error 2 is the Windows file-not-found code and gets a prompt naming the
                // stored exe path; every Win32 start failure is logged.
                if (Ex.NativeErrorCode == 2)
                {
                    PCUiPrompt.Instance.Show("Launch Error", XMLConfig.ExeLaunchList[GameListItemConfigIndex] + " cannot be found", true, 3000);
                }

                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateShowLiveLog | GameProcess.Start() Failed! " + Ex.Message.ToString());
            }
        }

        //================================================================================
        //--------------------------COMMAND Game List Item Hovered
        private ICommand m_GameListItemHoveredCommand;
        public ICommand GameListItemHoveredCommand
        {
            get
            {
                if (m_GameListItemHoveredCommand == null)
                {
                    // The parameter is cast to string, so the binding must pass the game title or
                    // null.
                    m_GameListItemHoveredCommand = new PCUiCommandRelay(param => this.PrivateSetGameNameDisplay((string)param), param => true);
                }
                return m_GameListItemHoveredCommand;
            }
        }
        private void PrivateSetGameNameDisplay(string GameTitle)
        {
            GameTitleSelected = GameTitle;
        }



        //================================================================================
        //--------------------------------------------------------EXE LAUNCH COMMAND
        private void PrivateCommandExePathSet(int GameListItemConfigIndex, string GameTitle, string ExeDir)
        {
            //DIRECTORY SET
            OpenFileDialog fileDialog = new OpenFileDialog();
            // Lets the user pick the executable for one game and saves it under that game's major
            // and minor id. The dialog opens in ExeDir when given, otherwise in the expanded
            // 32-bit Program Files folder, and lists only .exe files.
            fileDialog.Title = "Set " + GameTitle + " game executable";
            fileDialog.FileName = "";
            fileDialog.DefaultExt = ".exe";
            fileDialog.Filter = "Game Executable|*.exe";

            if (ExeDir != "")
            {
                fileDialog.InitialDirectory = ExeDir;
            }
            else
            {
                fileDialog.InitialDirectory = Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%");
            }



            Nullable<bool> DialogResult = fileDialog.ShowDialog(Application.Current.MainWindow);
            // Cancelling returns before the configuration is loaded, so nothing is written.
            if (DialogResult == false)
            {
                return;
            }

            string SelectedFile = fileDialog.FileName;

            //Save Config
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            // The configuration is loaded only after the user has chosen, so the save works on the
            // state at that moment.
            if (false == XMLConfig.Initialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateDefaultDeviceWheelSettingsSet | XMLConfig.Initialize() Failed! ");
                return;
            }

            // Updating the in-memory list and saving through ExeLaunchSaveChanges are separate
            // steps; the reload afterwards makes this object match what was saved before its title
            // is shown in the prompt.
            XMLConfig.ExeLaunchList[GameListItemConfigIndex] = SelectedFile;

            XMLConfig.ExeLaunchSaveChanges(XMLConfig.MajorIdList[GameListItemConfigIndex], XMLConfig.MinorIdList[GameListItemConfigIndex], SelectedFile);
            // to re initialize 
            XMLConfig.Initialize();

            PCUiPrompt.Instance.Show(XMLConfig.TitleList[GameListItemConfigIndex], "Game executable is set: (" + SelectedFile + ")", true, 3000);
        }

        private ICommand m_LaunchViaExe;

        public ICommand CommandLaunchViaExe
        {
            get
            {
                if (m_LaunchViaExe == null)
                {
                    m_LaunchViaExe = new PCUiCommandRelay(param => this.PrivateCommandLaunchViaExe(param), param => true);
                }
                return m_LaunchViaExe;
            }
        }

        /// <summary>
        /// Called after a launch mode change and after a custom game is added, edited or deleted.
        /// It is called without a null check, so it must be assigned before any of those commands
        /// runs.
        /// </summary>
        public DelegateGameListboxActions LaunchViaExeClicked { get; set; }
        /// <summary>
        /// Works in two steps: if the game already launches by exe, the user is asked for the
        /// executable, starting in the folder of the current path; otherwise the game only switches
        /// to exe launch. Either way IsExeLaunch is saved as true, both game lists are rebuilt and
        /// LaunchViaExeClicked runs.
        /// </summary>
        private void PrivateCommandLaunchViaExe(object Param)
        {
            int GameListItemConfigIndex = Convert.ToInt32(Param);
            //XMLController Consistency saved < to ensure that the lists are all las saved
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
           
            if (false == XMLConfig.Initialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateCommandLaunchViaExe | XMLConfig.Initialize() Failed! ");
                return;
            }

            if(XMLConfig.IsLaunchViaExeList[GameListItemConfigIndex])
            {

                String GameName = XMLConfig.TitleList[GameListItemConfigIndex];
                String ExeLaunchDir = XMLConfig.ExeLaunchList[GameListItemConfigIndex];
                if (ExeLaunchDir != "")
                {
                    // Only the folder is kept so the dialog opens where the current exe lives; an
                    // empty path stays empty, and the dialog then starts in Program Files.
                    ExeLaunchDir = System.IO.Path.GetDirectoryName(ExeLaunchDir);
                }

                PrivateCommandExePathSet(GameListItemConfigIndex, GameName, ExeLaunchDir);
            }
            else
            {
                XMLConfig.IsLaunchViaExeList[GameListItemConfigIndex] = true;
            }
            XMLConfig.IsExeLaunchSaveChanges(XMLConfig.MajorIdList[GameListItemConfigIndex], XMLConfig.MinorIdList[GameListItemConfigIndex], true);

            // Rebuilds without a Steam search and with hidden games kept hidden; the save/load tab
            // rebuilds with no item to focus.
            GameListBuild(false, false);
            PCUiUserControlTabSaveLoad.Instance.GameListBuild(null);

            LaunchViaExeClicked();
        }

        //================================================================================
        //--------------------------COMMAND LAUNCH VIA STEAM

        private ICommand m_LaunchViaSteam;

        public ICommand CommandLaunchViaSteam
        {
            get
            {
                if (m_LaunchViaSteam == null)
                {
                    m_LaunchViaSteam = new PCUiCommandRelay(param => this.PrivateCommandLaunchViaSteam(param), param => true);
                }
                return m_LaunchViaSteam;
            }
        }

        /// <summary>
        /// Switches the game back to Steam launch and saves the flag, leaving any stored exe path
        /// as it is. Then it refreshes both lists and calls the same LaunchViaExeClicked callback
        /// as the exe command.
        /// </summary>
        private void PrivateCommandLaunchViaSteam(object Param)
        {

            int GameListItemConfigIndex = Convert.ToInt32(Param);
            //XMLController Consistency saved < to ensure that the lists are all las saved
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            if (false == XMLConfig.Initialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateCommandLaunchViaSteam | XMLConfig.Initialize() Failed! ");
                return;
            }


            XMLConfig.IsLaunchViaExeList[GameListItemConfigIndex] = false;
            XMLConfig.IsExeLaunchSaveChanges(XMLConfig.MajorIdList[GameListItemConfigIndex], XMLConfig.MinorIdList[GameListItemConfigIndex], false);


            GameListBuild(false, false);
            PCUiUserControlTabSaveLoad.Instance.GameListBuild(null);


            LaunchViaExeClicked();
        }

        //================================================================================
        //--------------------------COMMAND HIDE GAME LOGO
        public DelegateGameListboxActions HideClicked { get; set; }
        private ICommand m_HideGameLogo;

        public ICommand CommandHideGameLogo
        {
            get
            {
                if (m_HideGameLogo == null)
                {
                    m_HideGameLogo = new PCUiCommandRelay(param => this.PrivateHideGameLogo(param), param => true);
                }
                return m_HideGameLogo;
            }
        }
        /// <summary>
        /// Hides one game in the saved configuration, and refuses when that would leave no visible
        /// game.
        /// </summary>
        private void PrivateHideGameLogo(object Param)
        {

            int GameListItemConfigIndex = Convert.ToInt32(Param);
            //XMLController Consistency saved < to ensure that the lists are all las saved
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            if (false == XMLConfig.Initialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateHideGameLogo | XMLConfig.Initialize() Failed! ");
                return;
            }
            // The count covers every game in the configuration, whatever section it is in.
            // Example: with two visible games the first hide succeeds and the next is refused with
            // a prompt.
            if (PrivateVisibleGameCountGet() > 1)
            {


                XMLConfig.IsHiddenList[GameListItemConfigIndex] = true;
                XMLConfig.IsHiddenSaveChanges(XMLConfig.MajorIdList[GameListItemConfigIndex], XMLConfig.MinorIdList[GameListItemConfigIndex], true);

                // The list is rebuilt before the search, so the item found belongs to the new
                // GameList. Hidden rows stay in the list as collapsed items, so the hidden game
                // can still be found and handed to PCUiUserControlTabSaveLoad.
                GameListBuild(false, false);

                GameListItem item = null;
                foreach (GameListItem gameitem in GameList)
                {
                    if (GameListItemConfigIndex == gameitem.GameListItemConfigIndex)
                    {
                        item = gameitem;
                        break;
                    }
                }

                PCUiUserControlTabSaveLoad.Instance.GameListBuild(item);
            }
            else
            {
                PCUiPrompt.Instance.Show("VelvaLio game list alert", "Cannot hide. At least 1 game must be visible.", true, 3000);
            }
        }

        //================================================================================
        //--------------------------FAV COMMAND 
        public DelegateGameListboxActions FavoriteClicked { get; set; }
        private ICommand m_SetGameFavorite;

        public ICommand CommandSetGameFavorite
        {
            get
            {
                if (m_SetGameFavorite == null)
                {
                    m_SetGameFavorite = new PCUiCommandRelay(param => this.PrivateSetGameFavorite(param), param => true);
                }
                return m_SetGameFavorite;
            }
        }

        /// <summary>
        /// Toggles the favorite flag in memory and in the saved settings. GameListBuild then moves
        /// the game into or out of the favorites section and rebuilds the tray menu.
        /// </summary>
        private void PrivateSetGameFavorite(object Param)
        {
            int GameListItemConfigIndex = Convert.ToInt32(Param);
            //XMLController Consistency saved < to ensure that the lists are all las saved
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            if (false == XMLConfig.Initialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateSetGameFavorite | XMLConfig.Initialize() Failed! ");
                return;
            }

            bool CurrentFavState = XMLConfig.IsFavoriteList[GameListItemConfigIndex];

            XMLConfig.IsFavoriteList[GameListItemConfigIndex] = !CurrentFavState;
            XMLConfig.IsFavoriteSaveChanges(XMLConfig.MajorIdList[GameListItemConfigIndex], XMLConfig.MinorIdList[GameListItemConfigIndex], !CurrentFavState);

            GameListBuild(false, false);
            PCUiUserControlTabSaveLoad.Instance.GameListBuild(null);
        }

        //================================================================================
        //--------------------------ADD CUSTOM GAME
        private ICommand m_AddCustomGame;

        public ICommand CommandAddCustomGame
        {
            get
            {
                if (m_AddCustomGame == null)
                {
                    m_AddCustomGame = new PCUiCommandRelay(param => this.PrivateAddCustomGame(param), param => true);
                }
                return m_AddCustomGame;
            }
        }
        /// <summary>
        /// Shows the add-game dialog and, when the user confirms, writes a new custom game entry,
        /// then refreshes the lists. It returns false on cancel or on a failed configuration reload
        /// after a successful add.
        /// </summary>
        private async Task<bool> PrivateAddCustomGame(object Param)
        {
            //DIALOG DEFINITION
            UserControlDialogAddCustomGame UserControlDialogAddCustomGamectrl = new UserControlDialogAddCustomGame();
            // The dialog is taken from the new control's resource named DialogAddCustomGame and
            // handed to PCUiPrompt before it is shown; the values entered are then read from the
            // PCUserControlDialogAddCustomGame singleton.
            PCUiPrompt.Instance.CustomDialogYesNoSet((CustomDialog)UserControlDialogAddCustomGamectrl["DialogAddCustomGame"]);

            //DIALOG SHOW AND WAIT FOR USER INPUT
            if (!await PCUiPrompt.Instance.ShowCustomDialog("Add a custom game", "", "Add", "Cancel"))
            {
                // Cancel resets the shared dialog state so the next add or edit starts from a
                // reset dialog.
                PCUserControlDialogAddCustomGame.Instance.Reset();
                return false;
            }

            bool IsSteamGame = PCUserControlDialogAddCustomGame.Instance.IsSteamGame;
            string GameTitle = PCUserControlDialogAddCustomGame.Instance.GameTitle;
            string GameImagePath = PCUserControlDialogAddCustomGame.Instance.GameImagePath;
            string GameLaunchSteamIdOrExePath = PCUserControlDialogAddCustomGame.Instance.GameLaunchSteamIdOrExePath;
            // The exe list is copied into a new list before Reset, so the steps below do not
            // depend on the dialog's own collection.
            List<string> GameExePathList = new List<string>(PCUserControlDialogAddCustomGame.Instance.GameExePathList);

            // The chosen image is copied to a randomly named file in the temp folder, and the
            // entry stores that copy's path; deleting the game later removes only the copy.
            string CacheFileName = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
            PCUtilDirectoriesAndFiles.Copy(GameImagePath, CacheFileName, true);

            PCUserControlDialogAddCustomGame.Instance.Reset();

            // A false result means an exe-launched game whose exe path does not exist; in that
            // case no registry counter, registry value or XML entry is written.
            if (false == PrivateCreateAndAddCustomGameXmlEntry(GameTitle,
                                                         CacheFileName,
                                                         GameLaunchSteamIdOrExePath,
                                                         IsSteamGame,
                                                         GameExePathList))
            {
                PCUiPrompt.Instance.ShowCustomDialog("Custom game add failed", "Please check game exe path", true, 2000);

            }
            else
            {
                PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
                if (false == XMLConfig.Initialize())
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateAddCustomGame | m_XMLConfig.Initialize() Failed! ");
                    return false;
                }

                // The callback runs before the rebuild, and this rebuild includes a Steam search.
                LaunchViaExeClicked();
                GameListBuild(true, false);
                PCUiUserControlTabSaveLoad.Instance.GameListBuild(null);
            }

            return true;
        }

        /// <summary>
        /// Validates the input, assigns an id, appends a Game element to CustomGameConfig.xml and
        /// stores the game's IsExeLaunch registry value. It returns false only when a non-Steam
        /// game's exe path does not exist; file and registry errors are not caught here.
        /// </summary>
        private bool PrivateCreateAndAddCustomGameXmlEntry(string AddedGameTitle,
                                                           string AddedGameImagePath,
                                                           string AddedGameLaunchSteamIdOrExePath,
                                                           bool IsSteamGame,
                                                           List<string> AddedExeDetectionList)
        {

            if ((false == IsSteamGame) &&
                (false == PCUtilDirectoriesAndFiles.FileExists(AddedGameLaunchSteamIdOrExePath)))
            {
                return false;
            }

            //Registry
            int GameCustomCount = 0;
            // The registry counter gives each custom game its own majorId. When it cannot be read,
            // it is created from the local value, which starts at 0. Otherwise it is incremented
            // and stored before use: a stored 3 becomes 4, which gives majorId 1004.
            if (false == PCUtilRegistry.GetRegistryValueCurrentUser(DIR.REGPATHSOFTWAREGAMES, "CustomGameCount", ref GameCustomCount))
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser(DIR.REGPATHSOFTWAREGAMES, "CustomGameCount", GameCustomCount);
            }
            else
            {
                GameCustomCount++;
                PCUtilRegistry.SetRegistryValueCurrentUser(DIR.REGPATHSOFTWAREGAMES, "CustomGameCount", GameCustomCount);
            }


            // Every custom game uses minorId 1000 and is marked supported; its majorId is 1000
            // plus the counter.
            XElement CustomGameConfig = new XElement("Game",
                new XAttribute("majorId", (1000 + GameCustomCount)),
                new XAttribute("minorId", 1000),
                new XAttribute("isSupported", true));
            CustomGameConfig.Add(new XElement("title", AddedGameTitle));
            CustomGameConfig.Add(new XElement("img", AddedGameImagePath));
            foreach (var ExePath in AddedExeDetectionList)
            {
                // One exe element is written for each entry in the detection list; an empty list
                // writes none.
                CustomGameConfig.Add(new XElement("exe", ExePath));
            }
            string SteamIdOrExeName = IsSteamGame ? AddedGameLaunchSteamIdOrExePath : "000000";
            CustomGameConfig.Add(new XElement("steamlaunch",
               new XAttribute("id", SteamIdOrExeName),
               "steam://rungameid/" + SteamIdOrExeName));
            string ExeLaunch = IsSteamGame ? "" : AddedGameLaunchSteamIdOrExePath;
            CustomGameConfig.Add(new XElement("exelaunch", ExeLaunch));

            // Launch mode is stored under a per-game registry key named majorId_minorId, for
            // example 1004_1000, with true meaning exe launch.
            PCUtilRegistry.CreateRegistryValueCurrentUser(DIR.REGPATHSOFTWAREGAMES + "\\" + (1000 + GameCustomCount).ToString() + "_1000", "IsExeLaunch", !IsSteamGame);


            string XmlFile = DIR.APPDATAXMLFOLDER + "\\CustomGameConfig.xml";
            // On first use the file is created with a Config root holding this game; after that,
            // the existing document is loaded and the game appended to its Config element.
            if (false == PCUtilDirectoriesAndFiles.FileExists(XmlFile))
            {
                PCUtilDirectoriesAndFiles.CreateFile(XmlFile);

                XElement ConfigurationElement = new XElement("Config");
                XDocument XMLDocument = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                                                      null, ConfigurationElement);
                ConfigurationElement.Add(CustomGameConfig);
                XMLDocument.Save(XmlFile);
            }
            else
            {
                XDocument XMLDocument = XDocument.Load(XmlFile);
                XMLDocument.Element("Config").Add(CustomGameConfig);
                XMLDocument.Save(XmlFile);
            }

            return true;
        }

        //================================================================================
        //--------------------------EDIT CUSTOM GAME
        private bool PrivateEditCustomGameXmlEntry(int MajorId, 
                                                   int MinorId,
                                                   string AddedGameTitle,
                                                   string AddedGameImagePath,
                                                   string AddedGameLaunchSteamIdOrExePath,
                                                   bool IsSteamGame,
                                                   List<string> AddedExeDetectionList)
        {

            // Same check as when adding: a non-Steam game needs an existing exe; otherwise it
            // returns false and nothing is changed.
            if ((false == IsSteamGame) && 
                (false == PCUtilDirectoriesAndFiles.FileExists(AddedGameLaunchSteamIdOrExePath)))
            {
                return false;
            }

            //Remove existing entry
            string XmlFile = DIR.APPDATAXMLFOLDER + "\\CustomGameConfig.xml";

            XDocument XMLConfigurationDocument = null;
            XMLConfigurationDocument = XDocument.Load(XmlFile);
            XElement RootElement = XMLConfigurationDocument.Element("Config");
            // Removes the first Game element whose majorId and minorId attributes match the given
            // ids when compared as text; when none matches, nothing is removed and the new element
            // is simply added.
            foreach (var EachGame in RootElement.Elements())
            {
                var majoridattribute = EachGame.Attribute("majorId");
                var minoridattribute = EachGame.Attribute("minorId");
                if ((majoridattribute.Value.ToString() == MajorId.ToString()) &&
                    (minoridattribute.Value.ToString() == MinorId.ToString()))
                {
                    EachGame.Remove();
                    break;
                }
            }

            //Add entry
            XElement CustomGameConfig = new XElement("Game",
                new XAttribute("majorId", MajorId),
                new XAttribute("minorId", MinorId),
                new XAttribute("isSupported", true));
            // The replacement keeps the original ids so the registry settings stored under them
            // still apply; its layout matches the one written by
            // PrivateCreateAndAddCustomGameXmlEntry.
            CustomGameConfig.Add(new XElement("title", AddedGameTitle));
            CustomGameConfig.Add(new XElement("img", AddedGameImagePath));
            foreach (var ExePath in AddedExeDetectionList)
            {
                CustomGameConfig.Add(new XElement("exe", ExePath));
            }
            string SteamIdOrExeName = IsSteamGame ? AddedGameLaunchSteamIdOrExePath : "000000";
            CustomGameConfig.Add(new XElement("steamlaunch",
               new XAttribute("id", SteamIdOrExeName),
               "steam://rungameid/" + SteamIdOrExeName));
            string ExeLaunch = IsSteamGame ? "" : AddedGameLaunchSteamIdOrExePath;
            CustomGameConfig.Add(new XElement("exelaunch", ExeLaunch));


            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            // Launch settings go through the game configuration: the exe path is saved only for
            // exe games, and IsExeLaunch is saved for both modes.
            XMLConfig.Initialize();
            if (IsSteamGame == false)
            {
                XMLConfig.ExeLaunchSaveChanges(MajorId, MinorId, AddedGameLaunchSteamIdOrExePath);
            }
            XMLConfig.IsExeLaunchSaveChanges(MajorId, MinorId, !IsSteamGame);

            // The element is appended at the end of Config, so an edited game moves to the end of
            // the custom game file.
            RootElement.Add(CustomGameConfig);
            XMLConfigurationDocument.Save(XmlFile);

            return true;
        }


        private ICommand m_EditCustomGame;

        public ICommand CommandEditCustomGame
        {
            get
            {
                if (m_EditCustomGame == null)
                {
                    m_EditCustomGame = new PCUiCommandRelay(param => this.PrivateEditCustomGame(param), param => true);
                }
                return m_EditCustomGame;
            }
        }
        /// <summary>
        /// Fills the shared dialog state with the game's current values, shows the dialog and, when
        /// the user confirms, replaces the game while keeping its majorId and minorId.
        /// </summary>
        private async Task<bool> PrivateEditCustomGame(object Param)
        {

            int GameListItemConfigIndex = Convert.ToInt32(Param);
            //XMLController Consistency saved < to ensure that the lists are all las saved
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            if (false == XMLConfig.Initialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateEditCustomGame | XMLConfig.Initialize() Failed! ");
                return false;
            }

            int MajorId = XMLConfig.MajorIdList[GameListItemConfigIndex];
            int MinorId = XMLConfig.MinorIdList[GameListItemConfigIndex];
            string GameTitle = XMLConfig.TitleList[GameListItemConfigIndex];
            string GameImagePath = XMLConfig.ImageLogoList[GameListItemConfigIndex];
            // A game not launched by exe counts as a Steam game, and the dialog's launch field
            // gets either the Steam id or the exe path to match.
            bool IsSteamGame = (false == XMLConfig.IsLaunchViaExeList[GameListItemConfigIndex]);
            string GameLaunchSteamId = XMLConfig.SteamIdList[GameListItemConfigIndex];
            string GameLaunchExe = XMLConfig.ExeLaunchList[GameListItemConfigIndex];
            List<string> GameExePathList = XMLConfig.ExeNameListList[GameListItemConfigIndex];

            PCUserControlDialogAddCustomGame.Instance.GameTitle = GameTitle;
            PCUserControlDialogAddCustomGame.Instance.GameImagePath = GameImagePath;
            PCUserControlDialogAddCustomGame.Instance.IsSteamGame = IsSteamGame;
            PCUserControlDialogAddCustomGame.Instance.GameLaunchSteamIdOrExePath = IsSteamGame ? GameLaunchSteamId : GameLaunchExe;
            // The dialog's exe list is cleared before refilling so entries from an earlier use do
            // not remain.
            PCUserControlDialogAddCustomGame.Instance.GameExePathList.Clear();
            foreach (var ExeName in GameExePathList)
            {
                PCUserControlDialogAddCustomGame.Instance.GameExePathList.Add(ExeName);
            }

            //DIALOG DEFINITION
            UserControlDialogAddCustomGame UserControlDialogAddCustomGamectrl = new UserControlDialogAddCustomGame();
            PCUiPrompt.Instance.CustomDialogYesNoSet((CustomDialog)UserControlDialogAddCustomGamectrl["DialogAddCustomGame"]);

            //DIALOG SHOW AND WAIT FOR USER INPUT
            if (await PCUiPrompt.Instance.ShowCustomDialog("Edit " + GameTitle, "", "Edit", "Cancel"))
            {
                bool EditedIsSteamGame = PCUserControlDialogAddCustomGame.Instance.IsSteamGame;
                string EditedGameTitle = PCUserControlDialogAddCustomGame.Instance.GameTitle;
                string EditedGameImagePath = PCUserControlDialogAddCustomGame.Instance.GameImagePath;
                string EditedGameLaunchSteamIdOrExePath = PCUserControlDialogAddCustomGame.Instance.GameLaunchSteamIdOrExePath;
                List<string> EditedGameExePathList = new List<string>(PCUserControlDialogAddCustomGame.Instance.GameExePathList);

                // The exe check is repeated here so a failed edit is reported and the dialog reset
                // before the current entry is deleted.
                if ((false == EditedIsSteamGame) &&
                    (false == PCUtilDirectoriesAndFiles.FileExists(EditedGameLaunchSteamIdOrExePath)))
                {
                    PCUiPrompt.Instance.Show("Custom game edit failed", "Please check game exe path", true, 2000);
                    PCUserControlDialogAddCustomGame.Instance.Reset();
                    return false;
                }

                // The image is copied under a random name in the temp folder, and the entry stores
                // that copy's path, as when adding.
                string CacheFileName = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
                PCUtilDirectoriesAndFiles.Copy(EditedGameImagePath, CacheFileName, true);

                // Order matters: the image copy above is made before this delete because the
                // delete removes the game's stored image file, and that file is also the edited
                // path when the user kept the same image. The delete also rebuilds both lists and
                // calls LaunchViaExeClicked.
                PrivateDeleteCustomGame(Param);

                // Writes the new entry with the old ids; its result is not checked, as the exe
                // path was already validated above.
                PrivateEditCustomGameXmlEntry(MajorId,
                                              MinorId,
                                              EditedGameTitle,
                                              CacheFileName,
                                              EditedGameLaunchSteamIdOrExePath,
                                              EditedIsSteamGame,
                                              EditedGameExePathList);

                // The configuration is reloaded after the XML has changed; a failure here returns
                // before the rebuilds.
                if (false == XMLConfig.Initialize())
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateEditCustomGame | m_XMLConfig.Initialize() Failed! ");
                    return false;
                }

                GameListBuild(true, false);
                PCUiUserControlTabSaveLoad.Instance.GameListBuild(null);

                PCUiUserControlTabSaveLoad.Instance.ActiveProfileUpdate(MajorId, MinorId, "");

                LaunchViaExeClicked();
            }
            // Reset runs after both confirm and cancel; only the failed-check path returns
            // earlier, after its own Reset.
            PCUserControlDialogAddCustomGame.Instance.Reset();


            return true;
        }


        //================================================================================
        //--------------------------DELETE CUSTOM GAME
        private ICommand m_DeleteCustomGame;

        public ICommand CommandDeleteCustomGame
        {
            get
            {
                if (m_DeleteCustomGame == null)
                {
                    m_DeleteCustomGame = new PCUiCommandRelay(param => this.PrivateDeleteCustomGame(param), param => true);
                }
                return m_DeleteCustomGame;
            }
        }

        /// <summary>
        /// Removes a custom game: deletes its stored image file, drops its entry through
        /// CustomGameDelete, reloads the configuration, rebuilds both lists and calls
        /// LaunchViaExeClicked.
        /// </summary>
        private void PrivateDeleteCustomGame(object Param)
        {
            int GameListItemConfigIndex = Convert.ToInt32(Param);
            //XMLController Consistency saved < to ensure that the lists are all las saved
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            if (false == XMLConfig.Initialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateDeleteCustomGame | XMLConfig.Initialize() Failed! ");
                return;
            }
            // The ids and the image path are read before CustomGameDelete, while the entry is
            // still in the loaded configuration.
            int MajorId = XMLConfig.MajorIdList[GameListItemConfigIndex];
            int MinorId = XMLConfig.MinorIdList[GameListItemConfigIndex];

            //Image deletion
            PCUtilDirectoriesAndFiles.Delete(XMLConfig.ImageLogoList[GameListItemConfigIndex]);

            XMLConfig.CustomGameDelete(MajorId, MinorId);

            if (false == XMLConfig.Initialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlListboxGames::PrivateDeleteCustomGame | m_XMLConfig.Initialize() Failed! ");
                return;
            }

            GameListBuild(false, false);
            PCUiUserControlTabSaveLoad.Instance.GameListBuild(null);
            LaunchViaExeClicked();
        }

        /// <summary>
        /// Counts games not flagged hidden in the saved configuration, regardless of ShowAll or
        /// list section; PrivateHideGameLogo uses it to keep at least one game visible.
        /// </summary>
        private int PrivateVisibleGameCountGet()
        {
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            XMLConfig.Initialize();
            int VisableGameCount = 0;

            for (int i = 0; i < XMLConfig.IsHiddenList.Count; i++)
            {
                if (false == XMLConfig.IsHiddenList[i])
                {
                    VisableGameCount++;
                }
            }
            return VisableGameCount;
        }



        //================================================================================
        //--------------------------SEE ALL COMMAND
        private ICommand m_RefreshGameList;

        public ICommand CommandRefreshGameList
        {
            get
            {
                if (m_RefreshGameList == null)
                {
                    m_RefreshGameList = new PCUiCommandRelay(param => this.PrivateRefreshGameList(), param => true);
                }
                return m_RefreshGameList;
            }
        }
        /// <summary>
        /// Clears the hidden flag on every game and saves each one, then rebuilds with a Steam
        /// search and with ShowAll set; the save/load tab rebuilds too.
        /// </summary>
        private void PrivateRefreshGameList()
        {
            PCXmlFileGameConfig XMLConfig = new PCXmlFileGameConfig();
            XMLConfig.Initialize();
            for (int i = 0; i < XMLConfig.IsHiddenList.Count; i++)
            {
                XMLConfig.IsHiddenList[i] = false;
                XMLConfig.IsHiddenSaveChanges(XMLConfig.MajorIdList[i], XMLConfig.MinorIdList[i], false);
            }

            GameListBuild(true, true);
            PCUiUserControlTabSaveLoad.Instance.GameListBuild(null);
        }
    }//end class
}//end namespace
