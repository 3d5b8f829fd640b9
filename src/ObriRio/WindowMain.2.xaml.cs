/*
 * Handles startup, lifetime and shutdown of the main window. The constructor first allows only one
 * running instance and requires a minimum driver package version. It then prepares the per-user
 * XML data (custom game config, update folder contents and car lists) and creates the worker
 * threads before it builds the UI. If a startup check fails, the application shuts down before any
 * UI exists. On Loaded, PrivateInitialize builds the UI lists, starts the wheel thread, connects
 * game telemetry events to it and starts the version checker, whose finished callback turns the
 * update button back on. On Closing, the worker threads are stopped in a fixed order and waited
 * on, and only then are settings saved and the application shut down.
 */
namespace ObriRio
{
	using System;
	using System.IO;
	using System.Windows;
	using System.Xml.Linq;
	using System.Diagnostics;
	using System.Threading;
	using Microsoft.Win32;
	using MahApps.Metro.Controls.Dialogs;
	using MahApps.Metro.Controls;
	using System.Windows.Threading;
	using System.Configuration;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Input;
	using System.ComponentModel;
	using System.Threading.Tasks;
	using System.Globalization;

	/// <summary>
	/// Interaction logic for WindowMain.xaml
	/// </summary>
	public partial class WindowMain : MetroWindow
	{
		private PCThreadNetClientConnectionEvents	m_ThreadNetClientConnectionManager;
		/// <summary>
		/// Shared telemetry data object. The same instance is handed to both the wheel thread and
		/// the game telemetry thread when they start, which links the two.
		/// </summary>
		private PCGameTelemetryDataJsonShared		m_TelemetryDataJsonShared;
		private PCThreadGameTelemetry				m_ThreadGameTelemetry;
		private PCThreadNetGameTelemetry			m_ThreadNetGameTelemetry;
		private PCThreadDeviceWheelMain				m_ThreadDeviceWheelMain;
		private PCThreadVersionChecker				m_ThreadVersionChecker;
		/// <summary>
		/// Driver version as text, computed once in the constructor by PrivateDriverVersionGet.
		/// PrivateIsDriverPackageInstall parses it back to a number to compare it.
		/// </summary>
		private String								m_DriverVersion;
		private Boolean								m_RegShouldMinimizeToTrayAtStart;
		/// <summary>
		/// Keeps a reference to the named mutex created by PrivateInstanceIsRunningCheck, so later
		/// launches find it with OpenExisting while this window exists.
		/// </summary>
		private Mutex								m_SingleInstanceMutex;
		/// <summary>
		/// Read by PrivateHandleClosed. If it is set before the window closes, a new process is
		/// started once closing has finished.
		/// </summary>
		public Boolean								RestartVelvalio { get; set; }


