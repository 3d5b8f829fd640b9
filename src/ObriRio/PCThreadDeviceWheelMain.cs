/*
 * Tracks the wheels, pedals, shifters and handbrakes that the SDK device collection reports, and
 * ties the active wheel and active USB pedal to the service and the view models. The collection
 * calls two callbacks on arrival and removal; these update the collection, the device grid UI and
 * the warning text on each tab. When the active wheel or pedal changes, its non-zero native
 * interface pointers are wrapped in adapters and handed to the service, and the view models are
 * told in a fixed order; on removal they are told again and given no-op adapters. The constructor
 * builds the service and view models, Start(telemetry) initializes them and then starts the thread
 * whose Run loop waits for an exit signal or a device-settings-changed signal. Game, profile and
 * telemetry events from outside are passed on to the same view models and the service.
 */
using DeviceControl;
using EndorFanatecSdkDll;
using FeatureControl;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace ObriRio
{
    /// <summary>
    /// Run is the thread body overridden from PCThreadBase, and the parameterless Start() called at
    /// the end of Start(telemetry) is inherited from it. All state below is shared between that
    /// thread, the device callbacks and the UI command relays.
    /// </summary>
    class PCThreadDeviceWheelMain : PCThreadBase
    {
        /// <summary>
        /// Kept in fields so both delegates stay referenced for as long as the device collection
        /// may call them after Initialize.
        /// </summary>
        EndorFanatecSdkLibAdaptor.CallbackDeviceArrived m_CallbackDeviceArrived;
        EndorFanatecSdkLibAdaptor.CallbackDeviceRemoved m_CallbackDeviceRemoved;
        /// <summary>
        /// Replaced in Start(telemetry) just before the one-second delay; that delay is the only
        /// place its token is used in this class.
        /// </summary>
        CancellationTokenSource m_TokenDeviceArrived = new CancellationTokenSource();
        /// <summary>
        /// Holds every known device and which wheel, pedal, shifter and handbrake is active; every
        /// arrival, removal and tab-selection path reads or changes it.
        /// </summary>
        EfsdDeviceCollection m_DeviceCollection = new EfsdDeviceCollection();
        PCUiUserControlGridDevices m_PCUiUserControlGridDevicesInstance = PCUiUserControlGridDevices.Instance;
        /// <summary>
        /// Pointed at the active wheel in PrivateEventWheelArrivedNotify and set to null in
        /// PrivateEventWheelRemovedNotify; Run and UpdateButtonModule call ButtonModuleRefresh on
        /// it.
        /// </summary>
        EfsdWheelCommand m_InterfaceWheelCommand = new EfsdWheelCommand();
        PCViewModelTuningMenu _ViewModelTuningMenu;
        PCViewModelFFB _ViewModelFFB;
        PCViewModelVibration _ViewModelVibration;
        PCViewModelButtonLed m_DeviceWheelLedBacklightButtons;
        PCViewModelFlagLed _ViewModelFlagLeds;
        PCViewModelRevLed _ViewModelRevLedWheel;
        PCViewModelRevLed _ViewModelRevLedBase;
        PCViewModelDisplayLed _ViewModelDisplayLed;
        PCViewModelITM _ViewModelITM;
        PCViewModelSaveLoad m_DeviceWheelSaveLoad = new PCViewModelSaveLoad();
        /// <summary>
        /// Set only by RequestExit; makes Run uninitialize everything and leave its loop.
        /// </summary>
        AutoResetEvent m_EventExit = new AutoResetEvent(false);
        /// <summary>
        /// Its raw handle is given to the active wheel through DeviceSettingsChangedEventSubscribe.
        /// Being auto-reset, each signal releases one WaitAny call in Run and resets itself.
        /// </summary>
        AutoResetEvent m_hEventSettingsUpdate = new AutoResetEvent(false);
        /// <summary>
        /// Order matters: index 0 is the exit event and index 1 the settings event, and WaitAny
        /// returns the smallest index when both are set, so exit wins over a pending settings
        /// update.
        /// </summary>
        WaitHandle[] m_EventsAll = new WaitHandle[2];
        PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;
        /// <summary>
        /// True between GameDetected or GameGeitDetected and a GameRemoved that ran to the end;
        /// PrivateProfileChanged skips rebuilding the tabs while it is true.
        /// </summary>
        bool m_GameDetected;
        /// <summary>
        /// Assigned only at the very end of the constructor, so it stays null until every view
        /// model and command relay exists.
        /// </summary>
        public static PCThreadDeviceWheelMain Instance = null;
        /// <summary>
        /// Static, created anew by each constructor call and set to null by RequestExit or by Run
        /// on exit; members that use it afterwards would dereference null.
        /// </summary>
        private static VelvalioService _FanalabService;
        public static VelvalioService FanalabService { get { return _FanalabService; } }
        public static IVelvalioProfileHandler _FanalabProfileHandler;

        /// <summary>
        /// The service must be constructed and its profile handler fetched first, since almost
        /// every view model below takes that handler. Several view models are also stored in static
        /// properties of PCUiUserControlTabLed so the tab and this class use the same objects.
        /// </summary>
        public PCThreadDeviceWheelMain() : base()
        {
            _FanalabService = new VelvalioService();
            _FanalabService.Construct();
            _FanalabService.ControllerCollectionGet();
            _FanalabProfileHandler = _FanalabService.GetProfileHandler();
            _ViewModelRevLedWheel = new PCViewModelRevLed(_FanalabProfileHandler, false);
            _ViewModelRevLedBase = new PCViewModelRevLed(_FanalabProfileHandler, true);
            PCUiUserControlTabLed.ViewModelThreeDigit = new PCViewModelDisplayLed(_FanalabProfileHandler);
            _ViewModelDisplayLed = PCUiUserControlTabLed.ViewModelThreeDigit;
            PCUiUserControlTabLed.ViewModelFlagLeds = new PCViewModelFlagLed(_FanalabProfileHandler);
            _ViewModelFlagLeds = PCUiUserControlTabLed.ViewModelFlagLeds;
            // The ITM view model also takes the service's SDK event handler and the ITM controller
            // from its controller collection.
            PCUiUserControlTabLed.ViewModelITM = new PCViewModelITM(_FanalabProfileHandler, _FanalabService.SDKEventHandlerGet(), _FanalabService.ControllerCollectionGet().ControllerITM);
            _ViewModelITM = PCUiUserControlTabLed.ViewModelITM;
            _ViewModelTuningMenu = new PCViewModelTuningMenu(_FanalabService.SDKEventHandlerGet());
            _ViewModelVibration = new PCViewModelVibration(_FanalabProfileHandler);
            _ViewModelFFB = new PCViewModelFFB(_FanalabProfileHandler);
            // The button LED view model gets its worker from the service's worker collection.
            m_DeviceWheelLedBacklightButtons = new PCViewModelButtonLed(_FanalabProfileHandler, _FanalabService.WorkerCollectionGet().BCWorkerButtonLed);
            PCUiUserControlTabLed.PCDeviceWheelLedRev = _ViewModelRevLedWheel;
            PCUiUserControlTabLed.ItemSettingsRevLed.PCDeviceWheelLedRev = _ViewModelRevLedWheel;
            PCUiUserControlTabLed.PCDeviceBaseLedRev = _ViewModelRevLedBase;
            PCUiUserControlTabLed.ItemSettingsRevLed.PCDeviceBaseLedRev = _ViewModelRevLedBase;
            // These two assignments fix the WaitAny index meanings used in Run: 0 is exit, 1 is
            // settings update.
            m_EventsAll[0] = m_EventExit;
            m_EventsAll[1] = m_hEventSettingsUpdate;
            // The same text is pushed to all seven tabs here and later after a wheel arrives, the
            // first USB pedal arrives, or a wheel or pedal is removed.
            _DetectedDevices = DevicesDetected();
            PCUiUserControlTabMainMenu.Instance.TextblockWarning = _DetectedDevices;
            PCUiUserControlTabDynamicFfbMenu.Instance.TextblockWarning = _DetectedDevices;
            PCUiUserControlTabITM.Instance.TextblockWarning = _DetectedDevices;
            PCUiUserControlTabLed.Instance.TextblockWarning = _DetectedDevices;
            PCUiUserControlTabSaveLoad.Instance.TextblockWarning = _DetectedDevices;
            PCUiUserControlTabTuningMenu.Instance.TextblockWarning = _DetectedDevices;
            PCUiUserControlTabVibration.Instance.TextblockWarning = _DetectedDevices;
            // The refresh button and the Run loop both run PrivateDeviceWheelRefresh through this
            // relay.
            PCUiUserControlTabMainMenu.Instance.CommandButtonRefreshDevices = new PCUiCommandRelay((object param) => PrivateDeviceWheelRefresh());
            // Tab and radio-button changes in the device grid are routed to the private handlers
            // below; they run on whatever thread executes the command.
            m_PCUiUserControlGridDevicesInstance.CommandTabSelectionChangedWheel = new PCUiCommandRelay((object param) => PrivateDeviceWheelChanged());
            m_PCUiUserControlGridDevicesInstance.CommandTabSelectionChangedPedal = new PCUiCommandRelay((object param) => PrivateDevicePedalChanged());
            m_PCUiUserControlGridDevicesInstance.CommandRadioButtonUsbPedalSelected = new PCUiCommandRelay((object param) => PrivateDeviceUsbPedalSelected());
            m_PCUiUserControlGridDevicesInstance.CommandRadioButtonWheelPedalSelected = new PCUiCommandRelay((object param) => PrivateDeviceWheelPedalSelected());
            // PrivateProfileChanged receives the major and minor id of the newly chosen profile.
            m_DeviceWheelSaveLoad.ProfileChanged += PrivateProfileChanged;
            // Both pedal radio buttons start hidden; PrivateDeviceWheelAndUsbPedalSelect shows
            // them once devices exist.
            m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
            m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Hidden;
            // The delegates are only created here; they are handed to the collection in
            // Start(telemetry), which is when arrivals can start to be reported.
            m_CallbackDeviceArrived = new EndorFanatecSdkLibAdaptor.CallbackDeviceArrived(PrivateDelegateDeviceArrived);
            m_CallbackDeviceRemoved = new EndorFanatecSdkLibAdaptor.CallbackDeviceRemoved(PrivateDelegateDeviceRemoved);
            Instance = this;
        }
        /// <summary>
        /// Must follow the constructor. A failed collection Initialize is only logged, and the rest
        /// still runs. The service and its SDK event thread start before the view models are given
        /// the shared telemetry object.
        /// </summary>
        public async Task Start(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            if (!m_DeviceCollection.Initialize(m_CallbackDeviceArrived, m_CallbackDeviceRemoved))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadDeviceWheelMain::Start() failed!");
            }
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
            _FanalabService.StartVelvalioService();
            _FanalabService.StartSDKEventThread();
            _ViewModelFFB.Initialize(m_TelemetryDataJsonShared);
            _ViewModelVibration.Initialize(m_TelemetryDataJsonShared);
            _ViewModelITM.Initialize(m_TelemetryDataJsonShared);
            _ViewModelDisplayLed.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelLedBacklightButtons.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelSaveLoad.Initialize(m_TelemetryDataJsonShared);
            new UserControlTabSaveLoad();

            // The method returns to its caller at this await; after one second the inherited
            // Start() launches the thread running Run. If the token were cancelled during the
            // delay, Task.Delay would throw TaskCanceledException and Start() would not run.
            m_TokenDeviceArrived = new CancellationTokenSource();
            await Task.Delay(1000, m_TokenDeviceArrived.Token);
            Start();
        }
        /// <summary>
        /// Both tuning menu accessors just pass through to the tuning menu view model, which holds
        /// the adapter set in AdapterCollectionFromWheelAndUINotify.
        /// </summary>
        public FeaturePropertyTuningMenu TuningMenuDataGet()
        {
            return _ViewModelTuningMenu.TuningMenuDataGet();
        }
        public void TuningMenuDataSet(FeaturePropertyTuningMenu TMData)
        {
            _ViewModelTuningMenu.TuningMenuDataSet(TMData);
        }
        /// <summary>
        /// Blocks on the two events for the life of the thread. Exit uninitializes the view models,
        /// stops the service if it is still set, uninitializes the device collection last and
        /// breaks out, which ends the thread body. A settings signal re-reads the active wheel and
        /// refreshes it when its rim changed.
        /// </summary>
        protected override void Run()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCThreadDeviceWheelMain::Run | START!");
            while (true)
            {
                
                // Returns 0 for the exit event and 1 for the settings event, following the order
                // of m_EventsAll.
                int hResult = WaitHandle.WaitAny(m_EventsAll);
                if (0 == hResult)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCThreadDeviceWheelMain::Run | EventExit Signaled");
                    _ViewModelFFB.Uninitialize();
                    _ViewModelVibration.Uninitialize();
                    // When the exit came from RequestExit the service was already stopped and the
                    // field set to null there, so this check prevents a second stop and a null
                    // dereference.
                    if (_FanalabService != null)
                    {
                        _FanalabService.StopVelvalioServiceSync();
                        _FanalabService.StopSDKEventHandlerSync();
                        _FanalabService = null;
                    }
                    _ViewModelITM.Uninitialize();
                    _ViewModelDisplayLed.Uninitialize();
                    m_DeviceWheelLedBacklightButtons.Uninitialize();
                    m_DeviceCollection.Uninitialize();
                    break;
                }
                else if (1 == hResult)
                {
                    // A settings signal can arrive with no active wheel, for example after it was
                    // removed; the pass then does nothing and waits again.
                    EfsdDeviceWheel currentDeviceWheel = m_DeviceCollection.ActiveWheelGet();
                    if (null != currentDeviceWheel)
                    {
                        // The rim type and the rim button-module flag are read before and after
                        // SteeringWheelUpdate to detect a rim change. Example: type 3 before and 5
                        // after, or the flag going false to true, triggers the refresh below;
                        // equal values skip it.
                        short prop_BaseType = currentDeviceWheel.Properties.SteeringWheelType;

                        bool prop_IsWheelRimButtonModuleConnected = currentDeviceWheel.Properties.IsWheelRimButtonModuleConnected;

                        currentDeviceWheel.SteeringWheelUpdate();
                        
                        short newProp_BaseType = currentDeviceWheel.Properties.SteeringWheelType;

                        bool newProp_IsWheelRimButtonModuleConnected = currentDeviceWheel.Properties.IsWheelRimButtonModuleConnected;



                        var handleWheel = currentDeviceWheel.LedButtonInterface;


                        // A fresh LED button helper is bound to the active wheel on every pass,
                        // and rev LED mode is switched off whenever the wheel reports it enabled.
                        var settingLedButton = new EfsdLedButton();
                        settingLedButton.DeviceWheelSet(currentDeviceWheel);
                        if (settingLedButton.IsRevLedModeEnabled())
                        {
                            settingLedButton.RevLedModeDisable();
                        }


                        // On a rim change the button module is refreshed, the full
                        // remove-and-re-add of the wheel runs through the refresh command, and
                        // then UpdateButtonModule polls for the rim's button module on some rim
                        // types.
                        if ((prop_BaseType != newProp_BaseType) || (prop_IsWheelRimButtonModuleConnected != newProp_IsWheelRimButtonModuleConnected))
                        {
                            m_InterfaceWheelCommand.ButtonModuleRefresh();

                            PCUiUserControlTabMainMenu.Instance.CommandButtonRefreshDevices.Execute(null);

                            UpdateButtonModule(currentDeviceWheel);

                        }

                        // The wheel is given the event handle again after every pass, as in
                        // PrivateEventWheelArrivedNotify. DangerousGetHandle returns the raw
                        // handle without adding a reference, so m_hEventSettingsUpdate must stay
                        // alive while the wheel may signal it.
                        currentDeviceWheel.DeviceSettingsChangedEventSubscribe(m_hEventSettingsUpdate.SafeWaitHandle.DangerousGetHandle());
                        
                    }

 
                }
            }
        }
        /// <summary>
        /// Acts only when the active wheel's rim type is one of four listed types. It then polls up
        /// to 30 times with 125 ms sleeps, about 3.75 seconds at most, refreshing the button module
        /// and re-reading the wheel each time. The first time the module shows as connected it runs
        /// the refresh command once and stops; if it never shows up, nothing more happens. The type
        /// test reads the collection's active wheel while the polling uses DeviceWheel. It blocks
        /// the calling thread, which from Run is the device thread.
        /// </summary>
        private void UpdateButtonModule(EfsdDeviceWheel DeviceWheel)
        {
            if ((EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX == m_DeviceCollection.ActiveWheelGet().Properties.SteeringWheelType) 
                || (EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUH == m_DeviceCollection.ActiveWheelGet().Properties.SteeringWheelType)
                || (EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2 == m_DeviceCollection.ActiveWheelGet().Properties.SteeringWheelType)
                || (EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB == m_DeviceCollection.ActiveWheelGet().Properties.SteeringWheelType))
            {
                for (int i = 0; i < 30; ++i)
                {
                    Thread.Sleep(125);
                    m_InterfaceWheelCommand.ButtonModuleRefresh();
                    DeviceWheel.SteeringWheelUpdate();
                    if (DeviceWheel.Properties.IsWheelRimButtonModuleConnected)
                    {
                        PCUiUserControlTabMainMenu.Instance.CommandButtonRefreshDevices.Execute(null);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Stops the tuning menu and the service synchronously and clears the service field before
        /// signalling exit, then sets the base class exit flag; Run then finds the service already
        /// null and skips stopping it.
        /// </summary>
        public void RequestExit()
        {
            _ViewModelTuningMenu.RequestExit();
            _FanalabService.StopVelvalioServiceSync();
            _FanalabService.StopSDKEventHandlerSync();
            _FanalabService = null;
            m_EventExit.Set();
            m_IsExitRequested = true;
        }
        /// <summary>
        /// Derives GameType and tells each listener. A MajorId of -1 skips the config lookup,
        /// leaves bIsSim true and so yields 1. Otherwise the game config is loaded on every call
        /// and the game counts as sim only if listed as supported and not custom. Examples: not sim
        /// gives 0; sim with MajorId 42 gives 1; sim with MajorId 1005 gives 2.
        /// </summary>
        public void GameDetected(int MajorId, int MinorId)
        {
            bool bIsSim = true;
            short GameType;
            if(MajorId != -1)
            {
                PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();
                GameConfig.Initialize();
                // The index returned here is used directly on both config lists.
                int Index = GameConfig.GameIndexGet(MajorId, MinorId);
                bIsSim = (GameConfig.IsSupportedList[Index] && (!GameConfig.IsCustomGameList[Index]));
            }
            GameType = 0;
            if (!bIsSim)
            {
                GameType = 0;
            }
            else if (MajorId < 1000)
            {
               GameType = 1;
            }
            else
            {
                GameType = 2;
            }

            // Display, flag and rev LED view models hear first, then the service, button LEDs,
            // FFB, vibration and save/load; m_GameDetected is only set after all of them returned.
            _ViewModelDisplayLed.EventGameDetected(MajorId , MinorId, GameType);
            _ViewModelFlagLeds.EventGameDetected(MajorId, MinorId, GameType);
            _ViewModelRevLedWheel.EventGameDetected(MajorId, MinorId, GameType);
            _ViewModelRevLedBase.EventGameDetected(MajorId, MinorId, GameType);
            _FanalabService.GameDetected();
            m_DeviceWheelLedBacklightButtons.EventGameDetected();
            _ViewModelFFB.EventGameDetected(MajorId, MinorId, GameType);
            _ViewModelVibration.EventGameDetected(MajorId, MinorId, GameType);
            m_DeviceWheelSaveLoad.EventGameDetected(MajorId, MinorId);
            m_GameDetected = true;
        }
        public void GameRemoved(int MajorId, int MinorId)
        {
            // Any exception thrown by a step ends the sequence there and is discarded. Later
            // listeners are then not told, and m_GameDetected keeps its value. Without an active
            // wheel only the rev LED steps are skipped.
            try
            {
                _ViewModelFlagLeds.EventGameRemoved();
                m_DeviceWheelLedBacklightButtons.EventGameRemoved();
                EfsdDeviceWheel activeWheel = m_DeviceCollection.ActiveWheelGet();
                // The base and wheel rev LED view models are told only when the active wheel
                // reports support for that rev LED kind.
                if (null != activeWheel && activeWheel.Properties.IsRevLedBaseSupported)
                {
                    _ViewModelRevLedBase.EventGameRemoved();
                }
                if (null != activeWheel && activeWheel.Properties.IsRevLedSupported)
                {
                    _ViewModelRevLedWheel.EventGameRemoved();
                }
                _ViewModelDisplayLed.EventGameRemoved();
                _ViewModelFFB.EventGameRemoved();
                _ViewModelVibration.EventGameRemoved();
                m_DeviceWheelSaveLoad.EventGameRemoved();
                _FanalabService.GameRemoved();

                m_GameDetected = false;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Variant of GameDetected with GameType fixed to 1 and no config lookup. Only the display
        /// LED, FFB, vibration and save/load view models are told; the flag LEDs, rev LEDs, button
        /// LEDs and the service are not.
        /// </summary>
        public void GameGeitDetected(int MajorId, int MinorId)
        {
            _ViewModelDisplayLed.EventGameDetected(MajorId, MinorId, 1);
            _ViewModelFFB.EventGameDetected(MajorId, MinorId, 1);
            _ViewModelVibration.EventGameDetected(MajorId, MinorId, 1);
            m_DeviceWheelSaveLoad.EventGameDetected(MajorId, MinorId);
            m_GameDetected = true;
        }
        /// <summary>
        /// Passes the telemetry-ready signal to FFB, vibration, button LEDs and save/load; the
        /// service is told separately through GameTelemetry2Ready.
        /// </summary>
        public void GameTelemetryReady()
        {
            _ViewModelFFB.EventTelemetryDataReady();
            _ViewModelVibration.EventTelemetryDataReady();
            m_DeviceWheelLedBacklightButtons.EventTelemetryDataReady();
            m_DeviceWheelSaveLoad.EventTelemetryDataReady();
        }
        /// <summary>
        /// Hands the telemetry data only to the service.
        /// </summary>
        public void GameTelemetry2Ready(GameTelemetry.GTDataInfo pCGameTelemetry)
        {
            _FanalabService.TelemetryDataReady(pCGameTelemetry);
        }
        /// <summary>
        /// The service is told first, then FFB, vibration and button LEDs; save/load is not told
        /// here.
        /// </summary>
        public void GameTelemetryStopped()
        {
            _FanalabService.TelemetryDataStopped();
            _ViewModelFFB.EventTelemetryDataStopped();
            _ViewModelVibration.EventTelemetryDataStopped();
            m_DeviceWheelLedBacklightButtons.EventTelemetryDataStopped();
        }
        /// <summary>
        /// Profiles with MajorId of 1000 or more are treated as custom, the same threshold
        /// GameDetected uses for type 2. Example: 1000 gives true, 999 gives false. The custom flag
        /// always reaches the four tabs, but the LED and vibration tabs are rebuilt and the ITM and
        /// tuning menu view models told only while no game is detected.
        /// </summary>
        void PrivateProfileChanged(int MajorId, int MinorId)
        {
            bool CustomGame = (MajorId >= 1000);
            PCUiUserControlTabLed.Instance.IsCustomGameProfile = CustomGame;
            PCUiUserControlTabVibration.Instance.IsCustomGameProfile = CustomGame;
            PCUiUserControlTabDynamicFfbMenu.Instance.IsCustomGameProfile = CustomGame;
            PCUiUserControlTabITM.Instance.IsCustomGameProfile = CustomGame;
            if (m_GameDetected)
            {
                return;
            }
            PCUiUserControlTabLed.Instance.RefreshDockPanels(MajorId, MinorId);
            PCUiUserControlTabVibration.Instance.VibrationSettingsBuild(MajorId, MinorId);
            _ViewModelITM.EventProfileChanged(CustomGame);
            _ViewModelTuningMenu.EventProfileChanged();
        }
        /// <summary>
        /// Called by the device collection for each arriving device. For a wheel it blocks the
        /// calling thread for 2 seconds before adding it. Types other than wheel, pedal, shifter
        /// and handbrake are not added, but the device summary is still logged for every call.
        /// </summary>
        void PrivateDelegateDeviceArrived(IntPtr Device, String DeviceName, int Type)
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, ">> PCThreadDeviceWheelMain::PrivateDelegateDeviceArrived()");
            if (Type == (int)EfsdDevice.TYPE.WHEEL)
            {
                Thread.Sleep(2000);
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "   Wheel detected: " + DeviceName);
                PrivateDeviceWheelArrived(Device, DeviceName);
            }
            else if (Type == (int)EfsdDevice.TYPE.PEDAL)
            {
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "   Pedal detected: " + DeviceName);
                PrivateDevicePedalArrived(Device, DeviceName);
            }
            else if (Type == (int)EfsdDevice.TYPE.SHIFTER)
            {
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "   Shifter detected: " + DeviceName);
                PrivateDeviceShifterArrived(Device, DeviceName);
            }
            else if (Type == (int)EfsdDevice.TYPE.HANDBRAKE)
            {
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "   Handbrake detected: " + DeviceName);
                PrivateDeviceHandbrakeArrived(Device, DeviceName);
            }
            PrivateLogInfoDeviceArrived();
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "<< PCThreadDeviceWheelMain::PrivateDelegateDeviceArrived()");
        }
        /// <summary>
        /// Called by the device collection for each removed device. Type holds one value, so at
        /// most one branch runs even though they are separate ifs. Only wheel and pedal removals
        /// refresh the warning text on the seven tabs; an unmatched type is logged as Unknown.
        /// </summary>
        void PrivateDelegateDeviceRemoved(String DeviceName, int Type)
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, ">> PCThreadDeviceWheelMain::PrivateDelegateDeviceRemoved()");
            String strType = "Unknown";
            if (Type == (int)EfsdDevice.TYPE.WHEEL)
            {
                // Also logged at ITM level, so wheel removals appear in that log as well.
                LOGGER.Trace(LOG_LEVEL.ITM, ">> PCThreadDeviceWheelMain::PrivateDelegateDeviceRemoved()");
                PrivateDeviceWheelRemoved(DeviceName);
                _DetectedDevices = DevicesDetected();
                PCUiUserControlTabMainMenu.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabDynamicFfbMenu.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabITM.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabLed.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabSaveLoad.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabTuningMenu.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabVibration.Instance.TextblockWarning = _DetectedDevices;
                strType = "Wheel";
            }
            if ((int)EfsdDevice.TYPE.PEDAL == Type)
            {
                PrivateDevicePedalRemoved(DeviceName);
                _DetectedDevices = DevicesDetected();
                PCUiUserControlTabMainMenu.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabDynamicFfbMenu.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabITM.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabLed.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabSaveLoad.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabTuningMenu.Instance.TextblockWarning = _DetectedDevices;
                PCUiUserControlTabVibration.Instance.TextblockWarning = _DetectedDevices;
                strType = "Pedal";
            }
            if ((int)EfsdDevice.TYPE.SHIFTER == Type)
            {
                PrivateDeviceShifterRemoved(DeviceName);
                strType = "Shifter";
            }
            if ((int)EfsdDevice.TYPE.HANDBRAKE == Type)
            {
                PrivateDeviceHandbrakeRemoved(DeviceName);
                strType = "Handbrake";
            }
            PrivateLogInfoDeviceRemoved(DeviceName, strType);
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "<< PCThreadDeviceWheelMain::PrivateDelegateDeviceRemoved()");
        }
        /// <summary>
        /// A failed Add or a device that is not a wheel is only logged. A new wheel always shows in
        /// the grid and updates the warning text, but it is announced to the service and view
        /// models only when it is the sole wheel. Example: plugging in a second wheel gives a count
        /// of 2, so it stays in the grid until chosen through the wheel tab.
        /// </summary>
        void PrivateDeviceWheelArrived(IntPtr Device, String DeviceName)
        {
            if (m_DeviceCollection.Add(Device, DeviceName, EfsdDevice.TYPE.WHEEL))
            {
                EfsdDeviceWheel newDevice = m_DeviceCollection.DeviceGet(DeviceName) as EfsdDeviceWheel;
                if (newDevice == null)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadDeviceWheelMain::PrivateDeviceWheelArrived null == DeviceWheelCurrent!");
                }
                else
                {
                    PrivateDeviceGridUiAdd(newDevice, EfsdDevice.TYPE.WHEEL);
                    _DetectedDevices = DevicesDetected();
                    PCUiUserControlTabMainMenu.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabDynamicFfbMenu.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabITM.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabLed.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabSaveLoad.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabTuningMenu.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabVibration.Instance.TextblockWarning = _DetectedDevices;
                    if (1 == m_DeviceCollection.CountWheel())
                    {
                        PrivateEventWheelArrivedNotify(newDevice, false);
                    }
                }
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadDeviceWheelMain::PrivateDeviceWheelArrived | m_DeviceCollection.Add() failed!");
            }
        }
        /// <summary>
        /// Same pattern as for wheels, but the warning text is refreshed only when this is the
        /// first pedal. Example: a second pedal is added to the grid without any notification or
        /// warning update.
        /// </summary>
        void PrivateDevicePedalArrived(IntPtr Device, String DeviceName)
        {
            if (m_DeviceCollection.Add(Device, DeviceName, EfsdDevice.TYPE.PEDAL))
            {
                PrivateDeviceGridUiAdd(m_DeviceCollection.DeviceGet(DeviceName), EfsdDevice.TYPE.PEDAL);
                if (1 == m_DeviceCollection.CountPedal())
                {   
                    PrivateEventPedalArrivedNotify((EfsdDevicePedal)m_DeviceCollection.DeviceGet(DeviceName));
                    _DetectedDevices = DevicesDetected();
                    PCUiUserControlTabMainMenu.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabDynamicFfbMenu.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabITM.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabLed.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabSaveLoad.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabTuningMenu.Instance.TextblockWarning = _DetectedDevices;
                    PCUiUserControlTabVibration.Instance.TextblockWarning = _DetectedDevices;
                }
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadDeviceWheelMain::PrivateDevicePedalArrived | m_DeviceCollection.Add() failed!");
            }
        }
        /// <summary>
        /// The result of Add is not checked here; the grid add for this type only re-runs the pedal
        /// radio-button selection.
        /// </summary>
        void PrivateDeviceShifterArrived(IntPtr Device, String DeviceName)
        {
            m_DeviceCollection.Add(Device, DeviceName, EfsdDevice.TYPE.SHIFTER);
            PrivateDeviceGridUiAdd(m_DeviceCollection.DeviceGet(DeviceName), EfsdDevice.TYPE.SHIFTER);
        }
        void PrivateDeviceHandbrakeArrived(IntPtr Device, String DeviceName)
        {
            m_DeviceCollection.Add(Device, DeviceName, EfsdDevice.TYPE.HANDBRAKE);
            PrivateDeviceGridUiAdd(m_DeviceCollection.DeviceGet(DeviceName), EfsdDevice.TYPE.HANDBRAKE);
        }
        /// <summary>
        /// Cached warning text last pushed to the tabs.
        /// </summary>
        String _DetectedDevices = "";
        /// <summary>
        /// Counts only wheels and USB pedals; shifters and handbrakes never change the text. The
        /// four cases are wheel only, pedal only, both, and neither.
        /// </summary>
        String DevicesDetected()
        {
            if(m_DeviceCollection.CountWheel() > 0 && m_DeviceCollection.CountPedal() == 0)
            {
                return "Wheel device detected";
            }
            else if (m_DeviceCollection.CountWheel() == 0 && m_DeviceCollection.CountPedal() > 0)
            {
                return "Pedal device (via USB) detected";
            }
            else if (m_DeviceCollection.CountWheel() > 0 && m_DeviceCollection.CountPedal() > 0)
            {
                return "Wheel and pedal device (via USB) detected";
            }
            else
            {
                return "No wheel or pedal device detected";
            }
        }
        /// <summary>
        /// Wheels are added with name and properties and pedals with name and pedal type; other
        /// types add nothing. Every call ends by recomputing the pedal radio buttons, since counts
        /// may have changed.
        /// </summary>
        void PrivateDeviceGridUiAdd(EfsdDevice NewDevice, EfsdDevice.TYPE DeviceType)
        {
            if(EfsdDevice.TYPE.WHEEL == DeviceType)
            {
                m_PCUiUserControlGridDevicesInstance.WheelBaseAndComponentsAdd(((EfsdDeviceWheel)NewDevice).Name, ((EfsdDeviceWheel)NewDevice).Properties);
            }
            else if (EfsdDevice.TYPE.PEDAL == DeviceType)
            {
                EfsdDevicePedal pedal = (EfsdDevicePedal)NewDevice;
                m_PCUiUserControlGridDevicesInstance.UsbPedalAdd(pedal.Name, pedal.Properties.PedalType);
            }
            PrivateDeviceWheelAndUsbPedalSelect();
        }
        /// <summary>
        /// Mirror of PrivateDeviceGridUiAdd for removal, also ending with the radio-button update.
        /// </summary>
        void PrivateDeviceGridUiRemove(String DeviceName, EfsdDevice.TYPE DeviceType)
        {
            if (EfsdDevice.TYPE.WHEEL == DeviceType)
            {
                m_PCUiUserControlGridDevicesInstance.WheelBaseAndComponentsRemove(DeviceName);
            }
            else if (EfsdDevice.TYPE.PEDAL == DeviceType)
            {
                m_PCUiUserControlGridDevicesInstance.UsbPedalRemove(DeviceName);
            }
            PrivateDeviceWheelAndUsbPedalSelect();
        }


        /// <summary>
        /// Builds one aggregation from the active wheel: each non-zero native interface pointer
        /// gets wrapped in its adapter, while a zero pointer leaves that member unset. Along the
        /// way the ITM, rev LED, flag LED, display LED and tuning menu view models are told the
        /// wheel arrived. The input adapter is always created from the wheel name. bRimChangedOnly
        /// reaches only the tuning menu view model here.
        /// </summary>
        DeviceAdapterAggregation AdapterCollectionFromWheelAndUINotify(EfsdDeviceWheel ActiveDeviceWheel, bool bRimChangedOnly = false)
        {
            DeviceAdapterAggregation AdapterCollection = new DeviceAdapterAggregation();

            if (IntPtr.Zero != ActiveDeviceWheel.ItmInterface)
            {
                ITMAdapterCPP ITMInterface = new ITMAdapterCPP(ActiveDeviceWheel.ItmInterface, ActiveDeviceWheel.Properties);
                AdapterCollection.ITM = ITMInterface;
                // The ITM view model gets its device adapter before it hears of the wheel.
                _ViewModelITM.SetITMDevice(ITMInterface);
                _ViewModelITM.EventWheelArrived(ActiveDeviceWheel);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.LedRevsInterface)
            {
                // The wheel rev LED adapter is built with false and the base one with true,
                // matching the flags the two rev LED view models were constructed with.
                RevLedAdapterCPP RevLedAdapter = new RevLedAdapterCPP(ActiveDeviceWheel.LedRevsInterface, ActiveDeviceWheel.Properties, false);
                AdapterCollection.RevLedWheel = RevLedAdapter;
                _ViewModelRevLedWheel.EventWheelArrived(ActiveDeviceWheel, true);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.LedRevsBaseInterface)
            {
                RevLedAdapterCPP RevLedAdapter = new RevLedAdapterCPP(ActiveDeviceWheel.LedRevsBaseInterface, ActiveDeviceWheel.Properties, true);
                AdapterCollection.RevLedBase = RevLedAdapter;
                _ViewModelRevLedBase.EventWheelArrived(ActiveDeviceWheel, false);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.LedFlagInterface)
            {
                _ViewModelFlagLeds.EventWheelArrived(ActiveDeviceWheel);
                AdapterCollection.FlagLed = new FlagLedAdapterCPP(ActiveDeviceWheel.LedFlagInterface);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.Led7SegmentInterface)
            {
                _ViewModelDisplayLed.EventWheelArrived(ActiveDeviceWheel);
                AdapterCollection.DisplayLed = new DisplayLedAdapterCPP(ActiveDeviceWheel.Led7SegmentInterface);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.TuningMenuInterface)
            {
                // The tuning menu adapter needs the tuning menu interface, the device object, the
                // wheel command interface and the properties. Since PrivateEventWheelArrivedNotify
                // already called EventWheelArrived on this view model, it is called a second time
                // here, now after its adapter is set.
                AdapterCollection.TuningMenu = new TuningMenuAdapterCPP(ActiveDeviceWheel.TuningMenuInterface, ActiveDeviceWheel.DeviceObject, ActiveDeviceWheel.WheelCommandInterface, ActiveDeviceWheel.Properties);
                _ViewModelTuningMenu.SetTuningMenuDevice(AdapterCollection.TuningMenu);
                _ViewModelTuningMenu.EventWheelArrived(ActiveDeviceWheel, bRimChangedOnly);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.RumbleWheelInterface)
            {
                AdapterCollection.VibrationWheel = new DeviceAdapterVibrationCPP(ActiveDeviceWheel.RumbleWheelInterface);
            }
            // Pedal vibration prefers the base's own pedal rumble. Otherwise PedalDeviceAdapterGet
            // picks the active USB pedal's rumble or a no-vibration adapter, so VibrationPedal is
            // always set.
            if (IntPtr.Zero != ActiveDeviceWheel.RumblePedalViaBaseInterface)
            {
                AdapterCollection.VibrationPedal = new DeviceAdapterVibrationCPP(ActiveDeviceWheel.RumblePedalViaBaseInterface);
            }
            else
            {
                AdapterCollection.VibrationPedal = PedalDeviceAdapterGet(m_DeviceCollection);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.ForceFeedbackInterface)
            {
                AdapterCollection.FFB = new DeviceAdapterFFB(ActiveDeviceWheel.ForceFeedbackInterface);
            }
            AdapterCollection.Input = new DeviceAdapterCppInput(ActiveDeviceWheel.Name);
            if (IntPtr.Zero != ActiveDeviceWheel.LedButtonInterface)
            {
                AdapterCollection.ButtonLed = new DeviceAdapterButtonLedCPP(ActiveDeviceWheel.LedButtonInterface);
            }

            return AdapterCollection;
        }


        /// <summary>
        /// A USB pedal contributes only a vibration adapter, and only when its rumble interface is
        /// non-zero.
        /// </summary>
        DeviceAdapterAggregation AdapterCollectionFromPedalAndUINotify(EfsdDevicePedal ActiveDevicePedal)
        {
            DeviceAdapterAggregation AdapterCollection = new DeviceAdapterAggregation();
            if (IntPtr.Zero != ActiveDevicePedal.RumblePedalViaUsbInterface)
            {
                AdapterCollection.VibrationPedal = new DeviceAdapterVibrationCPP(ActiveDevicePedal.RumblePedalViaUsbInterface);
            }
            return AdapterCollection;
        }
        /// <summary>
        /// Never returns null: priority is the active USB pedal's rumble, then the active wheel's
        /// pedal rumble through the base, then a no-vibration adapter. Example: a USB pedal with
        /// zero rumble pointer plus a base with pedal rumble yields the base adapter.
        /// </summary>
        IDeviceAdapterVibration PedalDeviceAdapterGet(EfsdDeviceCollection DeviceCollection)
        {
            EfsdDevicePedal ActivePedal = DeviceCollection.ActivePedalGet();
            if (null != ActivePedal)
            {
                if (IntPtr.Zero != ActivePedal.RumblePedalViaUsbInterface)
                {
                    return new DeviceAdapterVibrationCPP(ActivePedal.RumblePedalViaUsbInterface);
                }
            }
            EfsdDeviceWheel ActiveWheel = DeviceCollection.ActiveWheelGet();
            if (null != ActiveWheel)
            {
                if (IntPtr.Zero != ActiveWheel.RumblePedalViaBaseInterface)
                {
                    return new DeviceAdapterVibrationCPP(ActiveWheel.RumblePedalViaBaseInterface);
                }
            }
            return new NoVibrationDeviceAdapter();
        }

        /// <summary>
        /// Hier wird bewußt nur das Vibrationsadapter-Objekt der Base/Wheel zurückgegeben, wenn keine USB-Pedale angeschlossen sind
        /// sonst sind die Vibrationseinstellungen nicht editierbar, wenn das UI zunächst auf die Lenkung eingestellt wird, denn das Pedal wird nicht abgefragt.
        /// Erst bei einer anderen Auswahl(am besten auf dem Pedal stehend) wird das Pedal-Device ermittelt.
        /// Danach ist das Editieren an Lenkung richtig.
        /// </summary>
        public IDeviceAdapterVibration GetPedalWhellVibrationAdapterIfAvailable(EfsdDeviceCollection DeviceCollection)
        {
            // Unlike PedalDeviceAdapterGet it ignores the active USB pedal, returning the base
            // pedal rumble adapter or a no-vibration adapter, never null. It is used after a pedal
            // removal to give the service its new pedal vibration source.
            EfsdDeviceWheel ActiveWheel = DeviceCollection.ActiveWheelGet();
            if (null != ActiveWheel)
            {
                if (IntPtr.Zero != ActiveWheel.RumblePedalViaBaseInterface)
                {
                    return new DeviceAdapterVibrationCPP(ActiveWheel.RumblePedalViaBaseInterface);
                }
            }
            return new NoVibrationDeviceAdapter();
        }
        /// <summary>
        /// Announces a wheel as the active one. The tuning menu hears first, then the aggregation
        /// is built, which also tells the ITM and LED view models; the service gets the aggregation
        /// before the button LED, FFB, vibration and save/load view models are told. Last the wheel
        /// command is pointed at it, its button module refreshed and the settings event handle
        /// handed to it.
        /// </summary>
        void PrivateEventWheelArrivedNotify(EfsdDeviceWheel ActiveDeviceWheel, bool bRimChangedOnly = false)
        {
            _ViewModelTuningMenu.EventWheelArrived(ActiveDeviceWheel, bRimChangedOnly);
            DeviceAdapterAggregation AdapterCollection = AdapterCollectionFromWheelAndUINotify(ActiveDeviceWheel, bRimChangedOnly);

            _FanalabService.WheelArrived(AdapterCollection);

            // Button LEDs are told only if the wheel has a button LED interface.
            if (IntPtr.Zero != ActiveDeviceWheel.LedButtonInterface)
            {
                m_DeviceWheelLedBacklightButtons.EventWheelArrived(ActiveDeviceWheel);
            }
            _ViewModelFFB.EventWheelArrived(ActiveDeviceWheel);
            _ViewModelVibration.EventWheelArrived(ActiveDeviceWheel);
            m_DeviceWheelSaveLoad.EventWheelArrived(ActiveDeviceWheel);
            m_InterfaceWheelCommand.DeviceWheelSet(ActiveDeviceWheel);
            m_InterfaceWheelCommand.ButtonModuleRefresh();

            ActiveDeviceWheel.DeviceSettingsChangedEventSubscribe(m_hEventSettingsUpdate.SafeWaitHandle.DangerousGetHandle());
        }
        /// <summary>
        /// Wraps the pedal's rumble for the service, then tells vibration (false marks it as a USB
        /// pedal, not one on the wheel) and save/load.
        /// </summary>
        void PrivateEventPedalArrivedNotify(EfsdDevicePedal ActiveDevicePedal)
        {

            DeviceAdapterAggregation AdapterCollection = AdapterCollectionFromPedalAndUINotify(ActiveDevicePedal);
            _FanalabService.PedalArrived(AdapterCollection);

            _ViewModelVibration.EventPedalArrived(ActiveDevicePedal, false);
            m_DeviceWheelSaveLoad.EventPedalArrived(ActiveDevicePedal);
        }
        /// <summary>
        /// Counterpart of PrivateEventWheelArrivedNotify. The wheel command is detached first, and
        /// the ITM and tuning menu view models get no-op adapters after being told, replacing the
        /// ones set when the wheel arrived. bRimChangedOnly is passed to the service, ITM and
        /// tuning menu so they can tell a rim swap from a real removal.
        /// </summary>
        void PrivateEventWheelRemovedNotify(bool bRimChangedOnly = false)
        {
            m_InterfaceWheelCommand.DeviceWheelSet(null);
            _ViewModelDisplayLed.EventWheelRemoved();
            _ViewModelFlagLeds.EventWheelRemoved();
            _ViewModelRevLedWheel.EventWheelRemoved();
            _ViewModelRevLedBase.EventWheelRemoved();
            _FanalabService.WheelRemoved(bRimChangedOnly);
            m_DeviceWheelLedBacklightButtons.EventWheelRemoved();
            _ViewModelFFB.EventWheelRemoved();
            _ViewModelITM.EventWheelRemoved(bRimChangedOnly);
            _ViewModelITM.SetITMDevice (new NoITMDeviceAdapter());
            _ViewModelVibration.EventWheelRemoved();
            m_DeviceWheelSaveLoad.EventWheelRemoved();
            _ViewModelTuningMenu.EventWheelRemoved(bRimChangedOnly);
            _ViewModelTuningMenu.SetTuningMenuDevice(new NoTuningMenuAdapter());
        }
        /// <summary>
        /// Whether the removed wheel was active is captured before Remove, since removal can change
        /// the active wheel. Only an active wheel triggers removal notifications and, if other
        /// wheels remain, an arrival notification for whatever the collection now reports as
        /// active. Example: wheels A active and B; removing A notifies removal then B's arrival,
        /// while removing B only updates the grid. The device is destroyed and released before the
        /// grid and counts are updated.
        /// </summary>
        void PrivateDeviceWheelRemoved(String DeviceName)
        {
            EfsdDeviceWheel DevicePreRemove = (EfsdDeviceWheel)m_DeviceCollection.DeviceGet(DeviceName);
            bool WheelIsActive = (m_DeviceCollection.ActiveWheelGet() == DevicePreRemove);
           
            m_DeviceCollection.Remove(DeviceName);
            if (WheelIsActive)
            {
                PrivateEventWheelRemovedNotify();
            }
            DevicePreRemove.Destroy(false);
            m_DeviceCollection.Release(DevicePreRemove);
            PrivateDeviceGridUiRemove(DeviceName, EfsdDevice.TYPE.WHEEL);
            m_DeviceCollection.CountWheel();
            if ((m_DeviceCollection.CountWheel() > 0) && WheelIsActive)
            {
                PrivateEventWheelArrivedNotify(m_DeviceCollection.ActiveWheelGet());
            }
        }
        /// <summary>
        /// Same pattern for pedals. If the removed pedal was active, vibration and save/load are
        /// told, and the service gets the base pedal rumble or a no-vibration adapter; if more
        /// pedals remain the new active one is then announced.
        /// </summary>
        void PrivateDevicePedalRemoved(String DeviceName)
        {
            EfsdDevicePedal PreRemovePedal = (EfsdDevicePedal)m_DeviceCollection.DeviceGet(DeviceName);
            bool WasActivePedal = (m_DeviceCollection.ActivePedalGet() == PreRemovePedal);

            m_DeviceCollection.Remove(DeviceName);
            if (WasActivePedal)
            {
                _ViewModelVibration.EventPedalRemoved();
                m_DeviceWheelSaveLoad.EventPedalRemoved();

                _FanalabService.PedalRemoveOrSet(GetPedalWhellVibrationAdapterIfAvailable(m_DeviceCollection));

            }
            
            PreRemovePedal.Destroy();
            m_DeviceCollection.Release(PreRemovePedal);
            PrivateDeviceGridUiRemove(DeviceName, EfsdDevice.TYPE.PEDAL);
            if ((m_DeviceCollection.CountPedal() > 0) && WasActivePedal)
            {
                PrivateEventPedalArrivedNotify(m_DeviceCollection.ActivePedalGet());
            }
        }
        /// <summary>
        /// Only acts when Remove succeeds. If shifters remain, the active one follows the shifter
        /// tab's selected item in the grid.
        /// </summary>
        void PrivateDeviceShifterRemoved(String DeviceName)
        {
            if (m_DeviceCollection.Remove(DeviceName))
            {
                PrivateDeviceGridUiRemove(DeviceName, EfsdDevice.TYPE.SHIFTER);
                if (m_DeviceCollection.CountShifter() > 0)
                {
                    String TabSelectedItemShifter = m_PCUiUserControlGridDevicesInstance.TabSelectedItemShifter.DeviceName;
                    m_DeviceCollection.ActiveShifterSet(TabSelectedItemShifter);
                }
            }
        }
        /// <summary>
        /// Same as for shifters, with the handbrake tab's selected item.
        /// </summary>
        void PrivateDeviceHandbrakeRemoved(String DeviceName)
        {
            if (m_DeviceCollection.Remove(DeviceName))
            {
                PrivateDeviceGridUiRemove(DeviceName, EfsdDevice.TYPE.HANDBRAKE);
                if (m_DeviceCollection.CountHandbrake() > 0)
                {
                    String TabSelectedItemHandbrake = m_PCUiUserControlGridDevicesInstance.TabSelectedItemHanbrake.DeviceName;
                    m_DeviceCollection.ActiveHandbrakeSet(TabSelectedItemHandbrake);
                }
            }
        }
        /// <summary>
        /// Makes the wheel selected in the grid tab active, then runs the full refresh so listeners
        /// switch to it.
        /// </summary>
        void PrivateDeviceWheelChanged()
        {
            m_DeviceCollection.ActiveWheelSet(m_PCUiUserControlGridDevicesInstance.TabSelectedItemWheel.DeviceName);
            PrivateDeviceWheelRefresh();
        }
        /// <summary>
        /// Makes the selected pedal active and announces it without a removal notification for the
        /// previous one.
        /// </summary>
        void PrivateDevicePedalChanged()
        {
            m_DeviceCollection.ActivePedalSet(m_PCUiUserControlGridDevicesInstance.TabSelectedItemPedal.DeviceName);
            PrivateDeviceWheelAndUsbPedalSelect();
            PrivateEventPedalArrivedNotify(m_DeviceCollection.ActivePedalGet());
        }
        /// <summary>
        /// Does nothing without an active wheel. Otherwise it announces a rim-only removal, waits
        /// 100 ms and refreshes the wheel. On success the grid entry at the selected tab index is
        /// replaced, the wheel is set active again by name, the radio buttons are recomputed and
        /// arrival is announced with bRimChangedOnly true. If Refresh fails, listeners stay in the
        /// removed state until another arrival.
        /// </summary>
        void PrivateDeviceWheelRefresh()
        {
            EfsdDeviceWheel ActiveDeviceWheel = m_DeviceCollection.ActiveWheelGet();
            if (null == ActiveDeviceWheel)
            {
                return;
            }
            PrivateEventWheelRemovedNotify(true);
            Thread.Sleep(100);
            if (ActiveDeviceWheel.Refresh(true))
            {
                EfsdDeviceWheel ActiveDeviceWheel2 = m_DeviceCollection.ActiveWheelGet();
                m_PCUiUserControlGridDevicesInstance.WheelBaseAndComponentsReplace(m_PCUiUserControlGridDevicesInstance.TabSelectedIndexWheel, ActiveDeviceWheel2.Name, ActiveDeviceWheel2.Properties);
                m_DeviceCollection.ActiveWheelSet(ActiveDeviceWheel2.Name);
                PrivateDeviceWheelAndUsbPedalSelect();
                PrivateEventWheelArrivedNotify(ActiveDeviceWheel, true);

            }
        }
        /// <summary>
        /// Sets the two pedal radio buttons from the wheel and pedal counts. A base pedal counts
        /// only if the active wheel's pedal type is not ANALOG, UNINITIALIZED or UNKNOWN. Example:
        /// a wheel with such a pedal and no USB pedal shows and selects the wheel button; a wheel
        /// with an analog pedal plus a USB pedal shows and selects only the USB button.
        /// </summary>
        void PrivateDeviceWheelAndUsbPedalSelect()
        {
            if (0 == m_DeviceCollection.CountWheel() && 0 == m_DeviceCollection.CountPedal())
            {
                m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
                m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Hidden;
            }
            else if (0 < m_DeviceCollection.CountWheel() && 0 == m_DeviceCollection.CountPedal())
            {
                m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Hidden;
                short PedalType = m_DeviceCollection.ActiveWheelGet().Properties.WheelPedalType;
                if((EndorFanatecSdkLibAdaptor.PEDAL_TYPE.ANALOG != PedalType) &&
                    (EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED != PedalType) &&
                    (EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNKNOWN != PedalType))
                {
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Visible;
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalSelected = true;
                }
                else
                {
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
                }
                
            }
            else if (0 == m_DeviceCollection.CountWheel() && 0 < m_DeviceCollection.CountPedal())
            {
                m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
                m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Visible;
                m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalSelected = true;
            }
            else if (0 < m_DeviceCollection.CountWheel() && 0 < m_DeviceCollection.CountPedal())
            {

                short prop_PedalType = m_DeviceCollection.ActiveWheelGet().Properties.WheelPedalType;
                if ((EndorFanatecSdkLibAdaptor.PEDAL_TYPE.ANALOG != prop_PedalType)
                    && (EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED != prop_PedalType)
                    && (EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNKNOWN != prop_PedalType))
                {
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Visible;
                    m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Visible;
                    // With both kinds available the user's choice is kept; the wheel button is
                    // selected only when neither is selected yet.
                    if (!m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalSelected && !m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalSelected)
                    {
                        m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalSelected = true;
                    }
                }
                else
                {
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
                    m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Visible;
                    m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalSelected = true;
                }
            }
        }
        /// <summary>
        /// Both radio handlers switch the vibration view model's pedal source: true means the
        /// active wheel's pedal, false the active USB pedal.
        /// </summary>
        void PrivateDeviceWheelPedalSelected()
        {
            _ViewModelVibration.EventPedalArrived(m_DeviceCollection.ActiveWheelGet(), true);
        }
        void PrivateDeviceUsbPedalSelected()
        {
            _ViewModelVibration.EventPedalArrived(m_DeviceCollection.ActivePedalGet(), false);
        }
        /// <summary>
        /// Logs only the active devices, not every device in the collection; names come from
        /// PCUtilDevice lookups on the active wheel's and pedal's type values.
        /// </summary>
        void PrivateLogInfoDeviceArrived()
        {
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "==========================Device Detected==========================");
            if (null != m_DeviceCollection.ActiveWheelGet())
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "Wheel Base         : " + PCUtilDevice.WheelBaseNameGet(m_DeviceCollection.ActiveWheelGet().Properties.BaseType, m_DeviceCollection.ActiveWheelGet().Properties.WheelType));
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "Wheel Base Rim     : " + PCUtilDevice.WheelRimNameGet(m_DeviceCollection.ActiveWheelGet().Properties.SteeringWheelType, 0));
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "Wheel Base Pedal   : " + PCUtilDevice.PedalsNameGet(m_DeviceCollection.ActiveWheelGet().Properties.WheelPedalType));
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "Wheel Base Shifter : " + PCUtilDevice.ShifterNameGet(m_DeviceCollection.ActiveWheelGet().Properties.WheelShifterType));
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "Wheel Base         : Not Available");
            }
            if (null != m_DeviceCollection.ActivePedalGet())
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "USB Pedal          : " + PCUtilDevice.PedalsNameGet(m_DeviceCollection.ActivePedalGet().Properties.PedalType));
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ALWAYS, "USB Pedal          : Not Available");
            }
            LOGGER.Trace(LOG_LEVEL.ALWAYS, (null != m_DeviceCollection.ActiveShifterGet()) ? "USB Shifter        : Available" : "USB Shifter        : Not Available");
            LOGGER.Trace(LOG_LEVEL.ALWAYS, (null != m_DeviceCollection.ActiveHandbrakeGet()) ? "USB Handbrake      : Available" : "USB Handbrake      : Not Available");
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "===================================================================");
        }
        /// <summary>
        /// DeviceType is the label chosen in PrivateDelegateDeviceRemoved, Unknown for unmatched
        /// types.
        /// </summary>
        void PrivateLogInfoDeviceRemoved(String DeviceName, String DeviceType)
        {
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "==========================Device removed==========================");
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "Device name: " + DeviceName);
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "Device type: " + DeviceType);
            LOGGER.Trace(LOG_LEVEL.ALWAYS, "==================================================================");
        }
    }
}
