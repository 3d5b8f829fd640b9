/*
 * Runs the wheel-device worker. It registers native arrival and removal callbacks with the device
 * SDK, keeps an inventory of wheels, pedals, shifters and handbrakes, and passes device, game and
 * telemetry events on to the per-feature wheel subsystems (LEDs, force feedback, vibration, ITM,
 * tuning menu, save/load). Start initialises the inventory and the subsystems, waits one second
 * for arrival callbacks, then starts the thread whose Run loop blocks on an exit event and a
 * settings-update event that the active wheel is subscribed to. Arrival and removal handlers, UI
 * commands and the game methods all work on the shared device collection, and only the active
 * wheel or pedal is bound to the subsystems. RequestExit stops the SDK event-handler thread and
 * signals the loop to uninitialise everything.
 */
using EndorFanatecSdkDll;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

namespace ObriRio
{
    class PCThreadDeviceWheelMain : PCThreadBase
    {
        //
        // Sdk callback delegates.
        //
        EndorFanatecSdkLibAdaptor.CallbackDeviceArrived m_CallbackDeviceArrived;  ///< Delegate.
        /// <summary>
        /// Both delegates are kept in fields rather than created inline at the Initialize call, so
        /// they stay reachable for as long as the native library may call back through them.
        /// </summary>
        EndorFanatecSdkLibAdaptor.CallbackDeviceRemoved m_CallbackDeviceRemoved;  ///< Delegate.
        //
        // Device Wheel detected.
        //
        CancellationTokenSource m_TokenDeviceArrived = new CancellationTokenSource();
        //
        // Sdk Device Collection.
        //
        EfsdDeviceCollection        m_DeviceCollection = new EfsdDeviceCollection();  ///< All the devices, maybe called an inventory.
        /// <summary>
        /// Shared telemetry object handed to every subsystem in Start; it stays null until Start
        /// runs.
        /// </summary>
        PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;
        /// <summary>
        /// Grid singleton that shows the device rows and pedal radio buttons; the arrival and
        /// removal handlers and the selection logic below all write to it.
        /// </summary>
        PCUiUserControlGridDevices  m_PCUiUserControlGridDevicesInstance = PCUiUserControlGridDevices.Instance;
        //
        // Endurance Sprint and Prorace all in one 
        // event handler thread.
        //
        PCThreadSdkEventHandler m_ThreadSdkEventHandler = new PCThreadSdkEventHandler();
        //
        // Indicates if a game is currently executing the telemetry thread.
        //
        bool m_GameDetected;
        //
        // Wheel Tuning Menu.
        //
        EfsdWheelCommand                m_InterfaceWheelCommand    = new EfsdWheelCommand();
        /// <summary>
        /// The tuning menu is not given the telemetry object in Start. It receives the wheel and
        /// the SDK event-handler thread when a wheel arrives.
        /// </summary>
        PCDeviceWheelTuningMenu         m_DeviceWheelTuningMenu    = new PCDeviceWheelTuningMenu();
        PCDeviceWheelLedFlags           m_DeviceWheelLedFlag       = new PCDeviceWheelLedFlags();
        PCDeviceWheelLedRev             m_DeviceWheelLedRev        = new PCDeviceWheelLedRev();
        /// <summary>
        /// Second instance of the rev LED class. On arrival it is passed false while
        /// m_DeviceWheelLedRev is passed true, and it is bound only when the wheel exposes
        /// LedRevsBaseInterface.
        /// </summary>
        PCDeviceWheelLedRev             m_DeviceWheelLedRevBase    = new PCDeviceWheelLedRev();
        PCDeviceWheelLedThreeDigit      m_DeviceWheelLedThreeDigit = new PCDeviceWheelLedThreeDigit();
        PCDeviceWheelITM                m_DeviceWheelITM           = new PCDeviceWheelITM();
        PCDeviceWheelLedBacklightButtons m_DeviceWheelLedBacklightButtons = new PCDeviceWheelLedBacklightButtons();
        PCDeviceWheelForceFeedback      m_DeviceWheelForceFeedback = new PCDeviceWheelForceFeedback();
        PCDeviceWheelVibration          m_DeviceWheelVibration     = new PCDeviceWheelVibration();
        PCDeviceWheelSaveLoad           m_DeviceWheelSaveLoad      = new PCDeviceWheelSaveLoad();
        AutoResetEvent                  m_EventExit = new AutoResetEvent(false);
        /// <summary>
        /// Its raw handle is passed to DeviceSettingsChangedEventSubscribe, and a signal on it
        /// wakes the update branch of Run.
        /// </summary>
        AutoResetEvent                  m_hEventSettingsUpdate = new AutoResetEvent(false);
        /// <summary>
        /// Run reads the WaitAny result by position, so index 0 must stay the exit event and index
        /// 1 the settings event. Both are AutoResetEvents, so each signal releases one wait and
        /// then clears itself.
        /// </summary>
        WaitHandle[]                    m_EventsAll = new WaitHandle[2];

