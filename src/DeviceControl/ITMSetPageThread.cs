using EndorFanatecSdkDll;
using ObriRio;
using System;
using System.Collections.Generic;


namespace DeviceControl
{
    /// <summary>
    /// Writes requested pages to the device from a background thread. The queue is keyed by device
    /// id, so only the newest page per device is kept.
    /// </summary>
    public class ITMSetPageThread : PCThreadBase
    {
        private IntPtr _hInterface;
        private Dictionary<int, int> _PagesQueue = new Dictionary<int, int>();
        private bool _fStopSetBaseStartup = false;

        public ITMSetPageThread(IntPtr hInterface) : base()
        {
            _hInterface = hInterface;
            LOGGER.Trace(LOG_LEVEL.ITM, "ITM Interface: " + _hInterface.ToString());
        }

        public void RequestExit()
        {
            // Run checks the exit flag only at the top of its loop, so Wait can last a full pass
            // of 100 ms per queued page.
            if (IsRunning())
            {
                m_IsExitRequested = true;
                Wait();
            }
        }
        /// <summary>
        /// Always returns true. The page is written later by Run, and write failures are only
        /// logged.
        /// </summary>
        public bool SetPage(int Device, int Page)
        {
            LOGGER.Trace(LOG_LEVEL.ITM, ">> SetPage()");
            lock (_PagesQueue)
            {
                if (_PagesQueue.ContainsKey(Device))
                {
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Replace page for device: " + Device.ToString() + " page: " + Page.ToString());
                    _PagesQueue[Device] = Page;
                } else
                {
                    LOGGER.Trace(LOG_LEVEL.ITM, "   Add page for device: " + Device.ToString() + " page: " + Page.ToString());
                    _PagesQueue.Add(Device, Page);
                }
            }
            LOGGER.Trace(LOG_LEVEL.ITM, "<< SetPageStart()");
            return (true);
        }

        public void StopSetBaseStartup()
        {
            // On the next pass the queue is sent once more, then cleared.
            _fStopSetBaseStartup = true;
        }

        protected override void Run()
        {
            while (!m_IsExitRequested)
            {
                // Inlock as short and simple to minimize blocking access by other threads
                // Inlock get  Interace Handle and Requested Page
                Dictionary<int, int> Sent = null;
                lock (_PagesQueue)
                {
                    if ((_hInterface != IntPtr.Zero) && (_PagesQueue.Count != 0))
                    {
                        Sent = new Dictionary<int, int>(_PagesQueue);
                    }
                }
                if (Sent == null)
                {
                    // New requests are picked up within about 10 ms while the queue is empty.
                    System.Threading.Thread.Sleep(10);
                    continue;
                }
                // Device writes and pauses run outside the lock, so SetPage callers are not blocked.
                foreach (var Page in Sent)
                {
                    if (EndorFanatecSdkLibAdaptor.ItmPageSet(_hInterface, Page.Key, Page.Value) == false)
                    {
                        LOGGER.Trace(LOG_LEVEL.ERROR, "Failed Set ITM Page");
                    }
                    // Leaves 100 ms between page writes to the device.
                    System.Threading.Thread.Sleep(100);
                }
                lock (_PagesQueue)
                {
                    if (_fStopSetBaseStartup)
                    {
                        foreach (var Page in Sent)
                        {
                            RemoveSentPage(Sent, Page.Key);
                        }
                        // Skips the removals below. With the sent entries removed, the loop
                        // idles unless new requests arrived.
                        continue;
                    }

                    // For Japan: Datacommunication Base/Screen may already enable Screens by its own
                    // So if there is a page setting listed don't bother setting it since it will fail
                    // this is espacially true for the BME-Page into Datacommunication mode

                    if (_PagesQueue.ContainsKey(ITMCONST.BMEID))
                    {
                        // Id 3 is also GTSWXID, so a GT SW X request is dropped here as well.
                        // A base entry stays and is resent every pass until
                        // StopSetBaseStartup.
                        RemoveSentPage(Sent, ITMCONST.BMEID);
                    }
                    if (_PagesQueue.ContainsKey(ITMCONST.BENTLEYID))
                    {
                        RemoveSentPage(Sent, ITMCONST.BENTLEYID);
                    }

                    // So if there is a page setting listed don't bother setting it since it will fail
                    // this is espacially true for the BME-Page into Datacommunication mode

                    if (_PagesQueue.ContainsKey(ITMCONST.BMEID))
                    {
                        RemoveSentPage(Sent, ITMCONST.BMEID);
                    }
                }
            }
        }

        // Removes a device entry only if it still holds the page that was just sent.
        private void RemoveSentPage(Dictionary<int, int> Sent, int Device)
        {
            int SentPage;
            int CurrentPage;
            if (Sent.TryGetValue(Device, out SentPage) && _PagesQueue.TryGetValue(Device, out CurrentPage) && (CurrentPage == SentPage))
            {
                _PagesQueue.Remove(Device);
            }
        }

    }
}
