/*
 * Connects the Tuning Menu tab of the UI to the tuning-menu wrapper of a connected wheel base,
 * copying values both ways. When a wheel arrives, EventWheelArrived sets the tab's capability
 * flags, binds the wrapper to the device, subscribes a data-changed callback that runs on the SDK
 * event thread, and fills every control through PrivateUiTuningMenuInitialize. UI commands wired
 * in the constructor push values back with PrivateDataSet, change the setup slot, toggle standard
 * mode or reset the device. m_bWheelRemoved guards the device calls between a removal and the next
 * full arrival, and m_CurrentUserSetupIndex carries the active setup slot between reads and
 * writes.
 */
namespace ObriRio
{
    public class PCDeviceWheelTuningMenu
    {
        /// <summary>
        /// Set on every arrival that reaches the tuning-menu branch;
        /// PrivateTuningMenuEventThreadExit uses it to unsubscribe PrivateUiTuningMenuInitialize,
        /// and it stays null until such an arrival.
        /// </summary>
        private PCThreadSdkEventHandler m_ThreadSdkEventHandler                             = null;
        /// <summary>
        /// Shared singleton view model; instance properties go through this field, while
        /// ItemSettings is reached through the type because it is static.
        /// </summary>
        private PCUiUserControlTabTuningMenu m_PCUiUserControlTabTuningMenu                 = PCUiUserControlTabTuningMenu.Instance;
        /// <summary>
        /// Wrapper that every device read and write in this class goes through; RequestExit
        /// releases it.
        /// </summary>
        private EndorFanatecSdkDll.EfsdTuningMenu m_TuningMenu                              = new EndorFanatecSdkDll.EfsdTuningMenu();
        /// <summary>
        /// Holds the delegate handed to DataEventSubscribe, keeping it reachable as long as this
        /// object is; it is created only on a full arrival and reused by rim-only arrivals.
        /// </summary>
        private EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.CallbackTmDataChanged 
                                                  m_CallbackTmDataChanged                   = null;
        /// <summary>
        /// Setup slot shared by PrivateSetupChanged (written from the UI),
        /// PrivateUiTuningMenuRadioButtonSet (filled from the device) and PrivateDataSet (sent as
        /// the first argument).
        /// </summary>
        private int m_CurrentUserSetupIndex                              = 0;
        /// <summary>
        /// Starts false and is set true on full removal or exit; while true, PrivateDataSet,
        /// PrivateSetupChanged and both UI load methods return false without touching the device.
        /// </summary>
        private bool m_bWheelRemoved                                   = false;
        /// <summary>
        /// Snapshot of the last fully arrived wheel; rim-only arrivals update only WheelPedalType,
        /// and full removal replaces it with a fresh default instance.
        /// </summary>
        private EndorFanatecSdkDll.EfsdDeviceWheelProperties m_DeviceWheelProperties       = new EndorFanatecSdkDll.EfsdDeviceWheelProperties();

        // Construct/Destruct
        public PCDeviceWheelTuningMenu()
        {
            // Stays until EventWheelArrived overwrites it with either the unsupported or the
            // detected message.
            m_PCUiUserControlTabTuningMenu.TextblockWarning                        = "No wheel device detected";
            
            // Each handler looks its control up by string key in ItemSettings, so the keys here
            // must match the ones read in PrivateDataSet and written in
            // PrivateUiTuningMenuSlidersSet.
            PCUiUserControlTabTuningMenu.ItemSettings["InStandardMode"].Command    = new PCUiCommandRelay(
                (param) =>
                {
                    PrivateToggleMode(param);
                });
            PCUiUserControlTabTuningMenu.ItemSettings["SETUPIDX"].Command          = new PCUiCommandRelay(
                (param) =>
                {
                    PrivateSetupChanged(param);
                });
            PCUiUserControlTabTuningMenu.ItemSettings["SEN"].Command = new PCUiCommandRelay(
                (param) =>
                {
                    // The SEN handler ignores its parameter and writes the whole settings block at
                    // once.
                    PrivateDataSet();
                });
            PCUiUserControlTabTuningMenu.ItemSettings["MPS"].Command = new PCUiCommandRelay(
                (param) =>
                {
                    // MPS and APM forward their parameter, which is used only as a non-null check
                    // before the full write.
                    PrivateMpsSet(param);
                });
            PCUiUserControlTabTuningMenu.ItemSettings["APM"].Command = new PCUiCommandRelay(
                (param) =>
                {
                    PrivateApmSet(param);
                });
            PCUiUserControlTabTuningMenu.ItemSettings["CBP"].Command = new PCUiCommandRelay(
                (param) =>
                {
                    // CBP writes only the clutch bite point, not the full block.
                    PrivateCbpSet();
                });
            m_PCUiUserControlTabTuningMenu.CommandButtonReset                      = new PCUiCommandRelay(
                (param) =>
                {
                    // Reset goes through a confirmation dialog first; see PrivateTryDataReset.
                    PrivateTryDataReset();
                });
        }
         
