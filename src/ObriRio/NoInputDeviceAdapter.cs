/*
 * Input adapter with no device that always reports a centred rim angle of 0.
 */
namespace ObriRio
{
    public class NoInputDeviceAdapter : IDeviceAdapterInput
    {
        public int WheelRimAngleGet()
        {
            return 0;
        }
    };
}