        /// <summary>
        /// Wires the event array, the UI command relays and the profile-changed handler, and
        /// creates the SDK callback delegates. No device is touched until Start.
        /// </summary>
        public PCThreadDeviceWheelMain() : base()
        {
            m_EventsAll[0] = m_EventExit;
            m_EventsAll[1] = m_hEventSettingsUpdate;
            // Run also executes this command when a rim change is detected, so both the button and
            // a rim swap lead to PrivateDeviceWheelRefresh.
            PCUiUserControlTabMainMenu.Instance.CommandButtonRefreshDevices = new PCUiCommandRelay((param) => PrivateDeviceWheelRefresh());
            m_PCUiUserControlGridDevicesInstance.CommandTabSelectionChangedWheel = new PCUiCommandRelay((param) => PrivateDeviceWheelChanged());
            m_PCUiUserControlGridDevicesInstance.CommandTabSelectionChangedPedal = new PCUiCommandRelay((param) => PrivateDevicePedalChanged());
            m_PCUiUserControlGridDevicesInstance.CommandRadioButtonUsbPedalSelected = new PCUiCommandRelay((param) => PrivateDeviceUsbPedalSelected());
            m_PCUiUserControlGridDevicesInstance.CommandRadioButtonWheelPedalSelected = new PCUiCommandRelay((param) => PrivateDeviceWheelPedalSelected());
            // Profile changes raised by the save/load subsystem go to PrivateProfileChanged, which
            // updates the custom-profile flags on the tabs.
            m_DeviceWheelSaveLoad.ProfileChanged += PrivateProfileChanged;
            // Hide the telemetry pedal and pedal selection until we know something is actually belonging to one of them.
            m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
            // Both pedal radio buttons start hidden. PrivateDeviceWheelAndUsbPedalSelect shows
            // them once devices are counted.
            m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility   = Visibility.Hidden;
            //
            // Create the sdk callbacks.
            //
            m_CallbackDeviceArrived = new EndorFanatecSdkLibAdaptor.CallbackDeviceArrived(PrivateDelegateDeviceArrived);
            m_CallbackDeviceRemoved = new EndorFanatecSdkLibAdaptor.CallbackDeviceRemoved(PrivateDelegateDeviceRemoved);
        }

        /// <summary>
        /// Registers the SDK callbacks, gives each subsystem the shared telemetry object, waits one
        /// second for arrival callbacks, then starts the thread that runs Run.
        /// </summary>
        async public System.Threading.Tasks.Task Start(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            //
            // Initialize all EFSD thread secondary subsystems.
            //
            if (!m_DeviceCollection.Initialize(m_CallbackDeviceArrived, m_CallbackDeviceRemoved))
            {
                // A failed initialise is only logged; the subsystems are still initialised and the
                // thread is still started.
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadDeviceWheelMain::Start() failed!");
            }

            m_TelemetryDataJsonShared = TelemetryDataJsonShared;

            m_DeviceWheelForceFeedback.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelVibration.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelLedFlag.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelLedRev.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelLedRevBase.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelLedThreeDigit.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelITM.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelLedBacklightButtons.Initialize(m_TelemetryDataJsonShared);
            m_DeviceWheelSaveLoad.Initialize(m_TelemetryDataJsonShared);
            UserControlTabSaveLoad showRequiresGameControl = new UserControlTabSaveLoad();
            //
            // Wait for the device arrived callback, it runs on a thread
            // internally in the dll library so sometimes it takes a
            // moment to get the remaining subsystems populated.
            //
            m_TokenDeviceArrived = new CancellationTokenSource();
            // The delay is awaited, so the thread starts about one second after the call.
            // Cancelling m_TokenDeviceArrived during the wait would end it with a
            // TaskCanceledException and skip the Start() call below.
            await System.Threading.Tasks.Task.Delay(1000, m_TokenDeviceArrived.Token);

            //
            // Start this threads message loop.
            //
            Start();
        }

        /// <summary>
        /// Thread body. It loops until the exit event and handles one settings-update signal on
        /// each pass.
        /// </summary>
        protected override void Run()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCThreadDeviceWheelMain::Run | START!");

