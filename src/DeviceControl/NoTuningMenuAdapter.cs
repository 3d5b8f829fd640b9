/*
 * Implements IDeviceAdapterTuningMenu as an inert adapter that talks to no device. It reports
 * itself unavailable, every bool method returns false, and the setters, page select, reset and
 * RemoveWheel do nothing. The two numeric getters return zero, and TuningMenuDataGet returns a
 * default object.
 */
using EndorFanatecSdkDll;
using FeatureControl;
using System;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace DeviceControl
{
    public class NoTuningMenuAdapter : IDeviceAdapterTuningMenu
    {
        public bool AquireTMData()
        {
            return false;
        }
        public bool AquireFFS()
        {
            return false;
        }
        /// <summary>
        /// The event handle is ignored, so this adapter never signals it.
        /// </summary>
        public bool DeviceSettingsChangedEventSubscribe(IntPtr hEvent)
        {
            return false;
        }
        public bool IsAvaiable()
        {
            return false;
        }
        /// <summary>
        /// The callback is not stored, so it is never invoked.
        /// </summary>
        public bool RegisterTuningMenuDelegate(DelegateTuningMenuDataArrived TMCallback)
        {
            return false;
        }
        public FeaturePropertyTuningMenu TuningMenuDataGet()
        {
            // A new default-constructed menu is returned instead of null, so callers can read its
            // fields without a null check.
            return new FeaturePropertyTuningMenu();
        }
        public bool AquireCBP()
        {
            return false;
        }
        public bool AquireTorqueMode()
        {
            return false;
        }
        public bool AquireMaximumTorque()
        {
            return false;
        }

        public bool IsAutoSetupAvailable()
        {
            return false;
        }

        public void SetCBP(int CBP)
        {

        }

        public void SetupPageSet(int Page)
        {

        }

        public void DataReset()
        {

        }

        public bool ToogleSimpleModeToogle()
        {
            return false;
        }

        public bool TuningMenuDataSet(FeaturePropertyTuningMenu TuningMenu)
        {
            return false;
        }

        /// <summary>
        /// This is an explicit interface implementation, reachable only through an
        /// IDeviceAdapterTuningMenu reference.
        /// </summary>
        int IDeviceAdapterTuningMenu.TorqueModeGet()
        {
            return 0;
        }

        /// <summary>
        /// This is explicit like TorqueModeGet and returns zero as a Double.
        /// </summary>
        Double IDeviceAdapterTuningMenu.MaximumTorqueGet()
        {
            return 0;
        }

        public void RemoveWheel()
        {
            
        }
    }
}
