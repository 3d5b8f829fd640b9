/// Main Window class.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using FeatureControl;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;

namespace ObriRio
{
    public partial class WindowMain : MetroWindow
    {
        /// <summary>
        /// A single instance is passed to both m_ThreadDeviceWheelMain.Start and
        /// m_ThreadGameTelemetry.Start in PrivateInitialize, so the wheel thread and the telemetry
        /// thread work on the same object. It is created in the constructor, before either thread
        /// starts.
        /// </summary>
        PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;
        /// <summary>
        /// The telemetry thread. PrivateInitialize subscribes its events to the wheel thread and to
        /// the telemetry feed flyout before starting it. PrivateHandleClosing stops it before the
        /// other threads because it is the one raising those events.
        /// </summary>
        PCThreadGameTelemetry m_ThreadGameTelemetry;
        /// <summary>
        /// The wheel thread. It is started and awaited before any telemetry event is wired to it.
        /// Its static _FanalabProfileHandler is both the source of the saved current settings and
        /// the target of the loaded ones.
        /// </summary>
        PCThreadDeviceWheelMain m_ThreadDeviceWheelMain;
        /// <summary>
        /// Built in the constructor from m_DriverVersion, before the startup check, because that
        /// check asks it for the latest driver link. PrivateInitialize starts it later, and the
        /// update button triggers further checks.
        /// </summary>
        PCThreadVersionChecker m_ThreadVersionChecker;
        /// <summary>
        /// Text form of the number returned by PrivateDriverVersionGet.
        /// PrivateIsDriverPackageInstall parses it back to an int to compare it with the minimum
        /// version.
        /// </summary>
        string m_DriverVersion;
        /// <summary>
        /// Starts as false, the field default, before the constructor's registry read.
        /// PrivateHandleContentRendered minimizes the window when it is true.
        /// </summary>
        bool m_RegShouldMinimizeToTrayAtStart;
        /// <summary>
        /// Holds the handle of the named mutex created when no other instance was found. Keeping
        /// the reference in a field keeps the mutex alive while this window exists, so later
        /// launches find it with OpenExisting and stop.
        /// </summary>
        Mutex m_SingleInstanceMutex;

        /// <summary>
        /// Read only by PrivateHandleClosed. When true, the Windows Forms Application.Restart call
        /// starts a new process just before this one shuts down.
        /// </summary>
        public bool RestartFanalab { get; set; }

        /// <summary>
        /// The constructor runs a fixed order. It starts the logger and the exception hook, reads
        /// settings and the driver version, and runs the startup check, which can abort the whole
        /// start. It then prepares the XML files on disk and creates the telemetry object and the
        /// thread objects. Last it builds the UI and wires the window events. The threads are only
        /// created here; they start from the Loaded handler.
        /// </summary>
        public WindowMain()
        {
            // The logger starts first so that every later step, including the unhandled-exception
            // hook below, can write traces.
            LOGGER.Initialize();
            // The handler only logs. An unhandled exception still ends the process after it runs.
            AppDomain.CurrentDomain.UnhandledException += PrivateUnhandledExceptionHandler;
            // Reads a per-user registry value by ref into the minimize-at-start field. It is read
            // before the window exists so the content-rendered handler can act on it.
            PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "MinimizeToTrayAtStart", ref m_RegShouldMinimizeToTrayAtStart);

