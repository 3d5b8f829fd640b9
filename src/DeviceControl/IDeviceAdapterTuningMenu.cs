using System;
using FeatureControl;

namespace DeviceControl
{
    /// <summary>Raised when the tuning menu data changes on the device.</summary>
    public delegate void DelegateTuningMenuDataArrived();

    /// <summary>
    /// The tuning menu of one wheel. The Aquire methods read the device into a cache that the Get
    /// methods return.
    /// </summary>
    public interface IDeviceAdapterTuningMenu
    {
        bool AquireTMData();
        bool AquireFFS();
        bool AquireCBP();
        bool AquireTorqueMode();
        bool AquireMaximumTorque();
        FeaturePropertyTuningMenu TuningMenuDataGet();
        bool TuningMenuDataSet(FeaturePropertyTuningMenu TuningMenu);
        int TorqueModeGet();
        Double MaximumTorqueGet();
        bool IsAutoSetupAvailable();
        void SetCBP(int CBP);
        void SetupPageSet(int Page);
        void DataReset();
        bool ToogleSimpleModeToogle();
        bool DeviceSettingsChangedEventSubscribe(IntPtr hEvent);
        bool RegisterTuningMenuDelegate(DelegateTuningMenuDataArrived TMCallback);
        void RemoveWheel();
    }
}