        /// <summary>
        /// Called by View, when window is closing
        /// </summary>
        public void RequestExit()
        {
            // Unsubscribing first stops the SDK thread from invoking PrivateUiTuningMenuInitialize
            // on the wrapper that is released on the next line.
            PrivateTuningMenuEventThreadExit();
            m_TuningMenu.Release();
            // Setting the flag makes later UI commands return early instead of calling the
            // released wrapper.
            m_bWheelRemoved = true;
        }


        ////////////////////////////////////////////
        /////////////PUBLIC MEMBER FUNCTIONS////////
        ////////////////////////////////////////////
        /// <summary>
        /// Called when a wheel is arrived.
        /// </summary>
        public void EventWheelArrived(EndorFanatecSdkDll.EfsdDeviceWheel DeviceWheel, PCThreadSdkEventHandler ThreadSdkEventHandler, bool bRimChangedOnly)
        {
            // We just add functionality only for device which supports Tm.
            if (System.IntPtr.Zero == DeviceWheel.TuningMenuInterface)
            {
                // Returns before any state changes, so m_ThreadSdkEventHandler, the callback and
                // the property snapshot keep whatever earlier arrivals left.
                m_PCUiUserControlTabTuningMenu.TextblockWarning = "Wheel device not supported";
                return;
            }

            // From here, code refers to Tm supported device wheel base.

            m_PCUiUserControlTabTuningMenu.DeviceName               = PCUtilDevice.WheelBaseNameGet(DeviceWheel.Properties.BaseType, DeviceWheel.Properties.WheelType);
            m_PCUiUserControlTabTuningMenu.BaseType                 = DeviceWheel.Properties.BaseType;
            // True for any rim type other than UNINITIALIZED and UNKNOWN.
            m_PCUiUserControlTabTuningMenu.HasSteeringWheel         = (DeviceWheel.Properties.SteeringWheelType != (short)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED &&
                                                                      (DeviceWheel.Properties.SteeringWheelType != (short)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN));
            m_PCUiUserControlTabTuningMenu.DeviceSupported          = DeviceWheel.Properties.IsTuningMenuSupported;
            m_PCUiUserControlTabTuningMenu.TextblockWarning         = "Wheel device detected";
            // Rotary APM is shown for exactly three rim types; HasNoRotaryApm on the next line is
            // kept as its inverse for binding.
            m_PCUiUserControlTabTuningMenu.HasRotaryApm             = (DeviceWheel.Properties.SteeringWheelType == (short)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 || DeviceWheel.Properties.SteeringWheelType == (short)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1 || DeviceWheel.Properties.SteeringWheelType == (short)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL);
            m_PCUiUserControlTabTuningMenu.HasNoRotaryApm           = !m_PCUiUserControlTabTuningMenu.HasRotaryApm;
            // True for the three PDD base types, the same set TorqueModeUpdate accepts.
            m_PCUiUserControlTabTuningMenu.IsPDDBase                = (DeviceWheel.Properties.BaseType == (short)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 || DeviceWheel.Properties.BaseType == (short)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 || DeviceWheel.Properties.BaseType == (short)EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2);
            // PrivateExpanderRimAndPedalVisibilitySet, called later in both branches, can still
            // turn this on through IsBLIAvailableCheck.
            m_PCUiUserControlTabTuningMenu.SHOSettingEnabled        = PCUtilDevice.IsSteeringRumbleSupported(DeviceWheel.Properties.SteeringWheelType);
            
            // Disable unsupported sliders.
            m_TuningMenu.DeviceWheelSet(DeviceWheel);

            // Set reference
            m_ThreadSdkEventHandler = ThreadSdkEventHandler;

            // A rim-only change keeps the base, the thread subscription and the property snapshot,
            // and refreshes only rim and pedal visibility before re-subscribing the callback from
            // the last full arrival.
            if (bRimChangedOnly == true)
            {
                PrivateExpanderRimAndPedalVisibilitySet(DeviceWheel.Properties);
                
                // Subscribe data event handler
                m_TuningMenu.DataEventSubscribe(m_CallbackTmDataChanged);
            }
            else
            {        
                // After wheel is arrived, turn it off.
                // we just turned it off.
                m_bWheelRemoved = false;

                // equalize it.
                m_DeviceWheelProperties = DeviceWheel.Properties;
                // Uses the snapshot just stored; for example a CSL base without the DD
                // compatibility flag yields 1090.
                m_PCUiUserControlTabTuningMenu.SteeringWheelRotationMax  = PrivateSteeringWheelRotationMaxGet(m_DeviceWheelProperties.BaseType, m_DeviceWheelProperties.WheelType, m_DeviceWheelProperties.IsBaseDDCompV25Enabled);
                // Queried after DeviceWheelSet, so it reflects the newly bound wheel.
                m_PCUiUserControlTabTuningMenu.IsAutoSetupAvailable     = m_TuningMenu.TuningMenuIsAutoSetupAvailable();

                // Also stores WheelPedalType into the snapshot, which
                // PrivateUiTuningMenuInitialize reads for the brake slider setup.
                PrivateExpanderRimAndPedalVisibilitySet(DeviceWheel.Properties);
                
                // Lets the SDK thread trigger a full UI reload; PrivateTuningMenuEventThreadExit
                // removes it on full removal or exit.
                m_ThreadSdkEventHandler.UpdateUiTuningMenu += PrivateUiTuningMenuInitialize;
                
                // Make sure that the thread is running
                if (false == m_ThreadSdkEventHandler.IsRunning())
                {
                    // The thread is started only if idle, so repeated arrivals reuse the running
                    // thread.
                    m_ThreadSdkEventHandler.Start();
                }
                
                // Device data-change notifications are routed to the SDK thread handler rather
                // than straight into this class.
                m_CallbackTmDataChanged = new EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.CallbackTmDataChanged(m_ThreadSdkEventHandler.SdkEventTuningMenuDataChanged);

                // Subscribe data event handler
                m_TuningMenu.DataEventSubscribe(m_CallbackTmDataChanged);

                // First, Initialize UI data
                if (false == PrivateUiTuningMenuInitialize())
                {
                    // A failed first load is only logged; the arrival still counts as complete and
                    // m_bWheelRemoved remains false.
                    LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::Run | PrivateUiTuningMenuInitialize() Failed!");
                }
            }
            
        }
        /// <summary>
        /// Called when a wheel is removed.
        /// </summary>
        public void EventWheelRemoved(bool bRimChangedOnly)
        {
            // These rim and pedal flags are cleared for both rim-only and full removal.
            m_PCUiUserControlTabTuningMenu.HasSteeringWheel       = false;
            m_PCUiUserControlTabTuningMenu.hasMultiPositionSwitch = false;
            m_PCUiUserControlTabTuningMenu.hasOldMultiPositionSwitch = false; // Old Multipositionswitch support
            m_PCUiUserControlTabTuningMenu.hasAdvancePaddleModule = false;
            m_PCUiUserControlTabTuningMenu.IsPedalSupported = false;
            // Cleared here because it is set again on the next arrival from the new rim type.
            m_PCUiUserControlTabTuningMenu.SHOSettingEnabled = false;

            // On a rim-only change the base, subscriptions and snapshot stay intact for the
            // following rim-only arrival.
            if (bRimChangedOnly == true)
            {
                return;
            }

            // Buttons cannot be pressed any more, because all TuningMenu controls are disabled now
            
            m_bWheelRemoved = true;

            // Remove event handler
            PrivateTuningMenuEventThreadExit();

            // Resets the tab to its constructor state; PCUtilDevice.WheelBaseNameGet(0, 0)
            // supplies the name for no device.
            m_PCUiUserControlTabTuningMenu.TextblockWarning       = "No wheel device detected";
            m_PCUiUserControlTabTuningMenu.BaseType               = 0;
            m_PCUiUserControlTabTuningMenu.HasSteeringWheel       = false;
            m_PCUiUserControlTabTuningMenu.DeviceName             = PCUtilDevice.WheelBaseNameGet(0, 0);
            m_PCUiUserControlTabTuningMenu.DeviceSupported        = false;


            // A fresh instance drops the old pedal and base types, so a later initialize without a
            // full arrival uses default values.
            m_DeviceWheelProperties = new EndorFanatecSdkDll.EfsdDeviceWheelProperties();
        }
        /// <summary>
        /// Called when profile changed
        /// </summary>
        public void EventProfileChanged()
        {
            // A profile change only refreshes the clutch bite point and torque-mode-dependent FFS,
            // not the other sliders.
            CbpUpdate();
            TorqueModeUpdate(m_DeviceWheelProperties.BaseType, m_DeviceWheelProperties.SteeringWheelType);
        }


