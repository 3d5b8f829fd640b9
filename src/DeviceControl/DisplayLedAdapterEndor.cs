/*
 * Provides two implementations of the seven-segment display interface. One is a placeholder that
 * reports itself unavailable and does nothing. The other drives a real display through an SDK
 * interface handle. A zero handle, or a display that reports zero digits, leaves the real adapter
 * unavailable. Its private helpers log an error and return false rather than call the SDK with a
 * zero handle.
 */
using System;
using EndorFanatecSdkDll;
using ObriRio;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;


namespace DeviceControl
{
    /// <summary>
    /// Placeholder used when no display is attached: every call returns false, and LedCount also
    /// reports 0 digits.
    /// </summary>
    public class NoDisplayLedDeviceAdapter : IDisplayLedAdapter
    {
        public bool IsAvaiable()
        {
            return false;
        }

        public bool LedCount(ref int LedCount)
        {
            LedCount = 0;
            return false;
        }
        public bool SetThreeDigitLed(string ThreeDigitState)
        {
            return false;
        }
        public bool SetOff()
        {
            return false;
        }
    }

    public class DisplayLedAdapterCPP : IDisplayLedAdapter
    {
        /// <summary>
        /// Number of digits read once in the constructor. SetOff uses it as the loop bound.
        /// </summary>
        private int _LedCount;

        private IntPtr _hInterface = IntPtr.Zero;
        public DisplayLedAdapterCPP(IntPtr pLedDisplay)
        {
            _hInterface = pLedDisplay;

            if (_hInterface == IntPtr.Zero)
            {
                return;
            }
            // The digit count doubles as a probe. A count of 0 drops the handle, so IsAvaiable
            // reports false from then on.
            if (!this.LedCount(ref _LedCount))
            {
                _hInterface = IntPtr.Zero;
                _LedCount = 0;
            }
            return;
        }

        public bool SetThreeDigitLed(string LedCommando)
        {
            // The non-short-circuit & makes the submit call run even when writing the characters
            // fails. The result is true only if both calls succeed.
            return EndorFanatecSdkLibAdaptor.Led7SegmentSetChar1(_hInterface, LedCommando) & EndorFanatecSdkLibAdaptor.RevLedSubmitToDevice(_hInterface);
        }
        public bool LedCount(ref int LedCount)
        {
            LedCount = 0;

            // The SDK reports the digit count directly, and 0 is treated as failure.
            int result = EndorFanatecSdkLibAdaptor.Led7SegmentGetDigitCount(_hInterface);
            if (result == 0)
            {
                return false;
            }
            LedCount = result;
            return true;
        }

        public bool IsAvaiable()
        {
            return (_hInterface != IntPtr.Zero);
        }
        public bool SetOff()
        {
            bool result = true;
            // Blanks digits 0 to _LedCount-1 one by one and then submits once. With _LedCount 0
            // only the submit runs, which logs an error when the handle is zero.
            for (int LedIndex = 0; LedIndex < _LedCount;LedIndex++)
            {
                result &= ItemSetOff(LedIndex);
            }
            result &= SubmitToDevice();
            return true;
        }
        private bool ItemSetOff(int ItemIndex)
        {
            if (_hInterface == IntPtr.Zero)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "[Display Interface]: Error on ItemSetOff tried to work with unrefrenced interface");
                return false;
            }
            bool result = EndorFanatecSdkLibAdaptor.Led7SegmentDigitSetOff(_hInterface, ItemIndex);
            if (result != true)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "[Display Interface]: Error " + result + " on ItemSetOff");
                return false;
            }
            return true;
        }
        private bool SubmitToDevice()
        {
            if (_hInterface == IntPtr.Zero)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "[Display Interface]: Error on SubmitToDevice tried to work with unrefrenced interface");
                return false;
            }
            bool result = EndorFanatecSdkLibAdaptor.RevLedSubmitToDevice(_hInterface);
            if (result != true)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "[Display Interface]: Error " + result + " on SubmitToDevice");
                return false;
            }
            return true;
        }
    }
}
