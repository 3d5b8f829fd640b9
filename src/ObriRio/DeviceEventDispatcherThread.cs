/*
 * Runs a background thread that turns SDK notifications into UI and settings events. SDK callbacks
 * and a native handle given to the tuning menu adapter signal four auto-reset events. Run wakes on
 * each signal, re-reads data from the matching adapter under _DeviceLocker and then raises the
 * matching event. The adapter fields are swapped by the Set/Disable methods and read by Run under
 * the same lock, while _DeviceId is passed from the ITM callback to Run without it.
 */
using System.Threading;
using DeviceControl;
using EndorFanatecSdkDll;

namespace ObriRio
{


    public class DeviceEventDispatcherThread : PCThreadBase, ISDKEventHandler, IDeviceEvents
    {
        private IDeviceITMAdapter _DeviceAdapter = null;
        /// <summary>
        /// Starts as a NoTuningMenuAdapter instead of null, so RemoveWheel and Run have an object
        /// to call before SetTuningMenuDeviceAdapter runs.
        /// </summary>
        private IDeviceAdapterTuningMenu _TuningMenuAdapter = new NoTuningMenuAdapter();
        private ushort _DeviceId;
        /// <summary>
        /// Index 0 is tuning menu data, 1 is the ITM page, 2 is the analysis page and 3 is device
        /// settings. Only index 3 is set from native code, through its raw handle.
        /// </summary>
        private WaitHandle[] _waitHandles = new WaitHandle[] {new AutoResetEvent(false), new AutoResetEvent(false), new AutoResetEvent(false), new AutoResetEvent(false) };
        /// <summary>
        /// Guards both adapter fields and every call made on them, so Run never uses an adapter
        /// while another thread replaces it.
        /// </summary>
        private object _DeviceLocker = new object();

        
        public event DelegateSdkEventDataArrival UpdateUiTuningMenu;

        public event DelegateSdkEventDataArrival UpdateDeviceSettingsChanged;
        
        public event DelegateSdkItmEventDataArrival UpdateUiItm;

        public event DelegateSdkEventDataArrival UpdateUiAnalysisPage;
        /// <summary>
        /// A null adapter is stored as given, with no enabling and no callbacks registered.
        /// </summary>
        public void SetITMDeviceAdapter (IDeviceITMAdapter ITMDeviceAdapter)
        {
            lock (_DeviceLocker)
            {
                _DeviceAdapter = ITMDeviceAdapter;
                if (_DeviceAdapter != null)
                {
                    _DeviceAdapter.Enable(true);
                    _DeviceAdapter.RegisterITMAnalysisChangedCallback(SdkEventAnalysisPageChangedCallback);
                    _DeviceAdapter.RegisterITMPageChangedCallback(SdkEventItmPageChangedCallback);
                }
            }
        }

        public void DisableITM()
        {
            lock (_DeviceLocker)
            {
                if (_DeviceAdapter != null)
                {
                    _DeviceAdapter.StopPageSetThread();
                    _DeviceAdapter.Enable(false);
                }

                // Stores an instance rather than null, because Run's event 1 branch calls
                // _DeviceAdapter without a null check.
                _DeviceAdapter = new NoITMDeviceAdapter();
            }
        }

        public void DisableTuningMenu()
        {
            lock (_DeviceLocker)
            {
                _TuningMenuAdapter = new NoTuningMenuAdapter();
            }
        }

        public void RemoveWheel()
        {
            lock (_DeviceLocker)
            {
                _TuningMenuAdapter.RemoveWheel();
            }
        }

        public void SetTuningMenuDeviceAdapter(IDeviceAdapterTuningMenu TuningMenuAdapter)
        {
            lock (_DeviceLocker)
            {
                _TuningMenuAdapter = TuningMenuAdapter;
                // Hands the raw handle of event 3 to the adapter, so the SDK signals it directly.
                // This is done under the lock, before the data delegate is registered.
                _TuningMenuAdapter.DeviceSettingsChangedEventSubscribe
                    (_waitHandles[3].SafeWaitHandle.DangerousGetHandle ());
                _TuningMenuAdapter.RegisterTuningMenuDelegate (SdkEventTuningMenuDataChangedCallback);
            }
        }

