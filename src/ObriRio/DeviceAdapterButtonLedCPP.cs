/*
 * Drives a wheel's button LEDs through a native interface pointer handed to the constructor. The
 * pointer and the LED count read at construction are the only state, and every call passes the
 * pointer to the SDK adaptor. Colour updates convert each channel to a 0–100 scale, write colour
 * and brightness per LED, then push the whole batch with one submit call. SaveValues stores
 * brightness and colour before submitting. SetOff switches LEDs off one by one up to the cached
 * count, with no submit afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObriRio
{
    public class DeviceAdapterButtonLedCPP : IDeviceAdapterButtonLed
    {
        /// <summary>
        /// Native interface handle. IntPtr.Zero makes IsAvailable false and makes SubmitToDevice
        /// fail early; the other SDK calls receive it unchecked.
        /// </summary>
        IntPtr _ButtonLedInterface = IntPtr.Zero;
        /// <summary>
        /// Filled once in the constructor and used only as the loop bound in SetOff.
        /// </summary>
        int _LedCount = 0;

        //pInterface
        public DeviceAdapterButtonLedCPP(IntPtr ButtonLedInterface)
        {
            _ButtonLedInterface = ButtonLedInterface;
            // The bool result is ignored. On failure the negative count still lands in _LedCount,
            // so SetOff's loop runs zero times.
            LedCount(ref _LedCount);
        }

        public bool IsAvailable()
        {
            return _ButtonLedInterface != IntPtr.Zero;
        }
        public bool IsRevLedModeEnabled()
        {
            return EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.LedButtonIsRevLedModeEnabled(_ButtonLedInterface);
        }

        /// <summary>
        /// Writes the SDK count into the ref argument even when it is negative, and reports false
        /// only in that case.
        /// </summary>
        public bool LedCount(ref int LedCount)
        {
            LedCount = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.LedButtonGetCount(_ButtonLedInterface);     
            if (LedCount < 0)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "DeviceAdapterButtonLedCPP::LedCount Failed to get LedCount");
                return false;
            }
            return true;
        }

        public bool SaveValues()
        {
            // The single & runs both saves even if the brightness save fails; the result is true
            // only when both succeed.
            if (!(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.LedButtonBrightnessSave(_ButtonLedInterface) & EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.LedButtonColorSave(_ButtonLedInterface)))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "DeviceAdapterButtonLedCPP::SaveDefaultValues Failed!");
                return false;
            }
            return SubmitToDevice();

        }

        /// <summary>
        /// The list position is used directly as the LED index. The loop stops at the first failed
        /// LED without submitting, so earlier writes stay pending. An empty list goes straight to
        /// the submit.
        /// </summary>
        public bool SetLedColorStrip(List<FPButtonLedColor> Color)
        {
            for (int i = 0; i < Color.Count; i++)
            {
                if (!PrivateSetColor(Color[i], i))
                {
                    return false;
                }           
            }

            return SubmitToDevice();
        }

        public bool SetRevLedMode(bool Enable)
        {
            if (!EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.LedButtonRevLedModeEnable(_ButtonLedInterface, Enable))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "DeviceAdapterButtonLedCPP::SetRevLedMode Failed");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Scales channel values into percentages capped at 100. For example, Red 10 × 6.67 = 66.7
        /// becomes 66, and 15 or more reaches 100. Brightness uses 8.34, so 12 gives 100.
        /// </summary>
        private bool PrivateSetColor(FPButtonLedColor Color, int LedIndex)
        {
            int R = Color2Percentage(Color.Red,   6.67f);
            int G = Color2Percentage(Color.Green, 6.67f);
            int B = Color2Percentage(Color.Blue,  6.67f);
            int Brigthness = Color2Percentage(Color.Brigthness,8.34f);

            // Both rim checks reset green to the smaller factor, for example 30 × 3.33 = 99.9 →
            // 99. Whichever check is true, the result is the same.
            if (PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBMR)
            {
                G = Color2Percentage(Color.Green, 3.33f);
            }

            if (PCUiUserControlTabLed.Instance.DeviceWheelRimIsGTSWX)
            {
                G = Color2Percentage(Color.Green, 3.33f);
            }

            // & rather than && so brightness is written even when the colour write fails; either
            // failure makes the method return false.
            if (!(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.LedButtonSetColor1(_ButtonLedInterface, LedIndex, R, G, B) &
                  EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.LedButtonSetBrightness(_ButtonLedInterface, LedIndex, Brigthness)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fixed permutation of indexes 0–11, for example 0 → 9 and 8 → 0. Any other value is
        /// returned unchanged.
        /// </summary>
        private int ReIndexPbmr(int LedIndex)
        {                 
            if (LedIndex == 0) { LedIndex = 9; }
            else if (LedIndex == 1) { LedIndex = 5; }
            else if (LedIndex == 2) { LedIndex = 7; }
            else if (LedIndex == 3) { LedIndex = 6; }
            else if (LedIndex == 4) { LedIndex = 10; }
            else if (LedIndex == 5) { LedIndex = 4; }
            else if (LedIndex == 6) { LedIndex = 2; }
            else if (LedIndex == 7) { LedIndex = 3; }
            else if (LedIndex == 8) { LedIndex = 0; }
            else if (LedIndex == 9) { LedIndex = 8; }
            else if (LedIndex == 10) { LedIndex = 11; }
            else if (LedIndex == 11) { LedIndex = 1; }
            return LedIndex;
        }

        /// <summary>
        /// Swaps 0↔1 and 2↔3; every other index passes through.
        /// </summary>
        private int ReIndexGtswx(int LedIndex)
        {
            if (LedIndex == 0) { LedIndex = 1; }
            else if (LedIndex == 1) { LedIndex = 0; }
            else if (LedIndex == 2) { LedIndex = 3; }
            else if (LedIndex == 3) { LedIndex = 2; }
            return LedIndex;
        }
        /// <summary>
        /// Sends all pending colour and brightness writes in one SDK call. It is the last step of
        /// SetLedColorStrip and SaveValues.
        /// </summary>
        private bool SubmitToDevice()
        {
            if (_ButtonLedInterface == IntPtr.Zero)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "[RevLed Interface]: Error on SubmitToDevice tried to work with unrefrenced interface");
                return false;
            }
            // The SDK returns a bool here; false means the submit failed.
            var error = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RevLedSubmitToDevice(_ButtonLedInterface);

            if (!error)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "[RevLed Interface]: Error " + error.ToString() + " on SubmitToDevice");
                return false;
            }
            return true;
        }
        /// <summary>
        /// The float product is truncated toward zero, then capped at 100. Color is unsigned, so
        /// the result is not negative.
        /// </summary>
        private int Color2Percentage(uint Color, float Factor)
        {
            var tmp = (int)((float)Color * Factor);
            return Math.Min(100, tmp);
        }

        public bool SetOff()
        {
            bool Status = true;
            // Iterates the count cached at construction, not a fresh SDK count.
            for (int i = 0; i < _LedCount; i++)
            {
                // Status becomes false on the first failed LED and the method returns at once,
                // leaving the later LEDs as they were.
                Status &= EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.LedButtonSetOff(_ButtonLedInterface, i);     
                if (!Status)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "Failed to Set Off ButtonLed");
                    return false;
                }
            }
            return true;
            
        }
    }
}
