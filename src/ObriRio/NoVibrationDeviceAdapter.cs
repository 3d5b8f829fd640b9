/*
 * Vibration adapter for when no device exists: every method returns false without side effects, so
 * callers can treat it as unavailable.
 */
using EndorFanatecSdkDll;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace ObriRio
{
    public class NoVibrationDeviceAdapter : IDeviceAdapterVibration
    {

        public bool IsAvailable()
        {
            return false;
        }

        public bool SetOff(int index)
        {
            return false;
        }

        public bool SetOff()
        {
            return false;
        }

        public bool SetVibrationStrength(int[] StrengthsPrecentage)
        {
            return false;
        }
    }
}
