using EndorFanatecSdkDll;

namespace ObriRio
{
    public class NoDeviceAdapterFFB : IDeviceAdapterFFB
    {
        public bool IsAvailable()
        {
            return false;
        }

        public bool SetDampingEffect(int DampingStrength)
        {
            return false;
        }

        public bool StopDampingEffect()
        {
            return false;
        }
    }
}
