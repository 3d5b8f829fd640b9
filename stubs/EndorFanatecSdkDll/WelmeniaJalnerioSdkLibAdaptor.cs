// Stand-in for the wheel SDK's adaptor under its older name, written from this project's callers. The
// device is simulated: it shares the handles, state and command log of EndorFanatecSdkLibAdaptor.
using System;
using System.Runtime.InteropServices;
using EndorFanatecSdkDll;

namespace WelmeniaJalnerioSdkDll
{
    public class EfsdDeviceWheelProperties
    {
        public short SteeringWheelType, WheelPedalType;
    }

    public class WelmeniaJalnerioSdkLibAdaptor : EndorFanatecSdkLibAdaptor
    {
        WelmeniaJalnerioSdkLibAdaptor() { }

        public new enum ERROR { SUCCESS, NOT_INITIALIZED }
        // Repeated here because `using static` does not bring in inherited nested types.
        public new static class PEDAL_TYPE { public const short CSLEPLCK = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK, CSLEPV2 = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2, CSLPLCK = EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK; }

        [StructLayout(LayoutKind.Sequential)]
        public class WHEEL_TUNING_MENU_DATA
        {
            public byte UserSetupIndex, SEN, FF, SHO, BLI, LIN, FUL, DEA;
            public sbyte DRI;
            public byte FOR, SPR, DPR, NDP, NFR, BRF, BRG, FEI, MPS, APM, INT, NIN, BIL, ROT;
            internal WHEEL_TUNING_MENU_DATA Copy() => (WHEEL_TUNING_MENU_DATA)MemberwiseClone();
        }

        /// <summary>The tuning menu kept for a live tuning-menu handle (all zero until set), else null. Callers must not change it.</summary>
        internal static WHEEL_TUNING_MENU_DATA TmGet(IntPtr h) => Kind(h) != "TuningMenu" ? null : (WHEEL_TUNING_MENU_DATA)Last(h, "TM")?[0] ?? new WHEEL_TUNING_MENU_DATA();
        internal static bool TmSet(IntPtr h, WHEEL_TUNING_MENU_DATA d, string name, params object[] args) => d != null && Send(h, name, args) && Keep(h, "TM", d);
        static ERROR Err(bool ok) => ok ? ERROR.SUCCESS : ERROR.NOT_INITIALIZED;

        public static ERROR TuningMenuDataGet(IntPtr h, IntPtr buf, bool rotaryApm)
        {
            WHEEL_TUNING_MENU_DATA d = TmGet(h);
            if (d != null && buf != IntPtr.Zero) Marshal.StructureToPtr(d, buf, false);
            return Err(d != null && buf != IntPtr.Zero);
        }
        public static ERROR TuningMenuDataSet(IntPtr h, IntPtr buf)
        {
            if (TmGet(h) == null || buf == IntPtr.Zero) return ERROR.NOT_INITIALIZED;
            var d = new WHEEL_TUNING_MENU_DATA();
            Marshal.PtrToStructure(buf, d);
            return Err(TmSet(h, d, "TuningMenuDataSet", d));
        }
        public static bool TuningMenuDataReset(IntPtr h) => TmSet(h, TmGet(h) == null ? null : new WHEEL_TUNING_MENU_DATA(), "TuningMenuDataReset");
        public static bool TuningMenuUserSetupSet(IntPtr h, int idx)
        {
            WHEEL_TUNING_MENU_DATA d = TmGet(h)?.Copy();
            if (d != null) d.UserSetupIndex = (byte)idx;
            return TmSet(h, d, "TuningMenuUserSetupSet", idx);
        }
        public static bool TuningMenuIsSimplified(IntPtr h) => LastArg(h, "TuningMenuModeToggle", 0, false);
        /// <summary>Switches between the simplified and the full menu; returns the new mode (true = simplified).</summary>
        public static bool TuningMenuModeToggle(IntPtr h) { lock (s_Lock) return Kind(h) == "TuningMenu" && Send(h, "TuningMenuModeToggle", !TuningMenuIsSimplified(h)) && TuningMenuIsSimplified(h); }
        /// <summary>The simulated wheel has no automatic setup.</summary>
        public static bool TuningMenuIsAutoSetupAvailable(IntPtr h) => false;
        public static bool TuningMenuDataEventSubscribe(IntPtr h, CallbackTmDataChanged callback) => Send(h, "TuningMenuDataEventSubscribe", callback);
        public static bool DeviceSettingsChangedSubscribe(IntPtr hDevice, IntPtr hEvent) => Send(hDevice, "DeviceSettingsChangedSubscribe", hEvent);
        public static ERROR ClutchBitePointSet(IntPtr hCommand, int cbp) => Err(Send(hCommand, "ClutchBitePointSet", cbp));
        public static int ClutchBitePointGet(IntPtr hCommand) => LastArg(hCommand, "ClutchBitePointSet", 0, -1);
        public static float DeviceWheelMaxTorqueGet(IntPtr hCommand) => LastArg(hCommand, "MaxTorque", 0, 0f);
        public static int DeviceTorqueModeGet(IntPtr hDevice) => LastArg(hDevice, "TorqueMode", 0, -1);
    }
}
