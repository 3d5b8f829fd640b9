/*
 * Moves three kinds of SDK notifications onto this worker thread. Each notifier method sets its
 * own auto-reset event, and the loop in Run raises the matching UI event. Several notifications
 * that arrive before the loop wakes collapse into one raise, and for the ITM page only the latest
 * DeviceId is delivered.
 */
using EndorFanatecSdkDll;
using System.Threading;

namespace ObriRio
{
    public class PCThreadSdkEventHandler : PCThreadBase
    {
        /// <summary>
        /// Index 0 is the tuning menu, 1 the ITM page and 2 the analysis page. WaitAny returns the
        /// lowest signalled index, so tuning-menu changes are handled first.
        /// </summary>
        WaitHandle []waitHandles = new WaitHandle[] { new AutoResetEvent(false), new AutoResetEvent(false), new AutoResetEvent(false) };
        public event DelegateSdkEventDataArrival UpdateUiTuningMenu;
        public event DelegateSdkItmEventDataArrival UpdateUiItm;
        public event DelegateSdkEventDataArrival UpdateUiAnalysisPage;
        private ushort m_DeviceId;

        public PCThreadSdkEventHandler()
        {
        }

        public void SdkEventTuningMenuDataChanged()
        {
            ((AutoResetEvent)waitHandles[0]).Set();
        }

        public void SdkEventItmPageChanged(ushort DeviceId)
        {
            m_DeviceId = DeviceId;
            ((AutoResetEvent)waitHandles[1]).Set();
        }

        public void SdkEventAnalysisPageChanged()
        {
            ((AutoResetEvent)waitHandles[2]).Set();
        }

        /// <summary>
        /// All three events are set so that WaitAny returns. The loop then handles index 0 once,
        /// raising UpdateUiTuningMenu if it has subscribers, before it checks the exit flag.
        /// </summary>
        public void ExitNow()
        {
            m_IsExitRequested = true;
            ((AutoResetEvent)waitHandles[0]).Set();
            ((AutoResetEvent)waitHandles[1]).Set();
            ((AutoResetEvent)waitHandles[2]).Set();
        }

        protected override void Run()
        {
            int waitResult;
            while(m_IsExitRequested == false)
            {
                waitResult = WaitHandle.WaitAny(waitHandles);

                if(waitResult == 0)
                {
                    if(UpdateUiTuningMenu != null) UpdateUiTuningMenu?.Invoke();
                }
                else if(1 == waitResult)
                {
                    if(UpdateUiItm != null)
                    {
                        // The id is copied before the 50 ms pause. A change that arrives during
                        // the pause updates the field and signals again, so it is delivered on the
                        // next pass.
                        ushort DeviceId = m_DeviceId;
                        Thread.Sleep(50);
                        UpdateUiItm?.Invoke(DeviceId);
                    }
                }
                else if(2 == waitResult)
                {
                    if(UpdateUiAnalysisPage != null)
                    {
                        Thread.Sleep(50);
                        UpdateUiAnalysisPage?.Invoke();
                    }
                }
                else
                {
                    // nothing to do
                }
            }
        }
    }
}
