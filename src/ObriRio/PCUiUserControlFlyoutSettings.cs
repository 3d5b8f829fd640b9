/*
 * Backs the settings flyout with bindable settings: units, notification and tray flags, language
 * index and the startup-launch flag. Most of these are persisted under the current user's Settings
 * registry key. The constructor reads each stored value straight into its backing field, creating
 * any missing registry value, then brings the Windows Run entry in line with the startup flag.
 * Setters raise PropertyChanged on every assignment, and the four unit setters also raise
 * UnitChanged. Lazily created relay commands open other flyouts, start the live log, change the
 * main window background and reset settings across the tabs' shared instances.
 */
using System;
using System.IO;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using MahApps.Metro.Controls;
using System.Windows.Controls;
using System.Windows.Interop;

namespace ObriRio
{
    /// <summary>
    /// Exposes one shared object through Instance. The public constructor still allows more; each
    /// new object rereads the registry and rewrites the Run entry.
    /// </summary>
    public class PCUiUserControlFlyoutSettings : PCUiModelBase
    {
        #region Singleton Initialization
        /// <summary>
        /// Created when the type is first used, so the constructor's registry reads and Run-key
        /// update happen at that point.
        /// </summary>
        public static PCUiUserControlFlyoutSettings Instance = new PCUiUserControlFlyoutSettings();
        #endregion

        #region Constructor
        public PCUiUserControlFlyoutSettings()
        {
            // Values are loaded into the fields by ref rather than through the properties. Loading
            // therefore raises no UnitChanged or PropertyChanged and writes nothing back to the
            // registry.
            PrivateRegistryPropertyGet("UnitSpeed", ref m_UnitSpeed);
            PrivateRegistryPropertyGet("UnitUnitTemperature", ref m_UnitTemperature);
            PrivateRegistryPropertyGet("UnitVolume", ref m_UnitVolume);
            PrivateRegistryPropertyGet("UnitRpm", ref m_UnitRpm);
            PrivateRegistryPropertyGet("BalloonMessage", ref m_EnableBalloonMessageIsChecked);
            // m_EnableUpdateMessageIsChecked starts as true, so if a failed read leaves it
            // untouched, the value created in the registry is true. The other missing values are
            // created from their fields' defaults, false or 0.
            PrivateRegistryPropertyGet("UpdateMessage", ref m_EnableUpdateMessageIsChecked);
            PrivateRegistryPropertyGet("AudioNotification", ref m_AudioNotificationsIsChecked);
            PrivateRegistryPropertyGet("MinimizeToTray", ref m_MinimizeToTrayIsChecked);
            PrivateRegistryPropertyGet("MinimizeToTrayAtStart", ref m_MinimizeToTrayAtStartIsChecked);
            PrivateRegistryPropertyGet("MinimizeToTrayWhenClosed", ref m_MinimizeToTrayWhenClosedIsChecked);
            PrivateRegistryPropertyGet("DeviceMismatchRememberChoice", ref m_DeviceMismatchWarningIsChecked);
            // Loading into the field skips the LangIdx setter, so the main window's LanguageSet is
            // not called during construction.
            PrivateRegistryPropertyGet("Language", ref m_LangIdx);
            // The startup flag goes through a local and then the property, so the setter writes
            // the loaded value back and raises PropertyChanged. It must be assigned before the
            // next call, which reads m_AutoLaunchAtWindowsStartupIsChecked.
            Boolean Startup = false;
            PrivateRegistryPropertyGet("AutoLaunchAtWindowsStartUp", ref Startup);
            AutoLaunchAtWindowsStartupIsChecked = Startup;
            // Runs on every construction. A stored false therefore removes an existing Run entry
            // at startup, whatever created it.
            PrivateLaunchAtWindowsStartUp();
            // The application base directory is shown here and is never written to the registry.
            TextBlockVelvalioDir = AppDomain.CurrentDomain.BaseDirectory;
        }
        #endregion

        #region Delagate
        /// <summary>
        /// Carries no arguments, and the four unit setters raise it after assigning their field.
        /// Subscribers therefore read the new value through the properties.
        /// </summary>
        public delegate void DelegateEventUnitChanged();
        public event DelegateEventUnitChanged UnitChanged;
        #endregion