            // Computed before anything that depends on it. When no matching uninstall entry is
            // found, PrivateDriverVersionGet returns -10, so the field holds the text "-10", not
            // an empty string.
            m_DriverVersion = PrivateDriverVersionGet().ToString();
            // Must exist before PrivateFanaLabStartUpCheck, which calls GetLatestDriverLink on it
            // to build the install prompts.
            m_ThreadVersionChecker = new PCThreadVersionChecker(m_DriverVersion);
            // On a failed check the application is asked to shut down and the constructor returns
            // before InitializeComponent. No controls, threads or window event handlers are set
            // up, so the closing handlers never run for this window.
            if (PrivateFanaLabStartUpCheck() == false)
            {
                Application.Current.Shutdown();
                return;
            }
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "Driver Version     : " + m_DriverVersion);
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "Minimized at Start : " + m_RegShouldMinimizeToTrayAtStart.ToString());
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "Path               : " + AppDomain.CurrentDomain.BaseDirectory);
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "==================================================================================");

            // The order of these steps matters. First the custom game file is ensured and the
            // update folder is created. Its CarsList files are then copied into the app data XML
            // folder and the folder is emptied. Only after that are the CarsList and
            // CurrentSettings files compared with the installation folder.
            PrivateFileCheck();
            PrivateCreateUpdateFolder();
            // Must run before PrivateClearUpdate, which deletes the files this step copies.
            PrivateCopyUpdate();
            PrivateClearUpdate();
            // Runs after the update copy, so lists just delivered through the update folder are
            // compared with the installation copies. Protected files that are not older than the
            // installation copies stay as they are.
            PrivateCheckAndCopyCDALPLists();
            PrivateCheckAndCopyCurrentSettings();

            // The shared telemetry object and both worker threads are created here but not
            // started. They start from the Loaded handler, once the UI exists.
            m_TelemetryDataJsonShared = new PCGameTelemetryDataJsonShared();
            m_ThreadGameTelemetry = new PCThreadGameTelemetry();
            m_ThreadDeviceWheelMain = new PCThreadDeviceWheelMain();
            InitializeComponent();
            // The UI singleton receives this window and becomes the DataContext, so XAML bindings
            // resolve against that singleton rather than the window.
            UiWindowMain.Instance.Initialize(this);
            DataContext = UiWindowMain.Instance;
            // Loaded starts the threads and loads the saved configuration. Closing and Closed
            // together perform an asynchronous shutdown, and Closed waits for _IsClosingIsFinished
            // before ending the process.
            Loaded += PrivateHandleLoading;
            Closing += PrivateHandleClosingAsync;
            Closed += PrivateHandleClosed;
            // ContentRendered fires after the first render, so minimize-at-start happens after the
            // window has been shown once.
            ContentRendered += PrivateHandleContentRendered;

            // Overrides the default tooltip show duration for every DependencyObject to
            // Int32.MaxValue milliseconds, so tooltips stay open while the pointer stays over the
            // element. WPF accepts one metadata override per type, so this must run only once per
            // process.
            ToolTipService.ShowDurationProperty.OverrideMetadata(
             typeof(DependencyObject), new FrameworkPropertyMetadata(Int32.MaxValue));
        }

        /// <summary>
        /// Returns true only when no other instance has created the named mutex and a driver entry
        /// at or above APP.MIN_DRIVER_VERSION exists. Every other path shows a message box and
        /// returns false, and the constructor then shuts the application down. A true result also
        /// removes an unreadable per-user config file.
        /// </summary>
        bool PrivateFanaLabStartUpCheck()
        {
            // check if another instance of the application is already running
            if (PrivateInstanceIsRunningCheck() == true)
            {
                // MessageBoxOptions.ServiceNotification shows the box on the active desktop
                // without an owner window. No window exists yet at this point.
                MessageBox.Show("An instance of FanaLab is already running", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.ServiceNotification);
                return false;
            }

            // check if driver installed
            bool IsMinDriverVersionInstalled = false;
            // There are three outcomes. A false return means no driver entry was found. A true
            // return with the flag still false means the entry is below the minimum. A true return
            // with the flag set means the entry meets the minimum.
            if (!PrivateIsDriverPackageInstall(ref IsMinDriverVersionInstalled))
            {
                // GetLatestDriverLink fills this by ref with the version text shown in the prompt.
                // The returned string is the target opened when the user clicks OK.
                string LatestDriverLinkVersion = "";
                string LatestDriverVersionZip = m_ThreadVersionChecker.GetLatestDriverLink(ref LatestDriverLinkVersion);
                // The OK/Cancel choice only decides whether the link is opened. The method returns
                // false either way, so the application never continues without a driver entry.
                MessageBoxResult DriverInstallMsgResult = MessageBox.Show("Please install Jalnerio Driver Package before using FanaLab. Click ok to get the latest version " + LatestDriverLinkVersion, "FanaLab", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.ServiceNotification);
                if (DriverInstallMsgResult == MessageBoxResult.OK)
                {
                    System.Diagnostics.Process browser = new System.Diagnostics.Process();
                    // UseShellExecute lets the operating system open the target with its default
                    // handler rather than start it as an executable.
                    browser.StartInfo.UseShellExecute = true;
                    browser.StartInfo.FileName = LatestDriverVersionZip;
                    // A failure to open the link is only logged; startup still ends with the false
                    // return below.
                    try
                    {
                        browser.Start();
                    }
                    catch (Exception e)
                    {
                        LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::UpdateBrowserLaunch | Browser.Start() Failed! " + e.Message.ToString());
                    }
                }
                return false;
            }
            else
            {
                // A driver entry was found, but its parsed version is below the minimum or is not
                // a number.
                if (IsMinDriverVersionInstalled == false)
                {
                    string LatestDriverLinkVersion = "";
                    string LatestDriverVersionZip = m_ThreadVersionChecker.GetLatestDriverLink(ref LatestDriverLinkVersion);
                    // This box has only an OK button, so the link is opened whenever the box
                    // closes with OK. It asks for the minimum version taken from
                    // APP.MIN_DRIVER_VERSION.
                    MessageBoxResult DriverInstallMsgResult = MessageBox.Show("Please install Driver Package V" + APP.MIN_DRIVER_VERSION.ToString() + " or higher. Click ok to get the latest version " + LatestDriverLinkVersion, "FanaLab", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.ServiceNotification);
                    if (DriverInstallMsgResult == MessageBoxResult.OK)
                    {
                        System.Diagnostics.Process browser = new System.Diagnostics.Process();
                        browser.StartInfo.UseShellExecute = true;
                        browser.StartInfo.FileName = LatestDriverVersionZip;
                        try
                        {
                            browser.Start();
                        }
                        catch (Exception e)
                        {
                            LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::UpdateBrowserLaunch | Browser.Start() Failed! " + e.Message.ToString());
                        }
                    }
                    // Returns false even when the link opened, so an outdated driver always stops
                    // this start.
                    return false;
                }
            }

            // Reached only after both checks pass. It removes a per-user config file that fails to
            // parse, so the settings system can load again in this run.
            PrivateDeleteCorruptUserConfigFile();

            return true;
        }

        /// <summary>
        /// Because this method is async void, the Loaded handler gets control back at the first
        /// await that does not complete at once, the wheel thread start.
        /// PrivateCheckUpdatesIfAvailable and PrivateLoadCurrentConfig can therefore run before the
        /// telemetry events below are wired and before the telemetry thread starts.
        /// </summary>
        private async void PrivateInitialize()
        {
            // The tray manager receives this window before the game list adds its tray context
            // menu items in the next calls.
            PCTrayManager.Instance.Initialize(this);

            // The three prompt dialogs are taken from this window's XAML resources by key. A
            // renamed or missing key makes this cast or lookup fail.
            PCUiPrompt.Instance.Initialize((CustomDialog)Resources["DialogPrompt"], (CustomDialog)Resources["DialogPromptYesNo"], (CustomDialog)Resources["DialogPromptOk"]);
            PCUiUserControlListboxGames.Instance.TrayManagerContextMenuItemBuild();
            PCUiUserControlListboxGames.Instance.GameListBuild(true, false);
            // The save/load tab lists are built in order: games, then profiles, then cars. The two
            // selection-changed calls that follow run after those lists exist.
            PCUiUserControlTabSaveLoad.Instance.GameListBuild(null);
            PCUiUserControlTabSaveLoad.Instance.ProfileListBuild("");
            PCUiUserControlTabSaveLoad.Instance.CarListBuild();
            PCUiUserControlTabSaveLoad.Instance.ProfileSelectionChanged();
            PCUiUserControlTabSaveLoad.Instance.CarsListSelectionChanged();
            // With this set to false, MahApps dialogs open below the title bar instead of covering
            // it.
            SetValue(ShowDialogsOverTitleBarProperty, false);
            
            try
            {
                // Awaiting Start means the wheel thread is running before any telemetry handler is
                // attached to it. A TaskCanceledException is swallowed, and initialization
                // continues with the event wiring anyway.
                await m_ThreadDeviceWheelMain.Start(m_TelemetryDataJsonShared);
            }
            catch (TaskCanceledException) { }

            // Every subscription is made before m_ThreadGameTelemetry.Start. An event raised
            // before its handler is attached would reach no handler, so the order guarantees no
            // game or telemetry event is lost.
            m_ThreadGameTelemetry.GameDetected += m_ThreadDeviceWheelMain.GameDetected;
            m_ThreadGameTelemetry.GameGeitDetected += m_ThreadDeviceWheelMain.GameGeitDetected;
            m_ThreadGameTelemetry.GameRemoved += m_ThreadDeviceWheelMain.GameRemoved;
            m_ThreadGameTelemetry.GameTelemetryReady += m_ThreadDeviceWheelMain.GameTelemetryReady;
            m_ThreadGameTelemetry.GameTelemetry2Ready += m_ThreadDeviceWheelMain.GameTelemetry2Ready;
            m_ThreadGameTelemetry.GameTelemetryStopped += m_ThreadDeviceWheelMain.GameTelemetryStopped;
            // GameTelemetryReady has two subscribers: the wheel thread and the telemetry feed
            // flyout. They are invoked in the order they were added.
            m_ThreadGameTelemetry.GameTelemetryReady += PCUiUserControlFlyoutTelemetryFeed.Instance.GameTelemetryReady;
            // Receives the same shared telemetry object that the wheel thread got, so both sides
            // work on one instance.
            m_ThreadGameTelemetry.Start(m_TelemetryDataJsonShared);


            // Class handlers apply to every Window in the application, not only this one. The LED
            // tab handler is attached to PreviewMouseLeftButtonUpEvent, so it runs when the left
            // button is released anywhere in any window.
            EventManager.RegisterClassHandler(typeof(Window), Window.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(PCUiUserControlTabLed.Instance.OnPreviewMouseDown));
            // For every TextBox in the application: when an editable box gets keyboard focus while
            // the Tab key is down, all of its text is selected. Tabbing into a field selects its
            // content; clicking into it does not. Read-only boxes are left alone.
            EventManager.RegisterClassHandler(typeof(System.Windows.Controls.TextBox),
                UIElement.GotKeyboardFocusEvent,
                new KeyboardFocusChangedEventHandler(
                    (sender, e) =>
                    {
                        var textBox = sender as System.Windows.Controls.TextBox;
                        if (textBox != null && !textBox.IsReadOnly &&
                          e.KeyboardDevice.IsKeyDown(Key.Tab))
                        {
                            textBox.SelectAll();
                        }
                    }));

            // Version checker
            m_ThreadVersionChecker.VersionCheckFinished += PrivateVersionCheckFinished; 
            // The handler is attached just before Start, so a check finishing right away still
            // reaches PrivateVersionCheckFinished and re-enables the update button.
            m_ThreadVersionChecker.Start();

            // Delete Virtual Store .xml files
            PrivateDeleteVirtualStoreConfiguration();

            // WorkingSet64 is in bytes, and dividing by 1024 gives kilobytes. For example,
            // 52,428,800 bytes is logged as 51200KB.
            long Current_size = System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 / 1024;
            LOGGER.Trace(UInt32.MaxValue, "Memory Usage: " + Current_size.ToString() + "KB");
        }

        /// <summary>
        /// Each Fake method overwrites only the flags it lists on the LED, tuning menu and ITM
        /// singletons; all other flags keep their earlier values. Calling a base fake and then a
        /// wheel fake therefore combines the two. This one also enables the tuning menu
        /// multi-position switch and ITM and sets the DeviceWheelRimIsPVGT flag.
        /// </summary>
        private void FakeCSSPVGT()
        {
            PCUiUserControlTabTuningMenu.Instance.hasMultiPositionSwitch = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBMR = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsGTSWX = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsPVGT = true;
            PCUiUserControlTabITM.Instance.IsITMAvailable = true;
        }


        /// <summary>
        /// Close to FakeCSSPVGT, but RGB rev LEDs are on and ITM is off. It does not touch
        /// DeviceWheelRimIsPVGT or the multi-position switch, so values left by an earlier fake
        /// remain.
        /// </summary>
        private void FakeCSUHV2()
        {
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBMR = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsGTSWX = false;
            PCUiUserControlTabITM.Instance.IsITMAvailable = false;
        }

        /// <summary>
        /// Sets the fullest LED set among the wheel fakes: backlight buttons, flag, display, rev
        /// and RGB LEDs, and brightness support, with DeviceWheelRimIsGTSWX true and ITM available.
        /// </summary>
        private void FakeSWGTXWheel()
        {
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = true;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBMR = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsGTSWX = true;
            PCUiUserControlTabITM.Instance.IsITMAvailable = true;
        }


        /// <summary>
        /// Sets a base with IsPDDBase true, BaseType 994, auto setup available and standard mode
        /// off, along with the rev, flag, display and RGB LED flags. It differs from FakePDDBase
        /// only in BaseType and DeviceName.
        /// </summary>
        private void FakeCSDDBase()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = true;
            PCUiUserControlTabTuningMenu.Instance.IsPDDBase = true;
            PCUiUserControlTabTuningMenu.Instance.DeviceSupported = true;
            PCUiUserControlTabTuningMenu.Instance.BaseType = 994;
            PCUiUserControlTabTuningMenu.Instance.DeviceName = "Faked CS DD or CS DD +";
            PCUiUserControlTabTuningMenu.Instance.IsAutoSetupAvailable = true;
            PCUiUserControlTabTuningMenu.Instance.IsInStandardMode = false;
        }

        /// <summary>
        /// Reports no steering wheel and clears every rim flag it lists. The flag, display and rev
        /// LED support flags stay true, so those capabilities remain set even with no wheel
        /// present.
        /// </summary>
        private void FakeNoWheel()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsBentley = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = false;
        }

        /// <summary>
        /// Sets rev LED support without base rev LEDs, with IsPDDBase false and BaseType 10. No
        /// wheel-rim flag is touched.
        /// </summary>
        private void FakeCSW2Base()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabTuningMenu.Instance.IsPDDBase = false;
            PCUiUserControlTabTuningMenu.Instance.DeviceSupported = true;
            PCUiUserControlTabTuningMenu.Instance.BaseType = 10;
        }

        /// <summary>
        /// Sets a base with its own rev LEDs and DeviceSupported false, so the tuning menu sees the
        /// base as unsupported. BaseType is 11.
        /// </summary>
        private void FakeCSLEBase()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = true;
            PCUiUserControlTabTuningMenu.Instance.IsPDDBase = false;
            PCUiUserControlTabTuningMenu.Instance.DeviceSupported = false;
            PCUiUserControlTabTuningMenu.Instance.BaseType = 11;
        }

        /// <summary>
        /// Like FakeCSLEBase, but the device is supported with BaseType 5, auto setup, standard
        /// mode on, high torque off and a 910 rotation maximum. It also writes two entries of the
        /// static ItemSettings collection: "SETUPIDX" set to 1 and "InStandardMode" set to false.
        /// </summary>
        private void FakeCSLEPS4Base()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = true;
            PCUiUserControlTabTuningMenu.Instance.IsPDDBase = false;
            PCUiUserControlTabTuningMenu.Instance.DeviceSupported = true;
            PCUiUserControlTabTuningMenu.Instance.BaseType = 5;
            PCUiUserControlTabTuningMenu.Instance.DeviceName = "Faked CSL Elite PS4";
            PCUiUserControlTabTuningMenu.Instance.IsAutoSetupAvailable = true;
            PCUiUserControlTabTuningMenu.Instance.IsInStandardMode = true;
            PCUiUserControlTabTuningMenu.Instance.IsOnHighTorqueMode = false;
            PCUiUserControlTabTuningMenu.Instance.SteeringWheelRotationMax = 910;
            PCUiUserControlTabTuningMenu.ItemSettings["SETUPIDX"].IntValue = 1;
            PCUiUserControlTabTuningMenu.ItemSettings["InStandardMode"].BoolValue = false;
        }

        /// <summary>
        /// The same flags as FakeCSDDBase, with BaseType 991 and its own DeviceName.
        /// </summary>
        private void FakePDDBase()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = true;
            PCUiUserControlTabTuningMenu.Instance.IsPDDBase = true;
            PCUiUserControlTabTuningMenu.Instance.DeviceSupported = true;
            PCUiUserControlTabTuningMenu.Instance.BaseType = 991;
            PCUiUserControlTabTuningMenu.Instance.DeviceName = "Faked Podium DD 1 or 2";
            PCUiUserControlTabTuningMenu.Instance.IsAutoSetupAvailable = true;
            PCUiUserControlTabTuningMenu.Instance.IsInStandardMode = false;
        }

        /// <summary>
        /// Shares BaseType 991 with FakePDDBase but sets IsPDDBase false, auto setup off and
        /// standard mode on, and clears both rev LED flags.
        /// </summary>
        private void FakeCSW25Base()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabTuningMenu.Instance.IsPDDBase = false;
            PCUiUserControlTabTuningMenu.Instance.DeviceSupported = true;
            PCUiUserControlTabTuningMenu.Instance.BaseType = 991;
            PCUiUserControlTabTuningMenu.Instance.DeviceName = "Faked CSW 2.5";
            PCUiUserControlTabTuningMenu.Instance.IsAutoSetupAvailable = false;
            PCUiUserControlTabTuningMenu.Instance.IsInStandardMode = true;
            PCUiUserControlTabTuningMenu.Instance.IsOnHighTorqueMode = false;
            PCUiUserControlTabTuningMenu.Instance.SteeringWheelRotationMax = 910;
        }

        /// <summary>
        /// Sets a wheel with rev LEDs, RGB rim LEDs and DeviceWheelRimHasPBME true, without
        /// backlight buttons or brightness control. DeviceWheelRimHasPBMR is not touched, so a
        /// value left by FakeBMRWheel remains.
        /// </summary>
        private void FakeBMEWheel()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = false;
        }

        /// <summary>
        /// Sets a wheel with backlight buttons, brightness control and DeviceWheelRimHasPBMR true.
        /// Flag LEDs and wheel rev LEDs are off, and PBME is cleared.
        /// </summary>
        private void FakeBMRWheel()
        {
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = true;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBMR = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = false;
        }

        /// <summary>
        /// Sets a rim with backlight buttons, rev LEDs and flag LEDs but no brightness control. It
        /// is the only fake here that sets its own rim-type flag to true.
        /// </summary>
        private void FakeBentleyWheel()
        {
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = true;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBMR = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsBentley = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = false;
        }

        /// <summary>
        /// Same as FakeCSW2Base except that the base has its own rev LEDs and BaseType is 12.
        /// </summary>
        private void FakeCSLP4Base()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = true;
            PCUiUserControlTabTuningMenu.Instance.IsPDDBase = false;
            PCUiUserControlTabTuningMenu.Instance.DeviceSupported = true;
            PCUiUserControlTabTuningMenu.Instance.BaseType = 12;
        }

        /// <summary>
        /// Touches only the two rev LED flags. All tuning menu fields keep whatever an earlier fake
        /// or device left.
        /// </summary>
        private void FakeCSWBase()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = true;
        }

        /// <summary>
        /// Sets a wheel with rev and RGB rim LEDs and DeviceWheelRimIsRForm true. Backlight buttons
        /// and brightness control are off.
        /// </summary>
        private void FakeFWheel()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsBentley = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = false;
        }

        /// <summary>
        /// Differs from FakeFWheel by setting DeviceWheelRimRevLedThree true and
        /// DeviceWheelRimIsRForm false. RGB rim LEDs stay on.
        /// </summary>
        private void Fake3LedWheel()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsBentley = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = true;
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = false;
        }


        /// <summary>
        /// The only fake that reports a wheel present together with DeviceWheelBaseHasRevLeds true.
        /// RGB rim LEDs and flag LEDs are off.
        /// </summary>
        private void FakeGenericWheel()
        {
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelOrWheelBaseSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelPresent = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsFlagLed = false;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsLedDisplay = true;
            PCUiUserControlTabLed.Instance.DeviceSteeringWheelSupportsRevLed = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseHasRevLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelBaseSupportsRGBLeds = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasBacklightButtons = false;
            PCUiUserControlTabLed.Instance.DeviceWheelHasRevLeds = true;
            PCUiUserControlTabLed.Instance.DeviceWheelLedBrightnessSupported = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBME = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsRForm = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimIsBentley = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedRGB = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedSingle = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimRevLedThree = false;
            PCUiUserControlTabLed.Instance.DeviceWheelRimSupportsBacklightButtons = false;
        }

        /// <summary>
        /// Toggles the first flyout. The four flyout handlers depend on the XAML order of
        /// Flyouts.Items, indexes 0 to 3, so reordering the flyouts in XAML changes which button
        /// opens which panel. An item that is not a Flyout gives null here, and the next line
        /// throws.
        /// </summary>
        private void ClientsLaunch(object sender, System.Windows.RoutedEventArgs e)
        {
            bool result;
            Flyout flyout = Flyouts.Items[0] as Flyout;
            result = flyout.IsOpen;
            flyout.IsOpen = !result;
        }

        /// <summary>
        /// Toggles the flyout at index 1 of Flyouts.Items.
        /// </summary>
        private void SettingsLaunch(object sender, System.Windows.RoutedEventArgs e)
        {
            bool result;
            Flyout flyout = Flyouts.Items[1] as Flyout;
            result = flyout.IsOpen;
            flyout.IsOpen = !result;
        }

        /// <summary>
        /// The button stays disabled and dimmed until PrivateVersionCheckFinished re-enables it,
        /// which blocks a second check while one is running. If the checker never raises
        /// VersionCheckFinished, the button stays disabled.
        /// </summary>
        private void CheckForUpdates(object sender, System.Windows.RoutedEventArgs e)
        {
            UpdateButton.IsEnabled = false;
            UpdateButton.Opacity = 0.3; ;

            m_ThreadVersionChecker.CheckOnClick();
        }

        /// <summary>
        /// Handles VersionCheckFinished. It copies the status and both download links into the UI
        /// singleton, then restores the update button. Only the button changes are posted through
        /// the dispatcher, at Background priority, so the checker may raise this from its own
        /// thread. The three singleton assignments run on whichever thread raised the event.
        /// </summary>
        private void PrivateVersionCheckFinished(short UpdateStatus, string UpdateZipLinkFanaLab, string LatestVersionFanaLab, string UpdateZipLinkDriver, string LatestVersionDriver)
        {
            UiWindowMain.Instance.UpdateStatus = UpdateStatus;
            UiWindowMain.Instance.UpdateZipLinkFanaLab = UpdateZipLinkFanaLab;
            UiWindowMain.Instance.UpdateZipLinkDriver = UpdateZipLinkDriver;

            Application.Current.Dispatcher.BeginInvoke(
              System.Windows.Threading.DispatcherPriority.Background,
              new Action(() =>
              {
                  UpdateButton.IsEnabled = true;
                  UpdateButton.Opacity = 1;
              }));
        }

        /// <summary>
        /// Toggles the flyout at index 2 of Flyouts.Items.
        /// </summary>
        private void AboutLaunch(object sender, System.Windows.RoutedEventArgs e)
        {
            bool result;
            Flyout flyout = Flyouts.Items[2] as Flyout;
            result = flyout.IsOpen;
            flyout.IsOpen = !result;
        }

        /// <summary>
        /// Toggles the flyout at index 3 of Flyouts.Items.
        /// </summary>
        private void SettingLoggingLaunch(object sender, System.Windows.RoutedEventArgs e)
        {
            bool result;
            Flyout flyout = Flyouts.Items[3] as Flyout;
            result = flyout.IsOpen;
            flyout.IsOpen = !result;
        }

        /// <summary>
        /// The named mutex marks a running instance across processes. If OpenExisting succeeds,
        /// another process already created it; the handle it returns is not kept.
        /// </summary>
        bool PrivateInstanceIsRunningCheck()
        {
            try
            {
                Mutex.OpenExisting("_PODIUMSUITESERVER_");
                LOGGER.Trace(LOG_LEVEL.INFO, "WindowMain::PrivateInstanceIsRunningCheck Trying to open mutex (_PODIUMSUITESERVER_)");
            }
            catch (Exception) // no instance is running when the mutex does not exist
            {
                // Every exception is treated as "no instance", not only a missing mutex. The mutex
                // is created unowned because only its existence is checked. It is stored in
                // m_SingleInstanceMutex so it lives as long as this window.
                m_SingleInstanceMutex = new Mutex(false, "_PODIUMSUITESERVER_");
                LOGGER.Trace(LOG_LEVEL.INFO, "WindowMain::PrivateInstanceIsRunningCheck No instance found");
                return false;
            }

            LOGGER.Trace(LOG_LEVEL.INFO, "WindowMain::PrivateInstanceIsRunningCheck Instance found, already running");
            return true;
        }


        /// <summary>
        /// Returns whether a driver entry was found. Through the ref flag, it reports whether that
        /// entry's version meets APP.MIN_DRIVER_VERSION.
        /// </summary>
        bool PrivateIsDriverPackageInstall(ref bool IsMinDriverVersionInstalled)
        {
            // Reset first, so the flag is false on every return path unless the comparison below
            // sets it.
            IsMinDriverVersionInstalled = false;

            // No driver installed
            if (m_DriverVersion == "")
            {
                // Only an empty version string takes this path. The -10 that
                // PrivateDriverVersionGet returns when nothing is found is not empty.
                return false;
            }
            // The version text is parsed and compared as a number. For example, 453 and 1000
            // meet the minimum, while 452 does not.
            if (int.TryParse(m_DriverVersion, out int installedDriverVersion) && installedDriverVersion >= APP.MIN_DRIVER_VERSION)
            {
                // A version text that is not numeric fails TryParse and leaves the flag false,
                // while the method still returns true.
                IsMinDriverVersionInstalled = true;
            }
            return true;
        }

        /// <summary>
        /// Searches the 64-bit LocalMachine uninstall list for the first subkey whose DisplayName
        /// equals the package name. It splits that entry's DisplayVersion on dots, joins the second
        /// and third parts as text, parses the result and subtracts 10. Example: "1.4.63" gives "4"
        /// + "63" = "463", parsed as 463 and returned as 453.
        /// </summary>
        int PrivateDriverVersionGet()
        {
            int driverVersion = 0;
            string Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            try
            {
                // The Registry64 view is opened explicitly, so a 32-bit process reads the 64-bit
                // uninstall list rather than the redirected 32-bit one.
                using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    using (RegistryKey subkey = rk.OpenSubKey(Key))
                    {
                        // Subkeys are scanned in the order the registry returns them, and the
                        // first match ends the scan.
                        string[] subKeyNames = subkey.GetSubKeyNames();
                        foreach (string subKeyName in subKeyNames)
                        {
                            // String.Equals here is ordinal, so only an exact, case-sensitive
                            // DisplayName matches.
                            if (subkey.OpenSubKey(subKeyName).GetValue("DisplayName") != null && subkey.OpenSubKey(subKeyName).GetValue("DisplayName").ToString().Equals("JALNERIO driver package"))
                            {
                                string[] Version = subkey.OpenSubKey(subKeyName).GetValue("DisplayVersion").ToString().Split('.');
                                if (Version.Length == 0)
                                {
                                    break;
                                }

                                // If TryParse fails, driverVersion is 0, so the method returns
                                // -10.
                                int.TryParse(Version[1] + Version[2], out driverVersion);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, for example a missing uninstall key or a DisplayVersion
                // with fewer than three parts. driverVersion then keeps the value it had.
                LOGGER.Trace(LOG_LEVEL.ERROR, "WindowMain::PrivateIsDriverPackageInstall failed! " + ex.ToString());
            }

            // The subtraction applies on every path. No match, or an exception before parsing,
            // gives 0 - 10 = -10.
            return driverVersion - 10;
        }

        /// <summary>
        /// Loaded runs initialization, then the startup update check, then the saved configuration
        /// load. PrivateInitialize returns at its first pending await, so the last two can run
        /// before the telemetry thread is started.
        /// </summary>
        private void PrivateHandleLoading(object sender, EventArgs e)
        {
            PrivateInitialize();
            PrivateCheckUpdatesIfAvailable();
            PrivateLoadCurrentConfig();
        }

        /// <summary>
        /// Runs on a thread-pool thread through PrivateHandleClosingAsync. It first stops the
        /// telemetry thread, which raises the events the wheel thread handles, then the wheel
        /// thread, then the version checker. Each stop is RequestExit followed by a blocking Wait,
        /// so each thread has ended before the next is asked to stop.
        /// </summary>
        private void PrivateHandleClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_ThreadGameTelemetry.IsRunning() == true)
            {
                m_ThreadGameTelemetry.RequestExit(false);
                m_ThreadGameTelemetry.Wait();
            }

            if (m_ThreadDeviceWheelMain.IsRunning() == true)
            {
                m_ThreadDeviceWheelMain.RequestExit();//DO NOT AWAIT, WILL DEADLOCK UI
                m_ThreadDeviceWheelMain.Wait();
            }

            if (m_ThreadVersionChecker.IsRunning() == true)
            {
                m_ThreadVersionChecker.RequestExit();
                m_ThreadVersionChecker.Wait();
            }

            // Runs only after all threads have stopped, so it does not overlap with the wheel
            // thread's work.
            PCXmlFileWheelSettings.PwsRecommendedProfileDuplicateLocally(0, 0);
            PCUiUserControlTabSaveLoad.Instance.ProfileListWidthSaveToRegistry();

            long Current_size = System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 / 1024;
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "Memory Usage: " + Current_size.ToString() + "KB");
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "=======================Fanalab EXIT=======================");
            // Disposes the tray manager; this is the last cleanup step before the flag is set.
            PCTrayManager.Instance.Dispose();


            // Set as the very last step. PrivateHandleClosed polls this flag before restarting or
            // shutting the application down.
            _IsClosingIsFinished = true;
        }
        /// <summary>
        /// The Closing handler. Control returns to WPF at the await without setting e.Cancel, so
        /// the window keeps closing and Closed can fire while thread shutdown is still running.
        /// That is why PrivateHandleClosed waits for _IsClosingIsFinished.
        /// </summary>
        protected async void PrivateHandleClosingAsync(object sender, CancelEventArgs e)
        {
            try
            {
                // The blocking waits run off the UI thread, so the UI thread stays free to pump
                // messages. Execution resumes on the UI thread through the captured context.
                await Task.Run(() => PrivateHandleClosing(this, e));
            }
            catch (Exception es)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Error in OnClosing while closing Threads: " + es.ToString());
            }


            try
            {
                // Saved only after the threads have stopped, so the profile handler no longer
                // changes while it is being written. Errors are logged, and closing continues.
                PrivateSaveCurrentConfig();
            }
            catch (Exception es)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Error in OnClosing while current config files: " + es.ToString());
            }

            // Logging ends here. Nothing after this point in the close path can write traces.
            LOGGER.Uninitialize();
            // base.OnClosing raises the Closing event again, so the handler detaches itself first
            // and does not run a second time.
            Closing -= PrivateHandleClosingAsync;
            base.OnClosing(e);
        }

        /// <summary>
        /// The Closed handler waits in 1000 ms steps until PrivateHandleClosing has set the flag,
        /// so up to about one second can pass after the shutdown work ends. It then restarts if
        /// RestartFanalab is true, and shuts the application down.
        /// </summary>
        private async void PrivateHandleClosed(object sender, EventArgs e)
        {
            while (_IsClosingIsFinished == false)
            {
                await Task.Delay(1000);
            }


            if (RestartFanalab)
            {
                // Restart starts a new process; the Shutdown call below still ends this one.
                System.Windows.Forms.Application.Restart();
            }

            Application.Current.Shutdown();
        }

        private void PrivateHandleContentRendered(object sender, EventArgs e)
        {
            // The current state is checked so the window is only minimized when it is not already
            // minimized.
            if (m_RegShouldMinimizeToTrayAtStart == true && this.WindowState != WindowState.Minimized)
            {
                this.WindowState = WindowState.Minimized;
            }
        }

        #region File operations
        /// <summary>
        /// This function checks the that the CustomeGameConfiguration file exos
        /// if it does not a new file will be copied
        /// or the temproary xml file from an FVis update session will be used.
        /// If no such file exists a new xml file will be created
        /// </summary>
        private void PrivateFileCheck()
        {
            // Only a missing file leads to creation. An existing file is never touched, and any
            // exception is logged so startup continues.
            try
            {
                //if this file exists nothing has to happen
                if (!PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\CustomGameConfig.xml"))
                {
                    //the file does not exist --> check for a temporary file from an FVis update (which backupped the changes) and use this otherwise create a new file
                    PrivateCreateCustomGameXml();
                }
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "MainWindow::PrivateFileCheck(): exception thrown: " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Check if CarsList xxx is outdated
        /// </summary>
        private bool CarsListInstallFolderNew(string InstallXml, string AppDataXml)
        {
            // Get creation time
            DateTime InstallationCreationTime = new DateTime();
            DateTime AppDataCreationTime = new DateTime();
            // Both creation-time values start as DateTime's default before the utility fills them;
            // the decision below does not use them.
            PCUtilDirectoriesAndFiles.GetCreationTime(InstallXml, ref InstallationCreationTime);
            PCUtilDirectoriesAndFiles.GetCreationTime(AppDataXml, ref AppDataCreationTime);

            // Get updated time
            DateTime InstallationUpdateTime = new DateTime();
            DateTime AppDataUpdateTime = new DateTime();
            // Both update-time values also start at DateTime's default, and the utility fills them
            // for each path.
            PCUtilDirectoriesAndFiles.GetUpdateTime(InstallXml, ref InstallationUpdateTime);
            PCUtilDirectoriesAndFiles.GetUpdateTime(AppDataXml, ref AppDataUpdateTime);


            // Returns true only when the installation copy was updated strictly later than the app
            // data copy. Equal times keep the app data file.
            if (InstallationUpdateTime > AppDataUpdateTime)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// If any of the CDALP .xml files are missing in the proper folder, copy from the installation folder 
        /// </summary>
        private void PrivateCheckAndCopyCDALPLists()
        {
            // Every check shares this one try. An exception in any block skips all later blocks
            // and is logged once.
            try
            {
                //AC
                string InstallationCarsListAC = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_AC.xml";
                string AppDataCarsListAC = DIR.APPDATAXMLFOLDER + "\\CarsList_AC.xml";
                // A shipped list is recopied when the app data file is missing, is not read-only,
                // or is older than the installation copy. Copies are made read-only, so a writable
                // file counts as edited or unprotected and is replaced. FileExists is tested first
                // and || short-circuits, so the other two checks only see existing files.
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListAC)) || (CheckReadOnly(AppDataCarsListAC) == false) || CarsListInstallFolderNew(InstallationCarsListAC, AppDataCarsListAC))
                {
                    // Passing true re-applies write protection after the copy, so the next start
                    // sees the file as read-only and, unless the installation copy is newer,
                    // leaves it alone.
                    PrivateCopyCarsListXml("CarsList_AC.xml", true);
                }


                //ACC
                string InstallationCarsListACC = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_ACC.xml";
                string AppDataCarsListACC = DIR.APPDATAXMLFOLDER + "\\CarsList_ACC.xml";
                // The same three-way test as for the other shipped lists, applied to this list's
                // pair of paths.
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListACC)) || (CheckReadOnly(AppDataCarsListACC) == false) || CarsListInstallFolderNew(InstallationCarsListACC, AppDataCarsListACC))
                {
                    PrivateCopyCarsListXml("CarsList_ACC.xml", true);
                }

                //AMS2
                string InstallationCarsListAMS2 = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_AMS2.xml";
                string AppDataCarsListAMS2 = DIR.APPDATAXMLFOLDER + "\\CarsList_AMS2.xml";
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListAMS2)) || (CheckReadOnly(AppDataCarsListAMS2) == false) || CarsListInstallFolderNew(InstallationCarsListAMS2, AppDataCarsListAMS2))
                {
                    PrivateCopyCarsListXml("CarsList_AMS2.xml", true);
                }

                //RF2021
                string InstallationCarsListRF2021 = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_F1_2021.xml";
                string AppDataCarsListRF2021 = DIR.APPDATAXMLFOLDER + "\\CarsList_F1_2021.xml";

                // The same three-way test, for this list's pair of paths.
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListRF2021)) || (CheckReadOnly(AppDataCarsListRF2021) == false) || CarsListInstallFolderNew(InstallationCarsListRF2021, AppDataCarsListRF2021))
                {
                    PrivateCopyCarsListXml("CarsList_F1_2021.xml", true);
                }

                //RF22
                string InstallationCarsListRF22 = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_F1_22.xml";
                string AppDataCarsListRF22 = DIR.APPDATAXMLFOLDER + "\\CarsList_F1_22.xml";

                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListRF22)) || (CheckReadOnly(AppDataCarsListRF22) == false) || CarsListInstallFolderNew(InstallationCarsListRF22, AppDataCarsListRF22))
                {
                    PrivateCopyCarsListXml("CarsList_F1_22.xml", true);
                }

                //RF23
                string InstallationCarsListRF23 = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_F1_23.xml";
                string AppDataCarsListRF23 = DIR.APPDATAXMLFOLDER + "\\CarsList_F1_23.xml";

                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListRF23)) || (CheckReadOnly(AppDataCarsListRF23) == false) || CarsListInstallFolderNew(InstallationCarsListRF23, AppDataCarsListRF23))
                {
                    PrivateCopyCarsListXml("CarsList_F1_23.xml", true);
                }

                //RF24
                string InstallationCarsListRF24 = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_F1_24.xml";
                string AppDataCarsListRF24 = DIR.APPDATAXMLFOLDER + "\\CarsList_F1_24.xml";

                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListRF24)) || (CheckReadOnly(AppDataCarsListRF24) == false) || CarsListInstallFolderNew(InstallationCarsListRF24, AppDataCarsListRF24))
                {
                    PrivateCopyCarsListXml("CarsList_F1_24.xml", true);
                }

                //RF25
                string InstallationCarsListRF25 = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_F1_25.xml";
                string AppDataCarsListRF25 = DIR.APPDATAXMLFOLDER + "\\CarsList_F1_25.xml";

                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListRF25)) || (CheckReadOnly(AppDataCarsListRF25) == false) || CarsListInstallFolderNew(InstallationCarsListRF25, AppDataCarsListRF25))
                {
                    PrivateCopyCarsListXml("CarsList_F1_25.xml", true);
                }


                //IRACING
                string InstallationCarsListIRacing = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_iRacing.xml";
                string AppDataCarsListIRacing = DIR.APPDATAXMLFOLDER + "\\CarsList_iRacing.xml";
                // The same three-way test for this list; a writable app data copy is always
                // replaced.
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListIRacing)) || (CheckReadOnly(AppDataCarsListIRacing) == false) || CarsListInstallFolderNew(InstallationCarsListIRacing, AppDataCarsListIRacing))
                {
                    PrivateCopyCarsListXml("CarsList_iRacing.xml", true);
                }

                //R3E
                string InstallationCarsListR3E = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_R3E.xml";
                string AppDataCarsListR3E = DIR.APPDATAXMLFOLDER + "\\CarsList_R3E.xml";
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListR3E)) || (CheckReadOnly(AppDataCarsListR3E) == false) || CarsListInstallFolderNew(InstallationCarsListR3E, AppDataCarsListR3E))
                {
                    PrivateCopyCarsListXml("CarsList_R3E.xml", true);
                }

                //RF2
                string InstallationCarsListRF2 = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_rF2.xml";
                string AppDataCarsListRF2 = DIR.APPDATAXMLFOLDER + "\\CarsList_rF2.xml";
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListRF2)) || (CheckReadOnly(AppDataCarsListRF2) == false) || CarsListInstallFolderNew(InstallationCarsListRF2, AppDataCarsListRF2))
                {
                    PrivateCopyCarsListXml("CarsList_rF2.xml", true);
                }

                //LMU
                string InstallationCarsListLMU = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_LMU.xml";
                string AppDataCarsListLMU = DIR.APPDATAXMLFOLDER + "\\CarsList_LMU.xml";
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListLMU)) || (CheckReadOnly(AppDataCarsListLMU) == false) || CarsListInstallFolderNew(InstallationCarsListLMU, AppDataCarsListLMU))
                {
                    PrivateCopyCarsListXml("CarsList_LMU.xml", true);
                }

                //WRC23
                string InstallationCarsListWRC23 = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_WRC_23.xml";
                string AppDataCarsListWRC23 = DIR.APPDATAXMLFOLDER + "\\CarsList_WRC_23.xml";
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListWRC23)) || (CheckReadOnly(AppDataCarsListWRC23) == false) || CarsListInstallFolderNew(InstallationCarsListWRC23, AppDataCarsListWRC23))
                {
                    PrivateCopyCarsListXml("CarsList_WRC_23.xml", true);
                    // Runs only right after this list is recopied. On a first run the matching
                    // profile list is only copied further down, so CorrectProfileCarsListXml finds
                    // no profile file yet and changes nothing.
                    CorrectProfileCarsListXml();
                }

                //FM
                string InstallationCarsListFM = DIR.INSTALLATIONXMLFOLDER + "\\CarsList_FM.xml";
                string AppDataCarsListFM = DIR.APPDATAXMLFOLDER + "\\CarsList_FM.xml";
                if ((false == PCUtilDirectoriesAndFiles.FileExists(AppDataCarsListFM)) || (CheckReadOnly(AppDataCarsListFM) == false) || CarsListInstallFolderNew(InstallationCarsListFM, AppDataCarsListFM))
                {
                    PrivateCopyCarsListXml("CarsList_FM.xml", true);
                }

                // Custom and profile lists are copied only when missing, and without write
                // protection. User edits to them survive later starts and newer installation
                // copies.
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\CarsList_AC_Custom.xml"))
                {
                    PrivateCopyCarsListXml("CarsList_AC_Custom.xml", false);
                }

                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\CarsList_AMS2_Custom.xml"))
                {
                    PrivateCopyCarsListXml("CarsList_AMS2_Custom.xml", false);
                }

                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\CarsList_rF2_Custom.xml"))
                {
                    PrivateCopyCarsListXml("CarsList_rF2_Custom.xml", false);
                }

                // The profile lists follow the same copy-if-missing rule, one file each, with no
                // write protection.
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_AC.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_AC.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_ACC.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_ACC.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_AMS2.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_AMS2.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_2021.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_F1_2021.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_22.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_F1_22.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_23.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_F1_23.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_24.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_F1_24.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_F1_25.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_F1_25.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_iRacing.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_iRacing.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_R3E.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_R3E.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_rF2.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_rF2.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_LMU.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_LMU.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_WRC_23.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_WRC_23.xml", false);
                }
                if (false == PCUtilDirectoriesAndFiles.FileExists(DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_FM.xml"))
                {
                    PrivateCopyCarsListXml("ProfileCarsList_FM.xml", false);
                }
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "MainWindow::PrivateCheckAndCopyCDAPLLists(): exception thrown: " + e.Message.ToString());
            }
        }

        /// <summary>
        /// If any of the CDALPCarsLists are not up to date, correct profile carline
        /// </summary>
        private void CorrectProfileCarsListXml()
        {
            string MyWRC23CarsList = DIR.APPDATAXMLFOLDER + "\\CarsList_WRC_23.xml";
            string MyWRC23ProfileCarsList = DIR.APPDATAXMLFOLDER + "\\ProfileCarsList_WRC_23.xml";

            // The cars list is loaded even when the profile file is absent. A failed load throws
            // back to the caller's try, which skips the remaining checks there.
            XElement MyWRC23CarsListLoadSave = XDocument.Load(MyWRC23CarsList).Root;

            if (File.Exists(MyWRC23ProfileCarsList))
            {
                XDocument doc = XDocument.Load(MyWRC23ProfileCarsList);

                // Descendants returns nested elements at every depth, not only direct children,
                // for both documents.
                List<XElement> ElementsXmlFile = doc.Root.Descendants().ToList();
                List<XElement> ElementsXmlLoadSave = MyWRC23CarsListLoadSave.Descendants().ToList();

                foreach (var item in ElementsXmlFile)
                {
                    // XAttribute.ToString returns the name and the quoted value, such as
                    // CarName="X", so two elements match exactly when their CarName values are
                    // equal. An element without CarName makes Attribute return null, and this call
                    // then throws.
                    string attributeItem = item.Attribute("CarName").ToString();
                    foreach (var item2 in ElementsXmlLoadSave)
                    {
                        string attributeItem2 = item2.Attribute("CarName").ToString();

                        // Each match renames the profile element to the cars-list element's name.
                        // With several matches the last one wins. The profile element's attributes
                        // and children are kept.
                        if (attributeItem2 == attributeItem)
                        {
                            //replace
                            item.Name = item2.Name;
                        }
                    }
                }

                // Writes the renamed elements back to the same profile file.
                doc.Save(MyWRC23ProfileCarsList);
            }
        }

        /// <summary>
        /// Copies CurrentSettings from the installation folder when it is missing or its config version differs
        /// </summary>
        private void PrivateCheckAndCopyCurrentSettings()
        {
            string InstallationCurrentSettings = DIR.INSTALLATIONXMLFOLDER + "\\CurrentSettings.xml";
            string AppDataCurrentSettings = DIR.APPDATAXMLFOLDER + "\\CurrentSettings.xml";
            // When the app data file is missing, the installed copy is used and no version
            // comparison is made.
            if (false == PCUtilDirectoriesAndFiles.FileExists(AppDataCurrentSettings))
            {
                PrivateCopyCurrentSettings();
                return;
            }

            string InstallationConfigVersion = "";
            string AppDataConfigVersion = "";

            // ConfigVersionGet reads each file's version through an out parameter.
            PCUtilDirectoriesAndFiles.ConfigVersionGet(InstallationCurrentSettings, out InstallationConfigVersion);
            PCUtilDirectoriesAndFiles.ConfigVersionGet(AppDataCurrentSettings, out AppDataConfigVersion);

            // Any difference in version text, older or newer, replaces the app data file and
            // discards its saved settings. Example: "2.0" against "2.1" triggers a copy; equal
            // strings keep the user's file.
            if (InstallationConfigVersion != AppDataConfigVersion)
            {
                PrivateCopyCurrentSettings();
            }
        }

        /// <summary>
        /// Writes the current feature properties as a Settings root with one child element per
        /// feature, each holding JSON. The element names must match the ones the loaders look up:
        /// FlagLed, RevLedBase, RevLedWheel, DisplayLedProfile, VibrationProfile, ITMProfile,
        /// FFBProfile and ButtonLedProfile.
        /// </summary>
        private void PrivateSaveCurrentConfig()
        {
            string MyCurrentSettings = DIR.APPDATAXMLFOLDER + "\\CurrentSettings.xml";

            // The directory is created before the file, so a first run with no XML folder still
            // saves.
            PCUtilDirectoriesAndFiles.CreateDirectory(DIR.APPDATAXMLFOLDER);

            XElement LoadSave = new XElement(
            "Settings",
                new XAttribute("Version", "2.0"));


            PCUtilDirectoriesAndFiles.CreateFile(MyCurrentSettings);


            // Reads the static handler on the wheel thread type. In the close path this runs after
            // that thread has stopped.
            FeatureControl.FeaturePropertyAggregation TempProperty = PCThreadDeviceWheelMain._FanalabProfileHandler.FeaturePropertyGet();

            // These calls fix the order of children in the file. The loaders look each element up
            // by the same fixed names.
            CurrentConfigSaveFlagLeds(LoadSave, TempProperty);
            CurrentConfigSaveRevLedsBase(LoadSave, TempProperty);
            CurrentConfigSaveRevLedsWheel(LoadSave, TempProperty);
            CurrentConfigSaveDsiplayLedProfile(LoadSave, TempProperty);
            CurrentConfigSaveVibrationProfile(LoadSave, TempProperty);
            CurrentConfigSaveITMProfile(LoadSave, TempProperty);
            CurrentConfigSaveFFBProfile(LoadSave, TempProperty);
            CurrentConfigSaveButtonLedProfile(LoadSave, TempProperty);


            XDocument doc = new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                null,
                LoadSave);

            // Saves the new document over the file created above, replacing any earlier content.
            doc.Save(MyCurrentSettings);
            return;

        }

        /// <summary>
        /// Builds an empty aggregation and fills each member whose element parses to a non-null
        /// profile. The result goes to the profile handler in one call, and members with a missing
        /// or unparsable element stay null. A missing or malformed file, or an exception in any
        /// loader, skips the whole set and is only logged.
        /// </summary>
        private void PrivateLoadCurrentConfig()
        {
            string MyCurrentSettings = DIR.APPDATAXMLFOLDER + "\\CurrentSettings.xml";
            XDocument doc = null;
            try
            {
                doc = XDocument.Load(MyCurrentSettings);
                // All seven constructor arguments are null, so only what the file provides is
                // filled in.
                FeatureControl.FeaturePropertyAggregation tempProperties = new FeatureControl.FeaturePropertyAggregation(null, null, null, null, null, null, null);

                CurrentConfigLoadDisplayLedProfile(doc.Root, ref tempProperties);
                CurrentConfigLoadFlagLeds(doc.Root, ref tempProperties);
                CurrentConfigLoadRevLedBaseProfile(doc.Root, ref tempProperties);
                CurrentConfigLoadRevLedWheelProfile(doc.Root, ref tempProperties);
                CurrentConfigLoadITMProfile(doc.Root, ref tempProperties);
                CurrentConfigLoadVibrationProfile(doc.Root, ref tempProperties);
                CurrentConfigLoadFFBProfile(doc.Root, ref tempProperties);
                CurrentConfigLoadButtonLedProfile(doc.Root, ref tempProperties);

                // One FeaturePropertySet call hands over the whole set at once instead of one
                // feature at a time.
                PCThreadDeviceWheelMain._FanalabProfileHandler.FeaturePropertySet(tempProperties);
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCXmlFileWheelSettings::Load | XDocument.Load Failed! " + e.Message.ToString());
            }
        }

        
        /// <summary>
        /// Every loader follows one pattern. It parses the named element's JSON, and only when that
        /// gives an object, sets its game id pair to -1, -1 and stores it in the aggregation passed
        /// by ref.
        /// </summary>
        private void CurrentConfigLoadFlagLeds(XElement xElement, ref FeaturePropertyAggregation Property)
        {
            FlagLedsProfile FlagLedsProfile = FeaturePropertyUtilJsonParser.FlagLedsFromJson(PCBehaviorXMLUtility.GetJsonElement(xElement, "FlagLed"));
            if (FlagLedsProfile != null)
            {
                FlagLedsProfile.SetGameId(-1, -1);
                Property.FlagLedCopySet = FlagLedsProfile;
            }
        }

        private void CurrentConfigLoadDisplayLedProfile(XElement xElement, ref FeaturePropertyAggregation Property)
        {
            FeatureControl.DisplayLedProfile DisplayLedProfile = FeaturePropertyUtilJsonParser.DisplayLedProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(xElement, "DisplayLedProfile"));
            if (DisplayLedProfile != null)
            {
                DisplayLedProfile.SetGameId(-1, -1);
                Property.DisplayLedCopySet = DisplayLedProfile;
            }
        }

        private void CurrentConfigLoadITMProfile(XElement xElement, ref FeaturePropertyAggregation Property)
        {          
            ITMProfile ITMProfile = FeaturePropertyUtilJsonParser.ITMProfileFromJSON(PCBehaviorXMLUtility.GetJsonElement(xElement, "ITMProfile"));
            if (ITMProfile != null)
            {
                ITMProfile.SetGameId(-1, -1);
                Property.ITMProfileCopySet = ITMProfile;
            }
        }

        /// <summary>
        /// Every saver follows one pattern. It serializes one property of the aggregation to JSON,
        /// wraps it in an element with a fixed name and appends that element to the Settings root.
        /// </summary>
        private void CurrentConfigSaveVibrationProfile(XElement xElement, FeatureControl.FeaturePropertyAggregation Property)
        {
            string VibrationProfileJson = FeatureControl.FeaturePropertyUtilJsonParser.VibrationProfileToJson(Property.VibrationCopyGet);
            XElement VibrationProfileXML = PCBehaviorXMLUtility.GetXElement("VibrationProfile", VibrationProfileJson);
            xElement.Add(VibrationProfileXML);
        }

        private void CurrentConfigSaveDsiplayLedProfile(XElement xElement, FeatureControl.FeaturePropertyAggregation Property)
        {
            FeatureControl.DisplayLedProfile MyDisplayLedProfile = Property.DisplayLedCopyGet;
            // The enabled and supported flags are forced to true before serializing, so the stored
            // display profile always has both set.
            MyDisplayLedProfile.IsEnabled = true;
            MyDisplayLedProfile.IsSupported = true;

            string DisplayLedProfileJson = FeatureControl.FeaturePropertyUtilJsonParser.DisplayLedProfileToJson(MyDisplayLedProfile);
            XElement DisplayLedProfileXML = PCBehaviorXMLUtility.GetXElement("DisplayLedProfile", DisplayLedProfileJson);
            xElement.Add(DisplayLedProfileXML);
        }

        private void CurrentConfigLoadVibrationProfile(XElement xElement, ref FeatureControl.FeaturePropertyAggregation Property)
        {
            FeatureControl.VibrationProfile VibrationProfile = FeatureControl.FeaturePropertyUtilJsonParser.VibrationProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(xElement, "VibrationProfile"));
            if (VibrationProfile != null)
            {
                VibrationProfile.SetGameId(-1, -1);
                Property.VibrationCopySet = VibrationProfile;
            }
        }
        
        private void CurrentConfigLoadFFBProfile(XElement xElement, ref FeatureControl.FeaturePropertyAggregation Property)
        {
            FeaturePropertyDynamicFFB DynamicFFBProfile = FeatureControl.FeaturePropertyUtilJsonParser.FFBProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(xElement, "FFBProfile"));
            if (DynamicFFBProfile != null)
            {
                DynamicFFBProfile.SetGameId(-1, -1);
                Property.DynamicFFBCopySet = DynamicFFBProfile;
            }
        }

        private void CurrentConfigLoadButtonLedProfile(XElement xElement, ref FeatureControl.FeaturePropertyAggregation Property)
        {
            FPButtonLedProfile ButtonLedProfile = FeatureControl.FeaturePropertyUtilJsonParser.ButtonLedFromJson(PCBehaviorXMLUtility.GetJsonElement(xElement, "ButtonLedProfile"));
            if (ButtonLedProfile != null)
            {
                ButtonLedProfile.SetGameId(-1, -1);
                Property.ButtonLedProfileCopySet = ButtonLedProfile;
            }
        }

        private void CurrentConfigSaveButtonLedProfile(XElement xElement, FeatureControl.FeaturePropertyAggregation Property)
        {
            string ButtonLedProfileProfileJson = FeatureControl.FeaturePropertyUtilJsonParser.ButtonLedProfileToJson(Property.ButtonLedProfileCopyGet);
            XElement ButtonLedProfileProfileXML = PCBehaviorXMLUtility.GetXElement("ButtonLedProfile", ButtonLedProfileProfileJson);
            xElement.Add(ButtonLedProfileProfileXML);
        }

        private void CurrentConfigSaveITMProfile(XElement xElement, FeatureControl.FeaturePropertyAggregation Property)
        {
            string ITMProfileProfileJson = FeatureControl.FeaturePropertyUtilJsonParser.ITMProfileToJson(Property.ITMProfileCopyGet);
            XElement ITMProfileProfileXML = PCBehaviorXMLUtility.GetXElement("ITMProfile", ITMProfileProfileJson);
            xElement.Add(ITMProfileProfileXML);
        }

        private void CurrentConfigSaveFFBProfile(XElement xElement, FeatureControl.FeaturePropertyAggregation Property)
        {
            string FFBProfileProfileJson = FeatureControl.FeaturePropertyUtilJsonParser.FFBProfileToJson(Property.DynamicFFBCopyGet);
            XElement FFBProfileProfileXML = PCBehaviorXMLUtility.GetXElement("FFBProfile", FFBProfileProfileJson);
            xElement.Add(FFBProfileProfileXML);
        }

        private void CurrentConfigSaveFlagLeds(XElement xElement, FeatureControl.FeaturePropertyAggregation Property)
        {
            string FlagLedsProfileJson = FeatureControl.FeaturePropertyUtilJsonParser.FlagLedsToJson(Property.FlagLedCopyGet);
            XElement FlagLedsProfileXML = PCBehaviorXMLUtility.GetXElement("FlagLed", FlagLedsProfileJson);
            xElement.Add(FlagLedsProfileXML);
        }

        /// <summary>
        /// Writes under the name TuningMenuProfile, the same name CurrentConfigLoadTuningMenu
        /// reads.
        /// </summary>
        private void CurrentConfigSaveTuningMenu(XElement xElement, FeatureControl.FeaturePropertyAggregation Property)
        {
            string TuningMenuJson = FeatureControl.FeaturePropertyUtilJsonParser.TuningMenuProfileToJson(Property.TuningMenuCopyGet);
            XElement TuningMenuXML = PCBehaviorXMLUtility.GetXElement("TuningMenuProfile", TuningMenuJson);
            xElement.Add(TuningMenuXML);
        }

        /// <summary>
        /// Unlike the other loaders, this one passes the parsed profile straight to the wheel
        /// thread instead of filling an aggregation. A null parse result changes nothing.
        /// </summary>
        private void CurrentConfigLoadTuningMenu(XElement xElement)
        {
            FeatureControl.FeaturePropertyTuningMenu Profle = FeatureControl.FeaturePropertyUtilJsonParser.TuningMenuProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(xElement, "TuningMenuProfile"));
            if (Profle != null)
            {
                m_ThreadDeviceWheelMain.TuningMenuDataSet(Profle);
            }
        }

        /// <summary>
        /// Public loader that follows the same parse, reset game id and store pattern, for the
        /// RevLedWheel element.
        /// </summary>
        public void CurrentConfigLoadRevLedWheelProfile(XElement xElement, ref FeatureControl.FeaturePropertyAggregation Profiles)
        {
            // RevLeds wheel
            FeatureControl.RevLedProfile RevLedWheelProfile = FeatureControl.FeaturePropertyUtilJsonParser.RevLedProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(xElement, "RevLedWheel"));
            if (RevLedWheelProfile != null)
            {
                RevLedWheelProfile.SetGameId(-1, -1);
                Profiles.RevLedWheelCopySet = RevLedWheelProfile;
            }
        }

        /// <summary>
        /// Public loader for the RevLedBase element. It uses the same rev LED parser as the wheel
        /// loader; only the element name and the target member differ.
        /// </summary>
        public void CurrentConfigLoadRevLedBaseProfile(XElement xElement, ref FeatureControl.FeaturePropertyAggregation Proflies)
        {
            // RevLeds base
            FeatureControl.RevLedProfile RevLedBaseProfile = FeatureControl.FeaturePropertyUtilJsonParser.RevLedProfileFromJson(PCBehaviorXMLUtility.GetJsonElement(xElement, "RevLedBase"));
            if (RevLedBaseProfile != null)
            {
                RevLedBaseProfile.SetGameId(-1, -1);
                Proflies.RevLedBaseCopySet = RevLedBaseProfile;
            }
        }

        private void CurrentConfigSaveRevLedsWheel(XElement xElement, FeatureControl.FeaturePropertyAggregation Profiles)
        {
            // RevLeds wheel
            FeatureControl.RevLedProfile MyRevLedProfile = Profiles.RevLedWheelCopyGet;
            // As with the display profile, the stored wheel rev LED profile always has its enabled
            // and supported flags set to true.
            MyRevLedProfile.IsEnabled = true;
            MyRevLedProfile.IsSupported = true;
         
            string RevLedWheelJson = FeatureControl.FeaturePropertyUtilJsonParser.RevLedsToJson(MyRevLedProfile);
            XElement RevLedWheelXML = PCBehaviorXMLUtility.GetXElement("RevLedWheel", RevLedWheelJson);

            xElement.Add(RevLedWheelXML);
        }

        private void CurrentConfigSaveRevLedsBase(XElement xElement, FeatureControl.FeaturePropertyAggregation Profiles)
        {
            // RevLeds base
            FeatureControl.RevLedProfile MyRevLedProfile = Profiles.RevLedBaseCopyGet;
            // The base rev LED profile is written with the same forced flags, under its own
            // element name.
            MyRevLedProfile.IsEnabled = true;
            MyRevLedProfile.IsSupported = true;

            string RevLedBaseJson = FeatureControl.FeaturePropertyUtilJsonParser.RevLedsToJson(MyRevLedProfile);
            XElement RevLedBaseXML = PCBehaviorXMLUtility.GetXElement("RevLedBase", RevLedBaseJson);

            xElement.Add(RevLedBaseXML);
        }

        /// <summary>
        /// Created when missing, so the copy and clear steps that follow have a folder to work on.
        /// </summary>
        private void PrivateCreateUpdateFolder()
        {
            if (!PCUtilDirectoriesAndFiles.PathExists(DIR.UPDATEFOLDER))
            {
                PCUtilDirectoriesAndFiles.CreateDirectory(DIR.UPDATEFOLDER);
            }
        }

        private void PrivateCopyUpdate()
        {
            try
            {
                if (PCUtilDirectoriesAndFiles.PathExists(DIR.UPDATEFOLDER))
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(DIR.UPDATEFOLDER);
                    // Directory.GetFiles without a search option lists top-level files only; files
                    // in subfolders are never copied.
                    string[] files = Directory.GetFiles(DIR.UPDATEFOLDER);
                    foreach (string s in files)
                    {
                        // Both substrings are tested on the full path. "CarsList_AC.xml" and
                        // "ProfileCarsList_AC.xml" are therefore both copied.
                        if (s.Contains(".xml") && s.Contains("CarsList"))
                        {

                            if (PCUtilDirectoriesAndFiles.FileExists(Path.Combine(DIR.APPDATAXMLFOLDER, Path.GetFileName(s))))
                            {
                                // File.Copy with overwrite fails on a read-only target, so
                                // protection is removed first.
                                PCUtilDirectoriesAndFiles.WriteProtection(false, Path.Combine(DIR.APPDATAXMLFOLDER, Path.GetFileName(s)));
                            }
                            File.Copy(s, Path.Combine(DIR.APPDATAXMLFOLDER, Path.GetFileName(s)), true);
                            // Every file copied from the update folder ends up write-protected,
                            // including profile lists that the startup check would copy
                            // unprotected.
                            PCUtilDirectoriesAndFiles.WriteProtection(true, Path.Combine(DIR.APPDATAXMLFOLDER, Path.GetFileName(s)));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "WindowMain::PrivateCopyUpdate(): exception thrown: " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Empties the update folder but keeps the folder itself. It runs after PrivateCopyUpdate,
        /// so each update file is applied once.
        /// </summary>
        private void PrivateClearUpdate()
        {
            try
            {
                if (PCUtilDirectoriesAndFiles.PathExists(DIR.UPDATEFOLDER))
                {
                    DirectoryInfo directory = new DirectoryInfo(DIR.UPDATEFOLDER);
                    foreach (FileInfo file in directory.GetFiles())
                    {
                        file.Delete();
                    }
                    foreach (DirectoryInfo subDirectory in directory.GetDirectories())
                    {
                        subDirectory.Delete(true);
                    }
                }                     

              
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "WindowMain::PrivateClearUpdate(): exception thrown: " + e.Message.ToString());
            }
        }


        /// <summary>
        /// Prefers a CustomGameConfig.xml left in the temp folder and moves it into the app data
        /// folder. Otherwise it writes a new file with an empty Config root.
        /// </summary>
        private void PrivateCreateCustomGameXml()
        {
            string MyTempFilePath = Path.GetTempPath() + "\\CustomGameConfig.xml"; 
            string MyCustomGameFilepath = DIR.APPDATAXMLFOLDER + "\\CustomGameConfig.xml";
          

            if (PCUtilDirectoriesAndFiles.FileExists(MyTempFilePath)) 
            {
                PCUtilDirectoriesAndFiles.CreateDirectory(DIR.APPDATAXMLFOLDER);
                // The temp file is deleted only when the copy reports success, so a failed copy
                // keeps it for the next start.
                if (PCUtilDirectoriesAndFiles.Copy(MyTempFilePath, MyCustomGameFilepath, true))
                {
                    PCUtilDirectoriesAndFiles.Delete(MyTempFilePath);
                }
            }
            else
            {
                // Create .xml file                

                PCUtilDirectoriesAndFiles.CreateDirectory(DIR.APPDATAXMLFOLDER);
                // The file is created first and then overwritten by doc.Save below with the
                // declaration and the empty root.
                PCUtilDirectoriesAndFiles.CreateFile(MyCustomGameFilepath);

                XElement LoadSave = new XElement(
                "Config");


                XDocument doc = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                    null,
                    LoadSave);

                doc.Save(MyCustomGameFilepath);
            }
        }

        /// <summary>
        /// Checks if appDataFile is write protected
        /// </summary>
        /// <param name="carsList"></param>
        /// <returns></returns>
        private bool CheckReadOnly(string carsList)
        {
            // Callers only reach this for files they have already found to exist.
            FileInfo myFile = new FileInfo(carsList);
            return myFile.IsReadOnly;
        }

        /// <summary>
        /// Copies Carslist from the Installation folder to the AppData local Jalnerio/Fanalab/XMLDATA folder
        /// </summary>
        /// <param name="carsList">CarsList .xml filename</param>
        /// <param name="writeProtection">when true does not allow editing the file</param>
        private void PrivateCopyCarsListXml(string carsList, bool writeProtection)
        {
            // The source is in the installation folder and the target in the app data folder,
            // under the same file name.
            string myPath = DIR.INSTALLATIONXMLFOLDER + "\\" + carsList;
            string myPath2 = DIR.APPDATAXMLFOLDER + "\\" + carsList;

            if (PCUtilDirectoriesAndFiles.FileExists(myPath2))
            {
                // Protection is removed from an existing target so the overwriting copy can
                // replace it.
                PCUtilDirectoriesAndFiles.WriteProtection(false, myPath2);
            }
            PCUtilDirectoriesAndFiles.Copy(myPath, myPath2, true);
            if (writeProtection)
            {
                PCUtilDirectoriesAndFiles.WriteProtection(true, myPath2);
            }
        }

        /// <summary>
        /// Overwrites unconditionally and without write protection, so the file stays writable for
        /// PrivateSaveCurrentConfig on close.
        /// </summary>
        private void PrivateCopyCurrentSettings()
        {
            string myPath = DIR.INSTALLATIONXMLFOLDER + "\\CurrentSettings.xml";
            string myPath2 = DIR.APPDATAXMLFOLDER + "\\CurrentSettings.xml";

            PCUtilDirectoriesAndFiles.Copy(myPath, myPath2, true);
        }
        #endregion File operations


        /// <summary>
        /// Searches LocalApplicationData\VirtualStore for folders named control, then for xml
        /// folders below those, then for Configuration.xml files below those, and deletes each file
        /// found. If VirtualStore does not exist, GetDirectories throws; that is logged and nothing
        /// is deleted.
        /// </summary>
        private void PrivateDeleteVirtualStoreConfiguration()
        {
            try
            {
                // Get all /control/ directories in VirtualStore
                string[] controlpaths = Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\VirtualStore", "control", SearchOption.AllDirectories);

                // Get all /xml/ directories in VirtualStore
                List<string> xmlpaths = new List<string>();
                foreach (string path in controlpaths)
                {
                    // The search is recursive, so xml folders at any depth below each control
                    // folder are included.
                    xmlpaths.AddRange(Directory.GetDirectories(path, "xml", SearchOption.AllDirectories));
                }

                // Get all configuration.xml files in VirtualStore
                List<string> files = new List<string>();
                foreach (string path in xmlpaths)
                {
                    files.AddRange(Directory.GetFiles(path, "Configuration.xml", SearchOption.AllDirectories));
                }

                // Delete all configuration.xml files in VirtualStore
                foreach (string file in files)
                {
                    PCUtilDirectoriesAndFiles.Delete(file);
                    LOGGER.Trace(LOG_LEVEL.ERROR, "DELETED: " + file);
                }
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "WindowMain::PrivateDeleteVirtualStoreConfiguration | Message: " + e.Message.ToString());
            }

        }

        /// <summary>
        /// Deletes the possibly corrupted user con.config file
        /// </summary>
        private void PrivateDeleteCorruptUserConfigFile()
        {
            try
            {
                // Opening the per-user configuration parses the user's config file. A malformed
                // file throws ConfigurationErrorsException, whose Filename names that file, and
                // the file is deleted. The returned configuration object is not used.
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            }
            catch (ConfigurationErrorsException err)
            {
                File.Delete(err.Filename);
            }
            catch (Exception e)
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "WindowMain::PrivateDeleteCorruptUserConfigFile: OpenExeConfiguration Failed! " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Starts the update check at startup.
        /// </summary>
        private void PrivateCheckUpdatesIfAvailable()
        {
            // The same disabled and dimmed state as the manual update button;
            // PrivateVersionCheckFinished restores it.
            UpdateButton.IsEnabled = false;
            UpdateButton.Opacity = 0.3; ;
            m_ThreadVersionChecker.CheckOnStart();
        }

        private void PrivateUnhandledExceptionHandler(object Sender, UnhandledExceptionEventArgs Args)
        {
            // Only logs. TargetSite can be null, hence the null-conditional operator.
            Exception Err = (Exception)Args.ExceptionObject;
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "WindowMain::PrivateUnhandledExceptionHandler | Message: " + Err.Message.ToString() + " From: " + Err.TargetSite?.ToString() + " HResult " + Err.HResult.ToString());
        }
    }
}
