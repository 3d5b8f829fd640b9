// Stand-in for the wheel SDK's device objects, written from this project's callers. The device is
// simulated: Initialize reports one wheel (a base and a rim with rev and flag LEDs, a 3-digit display,
// an ITM display and button LEDs) and one pedal set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace EndorFanatecSdkDll
{
    public class EfsdDevice
    {
        public enum TYPE { WHEEL, PEDAL, SHIFTER, HANDBRAKE }
        internal readonly TYPE m_Type;
        internal readonly IntPtr m_Device;
        internal EfsdDevice(string name, IntPtr device, TYPE type) { Name = name; m_Device = device; m_Type = type; }
        public string Name { get; }
        internal virtual void Free() => HandleFree(m_Device);
    }

    public class EfsdDeviceWheelProperties : WelmeniaJalnerioSdkDll.EfsdDeviceWheelProperties
    {
        public short BaseType, WheelType, ButtonLedType, WheelShifterType;
        public int WheelModuleType;
        public bool IsBaseDDCompV25Enabled, IsBaseRGBCapable, IsBentleySteeringWheel, IsGTSWX, IsItmDisplaySupported, IsLedButtonCapable, IsLedDisplaySupported,
            IsLedFlagSupported, IsPedalRumbleBrakeSupported, IsPedalRumbleThrottleSupported, IsRevLedBaseSupported, IsRevLedRgbCapable, IsRevLedSupported,
            IsTuningMenuSupported, IsWheelRimAdvancedPaddleConnected, IsWheelRimButtonModuleConnected, IsWheelRimButtonModuleEnduranceConnected,
            IsWheelRimButtonModuleRallyConnected, IsWheelRumbleSupported;
    }

    public class EfsdDeviceWheel : EfsdDevice
    {
        internal EfsdDeviceWheel(string name, IntPtr device) : base(name, device, TYPE.WHEEL)
        {
            Properties = new EfsdDeviceWheelProperties
            {
                WheelType = WHEEL_TYPE.DD20, BaseType = BASE_TYPE.PDD2, SteeringWheelType = STEERINGWHEEL_TYPE.GTSWX, ButtonLedType = BUTTONLED_TYPE.GTSWX,
                IsGTSWX = true, IsItmDisplaySupported = true, IsLedButtonCapable = true, IsLedDisplaySupported = true, IsLedFlagSupported = true,
                IsRevLedSupported = true, IsRevLedRgbCapable = true, IsTuningMenuSupported = true, IsWheelRumbleSupported = true,
            };
            ItmInterface = HandleNew("Itm"); LedRevsInterface = HandleNew("LedRevs"); LedFlagInterface = HandleNew("LedFlag");
            Led7SegmentInterface = HandleNew("Led7Segment"); TuningMenuInterface = HandleNew("TuningMenu"); WheelCommandInterface = HandleNew("WheelCommand");
            RumbleWheelInterface = HandleNew("RumbleWheel"); ForceFeedbackInterface = HandleNew("ForceFeedback"); LedButtonInterface = HandleNew("LedButton");
            // Starting state of the simulated wheel: high-torque mode, 25 Nm, bite point 50; the displays show
            // gear and speed on the base and the lap time on the rim.
            Keep(m_Device, "TorqueMode", 15); Keep(WheelCommandInterface, "MaxTorque", 25f); Keep(WheelCommandInterface, "ClutchBitePointSet", 50);
            Keep(ItmInterface, "Subscribed", (int)FS_ITM_PARAM_ID.GEAR, (int)FS_DISPLAY_DEVICE_ID.WHEEL_BASE, (int)FS_ITM_PARAM_ID.SPEED,
                (int)FS_DISPLAY_DEVICE_ID.WHEEL_BASE, (int)FS_ITM_PARAM_ID.LAP_TIME, (int)FS_DISPLAY_DEVICE_ID.STEERING_WHEEL);
        }
        public EfsdDeviceWheelProperties Properties { get; }
        public IntPtr DeviceObject => m_Device;
        // No rev LEDs on the base and no pedals on the base: those handles stay zero.
        public IntPtr ItmInterface { get; }
        public IntPtr LedRevsInterface { get; }
        public IntPtr LedRevsBaseInterface => IntPtr.Zero;
        public IntPtr LedFlagInterface { get; }
        public IntPtr Led7SegmentInterface { get; }
        public IntPtr TuningMenuInterface { get; }
        public IntPtr WheelCommandInterface { get; }
        public IntPtr RumbleWheelInterface { get; }
        public IntPtr RumblePedalViaBaseInterface => IntPtr.Zero;
        public IntPtr ForceFeedbackInterface { get; }
        public IntPtr LedButtonInterface { get; }

        public void SteeringWheelUpdate() => Send(m_Device, "SteeringWheelUpdate");
        public bool DeviceSettingsChangedEventSubscribe(IntPtr hEvent) => Send(m_Device, "DeviceSettingsChangedSubscribe", hEvent);
        /// <summary>The simulated rim is never swapped.</summary>
        public bool IsRimChangeDetected() => false;
        public bool Refresh(bool full) => Send(m_Device, "Refresh", full);
        public void Destroy(bool keep) => Free();
        internal override void Free()
        {
            foreach (IntPtr h in new[] { ItmInterface, LedRevsInterface, LedFlagInterface, Led7SegmentInterface, TuningMenuInterface, WheelCommandInterface,
                RumbleWheelInterface, ForceFeedbackInterface, LedButtonInterface }) HandleFree(h);
            base.Free();
        }
    }

    public class EfsdDevicePedalProperties
    {
        public short PedalType;
        public bool IsPedalRumbleBrakeSupported, IsPedalRumbleThrottleSupported;
    }

    public class EfsdDevicePedal : EfsdDevice
    {
        internal EfsdDevicePedal(string name, IntPtr device) : base(name, device, TYPE.PEDAL) { }
        public EfsdDevicePedalProperties Properties { get; } = new EfsdDevicePedalProperties { PedalType = PEDAL_TYPE.CSPV3, IsPedalRumbleBrakeSupported = true, IsPedalRumbleThrottleSupported = true };
        public IntPtr RumblePedalViaUsbInterface { get; } = HandleNew("RumblePedalViaUsb");
        public void Destroy() => Free();
        internal override void Free() { HandleFree(RumblePedalViaUsbInterface); base.Free(); }
    }

    public class EfsdDeviceCollection
    {
        static readonly HashSet<string> s_Connected = new HashSet<string>();
        readonly List<EfsdDevice> m_Devices = new List<EfsdDevice>();
        readonly EfsdDevice[] m_Active = new EfsdDevice[4];
        CallbackDeviceArrived m_Arrived;

        internal static bool IsConnected(string name) { lock (s_Connected) return s_Connected.Contains(name); }

        /// <summary>Keeps the callbacks and reports the simulated wheel and pedal set on a background thread.</summary>
        public bool Initialize(CallbackDeviceArrived arrived, CallbackDeviceRemoved removed)
        {
            m_Arrived = arrived;
            new Thread(() =>
            {
                m_Arrived?.Invoke(HandleNew("Device"), "Wheel0", (int)EfsdDevice.TYPE.WHEEL);
                m_Arrived?.Invoke(HandleNew("Device"), "Pedal0", (int)EfsdDevice.TYPE.PEDAL);
            }) { IsBackground = true, Name = "Simulated device arrival" }.Start();
            return true;
        }
        public void Uninitialize() => m_Arrived = null;

        public bool Add(IntPtr device, string name, EfsdDevice.TYPE type)
        {
            lock (m_Devices)
            {
                if (m_Devices.Any(d => d.Name == name)) return false;
                EfsdDevice dev = type == EfsdDevice.TYPE.WHEEL ? new EfsdDeviceWheel(name, device) : type == EfsdDevice.TYPE.PEDAL ? new EfsdDevicePedal(name, device) : new EfsdDevice(name, device, type);
                m_Devices.Add(dev);
                m_Active[(int)type] = m_Active[(int)type] ?? dev;
                lock (s_Connected) s_Connected.Add(name);
                return true;
            }
        }
        public EfsdDevice DeviceGet(string name) { lock (m_Devices) return m_Devices.FirstOrDefault(d => d.Name == name); }
        public bool Remove(string name)
        {
            lock (m_Devices)
            {
                EfsdDevice dev = DeviceGet(name);
                if (dev == null) return false;
                m_Devices.Remove(dev);
                if (m_Active[(int)dev.m_Type] == dev) m_Active[(int)dev.m_Type] = m_Devices.FirstOrDefault(d => d.m_Type == dev.m_Type);
                lock (s_Connected) s_Connected.Remove(name);
                return true;
            }
        }
        public void Release(EfsdDevice device) => device?.Free();

        int Count(EfsdDevice.TYPE type) { lock (m_Devices) return m_Devices.Count(d => d.m_Type == type); }
        public int CountWheel() => Count(EfsdDevice.TYPE.WHEEL);
        public int CountPedal() => Count(EfsdDevice.TYPE.PEDAL);
        public int CountShifter() => Count(EfsdDevice.TYPE.SHIFTER);
        public int CountHandbrake() => Count(EfsdDevice.TYPE.HANDBRAKE);

        EfsdDevice Active(EfsdDevice.TYPE type) { lock (m_Devices) return m_Active[(int)type]; }
        public EfsdDeviceWheel ActiveWheelGet() => (EfsdDeviceWheel)Active(EfsdDevice.TYPE.WHEEL);
        public EfsdDevicePedal ActivePedalGet() => (EfsdDevicePedal)Active(EfsdDevice.TYPE.PEDAL);
        public EfsdDevice ActiveShifterGet() => Active(EfsdDevice.TYPE.SHIFTER);
        public EfsdDevice ActiveHandbrakeGet() => Active(EfsdDevice.TYPE.HANDBRAKE);

        bool ActiveSet(string name, EfsdDevice.TYPE type)
        {
            lock (m_Devices)
            {
                EfsdDevice dev = DeviceGet(name);
                if (dev == null || dev.m_Type != type) return false;
                m_Active[(int)type] = dev;
                return true;
            }
        }
        public bool ActiveWheelSet(string name) => ActiveSet(name, EfsdDevice.TYPE.WHEEL);
        public bool ActivePedalSet(string name) => ActiveSet(name, EfsdDevice.TYPE.PEDAL);
        public bool ActiveShifterSet(string name) => ActiveSet(name, EfsdDevice.TYPE.SHIFTER);
        public bool ActiveHandbrakeSet(string name) => ActiveSet(name, EfsdDevice.TYPE.HANDBRAKE);
    }
}
