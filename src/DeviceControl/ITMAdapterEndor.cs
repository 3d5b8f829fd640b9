/*
 * Defines the ITM device ids, a parameter item holding one typed value with its units, a
 * placeholder ITM adapter, and a rate-limit record for parameters. FeatureWorkerITM compares
 * device ids against ITMCONST. It starts from NoITMDeviceAdapter, which makes every availability
 * check fail until a real adapter is set.
 */
using EndorFanatecSdkDll;
using ObriRio;
using System;
using System.Collections.Generic;

namespace DeviceControl
{
    public class ITMCONST
    {
        /// <summary>
        /// Device ids for ITM screens. GTSWXID has the same value as BMEID, so a comparison of a
        /// device id with either one also matches the other.
        /// </summary>
        public const int BASEID = 1;
        public const int SMALLOLEDID = 2;
        public const int BMEID = 3;
        public const int BENTLEYID = 4;
        public const int GTSWXID = 3;
    }

    /// <summary>
    /// One parameter value to send to an ITM screen. It holds either a float or an int, with a
    /// display unit and an optional total value and unit.
    /// </summary>
    public class ITMParameterItem
    {
        /// <summary>
        /// Both constructors overwrite this default.
        /// </summary>
        private EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID _ID = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.UNSUBSCRIBE;
        private EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT _UNIT;
        private int _UnitTotalValue;
        private EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT _UnitTotal;

        private float _fValue;
        private int _iValue;
        /// <summary>
        /// Set by whichever value setter ran last, which here is the one the chosen constructor
        /// calls. Example: new ITMParameterItem(id, 5) binds to the int constructor, so IsInt is
        /// true, while passing 5f binds to the float one.
        /// </summary>
        private bool _IsFloat;

        public ITMParameterItem(EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID ID, float fvalue, 
            EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT Unit = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.DEFAULT,
            int unitTotalValue = 0,
        EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT TotalUnit = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.DEFAULT)
        {
            _ID = ID;
            fValue = fvalue;
            _UNIT = Unit;

            _UnitTotalValue = unitTotalValue;
            _UnitTotal = TotalUnit;
        }

        public ITMParameterItem(EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID ID, int ivalue,
            EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT Unit = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.DEFAULT,
            int unitTotalValue = 0,
            EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT TotalUnit = EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT.DEFAULT)
        {
            _ID = ID;
            iValue = ivalue;
            _UNIT = Unit;

            _UnitTotalValue = unitTotalValue;
            _UnitTotal = TotalUnit;
        }

        /// <summary>
        /// The private setter records the float type along with the value, so IsFloat and IsInt
        /// always reflect the stored value.
        /// </summary>
        public float fValue
        {
            get { return _fValue; }
            private set {
                _fValue = value;
                _IsFloat = true;
            }
        }

        public int iValue
        {
            get { return _iValue; }
            private set
            {
                _iValue = value;
                _IsFloat = false;
            }
        }

        public EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID ID
        {
            get { return (_ID); }
            private set { _ID = value; }
        }

        public EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT UNIT
        {
            get { return (_UNIT); }
            private set { _UNIT = value; }
        }

        public int UnitTotalValue
        {
            get { return (_UnitTotalValue); }
        }

        public EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_UNIT UnitTotal
        {
            get { return (_UnitTotal); }
        }

        public bool IsFloat { get { return (this._IsFloat); } }
        public bool IsInt { get { return (!this._IsFloat); } }
    }


    /// <summary>
    /// Placeholder for when no ITM hardware is attached. Every query returns false, -1 or null, and
    /// every void method does nothing. FeatureWorkerITM checks IsAvaiable first, so with this
    /// adapter it skips all page and command work.
    /// </summary>
    public class NoITMDeviceAdapter : IDeviceITMAdapter
    {
        public bool AquireITMSubscribedData()
        {
            return (false);
        }

        public bool Enable(bool Enable)
        {
            return (false);
        }
        public bool IsAvaiable()
        {
            return (false);
        }

        public int DeterminePageFromData(int Device)
        {
            return (-1);
        }

        public bool ItmPageSet(int Device, int Page)
        {
            return (false);
        }

        public bool RegisterITMPageChangedCallback(DelegeateITMPageChanged ITMPageCallback)
        {
            return (false);
        }

        /// <summary>
        /// Returns null, and FeatureWorkerITM.GetSubscribtionData passes that null on to its
        /// callers.
        /// </summary>
        public EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA SubscribedDataGet()
        {
            return (null);
        }

        public bool HasSmallOLEDITM()
        {
            return (false);
        }

        public bool HasBaseITM()
        {
            return (false);
        }
        public bool HasBMEITM()
        {
            return (false);
        }

        public bool HasBentleyITM()
        {
            return (false);
        }

        public bool HasGtswxITM()
        {
            return (false);
        }

        public bool RegisterITMAnalysisChangedCallback(DelegateITMAnalysisPageChanged ITMPageCallback)
        {
            return (false);
        }

        public bool ITMAnalysisPageSet(int Page)
        {
            return (false);
        }

        /// <summary>
        /// -1 lies outside the 1 to 5 range that FeatureWorkerITM treats as an active analysis
        /// page.
        /// </summary>
        public int ITMAnalysisPageGet()
        {
            return (-1);
        }

        public bool ITMParameterSet(List<ITMParameterItem> ITMParameter, bool SubmitUnits)
        {
            return (false);
        }

        public void StopPageSetThread()
        {
        }

        public void StopSetBaseStartup()
        {

        }

        public void UnsubscribeCallbacks()
        {

        }

        public bool EnableITMScreen(bool Enable)
        {
            return false;
        }
        
    }

    /// <summary>
    /// Minimum spacing for one parameter, holding the delay and the last time it ran.
    /// </summary>
    public class ITMParameterGuardItem
    {
        public DateTime LastExecutionTime;
        public int DelayInMs;

        public ITMParameterGuardItem(int delayInMs)
        {
            // DateTime.MinValue makes the time elapsed since the last run larger than any int
            // delay in milliseconds.
            LastExecutionTime = DateTime.MinValue;
            DelayInMs = delayInMs;
        }
    }

}
