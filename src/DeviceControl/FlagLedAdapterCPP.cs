/*
 * Wraps a native LED device handle behind ILedAdapter and turns color strips into per-LED SDK
 * calls. The constructor stores the handle and reads the LED count. A zero handle or a zero count
 * leaves the adapter unavailable, and every private helper checks the handle before calling the
 * SDK. SetLedColorStrip and SetOff set or clear each LED in turn and then call SubmitToDevice once
 * after the loop.
 */
using System;
using System.Linq;

namespace DeviceControl
{
    public class FlagLedAdapterCPP : ILedAdapter
    {
        public FlagLedAdapterCPP(IntPtr pFlagLedDevice)
        {
            _hInterface = pFlagLedDevice;

            if (_hInterface == IntPtr.Zero)
            {
                return;
            }

            // If the SDK reports no LEDs, the handle is cleared so IsAvaiable returns false and
            // every helper refuses to call the SDK.
            if (!LedCount(ref _LedCount))
            {
                _hInterface = IntPtr.Zero;
                _LedCount = 0;
            }
        } 
        //
        // Get LedCount
        //
        public bool LedCount(ref int LedCount)
        {
            // A return of zero from RevLedCount counts as failure and leaves LedCount at 0; any
            // other value is taken as the count.
            LedCount = 0;
            int retVal = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RevLedCount(_hInterface);
            if (retVal == 0)
            {
                return false;
            }
            LedCount = retVal;
            return true;
        }

        public bool IsAvaiable()
        {
            return _hInterface != IntPtr.Zero;
        }

        public bool SetLedColorStrip(FeatureControl.LedColorStrip ledColorStrip, bool IsRevLedFlash,int Brightness)
        {
            // The strip must have exactly _LedCount colors; on a mismatch it logs and returns
            // false without touching the device.
            if (ledColorStrip.Colors.Count() != _LedCount)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "Tried to set LedColor Strip of Wrong Dimension!");
                return false;
            }

            int[] ColoArray = FeatureControl.LedColorAdapter.ColorStrip2RGBArray(ledColorStrip);

            for (int i = 0; i < _LedCount; i++)
            {
                Tuple<int, int, int> LedColor = FeatureControl.LedColorAdapter.RGBFromColor(ColoArray[i]);
                // Brightness is a percentage applied with integer division, e.g. red 200 at
                // brightness 50 gives 100; at brightness 0 every channel becomes 0, so every LED
                // takes the off path below.
                int R = (LedColor.Item1 * Brightness) / 100;
                int G = (LedColor.Item2 * Brightness) / 100;
                int B = (LedColor.Item3 * Brightness) / 100;

                if ((R == 0) && (G == 0) && (B == 0))
                {
                    // A color that scales to black is sent as an off command rather than as a zero
                    // color.
                    ItemSetOff(i);
                }
                else
                {
                    ItemColorSet(i, R, G, B);
                }
            }

            // The results of the per-LED calls and of the submit are not checked, so true here
            // means only that the strip size matched.
            SubmitToDevice();
            return true;
        }

        public bool SetOff()
        {
            bool This = true;

            for (int i = 0; i < _LedCount; i++)
            {
                This &= ItemSetOff(i);
            }

            // This gathers the combined outcome of the off and submit calls, but the method
            // returns true whatever that outcome is.
            This &= SubmitToDevice();
            return true;
        }

        private bool ItemSetOn(int ItemIndex)
        {
            if (_hInterface == IntPtr.Zero)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "[FlagLed Interface]: Error on ItemSetOn tried to work with unrefrenced interface");
                return false;
            }

            if (!EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RevLedSetOn(_hInterface, ItemIndex))
            {
                return false;
            }

            return true;
        }

        private bool ItemSetOff(int ItemIndex)
        {
            if (_hInterface == IntPtr.Zero)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "[FlagLed Interface]: Error on ItemSetOff tried to work with unrefrenced interface");
                return false;
            }

            if (!EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RevLedSetOff(_hInterface,ItemIndex))
            {
                return false;
            }
            return true;
        }

        private bool SubmitToDevice()
        {
            if (_hInterface == IntPtr.Zero)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "[FlagLed Interface]: Error on SubmitToDevice tried to work with unrefrenced interface");
                return false;
            }
            

            bool Result = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RevLedSubmitToDevice(_hInterface);

            if (!Result)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "[FlagLed Interface]: Error " + Result.ToString() + " on SubmitToDevice");
                return false;
            }

            return true;
        }

        private bool ItemColorSet(int LedIndex, int RedColor, int GreenColor, int BlueColor)
        {
            if (_hInterface == IntPtr.Zero)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "[FlagLed Interface]: Error on ItemColorSet tried to work with unrefrenced interface");
                return false;
            }

            // Channels are rescaled from 0–255 to 0–100 before the SDK call, e.g. 128 becomes
            // 12800/255, truncated to 50.
            int R = (RedColor * 100) / 255;
            int G = (GreenColor * 100) / 255;
            int B = (BlueColor * 100) / 255;

            bool Result = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FlagLedSetColor1(_hInterface, LedIndex, R, G, B);

            if (!Result)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "[FlagLed Interface]: Error " + Result.ToString() + " on ItemSetColor");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the per-channel overload, this passes the color value and brightness percentage
        /// to the SDK unchanged, with brightness 100 when none is given.
        /// </summary>
        private bool ItemColorSet(int LedIndex, int LedColor, int BrightnessPercentage = 100)
        {
            if (_hInterface == IntPtr.Zero)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "[FlagLed Interface]: Error on ItemColorSet tried to work with unrefrenced interface");
                return false;
            }

            bool Result = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FlagLedSetColor2(_hInterface, LedIndex, LedColor, BrightnessPercentage);

            if (!Result)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "[FlagLed Interface]: Error " + Result.ToString() + " on ItemColorSet");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Set only in the constructor; it stays 0 when the device is unavailable, so the loops run
        /// zero times and only an empty strip passes the size check.
        /// </summary>
        private int _LedCount;
        /// <summary>
        /// A zero handle marks the adapter as unavailable.
        /// </summary>
        private IntPtr _hInterface = IntPtr.Zero;
    }
}
