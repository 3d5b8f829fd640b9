/*
 * Tracks which page each ITM screen (base, BME, Bentley, GT-SW-X) shows. On each Work tick it
 * forwards the pending parameter command to the adapter. It also switches a screen to its favorite
 * page once the tracked page differs and the hold time since the last page change has passed.
 * Device callbacks update the tracked pages and restart those hold timers, and SetPage writes a
 * page through the adapter and records it. Adapter access and page state are guarded by
 * _DeviceLocker, while the pending command has its own lock, so posting a command never waits on
 * device calls. Work does nothing until SetFavPageParameter enables ITM and the adapter reports
 * available.
 */
using EndorFanatecSdkDll;
using ObriRio;
using System;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace DeviceControl
{
    public class FeatureWorkerITM : IITMWorker, FeatureControl.IBehaviorWorker
    {
        private IDeviceITMAdapter _Adapter;

        /// <summary>
        /// Holds at most one pending command. A newer SetParameterCommand overwrites one that Work
        /// has not sent yet.
        /// </summary>
        private ITMParameterCommando _ParamerCommand;
        private bool _DeviceChanged = false;
        /// <summary>
        /// Only SetFavPageParameter sets this flag. While it is false, Work skips commands and
        /// favorite-page handling.
        /// </summary>
        private bool _isITMEnabled;

        private object _DeviceLocker = new object();
        private object _CommandoLocker = new object();


        /// <summary>
        /// For every page field, -1 means unknown or not configured. Each StartTime marks the last
        /// page change and starts the hold before a favorite page is forced back. DurationInMs is
        /// that hold, 1000 ms until configured.
        /// </summary>
        private int _PageBase = -1;
        private int _PageBaseFav = -1;
        private int _PageBaseAnalysis = -1;
        private DateTime _PageBaseStartTime = DateTime.MinValue;
        private int _PageBaseDurationInMs = 1000;

        private int _PageBme = -1;
        private int _PageBmeFav = -1;
        private int _PageBmeAnalysis = -1;
        private int _PageBmeDurationInMs = 1000;
        private DateTime _PageBmeStartTime = DateTime.MinValue;

        private int _PageSmallOled = -1;
        private int _PageSmallOledFav = -1;
        private int _PageSmallOledDurationInMs = 1000;
        private DateTime _PageSmallOledStartTime = DateTime.MinValue;

        private int _PageBentley = -1;
        private int _PageBentleyFav = -1;
        private int _PageBentleyDurationInMs = 1000;
        private DateTime _PageBentleyStartTime = DateTime.MinValue;

        private int _PageGtswx = -1;
        private int _PageGtswxFav = -1;
        private int _PageGtswxDurationInMs = 1000;
        private DateTime _PageGtswxStartTime = DateTime.MinValue;

        /// <summary>
        /// Analysis sub-page of the base. Values 1 to 5 mean an analysis page is showing instead of
        /// a normal base page.
        /// </summary>
        private int _PageAnalysis = -1;


        public FeatureWorkerITM()
        {
            // Starts with the placeholder adapter, which reports unavailable, so Work returns at
            // once until DeviceSet supplies a real one.
            _Adapter = new NoITMDeviceAdapter();
        }

        public void Stop()
        {
            if (_Adapter != null)
            {

                // Callbacks are removed first. The page writes below therefore do not reach
                // EventItmPageChangedCallback or EventItmAnalysisPageChangedCallback through this
                // adapter.
                _Adapter.UnsubscribeCallbacks();
                //Switch to AnalysisPage

                _Adapter.ITMAnalysisPageSet(1);
                // Each page request is followed by a 200 ms pause before the next one. The screen
                // is disabled only after the whole sequence.
                System.Threading.Thread.Sleep(200);

                _Adapter.ItmPageSet(3, 6);
                System.Threading.Thread.Sleep(200);
                _Adapter.ItmPageSet(2, 11);
                System.Threading.Thread.Sleep(200);
                _Adapter.ItmPageSet(4, 5);
                System.Threading.Thread.Sleep(200);
                _Adapter.ItmPageSet(3, 6);
                System.Threading.Thread.Sleep(200);

                _Adapter.Enable(false);

            }
        }

        /// <summary>
        /// Returns whatever the current adapter reports. With the placeholder adapter this is null.
        /// </summary>
        public ITM_SUBSCRIBED_DATA GetSubscribtionData()
        {
            lock (_DeviceLocker)
            {
                return _Adapter.SubscribedDataGet();
            }
           
        }
        /// <summary>
        /// Swapping under _DeviceLocker keeps Work and the callbacks from using a half-replaced
        /// adapter. The tracked page state is kept across the swap.
        /// </summary>
        public void DeviceSet(IDeviceITMAdapter ItmAdapter)
        {
            lock (_DeviceLocker)
            {
                _Adapter = ItmAdapter;
                _DeviceChanged = true;
            }


        }
        public void SetParameterCommand(ITMParameterCommando NewState)
        {
            lock (_CommandoLocker)
            {
                _ParamerCommand = NewState;

            }
        }
        /// <summary>
        /// Order per tick: first the queued parameter command, then the favorite-page check. Both
        /// run inside _DeviceLocker.
        /// </summary>
        public void Work(double Time, double DeltaTime)
        {
            lock (_DeviceLocker)
            {
                if (!_Adapter.IsAvaiable())
                {
                    return;
                }

                if (!_isITMEnabled)
                {
                    return;
                }
                ProcessCommando();
                CheckFavoritePages();
                return;
                
            }
        }

        /// <summary>
        /// Takes the command and clears the slot inside the command lock, so each command is sent
        /// once. The adapter call happens after that lock is released.
        /// </summary>
        private void ProcessCommando()
        {
            ITMParameterCommando ParamCmd = null;
            lock (_CommandoLocker)
            {
                ParamCmd = _ParamerCommand;
                if (ParamCmd == null)
                {
                    return;
                }
                _ParamerCommand = null;
            }
            _Adapter.ITMParameterSet(ParamCmd.Parameters, ParamCmd.SubmitUnits);
        }

        /// <summary>
        /// For a base ITM, _PageAnalysis always ends at -1. A reported analysis page of 1 to 5
        /// clears _PageBase, and a report of 6 sets _PageBase to 6. Any other value leaves
        /// _PageBase unchanged. Returns false only when no adapter is available.
        /// </summary>
        public bool EventItmAnalysisPageChangedCallback()
        {
            LOGGER.Trace(LOG_LEVEL.ITM, ">> FeatureWorkerITM()::EventItmAnalysisPageChangedCallback()");

            lock (_DeviceLocker)
            {
                if (!_Adapter.IsAvaiable())
                {
                    return false;
                }

                if (_Adapter.HasBaseITM())
                {
                    _PageAnalysis = _Adapter.ITMAnalysisPageGet();

                    // Analysis Page events for other pages of PP3 should be ignored
                    if (_PageAnalysis > 0 && _PageAnalysis < 6)
                    {
                        _PageBase = -1;
                    }
                    LOGGER.Trace(LOG_LEVEL.ITM, "   _PageAnalysis: " + _PageAnalysis.ToString());
                    LOGGER.Trace(LOG_LEVEL.ITM, "   _PageBase:     " + _PageBase.ToString());

                    if (_PageAnalysis == 6)
                    {
                        _PageBase = _PageAnalysis;
                        _PageAnalysis = -1;
                        LOGGER.Trace(LOG_LEVEL.ITM, "   Toggled _PageAnalysis: " + _PageAnalysis.ToString());
                        LOGGER.Trace(LOG_LEVEL.ITM, "   Toggled _PageBase:     " + _PageBase.ToString());
                    }
                    else
                    {
                        _PageAnalysis = -1;
                    }
                }
                LOGGER.Trace(LOG_LEVEL.ITM, "<< FeatureWorkerITM()::EventItmAnalysisPageChangedCallback()");
                return true;
            }
        }

        /// <summary>
        /// Refreshes the page state for the screen named by DeviceId and restarts its hold timer.
        /// This keeps CheckFavoritePages from switching away right after a user change. GTSWXID and
        /// BMEID share the value 3, so when both screens are present, id 3 updates both page
        /// states.
        /// </summary>
        public bool EventItmPageChangedCallback(UInt16 DeviceId)
        {
            lock (_DeviceLocker)
            {

                if (!_Adapter.IsAvaiable())
                {
                    // Returns true even when no adapter is available, unlike the analysis
                    // callback.
                    return true;
                }
                LOGGER.Trace(LOG_LEVEL.ITM, ">> FeatureWorkerITM()::EventItmPageChangedCallback(): device " + DeviceId.ToString());
                if ((_Adapter.HasBaseITM() && DeviceId == ITMCONST.BASEID))
                {
                    // The base's startup page requests end once the base itself reports a page
                    // change.
                    _Adapter.StopSetBaseStartup();
                    _PageBase = _Adapter.DeterminePageFromData(ITMCONST.BASEID);
                    _PageAnalysis = -1;

                    // Base page 6 hosts the analysis pages. If one of them (1 to 5) is active, it
                    // is tracked as _PageAnalysis and _PageBase becomes -1.
                    if (_PageBase == 6)
                    {
                        int AnalysisPage = _Adapter.ITMAnalysisPageGet();
                        if (AnalysisPage > 0 && AnalysisPage < 6)
                        {
                            _PageAnalysis = AnalysisPage;
                            _PageBase = -1;
                        }
                    }

                    _PageBaseStartTime = DateTime.Now;

                    LOGGER.Trace(LOG_LEVEL.ITM, "   Device: Base");
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Detected Page:   " + _PageBase.ToString());
                }

                if ((_Adapter.HasGtswxITM()) && (DeviceId == ITMCONST.GTSWXID))
                {
                    _PageGtswx = _Adapter.DeterminePageFromData(ITMCONST.GTSWXID);
                    _PageGtswxStartTime = DateTime.Now;

                    LOGGER.Trace(LOG_LEVEL.ITM, "   Device: SmallOLED");
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Detected Page:   " + _PageSmallOled.ToString());
                }
                if ((_Adapter.HasBMEITM()) && (DeviceId == ITMCONST.BMEID))
                {
                    _PageBme = _Adapter.DeterminePageFromData(ITMCONST.BMEID);
                    _PageBmeStartTime = DateTime.Now;

                    LOGGER.Trace(LOG_LEVEL.ITM, "   Device: BME");
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Detected Page:   " + _PageBme.ToString());
                }
                if ((_Adapter.HasBentleyITM()) && (DeviceId == ITMCONST.BENTLEYID))
                {
                    _PageBentley = _Adapter.DeterminePageFromData(ITMCONST.BENTLEYID);
                    _PageBentleyStartTime = DateTime.Now;

                    LOGGER.Trace(LOG_LEVEL.ITM, "   Device: Bentley");
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Detected Page:   " + _PageBentley.ToString());
                }
            }
            LOGGER.Trace(LOG_LEVEL.ITM, "<< FeatureWorkerITM()::EventItmPageChangedCallback()");
            return true;
        }

        /// <summary>
        /// Called only from Work under _DeviceLocker. For each present screen it acts only when a
        /// favorite is configured and differs from the tracked page. A favorite of 0 passes the
        /// first test but fails the final &gt; 0 check, so it never triggers a switch.
        /// </summary>
        private void CheckFavoritePages()
        {
            if (_Adapter.HasBaseITM())
            {
                if (_PageBaseFav != _PageBase && _PageBaseFav != -1)
                {
                    int aPageAnalysis = _Adapter.ITMAnalysisPageGet();
                    bool AnalysisActive = (aPageAnalysis > 0 && aPageAnalysis < 6);
                    // While an analysis page is active and no base page is tracked, the timer
                    // keeps restarting, so the favorite is not forced over the analysis view.
                    // Example: with duration 1000 ms, the favorite is set 1000 ms after the
                    // analysis page closes.
                    if (AnalysisActive && _PageBase <= 0)
                    {
                        _PageBaseStartTime = DateTime.Now;
                    } else
                    if ((DateTime.Now - _PageBaseStartTime).TotalMilliseconds > _PageBaseDurationInMs && _PageBaseFav > 0)
                    {
                        // startTimer false lets SetPage leave the base state alone when an
                        // analysis page was active on entry.
                        SetPage(ITMCONST.BASEID, _PageBaseFav, ITMCONST.BASEID, false);
                    }
                }
            }

            // The BME favorite is handled only when no Bentley screen is present. The Bentley
            // favorite below is handled whenever a Bentley screen is present.
            if (_Adapter.HasBMEITM() && !_Adapter.HasBentleyITM())
            {
                if (_PageBmeFav != _PageBme && _PageBmeFav != -1)
                {
                    if ((DateTime.Now - _PageBmeStartTime).TotalMilliseconds > _PageBmeDurationInMs && _PageBmeFav > 0)
                    {
                        SetPage(ITMCONST.BMEID, _PageBmeFav, ITMCONST.BMEID);
                    }
                }
            }

            if (_Adapter.HasBentleyITM())
            {
                if (_PageBentleyFav != _PageBentley && _PageBentleyFav != -1)
                {
                    if ((DateTime.Now - _PageBentleyStartTime).TotalMilliseconds > _PageBentleyDurationInMs && _PageBentleyFav > 0)
                    {
                        SetPage(ITMCONST.BENTLEYID, _PageBentleyFav, ITMCONST.BENTLEYID);
                    }
                }
            }

            if (_Adapter.HasGtswxITM())
            {
                if (_PageGtswxFav != _PageGtswx && _PageGtswxFav != -1)
                {
                    if ((DateTime.Now - _PageGtswxStartTime).TotalMilliseconds > _PageGtswxDurationInMs && _PageGtswxFav > 0)
                    {
                        // The GT-SW-X branch of SetPage requires ItmDevice 5, not the device id.
                        SetPage(ITMCONST.GTSWXID, _PageGtswxFav, 5);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the analysis page and records it locally. _PageBase is cleared because the base
        /// is now showing that analysis page.
        /// </summary>
        public void SetAnalysisPage(int Page)
        {
            lock (_DeviceLocker)
            {
                if (!_Adapter.IsAvaiable())
                {
                    return;
                }
                _Adapter.ITMAnalysisPageSet(Page);
                _PageAnalysis = Page;
                _PageBase = -1;
            }
        }

        /// <summary>
        /// Returns a bit sum: base 1, BME 2, Bentley 8, GT-SW-X 16. With a base present, the sum
        /// starts from 1, so base plus BME gives 3. Without a base it starts from -1, so BME alone
        /// gives 1, Bentley alone gives 7, and no screens give -1.
        /// </summary>
        public int ConnectedItmDevice()
        {
            int ConnectedDevice = -1;
            lock (_DeviceLocker)
            {
                if (!_Adapter.IsAvaiable())
                {
                    return -1;
                }
                // Base
                if (_Adapter.HasBaseITM())
                {
                    ConnectedDevice = 1;
                }
                // Base und BME Screen
                if (_Adapter.HasBMEITM()) 
                {
                    ConnectedDevice = ConnectedDevice + 2;
                }
                // Bentley Display
                if (_Adapter.HasBentleyITM())
                {
                    ConnectedDevice = ConnectedDevice + 8;
                }
                //GT-SW5 Small OLED replaced by GT-SW-X
                if (_Adapter.HasGtswxITM())
                {
                    ConnectedDevice = ConnectedDevice + 16;
                }
            }

            return ConnectedDevice; 
        }

        /// <summary>
        /// Writes a page only when the screen is present, Page &gt; 0, and Device and ItmDevice
        /// name the same screen. For GT-SW-X, ItmDevice must be 5 instead. Only the base branch
        /// updates a tracked page field. The others restart their hold timer only.
        /// </summary>
        public void SetPage(int Device, int Page, int ItmDevice, bool startTimer = true)
        {
            // The analysis page is captured before the lock is taken. The startTimer decision
            // below uses this captured value.
            int PageAnalysis = _PageAnalysis;

            lock (_DeviceLocker)
            {
                if (!_Adapter.IsAvaiable())
                {
                    return;
                }
                LOGGER.Trace(LOG_LEVEL.ITM, ">> FeatureWorkerITM()::SetPage()");

                if ((_Adapter.HasBaseITM()) && (Device == ITMCONST.BASEID) && (ItmDevice == ITMCONST.BASEID) && (Page > 0))
                {

                    LOGGER.Trace(LOG_LEVEL.ITM, "   Device: Base");
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Page:   " + Page.ToString());

                    _Adapter.ItmPageSet(Device, Page);
                    // The tracked base page and timer are updated when startTimer is true, or when
                    // the captured analysis page is outside 1 to 5. Otherwise the page is written
                    // but the state is left as it is.
                    if (startTimer || PageAnalysis < 1 || PageAnalysis > 5)
                    {
                        _PageBaseStartTime = DateTime.Now;
                        _PageAnalysis = -1; // Reset since we switch back to our frefered page
                        _PageBase = Page;
                    }
                }
                if ((_Adapter.HasBMEITM()) && (Device == ITMCONST.BMEID) && (ItmDevice == ITMCONST.BMEID) && (Page > 0))
                {

                    LOGGER.Trace(LOG_LEVEL.ITM, "   Device: BME");
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Page:   " + Page.ToString());

                    _Adapter.ItmPageSet(Device, Page);
                    _PageBmeStartTime = DateTime.Now;
                }
                if ((_Adapter.HasBentleyITM()) && (Device == ITMCONST.BENTLEYID) && (ItmDevice == ITMCONST.BENTLEYID) && (Page > 0))
                {

                    LOGGER.Trace(LOG_LEVEL.ITM, "   Device: BENTLEY");
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Page:   " + Page.ToString());

                    _Adapter.ItmPageSet(Device, Page);
                    _PageBentleyStartTime = DateTime.Now;
                }
                if ((_Adapter.HasGtswxITM()) && (Device == ITMCONST.GTSWXID) && (ItmDevice == 5) && (Page > 0))
                {

                    LOGGER.Trace(LOG_LEVEL.ITM, "   Device: GT SW X");
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Page:   " + Page.ToString());

                    _Adapter.ItmPageSet(Device, Page);
                    _PageGtswxStartTime = DateTime.Now;
                }
                LOGGER.Trace(LOG_LEVEL.ITM, "<< FeatureWorkerITM()::SetPage()");
            }

        }
        public void SetFavPageParameter(
            bool isITMEnabled,
            int FavPageBase, int AnalysisPageBase, int FavPageDurationInMs,
            int FavPageBme, int AnalysisPageBme, int FavPageBmeDurationInMs,
            int FavPageSmallOled, int FavPageSmallOledDuration,
            int FavPageBentley, int FavPageBentleyDuration,
            int FavPageGtswx, int FavPageGtswxDuration
            )
        {
            // These assignments are not locked. Work picks up the new values on its next tick.
            _isITMEnabled = isITMEnabled;

            _PageBaseFav = FavPageBase;
            _PageBaseAnalysis = AnalysisPageBase;
            _PageBaseDurationInMs = FavPageDurationInMs;

            _PageBmeFav = FavPageBme;
            _PageBmeAnalysis = AnalysisPageBme;
            _PageBmeDurationInMs = FavPageBmeDurationInMs;

            _PageSmallOledFav = FavPageSmallOled;
            _PageSmallOledDurationInMs = FavPageSmallOledDuration;

            _PageBentleyFav = FavPageBentley;
            _PageBentleyDurationInMs = FavPageBentleyDuration;

            _PageGtswxFav = FavPageGtswx;
            _PageGtswxDurationInMs = FavPageGtswxDuration;
        }
    }
}
