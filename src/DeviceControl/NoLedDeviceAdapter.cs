/*
 * Implements ILedAdapter as an LED adapter that does nothing: it reports itself unavailable, and
 * every call returns false without reaching any device.
 */
using EndorFanatecSdkDll;
using FeatureControl;
using ObriRio;

namespace DeviceControl
{
    public class NoLedDeviceAdapter : ILedAdapter
    {
        public bool IsAvaiable()
        {
            return false;
        }

        public bool LedCount(ref int LedCount)
        {
            // The count is zeroed so the ref argument reads zero even though the call fails.
            LedCount = 0;
            return false;
        }

        public bool SetLedColorStrip(LedColorStrip ledColorStrip, bool IsRevLedFlash, int Brightness)
        {
            return false;
        }

        public bool SetOff()
        {
            return false;
        }
    }
}