        public void SdkEventTuningMenuDataChangedCallback ()
        {
            (_waitHandles[0] as AutoResetEvent).Set();
        }

        public void SdkEventItmPageChangedCallback (ushort DeviceId)
        {
            // Written on the caller's thread without the lock. Run copies it before sleeping, so a
            // later callback during the sleep cannot change the id passed to UpdateUiItm.
            _DeviceId = DeviceId;
            (_waitHandles[1] as AutoResetEvent).Set ();
        }

        public void SdkEventAnalysisPageChangedCallback ()
        {
            (_waitHandles[2] as AutoResetEvent).Set();
        }

        public void ExitNow()
        {
            lock (_DeviceLocker)
            {
                if (_DeviceAdapter != null)
                {
                    _DeviceAdapter.StopPageSetThread();
                }
            }
            // The flag is set before the events, so the woken thread sees it at the loop check.
            // Event 3 is not set here.
            m_IsExitRequested = true;
            (_waitHandles[0] as AutoResetEvent).Set();
            (_waitHandles[1] as AutoResetEvent).Set();
            (_waitHandles[2] as AutoResetEvent).Set();
        }

        protected override void Run()
        {
            while (!m_IsExitRequested)
            {
                // WaitAny returns the lowest signalled index. For example, with events 0 and 2
                // both set, it returns 0 and event 2 stays set for the next pass.
                int SignalledEvent = WaitHandle.WaitAny(_waitHandles);

                if (SignalledEvent == 0)
                {
                    lock (_DeviceLocker)
                    {
                        // The sleep happens while the lock is held, so Set/Disable calls block for
                        // at least 100 ms.
                        Thread.Sleep(100);

                        _TuningMenuAdapter.AquireTMData();
                        _TuningMenuAdapter.AquireCBP();  
                        _TuningMenuAdapter.AquireTorqueMode();
                        _TuningMenuAdapter.AquireMaximumTorque();
                    }

                    UpdateDeviceSettingsChanged?.Invoke();

                    if (UpdateUiTuningMenu != null)
                    {
                        UpdateUiTuningMenu();
                    }

                    if (UpdateDeviceSettingsChanged != null)
                    {
                        UpdateDeviceSettingsChanged();
                    }
                }
                else if (1 == SignalledEvent)  
                {
                    // Without a subscriber the signal is consumed and no ITM data is read.
                    if (UpdateUiItm != null)
                    {
                        ushort DeviceId = _DeviceId;
                        Thread.Sleep(100);
                        lock (_DeviceLocker)
                        {
                            _DeviceAdapter.AquireITMSubscribedData();
                        }              
                        UpdateUiItm(DeviceId);
                    }
                }
                else if (2 == SignalledEvent)
                {
                    if (UpdateUiAnalysisPage != null)
                    {
                        Thread.Sleep(50);
                        UpdateUiAnalysisPage();
                    }
                }
                else if (3 == SignalledEvent)
                {
                    if (UpdateDeviceSettingsChanged != null)
                    {
                        Thread.Sleep(500);
                        lock (_DeviceLocker)
                        {
                            // Hands the same handle to the adapter again on every settings change,
                            // before the settings are re-read, which includes FFS unlike branch 0.
                            _TuningMenuAdapter.DeviceSettingsChangedEventSubscribe(_waitHandles[3].SafeWaitHandle.DangerousGetHandle());
                            _TuningMenuAdapter.AquireCBP();
                            _TuningMenuAdapter.AquireTorqueMode();
                            _TuningMenuAdapter.AquireMaximumTorque();
                            _TuningMenuAdapter.AquireFFS();
                        }
                        UpdateDeviceSettingsChanged();
                    }
                }
            }
        }

    }
}