        /// <summary>
        /// Reads the clutch bite point from the device into the CBP control.
        /// </summary>
        public void CbpUpdate()
        {
            int nClutchBitePoint = m_TuningMenu.ClutchBitePointGet();
            // A negative result is treated as no value, and the control keeps its previous value.
            if (nClutchBitePoint >= 0)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["CBP"].IntValue = nClutchBitePoint;
            }
        }


        /// <summary>
        /// Updates the high-torque flag and the FFS control; base types outside the three PDD types
        /// return without changing either.
        /// </summary>
        public void TorqueModeUpdate(short BaseType, short SteeringWheelType)
        {
            if (BaseType != EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 &&
                BaseType != EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 &&
                BaseType != EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4)
                return;
           
            int nTorqueMode = m_TuningMenu.TorqueModeGet();
            // Only a torque mode of 15 counts as high torque.
            m_PCUiUserControlTabTuningMenu.IsOnHighTorqueMode = (15 == nTorqueMode);

            if (SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED ||
                SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN)
            {
                // With no recognised rim, FFS is shown as 0 regardless of torque mode.
                PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 0;
                return;
            }


            if (15 != nTorqueMode)
            {
                // Outside high-torque mode FFS is shown as 0; only mode 15 with a known rim reads
                // the real value.
                PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 0;
                return;
            }

            // retrieve value.
            int ffs = 0;
            // If the read leaves ffs untouched, the control shows the initial 0.
            m_TuningMenu.DataGetFFS(ref ffs);
            PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = ffs;
        }


