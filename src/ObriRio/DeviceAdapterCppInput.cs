/*
 * Reads the raw steering rim angle by device name through the SDK and converts it to whole
 * degrees, centred on zero.
 */
namespace ObriRio
{
    public class DeviceAdapterCppInput : IDeviceAdapterInput
    {
        string _DeviceWheelName = "";
        public DeviceAdapterCppInput(string deviceName)
        {
            _DeviceWheelName = deviceName;
        }

          
        /// <summary>
        /// Scales 0–65535 onto 0–900, rounds by adding 0.5, then shifts by −450. For example, 0 →
        /// −450, 32768 → 450.0068 + 0.5 → 450 → 0, and 65535 → 450.
        /// </summary>
        public int WheelRimAngleGet()
        {
            int WheelRimAngle = 0;
            EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.DeviceWheelRimAngleGet(_DeviceWheelName, ref WheelRimAngle);


            /// 0<= WheelRimAngle <= 65535

           /// 900 vs steering range
            return (int)(((900*WheelRimAngle) / 65535.0) +0.5) - 450;
        }
    }
}
