/*
 * Wraps a native SDK interface handle so the rest of the program can drive ITM display pages and
 * push live parameter values to a wheel or base. The constructor reads capability flags from the
 * wheel properties, fills a per-parameter throttle table and starts a background thread that owns
 * page changes. AquireITMSubscribedData copies the device's subscription list into
 * _SubscribedData, and DeterminePageFromData scans that snapshot to pick a page index for a
 * display device. ITMParameterSet stages units and values through the throttle table, then commits
 * them with one bulk submit call. Callback delegates are stored in fields so they stay reachable
 * while native code may call them.
 */
using System;

using System.Collections.Generic;
using System.Windows.Media.TextFormatting;
using EndorFanatecSdkDll;
using ObriRio;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace DeviceControl
{
    /// <summary>
    /// Adapter over one native interface handle: it keeps the device's capability flags, the last
    /// subscription snapshot and the throttle table, and it hands page changes to a dedicated
    /// thread.
    /// </summary>
    public class ITMAdapterCPP : IDeviceITMAdapter
    {
        /// <summary>
        /// Last subscription snapshot copied from native memory by AquireITMSubscribedData. It is
        /// null until the first successful call, and every page scan then falls back to its default
        /// legacy page.
        /// </summary>
        private EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA _SubscribedData;
        /// <summary>
        /// Background worker that receives page requests from ItmPageSet. It is created and started
        /// in the constructor and told to exit through StopPageSetThread or the finalizer.
        /// </summary>
        private ITMSetPageThread _SetPageThread;
        
        /// <summary>
        /// Held in a field because native code keeps only a function pointer; dropping the managed
        /// delegate would let the garbage collector reclaim it while the subscription is still
        /// active.
        /// </summary>
        private EndorFanatecSdkLibAdaptor.CallbackItmPageChanged _CallbackITMPageChanged;
        /// <summary>
        /// Same lifetime rule as the page-change delegate: it must stay referenced for as long as
        /// the analysis-page subscription exists.
        /// </summary>
        private EndorFanatecSdkLibAdaptor.CallbackAnalysisPageChanged _CallbackITMAnalysisPageChanged;

        /// <summary>
        /// Native handle passed to every SDK call. IntPtr.Zero means no device, which is the only
        /// thing IsAvaiable checks.
        /// </summary>
        private IntPtr _hInterface = IntPtr.Zero;

        /// <summary>
        /// The four capability flags are set once in the constructor and never change. ItmPageSet
        /// reads them to reject pages for display devices this hardware lacks.
        /// </summary>
        private bool _HasBaseITM;
        private bool _HasBMEITM;
        private bool _HasBentleyITM;
        private bool _HasGtswxITM;



        /// <summary>
        /// Delay time for each Parameter
        /// </summary>
        public Dictionary<EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID, ITMParameterGuardItem> _TimeTable = new Dictionary<EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID, ITMParameterGuardItem>();

        /// <summary>
        /// The order matters. Capability flags come first, then the throttle table must be filled
        /// before any parameter can pass CanParamterExecuted, and only then is the page thread
        /// created with the same handle and started.
        /// </summary>
        public ITMAdapterCPP(IntPtr hInterface, EndorFanatecSdkDll.EfsdDeviceWheelProperties wheelProperties)
        {
            _hInterface = hInterface;

            // Set what kind of device is present
            _HasBaseITM = PrivateHasBaseITM(wheelProperties.BaseType);
            _HasBMEITM = PrivateHasITMBMESupport(wheelProperties);
            _HasBentleyITM = PrivateHasITMBentleySupport(wheelProperties);
            _HasGtswxITM = PrivateHasITMSwgtxSupport(wheelProperties);

            // Without this call every parameter lookup misses the table, and CanParamterExecuted
            // would block all values from being sent.
            CreateTimeTable();

            // The thread gets its own copy of the handle, so it sends page changes independently
            // of calls made on this object.
            _SetPageThread = new ITMSetPageThread(_hInterface);

            _SetPageThread.Start();
        }

        /// <summary>
        /// Runs on the finalizer thread if the caller never stopped the page thread. It only calls
        /// RequestExit and does not touch the native subscriptions.
        /// </summary>
        ~ITMAdapterCPP()
        {
            StopPageSetThread();
        }

        /// <summary>
        /// Passing null to both subscribe calls detaches the native callbacks. The delegate fields
        /// are left as they are, so a later Register call simply replaces them.
        /// </summary>
        public void UnsubscribeCallbacks()
        {
            EndorFanatecSdkLibAdaptor.ItmParamsChangedEventSubscribe(_hInterface, null);
            EndorFanatecSdkLibAdaptor.ItmAnalysisPageChangedEventSubscribe(_hInterface, null);
        }

        /// <summary>
        /// Forwards the exit request to the page thread. The constructor is the only place the
        /// thread is started, so this object cannot restart it afterwards.
        /// </summary>
        public void StopPageSetThread()
        {
            _SetPageThread.RequestExit();
        }

        /// <summary>
        /// Delegated entirely to the page thread. This class keeps no state of its own for the base
        /// startup sequence.
        /// </summary>
        public void StopSetBaseStartup()
        {
            _SetPageThread.StopSetBaseStartup();
        }



        /// <summary>
        /// Each entry is the minimum number of milliseconds between two sends of the same
        /// parameter. For example, LAP_TIME has 30: a value sent at t=0 is sent, one at t=20 is
        /// dropped, and one at t=35 goes through. Dictionary.Add throws on a duplicate key, so each
        /// ID may appear only once and this method must run only once per instance.
        /// </summary>
        private void CreateTimeTable()
        {
            // Parameters missing from this table are never sent, so any new FS_ITM_PARAM_ID needs
            // an entry here before its values can reach the device.
            _TimeTable.Add(FS_ITM_PARAM_ID.EMPTY, new ITMParameterGuardItem(100));
            // A delay of 0 always passes the ">=" test in CanParamterExecuted, so speed, RPM, gear
            // and the other zero entries are forwarded on every update.
            _TimeTable.Add(FS_ITM_PARAM_ID.SPEED, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.RPM, new ITMParameterGuardItem(0));
            // At 40 ms, an RPM_MAX value is sent at most about 25 times per second.
            _TimeTable.Add(FS_ITM_PARAM_ID.RPM_MAX, new ITMParameterGuardItem(40));
            _TimeTable.Add(FS_ITM_PARAM_ID.GEAR, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.FUEL, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.FUEL_MAX, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.FUEL_PER_LAP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.FUEL_WARNING, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.ERS_LEVEL, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.ERS_CHARGING, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.ERS_DISCHARGING, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.ERS_REMAINING_L, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.ERS_REMAINING_R, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.DRS_ZONE, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.DRS_ACTIVE, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.DRS_REMAINING, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.PTP_REMAINING, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.ABS_SETTING, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.ABS_IN_ACTION, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.TC_SETTING, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.TC_IN_ACTION, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.TC2_SETTING, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TC2_IN_ACTION, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.PIT_LIMITER_ACTIVE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.BRAKE_BIAS, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.ENGINE_MAPPING, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.ENGINE_BRAKE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TURBO_BOOST, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.DIFF_ENTRY, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.DIFF_EXIT, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.DIFF_MIDDLE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.THROTTLE_SHAPE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.OIL_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.OIL_PRESSURE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.WATER_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.WATER_PRESSURE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.FUEL_PRESSURE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FL_PRESSURE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FR_PRESSURE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RL_PRESSURE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RR_PRESSURE, new ITMParameterGuardItem(100));
            // Centre tyre temperatures allow a send every 50 ms, while the inner and outer zones
            // listed next wait 100 ms.
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FL_C_TEMP, new ITMParameterGuardItem(50));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FL_I_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FL_O_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FR_C_TEMP, new ITMParameterGuardItem(50));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FR_I_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FR_O_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RL_C_TEMP, new ITMParameterGuardItem(50));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RL_I_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RL_O_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RR_C_TEMP, new ITMParameterGuardItem(50));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RR_I_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RR_O_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FL_C_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FL_I_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FL_O_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FR_C_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FR_I_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_FR_O_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RL_C_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RL_I_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RL_O_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RR_C_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RR_I_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TYRE_RR_O_WEAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.BRAKE_FL_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.BRAKE_FR_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.BRAKE_RL_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.BRAKE_RR_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.G_LONG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.G_LAT, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.G_VERT, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.PEDAL_THROTTLE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.PEDAL_BRAKE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.PEDAL_CLUTCH, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.STEERING_ANGLE, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.SIGNAL_FFB, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.DISTANCE_TRAVELED, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.LIGHTS_ON, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.HIGH_BEAM_ON, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.RAIN_LIGHTS_ON, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.INDICATOR_LEFT, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.INDICATOR_RIGHT, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.ENGINE_WARNING, new ITMParameterGuardItem(100));
            // Race position, lap, lap total, last lap time and best lap time all have delay 0 and
            // are never throttled.
            _TimeTable.Add(FS_ITM_PARAM_ID.POSITION, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.POSITION_TOTAL, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.POSITION_CLASS, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.POSITION_CLASS_TOTAL, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.LAP, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.LAP_TOTAL, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.CURRENT_SECTOR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TIME_LEFT, new ITMParameterGuardItem(100));
            // LAP_TIME is the only entry at 30 ms, between the unthrottled group and the 50 ms and
            // 100 ms groups.
            _TimeTable.Add(FS_ITM_PARAM_ID.LAP_TIME, new ITMParameterGuardItem(30));
            _TimeTable.Add(FS_ITM_PARAM_ID.LAST_LAP_TIME, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.BEST_LAP_TIME, new ITMParameterGuardItem(0));
            _TimeTable.Add(FS_ITM_PARAM_ID.BEST_TIME_CLASS, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.BEST_TIME_FIELD, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.LAST_SPLIT_TIME, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.EST_LAP_TIME, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.DELTA_OWN_BEST, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.DELTA_CLASS_BEST, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.DELTA_FIELD_BEST, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.CAR_AHEAD, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.CAR_BEHIND, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.CAR_LAP_POSITION, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.LAP_VALIDITY, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.GREEN_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.YELLOW_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.FCY, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.SAFETY_CAR, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.BLUE_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.RED_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.BLACK_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.WHITE_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.CHECKERED_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.YELLOW_RED_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.GO_TO_PIT_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.CODE_60_FLAG, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.AIR_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.TRACK_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.CPU_LOAD_TOTAL, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.CPU_LOAD_THREAD, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.CPU_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.GPU_LOAD, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.GPU_TEMP, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.RAM_LOAD, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.FPS, new ITMParameterGuardItem(100));
            // NOT_VALID and UNSUBSCRIBE also get entries, so they pass the table lookup like any
            // other parameter.
            _TimeTable.Add(FS_ITM_PARAM_ID.NOT_VALID, new ITMParameterGuardItem(100));
            _TimeTable.Add(FS_ITM_PARAM_ID.UNSUBSCRIBE, new ITMParameterGuardItem(100));
        }

        private bool PrivateHasBaseITM(Int16 BaseType)
        {
            // Only these three base type constants count as having a base ITM. Any other BaseType
            // value leaves _HasBaseITM false, and ItmPageSet then rejects device 1.
            if (BaseType == BASE_TYPE.PDD1 || BaseType == BASE_TYPE.PDD1_PS4 || BaseType == BASE_TYPE.PDD2)
            {
                return true;
            }

            return false;
        }

        private bool PrivateHasITMBMESupport(EndorFanatecSdkDll.EfsdDeviceWheelProperties wheelProperties)
        {
            // Each of these helpers copies a single boolean from the wheel properties and applies
            // no further logic.
            return wheelProperties.IsWheelRimButtonModuleEnduranceConnected;
        }

        private bool PrivateHasITMBentleySupport(EndorFanatecSdkDll.EfsdDeviceWheelProperties wheelProperties)
        {
            return wheelProperties.IsBentleySteeringWheel;
        }

        private bool PrivateHasITMSwgtxSupport(EndorFanatecSdkDll.EfsdDeviceWheelProperties wheelProperties)
        {
            return wheelProperties.IsGTSWX;
        }

        public bool PrivateHasITMSmallOLEDSupport(EndorFanatecSdkDll.EfsdDeviceWheelProperties wheelProperties)
        {
            return false;
        }


        /// <summary>
        /// Returns the Page Index for the given Device
        /// </summary>
        /// <param name="Device">Device of the Steering wheel</param>
        /// <returns> ITM Page Index </returns>
        public int DeterminePageFromData(int Device)
        {
            // The Bentley device ID goes to the Bentley scan, and every other device number goes
            // to the Base/BME scan. Both scans read _SubscribedData, so AquireITMSubscribedData
            // must have succeeded first; otherwise the default legacy page is returned.
            if (Device == ITMCONST.BENTLEYID)
            {
                return DeterminePageBentley(_SubscribedData, ITMCONST.BENTLEYID);
            }

            return DeterminePageBaseBME(_SubscribedData, Device);
        }

        /// <summary>
        /// Returns the Page Index for ITM for the small OLED
        /// </summary>
        /// <param name="Data"> ITM Subscribed Data</param>
        /// <param name="Device"> Device type </param>
        /// <returns>ITM Page index</returns>
        private int DeterminePageSmallOLED(EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA Data, int Device)
        {
            // This default is returned when there is no data or when no watched parameter is found
            // for the device.
            int Page = ITM.LEGACY_PAGE.SmallOLED;
            if (Data == null || Data.ParamInfo == null)
            {
                return Page;
            }

            bool SpeedFound = false;
            bool RpmFound = false;
            bool GearFound = false;
            bool PositionFound = false;
            bool LapFound = false;
            bool FuelFound = false;
            bool DRSFound = false;
            bool ABSFound = false;
            bool DeltaFound = false;
            bool ERSFound = false;

            // ParamInfo must hold at least ITM.MAX_SUBSCRIPTIONS entries, or the indexer throws.
            // An entry with IdParam <= 0 ends the list. A match for this device also ends the
            // scan, so at most one flag is ever set and the earliest listed match decides. For
            // example, [RPM, SPEED] on this device stops at RPM and gives page 2, even though
            // speed is checked first below.
            for (int i = 0; i < ITM.MAX_SUBSCRIPTIONS; ++i)
            {
                if ((int)Data.ParamInfo[i].IdParam <= 0)
                {
                    break;
                }
                // Entries for other display devices are skipped without stopping the scan. So are
                // entries on this device whose ID is not watched.
                if (Device == Data.ParamInfo[i].IdDisplayDevice)
                {
                    if (FS_ITM_PARAM_ID.SPEED == Data.ParamInfo[i].IdParam)
                    {
                        SpeedFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.RPM == Data.ParamInfo[i].IdParam)
                    {
                        RpmFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.GEAR == Data.ParamInfo[i].IdParam)
                    {
                        GearFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.POSITION == Data.ParamInfo[i].IdParam)
                    {
                        PositionFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.LAP == Data.ParamInfo[i].IdParam)
                    {
                        LapFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.FUEL == Data.ParamInfo[i].IdParam)
                    {
                        FuelFound = true;
                        break;
                    }
                    if ((FS_ITM_PARAM_ID.DRS_ZONE == Data.ParamInfo[i].IdParam)
                        || (FS_ITM_PARAM_ID.DRS_ACTIVE == Data.ParamInfo[i].IdParam))
                    {
                        DRSFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.ABS_SETTING == Data.ParamInfo[i].IdParam)
                    {
                        ABSFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.DELTA_OWN_BEST == Data.ParamInfo[i].IdParam)
                    {
                        DeltaFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.ERS_LEVEL == Data.ParamInfo[i].IdParam)
                    {
                        ERSFound = true;
                        break;
                    }
                }
            }

            // Because the loop sets at most one flag, this chain is a plain mapping from the found
            // parameter to a page. Note that DELTA_OWN_BEST gives 10 and ERS_LEVEL gives 9.
            if (SpeedFound)
            {
                Page = 1;
            }
            else if (RpmFound)
            {
                Page = 2;
            }
            else if (GearFound)
            {
                Page = 3;
            }
            else if (PositionFound)
            {
                Page = 4;
            }
            else if (LapFound)
            {
                Page = 5;
            }
            else if (FuelFound)
            {
                Page = 6;
            }
            else if (DRSFound)
            {
                Page = 7;
            }
            else if (ABSFound)
            {
                Page = 8;
            }
            else if (DeltaFound)
            {
                Page = 10;
            }
            else if (ERSFound)
            {
                Page = 9;
            }

            return Page;

        }
        /// <summary>
        /// Requests the ITM Subscribed Data and stores it to _SubscribedData
        /// </summary>
        public bool AquireITMSubscribedData()
        {
            // Without a handle the method fails before allocating anything, and _SubscribedData
            // keeps its previous value.
            if (IntPtr.Zero == _hInterface)
            {
                LOGGER.Trace(LOG_LEVEL.ITM, "EfsdITM::ItmSubscribedParamsGet hInterface == null");
                return false;
            }
            LOGGER.Trace(LOG_LEVEL.ITM, ">> ITMAdapterCPP::AquireITMSubscribedData()");
            // A fresh managed object is marshalled into an unmanaged buffer of exactly the
            // structure's native size, and the SDK then fills that buffer.
            EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA ParamData = new EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA();
            IntPtr PtrData = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(ParamData, PtrData, true);
            // read parameters
            if (false == EndorFanatecSdkLibAdaptor.ItmSubscribedParamsGet(_hInterface,
                                                                          PtrData,
                                                                          (ushort)16))
            {
                // On failure the buffer is freed before returning, and the previous snapshot in
                // _SubscribedData is left untouched.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(PtrData);
                LOGGER.Trace(LOG_LEVEL.ITM, "<< ITMAdapterCPP::AquireITMSubscribedData(): ItmSubscribedParamsGet failed!");
                return false;
            }

            // This PtrToStructure overload fills the existing ParamData object in place. The
            // buffer is freed right after copying, and the pointer is cleared so it cannot be
            // reused.
            System.Runtime.InteropServices.Marshal.PtrToStructure(PtrData, ParamData);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(PtrData);
            PtrData = IntPtr.Zero;
            // store parameters to _SubScribedData
            _SubscribedData = ParamData;

            // log current data
            foreach (var ParamSubscribedInfo in _SubscribedData.ParamInfo)
            {
                // Unlike the page scans, this loop walks the whole array and skips zero entries
                // instead of stopping at the first one.
                if ((int)ParamSubscribedInfo.IdParam != 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ITM, "   IdParam         = " + (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID)ParamSubscribedInfo.IdParam);
                    LOGGER.Trace(LOG_LEVEL.ITM, "   IdDisplayDevice = " + (byte)ParamSubscribedInfo.IdDisplayDevice);
                }
            }
            LOGGER.Trace(LOG_LEVEL.ITM, "<< ITMAdapterCPP::AquireITMSubscribedData(): succeed");
            return true;
        }

        /// <summary>
        /// Returns the Page Index for ITM for the Base OLED or BME OLED
        /// </summary>
        /// <param name="Data"> ITM Subscribed Data</param>
        /// <param name="Device"> Device type </param>
        /// <returns>ITM Page index</returns>
        private int DeterminePageBaseBME(EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA Data, int Device)
        {
            // The scan has the same stopping rule as the small-OLED version: it ends at the first
            // IdParam <= 0 or at the first watched match for the device. For example, [ERS_LEVEL,
            // LAP] on this device yields page 2, because the loop breaks at ERS_LEVEL.
            int Page = ITM.LEGACY_PAGE.BASE;
            if (Data == null || Data.ParamInfo == null)
            {
                return Page;
            }

            bool LapFound = false;
            bool ERSFound = false;
            bool TemperaturFound = false;
            bool DistanceFound = false;
            bool TyreTempFound = false;

            // OIL_TEMP and TYRE_FL_C_TEMP stand for whole groups here. Other temperature IDs on
            // the device do not match and do not stop the scan.
            for (int i = 0; i < ITM.MAX_SUBSCRIPTIONS; ++i)
            {
                if ((int)Data.ParamInfo[i].IdParam <= 0)
                {
                    break;
                }
                if (Device == Data.ParamInfo[i].IdDisplayDevice)
                {
                    if (FS_ITM_PARAM_ID.LAP == Data.ParamInfo[i].IdParam)
                    {
                        LapFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.ERS_LEVEL == Data.ParamInfo[i].IdParam)
                    {
                        ERSFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.OIL_TEMP == Data.ParamInfo[i].IdParam)
                    {
                        TemperaturFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.CAR_AHEAD == Data.ParamInfo[i].IdParam)
                    {
                        DistanceFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.TYRE_FL_C_TEMP == Data.ParamInfo[i].IdParam)
                    {
                        TyreTempFound = true;
                        break;
                    }
                }
            }

            // Only one flag can be true, so this chain maps that single match to pages 1 to 5.
            // Otherwise the legacy Base page is kept.
            if (LapFound)
            {
                Page = 1;
            }
            else if (ERSFound)
            {
                Page = 2;
            }
            else if (TemperaturFound)
            {
                Page = 3;
            }
            else if (DistanceFound)
            {
                Page = 4;
            }
            else if (TyreTempFound)
            {
                Page = 5;
            }

            return Page;
        }

        /// <summary>
        /// Returns the Page Index for ITM for the Bentley wheel
        /// </summary>
        /// <param name="Data"> ITM Subscribed Data</param>
        /// <param name="Device"> Device type </param>
        /// <returns>ITM Page index</returns>
        private int DeterminePageBentley(EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA Data, int Device)
        {
            // This is the Base/BME logic without the OIL_TEMP check, so distance maps to page 3
            // and tyre temperature to page 4.
            int Page = ITM.LEGACY_PAGE.BENTLEY;
            if (Data == null || Data.ParamInfo == null)
            {
                return Page;
            }

            bool LapFound = false;
            bool ERSFound = false;
            bool DistanceFound = false;
            bool TyreTempFound = false;

            // Stops at the first IdParam <= 0 or at the first watched parameter on the device. The
            // earliest match decides the page.
            for (int i = 0; i < ITM.MAX_SUBSCRIPTIONS; ++i)
            {
                if ((int)Data.ParamInfo[i].IdParam <= 0)
                {
                    break;
                }
                if (Device == Data.ParamInfo[i].IdDisplayDevice)
                {
                    if (FS_ITM_PARAM_ID.LAP == Data.ParamInfo[i].IdParam)
                    {
                        LapFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.ERS_LEVEL == Data.ParamInfo[i].IdParam)
                    {
                        ERSFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.CAR_AHEAD == Data.ParamInfo[i].IdParam)
                    {
                        DistanceFound = true;
                        break;
                    }
                    if (FS_ITM_PARAM_ID.TYRE_FL_C_TEMP == Data.ParamInfo[i].IdParam)
                    {
                        TyreTempFound = true;
                        break;
                    }
                }
            }

            if (LapFound)
            {
                Page = 1;
            }
            else if (ERSFound)
            {
                Page = 2;
            }
            else if (DistanceFound)
            {
                Page = 3;
            }
            else if (TyreTempFound)
            {
                Page = 4;
            }

            return Page;
        }

        /// <summary>
        /// Returns the Page Index for ITM for the GSTWX Wheel
        /// </summary>
        /// <param name="Data"> ITM Subscribed Data</param>
        /// <param name="Device"> Device type </param>
        /// <returns>ITM Page index</returns>
        private int DeterminePageGtswx(EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA Data, int Device)
        {
            // Unlike the other scans, matches do not break the loop. Flags accumulate across
            // entries, and after each entry for the device the page sets below are tested,
            // returning as soon as one is complete. For example, LAP, POSITION, LAP_TIME and
            // LAST_LAP_TIME on the device, in any order, return page 1 once the fourth has been
            // read.
            int Page = ITM.LEGACY_PAGE.GTSWX;
            if (Data == null || Data.ParamInfo == null)
            {
                return Page;
            }

            bool LapFound = false;
            bool PositionFound = false;
            bool LaptimeFound = false;
            bool LastLapTime = false;

            bool FuelFound = false;
            bool ERSFound = false;
            bool DRSZone = false;
            bool DRSActive = false;
            bool Delta = false;

            bool TCFound = false;
            bool ABSFound = false;
            bool MapingFound = false;
            bool TempFound = false;
            bool BrakeBias = false;

            bool BestLapTime = false;
            bool CarAhead = false;

            bool CarBehind = false;
            for (int i = 0; i < ITM.MAX_SUBSCRIPTIONS; ++i)
            {
                if ((int)Data.ParamInfo[i].IdParam <= 0)
                {
                    break;
                }
                // Entries for other devices are skipped entirely, including the completeness
                // checks below, so a page can only be decided on an entry for this device.
                if (Device == Data.ParamInfo[i].IdDisplayDevice)
                {
                    if (FS_ITM_PARAM_ID.LAP == Data.ParamInfo[i].IdParam)
                    {
                        LapFound = true;
                    }
                    else if (FS_ITM_PARAM_ID.POSITION == Data.ParamInfo[i].IdParam)
                    {
                        PositionFound = true;
                    }
                    else if (FS_ITM_PARAM_ID.LAP_TIME == Data.ParamInfo[i].IdParam)
                    {
                        LaptimeFound = true;
                    }
                    else if (FS_ITM_PARAM_ID.LAST_LAP_TIME == Data.ParamInfo[i].IdParam)
                    {
                        LastLapTime = true;
                    }
                    else if (FS_ITM_PARAM_ID.FUEL == Data.ParamInfo[i].IdParam)
                    {
                        FuelFound = true;
                    }
                    else if (FS_ITM_PARAM_ID.ERS_LEVEL == Data.ParamInfo[i].IdParam)
                    {
                        ERSFound = true;
                    }
                    else if (FS_ITM_PARAM_ID.DRS_ZONE == Data.ParamInfo[i].IdParam)
                    {
                        DRSZone = true;
                    }
                    else if (FS_ITM_PARAM_ID.DRS_ACTIVE == Data.ParamInfo[i].IdParam)
                    {
                        DRSActive = true;
                    }
                    else if (FS_ITM_PARAM_ID.DELTA_OWN_BEST == Data.ParamInfo[i].IdParam)
                    {
                        Delta = true;
                    }
                    else if (FS_ITM_PARAM_ID.TC_SETTING == Data.ParamInfo[i].IdParam)
                    {
                        TCFound = true;
                    }
                    else if (FS_ITM_PARAM_ID.ABS_SETTING == Data.ParamInfo[i].IdParam)
                    {
                        ABSFound = true;
                    }
                    else if (FS_ITM_PARAM_ID.ENGINE_MAPPING == Data.ParamInfo[i].IdParam)
                    {
                        MapingFound = true;
                    }
                    else if (FS_ITM_PARAM_ID.OIL_TEMP == Data.ParamInfo[i].IdParam)
                    {
                        TempFound = true;
                    }
                    else if (FS_ITM_PARAM_ID.BRAKE_BIAS == Data.ParamInfo[i].IdParam)
                    {
                        BrakeBias = true;
                    }
                    else if (FS_ITM_PARAM_ID.BEST_LAP_TIME == Data.ParamInfo[i].IdParam)
                    {
                        BestLapTime = true;
                    }
                    else if (FS_ITM_PARAM_ID.CAR_AHEAD == Data.ParamInfo[i].IdParam)
                    {
                        CarAhead = true;
                    }
                    else if ((FS_ITM_PARAM_ID.CAR_BEHIND == Data.ParamInfo[i].IdParam)
                             || (FS_ITM_PARAM_ID.TYRE_FL_C_TEMP == Data.ParamInfo[i].IdParam)
                             || (FS_ITM_PARAM_ID.TYRE_FR_C_TEMP == Data.ParamInfo[i].IdParam))
                    {
                    }
                    else if (FS_ITM_PARAM_ID.TYRE_RL_C_TEMP == Data.ParamInfo[i].IdParam)
                    {
                        // TYRE_RL_C_TEMP is the only ID that sets CarBehind, and that flag alone
                        // is enough for page 5.
                        CarBehind = true;
                    }

                    // The checks run in page order after every entry for the device. If one entry
                    // completes two sets at once, the lower page wins. A set completed earlier in
                    // the list is returned before a later one can complete.
                    if (LapFound && PositionFound && LaptimeFound && LastLapTime)
                    {
                        return Page = 1;
                    }
                    else if (FuelFound && ERSFound && DRSZone && DRSActive && Delta)
                    {
                        return Page = 2;
                    }
                    else if (TCFound && ABSFound && MapingFound && TempFound && BrakeBias)
                    {
                        return Page = 3;
                    }
                    else if (LastLapTime && BestLapTime && CarAhead)
                    {
                        return Page = 4;
                    }
                    else if (CarBehind)
                    {
                        return Page = 5;
                    }
                }
            }
            // Reached when the list ends or runs out without any complete set; the legacy GTSWX
            // page is returned.
            return Page;
        }

        /// <summary>
        /// Wraps the caller's delegate in the SDK callback type and stores it in a field before
        /// subscribing, so the native side never holds a pointer to a collectable delegate. Calling
        /// it again replaces the stored delegate.
        /// </summary>
        public bool RegisterITMPageChangedCallback(DelegeateITMPageChanged ITMPageCallback)
        {
            _CallbackITMPageChanged = new EndorFanatecSdkLibAdaptor.CallbackItmPageChanged(ITMPageCallback);
            bool Ret = EndorFanatecSdkLibAdaptor.ItmParamsChangedEventSubscribe(_hInterface, _CallbackITMPageChanged);
            if (Ret == false)
            {
                // Failure is only logged and returned. The wrapped delegate stays in the field
                // either way.
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Subcirbe to ITM Change");
                return false;
            }
            return Ret;
        }

        /// <summary>
        /// Returns the same object that the page scans read, not a copy, and it is null until
        /// AquireITMSubscribedData has succeeded.
        /// </summary>
        public EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA SubscribedDataGet()
        {
            return _SubscribedData;
        }

        public bool ItmPageSet(int Device, int Page)
        {
            // Device 1 needs base ITM support. Device numbers other than 1, 3 and 4 skip every
            // capability check and go straight to the page check.
            if (1 == Device && !_HasBaseITM)
            {
                //ITM Base not available
                return false;
            }

            // Device 3 is accepted when any one of the BME, GTSWX or Bentley flags is set.
            if (3 == Device && !_HasBMEITM && !_HasGtswxITM && !_HasBentleyITM)
            {
                //ITM BME not available
                return false;
            }

            if (4 == Device && !_HasBentleyITM)
            {
                //ITM Bentley not available
                return false;
            }

            // Pages start at 1, so 0 and negative pages are rejected here. ITMAnalysisPageSet, by
            // contrast, accepts 0.
            if (Page <= 0)
            {
                return false;
            }
            // Disable Analysis Page Change
            ITMAnalysisPageSet(0);
            // The analysis reset above is sent directly, and its result does not affect this
            // return value. The page itself goes through the background thread, and that thread's
            // answer is what the caller receives.
            return _SetPageThread.SetPage(Device, Page);
        }

        /// <summary>
        /// Enable or Disables ITM handling
        /// </summary>
        /// <param name="Enable"></param>
        public bool Enable(bool Enable)
        {
            // Any failure from the native call is logged at error level and reported as false.
            if (false == EndorFanatecSdkLibAdaptor.ItmEnable(_hInterface, Enable))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Enable ITM");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queries the available ITM Devices
        /// </summary>
        public bool IsAvaiable()
        {
            // Checks only that a handle was supplied. It does not query the device for which ITM
            // displays are present.
            return IntPtr.Zero != _hInterface;
        }

        /// <summary>
        /// Returns if it has ITM Base Capabilities
        /// </summary>
        public bool HasBaseITM()
        {
            // These four getters return the flags fixed in the constructor and never query the
            // device again.
            return _HasBaseITM;
        }

        /// <summary>
        /// Returns if it has ITM BME Capabilities
        /// </summary>
        public bool HasBMEITM()
        {
            return _HasBMEITM;
        }

        /// <summary>
        /// Returns if it has ITM Bentley Capabilities
        /// </summary>
        public bool HasBentleyITM()
        {
            return _HasBentleyITM;
        }

        /// <summary>
        /// Returns if it has ITM GTSWX Capabilities
        /// </summary>
        public bool HasGtswxITM()
        {
            return _HasGtswxITM;
        }

        public bool RegisterITMAnalysisChangedCallback(DelegateITMAnalysisPageChanged ITMPageCallback)
        {
            // Follows the same rule as the page callback: the wrapped delegate must live in a
            // field for as long as the native subscription exists.
            _CallbackITMAnalysisPageChanged = new EndorFanatecSdkLibAdaptor.CallbackAnalysisPageChanged(ITMPageCallback);
            bool Ret = EndorFanatecSdkLibAdaptor.ItmAnalysisPageChangedEventSubscribe(_hInterface, _CallbackITMAnalysisPageChanged);
            if (Ret == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Subcirbe to ITM Change");
                return false;
            }
            return Ret;
        }

        public bool ITMAnalysisPageSet(int Page)
        {
            // Negative pages are rejected without calling the SDK. Zero is passed through, which
            // is how ItmPageSet clears the analysis page.
            if (Page < 0)
            {
                return false;
            }
            if (false == EndorFanatecSdkLibAdaptor.ItmPageAnalysisSet(_hInterface, Page))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Set Analysis Page");
                return false;
            }
            return true;
        }

        private bool PrivateParameterSubmitAll()
        {
            // Commits every value staged with SubmitImediately false in one native call.
            // ITMParameterSet calls it last, after staging.
            bool Ret = EndorFanatecSdkLibAdaptor.ItmParameterSubmitAll(_hInterface);
            if (Ret == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "ITM Device Failed to Submit Parameter");
            }

            LOGGER.Trace(LOG_LEVEL.ITM, ">> ITM Device: " + _hInterface.ToString() + " All Parameters submited");

            return Ret;
        }

        private bool PrivateParamterUnitSubmit()
        {
            // Commits the units staged by ItmUnitSet calls that were made with immediate
            // submission off.
            bool Ret = EndorFanatecSdkLibAdaptor.ItmUnitSubmitAll(_hInterface);
            if (Ret == false)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "ITM Device Failed to Submit Units");
            }

            return Ret;
        }

        public int ITMAnalysisPageGet()
        {
            // Whatever the native call returns is passed back unchecked; no error value is
            // filtered or logged.
            int AnalysisPage = EndorFanatecSdkLibAdaptor.ItmPageAnalysisGet(_hInterface);


            return AnalysisPage;
        }

        /// <summary>
        /// Order matters: units are staged and committed before values, so values arrive with their
        /// units already set. Because "&amp;=" always evaluates its right side, every step still
        /// runs after an earlier failure, and the result is false if any step failed.
        /// </summary>
        public bool ITMParameterSet(List<ITMParameterItem> ITMParameter, bool SubmitUnits)
        {
            bool ReturnVal = true;

            if (SubmitUnits)
            {
                ReturnVal &= ITMParameterUnitsSubmit(ITMParameter);
                ReturnVal &= PrivateParamterUnitSubmit();
            }

            ReturnVal &= PrivateSetParamterList(ITMParameter);
            ReturnVal &= PrivateParameterSubmitAll();

            return ReturnVal;
        }


        /// <summary>
        /// Setting parameters without submitting them
        /// </summary>
        /// <param name="ITMParameter"> </param>
        /// <returns></returns>
        private bool PrivateSetParamterList(List<ITMParameterItem> ITMParameter)
        {
            // Every item is staged without immediate submission, and one failing item does not
            // stop the rest. Throttled and ID-0 items count as success.
            bool ReturnVal = true;
            foreach (var ITMItem in ITMParameter)
            {
                ReturnVal &= PrivateITMParamterValueSubmit(ITMItem, false);
            }
            return ReturnVal;
        }

        private bool PrivateITMParamterUnitSubmit(ITMParameterItem Parameter, bool SubmitImediately = false)
        {
            bool ReturnVal = true;
            // Items with ID 0 or with UNIT equal to FS_ITM_PARAM_UNIT.MAX are skipped and count as
            // success, so no unit is staged for them.
            if ((int)Parameter.ID == 0 || Parameter.UNIT == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.MAX)
            {
                return true;
            }
            ReturnVal &= EndorFanatecSdkLibAdaptor.ItmUnitSet(_hInterface, (int)Parameter.ID, (int)Parameter.UNIT, Parameter.UnitTotalValue, false);
            if (false == ReturnVal)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to set Unit for Value");
            }

            // The second unit call is made only when UnitTotal is non-zero. Its failure also
            // clears ReturnVal, and the caller sees false.
            if ((int)Parameter.UnitTotal != 0)
            {
                ReturnVal &= EndorFanatecSdkLibAdaptor.ItmUnitSet(_hInterface, (int)Parameter.ID, (int)Parameter.UnitTotal, Parameter.UnitTotalValue, false);
                if (false == ReturnVal)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to set Unit for TotalValue");
                }
            }

            return ReturnVal;
        }



        private bool CanParamterExecuted(ITMParameterItem Parameter)
        {
            // IDs missing from the table are always refused, so their values are silently skipped
            // and never sent.
            if (false == _TimeTable.ContainsKey(Parameter.ID))
            {
                return false;
            }

            // Time since the last send is compared with the table delay. For example, with
            // DelayInMs 100 and a send 60 ms ago, 60 >= 100 fails and the value is skipped; at 100
            // ms it passes.
            if ((DateTime.Now - _TimeTable[Parameter.ID].LastExecutionTime).TotalMilliseconds >= _TimeTable[Parameter.ID].DelayInMs)
            {
                return true;
            }

            return false;

        }

        private void SetExecutionTime(ITMParameterItem Parameter)
        {
            // Missing IDs are ignored here, which matches CanParamterExecuted refusing them
            // anyway.
            if (false == _TimeTable.ContainsKey(Parameter.ID))
            {
                return;
            }
            _TimeTable[Parameter.ID].LastExecutionTime = DateTime.Now;
        }


        private bool PrivateITMParamterValueSubmit(ITMParameterItem Parameter, bool SubmitImediately = false)
        {
            bool Ret = true;
            // ID 0 is treated as an empty slot and counts as success without touching the throttle
            // table.
            if ((int)Parameter.ID == 0)
            {
                return true;
            }

            // Returning true makes a throttled value count as success, so dropping it does not
            // make ITMParameterSet fail.
            if (false == CanParamterExecuted(Parameter))
            {
                LOGGER.Trace(LOG_LEVEL.ITM, "Not executed parameter (timeout): " + Parameter.ID.ToString());
                return true;
            }

            // IsFloat is checked first, so an item with both flags set sends fValue. Integer
            // values are converted to float because the SDK call only takes a float.
            if (Parameter.IsFloat)
            {
                Ret &= EndorFanatecSdkLibAdaptor.ItmParameterSet(_hInterface, (int)Parameter.ID, Parameter.fValue, SubmitImediately);
                LOGGER.Trace(LOG_LEVEL.ITM, "Float parameter submitted: " + Parameter.ID.ToString() + " - " + Parameter.fValue.ToString());
            }
            else if (Parameter.IsInt)
            {
                Ret &= EndorFanatecSdkLibAdaptor.ItmParameterSet(_hInterface, (int)Parameter.ID, (float)Parameter.iValue, SubmitImediately);
                LOGGER.Trace(LOG_LEVEL.ITM, "Int parameter submitted: " + Parameter.ID.ToString() + " - " + Parameter.iValue.ToString());
            }

            // The timestamp is updated even when the send failed or when neither type flag was
            // set. A failed value therefore cannot be retried until its delay has passed; for
            // example, 100 ms for OIL_TEMP.
            SetExecutionTime(Parameter);

            if (false == Ret)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "ITM Device Adapter: Failed to Set Parameter(ID: " + Parameter.ID.ToString() + ")");
            }

            return Ret;
        }

        private bool ITMParameterUnitsSubmit(List<ITMParameterItem> ITMParameter)
        {
            bool ReturnVal = true;
            // Stages units for each item without submitting them, and it continues past failures.
            // ITMParameterSet commits them afterwards with PrivateParamterUnitSubmit.
            foreach (var ITMItem in ITMParameter)
            {
                ReturnVal &= PrivateITMParamterUnitSubmit(ITMItem, false);
            }
            return ReturnVal;
        }

        public bool EnableITMScreen(bool Enable)
        {
            bool ReturnVal = true;
            // Makes the same native call as Enable, but it skips the error log and returns the SDK
            // result directly.
            return ReturnVal &= EndorFanatecSdkLibAdaptor.ItmEnable(_hInterface, Enable);
        }

    }
}