        /// <summary>
        /// Sets rim and pedal capability flags from the given properties; used by both full and
        /// rim-only arrivals.
        /// </summary>
        public void PrivateExpanderRimAndPedalVisibilitySet(EndorFanatecSdkDll.EfsdDeviceWheelProperties DeviceWheelProperties)
        {

            // Old and current multi-position-switch flags are computed independently, so both may
            // be set.
            m_PCUiUserControlTabTuningMenu.hasOldMultiPositionSwitch = PCUtilDevice.HasOldMultiPositionSwitch(DeviceWheelProperties.SteeringWheelType); // Old Multipositionswitch support
            m_PCUiUserControlTabTuningMenu.hasMultiPositionSwitch = PCUtilDevice.HasMultiPositionSwitch(DeviceWheelProperties.SteeringWheelType , DeviceWheelProperties.WheelModuleType);
            m_PCUiUserControlTabTuningMenu.hasAdvancePaddleModule = PCUtilDevice.HasAdvancePaddleModule(DeviceWheelProperties.SteeringWheelType, DeviceWheelProperties.IsWheelRimAdvancedPaddleConnected);
            m_PCUiUserControlTabTuningMenu.IsPedalSupported       = PCUtilDevice.IsPedalSupportedInTuningMenu(DeviceWheelProperties.WheelPedalType);
#pragma warning disable 0612
            m_PCUiUserControlTabTuningMenu.IsBLIAvailable         = IsBLIAvailableCheck(DeviceWheelProperties);
#pragma warning restore 0612

            // Only the pedal type is copied into the snapshot, so on a rim-only arrival the base
            // and other fields keep their values from the last full arrival.
            m_DeviceWheelProperties.WheelPedalType = DeviceWheelProperties.WheelPedalType;
        }

