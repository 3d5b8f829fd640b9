// Stand-in for the wheel SDK's native adaptor, written from this project's callers. The device is
// simulated: handles are keys into state kept here, and every command sent is recorded.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EndorFanatecSdkDll
{
    public class EndorFanatecSdkLibAdaptor
    {
        protected EndorFanatecSdkLibAdaptor() { }

        public delegate void CallbackDeviceArrived(IntPtr Device, string DeviceName, int Type);
        public delegate void CallbackDeviceRemoved(string DeviceName, int Type);
        public delegate void CallbackItmPageChanged(ushort DeviceId);
        public delegate void CallbackAnalysisPageChanged();
        public delegate void CallbackTmDataChanged();

        public static class WHEEL_TYPE { public const short UNINITIALIZED = 0, CSLE = 1, CSLEPS4 = 2, CSW = 3, CSWV2 = 4, CSWV25 = 5, DD10 = 6, DD10_PS4 = 7, DD20 = 8, DDCSL = 9, DD_GT = 10; }
        public static class BASE_TYPE { public const short UNINITIALIZED = 0, CSDD = 1, CSDDPlus = 2, CSLDD = 3, CSLEPS4 = 4, CSLE_1_0 = 5, CSLE_1_1 = 6, CSWV1 = 7, CSWV2 = 8, CSWV25 = 9, GTDDPRO = 10, PDD1 = 11, PDD1_PS4 = 12, PDD2 = 13; }
        public static class STEERINGWHEEL_TYPE
        {
            public const short UNINITIALIZED = 0, BENTLEY = 1, CSLRMCL = 2, CSLRMCLV1_1 = 3, CSLRP1PS4 = 4, CSLRP1X = 5, CSLRWRC = 6, CSLUHUB = 7, CSLUHUBV2 = 8, CSSWBMWV2 = 9,
                CSSWF1ESV2 = 10, CSSWPVGT = 11, CSSWRS = 12, CSUHV2 = 13, CSWRBMW = 14, CSWRFORM = 15, CSWRFORMV2 = 16, CSWRPORSCHE = 17, CSWRUH = 18, CSWRUHX = 19,
                DDRGT = 20, GTSWX = 21, PBME = 22, PBMR = 23, PRHUB = 24, PSWBMW = 25, UNKNOWN = 998, MAX = 999;
        }
        public static class PEDAL_TYPE { public const short UNINITIALIZED = 0, ANALOG = 1, CSLEP = 2, CSLEPLCK = 3, CSLEPV2 = 4, CSLPLCK = 5, CSPV3 = 6, CSPV3I = 7, UNKNOWN = 98, MAX = 99; }
        public static class SHIFTER_TYPE { public const short CSSHIFTER = 1, CSSHIFTERSQ = 2; }
        public static class HANDBRAKE_TYPE { public const short CSHANDBRAKE = 1, MAX = 99; }
        public static class BUTTONLED_TYPE { public const short UNINITIALIZED = 0, GTSWX = 1, PBMR = 2, PBMW = 3; }
        public static class BUTTON_MODULE_TYPE { public const short UNINITIALIZED = 0, PBME = 31, PBMR = 32; }
        public static class RIM_FORMV1_TYPE { public const short BLACK = 101, CARBON = 102, ESPORTS = 103; }
        public static class RIM_FORMV2_TYPE { public const short ORIGINAL = 111, F12018 = 112, F12019 = 113, LE2020 = 114, LE2021 = 115, LE2023 = 116, LE2024 = 117, PS4 = 118, V25 = 119, V25PS5 = 120, V25X = 121; }
        public static class RIM_CSLP1PS4_TYPE { public const short ORIGINAL = 131, BLACKFFRIDAY = 132, BMW = 133, V2 = 134; }
        public static class RIM_CSLP1X_TYPE { public const short ORIGINAL = 141, ALCANTARA = 142; }
        public static class RIM_CSUHV2_TYPE { public const short ORIGINAL = 151, XBOX = 152; }
        public static class RIM_CSLUHUB_TYPE { public const short ORIGINAL = 161; }
        public static class RIM_CSLUHUBV2_TYPE { public const short ORIGINAL = 171; }

        public static class ERROR { public const int SUCCESS = 0, NOT_INITIALIZED = 1; }
        public static class DL_FLAG { public const uint ALLPARAMS = 1, START = 2, UPDATE_ONLY = 4; }
        public static class FFB_EFFECT_TYPE { public const uint CONSTANT = 1, DAMPER = 2; }
        public static class FFB_EFFECT_STATUS { public const uint PLAYING = 1; }
        public static class FFB_TD_EFFECT_ID { public const int SINE = 1; }
        public static class FS_LED_COLOR { public const int OFF = 0, RED = 1, GREEN = 2, BLUE = 3, YELLOW = 4, CYAN = 5, MAGENTA = 6, WHITE = 7, BLUEVIOLET = 8, VIOLET = 9, AZURE = 10, CHARTEUSE = 11, YELLOWORANGE = 12, ORANGE = 13; }
        public static class FS_LED_COLOR_RGB
        {
            public static readonly int[] OFF = { 0, 0, 0 }, RED = { 255, 0, 0 }, GREEN = { 0, 255, 0 }, BLUE = { 0, 0, 255 }, YELLOW = { 255, 255, 0 }, CYAN = { 0, 255, 255 },
                MAGENTA = { 255, 0, 255 }, WHITE = { 255, 255, 255 }, BLUEVIOLET = { 138, 43, 226 }, VIOLET = { 143, 0, 255 }, AZURE = { 0, 127, 255 },
                CHARTEUSE = { 127, 255, 0 }, YELLOWORANGE = { 255, 174, 66 }, ORANGE = { 255, 127, 0 };
        }

        public enum FS_ITM_PARAM_ID
        {
            EMPTY, SPEED, RPM, RPM_MAX, GEAR, FUEL, FUEL_MAX, FUEL_PER_LAP, FUEL_WARNING, ERS_LEVEL, ERS_CHARGING, ERS_DISCHARGING, ERS_REMAINING_L, ERS_REMAINING_R,
            DRS_ZONE, DRS_ACTIVE, DRS_REMAINING, PTP_REMAINING, ABS_SETTING, ABS_IN_ACTION, TC_SETTING, TC_IN_ACTION, TC2_SETTING, TC2_IN_ACTION, PIT_LIMITER_ACTIVE,
            BRAKE_BIAS, ENGINE_MAPPING, ENGINE_BRAKE, TURBO_BOOST, DIFF_ENTRY, DIFF_EXIT, DIFF_MIDDLE, THROTTLE_SHAPE, OIL_TEMP, OIL_PRESSURE, WATER_TEMP, WATER_PRESSURE,
            FUEL_PRESSURE, TYRE_FL_PRESSURE, TYRE_FR_PRESSURE, TYRE_RL_PRESSURE, TYRE_RR_PRESSURE,
            TYRE_FL_C_TEMP, TYRE_FL_I_TEMP, TYRE_FL_O_TEMP, TYRE_FR_C_TEMP, TYRE_FR_I_TEMP, TYRE_FR_O_TEMP, TYRE_RL_C_TEMP, TYRE_RL_I_TEMP, TYRE_RL_O_TEMP, TYRE_RR_C_TEMP, TYRE_RR_I_TEMP, TYRE_RR_O_TEMP,
            TYRE_FL_C_WEAR, TYRE_FL_I_WEAR, TYRE_FL_O_WEAR, TYRE_FR_C_WEAR, TYRE_FR_I_WEAR, TYRE_FR_O_WEAR, TYRE_RL_C_WEAR, TYRE_RL_I_WEAR, TYRE_RL_O_WEAR, TYRE_RR_C_WEAR, TYRE_RR_I_WEAR, TYRE_RR_O_WEAR,
            BRAKE_FL_TEMP, BRAKE_FR_TEMP, BRAKE_RL_TEMP, BRAKE_RR_TEMP, G_LONG, G_LAT, G_VERT, PEDAL_THROTTLE, PEDAL_BRAKE, PEDAL_CLUTCH, STEERING_ANGLE, SIGNAL_FFB,
            DISTANCE_TRAVELED, LIGHTS_ON, HIGH_BEAM_ON, RAIN_LIGHTS_ON, INDICATOR_LEFT, INDICATOR_RIGHT, ENGINE_WARNING, POSITION, POSITION_TOTAL, POSITION_CLASS,
            POSITION_CLASS_TOTAL, LAP, LAP_TOTAL, CURRENT_SECTOR, TIME_LEFT, LAP_TIME, LAST_LAP_TIME, BEST_LAP_TIME, BEST_TIME_CLASS, BEST_TIME_FIELD, LAST_SPLIT_TIME,
            EST_LAP_TIME, DELTA_OWN_BEST, DELTA_CLASS_BEST, DELTA_FIELD_BEST, CAR_AHEAD, CAR_BEHIND, CAR_LAP_POSITION, LAP_VALIDITY, GREEN_FLAG, YELLOW_FLAG, FCY,
            SAFETY_CAR, BLUE_FLAG, RED_FLAG, BLACK_FLAG, WHITE_FLAG, CHECKERED_FLAG, YELLOW_RED_FLAG, GO_TO_PIT_FLAG, CODE_60_FLAG, AIR_TEMP, TRACK_TEMP,
            CPU_LOAD_TOTAL, CPU_LOAD_THREAD, CPU_TEMP, GPU_LOAD, GPU_TEMP, RAM_LOAD, FPS, NOT_VALID = 0x3FE, UNSUBSCRIBE = 0x3FF
        }
        public enum FS_ITM_PARAM_UNIT { DEFAULT, SPEED_KPH, SPEED_MPH, TEMP_C, TEMP_F, VOLUME_LITER, VOLUME_GALLON, OTHERS_PERCENT, TOTAL_LAP, TOTAL_POSITION, TOTAL_CLASS, MAX }
        public enum FS_DISPLAY_DEVICE_ID { WHEEL_BASE = 1, STEERING_WHEEL = 3 }

        [StructLayout(LayoutKind.Sequential)] public struct FFB_ENVELOPE { public uint dwAttackLevel, dwAttackTime, dwFadeLevel, dwFadeTime; }
        [StructLayout(LayoutKind.Sequential)] public struct FFB_CONDITIONAL { public int lOffset, lPositiveCoefficient, lNegativeCoefficient; public uint dwPositiveSaturation, dwNegativeSaturation; public int lDeadBand; }
        [StructLayout(LayoutKind.Sequential)] public struct FFB_CONSTANTFORCE { public int lMagnitude; }
        [StructLayout(LayoutKind.Sequential)]
        public struct FFB_EFFECT
        {
            public uint dwDuration, dwStartDelay, dwGain; public IntPtr pEnvelope; public uint dwDirType; public int lDirection0, lDirection1;
            public IntPtr pTypeSpecificParams; public uint TypeSpecificParamsSize;
        }
        [StructLayout(LayoutKind.Sequential)] public struct FFB_TD_EFFECT { public ushort Amplitude, Frequency; public uint Duration; }
        [StructLayout(LayoutKind.Sequential)] public struct ITM_PARAM_INFO { public FS_ITM_PARAM_ID IdParam; public byte IdDisplayDevice; }
        [StructLayout(LayoutKind.Sequential)]
        public class ITM_SUBSCRIBED_DATA { [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public ITM_PARAM_INFO[] ParamInfo; }

        // ---- simulated device: handle registry, per-handle state and the command log ----
        internal static readonly object s_Lock = new object();
        static readonly Dictionary<IntPtr, string> s_Kind = new Dictionary<IntPtr, string>();
        static readonly Dictionary<string, object[]> s_Last = new Dictionary<string, object[]>();
        static readonly List<(string Name, IntPtr Handle, object[] Args)> s_Log = new List<(string, IntPtr, object[])>();
        static int s_Next;

        /// <summary>Every command the simulated device took, oldest first, as (function, handle, arguments).</summary>
        public static List<(string Name, IntPtr Handle, object[] Args)> CommandLog { get { lock (s_Lock) return new List<(string, IntPtr, object[])>(s_Log); } }

        internal static IntPtr HandleNew(string kind) { lock (s_Lock) { IntPtr h = new IntPtr(0x1000 + 0x10 * ++s_Next); s_Kind[h] = kind; return h; } }
        internal static void HandleFree(IntPtr h) { lock (s_Lock) s_Kind.Remove(h); }
        internal static string Kind(IntPtr h) { lock (s_Lock) return s_Kind.TryGetValue(h, out string k) ? k : null; }

        /// <summary>Records a command for a live handle and keeps its arguments as that handle's state; false for an unknown handle.</summary>
        internal static bool Send(IntPtr h, string name, params object[] args)
        {
            lock (s_Lock)
            {
                if (!s_Kind.ContainsKey(h)) return false;
                if (s_Log.Count >= 100000) s_Log.RemoveRange(0, 50000);
                s_Log.Add((name, h, args));
                s_Last[h + name] = args;
                return true;
            }
        }
        /// <summary>Keeps a value as state of the handle without recording a command.</summary>
        internal static bool Keep(IntPtr h, string key, params object[] v) { lock (s_Lock) s_Last[h + key] = v; return true; }
        /// <summary>The arguments last sent or kept under the name on a live handle, or null.</summary>
        internal static object[] Last(IntPtr h, string name) { lock (s_Lock) return s_Kind.ContainsKey(h) && s_Last.TryGetValue(h + name, out object[] a) ? a : null; }
        internal static T LastArg<T>(IntPtr h, string name, int idx, T dflt) { object[] a = Last(h, name); return a == null ? dflt : (T)a[idx]; }

        public static int RevLedCount(IntPtr h) { string k = Kind(h); return k == "LedRevs" || k == "LedRevsBase" ? 9 : k == "LedFlag" ? 6 : 0; }
        public static bool RevLedSetOn(IntPtr h, int idx) => Send(h, "RevLedSetOn", idx);
        public static bool RevLedSetOff(IntPtr h, int idx) => Send(h, "RevLedSetOff", idx);
        public static bool RevLedSetColor1(IntPtr h, int idx, int r, int g, int b) => Send(h, "RevLedSetColor1", idx, r, g, b);
        public static bool RevLedSetColor2(IntPtr h, int idx, int ledColor, int brightness) => Send(h, "RevLedSetColor2", idx, ledColor, brightness);
        public static bool FlagLedSetColor1(IntPtr h, int idx, int r, int g, int b) => Send(h, "FlagLedSetColor1", idx, r, g, b);
        public static bool FlagLedSetColor2(IntPtr h, int idx, int ledColor, int brightness) => Send(h, "FlagLedSetColor2", idx, ledColor, brightness);
        public static bool RevLedSubmitToDevice(IntPtr h) => Send(h, "SubmitToDevice");
        public static int Led7SegmentGetDigitCount(IntPtr h) => Kind(h) == "Led7Segment" ? 3 : 0;
        public static bool Led7SegmentSetChar1(IntPtr h, string text) => Send(h, "Led7SegmentSetChar1", text);
        public static bool Led7SegmentDigitSetOff(IntPtr h, int idx) => Send(h, "Led7SegmentDigitSetOff", idx);
        public static int LedButtonGetCount(IntPtr h) => Kind(h) == "LedButton" ? 12 : -1;
        public static bool LedButtonSetColor1(IntPtr h, int idx, int r, int g, int b) => Send(h, "LedButtonSetColor1", idx, r, g, b);
        public static bool LedButtonSetBrightness(IntPtr h, int idx, int pct) => Send(h, "LedButtonSetBrightness", idx, pct);
        public static bool LedButtonSetOff(IntPtr h, int idx) => Send(h, "LedButtonSetOff", idx);
        public static bool LedButtonIsRevLedModeEnabled(IntPtr h) => LastArg(h, "LedButtonRevLedModeEnable", 0, false);
        public static bool LedButtonRevLedModeEnable(IntPtr h, bool enable) => Send(h, "LedButtonRevLedModeEnable", enable);
        public static bool LedButtonBrightnessSave(IntPtr h) => Send(h, "LedButtonBrightnessSave");
        public static bool LedButtonColorSave(IntPtr h) => Send(h, "LedButtonColorSave");
        public static bool VibrationSetOn(IntPtr h, int motorIdx, int strength) => Send(h, "VibrationSetOn", motorIdx, strength);

        public static bool ItmEnable(IntPtr h, bool enable) => Send(h, "ItmEnable", enable);
        public static bool ItmPageSet(IntPtr h, int device, int page) => Send(h, "ItmPageSet", device, page);
        public static bool ItmPageAnalysisSet(IntPtr h, int page) => Send(h, "ItmPageAnalysisSet", page);
        public static int ItmPageAnalysisGet(IntPtr h) => LastArg(h, "ItmPageAnalysisSet", 0, 0);
        public static bool ItmParamsChangedEventSubscribe(IntPtr h, CallbackItmPageChanged cb) => Send(h, "ItmParamsChangedEventSubscribe", cb);
        public static bool ItmAnalysisPageChangedEventSubscribe(IntPtr h, CallbackAnalysisPageChanged cb) => Send(h, "ItmAnalysisPageChangedEventSubscribe", cb);
        public static bool ItmParameterSet(IntPtr h, int id, float value, bool submitNow) => Send(h, "ItmParameterSet", id, value, submitNow);
        public static bool ItmParameterSubmitAll(IntPtr h) => Send(h, "ItmParameterSubmitAll");
        public static bool ItmUnitSet(IntPtr h, int id, int unit, int totalValue, bool submitNow) => Send(h, "ItmUnitSet", id, unit, totalValue, submitNow);
        public static bool ItmUnitSubmitAll(IntPtr h) => Send(h, "ItmUnitSubmitAll");

        /// <summary>Writes the parameters the simulated displays show (kept per handle as id, display pairs).</summary>
        public static bool ItmSubscribedParamsGet(IntPtr h, IntPtr buf, ushort count)
        {
            object[] subs = Last(h, "Subscribed");
            if (subs == null || buf == IntPtr.Zero) return false;
            var data = new ITM_SUBSCRIBED_DATA { ParamInfo = new ITM_PARAM_INFO[16] };
            for (int i = 0; 2 * i < subs.Length && i < Math.Min((int)count, 16); i++)
                data.ParamInfo[i] = new ITM_PARAM_INFO { IdParam = (FS_ITM_PARAM_ID)(int)subs[2 * i], IdDisplayDevice = (byte)(int)subs[2 * i + 1] };
            Marshal.StructureToPtr(data, buf, false);
            return true;
        }

        public static int EffectForceFeedbackDownload(IntPtr h, uint effectType, IntPtr pEffect, uint dlFlags, ref IntPtr effectHandle)
        {
            if (Kind(h) != "ForceFeedback" || pEffect == IntPtr.Zero) return ERROR.NOT_INITIALIZED;
            if (Kind(effectHandle) != "Effect") effectHandle = HandleNew("Effect");
            Send(effectHandle, "EffectForceFeedbackDownload", effectType, Marshal.PtrToStructure(pEffect, typeof(FFB_EFFECT)), dlFlags);
            if ((dlFlags & DL_FLAG.START) != 0) Keep(effectHandle, "Status", FFB_EFFECT_STATUS.PLAYING);
            return ERROR.SUCCESS;
        }
        public static int EffectForceFeedbackStart(IntPtr h, IntPtr effect) => Kind(h) == "ForceFeedback" && Send(effect, "EffectForceFeedbackStart") && Keep(effect, "Status", FFB_EFFECT_STATUS.PLAYING) ? ERROR.SUCCESS : ERROR.NOT_INITIALIZED;
        public static int EffectForceFeedbackStop(IntPtr h, IntPtr effect) => Kind(h) == "ForceFeedback" && Send(effect, "EffectForceFeedbackStop") && Keep(effect, "Status", 0u) ? ERROR.SUCCESS : ERROR.NOT_INITIALIZED;
        public static int EffectForceFeedbackDestroy(IntPtr h, IntPtr effect)
        {
            if (Kind(h) != "ForceFeedback" || !Send(effect, "EffectForceFeedbackDestroy")) return ERROR.NOT_INITIALIZED;
            HandleFree(effect);
            return ERROR.SUCCESS;
        }
        public static int EffectForceFeedbackStatus(IntPtr h, IntPtr effect, ref uint status)
        {
            if (Kind(h) != "ForceFeedback" || Kind(effect) == null) return ERROR.NOT_INITIALIZED;
            status = LastArg(effect, "Status", 0, 0u);
            return ERROR.SUCCESS;
        }
        /// <summary>Raw rim position 0..65535 of the named wheel; the simulated rim rests at the centre.</summary>
        public static bool DeviceWheelRimAngleGet(string deviceName, ref int raw)
        {
            if (!EfsdDeviceCollection.IsConnected(deviceName)) return false;
            raw = 32767;
            return true;
        }
    }
}