        #region Properties
        #region Properties - int m_UnitSpeed
        private int m_UnitSpeed;
        public int UnitSpeed
        {
            get
            {
                return m_UnitSpeed;
            }
            set
            {
                // There is no equality check: assigning the same value still raises UnitChanged,
                // writes the registry and notifies. The event fires before the registry write, so
                // a subscriber that throws prevents both the write and the notification.
                m_UnitSpeed = value;
                UnitChanged?.Invoke();
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "UnitSpeed", m_UnitSpeed);
                OnPropertyChanged("UnitSpeed");
            }
        }
        #endregion
        #region Properties - int m_UnitTemperature
        private int m_UnitTemperature;
        public int UnitTemperature
        {
            get
            {
                return m_UnitTemperature;
            }
            set
            {
                m_UnitTemperature = value;

                UnitChanged?.Invoke();
                // The registry name here is UnitUnitTemperature, the same name the constructor
                // reads. The two must change together.
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "UnitUnitTemperature", m_UnitTemperature);
                OnPropertyChanged("UnitTemperature");
            }
        }
        #endregion
        #region Properties - int m_UnitVolume
        private int m_UnitVolume;
        public int UnitVolume
        {
            get
            {
                return m_UnitVolume;
            }
            set
            {
                m_UnitVolume = value;

                UnitChanged?.Invoke();
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "UnitVolume", m_UnitVolume);
                OnPropertyChanged("UnitVolume");
            }
        }
        #endregion
        #region Properties - int m_UnitRpm
        private int m_UnitRpm;
        public int UnitRpm
        {
            get
            {
                return m_UnitRpm;
            }
            set
            {
                m_UnitRpm = value;

                UnitChanged?.Invoke();
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "UnitRpm", m_UnitRpm);
                OnPropertyChanged("UnitRpm");
            }
        }
        #endregion
        #region Properties - string m_TextBlockVelvalioDir
        private String m_TextBlockVelvalioDir;
        public String TextBlockVelvalioDir
        {
            get
            {
                return m_TextBlockVelvalioDir;
            }
            set
            {
                // Changed only in memory; nothing persists it.
                m_TextBlockVelvalioDir = value;
                OnPropertyChanged("TextBlockVelvalioDir");
            }
        }
        #endregion
        #region Properties - bool m_EnableBalloonMessageIsChecked
        private bool m_EnableBalloonMessageIsChecked;
        public bool EnableBalloonMessageIsChecked
        {
            get
            {
                return m_EnableBalloonMessageIsChecked;
            }
            set
            {
                m_EnableBalloonMessageIsChecked = value;
                // Like the other flag setters, this writes the registry on every assignment before
                // raising PropertyChanged.
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "BalloonMessage", m_EnableBalloonMessageIsChecked);
                OnPropertyChanged("EnableBalloonMessageIsChecked");
            }
        }
        #endregion
        #region Properties - bool m_EnableUpdateMessageIsChecked
        private bool m_EnableUpdateMessageIsChecked = true;
        public bool EnableUpdateMessageIsChecked
        {
            get
            {
                return m_EnableUpdateMessageIsChecked;
            }
            set
            {
                m_EnableUpdateMessageIsChecked = value;
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "UpdateMessage", m_EnableUpdateMessageIsChecked);
                OnPropertyChanged("EnableUpdateMessageIsChecked");
            }
        }
        #endregion
        #region Properties - bool m_MinimizeToTrayIsChecked
        private bool m_MinimizeToTrayIsChecked;
        public bool MinimizeToTrayIsChecked
        {
            get
            {
                return m_MinimizeToTrayIsChecked;
            }
            set
            {
                m_MinimizeToTrayIsChecked = value;
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "MinimizeToTray", m_MinimizeToTrayIsChecked);
                OnPropertyChanged("MinimizeToTrayIsChecked");
            }
        }
        #endregion
        #region Properties - bool m_MinimizeToTrayAtStartIsChecked
        private bool m_MinimizeToTrayAtStartIsChecked;
        public bool MinimizeToTrayAtStartIsChecked
        {
            get
            {
                return m_MinimizeToTrayAtStartIsChecked;
            }
            set
            {
                m_MinimizeToTrayAtStartIsChecked = value;
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "MinimizeToTrayAtStart", m_MinimizeToTrayAtStartIsChecked);
                OnPropertyChanged("MinimizeToTrayAtStartIsChecked");
            }
        }
        #endregion
        #region Properties - bool m_MinimizeToTrayWhenClosedIsChecked
        private bool m_MinimizeToTrayWhenClosedIsChecked;
        public bool MinimizeToTrayWhenClosedIsChecked
        {
            get
            {
                return m_MinimizeToTrayWhenClosedIsChecked;
            }
            set
            {
                m_MinimizeToTrayWhenClosedIsChecked = value;
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "MinimizeToTrayWhenClosed", m_MinimizeToTrayWhenClosedIsChecked);
                OnPropertyChanged("MinimizeToTrayWhenClosedIsChecked");
            }
        }
        #endregion
        #region Properties - bool m_AutoLaunchAtWindowsStartupIsChecked
        private bool m_AutoLaunchAtWindowsStartupIsChecked;
        public bool AutoLaunchAtWindowsStartupIsChecked
        {
            get
            {
                return m_AutoLaunchAtWindowsStartupIsChecked;
            }
            set
            {
                m_AutoLaunchAtWindowsStartupIsChecked = value;
                // Writes only the stored flag. The Run entry is changed by
                // PrivateLaunchAtWindowsStartUp, which the constructor and
                // ToggleButtonLaunchAtWindowsStartUp call.
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "AutoLaunchAtWindowsStartUp", m_AutoLaunchAtWindowsStartupIsChecked);
                OnPropertyChanged("AutoLaunchAtWindowsStartupIsChecked");
            }
        }
        #endregion
        #region Properties - bool m_DeviceMismatchWarningIsChecked
        private bool m_DeviceMismatchWarningIsChecked;
        public bool DeviceMismatchWarningIsChecked
        {
            get
            {
                return m_DeviceMismatchWarningIsChecked;
            }
            set
            {
                m_DeviceMismatchWarningIsChecked = value;
                // Stored under the name DeviceMismatchRememberChoice, which the constructor reads
                // back into this field.
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "DeviceMismatchRememberChoice", m_DeviceMismatchWarningIsChecked);
                OnPropertyChanged("DeviceMismatchWarningIsChecked");
            }
        }
        #endregion
        #region Properties - CMD_BUTTON_SHOW_LIVE_LOG
        private ICommand m_ButtonShowLiveLog;
        public ICommand ButtonShowLiveLog
        {
            get
            {
                // Created once on first access and reused afterwards. Its can-execute always
                // returns true, and every command property in this class follows the same pattern.
                if (m_ButtonShowLiveLog == null)
                {
                    m_ButtonShowLiveLog = new PCUiCommandRelay(param => { this.PrivateShowLiveLog(); },
                                                               param => true);
                }
                return m_ButtonShowLiveLog;
            }
        }
        private void PrivateShowLiveLog()
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            // With UseShellExecute the shell opens the batch file from the log folder through its
            // file association.
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.FileName = DIR.LOGFOLDER + @"\TailLog.bat";
            LOGGER.Trace(LOG_LEVEL.INFO, "Starting Live Log");
            // A failed start is only logged, so the command does not throw to the UI.
            try
            {
                p.Start();
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlFlyoutSettings::PrivateShowLiveLog | Log.Start()() Failed! " + ex.Message.ToString());
            }
        }
        #endregion
        #region Properties - int m_LangIdx
        private int m_LangIdx;
        public int LangIdx
        {
            get
            {
                return m_LangIdx;
            }
            set
            {
                // The field is set and PropertyChanged raised before LanguageSet, which receives
                // the new index through the getter. This setter itself writes no registry value.
                m_LangIdx = value;
                OnPropertyChanged("LangIdx");
                UiWindowMain.Instance.LanguageSet(LangIdx);
            }
        }
        #endregion

        #region Properties - CMD_BUTTON_SHOW_LIVE_LOG_SETTINGS
        private ICommand m_ButtonShowLiveLogSettings;
        public ICommand ButtonShowLiveLogSettings
        {
            get
            {
                if (m_ButtonShowLiveLogSettings == null)
                {
                    m_ButtonShowLiveLogSettings = new PCUiCommandRelay(param => { this.PrivateShowLiveLogSettings(); },
                                                               param => true);
                }
                return m_ButtonShowLiveLogSettings;
            }
        }
        private void PrivateShowLiveLogSettings()
        {
            // Opens the logging-filters flyout by setting its shared IsOpenSettings flag, which
            // raises that object's PropertyChanged.
            PCUiUserControlFlyoutLoggingFilters.Instance.IsOpenSettings = true;
        }
        #endregion

        #region Properties - CMD_BUTTON_BACKGROUND_CHANGE
        private ICommand m_ButtonBackgroundChange;
        public ICommand ButtonBackgroundChange
        {
            get
            {
                if (m_ButtonBackgroundChange == null)
                {
                    m_ButtonBackgroundChange = new PCUiCommandRelay(param => { this.PrivateBackgroundChange(); },
                                                               param => true);
                }
                return m_ButtonBackgroundChange;
            }
        }
        private void PrivateBackgroundChange()
        {
            // BaseDirectory normally ends with a separator, so for C:\App\ this gives
            // C:\App\background.
            String BackgroundDir = AppDomain.CurrentDomain.BaseDirectory + "background";

            // Without the folder the dialog is never shown: the error is logged and the background
            // stays as it is.
            if (!PCUtilDirectoriesAndFiles.PathExists(BackgroundDir))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlFlyoutSettings::PrivateBackgroundChange | Background folder doesn't exist!");
                return;
            }

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp";
            openFileDialog.InitialDirectory = BackgroundDir;


            // ShowDialog returns a nullable bool. Only an explicit true, meaning a file was
            // chosen, continues; cancelling changes nothing.
            if (openFileDialog.ShowDialog() == true)
            {
                /* Change Image */
                UiWindowMain.Instance.ImageMainBackgroundSet(openFileDialog.FileName);
                // By this point the chosen file has already been applied to the main window; the
                // copy below happens afterwards.
                string backgroundcustomdir = "";

                /* Check if registry exist */
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "Background", ref backgroundcustomdir))
                {
                    // When the Background value exists, the chosen file is copied over the path it
                    // holds, overwriting that file. The registry value itself is left unchanged.
                    PCUtilDirectoriesAndFiles.Copy(openFileDialog.FileName, backgroundcustomdir, true);
                }
                else
                {
                    // Create a file in a special specific directories
                    String TempPath = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
                    // With no Background value, the file is copied to a new, randomly named file
                    // in the user's temp folder. No registry value records that path.
                    PCUtilDirectoriesAndFiles.Copy(openFileDialog.FileName, TempPath, true);
                }
            }
        }

        private void PrivateDefaultBackgroundSet()
        {
            // The Background value is deleted before the main window is asked to reload its
            // background.
            PCUtilRegistry.DeleteRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "Background");
            UiWindowMain.Instance.ImageMainBackgroundSourceLoad();
        }
        #endregion

        #region Properties - bool m_AudioNotificationsIsChecked
        private bool m_AudioNotificationsIsChecked;
        public bool AudioNotificationsIsChecked
        {
            get
            {
                return m_AudioNotificationsIsChecked;
            }
            set
            {
                m_AudioNotificationsIsChecked = value;
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "AudioNotification", m_AudioNotificationsIsChecked);
                OnPropertyChanged("AudioNotificationsIsChecked");
            }
        }
        #endregion
        #region Properties - CMD_BUTTON_TOGGLE_AUDIO_NOTIFICATION
        private ICommand m_ButtonToggleAudioNotifications;
        public ICommand ButtonToggleAudioNotifications
        {
            get
            {
                if (m_ButtonToggleAudioNotifications == null)
                {
                    m_ButtonToggleAudioNotifications = new PCUiCommandRelay(param => { this.PrivateToggleAudioNotifications(); },
                                                               param => true);
                }
                return m_ButtonToggleAudioNotifications;
            }
        }
        private void PrivateToggleAudioNotifications()
        {
        }
        #endregion

        #region Properties - CMD_BUTTON_SHOW_TELEMETRY_FEED
        private ICommand m_ButtonShowTelemetryFeed;
        public ICommand ButtonShowTelemetryFeed
        {
            get
            {
                if (m_ButtonShowTelemetryFeed == null)
                {
                    m_ButtonShowTelemetryFeed = new PCUiCommandRelay(param => { this.PrivateShowTelemetryFeed(); },
                                                               param => true);
                }
                return m_ButtonShowTelemetryFeed;
            }
        }
        public void PrivateShowTelemetryFeed()
        {
            // Opens the telemetry-feed flyout through its shared IsOpenSettings flag, the same way
            // the live-log-settings command opens the logging-filters flyout.
            PCUiUserControlFlyoutTelemetryFeed.Instance.IsOpenSettings = true;
        }
        #endregion

        #region Properties - CMD_BUTTON_LOG_FILE_FOLDER_OPEN
        private ICommand m_ButtonLogFileFolderOpen;

        public ICommand ButtonLogFileFolderOpen
        {
            get
            {
                if (m_ButtonLogFileFolderOpen == null)
                {
                    m_ButtonLogFileFolderOpen = new PCUiCommandRelay(param => { this.PrivateLogFileFolderOpen(); },
                                                               param => true);
                }
                return m_ButtonLogFileFolderOpen;
            }
        }
        public void PrivateLogFileFolderOpen()
        {
            // %PUBLIC% is expanded before the folder path is handed to the shell. For example, it
            // becomes C:\Users\Public\VelvaLio Logs.
            System.Diagnostics.Process.Start(Environment.ExpandEnvironmentVariables("%PUBLIC%") + "\\VelvaLio Logs");
        }
        #endregion

        #region Properties - CMD_BUTTON_LOG_FILE_COLLECT
        private ICommand m_ButtonLogFileCollect;
        public ICommand ButtonLogFileCollect
        {
            get
            {
                if (m_ButtonLogFileCollect == null)
                {
                    // Hands the work directly to the logger's collection routine; no method of
                    // this class is involved.
                    m_ButtonLogFileCollect = new PCUiCommandRelay(param => { LOGGER.LogsCollect(); },
                                                               param => true);
                }
                return m_ButtonLogFileCollect;
            }
        }
        #endregion

        #region Properties - CMD_BUTTON_TOGGLE_LAUNCH_AT_WINDOWS_STARTUP
        private ICommand m_ToggleButtonLaunchAtWindowsStartUp;
        public ICommand ToggleButtonLaunchAtWindowsStartUp
        {
            get
            {
                if (m_ToggleButtonLaunchAtWindowsStartUp == null)
                {
                    // Reads the current field value, so the bound control must already have
                    // updated AutoLaunchAtWindowsStartupIsChecked when this command runs.
                    m_ToggleButtonLaunchAtWindowsStartUp = new PCUiCommandRelay(param => { this.PrivateLaunchAtWindowsStartUp(); },
                                                               param => true);
                }
                return m_ToggleButtonLaunchAtWindowsStartUp;
            }
        }
        /// <summary>
        /// Only the presence of the VelvaLio value counts. The path it holds is not compared with
        /// the current executable.
        /// </summary>
        private bool PrivateIsLaunchAtWindowsStartUpSet()
        {
            // Only the return value of the read is used; the string it fills is discarded.
            string value = string.Empty;
            if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", "VelvaLio", ref value))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// When checked, this writes BaseDirectory + "VelvaLio.exe" only if no VelvaLio entry
        /// exists yet. When unchecked, it deletes the entry.
        /// </summary>
        private void PrivateLaunchAtWindowsStartUp()
        {
            if (m_AutoLaunchAtWindowsStartupIsChecked)
            {
                string velvalio_exe;
                if (PrivateIsLaunchAtWindowsStartUpSet())
                {
                    return;
                }
                velvalio_exe = AppDomain.CurrentDomain.BaseDirectory + "VelvaLio.exe";
                PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", "VelvaLio", velvalio_exe);
            }
            else
            {
                PCUtilRegistry.DeleteRegistryValueCurrentUser("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", "VelvaLio");
            }
        }
        #endregion

        #region Properties - CMD_BUTTON_GLOBAL_DEFAULT_SET
        private ICommand m_ButtonGlobalDefaultSet;
        public ICommand ButtonGlobalDefaultSet
        {
            get
            {
                if (m_ButtonGlobalDefaultSet == null)
                {
                    m_ButtonGlobalDefaultSet = new PCUiCommandRelay(param => { this.PrivateGlobalDefaultSet(); },
                                                               param => true);
                }
                return m_ButtonGlobalDefaultSet;
            }
        }
        /// <summary>
        /// Declared async void, so callers cannot await it. The try/catch around the whole body
        /// handles any exception from the prompt or the resets.
        /// </summary>
        private async void PrivateGlobalDefaultSet()
        {
            try
            {
                string Notification = "Reset all VelvaLio settings?" + Environment.NewLine +
                                            "NOTE:" + Environment.NewLine +
                                            "- Profiles will not be deleted." + Environment.NewLine +
                                            "- Tuning Menu settings stored in the wheel will not be affected.";

                // Any result other than true, including null, returns before anything is changed.
                if (await PCUiPrompt.Instance.Show("VelvaLio Setting", Notification, "     Yes     ", "     No     ") != true) { return; }

                // Each assignment goes through its setter, so UnitSpeed and UnitRpm each raise
                // UnitChanged and every value is written to the registry as it is set. Unit 0 and
                // the flags set to false form the reset state.
                UnitSpeed = 0;
                UnitRpm = 0;
                EnableBalloonMessageIsChecked = false;
                MinimizeToTrayIsChecked = false;
                MinimizeToTrayAtStartIsChecked = false;
                // Changes only the stored flag; this step adds or removes no Run entry.
                AutoLaunchAtWindowsStartupIsChecked = false;
                DeviceMismatchWarningIsChecked = false;
                AudioNotificationsIsChecked = false;

                /* General */
                PrivateDefaultBackgroundSet();

                /* Settings -> Telemetry -> FFB */
                PCUiUserControlTabDynamicFfbMenu.Instance.CommandButtonDefaultClicked.Execute(null);

                /* Settings -> Telemetry -> Vibration */
                PCUiUserControlTabVibration.Instance.CommanButtonVibrationWheelDefaultClicked.Execute(null);
                // The default commands run one after another with a null parameter. If one throws,
                // every later reset is skipped while the earlier ones stay applied.
                PCUiUserControlTabVibration.Instance.CommanButtonVibrationPedalBrakeDefaultClicked.Execute(null);
                PCUiUserControlTabVibration.Instance.CommanButtonVibrationPedalThrottleDefaultClicked.Execute(null);

                /* Settings -> Telemetry -> LED */
                PCUiUserControlTabLed.Instance.CommanButtonLedThreeDigitDefaultClicked.Execute(null);
                PCUiUserControlTabLed.Instance.CommanButtonLedRevDefaultClicked.Execute(null);
                PCUiUserControlTabLed.Instance.CommanButtonLedRevSlidersDefaultClicked.Execute(null);
                PCUiUserControlTabLed.Instance.CommanButtonLedFlagsDefaultClicked.Execute(null);
                // The enabled flag is set to true, then the item's own Command, when present, is
                // executed. A missing key makes the dictionary lookup throw, which the catch below
                // handles.
                PCUiUserControlTabLed.ItemSettingsDisplayLed["DISPLAY_LED_ENABLED"].BoolValue = true;
                if (PCUiUserControlTabLed.ItemSettingsDisplayLed["DISPLAY_LED_ENABLED"].Command != null) { PCUiUserControlTabLed.ItemSettingsDisplayLed["DISPLAY_LED_ENABLED"].Command.Execute(null); }
                PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_ENABLED"].BoolValue = true;
                if (PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_ENABLED"].Command != null) { PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_ENABLED"].Command.Execute(null); }
                PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_ENABLED"].BoolValue = true;
                if (PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_ENABLED"].Command != null) { PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_ENABLED"].Command.Execute(null); }

                // The section expanded states for the Tuning Menu, LED and ITM tabs are all set
                // back to true.
                PCUiUserControlTabTuningMenu.Instance.WheelBaseIsExpanded = true;
                PCUiUserControlTabTuningMenu.Instance.SteeringWheelIsExpanded = true;
                PCUiUserControlTabTuningMenu.Instance.PedalIsExpanded = true;
                PCUiUserControlTabLed.Instance.DisplayTelemetryDataListIsExpanded = true;
                PCUiUserControlTabLed.Instance.FlagLedsTelemetryDataListIsExpanded = true;
                PCUiUserControlTabLed.Instance.RevLedsTelemetryDataListIsExpanded = true;
                PCUiUserControlTabLed.Instance.RevLedsIsExpanded = true;

                PCUiUserControlTabITM.Instance.ItmWheelBaseIsExpanded = true;
                PCUiUserControlTabITM.Instance.ItmSteeringWheelIsExpanded = true;
                PCUiUserControlTabITM.Instance.ItmSmallOledIsExpanded = true;

                PCUiPrompt.Instance.Show("VelvaLio Settings", "Global default settings has been reset.", true, 1500);
            }
            catch (Exception ex)
            {
                // ex.ToString() records the exception type and stack trace along with the message,
                // unlike the live-log handler, which logs only ex.Message.
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlFlyoutSettings::PrivateGlobalDefaultSet failed! " + ex.ToString());
                PCUiPrompt.Instance.Show("VelvaLio Settings", "An error has been encountered while trying to reset global settings...", true, 1500);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Reads a bool setting into Value. If the read reports failure, the value is created in
        /// the registry from whatever Value holds at that point, so the next read finds it.
        /// </summary>
        private void PrivateRegistryPropertyGet(String Property, ref bool Value)
        {
            if (!PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", Property, ref Value))
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", Property, Value);
            }
        }
        /// <summary>
        /// Works like the bool overload, for int settings such as the units and LangIdx.
        /// </summary>
        private void PrivateRegistryPropertyGet(String Property, ref int Value)
        {
            if (!PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", Property, ref Value))
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", Property, Value);
            }
        }

    }
}
