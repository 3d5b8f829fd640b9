/*
 * Implements IDeviceAdapterButtonLed as an absent device: every method, IsAvailable included,
 * returns false and does nothing else, so a caller sees it as a device that rejects each request.
 */
using System.Collections.Generic;

namespace ObriRio
{
    public class NoButtonLedDeviceAdapter : IDeviceAdapterButtonLed
    {
        public bool IsAvailable()
        {
            return false;
        }

        public bool IsRevLedModeEnabled()
        {
            return false;
        }
        /// <summary>
        /// The ref argument is left unchanged, so its value after a false return is whatever the
        /// caller passed in.
        /// </summary>
        public bool LedCount(ref int LedCount)
        {
            return false;
        }

        public bool SaveDefaultValues()
        {
            return false;
        }

        public bool SaveValues()
        {
            return false;
        }

        public bool SetLedColorStrip(List<FPButtonLedColor> Color)
        {
            return false;
        }

        public bool SetOff()
        {
            return false;
        }

        public bool SetRevLedMode(bool Enable)
        {
            return false;
        }
    }
}
