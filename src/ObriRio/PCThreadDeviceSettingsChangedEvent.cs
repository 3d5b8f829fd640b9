/*
 * Runs a worker loop that waits for the wheel to report changed settings and raises
 * RimChangeDetected when the wheel reports a rim change. DeviceWheelSet hands a wheel to the loop,
 * starting the thread the first time, and ExitNow ends the loop. Both methods wake the loop
 * through two auto-reset events. One event's native handle is given to the wheel to signal; the
 * other covers the time when no wheel is set.
 */
using System.Threading;
using EndorFanatecSdkDll;

namespace ObriRio
{
    public class PCThreadDeviceSettingsChangedEvent : PCThreadBase
    {
        EfsdDeviceWheel m_DeviceWheel = null;
        private AutoResetEvent m_hEventSettingsUpdate = new AutoResetEvent(false);
        private AutoResetEvent m_hEventDeviceConnected = new AutoResetEvent(false);
        bool m_bExitRequested = false;

        public event DelegateRimChangeDetected RimChangeDetected;

        public PCThreadDeviceSettingsChangedEvent()
        {
        }

        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel)
        {
            if (DeviceWheel == m_DeviceWheel)
                return;
            
            m_DeviceWheel = DeviceWheel;

            // While the thread runs, a new non-null wheel wakes both waits, so the loop subscribes
            // with the new wheel. Setting null sends no signal, and the loop only sees the change
            // on its next wake. An auto-reset event set before the loop waits stays set, so the
            // wake is not lost.
            if(!IsRunning())
            {
                Start();
                return;
            }
            else if((IsRunning()) && (DeviceWheel != null))
            {
                m_hEventDeviceConnected.Set();
                m_hEventSettingsUpdate.Set();
            }
        }

        public void ExitNow()
        {
            m_bExitRequested = true;
            m_hEventDeviceConnected.Set();
            m_hEventSettingsUpdate.Set();
        }

        protected override void Run()
        {
            for(; m_bExitRequested == false; )
            {
                if(m_DeviceWheel != null)
                {
                    // The wheel is given the settings event's native handle on each pass before
                    // the wait; if the subscription is refused, the thread ends.
                    if (m_DeviceWheel.DeviceSettingsChangedEventSubscribe(m_hEventSettingsUpdate.SafeWaitHandle.DangerousGetHandle()) == false) return;
                    m_hEventSettingsUpdate.WaitOne();
                }

                // The wheel field can be replaced from another thread during the wait, so it is
                // read once into a local before use.
                EfsdDeviceWheel waitedWheel = m_DeviceWheel;
                if (waitedWheel != null)
                {
                    if (waitedWheel.IsRimChangeDetected())
                    {
                        RimChangeDetected.Invoke();

                        EfsdDeviceWheel deviceWheel = m_DeviceWheel;
                        if ((deviceWheel != null) &&
                            ((EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX == deviceWheel.Properties.SteeringWheelType) || (EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB == deviceWheel.Properties.SteeringWheelType)))
                        {
                            // For these two wheel types the event is raised a second time, half a
                            // second after the first.
                            Thread.Sleep(500);
                            RimChangeDetected.Invoke();
                        }
                    }
                }
                else
                {
                    // With no wheel set, the loop waits until DeviceWheelSet or ExitNow signals.
                    m_hEventDeviceConnected.WaitOne();
                }

            }
        }
    }
}