        /// <summary>
        /// Returns true when a CSPV3 pedal is attached or the rim is one of five listed types; for
        /// those five rims it also enables the SHO setting.
        /// </summary>
        private bool IsBLIAvailableCheck(EndorFanatecSdkDll.EfsdDeviceWheelProperties efsdDeviceWheelProperties)
        {
            bool bshowBLI = false;
            bool bshowSHO = false;

            if (efsdDeviceWheelProperties.WheelPedalType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3)
            {
                bshowBLI = true;
            }
            if (efsdDeviceWheelProperties.SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRBMW ||
                efsdDeviceWheelProperties.SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM ||
                efsdDeviceWheelProperties.SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRPORSCHE ||
                efsdDeviceWheelProperties.SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 ||
                efsdDeviceWheelProperties.SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2)
            {
                bshowSHO = true;
                // Can only turn the SHO setting on, overriding a false from
                // IsSteeringRumbleSupported set earlier in the arrival.
                m_PCUiUserControlTabTuningMenu.SHOSettingEnabled = true;
            }

            if (bshowBLI || bshowSHO)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null parameter does nothing; any other value triggers a full write of the current UI
        /// values.
        /// </summary>
        private void PrivateMpsSet(object Param)
        {
            if (Param == null)
            {
                return;
            }
            // Caution : Param is just a message.
            PrivateDataSet();
        }

        private void PrivateApmSet(object Param)
        {
            if (Param == null)
            {
                return;
            }
            // Caution : Param is just a message.
            PrivateDataSet();
        }

        /// <summary>
        /// Sends the CBP control value as it stands, without checking m_bWheelRemoved.
        /// </summary>
        private void PrivateCbpSet()
        {
            m_TuningMenu.ClutchBitePointSet(PCUiUserControlTabTuningMenu.ItemSettings["CBP"].IntValue);
        }

        /// <summary>
        /// Writes the CBP control value to the device in the same way as PrivateCbpSet.
        /// </summary>
        private void PrivateCbpGet()
        {
            m_TuningMenu.ClutchBitePointSet(PCUiUserControlTabTuningMenu.ItemSettings["CBP"].IntValue);
        }

        /// <summary>
        /// Picks the maximum rotation for the rotation slider: 2530 for DD bases or when the DD
        /// compatibility flag is set, 1090 for CSL bases, otherwise 910.
        /// </summary>
        private short PrivateSteeringWheelRotationMaxGet(short BaseType, short WheelType, bool IsBaseDDCompV25Enabled)
        {
            short nRotationMax = 910;

            // The compatibility flag wins over the base type; for example a CSL base with the flag
            // set gets 2530, not 1090.
            if (PCUtilDevice.IsDDBase(BaseType) || IsBaseDDCompV25Enabled)
            {
                nRotationMax = 2530;
            }
            else if (PCUtilDevice.IsCSLBase(BaseType))
            {
                nRotationMax = 1090;
            }
            else
            {
                nRotationMax = 910;
            }

            return nRotationMax;
        }

        /// <summary>
        /// Sends every tuning value from the UI to the device for the current setup slot in a
        /// single call, returning false when the wheel is gone or the device rejects it.
        /// </summary>
        private bool PrivateDataSet()
        {
            if (m_bWheelRemoved)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateDataSet m_bWheelRemoved!");
                return false;
            }

            int nShoToggle = PCUiUserControlTabTuningMenu.ItemSettings["SHO"].IntValue;
            // SHO acts as an on/off switch: any non-zero UI value is sent as 100, and 0 stays 0.
            nShoToggle = (0 != nShoToggle) ? 100 : 0;

            // SEN is stored in the UI at ten times the device value (see
            // PrivateUiTuningMenuSlidersSet), so integer division undoes it; a UI value of 905 is
            // sent as 90.
            bool bSuccess =
            m_TuningMenu.DataSet(m_CurrentUserSetupIndex
                , ((PCUiUserControlTabTuningMenu.ItemSettings["SEN"].IntValue)/10)
                , PCUiUserControlTabTuningMenu.ItemSettings["FF"].IntValue
                , nShoToggle
                , PCUiUserControlTabTuningMenu.ItemSettings["BLI"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["DRI"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["FOR"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["SPR"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["DPR"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["NDP"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["NFR"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["BRF"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["BRF"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["FEI"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["APM"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["INT"].IntValue
                , PCUiUserControlTabTuningMenu.ItemSettings["NIN"].IntValue
                ,PCUiUserControlTabTuningMenu.ItemSettings["CBP"].IntValue
                );

            if (false == bSuccess)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuDataSet | m_DeviceCollection.TuningMenuDataSet() Failed!");
                return false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Declared async void because it runs as a command handler; a declined prompt leaves the
        /// device untouched.
        /// </summary>
        private async void PrivateTryDataReset()
        {
            if (false == await PrivateIsResetSure()) return;
            PrivateDataReset();
        }

        /// <summary>
        /// With a null argument it toggles the device mode; with a value it toggles only if the
        /// device's simplified state differs from the requested one, then mirrors the result into
        /// both UI properties.
        /// </summary>
        private void PrivateToggleMode(object Mode)
        {
            // Convert.ToBoolean on a null object returns false, so this conversion is safe before
            // the null check below.
            bool bMode = System.Convert.ToBoolean(Mode);
            if (null == Mode)
            {
                // The toggle's return value is taken as the new mode.
                bMode = m_TuningMenu.TuningMenuModeToggle();

                // When we switch the mode, reset value
                if (bMode)
                {
                    // A pause of 100 ms comes before the reload when the toggle returns true; a
                    // false result skips the reload.
                    System.Threading.Thread.Sleep(100);
                    PrivateUiTuningMenuInitialize();
                }
            }
            else
            {
                // For example Mode=true while the device is not simplified causes one toggle;
                // Mode=true while already simplified leaves the device alone and keeps bMode true.
                if ((bMode && !m_TuningMenu.TuningMenuIsSimplified())
                    || (!bMode && m_TuningMenu.TuningMenuIsSimplified()))
                {
                    bMode = m_TuningMenu.TuningMenuModeToggle();
                }
            }
            PCUiUserControlTabTuningMenu.ItemSettings["InStandardMode"].BoolValue = bMode;
            m_PCUiUserControlTabTuningMenu.IsInStandardMode = bMode;
        }

        private async System.Threading.Tasks.Task<bool> PrivateIsResetSure()
        {
            // Resolves to the user's choice between the Continue and Back buttons;
            // PrivateTryDataReset goes ahead only on true.
            return await PCUiPrompt.Instance.Show("Tuning Menu settings", "Settings which are not saved in a profile will be lost.", "Continue", "Back");
        }

        private bool PrivateDataReset()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuDataReset | ENTER");

            // A failed device reset returns before the wait notice is shown.
            bool bSuccess = m_TuningMenu.DataReset();
            if (false == bSuccess)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuDataReset | m_DeviceCollection.TuningMenuDataReset() Failed!");
                return false;
            }

            // Show notification while waiting.
            PCUiPrompt.Instance.Show("Tuning Menu settings", "Please wait while Tuning Menu is being reset...", true, 5000);
                
            // Update control variables
            if (false == PrivateUiTuningMenuInitialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuDataReset | PrivateUiTuningMenuInitialize() Failed! ");
                return false;
            }

            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuDataReset | SUCCESS");

            return true;
        }

        /// <summary>
        /// Sends a new setup slot to the device and records it in m_CurrentUserSetupIndex, which
        /// later full writes use.
        /// </summary>
        private bool PrivateSetupChanged(object Index)
        {
            if (m_bWheelRemoved)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateSetupChanged m_bWheelRemoved!");
                return false;
            }

            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuSetupChanged | ENTER");
            // Because of Tuning Menu specification, user setup is recommended to be changed only when the paddle-up and paddle-down are pressed at the same time
            // in order to prevent unexpected changes.
            // This isn't our customized spec. So we don't check.
            // This index should be in the range [-1, 7]

            // Conversion
            if (null == Index)
            {
                // A null parameter means the slot is taken from the SETUPIDX control itself.
                Index = PCUiUserControlTabTuningMenu.ItemSettings["SETUPIDX"].IntValue;
            }

            // The field is updated before the device call, so it keeps the new slot even if
            // SetupIndexSet fails.
            m_CurrentUserSetupIndex = System.Convert.ToInt32(Index);

            bool bSuccess = m_TuningMenu.SetupIndexSet(m_CurrentUserSetupIndex);
            if (false == bSuccess)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuSetupChanged | m_DeviceCollection.TuningMenuSetupIndexSet() Failed!");
                return false;
            }

            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuSetupChanged | SUCCESS: Setup Index[" +m_CurrentUserSetupIndex.ToString() +"]");
            
            return true;
        }

        /// <summary>
        /// Only detaches the UI reload from the SDK thread; the thread keeps running and the device
        /// callback stays subscribed.
        /// </summary>
        private void PrivateTuningMenuEventThreadExit()
        {
            if (null != m_ThreadSdkEventHandler)
            {
                m_ThreadSdkEventHandler.UpdateUiTuningMenu -= PrivateUiTuningMenuInitialize;
            }
            return;
        }

        /// <summary>
        /// Reloads the whole tab from the device: mode toggle, brake slider ticks, setup slot, all
        /// sliders, then clutch bite point and torque-dependent FFS; it is also the SDK thread's
        /// UpdateUiTuningMenu handler.
        /// </summary>
        private bool PrivateUiTuningMenuInitialize()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuInitialize | ENTER");

            // Set Toggle
            PCUiUserControlTabTuningMenu.ItemSettings["InStandardMode"].BoolValue = m_TuningMenu.TuningMenuIsSimplified();
            // The standard-mode flag in the UI is the device's simplified state.
            m_PCUiUserControlTabTuningMenu.IsInStandardMode = m_TuningMenu.TuningMenuIsSimplified();
            
            if (m_DeviceWheelProperties.WheelPedalType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK)
            {
                // Brake slider tick spacing depends on the pedal in the snapshot: 10 for CSLEPLCK,
                // 5 for CSLPLCK or CSLEPV2, 1 for any other pedal.
                m_PCUiUserControlTabTuningMenu.SliderBRFTickFrequency = 10;
            }
            else if (m_DeviceWheelProperties.WheelPedalType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK ||
                       m_DeviceWheelProperties.WheelPedalType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2)
            {
                m_PCUiUserControlTabTuningMenu.SliderBRFTickFrequency = 5;
            }
            else
            {
                m_PCUiUserControlTabTuningMenu.SliderBRFTickFrequency = 1;
            }
            
            // Set radio buttons
            if (false == PrivateUiTuningMenuRadioButtonSet())
            {
              // Loading the setup slot first puts m_CurrentUserSetupIndex in line with the device
              // before the sliders are read.
              LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuInitialize | PrivateUiTuningMenuRadioButtonSet() Failed!");
              return false;
            }

            // Set sliders
            if (false == PrivateUiTuningMenuSlidersSet())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuInitialize | PrivateUiTuningMenuSlidersSet() Failed!");
                return false;
            }
            
            // !!! THIS MUST BE HERE !!!
            CbpUpdate();
            // Running after the slider load means the FFS value from DataGet is overwritten by
            // TorqueModeUpdate, which shows 0 unless the base is PDD with a known rim in torque
            // mode 15.
            TorqueModeUpdate(m_DeviceWheelProperties.BaseType, m_DeviceWheelProperties.SteeringWheelType);

            return true;
        }

        /// <summary>
        /// This function is very important. User can't turn the setting "ON/OFF such that the slider is enabled or disabled".
        /// An owner of device sets these, which will be uploaded when user plays.
        /// </summary>
        private bool PrivateUiTuningMenuSlidersSet()
        {
            // Returns false without a device read when the wheel is gone, and
            // PrivateUiTuningMenuInitialize then stops before the clutch and torque refresh.
            if (m_bWheelRemoved)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuSlidersSet m_bWheelRemoved!");
                return false;
            }

            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuSlidersSet | ENTER");

            // The locals start at 0 and are filled in DataGet's fixed parameter order; nReserved
            // is read but never shown.
            int nSen = 0
              , nFf  = 0
              , nSho = 0
              , nBli = 0
              , nFfs = 0
              , nReserved = 0
              , nDri = 0
              , nFor = 0
              , nSpr = 0
              , nDpr = 0
              , nNdp = 0
              , nNfr = 0
              , nBrfStandard = 0
              , nBrfBase     = 0
              , nFei = 0
              , nMps = 0
              , nApm = 0
              , nInt = 0
              , nNin = 0;

            // If the read fails, no control is changed, so the UI keeps its previous values.
            if (false == m_TuningMenu.DataGet(ref nSen
                                            , ref nFf
                                            , ref nSho
                                            , ref nBli
                                            , ref nFfs
                                            , ref nReserved
                                            , ref nDri
                                            , ref nFor
                                            , ref nSpr
                                            , ref nDpr
                                            , ref nNdp
                                            , ref nNfr
                                            , ref nBrfStandard
                                            , ref nBrfBase
                                            , ref nFei
                                            , ref nMps
                                            , ref nApm
                                            , ref nInt
                                            , ref nNin))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuSlidersSet | m_DeviceCollection.TuningMenuDataGet() Failed!");
                return false;
            }

            // Set UI portion
            PCUiUserControlTabTuningMenu.ItemSettings["SEN"].IntValue = nSen*10;
            PCUiUserControlTabTuningMenu.ItemSettings["FF"].IntValue = nFf;
            PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = nFfs;
            PCUiUserControlTabTuningMenu.ItemSettings["SHO"].IntValue = nSho;
            PCUiUserControlTabTuningMenu.ItemSettings["BLI"].IntValue = nBli;
            PCUiUserControlTabTuningMenu.ItemSettings["DRI"].IntValue = nDri;
            PCUiUserControlTabTuningMenu.ItemSettings["FOR"].IntValue = nFor;
            PCUiUserControlTabTuningMenu.ItemSettings["SPR"].IntValue = nSpr;
            PCUiUserControlTabTuningMenu.ItemSettings["DPR"].IntValue = nDpr;
            PCUiUserControlTabTuningMenu.ItemSettings["NDP"].IntValue = nNdp;
            PCUiUserControlTabTuningMenu.ItemSettings["NFR"].IntValue = nNfr;
            PCUiUserControlTabTuningMenu.ItemSettings["FEI"].IntValue = nFei;
            PCUiUserControlTabTuningMenu.ItemSettings["MPS"].IntValue = nMps;
            PCUiUserControlTabTuningMenu.ItemSettings["APM"].IntValue = nApm;
            PCUiUserControlTabTuningMenu.ItemSettings["INT"].IntValue = nInt;
            PCUiUserControlTabTuningMenu.ItemSettings["NIN"].IntValue = nNin;
            
            // Pedals in this three-type group show the base brake-force value, and every other
            // pedal shows the standard one; the group matches the pedals that get coarser ticks in
            // PrivateUiTuningMenuInitialize.
            if (m_DeviceWheelProperties.WheelPedalType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK ||
                m_DeviceWheelProperties.WheelPedalType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK ||
                m_DeviceWheelProperties.WheelPedalType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["BRF"].IntValue = nBrfBase;
            }
            else
            {
                PCUiUserControlTabTuningMenu.ItemSettings["BRF"].IntValue = nBrfStandard;
            }
            return true;
        }

        /// <summary>
        /// Reads the active setup slot from the device into m_CurrentUserSetupIndex and the
        /// SETUPIDX control.
        /// </summary>
        private bool PrivateUiTuningMenuRadioButtonSet()
        {
            if (m_bWheelRemoved)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuRadioButtonSet m_bWheelRemoved!");
                return false;
            }

            // The device writes straight into the shared field, so later full writes go to the
            // slot just read.
            if (false == m_TuningMenu.DataGet(ref m_CurrentUserSetupIndex))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuRadioButtonSet | m_DeviceCollection.TuningMenuDataGet() Failed!");
                return false;
            }

            // The control is updated only after a successful read; on failure the field may still
            // hold whatever DataGet left in it.
            PCUiUserControlTabTuningMenu.ItemSettings["SETUPIDX"].IntValue = m_CurrentUserSetupIndex;
            
            return true;
        }

    }
}
