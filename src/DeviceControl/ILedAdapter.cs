using FeatureControl;

namespace DeviceControl
{
    /// <summary>
    /// A rev or flag LED strip. Adapters without a device report unavailable and change nothing.
    /// </summary>
    public interface ILedAdapter
    {
        bool IsAvaiable();
        bool SetLedColorStrip(LedColorStrip ledColorStrip, bool IsRevLedFlash, int Brightness);
        bool SetOff();
    }
}
