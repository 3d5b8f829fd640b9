/*
 * Sets vibration motor strengths on a native device pointer. Each array entry goes to the motor at
 * that position, then a single submit sends the batch. SetOff writes two passes, ones and then
 * zeros, over the given number of motors; the parameterless overload uses two motors.
 */
using System;
using System.Linq;

namespace ObriRio
{
    public class DeviceAdapterVibrationCPP : IDeviceAdapterVibration
    {
        /// <summary>
        /// Passed unchecked to every SDK call; there is no zero-pointer guard here.
        /// </summary>
        IntPtr _VibrationInterface;

        public DeviceAdapterVibrationCPP(IntPtr pVibrationDevice)
        {
            _VibrationInterface = pVibrationDevice;
        }

        /// <summary>
        /// Set the vibration
        /// </summary>
        /// <param name="StrengthsPrecentage">Array of Vibration motor powers, the index represent the motorId. 0 is powered, 1..99 is with PWM, 100 full power</param>
        /// <returns></returns>
        public bool SetVibrationStrength(int[] StrengthsPrecentage)
        {
            bool Status = true;
            int Index = 0;
            // Index counts the loop, so array position n drives motor n. An empty array sends only
            // the submit.
            foreach (int i in StrengthsPrecentage)
            {
                Status &= EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.VibrationSetOn(_VibrationInterface, Index, i);
                Index++;
            }
            // The same submit entry point the button LEDs use, called on the vibration handle.
            Status &= EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RevLedSubmitToDevice(_VibrationInterface);

            return true;
        }

        public bool SetOff(int index)
        {
            // Two full set-and-submit passes, first strength 1 and then 0 on motors 0..index−1; &
            // runs both. For index 2 the arrays are [1,1] then [0,0]. A negative index makes
            // Enumerable.Repeat throw.
            return SetVibrationStrength(Enumerable.Repeat(1, index).ToArray()) & SetVibrationStrength(Enumerable.Repeat(0, index).ToArray());
        }

        public bool IsAvailable()
        {
            return true;
        }

        /// <summary>
        /// Two motors: the count passed to SetOff(int).
        /// </summary>
        public bool SetOff()
        {
            return SetOff(2);
        }
    }
}
