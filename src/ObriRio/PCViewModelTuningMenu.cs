/*
 * Connects the tuning-menu tab of the UI to whichever tuning-menu device adapter is installed, and
 * keeps the two in step. Wheel arrival and removal events set the tab's capability flags and fill
 * its sliders from the adapter. UI commands bound in the constructor write edited values, setup
 * changes, mode toggles and resets back through the adapter. Two events from the SDK dispatcher
 * thread re-read the adapter and refresh the UI. Calls to the adapter are taken under
 * `_DeviceLocker`, and an `Aquire*` call refreshes its cache before the matching `Get` reads it.
 * `m_bWheelRemoved` makes the write and refresh paths return early once the wheel is gone.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Automation;
using System.Threading.Tasks;
using System.Windows.Interop;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Timers;

//APPLICATION
using EndorFanatecSdkDll;
using DeviceControl;
using FeatureControl;

using ICC = ObriRio.PCControlBindingValueContainer;
using System.Security.Policy;

namespace ObriRio
{
    /// <summary>
    /// View model for the tuning-menu tab; it reads and writes the static
    /// `PCUiUserControlTabTuningMenu.ItemSettings` container and the tab's singleton instance.
    /// </summary>
    public class PCViewModelTuningMenu
    {
        /// <summary>
        /// Dispatcher whose `UpdateUiTuningMenu` and `UpdateDeviceSettingsChanged` events drive UI
        /// refreshes; it is started on the first full wheel arrival.
        /// </summary>
        private DeviceEventDispatcherThread m_ThreadSdkEventHandler = null;
        private EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.CallbackTmDataChanged m_CallbackTmDataChanged;
        /// <summary>
        /// Guards `_TMDeviceAdapter`, so that swapping the adapter cannot overlap a call made on
        /// the previous one.
        /// </summary>
        private object _DeviceLocker = new object();

        /// <summary>
        /// Last setup page index sent to the adapter by `PrivateSetupChanged`.
        /// </summary>
        private int m_CurrentUserSetupIndex = 0;
        /// <summary>
        /// Set on full removal and on exit, cleared on full arrival; while set, `PrivateDataSet`,
        /// `PrivateSetupChanged` and `PrivateUiTuningMenuInitialize` log an error and return false.
        /// </summary>
        private bool m_bWheelRemoved = false;

        /// <summary>
        /// Receives each arriving wheel through `DeviceWheelSet` and is released in `RequestExit`.
        /// </summary>
        private EfsdTuningMenu m_TuningMenu2 = new EfsdTuningMenu();
        private PCUiUserControlTabTuningMenu m_PCUiUserControlTabTuningMenu = PCUiUserControlTabTuningMenu.Instance;
        /// <summary>
        /// Properties of the last fully arrived wheel; the refresh methods read its rim and pedal
        /// types, and it is replaced by a default instance on full removal.
        /// </summary>
        EfsdDeviceWheelProperties m_DeviceWheelProperties = new EfsdDeviceWheelProperties();

        /// <summary>
        /// Starts as a no-op adapter, so calls made before `SetTuningMenuDevice` go to
        /// `NoTuningMenuAdapter` rather than to a null reference.
        /// </summary>
        private IDeviceAdapterTuningMenu _TMDeviceAdapter = new DeviceControl.NoTuningMenuAdapter();

        /// <summary>
        /// Subscribes both dispatcher events and binds the UI commands by setting key: SEN, MPS and
        /// APM push the whole settings set, CBP writes only that value, SETUPIDX switches the setup
        /// page, and InStandardMode toggles the mode.
        /// </summary>
        public PCViewModelTuningMenu(DeviceEventDispatcherThread ThreadSdkEventHandler)
        {
            m_ThreadSdkEventHandler = ThreadSdkEventHandler;
            // The same method serves as the event handler and is also called directly after
            // arrival and reset.
            m_ThreadSdkEventHandler.UpdateUiTuningMenu += new DelegateSdkEventDataArrival(PrivateUiTuningMenuInitialize);
            m_ThreadSdkEventHandler.UpdateDeviceSettingsChanged += new DelegateSdkEventDataArrival(DeviceSettingsChanged);

            // The command parameter is passed through as the requested mode and may be null.
            PCUiUserControlTabTuningMenu.ItemSettings["InStandardMode"].Command = new PCUiCommandRelay((param) => { PrivateToggleMode(param); });
            PCUiUserControlTabTuningMenu.ItemSettings["SETUPIDX"].Command = new PCUiCommandRelay((param) => { PrivateSetupChanged(param); });
            PCUiUserControlTabTuningMenu.ItemSettings["SEN"].Command = new PCUiCommandRelay((param) => { PrivateDataSet(); });
            PCUiUserControlTabTuningMenu.ItemSettings["MPS"].Command = new PCUiCommandRelay((param) => { PrivateMpsSet(param); });
            PCUiUserControlTabTuningMenu.ItemSettings["APM"].Command = new PCUiCommandRelay((param) => { PrivateApmSet(param); });
            PCUiUserControlTabTuningMenu.ItemSettings["CBP"].Command = new PCUiCommandRelay((param) => { PrivateCbpSet(); });

            // The reset button goes through a confirmation prompt before anything is sent to the
            // device.
            m_PCUiUserControlTabTuningMenu.CommandButtonReset = new PCUiCommandRelay((param) => { PrivateTryDataReset(); });
        }

        /// <summary>
        /// Replaces the adapter under the lock, so an adapter call already running finishes on the
        /// old adapter before the swap takes effect.
        /// </summary>
        public void SetTuningMenuDevice(IDeviceAdapterTuningMenu IDevice)
        {
            lock (_DeviceLocker)
            {
                _TMDeviceAdapter = IDevice;
            }
        }

        public void TuningMenuDataSet(FeaturePropertyTuningMenu TuningMenu)
        {
            lock (_DeviceLocker)
            {
                _TMDeviceAdapter.TuningMenuDataSet(TuningMenu);
            }
        }

        /// <summary>
        /// Reads the adapter's object under the lock, then returns what its `DeepCopy` yields,
        /// outside the lock.
        /// </summary>
        public FeaturePropertyTuningMenu TuningMenuDataGet()
        {
            FeaturePropertyTuningMenu Copy;
            lock (_DeviceLocker)
            {
                Copy = _TMDeviceAdapter.TuningMenuDataGet();
            }

            return Copy.DeepCopy();
        }

        /// <summary>
        /// Unsubscribes from the dispatcher before releasing `m_TuningMenu2`, then marks the wheel
        /// removed so that later guarded calls return early.
        /// </summary>
        public void RequestExit()
        {
            PrivateTuningMenuEventThreadExit();
            m_TuningMenu2.Release();
            m_bWheelRemoved = true;
        }

        /// <summary>
        /// A wheel with no tuning-menu interface pointer changes nothing, not even the UI flags.
        /// </summary>
        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel, bool bRimChangedOnly)
        {
            if (IntPtr.Zero == DeviceWheel.TuningMenuInterface)
                return;

            m_PCUiUserControlTabTuningMenu.DeviceName = PCUtilDevice.WheelBaseNameGet(DeviceWheel.Properties.BaseType, DeviceWheel.Properties.WheelType);
            m_PCUiUserControlTabTuningMenu.BaseType = (short)DeviceWheel.Properties.BaseType;
            // A rim counts as present only when its type is neither UNINITIALIZED nor UNKNOWN.
            m_PCUiUserControlTabTuningMenu.HasSteeringWheel =
                (DeviceWheel.Properties.SteeringWheelType != (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED) &&
                (DeviceWheel.Properties.SteeringWheelType != (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN);
            m_PCUiUserControlTabTuningMenu.DeviceSupported = DeviceWheel.Properties.IsTuningMenuSupported;

            m_PCUiUserControlTabTuningMenu.HasRotaryApm = (DeviceWheel.Properties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2) ||
                                                          (DeviceWheel.Properties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1) ||
                                                          (DeviceWheel.Properties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL);
            // Kept as a separate inverse flag beside `HasRotaryApm`, and set from it.
            m_PCUiUserControlTabTuningMenu.HasNoRotaryApm = !m_PCUiUserControlTabTuningMenu.HasRotaryApm;

            m_PCUiUserControlTabTuningMenu.IsPDDBase = DeviceWheel.Properties.BaseType == (int)EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1
                                                       || DeviceWheel.Properties.BaseType == (int)EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 
                                                       || DeviceWheel.Properties.BaseType == (int)EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2;
            m_PCUiUserControlTabTuningMenu.IsCSDDBase = DeviceWheel.Properties.BaseType == (int)EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD
                                                            || DeviceWheel.Properties.BaseType == (int)EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus;

            m_PCUiUserControlTabTuningMenu.SHOSettingEnabled = PCUtilDevice.IsSteeringRumbleSupported(DeviceWheel.Properties.SteeringWheelType);
            // These two flags are overwritten later in this call by
            // `PrivateExpanderRimAndPedalVisibilitySet`, which asks `PCUtilDevice.HasBIL` and
            // `HasROT` instead.
            m_PCUiUserControlTabTuningMenu.hasBIL = DeviceWheel.Properties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY;
            m_PCUiUserControlTabTuningMenu.hasROT = DeviceWheel.Properties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY;
            m_PCUiUserControlTabTuningMenu.IsGTSWX = DeviceWheel.Properties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.GTSWX;

            m_TuningMenu2.DeviceWheelSet(DeviceWheel);

            // On a rim-only change the base is unchanged, so `m_DeviceWheelProperties`, the
            // rotation limit and `m_bWheelRemoved` are kept. Only the rim and pedal flags and the
            // slider values are refreshed, and the pedal type reaches the stored properties
            // through `PrivateExpanderRimAndPedalVisibilitySet`.
            if (bRimChangedOnly)
            {
                PrivateExpanderRimAndPedalVisibilitySet(DeviceWheel.Properties);

                if (PrivateUiTuningMenuInitialize() == false)
                    LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::Run | PrivateUiTuningMenuInitialize() Failed!");

                return;
            }

            // Must be cleared before `PrivateUiTuningMenuInitialize` runs below; otherwise its
            // removal guard would skip filling the sliders.
            m_bWheelRemoved = false;
            m_DeviceWheelProperties = DeviceWheel.Properties;
            // For example, a CSL base without the V25 flag gives 1090.
            m_PCUiUserControlTabTuningMenu.SteeringWheelRotationMax = (short)PrivateSteeringWheelRotationMaxGet(
                                                                             m_DeviceWheelProperties.BaseType, 
                                                                             m_DeviceWheelProperties.WheelType, 
                                                                             m_DeviceWheelProperties.IsBaseDDCompV25Enabled);

            lock (_DeviceLocker)
            {
                m_PCUiUserControlTabTuningMenu.IsAutoSetupAvailable = _TMDeviceAdapter.IsAutoSetupAvailable();
            }

            PrivateExpanderRimAndPedalVisibilitySet(DeviceWheel.Properties);

            // Started here rather than in the constructor, so dispatcher events only begin once a
            // wheel with a tuning menu has arrived.
            if (m_ThreadSdkEventHandler.IsRunning() == false)
                m_ThreadSdkEventHandler.Start();

            if (PrivateUiTuningMenuInitialize() == false)
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::Run | PrivateUiTuningMenuInitialize() Failed!");
        }

        /// <summary>
        /// Rim-dependent flags are cleared on both paths; the base name, base type, support flag
        /// and stored properties are reset only when the whole wheel is gone.
        /// </summary>
        public void EventWheelRemoved(bool bRimChangedOnly)
        {
            m_PCUiUserControlTabTuningMenu.HasSteeringWheel = false;
            m_PCUiUserControlTabTuningMenu.hasMultiPositionSwitch = false;
            m_PCUiUserControlTabTuningMenu.hasOldMultiPositionSwitch = false;
            m_PCUiUserControlTabTuningMenu.hasAdvancePaddleModule = false;
            m_PCUiUserControlTabTuningMenu.IsPedalSupported = false;
            m_PCUiUserControlTabTuningMenu.SHOSettingEnabled = false;
            m_PCUiUserControlTabTuningMenu.hasBIL = false;
            m_PCUiUserControlTabTuningMenu.hasROT = false;

            if (bRimChangedOnly)
                return;

            // From here on, write and refresh requests from the UI are refused until a full
            // arrival clears this flag.
            m_bWheelRemoved = true;

            m_PCUiUserControlTabTuningMenu.BaseType = (int)EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED;
            m_PCUiUserControlTabTuningMenu.HasSteeringWheel = false;
            m_PCUiUserControlTabTuningMenu.DeviceName = PCUtilDevice.WheelBaseNameGet((int)EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED, (int)EndorFanatecSdkLibAdaptor.WHEEL_TYPE.UNINITIALIZED);
            m_PCUiUserControlTabTuningMenu.DeviceSupported = false;

            m_DeviceWheelProperties = new EfsdDeviceWheelProperties();
        }

        /// <summary>
        /// A profile change can alter CBP and torque mode on the device, so both are read back
        /// again using the stored wheel properties.
        /// </summary>
        public void EventProfileChanged()
        {
            CbpUpdate();
            TorqueModeUpdate(m_DeviceWheelProperties.BaseType, m_DeviceWheelProperties.SteeringWheelType);
        }

        public void CbpUpdate()
        {
            int Cbp = -1;
            lock (_DeviceLocker)
            {
                // The Get calls return the adapter's cache, so the device is read first.
                _TMDeviceAdapter.AquireCBP();
                Cbp = _TMDeviceAdapter.TuningMenuDataGet().CBP;
            }

            // `Cbp` starts at -1 and reaches the UI only when the read leaves it non-negative.
            if (Cbp >= 0)
                PCUiUserControlTabTuningMenu.ItemSettings["CBP"].IntValue = Cbp;
        }

        /// <summary>
        /// Only PDD1, PDD1_PS4 and PDD2 bases are handled; for any other base the FFS slider is
        /// left untouched.
        /// </summary>
        public void TorqueModeUpdate(Int16 BaseType, Int16 SteeringWheelType)
        {
            if (!(BaseType == (Int16)EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1
                  || BaseType == (Int16)EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2
                  || BaseType == (Int16)EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4))
                return;

            FeaturePropertyTuningMenu TuningMenu;
            int TorqueMode = 0;

            lock(_DeviceLocker)
            {
                // Torque mode and FFS are re-acquired, but maximum torque is not, so
                // `MaximumTorqueGet` here reads whatever the adapter has cached.
                _TMDeviceAdapter.AquireTorqueMode();
                _TMDeviceAdapter.AquireFFS();
                TuningMenu = _TMDeviceAdapter.TuningMenuDataGet();
                TorqueMode = _TMDeviceAdapter.TorqueModeGet();
                _TMDeviceAdapter.MaximumTorqueGet();
            }

            // The code treats torque mode 15 as high torque, and the same comparison appears in
            // the other refresh paths.
            m_PCUiUserControlTabTuningMenu.IsOnHighTorqueMode = TorqueMode == 15;

            // FFS is shown as 0 unless a known rim is attached and torque mode is 15. For example,
            // PDD2 with a known rim, mode 15 and device FFS 40 shows 40, while the same setup in
            // any other mode shows 0.
            if (SteeringWheelType == (Int16)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED 
                || SteeringWheelType == (Int16)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 0;
                return;
            }

            if (TorqueMode != 15)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = 0;
                return;
            }

            byte FFS = TuningMenu.FFS;
            PCUiUserControlTabTuningMenu.ItemSettings["FFS"].IntValue = FFS;
        }

        /// <summary>
        /// Public despite its name; called on both arrival paths to set which rim and pedal
        /// sections the tab shows.
        /// </summary>
        public void PrivateExpanderRimAndPedalVisibilitySet(EfsdDeviceWheelProperties DeviceWheelProperties)
        {
            m_PCUiUserControlTabTuningMenu.hasOldMultiPositionSwitch = PCUtilDevice.HasOldMultiPositionSwitch(DeviceWheelProperties.SteeringWheelType);
            m_PCUiUserControlTabTuningMenu.hasMultiPositionSwitch = PCUtilDevice.HasMultiPositionSwitch(DeviceWheelProperties.SteeringWheelType, DeviceWheelProperties.WheelModuleType);
            m_PCUiUserControlTabTuningMenu.hasAdvancePaddleModule = PCUtilDevice.HasAdvancePaddleModule(DeviceWheelProperties.SteeringWheelType, DeviceWheelProperties.IsWheelRimAdvancedPaddleConnected);
            m_PCUiUserControlTabTuningMenu.IsPedalSupported = PCUtilDevice.IsPedalSupportedInTuningMenu(DeviceWheelProperties.WheelPedalType);
            // Besides returning BLI availability, this call may switch `SHOSettingEnabled` on, so
            // it must run after the value set in `EventWheelArrived`.
            m_PCUiUserControlTabTuningMenu.IsBLIAvailable = IsBLIAvailableCheck(DeviceWheelProperties);
            m_PCUiUserControlTabTuningMenu.hasBIL = PCUtilDevice.HasBIL(DeviceWheelProperties.SteeringWheelType);
            m_PCUiUserControlTabTuningMenu.hasROT = PCUtilDevice.HasROT(DeviceWheelProperties.SteeringWheelType);

            // Copies only the pedal type into the stored properties, which is what a rim-only
            // change relies on for the tick frequency in `PrivateUiTuningMenuInitialize`.
            m_DeviceWheelProperties.WheelPedalType = DeviceWheelProperties.WheelPedalType;
        }

        /// <summary>
        /// True for a CSPV3 pedal or for any of five listed rim types; for those rims it also
        /// enables `SHOSettingEnabled`, and it never turns that flag off.
        /// </summary>
        private bool IsBLIAvailableCheck(EfsdDeviceWheelProperties efsdDeviceWheelProperties)
        {
            bool isCSPV3Pedal = false;
            bool isOnlyCSWRwithSHO = false;

            if (efsdDeviceWheelProperties.WheelPedalType == (int)EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3)
            {
                isCSPV3Pedal = true;
            }
            if (efsdDeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRBMW ||
                efsdDeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM ||
                efsdDeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRPORSCHE ||
                efsdDeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 ||
                efsdDeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2)
            {
                isOnlyCSWRwithSHO = true;
                m_PCUiUserControlTabTuningMenu.SHOSettingEnabled = true;
            }
            if (isCSPV3Pedal || isOnlyCSWRwithSHO) { return true; }
            return false;
        }
        /// <summary>
        /// A null parameter skips the write; any other value triggers a full settings push, and the
        /// value itself is not used.
        /// </summary>
        private void PrivateMpsSet(object Param)
        {
            if (Param == null)
                return;

            PrivateDataSet();
        }

        private void PrivateApmSet(object Param)
        {
            if (Param == null)
                return;

            PrivateDataSet();
        }

        /// <summary>
        /// Sends only the CBP value currently held in the UI container, not the whole settings set.
        /// </summary>
        private void PrivateCbpSet()
        {
            lock(_DeviceLocker)
                _TMDeviceAdapter.SetCBP(PCUiUserControlTabTuningMenu.ItemSettings["CBP"].IntValue);
        }

        /// <summary>
        /// DD base, CSDD base or the V25 flag gives 2530; otherwise a CSL base gives 1090; anything
        /// else gives 910. The DD check comes first, so a CSL base with the V25 flag gives 2530.
        /// </summary>
        public short PrivateSteeringWheelRotationMaxGet(short BaseType, short WheelType, bool IsBaseDDCompV25Enabled)
        {
            short MaximalRotation = 910;
            if (PCUtilDevice.IsDDBase(BaseType) || PCUtilDevice.IsCSDDBase(BaseType) || IsBaseDDCompV25Enabled)
                MaximalRotation = 2530;
            else if (PCUtilDevice.IsCSLBase(BaseType))
                MaximalRotation = 1090;
            else
                MaximalRotation = 910;

            return MaximalRotation;
        }

        /// <summary>
        /// Builds a complete tuning-menu object from every UI setting through the converter and
        /// sends it in one adapter call, so one edited slider resends all values.
        /// </summary>
        private bool PrivateDataSet()
        {
            if (m_bWheelRemoved == true)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateDataSet m_bWheelRemoved!");
                return false;
            }

            FeaturePropertyTuningMenu SettingModified = PCViewModelTuningMenuModelConverter.TuningMenuDataFromContainer(PCUiUserControlTabTuningMenu.ItemSettings);

            lock (_DeviceLocker)
            {
                _TMDeviceAdapter.TuningMenuDataSet(SettingModified);
            }
            
            return false;
        }

        /// <summary>
        /// Called from both refresh paths after the slider values are set; UNINITIALIZED, UNKNOWN
        /// and MAX rim types show 0 without asking the adapter.
        /// </summary>
        private void PrivateMaxTorqueOutputGet()
        {
            double TorqueMaxValue = 0.0;
            if (m_DeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED
                || m_DeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN
                || m_DeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.MAX)
            {
                PCUiUserControlTabTuningMenu.ItemSettings["MaxTorqueOutput"].DoubleValue = 0;
                return;
            }

            TorqueMaxValue = _TMDeviceAdapter.MaximumTorqueGet();
            PCUiUserControlTabTuningMenu.ItemSettings["MaxTorqueOutput"].DoubleValue = TorqueMaxValue;
        }

        /// <summary>
        /// Async void because it is run from a UI command; the reset happens only when the prompt's
        /// awaited result is true.
        /// </summary>
        private async void PrivateTryDataReset()
        {
            if (await PrivateIsResetSure()) PrivateDataReset();
        }
        
        /// <summary>
        /// The adapter offers only a toggle, so the requested state is compared with the device's
        /// cached state, and the toggle is sent only when they differ. Toggling when they already
        /// match would move the device away from what was requested.
        /// </summary>
        private void PrivateToggleMode(object Mode)
        {
            bool IsInStandardMode = Convert.ToBoolean(Mode);

            lock(_DeviceLocker)
            {
                FeaturePropertyTuningMenu TuningMenu = _TMDeviceAdapter.TuningMenuDataGet();

                if (Mode != null)
                {
                    if (IsInStandardMode && !TuningMenu.IsInStandardMode ||    // TM on device off, clicked on -> enable device
                        !IsInStandardMode && TuningMenu.IsInStandardMode)       // TM on device on, clicked off -> disable device
                        _TMDeviceAdapter.ToogleSimpleModeToogle();
                }
                else
                {
                    // With no requested state, the mode is flipped unconditionally.
                    IsInStandardMode = _TMDeviceAdapter.ToogleSimpleModeToogle();
                }
            }
        }

        private async Task<bool> PrivateIsResetSure()
        {
            return await PCUiPrompt.Instance.Show("Tuning Menu settings"  ,
                                                  "Settings which are not saved in a profile will be lost.",
                                                  "Continue", "Back");
        }

        /// <summary>
        /// After the reset, the sliders are filled again from the device. On success all three
        /// expanders are opened; on failure they are left as they were and false is returned.
        /// </summary>
        private bool PrivateDataReset()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuDataReset | ENTER");

            lock (_DeviceLocker)
            {
                _TMDeviceAdapter.DataReset();
            }

            // Shows a waiting prompt with the blocking flag and 10000 as arguments; the refresh
            // below follows it.
            PCUiPrompt.Instance.Show("Tuning Menu settings", "Please wait while Tuning Menu is being reset...", true, 10000);

            if (PrivateUiTuningMenuInitialize() == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuDataReset | PrivateUiTuningMenuInitialize() Failed! ");
                return false;
            }

            m_PCUiUserControlTabTuningMenu.WheelBaseIsExpanded = true;
            m_PCUiUserControlTabTuningMenu.SteeringWheelIsExpanded = true;
            m_PCUiUserControlTabTuningMenu.PedalIsExpanded = true;

            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuDataReset | SUCCESS");
            return true;
        }
        
        /// <summary>
        /// A null index, from a command without a parameter, falls back to the SETUPIDX value
        /// already in the UI container. `Convert.ToInt32` accepts boxed numbers and numeric
        /// strings.
        /// </summary>
        private bool PrivateSetupChanged(object Index)
        {
            // Avoid calling Tuning Menu Functions while device is being removed
            if (m_bWheelRemoved == true)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateSetupChanged m_bWheelRemoved!");
                return false;
            }

            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuSetupChanged | ENTER");

            if (Index == null)
                Index = PCUiUserControlTabTuningMenu.ItemSettings["SETUPIDX"].IntValue;

            m_CurrentUserSetupIndex = Convert.ToInt32(Index);
            
            lock (_DeviceLocker)
            {
                _TMDeviceAdapter.SetupPageSet(m_CurrentUserSetupIndex);
            }
                
            
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateDeviceWheelTuningMenuSetupChanged | SUCCESS: Setup Index[" + m_CurrentUserSetupIndex.ToString() + "]");
            return true;
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates with the same target and
        /// method compare equal, so the handlers subscribed in the constructor are detached.
        /// </summary>
        private void PrivateTuningMenuEventThreadExit()
        {
            if (m_ThreadSdkEventHandler != null)
            {
                m_ThreadSdkEventHandler.UpdateUiTuningMenu -= new DelegateSdkEventDataArrival(PrivateUiTuningMenuInitialize);
                m_ThreadSdkEventHandler.UpdateDeviceSettingsChanged -= new DelegateSdkEventDataArrival(DeviceSettingsChanged);
            }

        }
        
        /// <summary>
        /// Event handler and direct refresh: sets the brake slider tick step, then refreshes every
        /// adapter cache and copies the values into the UI settings.
        /// </summary>
        private bool PrivateUiTuningMenuInitialize()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuInitialize | ENTER");

            //Tick Frequency
            if (m_DeviceWheelProperties.WheelPedalType == (int)EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK)
                m_PCUiUserControlTabTuningMenu.SliderBRFTickFrequency = 10;
            else if (m_DeviceWheelProperties.WheelPedalType == (int)EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK
                     || m_DeviceWheelProperties.WheelPedalType == (int)EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2)
                m_PCUiUserControlTabTuningMenu.SliderBRFTickFrequency = 5;
            else
                m_PCUiUserControlTabTuningMenu.SliderBRFTickFrequency = 1;

            // Avoid calling Tuning Menu Functions while device is being removed
            if (m_bWheelRemoved == true)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuSlidersSet m_bWheelRemoved!");
                return false;
            }

            LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelTuningMenu::PrivateUiTuningMenuSlidersSet | ENTER");
            FeaturePropertyTuningMenu TuningMenu = null;
            int TorqueMode = 0;

            //Set sliders value to last setup page value
            lock (_DeviceLocker)
            {
                // Each `Aquire*` call refreshes the adapter's cache before the `Get` calls below
                // read it; all of them run inside one lock, so no adapter swap can come between
                // the refresh and the read.
                _TMDeviceAdapter.AquireTMData();
                _TMDeviceAdapter.AquireCBP();
                _TMDeviceAdapter.AquireTorqueMode();
                _TMDeviceAdapter.AquireMaximumTorque();

                TuningMenu = _TMDeviceAdapter.TuningMenuDataGet();
                TorqueMode = _TMDeviceAdapter.TorqueModeGet();
                _TMDeviceAdapter.MaximumTorqueGet();
            }

            m_PCUiUserControlTabTuningMenu.IsInStandardMode = TuningMenu.IsInStandardMode;


            bool UnknownSteeringWheel = (m_DeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED
                                         || m_DeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN);
            // The converter fills `ItemSettings` in place, and gets the torque mode, base kind and
            // unknown-rim flag to decide values that depend on them, such as FFS.
            PCViewModelTuningMenuModelConverter.TuningMenuViewModelGet(TuningMenu, 
                                                                       ref PCUiUserControlTabTuningMenu.ItemSettings, 
                                                                       TorqueMode, 
                                                                       m_PCUiUserControlTabTuningMenu.IsPDDBase, 
                                                                       UnknownSteeringWheel);      

            m_PCUiUserControlTabTuningMenu.IsOnHighTorqueMode = TorqueMode == 15;

            PrivateMaxTorqueOutputGet();

            return true;
        }

        /// <summary>
        /// Forces FFS to 0 only on a PDD base that has an unknown rim or a torque mode other than
        /// 15; on any other base the device value is shown as is. For example, a CSDD base with FFS
        /// 30 shows 30 whatever the torque mode.
        /// </summary>
        private void UpdateFFS(ref PCControlBindingValueContainer Container, byte FFS, byte TorqueMode, bool IsPodiumDD, bool UnknownSteeringWheel)
        {

            bool IsHighTorque = TorqueMode == 15;
            if ((IsPodiumDD && UnknownSteeringWheel) || (IsPodiumDD && !IsHighTorque))
            {
                Container["FFS"].IntValue = 0;
                return;
            }

            Container["FFS"].IntValue = FFS;
        }

        private void UpdateCBP(ref PCControlBindingValueContainer Container, byte CBP)
        {
            Container["CBP"].IntValue = CBP;
        }

        /// <summary>
        /// Handler for settings changes reported by the dispatcher. It makes no `Aquire*` calls, so
        /// it shows the values already cached in the adapter, and it refreshes only torque mode,
        /// FFS, CBP and maximum torque rather than every slider.
        /// </summary>
        private bool DeviceSettingsChanged()
        {
            int TorqueMode = 0;
            FeaturePropertyTuningMenu TuningMenu = null;

            lock (_DeviceLocker)
            {
                TorqueMode = _TMDeviceAdapter.TorqueModeGet();
                _TMDeviceAdapter.MaximumTorqueGet();

                TuningMenu = _TMDeviceAdapter.TuningMenuDataGet();
            }

            byte CBP = TuningMenu.CBP;

            bool UnknownSteeringWheel = (m_DeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED
                                         || m_DeviceWheelProperties.SteeringWheelType == (int)EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN);
            m_PCUiUserControlTabTuningMenu.IsOnHighTorqueMode = TorqueMode == 15;
            UpdateFFS(ref PCUiUserControlTabTuningMenu.ItemSettings,
                      TuningMenu.FFS,
                      (byte)TorqueMode,
                      m_PCUiUserControlTabTuningMenu.IsPDDBase,
                      UnknownSteeringWheel);

            UpdateCBP(ref PCUiUserControlTabTuningMenu.ItemSettings, CBP);

            PrivateMaxTorqueOutputGet();

            return true;
        }
        /// <summary>
        /// True for the same three pedal types that get a brake tick step above 1.
        /// </summary>
        private bool IsPedalBRG()
        {
            if (m_DeviceWheelProperties.WheelPedalType == (int)EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK
                || m_DeviceWheelProperties.WheelPedalType == (int)EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK
                || m_DeviceWheelProperties.WheelPedalType == (int)EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2)
            {
                return true;
            }
            return false;
        }
    }
}
