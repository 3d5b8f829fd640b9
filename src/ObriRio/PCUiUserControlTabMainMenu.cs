/*
 * Singleton view model for the main-menu tab. It holds bindable state for the game banner
 * (picture, title, two ids and opacity), two telemetry warning visibilities, a version string and
 * a warning text, and each setter raises a change notification through the base class.
 * GameBannerSet fills the banner: an empty exe name resets it to the placeholder, and any other
 * name is looked up in a freshly loaded game config. The browser and dashboard commands are
 * created on their first read and then reused, while the refresh-devices command is assigned from
 * outside.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace ObriRio
{
    public class PCUiUserControlTabMainMenu : PCUiModelBase
    {
        /// <summary>
        /// Shared instance that the views bind to, created when the type is initialized, so every
        /// reader gets the same object.
        /// </summary>
        static public PCUiUserControlTabMainMenu Instance = new PCUiUserControlTabMainMenu();
        
        /// <summary>
        /// -1 means no game is shown, and GameBannerSet writes -1 back when it resets the banner.
        /// </summary>
        private int m_GameBannerMajorId = -1;
        private int m_GameBannerMinorId = -1;

        
        private string m_GameBannerImage;
        private string m_GameBannerTitle;
        private string m_TelemtryDataSendInterval;

        private string m_VelvalioVersion;

        private bool m_MomoMode;

        private string m_TextblockWarning = "";

        /// <summary>
        /// 0.3 dims the game status while no game runs and 1.0 shows it fully once a game is found.
        /// </summary>
        private double m_OpacityGameStatus;
            
        private Visibility m_IconTelemetryWarningVisibility = Visibility.Hidden;
        private Visibility m_TelemetryWarningVisibility     = Visibility.Hidden;

        private ICommand m_ImageClickLaunchBrowser;
        private ICommand m_ButtonLaunchDashboard;
        private ICommand m_ButtonRefreshDevices;

        /// <summary>
        /// Sets the fields directly instead of through the properties, so no change notification
        /// fires while the object is built.
        /// </summary>
        public PCUiUserControlTabMainMenu()
        {
            m_OpacityGameStatus                       = 0.3;
            m_GameBannerTitle                         = "No game running";
            m_GameBannerImage                         = "pack://application:,,,/image/no_game.png";
            m_IconTelemetryWarningVisibility   = Visibility.Hidden;

            // The version text is APP_VERSION with "Momo Mode" appended and no space between them,
            // so a version of 1.2 gives "1.2Momo Mode".
            if (true == MomoMode)
            {
                m_VelvalioVersion = string.Format("{0}" + "Momo Mode", APP.APP_VERSION);
            }
            else
            {
                m_VelvalioVersion = string.Format("{0}", APP.APP_VERSION);
            }

        }

        /// <summary>
        /// Every assignment goes through a property, so each one raises its own notification. The
        /// telemetry warnings are hidden only on reset and are left as they are when a game is set.
        /// The method returns true on both paths.
        /// </summary>
        public bool GameBannerSet(string GameExeName)
        {
            int gameListIndex;

            if ("" == GameExeName)
            {
                GameBannerImage = "pack://application:,,,/image/no_game.png";
                GameBannerTitle = "No Game Running";
                GameBannerMajorId = -1;
                GameBannerMinorId = -1;
                OpacityGameStatus = 0.3;
                IconTelemetryWarningVisibility = Visibility.Hidden;
                TelemetryWarningVisibility = Visibility.Hidden;
            }
            else
            {

                // A new config object is created and initialized on every call instead of being
                // kept between calls.
                var game_list = new PCXmlFileGameConfig();
                game_list.Initialize();
                // The index found by the "exe" key selects the same position in each parallel
                // list: custom flag, logo, title and both ids.
                gameListIndex = game_list.GameIndexGet("exe", GameExeName);
                // A custom game's picture is a file path; a listed game's is a built-in resource,
                // addressed by pack URI because a relative path resolves against the page's folder.
                GameBannerImage = game_list.IsCustomGameList[gameListIndex] ? game_list.ImageLogoList[gameListIndex] : "pack://application:,,,/" + game_list.ImageLogoList[gameListIndex];
                GameBannerTitle = game_list.TitleList[gameListIndex];
                GameBannerMajorId = game_list.MajorIdList[gameListIndex];
                GameBannerMinorId = game_list.MinorIdList[gameListIndex];
                OpacityGameStatus = 1.0;
            }

            return true;
        }

        public int GameBannerMajorId
        {
            get
            {
                return m_GameBannerMajorId;
            }
            set
            {
                m_GameBannerMajorId = value;
                OnPropertyChanged("GameBannerMajorId");
            }
        }

        public int GameBannerMinorId
        {
            get
            {
                return m_GameBannerMinorId;
            }
            set
            {
                m_GameBannerMinorId = value;
                OnPropertyChanged("GameBannerMinorId");
            }
        }

        public string GameBannerImage
        {
            get
            {
                return m_GameBannerImage;
            }
            set
            {
                m_GameBannerImage = value;
                OnPropertyChanged("GameBannerImage");
            }
        }

        public string GameBannerTitle
        {
            get
            {
                return m_GameBannerTitle;
            }
            set
            {
                m_GameBannerTitle = value;
                OnPropertyChanged("GameBannerTitle");
            }
        }

        public string TelemtryDataSendInterval
        {
            get
            {
                return m_TelemtryDataSendInterval;
            }
            set
            {
                m_TelemtryDataSendInterval = value;
                OnPropertyChanged("TelemtryDataSendInterval");
            }
        }

        public string VelvalioVersion
        {
            get
            {
                return m_VelvalioVersion;
            }
            set
            {
                m_VelvalioVersion = value;
                OnPropertyChanged("VelvalioVersion");
            }
        }

        public bool MomoMode
        {
            get
            {
                return m_MomoMode;
            }
            set
            {
                m_MomoMode = value;
                OnPropertyChanged("MomoMode");
            }
        }

        public string TextblockWarning
        {
            get
            {
                return m_TextblockWarning;
            }
            set
            {
                m_TextblockWarning = value;
                OnPropertyChanged("TextblockWarning");
            }
        }
        
        public double OpacityGameStatus
        {
            get
            {
                return m_OpacityGameStatus;
            }
            set
            {
                m_OpacityGameStatus = value;
                OnPropertyChanged("OpacityGameStatus");
            }
        }
        
        public Visibility IconTelemetryWarningVisibility
        {
            get
            {
                return m_IconTelemetryWarningVisibility;
            }
            set
            {
                m_IconTelemetryWarningVisibility = value;
                OnPropertyChanged("IconTelemetryWarningVisibility");
            }
        }
        
        public Visibility TelemetryWarningVisibility
        {
            get
            {
                return m_TelemetryWarningVisibility;
            }
            set
            {
                m_TelemetryWarningVisibility = value;
                OnPropertyChanged("TelemetryWarningVisibility");
            }
        }

        /// <summary>
        /// The relay is built on the first read and reused after that. The command parameter is
        /// passed through as the URL, and can-execute always returns true.
        /// </summary>
        public ICommand ImageClickLaunchBrowser
        {
            get
            {
                if (m_ImageClickLaunchBrowser == null)
                {
                    m_ImageClickLaunchBrowser = new PCUiCommandRelay(param => this.PrivateLaunchBrowser(param), param => true);
                }
                return m_ImageClickLaunchBrowser;
            }
        }

        /// <summary>
        /// With UseShellExecute set, the shell opens the given string with its default handler
        /// instead of starting it as a program file. Any exception from Start is logged at error
        /// level and swallowed, so a failed launch is not passed on to the caller.
        /// </summary>
        private void PrivateLaunchBrowser(object Url)
        {

            var browserProcess = new System.Diagnostics.Process();

            browserProcess.StartInfo.UseShellExecute = true;

            browserProcess.StartInfo.FileName = (string)Url;

            try
            {
                browserProcess.Start();

            }
            catch (System.Exception err)
            {

                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlTabMainMenu::PrivateLaunchBrowser | Browser.Start() Failed! " + err.Message.ToString());
            }

        }

        /// <summary>
        /// Built on first read like the browser command. The command parameter is ignored.
        /// </summary>
        public ICommand ButtonLaunchDashboard
        {
            get
            {
                if (m_ButtonLaunchDashboard == null)
                {
                    m_ButtonLaunchDashboard = new PCUiCommandRelay(param => this.PrivateLaunchDashboard(), param => true);
                }
                return m_ButtonLaunchDashboard;
            }
        }

        private void PrivateLaunchDashboard()
        {


            
        }

        /// <summary>
        /// Unlike the other commands this one is never created here, so it stays null until other
        /// code assigns it.
        /// </summary>
        public ICommand CommandButtonRefreshDevices
        {
            get
            {
                return m_ButtonRefreshDevices;
            }
            set
            {
                m_ButtonRefreshDevices = value;
            }
        }

    }
}