		public WindowMain()
		{
			// The logger is set up first so that every later startup step, including the instance
			// and driver checks, can trace.
			LOGGER.Initialize();
			Title = "VelvaLio " + APP.APP_VERSION;
			PCUtilRegistry.GetRegistryValueCurrentUser(@"SOFTWARE\Endor\PodiumSuite\Settings", "MinimizeToTrayAtStart", ref m_RegShouldMinimizeToTrayAtStart);
			// Must run before the version checker is created, because the checker receives this
			// string.
			m_DriverVersion = PrivateDriverVersionGet().ToString();
			// Created before the startup check because both driver prompts ask it for the download
			// link.
			m_ThreadVersionChecker = new PCThreadVersionChecker(m_DriverVersion);
			// Returning right after Shutdown skips InitializeComponent and all handler
			// registration. A failed check therefore never shows the window or starts a thread.
			if (!PrivateVelvaLioStartUpCheck())
			{
				Application.Current.Shutdown();
				return;
			}

			LOGGER.Trace(UInt32.MaxValue, "Driver Version     : " + m_DriverVersion);
			LOGGER.Trace(UInt32.MaxValue, "Minimized at Start : " + m_RegShouldMinimizeToTrayAtStart.ToString());
			LOGGER.Trace(UInt32.MaxValue, "Path               : " + AppDomain.CurrentDomain.BaseDirectory);
			LOGGER.Trace(UInt32.MaxValue, "==================================================================================");

			// The file steps run before the worker threads and UI exist, so the lists the UI
			// builds in PrivateInitialize read the prepared AppData files.
			PrivateFileCheck();

			// Order matters: the folder must exist, its car lists are copied into AppData, and
			// only then is the folder emptied. Clearing first would lose the update.
			PrivateCreateUpdateFolder();
			PrivateCopyUpdate();
			PrivateClearUpdate();

			// Runs after the update copy, so updated files are already read-only and are only
			// replaced here if the install folder copy is newer.
			PrivateCheckAndCopyCDAPLLists();

			m_ThreadNetClientConnectionManager = new PCThreadNetClientConnectionEvents();
			m_TelemetryDataJsonShared = new PCGameTelemetryDataJsonShared();
			m_ThreadGameTelemetry = new PCThreadGameTelemetry();
			m_ThreadNetGameTelemetry = new PCThreadNetGameTelemetry();
			m_ThreadDeviceWheelMain = new PCThreadDeviceWheelMain();
			// Only logs. This event does not stop the runtime from ending the process.
			AppDomain.CurrentDomain.UnhandledException += this.PrivateUnhandledExceptionHandler;
			// Handlers are attached after InitializeComponent, so Loaded, Closing, Closed and
			// ContentRendered all see named elements such as UpdateButton.
			InitializeComponent();
			UiWindowMain.Instance.Initialize(this);
			DataContext = UiWindowMain.Instance;
			Loaded += this.PrivateHandleLoading;
			Closing += this.PrivateHandleClosing;
			Closed += this.PrivateHandleClosed;
			ContentRendered += this.PrivateHandleContentRendered;

			// Makes tooltips stay open for Int32.MaxValue milliseconds app-wide. WPF allows
			// OverrideMetadata once per type, so a second WindowMain in the same process would
			// throw here.
			System.Windows.Controls.ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject),new FrameworkPropertyMetadata(Int32.MaxValue));
		}


		/// <summary>
		/// Returns false, after telling the user, when another instance runs, when no driver
		/// package is found, or when the version is below the minimum. Only on success does it
		/// delete a corrupt user config.
		/// </summary>
		private Boolean PrivateVelvaLioStartUpCheck()
		{
			Boolean IsMinDriverVersionInstalled = false;
			if (PrivateInstanceIsRunningCheck())
			{
				MessageBox.Show("An instance of VelvaLio is already running", "Error", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.ServiceNotification);
				return false;
			}

			// Check is driver package is installed
			if (!PrivateIsDriverPackageInstall(ref IsMinDriverVersionInstalled))
			{
				String TempVelvaLioVersion = String.Empty;
				// The ref argument receives the latest version text for the message. The return
				// value is the link opened in the browser.
				String LatestVersionLink = m_ThreadVersionChecker.GetLatestDriverLink(ref TempVelvaLioVersion);
				MessageBoxResult DonePopup = MessageBox.Show("Please install Fanatec Driver Package before using VelvaLio. Click ok to get the latest version " + TempVelvaLioVersion, "VelvaLio", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.ServiceNotification);
				if (MessageBoxResult.OK == DonePopup)
				{
					Process Browser = new Process();
					// With UseShellExecute the link is handed to the shell, which opens it with
					// the default handler instead of running it as a program.
					Browser.StartInfo.UseShellExecute = true;
					Browser.StartInfo.FileName = LatestVersionLink;
					try
					{
						Browser.Start();
					}
					catch (Exception ex)
					{
						LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::UpdateBrowserLaunch | Browser.Start() Failed! " + ex.Message.ToString());
					}
				}
				// Returns false whether or not the browser opened, so the constructor still shuts
				// down.
				return false;
			}
			else if (!IsMinDriverVersionInstalled)
			{
				String TempVelvaLioVersion = String.Empty;
				String LatestVersionLink = m_ThreadVersionChecker.GetLatestDriverLink(ref TempVelvaLioVersion);
				// This box offers only an OK button, so the result is OK once it is dismissed and
				// the link is then opened.
				MessageBoxResult DonePopup = MessageBox.Show("Please install Driver Package V" + 442.ToString() + " or higher." +
					"Click ok to get the latest version " + TempVelvaLioVersion,
					"VelvaLio", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.ServiceNotification);
				if (MessageBoxResult.OK == DonePopup)
				{
					Process Browser = new System.Diagnostics.Process();
					Browser.StartInfo.UseShellExecute = true;
					Browser.StartInfo.FileName = LatestVersionLink;
					try
					{
						Browser.Start();
					}
					catch (Exception ex)
					{
						LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::UpdateBrowserLaunch | Browser.Start() Failed! " + ex.Message.ToString());
					}
				}
				return false;
			}
			// Reached only when both checks pass. This step forces the per-user settings file to
			// load before any setting is read.
			PrivateDeleteCorruptUserConfigFile();
			return true;
		}


		/// <summary>
		/// An async void method. The Loaded handler continues to PrivateCheckUpdatesIfAvailable as
		/// soon as the first await yields, so the lines after the await may run after that call.
		/// </summary>
		private async void PrivateInitialize()
		{
			// The tray must be set up before the games list builds its tray context menu items on
			// the next lines.
			PCTrayManager.Instance.Initialize(this);
			PCUiPrompt.Instance.Initialize((CustomDialog)this.Resources["DialogPrompt"], (CustomDialog)this.Resources["DialogPromptYesNo"], (CustomDialog)this.Resources["DialogPromptOk"]);
			PCUiUserControlListboxGames.Instance.TrayManagerContextMenuItemBuild();

			// Populate all "Save/Load" stuff
			PCUiUserControlListboxGames.Instance.GameListBuild(true, false);
			PCUiUserControlTabSaveLoad.Instance.GameListBuild(null);
			PCUiUserControlTabSaveLoad.Instance.ProfileListBuild("");
			PCUiUserControlTabSaveLoad.Instance.CarListBuild();
			PCUiUserControlTabSaveLoad.Instance.ProfileSelectionChanged();
			PCUiUserControlTabSaveLoad.Instance.CarsListSelectionChanged();

			SetValue(ShowDialogsOverTitleBarProperty, false);

			// A canceled wheel start is ignored, so telemetry wiring and the version check still
			// happen.
			try
			{
				await m_ThreadDeviceWheelMain.Start(m_TelemetryDataJsonShared);
			}
			catch (TaskCanceledException)
			{
			}

			// Game availability and telemetry
			m_ThreadGameTelemetry.GameDetected += m_ThreadDeviceWheelMain.GameDetected;
			// All handlers are attached before Start, so they are in place when the telemetry
			// thread begins raising events on the shared data.
			m_ThreadGameTelemetry.GameGeitDetected += m_ThreadDeviceWheelMain.GameGeitDetected;
			m_ThreadGameTelemetry.GameRemoved += m_ThreadDeviceWheelMain.GameRemoved;
			m_ThreadGameTelemetry.GameTelemetryReady += m_ThreadDeviceWheelMain.GameTelemetryReady;
			m_ThreadGameTelemetry.GameTelemetryStopped += m_ThreadDeviceWheelMain.GameTelemetryStopped;
			m_ThreadGameTelemetry.GameTelemetryReady += PCUiUserControlFlyoutTelemetryFeed.Instance.GameTelemetryReady;
			m_ThreadGameTelemetry.Start(m_TelemetryDataJsonShared);

			// To make the Tooltip in the Editor Tab work when clicking outside of window
			EventManager.RegisterClassHandler(typeof(Window), UIElement.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(PCUiUserControlTabLed.Instance.OnPreviewMouseDown));

			// Subscribed before Start so that a check finishing quickly still reaches
			// PrivateVersionCheckFinished.
			m_ThreadVersionChecker.VersionCheckFinished += this.PrivateVersionCheckFinished;
			m_ThreadVersionChecker.Start();
			PrivateDeleteVirtualStoreConfiguration();

			// WorkingSet64 is in bytes, so dividing by 1024 gives kilobytes, for example 52428800
			// bytes gives 51200KB.
			long memoryUsage = Process.GetCurrentProcess().WorkingSet64 / 1024;
			LOGGER.Trace(UInt32.MaxValue, "Memory Usage: " + memoryUsage.ToString() + "KB");
		}

		
		[SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", MessageId = "System.Boolean.ToString")]
		private Boolean PrivateInstanceIsRunningCheck()
		{
			// OpenExisting succeeds only if another process holds the named mutex. Any exception,
			// including a missing mutex, counts as "not running" and this process then creates the
			// mutex.
			try
			{
				Mutex.OpenExisting("_PODIUMSUITESERVER_");
				LOGGER.Trace(LOG_LEVEL.INFO, "WindowMain::PrivateInstanceIsRunningCheck Trying to open mutex (_PODIUMSUITESERVER_)");
				LOGGER.Trace(LOG_LEVEL.INFO, "WindowMain::PrivateInstanceIsRunningCheck Instance found, already running");
				return true;
			}
			catch (Exception)
			{
				// initiallyOwned is false. The mutex only needs to exist under its name, not be
				// owned, for other instances to detect it.
				m_SingleInstanceMutex = new Mutex(false, "_PODIUMSUITESERVER_");
				LOGGER.Trace(LOG_LEVEL.INFO, "WindowMain::PrivateInstanceIsRunningCheck No instance found");
				return false;
			}
		}


		[SuppressMessage("Globalization", "CA1307:Specify StringComparison")]
		private Boolean PrivateIsDriverPackageInstall(ref Boolean IsMinDriverVersionInstalled)
		{
			// Reset first, so a false return always leaves the flag false.
			IsMinDriverVersionInstalled = false;
			if (String.Empty == m_DriverVersion)
			{
				return false;
			}

			// The versions are compared as numbers, so values with a different count of digits
			// are ordered correctly.
			if (Int32.TryParse(m_DriverVersion, out Int32 DriverVersionNumber) && (442 <= DriverVersionNumber))
			{
				IsMinDriverVersionInstalled = true;
			}
			return true;
		}


		/// <summary>
		/// Scans the 64-bit uninstall entries in HKLM for the package by DisplayName. It joins the
		/// second and third dot-separated parts of DisplayVersion as text and subtracts 10.
		/// Example: "x.4.52" gives "4"+"52" = 452, then 442.
		/// </summary>
		private	Int32 PrivateDriverVersionGet()
		{
			Int32 ReturnValue	= 0;
			String app64 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

			try
			{
				using (RegistryKey RootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
				{
					using (RegistryKey Key = RootKey.OpenSubKey(app64))
					{
						foreach (String subkey_name in Key.GetSubKeyNames())
						{
							// Entries without a DisplayName are skipped. Only an exact,
							// case-sensitive match of the name is accepted.
							if ((null != Key.OpenSubKey(subkey_name).GetValue("DisplayName")) &&
								(String.Equals(Key.OpenSubKey(subkey_name).GetValue("DisplayName").ToString(), "FANATEC driver package")))
							{
								String[] VersionNumbers = Key.OpenSubKey(subkey_name).GetValue("DisplayVersion").ToString().Split(new[] { '.' });
								if (0 == VersionNumbers.Length)
								{
									break;
								}
								// If parsing fails, TryParse sets ReturnValue to 0.
								_ = Int32.TryParse(VersionNumbers[1] + VersionNumbers[2], out ReturnValue);
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any registry failure is logged, and ReturnValue stays 0.
				LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::PrivateIsDriverPackageInstall failed! " + ex.ToString());
			}
			// When no entry matches, 0 - 10 gives -10, which the constructor stores as the text
			// "-10".
			return ReturnValue - 10;
		}


		private void PrivateHandleLoading(object sender, EventArgs e)
		{
			// PrivateInitialize is async void and is not awaited, so the update check below can
			// start while initialization is still waiting for the wheel thread.
			PrivateInitialize();
			PrivateCheckUpdatesIfAvailable();
		}


		/// <summary>
		/// Stops each worker with an unbounded Wait(-1), so closing blocks until every running
		/// thread has exited. The close is never cancelled.
		/// </summary>
		private void PrivateHandleClosing(object sender, CancelEventArgs e)
		{
			if (m_ThreadNetGameTelemetry.IsRunning())
			{
				// The network telemetry handler is unsubscribed from the connection manager before
				// that thread stops. The connection manager itself is stopped later.
				m_ThreadNetClientConnectionManager.EventClientConnectedUnsubscribe(m_ThreadNetGameTelemetry.EventTelemetryDataReady);
				m_ThreadNetGameTelemetry.RequestExit();
				m_ThreadNetGameTelemetry.Wait(-1);
			}

			if (m_ThreadGameTelemetry.IsRunning())
			{
				m_ThreadGameTelemetry.RequestExit(false);
				m_ThreadGameTelemetry.Wait(-1);
			}

			if (m_ThreadDeviceWheelMain.IsRunning())
			{
				m_ThreadDeviceWheelMain.RequestExit();
				m_ThreadDeviceWheelMain.Wait(-1);
			}

			if (m_ThreadNetClientConnectionManager.IsRunning())
			{
				m_ThreadNetClientConnectionManager.RequestExit();
				m_ThreadNetClientConnectionManager.Wait(-1);
			}

			if (m_ThreadVersionChecker.IsRunning())
			{
				m_ThreadVersionChecker.RequestExit();
				m_ThreadVersionChecker.Wait(-1);
			}

			// Saving runs after all threads have stopped, so no worker changes profile data while
			// it is written.
			PCXmlFileWheelSettings.PwsRecommendedProfileDuplicateLocally(0, 0);
			PCUiUserControlTabSaveLoad.Instance.ProfileListWidthSaveToRegistry();

			long memoryUsage = Process.GetCurrentProcess().WorkingSet64 / 1024;
			LOGGER.Trace(UInt32.MaxValue, "Memory Usage: " + memoryUsage.ToString() + "KB");
			LOGGER.Trace(LOG_LEVEL.INFO, "WindowMain()::PrivateHandleClosing =======================EXIT======================");
			// The tray is disposed and the logger shut down last, after the final trace lines.
			// Nothing may log after Uninitialize.
			PCTrayManager.Instance.Dispose();
			LOGGER.Uninitialize();
			Application.Current.Shutdown();
		}


		private void PrivateHandleClosed(object sender, EventArgs e)
		{
			// Application.Restart comes from Windows Forms and starts a new process with the same
			// command line. The single-instance mutex is held by this process until it exits.
			if (RestartVelvalio)
			{
				System.Windows.Forms.Application.Restart();
			}
		}


		/// <summary>
		/// Minimizing waits until ContentRendered so the window has been shown once before it goes
		/// to the minimized state.
		/// </summary>
		private void PrivateHandleContentRendered(object sender, EventArgs e)
		{
			if ((m_RegShouldMinimizeToTrayAtStart) && (WindowState.Minimized != WindowState))
			{
				WindowState = WindowState.Minimized;
			}
		}


		/// <summary>
		/// Copy lastknown custom configuration from the Temp folder to AppData
		/// or create an empty one in AppData
		/// </summary>
		private void PrivateFileCheck()
		{
			// Check to see if CustomGameConfig.xml exists in the [AppData] folder
			// If not...generate an XML file with the list(s) contained in the Temp folder
			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\CustomGameConfig.xml"))
			{
				// Only runs when the file is missing. An existing CustomGameConfig.xml is never
				// replaced at startup.
				PrivateCreateCustomGameXml();
			}
		}


		/// <summary>
		///  Returns true if the file in the Install Folder was modified more recently than the one in AppData
		/// </summary>
		private Boolean CarsListInstallFolderNew(String InstallXml, String AppDataXml)
		{
			// Check file date created
			DateTime InstallXmlDateCreated = new DateTime();
			DateTime AppDataXmlDateCreated = new DateTime();
			_ = PCUtilDirectoriesAndFiles.GetCreationTime(InstallXml, ref InstallXmlDateCreated);
			_ = PCUtilDirectoriesAndFiles.GetCreationTime(AppDataXml, ref AppDataXmlDateCreated);

			// Now, check file date modified
			DateTime InstallXmlDateModified = new DateTime();
			DateTime AppDataXmlDateModified = new DateTime();
			_ = PCUtilDirectoriesAndFiles.GetUpdateTime(InstallXml, ref InstallXmlDateModified);
			_ = PCUtilDirectoriesAndFiles.GetUpdateTime(AppDataXml, ref AppDataXmlDateModified);

			// Only the modified times decide the result. If both are equal, the AppData copy is
			// kept.
			if (InstallXmlDateModified > AppDataXmlDateModified)
				return true;
			else
				return false;
		}


		/// <summary>
		/// Copy the CarsList*.xml files from the install folder to the AppData folder
		/// when they are missing, not write protected or outdated, and copy the
		/// "Custom" and "ProfileCarsList" files only when they don't exist yet
		/// </summary>
		private void PrivateCheckAndCopyCDAPLLists()
		{
			// CarsList_AC.xml
			// Check to ensure the file exists in the AppData folder
			// OR if read only flag is not set OR newer files are located in the install folder
			String InstallXml = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_AC.xml";
			String AppDataXml = DIR.APPDATAXMLFOLDER + @"\CarsList_AC.xml";
			if (!PCUtilDirectoriesAndFiles.FileExists(AppDataXml) ||
				!CheckReadOnly(AppDataXml) || CarsListInstallFolderNew(InstallXml, AppDataXml))
			{
				// true marks the copy read-only again, so on the next start it is replaced only if
				// the install copy is newer.
				PrivateCopyCarsListXml("CarsList_AC.xml", true);
			}

			// CarList_ACC.xml
			InstallXml = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_ACC.xml";
			AppDataXml = DIR.APPDATAXMLFOLDER + @"\CarsList_ACC.xml";
			if (!PCUtilDirectoriesAndFiles.FileExists(AppDataXml) ||
				!CheckReadOnly(AppDataXml) || CarsListInstallFolderNew(InstallXml, AppDataXml))
			{
				PrivateCopyCarsListXml("CarsList_ACC.xml", true);
			}

			// CarsList_AMS2.xml
			InstallXml = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_AMS2.xml";
			AppDataXml = DIR.APPDATAXMLFOLDER + @"\CarsList_AMS2.xml";
			if (!PCUtilDirectoriesAndFiles.FileExists(AppDataXml) ||
				!CheckReadOnly(AppDataXml) || CarsListInstallFolderNew(InstallXml, AppDataXml))
			{
				PrivateCopyCarsListXml("CarsList_AMS2.xml", true);
			}

			// CarList_F1_2021.xml
			InstallXml = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_F1_2021.xml";
			AppDataXml = DIR.APPDATAXMLFOLDER + @"\CarsList_F1_2021.xml";
			if (!PCUtilDirectoriesAndFiles.FileExists(AppDataXml) ||
				!CheckReadOnly(AppDataXml) || CarsListInstallFolderNew(InstallXml, AppDataXml))
			{
				PrivateCopyCarsListXml("CarsList_F1_2021.xml", true);
			}

			// CarsList_F1_22.xml
			InstallXml = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_F1_22.xml";
			AppDataXml = DIR.APPDATAXMLFOLDER + @"\CarsList_F1_22.xml";
			if (!PCUtilDirectoriesAndFiles.FileExists(AppDataXml) ||
				!CheckReadOnly(AppDataXml) || CarsListInstallFolderNew(InstallXml, AppDataXml))
			{
				PrivateCopyCarsListXml("CarsList_F1_22.xml", true);
			}

			// CarsList_iRacing.xml
			InstallXml = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_iRacing.xml";
			AppDataXml = DIR.APPDATAXMLFOLDER + @"\CarsList_iRacing.xml";
			if (!PCUtilDirectoriesAndFiles.FileExists(AppDataXml) ||
				!CheckReadOnly(AppDataXml) || CarsListInstallFolderNew(InstallXml, AppDataXml))
			{
				PrivateCopyCarsListXml("CarsList_iRacing.xml", true);
			}

			// CarsList_R3E.xml
			InstallXml = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_R3E.xml";
			AppDataXml = DIR.APPDATAXMLFOLDER + @"\CarsList_R3E.xml";
			if (!PCUtilDirectoriesAndFiles.FileExists(AppDataXml) ||
				!CheckReadOnly(AppDataXml) || CarsListInstallFolderNew(InstallXml, AppDataXml))
			{
				PrivateCopyCarsListXml("CarsList_R3E.xml", true);
			}

			// CarsList_rF2.xml
			InstallXml = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_rF2.xml";
			AppDataXml = DIR.APPDATAXMLFOLDER + @"\CarsList_rF2.xml";
			if (!PCUtilDirectoriesAndFiles.FileExists(AppDataXml) ||
				!CheckReadOnly(AppDataXml) || CarsListInstallFolderNew(InstallXml, AppDataXml))
			{
				PrivateCopyCarsListXml("CarsList_rF2.xml", true);
			}

			// The 3 "Custom" CarLists are only copied if the file does not exist
			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\CarsList_AC_Custom.xml"))
			{
				// false leaves Custom and Profile copies writable, so they can be edited and are
				// never overwritten while they exist.
				PrivateCopyCarsListXml("CarsList_AC_Custom.xml", false);
			}

			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\CarsList_AMS2_Custom.xml"))
			{
				PrivateCopyCarsListXml("CarsList_AMS2_Custom.xml", false);
			}

			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\CarsList_rF2_Custom.xml"))
			{
				PrivateCopyCarsListXml("CarsList_rF2_Custom.xml", false);
			}

			// The "ProfileCarLists" are basically backups of the "CarsList" and will
			// only be overwritten if the file does not exist
			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\ProfileCarsList_AC.xml"))
			{
				PrivateCopyCarsListXml("ProfileCarsList_AC.xml", false);
			}

			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\ProfileCarsList_ACC.xml"))
			{
				PrivateCopyCarsListXml("ProfileCarsList_ACC.xml", false);
			}

			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\ProfileCarsList_AMS2.xml"))
			{
				PrivateCopyCarsListXml("ProfileCarsList_AMS2.xml", false);
			}

			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\ProfileCarsList_F1_2021.xml"))
			{
				PrivateCopyCarsListXml("ProfileCarsList_F1_2021.xml", false);
			}

			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\ProfileCarsList_F1_22.xml"))
			{
				PrivateCopyCarsListXml("ProfileCarsList_F1_22.xml", false);
			}

			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\ProfileCarsList_iRacing.xml"))
			{
				PrivateCopyCarsListXml("ProfileCarsList_iRacing.xml", false);
			}

			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\ProfileCarsList_R3E.xml"))
			{
				PrivateCopyCarsListXml("ProfileCarsList_R3E.xml", false);
			}

			if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + @"\ProfileCarsList_rF2.xml"))
			{
				PrivateCopyCarsListXml("ProfileCarsList_rF2.xml", false);
			}
		}


		private void PrivateCreateUpdateFolder()
		{
			// Check to see if Update folder exists.  If not, create it
			if (!PCUtilDirectoriesAndFiles.PathExists(DIR.UPDATEFOLDER))
			{
                // Creating the folder here means later runs always have a place where updated car
                // lists can be dropped.
                _ = PCUtilDirectoriesAndFiles.CreateDirectory(DIR.UPDATEFOLDER);
			}
		}


		/// <summary>
		/// Copy the CarsList.xml file(s) from the Update folder to the AppData\Xml folder
		/// </summary>
		private void PrivateCopyUpdate()
		{
			// Copy to AppData
			if (PCUtilDirectoriesAndFiles.PathExists(DIR.UPDATEFOLDER))
			{
				DirectoryInfo dirInfo = new DirectoryInfo(DIR.UPDATEFOLDER);
				foreach (string Files in Directory.GetFiles(DIR.UPDATEFOLDER))
				{
					// The match is a case-sensitive substring test on the full path, so
					// ProfileCarsList files and names such as "MyCarsList.xml.bak" match too.
					if (Files.Contains(".xml") && Files.Contains("CarsList"))
					{
						// Set read-only flag to false, copy file, and then set back to true.
						// This is needed in case a new version is retro-actively
						// installed over a newer one
						if (PCUtilDirectoriesAndFiles.FileExists(Path.Combine(DIR.APPDATAXMLFOLDER, Path.GetFileName(Files))))
						{
							_ = PCUtilDirectoriesAndFiles.WriteProtection(false, Path.Combine(DIR.APPDATAXMLFOLDER, Path.GetFileName(Files)));
						}

						// The destination may be read-only from an earlier copy, and File.Copy
						// cannot overwrite a read-only file, hence the protection is cleared
						// first.
						File.Copy(Files, Path.Combine(DIR.APPDATAXMLFOLDER, Path.GetFileName(Files)), true);
						// Setting read-only afterwards makes PrivateCheckAndCopyCDAPLLists treat
						// the updated file as managed rather than replacing it as stale.
						_ = PCUtilDirectoriesAndFiles.WriteProtection(true, Path.Combine(DIR.APPDATAXMLFOLDER, Path.GetFileName(Files)));
					}
				}
			}
		}


		/// <summary>
		/// Empties the update folder but keeps the folder itself, so the files just copied are not
		/// applied again on the next start.
		/// </summary>
		private void PrivateClearUpdate()
		{
			if (PCUtilDirectoriesAndFiles.PathExists(DIR.UPDATEFOLDER))
			{
				DirectoryInfo dirInfo = new DirectoryInfo(DIR.UPDATEFOLDER);
				foreach (FileInfo fileInfo in dirInfo.EnumerateFiles())
				{
					fileInfo.Delete();
				}
				foreach (DirectoryInfo dirInfos in dirInfo.EnumerateDirectories())
				{
					dirInfos.Delete(recursive: true);
				}
			}
		}


		/// <summary>
		/// Copy the CustomGameConfig.xml file from the Temp folder to the AppData folder,
		/// or create an empty one there
		/// </summary>
		private void PrivateCreateCustomGameXml()
		{
			// Looks for a copy left in the user's temp folder.
			string SourcePathAndFilename = Path.GetTempPath() + @"\CustomGameConfig.xml";
			string DestinationPathAndFilename = DIR.APPDATAXMLFOLDER + @"\CustomGameConfig.xml";

			// If file exists in the Temp folder, copy it over to AppData folder
			if (PCUtilDirectoriesAndFiles.FileExists(SourcePathAndFilename))
			{
				PCUtilDirectoriesAndFiles.CreateDirectory(DIR.APPDATAXMLFOLDER);
				// If the copy fails, the temp file is kept and the AppData file may still be
				// missing, so the check runs again on the next start.
				if (true == PCUtilDirectoriesAndFiles.Copy(SourcePathAndFilename, DestinationPathAndFilename, true))
				{
					// Only delete the file in the temp folder if it has been
					// successfully copied to the AppData folder.
					PCUtilDirectoriesAndFiles.Delete(SourcePathAndFilename);
				}
			}
			else
			{
				// Else, create an empty file in the AppData folder
				PCUtilDirectoriesAndFiles.CreateDirectory(DIR.APPDATAXMLFOLDER);
				// The file created here is overwritten by the Save below, which writes a
				// declaration and an empty <Config/> root.
				PCUtilDirectoriesAndFiles.CreateFile(DestinationPathAndFilename);

				XElement root_element = new XElement("Config");

				// create xml document
				XDocument xmlFile = new XDocument
				(
					new XDeclaration("1.0", "utf-8", "yes"),
					null,
					root_element
				);
				// save xml file
				xmlFile.Save(DestinationPathAndFilename);
			}
		}


		/// <summary>
		/// Throws for a missing file, which is why callers test existence first.
		/// </summary>
		private Boolean CheckReadOnly(String carsList)
		{
			FileInfo fileinfo = new FileInfo(carsList);
			return fileinfo.IsReadOnly;
		}


		/// <summary>
		/// Copies all CarsList*.xml file from the Installation folder to the AppData folder
		/// These will overwrite any existing file assuming the installation folder takes precedence
		/// </summary>
		private void PrivateCopyCarsListXml(String carsList, Boolean writeProtection)
		{
			// Copies one named file, overwriting any AppData copy. The AppData copy has its write
			// protection cleared first so the overwrite can succeed.
			string InstallationSource = DIR.INSTALLATIONXMLFOLDER + @"\" + carsList;
			string AppdataDestination = DIR.APPDATAXMLFOLDER + @"\" + carsList;

			if (PCUtilDirectoriesAndFiles.FileExists(AppdataDestination))
			{
				_ = PCUtilDirectoriesAndFiles.WriteProtection(false, AppdataDestination);
			}

			_ = PCUtilDirectoriesAndFiles.Copy(InstallationSource, AppdataDestination, true);

			// Protection is only reapplied when requested. Otherwise the file is left writable
			// after the copy.
			if (writeProtection)
			{
				_ = PCUtilDirectoriesAndFiles.WriteProtection(true, AppdataDestination);
			}
		}


		/// <summary>
		/// Walks %LOCALAPPDATA%\VirtualStore for "control" folders, then "xml" folders below them,
		/// then Configuration.xml files below those, and deletes every match. A missing
		/// VirtualStore folder throws, and the catch below logs it.
		/// </summary>
		private void PrivateDeleteVirtualStoreConfiguration()
		{
			try
			{
				string[] Directory1Search = Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\VirtualStore", "control", SearchOption.AllDirectories);
				List<string> Directory2Search = new List<string>();
				foreach (string item in Directory1Search)
				{
					Directory2Search.AddRange(Directory.GetDirectories(item, "xml", SearchOption.AllDirectories));
				}
				List<string> FilesToDelete = new List<string>();
				foreach (string item in Directory2Search)
				{
					FilesToDelete.AddRange(Directory.GetFiles(item, "Configuration.xml", SearchOption.AllDirectories));
				}
				foreach (string item in FilesToDelete)
				{
					_ = PCUtilDirectoriesAndFiles.Delete(item);
					LOGGER.Trace(LOG_LEVEL.ERROR, "DELETED: " + item);
				}
			}
			catch (Exception ex)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::PrivateDeleteVirtualStoreConfiguration | Message: " + ex.Message.ToString());
			}
		}


		/// <summary>
		/// Remove corrupted configuration file from local application data
		/// </summary>
		[SuppressMessage("Design", "CA1031:Do not catch general exception types")]
		[SuppressMessage("Design", "CA1031:Do not catch general exception types")]
		private void PrivateDeleteCorruptUserConfigFile()
		{
			try
			{
				// Opening the per-user configuration forces it to be parsed. A malformed file
				// raises ConfigurationErrorsException, whose Filename names the file to delete so
				// that settings load with defaults.
				_ = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
			}
			catch (ConfigurationErrorsException ex)
			{
				File.Delete(ex.Filename);
			}
		}


		private void PrivateCheckUpdatesIfAvailable()
		{
			// The button stays dimmed and disabled until PrivateVersionCheckFinished turns it back
			// on.
			UpdateButton.IsEnabled = false;
			UpdateButton.Opacity = 0.3;
			m_ThreadVersionChecker.CheckOnStart();
		}


		private void PrivateUnhandledExceptionHandler(object Sender, UnhandledExceptionEventArgs Args)
		{
			Exception e		= (Exception)Args.ExceptionObject;
			// The ?. operators give a null From when the exception has no TargetSite.
			String From		= e?.TargetSite?.ToString();
			Int32 HResult	= e.HResult;
			LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::PrivateUnhandledExceptionHandler | Message: " + e.Message.ToString() + " From: " + From + " HResult " + HResult.ToString(CultureInfo.InvariantCulture));
		}


	/// <summary>
	/// Same as the startup check, but triggered by the button and using CheckOnClick.
	/// </summary>
	private void CheckForUpdates(object sender, RoutedEventArgs e)
	{
		UpdateButton.IsEnabled = false;
		UpdateButton.Opacity = 0.3;
		m_ThreadVersionChecker.CheckOnClick();
	}


		/// <summary>
		/// Raised by the version checker, possibly off the UI thread. The button change is
		/// therefore marshalled through the dispatcher, while the plain properties are set
		/// directly.
		/// </summary>
		private void PrivateVersionCheckFinished(Int16 UpdateStatus, String UpdateZipLinkVelvaLio, String LatestVersionVelvaLio, String UpdateZipLinkDriver, String LatestVersionDriver)
		{
			UiWindowMain.Instance.UpdateStatus = UpdateStatus;
			UiWindowMain.Instance.UpdateZipLinkVelvaLio = UpdateZipLinkVelvaLio;
			UiWindowMain.Instance.UpdateZipLinkDriver = UpdateZipLinkDriver;
			// Background priority lets pending UI work run before the button is turned back on.
			Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                UpdateButton.IsEnabled = true;
                UpdateButton.Opacity = 1.0;
            }));
		}


		/// <summary>
		/// The flyout is found by its position in Flyouts.Items, so reordering the flyouts in XAML
		/// changes which one each button toggles. Each click flips IsOpen.
		/// </summary>
		private void ClientsLaunch(object sender, RoutedEventArgs e)
		{
			// Find the flyout named ClientsFlyout
			Flyout clientsFlyout = this.Flyouts.Items[0] as Flyout;
			clientsFlyout.IsOpen = !clientsFlyout.IsOpen;
		}


		private void SettingsLaunch(object sender, RoutedEventArgs e)
		{
			// Find the flyout named SettingsFlyout
			Flyout settingsFlyout = this.Flyouts.Items[1] as Flyout;
			// Index 1 is expected to be the settings flyout, as the index-based lookup above.
			settingsFlyout.IsOpen = !settingsFlyout.IsOpen;
		}


		private void AboutLaunch(object sender, RoutedEventArgs e)
		{
			// Find the flyout named AboutFlyout
			Flyout aboutFlyout = this.Flyouts.Items[2] as Flyout;
			// Index 2 is expected to be the about flyout.
			aboutFlyout.IsOpen = !aboutFlyout.IsOpen;
		}


		private void SettingLoggingLaunch(object sender, RoutedEventArgs e)
		{
			// Find the flyout named SettingLoggingFlyout
			Flyout settingLoggingFlyout = this.Flyouts.Items[3] as Flyout;
			// Index 3 is expected to be the logging settings flyout.
			settingLoggingFlyout.IsOpen = !settingLoggingFlyout.IsOpen;
		}
	}
}