            while (true)
            {
                //
                // Wait for the async events to signal.
                //
                int result = WaitHandle.WaitAny(m_EventsAll);
                if (0 == result)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCThreadDeviceWheelMain::Run | EventExit Signaled");
                    //
                    // Clean up all the subsystems.
                    //
                    m_DeviceWheelForceFeedback.Uninitialize();
                    m_DeviceWheelVibration.Uninitialize();
                    m_DeviceWheelLedFlag.Uninitialize();
                    m_DeviceWheelLedRev.Uninitialize();
                    m_DeviceWheelLedRevBase.Uninitialize();
                    m_DeviceWheelLedThreeDigit.Uninitialize();
                    m_DeviceWheelITM.Uninitialize();
                    m_DeviceWheelLedBacklightButtons.Uninitialize();
                    m_DeviceCollection.Uninitialize();
                    return;
                }
                else if (1 == result)
                {
                    // With no active wheel the signal is dropped and no subscription is renewed on
                    // this pass.
                    EfsdDeviceWheel deviceWheel = m_DeviceCollection.ActiveWheelGet();
                    if (null != deviceWheel)
                    {
                        // Rim type and rim-module flag are sampled before and after
                        // SteeringWheelUpdate to detect a rim swap. For example, a type of 3
                        // before and 5 after, or the flag going from false to true, triggers the
                        // refresh below.
                        Int16 oldSteeringWheelType = deviceWheel.Properties.SteeringWheelType;
                        bool oldRimAttached = deviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected;

                        deviceWheel.SteeringWheelUpdate();

                        Int16 newSteeringWheelType = deviceWheel.Properties.SteeringWheelType;
                        bool newRimAttached = deviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected;

                        IntPtr ledButtonInterface = deviceWheel.LedButtonInterface;
                        EfsdLedButton ledButtonInterfaceData = new EfsdLedButton();
                        ledButtonInterfaceData.DeviceWheelSet(deviceWheel);
                        // Rev LED mode is switched off on every settings update in which the wheel
                        // reports it enabled.
                        if (ledButtonInterfaceData.IsRevLedModeEnabled())
                        {
                            ledButtonInterfaceData.RevLedModeDisable();
                        }
                        if (oldSteeringWheelType != newSteeringWheelType || oldRimAttached != newRimAttached)
                        {
                            // A rim change refreshes the wheel command interface and then runs the
                            // refresh command. That command unbinds the active wheel from every
                            // subsystem and binds it again.
                            m_InterfaceWheelCommand.BmeRefresh();
                            PCUiUserControlTabMainMenu.Instance.CommandButtonRefreshDevices.Execute(null);
                            // The type is read from the collection again after the refresh. For
                            // the CSWRUHX and PRHUB types the refresh pair is repeated once after
                            // a 500 ms pause.
                            if (EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX == m_DeviceCollection.ActiveWheelGet().Properties.SteeringWheelType ||
                                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB == m_DeviceCollection.ActiveWheelGet().Properties.SteeringWheelType)
                            {
                                Thread.Sleep(500);
                                m_InterfaceWheelCommand.BmeRefresh();
                                PCUiUserControlTabMainMenu.Instance.CommandButtonRefreshDevices.Execute(null);
                            }
                        }

                        // Tuning-menu values and torque mode are refreshed on every update, using
                        // the base type and rim type read after SteeringWheelUpdate.
                        m_DeviceWheelTuningMenu.CbpUpdate();
                        m_DeviceWheelTuningMenu.TorqueModeUpdate(
                            deviceWheel.Properties.BaseType,
                            deviceWheel.Properties.SteeringWheelType);

                        // Subscribes the same event handle again after each update, using the
                        // wheel captured at the top of this pass.
                        deviceWheel.DeviceSettingsChangedEventSubscribe(m_hEventSettingsUpdate.SafeWaitHandle.DangerousGetHandle());
                    }
                }
            }
        }

        /// <summary>
        /// Stops the tuning menu and, if it is running, the SDK event-handler thread, then sets the
        /// exit event so Run uninitialises the subsystems and returns.
        /// </summary>
        public void RequestExit()
        {
            m_DeviceWheelTuningMenu.RequestExit();
            if (m_ThreadSdkEventHandler.IsRunning())
            {
                m_ThreadSdkEventHandler.ExitNow();
                // Wait blocks the caller until the handler thread has finished. The field is
                // cleared only on this path.
                m_ThreadSdkEventHandler.Wait();
                m_ThreadSdkEventHandler = null;
            }
            // m_IsExitRequested is set after the exit event, so Run may already be cleaning up
            // when the flag changes.
            m_EventExit.Set();
            m_IsExitRequested = true;
        }

        /// <summary>
        /// Classifies the game into a profile type and pushes it, with the ids, to every subsystem.
        /// A MajorId of -1 skips the config lookup and counts as supported.
        /// </summary>
        public void GameDetected(int MajorId, int MinorId)
        {
            bool bSupported = true;

            if (MajorId != -1)
            {
                PCXmlFileGameConfig GameConfig = new PCXmlFileGameConfig();
                GameConfig.Initialize();
                int Index = GameConfig.GameIndexGet(MajorId, MinorId);
                // A game counts as supported only if its config entry is supported and not custom.
                // A new config object is built and initialised on each call.
                bSupported = GameConfig.IsSupportedList[Index] && !GameConfig.IsCustomGameList[Index];
            }

            // profileType is 0 for unsupported or custom games, 1 for supported games with MajorId
            // below 1000, and 2 otherwise. For example, MajorId -1 stays supported and, being
            // below 1000, gets 1; a supported, non-custom entry with MajorId 1200 gets 2.
            short profileType = 0;
            if (!bSupported)
            {
                profileType = 0;
            }
            else if (MajorId < 1000)
            {
                profileType = 1;
            }
            else
            {
                profileType = 2;
            }

            m_DeviceWheelLedThreeDigit.EventGameDetected(MajorId, MinorId, profileType);
            m_DeviceWheelLedFlag.EventGameDetected();
            m_DeviceWheelLedRev.EventGameDetected();
            m_DeviceWheelLedRevBase.EventGameDetected();
            m_DeviceWheelLedBacklightButtons.EventGameDetected();
            m_DeviceWheelForceFeedback.EventGameDetected(MajorId, MinorId, profileType);
            m_DeviceWheelVibration.EventGameDetected(MajorId, MinorId, profileType);
            m_DeviceWheelITM.EventGameDetected(profileType);
            m_DeviceWheelSaveLoad.EventGameDetected(MajorId, MinorId);
            // Set last. PrivateProfileChanged checks it to skip UI rebuilds while a game is
            // running.
            m_GameDetected = true;
        }

        /// <summary>
        /// Returns the subsystems to their no-game state and clears m_GameDetected, so later
        /// profile changes rebuild the tabs again.
        /// </summary>
        public void GameRemoved(int MajorId, int MinorId)
        {
            m_DeviceWheelLedThreeDigit.EventGameRemoved();
            m_DeviceWheelLedFlag.EventGameRemoved();
            m_DeviceWheelLedRev.EventGameRemoved();
            m_DeviceWheelLedRevBase.EventGameRemoved();
            m_DeviceWheelLedThreeDigit.EventGameRemoved();
            m_DeviceWheelLedBacklightButtons.EventGameRemoved();
            m_DeviceWheelITM.EventGameRemoved();
            m_DeviceWheelForceFeedback.EventGameRemoved();
            m_DeviceWheelVibration.EventGameRemoved();
            m_DeviceWheelITM.EventGameRemoved();
            m_DeviceWheelSaveLoad.EventGameRemoved();
            m_GameDetected = false;
        }

        /// <summary>
        /// Variant of GameDetected that skips the config lookup and uses profile type 1 whatever
        /// the ids are.
        /// </summary>
        public void GameGeitDetected(int MajorId, int MinorId)
        {
            short profileType = 1;
            m_DeviceWheelLedThreeDigit.EventGameDetected(MajorId, MinorId, profileType);
            m_DeviceWheelLedFlag.EventGameDetected();
            m_DeviceWheelLedRev.EventGameDetected();
            m_DeviceWheelLedRevBase.EventGameDetected();
            m_DeviceWheelITM.EventGameDetected(profileType);
            m_DeviceWheelForceFeedback.EventGameDetected(MajorId, MinorId, profileType);
            m_DeviceWheelVibration.EventGameDetected(MajorId, MinorId, profileType);
            m_DeviceWheelSaveLoad.EventGameDetected(MajorId, MinorId);
            m_GameDetected = true;
        }

        /// <summary>
        /// Passes the data-ready event on to the subsystems. The data itself is the shared object
        /// each subsystem received in Start.
        /// </summary>
        public void GameTelemetryReady()
        {
            m_DeviceWheelLedRev.EventTelemetryDataReady();
            m_DeviceWheelLedRevBase.EventTelemetryDataReady();
            m_DeviceWheelLedFlag.EventTelemetryDataReady();
            m_DeviceWheelLedThreeDigit.EventTelemetryDataReady();
            m_DeviceWheelForceFeedback.EventTelemetryDataReady();
            m_DeviceWheelVibration.EventTelemetryDataReady();
            m_DeviceWheelITM.EventTelemetryDataReady();
            m_DeviceWheelLedBacklightButtons.EventTelemetryDataReady();
            m_DeviceWheelSaveLoad.EventTelemetryDataReady();
        }

        /// <summary>
        /// Passes the telemetry-stopped event on to the LED, force feedback, vibration, ITM and
        /// backlight subsystems.
        /// </summary>
        public void GameTelemetryStopped()
        {
            m_DeviceWheelLedFlag.EventTelemetryDataStopped();
            m_DeviceWheelLedRev.EventTelemetryDataStopped();
            m_DeviceWheelLedRevBase.EventTelemetryDataStopped();
            m_DeviceWheelLedThreeDigit.EventTelemetryDataStopped();
            m_DeviceWheelForceFeedback.EventTelemetryDataStopped();
            m_DeviceWheelVibration.EventTelemetryDataStopped();
            m_DeviceWheelITM.EventTelemetryDataStopped();
            m_DeviceWheelLedBacklightButtons.EventTelemetryDataStopped();
        }

        void PrivateProfileChanged(int MajorId, int MinorId)
        {
            // MajorId 1000 or above marks a custom profile. For example, 1005 sets the flag true
            // on all four tabs, and 42 sets it false.
            bool isCustomProfile = (MajorId >= 1000);
            PCUiUserControlTabLed.Instance.IsCustomGameProfile          = isCustomProfile;
            PCUiUserControlTabVibration.Instance.IsCustomGameProfile    = isCustomProfile;
            PCUiUserControlTabDynamicFfbMenu.Instance.IsCustomGameProfile = isCustomProfile;
            PCUiUserControlTabITM.Instance.IsCustomGameProfile          = isCustomProfile;
            // While a game is running only the flags change. The dock panels, vibration settings,
            // ITM and tuning menu are rebuilt only when no game is detected.
            if (false == m_GameDetected)
            {
                PCUiUserControlTabLed.Instance.RefreshDockPanels(MajorId, MinorId);
                PCUiUserControlTabVibration.Instance.VibrationSettingsBuild(MajorId, MinorId);
                m_DeviceWheelITM.EventProfileChanged(isCustomProfile);
                m_DeviceWheelTuningMenu.EventProfileChanged();
            }
        }

        /// <summary>
        /// Runs on the library's callback thread (see the wait in Start). It dispatches by device
        /// type and then logs the active-device summary. For unrecognised types only the summary is
        /// logged.
        /// </summary>
        private void PrivateDelegateDeviceArrived(IntPtr Device, String DeviceName, int Type)
        {
            if (EfsdDevice.TYPE.WHEEL == (EfsdDevice.TYPE)Type)
            {
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCThreadDeviceWheelMain::PrivateDelegateDeviceArrived | " + DeviceName + " device wheel detected");
                PrivateDeviceWheelArrived(Device, DeviceName);
            }
            else if (EfsdDevice.TYPE.PEDAL == (EfsdDevice.TYPE)Type)
            {
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCThreadDeviceWheelMain::PrivateDelegateDeviceArrived | " + DeviceName + " device pedal detected");
                PrivateDevicePedalArrived(Device, DeviceName);
            }
            else if (EfsdDevice.TYPE.SHIFTER == (EfsdDevice.TYPE)Type)
            {
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCThreadDeviceWheelMain::PrivateDelegateDeviceArrived | " + DeviceName + " device shifter detected");
                PrivateDeviceShifterArrived(Device, DeviceName);
            }
            else if (EfsdDevice.TYPE.HANDBRAKE == (EfsdDevice.TYPE)Type)
            {
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCThreadDeviceWheelMain::PrivateDelegateDeviceArrived | " + DeviceName + " device handbrake detected");
                PrivateDeviceHandbrakeArrived(Device, DeviceName);
            }
            PrivateLogInfo();
        }

        private void PrivateDelegateDeviceRemoved(String DeviceName, int Type)
        {
            // Dispatches removals by type, with no logging and no summary.
            if (EfsdDevice.TYPE.WHEEL == (EfsdDevice.TYPE)Type)
            {
                PrivateDeviceWheelRemoved(DeviceName);
            }
            if (EfsdDevice.TYPE.PEDAL == (EfsdDevice.TYPE)Type)
            {
                PrivateDevicePedalRemoved(DeviceName);
            }
            if (EfsdDevice.TYPE.SHIFTER == (EfsdDevice.TYPE)Type)
            {
                PrivateDeviceShifterRemoved(DeviceName);
            }
            if (EfsdDevice.TYPE.HANDBRAKE == (EfsdDevice.TYPE)Type)
            {
                PrivateDeviceHandbrakeRemoved(DeviceName);
            }
        }

        /// <summary>
        /// Only the first wheel drives the subsystems. After a successful Add, a count of 1 means
        /// this is the only wheel and it is announced; a second wheel (count 2) is only added to
        /// the grid.
        /// </summary>
        private void PrivateDeviceWheelArrived(IntPtr Device, String DeviceName)
        {
            if (m_DeviceCollection.Add(Device, DeviceName, EfsdDevice.TYPE.WHEEL))
            {
                // 'as' yields null if the stored object is not a wheel. That case is logged and
                // returns before any grid row is added.
                EfsdDeviceWheel DeviceWheelCurrent = m_DeviceCollection.DeviceGet(DeviceName) as EfsdDeviceWheel;
                if (null == DeviceWheelCurrent)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadDeviceWheelMain::PrivateDeviceWheelArrived null == DeviceWheelCurrent!");
                    return;
                }
                PrivateDeviceGridUiAdd(DeviceWheelCurrent, EfsdDevice.TYPE.WHEEL);
                if (1 == m_DeviceCollection.CountWheel())
                {
                    PrivateEventWheelArrivedNotify(DeviceWheelCurrent);
                }
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadDeviceWheelMain::PrivateDeviceWheelArrived | m_DeviceCollection.Add() failed!");
            }
        }

        /// <summary>
        /// Same first-device rule as for wheels. The direct cast throws if the stored object is not
        /// a pedal.
        /// </summary>
        private void PrivateDevicePedalArrived(IntPtr Device, String DeviceName)
        {
            if (m_DeviceCollection.Add(Device, DeviceName, EfsdDevice.TYPE.PEDAL))
            {
                PrivateDeviceGridUiAdd(m_DeviceCollection.DeviceGet(DeviceName), EfsdDevice.TYPE.PEDAL);
                if (1 == m_DeviceCollection.CountPedal())
                {
                    PrivateEventPedalArrivedNotify((EfsdDevicePedal)(m_DeviceCollection.DeviceGet(DeviceName)));
                }
            }
            else
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadDeviceWheelMain::PrivateDevicePedalArrived | m_DeviceCollection.Add() failed!");
            }
        }

        /// <summary>
        /// Shifters and handbrakes have no subsystems. They are only added to the collection and to
        /// the grid update.
        /// </summary>
        private void PrivateDeviceShifterArrived(IntPtr Device, String DeviceName)
        {
            m_DeviceCollection.Add(Device, DeviceName, EfsdDevice.TYPE.SHIFTER);
            PrivateDeviceGridUiAdd(m_DeviceCollection.DeviceGet(DeviceName), EfsdDevice.TYPE.SHIFTER);
        }

        private void PrivateDeviceHandbrakeArrived(IntPtr Device, String DeviceName)
        {
            m_DeviceCollection.Add(Device, DeviceName, EfsdDevice.TYPE.HANDBRAKE);
            PrivateDeviceGridUiAdd(m_DeviceCollection.DeviceGet(DeviceName), EfsdDevice.TYPE.HANDBRAKE);
        }

        /// <summary>
        /// Only wheels and pedals get a grid row here. Shifters and handbrakes fall through to the
        /// radio-button update, which runs for every type.
        /// </summary>
        private void PrivateDeviceGridUiAdd(EfsdDevice NewDevice, EfsdDevice.TYPE DeviceType)
        {
            if (EfsdDevice.TYPE.WHEEL == DeviceType)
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
        /// Mirrors PrivateDeviceGridUiAdd. Rows are removed by device name, and the radio buttons
        /// are recomputed afterwards from the updated counts.
        /// </summary>
        private void PrivateDeviceGridUiRemove(String DeviceName, EfsdDevice.TYPE DeviceType)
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
        /// Binds a wheel to every subsystem. Subsystems tied to an optional native interface are
        /// bound only when that pointer is non-zero; for example, a wheel without LedRevsInterface
        /// leaves m_DeviceWheelLedRev unbound. bRimChangedOnly reaches only the tuning menu.
        /// </summary>
        private void PrivateEventWheelArrivedNotify(EfsdDeviceWheel ActiveDeviceWheel, bool bRimChangedOnly = false)
        {
            // The tuning menu and ITM share the current SDK event-handler thread. It is replaced
            // whenever the active wheel is removed.
            m_DeviceWheelTuningMenu.EventWheelArrived(ActiveDeviceWheel, m_ThreadSdkEventHandler, bRimChangedOnly);
            m_DeviceWheelLedThreeDigit.EventWheelArrived(ActiveDeviceWheel);

            if (IntPtr.Zero != ActiveDeviceWheel.LedFlagInterface)
            {
                m_DeviceWheelLedFlag.EventWheelArrived(ActiveDeviceWheel);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.LedRevsInterface)
            {
                m_DeviceWheelLedRev.EventWheelArrived(ActiveDeviceWheel, true);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.LedRevsBaseInterface)
            {
                m_DeviceWheelLedRevBase.EventWheelArrived(ActiveDeviceWheel, false);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.ItmInterface)
            {
                m_DeviceWheelITM.EventWheelArrived(ActiveDeviceWheel, m_ThreadSdkEventHandler);
            }
            if (IntPtr.Zero != ActiveDeviceWheel.LedButtonInterface)
            {
                m_DeviceWheelLedBacklightButtons.EventWheelArrived(ActiveDeviceWheel);
            }

            m_DeviceWheelForceFeedback.EventWheelArrived(ActiveDeviceWheel);
            m_DeviceWheelVibration.EventWheelArrived(ActiveDeviceWheel);
            m_DeviceWheelSaveLoad.EventWheelArrived(ActiveDeviceWheel);
            m_InterfaceWheelCommand.DeviceWheelSet(ActiveDeviceWheel);
            // The command interface is pointed at this wheel before its refresh. The
            // settings-changed subscription is made after all subsystems are bound.
            m_InterfaceWheelCommand.BmeRefresh();

            ActiveDeviceWheel.DeviceSettingsChangedEventSubscribe(m_hEventSettingsUpdate.SafeWaitHandle.DangerousGetHandle());
        }

        /// <summary>
        /// A pedal arrival reaches only vibration, as a USB pedal with the flag false, and
        /// save/load.
        /// </summary>
        private void PrivateEventPedalArrivedNotify(EfsdDevicePedal ActiveDevicePedal)
        {
            m_DeviceWheelVibration.EventPedalArrived(ActiveDevicePedal, false);
            m_DeviceWheelSaveLoad.EventPedalArrived(ActiveDevicePedal);
        }

        /// <summary>
        /// Clears the wheel command interface first, then unbinds each subsystem. bRimChangedOnly
        /// is passed only to ITM and the tuning menu: true for a refresh, false for a real unplug.
        /// </summary>
        private void PrivateEventWheelRemovedNotify(bool bRimChangedOnly = false)
        {
            m_InterfaceWheelCommand.DeviceWheelSet(null);
            m_DeviceWheelLedThreeDigit.EventWheelRemoved();
            m_DeviceWheelLedFlag.EventWheelRemoved();
            m_DeviceWheelLedRev.EventWheelRemoved();
            m_DeviceWheelLedRevBase.EventWheelRemoved();
            m_DeviceWheelLedBacklightButtons.EventWheelRemoved();
            m_DeviceWheelForceFeedback.EventWheelRemoved();
            m_DeviceWheelITM.EventWheelRemoved(bRimChangedOnly);
            m_DeviceWheelVibration.EventWheelRemoved();
            m_DeviceWheelSaveLoad.EventWheelRemoved();
            m_DeviceWheelTuningMenu.EventWheelRemoved(bRimChangedOnly);
        }

        /// <summary>
        /// Order matters. Whether the wheel was active is read before Remove, the subsystems are
        /// unbound and the handler thread replaced before the device object is destroyed, and the
        /// next wheel is announced only after the UI row is gone.
        /// </summary>
        private void PrivateDeviceWheelRemoved(String DeviceName)
        {
            // Remove from the collection.
            EfsdDeviceWheel DeviceWheelCurrent = (EfsdDeviceWheel)(m_DeviceCollection.DeviceGet(DeviceName));
            // Compared before Remove, because afterwards the collection no longer holds this wheel
            // to compare against.
            bool bActiveDevice = (m_DeviceCollection.ActiveWheelGet() == DeviceWheelCurrent);
            m_DeviceCollection.Remove(DeviceName);

            // If this is the active device, notify the subsystems. Their event handler thread then
            // cleans itself up, and the next wheel gets a new one.
            if (bActiveDevice)
            {
                PrivateEventWheelRemovedNotify();
                // ExitNow followed by Wait blocks until the old handler thread ends. The new
                // instance is handed to the tuning menu and ITM at the next arrival.
                m_ThreadSdkEventHandler.ExitNow();
                m_ThreadSdkEventHandler.Wait();
                m_ThreadSdkEventHandler = new PCThreadSdkEventHandler();
            }

            // Free the dongle interface down the line. 
            DeviceWheelCurrent.Destroy(false);

            // Release the device type object.
            m_DeviceCollection.Release(DeviceWheelCurrent);

            // Remove from the UI.
            PrivateDeviceGridUiRemove(DeviceName, EfsdDevice.TYPE.WHEEL);


            // Is there another device connection?
            if (m_DeviceCollection.CountWheel() > 0 & bActiveDevice)
            {
                // If the active wheel left and others remain, the wheel the collection now reports
                // as active is announced. Removing an inactive wheel leaves the subsystems
                // untouched.
                PrivateEventWheelArrivedNotify(m_DeviceCollection.ActiveWheelGet());
            }
        }

        /// <summary>
        /// Same order as wheel removal, without a handler thread. Only vibration and save/load are
        /// unbound.
        /// </summary>
        private void PrivateDevicePedalRemoved(String DeviceName)
        {
            // Remove from the collection.
            EfsdDevicePedal DevicePedalCurrent = (EfsdDevicePedal)(m_DeviceCollection.DeviceGet(DeviceName));
            bool bActiveDevice = (m_DeviceCollection.ActivePedalGet() == DevicePedalCurrent);
            m_DeviceCollection.Remove(DeviceName);

            if (bActiveDevice)
            {
                m_DeviceWheelVibration.EventPedalRemoved();
                m_DeviceWheelSaveLoad.EventPedalRemoved();
            }

            // Free the dongle interface down the line. 
            DevicePedalCurrent.Destroy();

            // Release the device type object.
            m_DeviceCollection.Release(DevicePedalCurrent);

            // Remove from the UI.
            PrivateDeviceGridUiRemove(DeviceName, EfsdDevice.TYPE.PEDAL);

            // Is there another device connection? and are we the current active device?
            if (m_DeviceCollection.CountPedal() > 0 & bActiveDevice)
            {
                // Runs only when the removed pedal was the active one and another pedal is still
                // connected.
                PrivateEventPedalArrivedNotify(m_DeviceCollection.ActivePedalGet());
            }
        }

        private void PrivateDeviceShifterRemoved(String DeviceName)
        {
            // Acts only when Remove succeeds. The grid row is removed first, then, if shifters
            // remain, the shifter selected in the grid becomes active.
            if (m_DeviceCollection.Remove(DeviceName))
            {
                PrivateDeviceGridUiRemove(DeviceName, EfsdDevice.TYPE.SHIFTER);
                if (m_DeviceCollection.CountShifter() > 0)
                {
                    String ActiveDeviceName = m_PCUiUserControlGridDevicesInstance.TabSelectedItemShifter.DeviceName;
                    m_DeviceCollection.ActiveShifterSet(ActiveDeviceName);
                }
            }
        }

        private void PrivateDeviceHandbrakeRemoved(String DeviceName)
        {
            // Same flow as shifter removal, using the grid's selected handbrake item.
            if (m_DeviceCollection.Remove(DeviceName))
            {
                PrivateDeviceGridUiRemove(DeviceName, EfsdDevice.TYPE.HANDBRAKE);
                if (m_DeviceCollection.CountHandbrake() > 0)
                {
                    String ActiveDeviceName = m_PCUiUserControlGridDevicesInstance.TabSelectedItemHanbrake.DeviceName;
                    m_DeviceCollection.ActiveHandbrakeSet(ActiveDeviceName);
                }
            }
        }

        /// <summary>
        /// The grid selection becomes the active wheel. The refresh then unbinds the subsystems and
        /// binds them to that wheel.
        /// </summary>
        void PrivateDeviceWheelChanged()
        {
            // The user changed the selected wheel.
            m_DeviceCollection.ActiveWheelSet(m_PCUiUserControlGridDevicesInstance.TabSelectedItemWheel.DeviceName);
            PrivateDeviceWheelRefresh();
        }

        /// <summary>
        /// Sets the active pedal from the grid, recomputes the radio buttons, then announces that
        /// pedal to vibration and save/load.
        /// </summary>
        void PrivateDevicePedalChanged()
        {
            // The user changed the selected USB Pedal.
            m_DeviceCollection.ActivePedalSet(m_PCUiUserControlGridDevicesInstance.TabSelectedItemPedal.DeviceName);
            PrivateDeviceWheelAndUsbPedalSelect();
            PrivateEventPedalArrivedNotify(m_DeviceCollection.ActivePedalGet());
        }

        /// <summary>
        /// Does nothing without an active wheel. Otherwise it unbinds the subsystems as a rim-only
        /// change, pauses 100 ms and refreshes the device. On success it replaces the grid row at
        /// the selected wheel index, re-keys the collection under the new name and re-announces the
        /// wheel with bRimChangedOnly true. If Refresh returns false the subsystems stay unbound.
        /// </summary>
        private void PrivateDeviceWheelRefresh()
        {
            EfsdDeviceWheel oldDeviceWheel = m_DeviceCollection.ActiveWheelGet();
            if (null == oldDeviceWheel)
            {
                return;
            }
            PrivateEventWheelRemovedNotify(true);
            Thread.Sleep(100);
            if (oldDeviceWheel.Refresh(true))
            {
                EfsdDeviceWheel newDeviceWheel = m_DeviceCollection.ActiveWheelGet();
                // Replace the old name and properties with the new ones.
                m_PCUiUserControlGridDevicesInstance.WheelBaseAndComponentsReplace(m_PCUiUserControlGridDevicesInstance.TabSelectedIndexWheel, newDeviceWheel.Name, newDeviceWheel.Properties);
                // Replace the map key for old name to new name.
                m_DeviceCollection.ActiveWheelSet(newDeviceWheel.Name);
                PrivateDeviceWheelAndUsbPedalSelect();

                PrivateEventWheelArrivedNotify(oldDeviceWheel, true);
            }
        }

        /// <summary>
        /// Sets radio-button visibility from the counts. With no devices both are hidden. With a
        /// wheel only, the wheel-pedal button is shown and selected if the wheel reports pedals.
        /// With USB pedals only, USB is shown and selected. With both, see the last branch.
        /// </summary>
        private void PrivateDeviceWheelAndUsbPedalSelect()
        {
            if (0 == m_DeviceCollection.CountWheel() && 0 == m_DeviceCollection.CountPedal())
            {
                m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
                m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Hidden;
                return;
            }

            if (m_DeviceCollection.CountWheel() > 0 && m_DeviceCollection.CountPedal() == 0)
            {
                m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Hidden;
                Int16 WheelPedalType = m_DeviceCollection.ActiveWheelGet().Properties.WheelPedalType;
                // Wheel pedals count as present only when the type is none of ANALOG,
                // UNINITIALIZED or UNKNOWN.
                if (EndorFanatecSdkLibAdaptor.PEDAL_TYPE.ANALOG != WheelPedalType &&
                    EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED != WheelPedalType &&
                    EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNKNOWN != WheelPedalType)
                {
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Visible;
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalSelected = true;
                }
                else
                {
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
                }
            }
            else if (m_DeviceCollection.CountWheel() == 0 && m_DeviceCollection.CountPedal() > 0)
            {
                m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
                m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Visible;
                m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalSelected = true;
            }
            else if (m_DeviceCollection.CountWheel() > 0 && m_DeviceCollection.CountPedal() > 0)
            {
                Int16 WheelPedalType = m_DeviceCollection.ActiveWheelGet().Properties.WheelPedalType;
                if (EndorFanatecSdkLibAdaptor.PEDAL_TYPE.ANALOG != WheelPedalType && 
                    EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNINITIALIZED != WheelPedalType &&
                    EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNKNOWN != WheelPedalType)
                {
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Visible;
                    m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Visible;
                    // When both kinds are present, the wheel pedal becomes the default only if
                    // nothing is selected yet, so a choice already made is kept across recomputes.
                    if (false == m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalSelected && 
                        false == m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalSelected)
                    {
                        m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalSelected = true;
                    }
                }
                else
                {
                    // No usable wheel pedal, so USB is shown and selected.
                    m_PCUiUserControlGridDevicesInstance.RadioButtonWheelPedalVisibility = Visibility.Hidden;
                    m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalVisibility = Visibility.Visible;
                    m_PCUiUserControlGridDevicesInstance.RadioButtonUsbPedalSelected = true;
                }
            }
        }

        private void PrivateDeviceWheelPedalSelected()
        {
            // Feeds vibration from the wheel's own pedal input, flag true. The USB variant below
            // passes the active USB pedal with false.
            m_DeviceWheelVibration.EventPedalArrived(m_DeviceCollection.ActiveWheelGet(), true);
        }

        private void PrivateDeviceUsbPedalSelected()
        {
            m_DeviceWheelVibration.EventPedalArrived(m_DeviceCollection.ActivePedalGet(), false);
        }

        /// <summary>
        /// Writes the active-device summary after each arrival. Wheel details come from the active
        /// wheel's properties; shifter and handbrake report only whether one is active.
        /// </summary>
        private void PrivateLogInfo()
        {
            LOGGER.Trace(uint.MaxValue, "==========================Device Detected==========================");
            if (m_DeviceCollection.ActiveWheelGet() != null)
            {
                LOGGER.Trace(uint.MaxValue, "Wheel Base         : " + PCUtilDevice.WheelBaseNameGet(m_DeviceCollection.ActiveWheelGet().Properties.BaseType, m_DeviceCollection.ActiveWheelGet().Properties.WheelType));
                LOGGER.Trace(uint.MaxValue, "Wheel Base Rim     : " + PCUtilDevice.WheelRimNameGet(m_DeviceCollection.ActiveWheelGet().Properties.SteeringWheelType, 0));
                LOGGER.Trace(uint.MaxValue, "Wheel Base Pedal   : " + PCUtilDevice.PedalsNameGet(m_DeviceCollection.ActiveWheelGet().Properties.WheelPedalType));
                LOGGER.Trace(uint.MaxValue, "Wheel Base Shifter : " + PCUtilDevice.ShifterNameGet(m_DeviceCollection.ActiveWheelGet().Properties.WheelShifterType));
            }
            else
            {
                LOGGER.Trace(uint.MaxValue, "Wheel Base         : Not Available");
            }


            if (m_DeviceCollection.ActivePedalGet() != null)
            {
                LOGGER.Trace(uint.MaxValue, "USB Pedal          : " + PCUtilDevice.PedalsNameGet(m_DeviceCollection.ActivePedalGet().Properties.PedalType));
            }
            else
            {
                LOGGER.Trace(uint.MaxValue, "USB Pedal          : Not Available");
            }

            LOGGER.Trace(uint.MaxValue, m_DeviceCollection.ActiveShifterGet() == null ? "USB Shifter        : Not Available" : "USB Shifter        : Available");
            LOGGER.Trace(uint.MaxValue, m_DeviceCollection.ActiveHandbrakeGet() == null ? "USB Handbrake      : Not Available" : "USB Handbrake      : Available");
            LOGGER.Trace(uint.MaxValue, "===================================================================");
        }
    }
}
