// Stand-in for the wheel SDK's per-feature helpers, written from this project's callers. The device is
// simulated: each helper sends to the bound wheel's feature handle, where the adaptor records the
// command; with no wheel bound every call does nothing and reports failure.
using System;
using System.Runtime.InteropServices;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;
using Tm = WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor;

namespace EndorFanatecSdkDll
{
    /// <summary>The wheel a helper is bound to and the handle of that helper's feature on it.</summary>
    public abstract class EfsdWheelFeature
    {
        internal EfsdDeviceWheel m_Wheel;
        internal IntPtr m_Handle;
        internal abstract IntPtr HandleOf(EfsdDeviceWheel wheel);
        internal void Bind(EfsdDeviceWheel wheel) { lock (this) { m_Wheel = wheel; m_Handle = wheel == null ? IntPtr.Zero : HandleOf(wheel); } }
        internal bool Cmd(string name, params object[] args) => Send(m_Handle, name, args);
    }

    public class EfsdLedRev : EfsdWheelFeature
    {
        bool m_IsSteeringWheel;
        internal override IntPtr HandleOf(EfsdDeviceWheel w) => m_IsSteeringWheel ? w.LedRevsInterface : w.LedRevsBaseInterface;
        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel, bool IsSteeringWheel) { m_IsSteeringWheel = IsSteeringWheel; Bind(DeviceWheel); }
        public bool SetLeds(int c1, int c2, int c3, int c4, int c5, int c6, int c7, int c8, int c9, int brightness, uint flashInterval, uint lastLedInterval, int steeringWheelType, bool pbmeConnected, int singleLedIndex)
            => Cmd("SetLeds", c1, c2, c3, c4, c5, c6, c7, c8, c9, brightness, flashInterval, lastLedInterval, steeringWheelType, pbmeConnected, singleLedIndex);
        public bool BlinkStart(int level, int commandId) => Cmd("BlinkStart", level, commandId);
        public bool BlinkStop() => Cmd("BlinkStop");
        public bool MirrorEnable(bool enable) => Cmd("MirrorEnable", enable);
        public bool Stop() => Cmd("Stop");
    }

    public class EfsdLedFlag : EfsdWheelFeature
    {
        internal override IntPtr HandleOf(EfsdDeviceWheel w) => w.LedFlagInterface;
        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel) => Bind(DeviceWheel);
        public bool SetLeds(int c1, int c2, int c3, int c4, int c5, int c6, int brightness, uint flashInterval, int lastLedInterval)
            => Cmd("SetLeds", c1, c2, c3, c4, c5, c6, brightness, flashInterval, lastLedInterval);
        public bool BlinkStart(int level, uint mask) => Cmd("BlinkStart", level, mask);
        public bool BlinkStop() => Cmd("BlinkStop");
        public bool Stop() => Cmd("Stop");
    }

    public class EfsdLedThreeDigit : EfsdWheelFeature
    {
        internal override IntPtr HandleOf(EfsdDeviceWheel w) => w.Led7SegmentInterface;
        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel) => Bind(DeviceWheel);
        public bool AlphaSet(char c1, char c2, char c3, bool dot, uint durationMs, int prio) => Cmd("AlphaSet", c1, c2, c3, dot, durationMs, prio);
        public bool NumberSet(int value, int x, int prio) => Cmd("NumberSet", value, x, prio);
        public bool Clear(int prio) => Cmd("Clear", prio);
        public bool Stop() => Cmd("Stop");
    }

    public class EfsdLedButton : EfsdWheelFeature
    {
        internal override IntPtr HandleOf(EfsdDeviceWheel w) => w.LedButtonInterface;
        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel) => Bind(DeviceWheel);
        public bool IsRevLedModeEnabled() => LedButtonIsRevLedModeEnabled(m_Handle);
        public bool RevLedModeDisable() => LedButtonRevLedModeEnable(m_Handle, false);
        public bool SetColor1(int idx, int r, int g, int b) => LedButtonSetColor1(m_Handle, idx, r, g, b);
        public bool SetBrightness(int idx, int brightness) => LedButtonSetBrightness(m_Handle, idx, brightness);
        public bool SaveColor() => LedButtonColorSave(m_Handle);
        public bool SaveBrightness() => LedButtonBrightnessSave(m_Handle);
    }

    public class EfsdWheelCommand : EfsdWheelFeature
    {
        internal override IntPtr HandleOf(EfsdDeviceWheel w) => w.WheelCommandInterface;
        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel) => Bind(DeviceWheel);
        public bool ButtonModuleRefresh() => Cmd("ButtonModuleRefresh");
    }

    public class EfsdTuningMenu : EfsdWheelFeature
    {
        internal override IntPtr HandleOf(EfsdDeviceWheel w) => w.TuningMenuInterface;
        IntPtr Command => m_Wheel?.WheelCommandInterface ?? IntPtr.Zero;
        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel) => Bind(DeviceWheel);
        public void Release() => Bind(null);
        public bool DataEventSubscribe(CallbackTmDataChanged callback) => Cmd("TuningMenuDataEventSubscribe", callback);
        public bool TuningMenuIsAutoSetupAvailable() => Tm.TuningMenuIsAutoSetupAvailable(m_Handle);
        public bool TuningMenuIsSimplified() => Tm.TuningMenuIsSimplified(m_Handle);
        public bool TuningMenuModeToggle() => Tm.TuningMenuModeToggle(m_Handle);
        public int ClutchBitePointGet() => Tm.ClutchBitePointGet(Command);
        public bool ClutchBitePointSet(int cbp) => Tm.ClutchBitePointSet(Command, cbp) == Tm.ERROR.SUCCESS;
        public int TorqueModeGet() => Tm.DeviceTorqueModeGet(m_Wheel?.DeviceObject ?? IntPtr.Zero);
        public bool DataReset() => Tm.TuningMenuDataReset(m_Handle);
        public bool SetupIndexSet(int idx) => Tm.TuningMenuUserSetupSet(m_Handle, idx);
        public bool DataGet(ref int setupIdx)
        {
            Tm.WHEEL_TUNING_MENU_DATA d = Tm.TmGet(m_Handle);
            if (d != null) setupIdx = d.UserSetupIndex;
            return d != null;
        }
        public bool DataGetFFS(ref int ffs)
        {
            Tm.WHEEL_TUNING_MENU_DATA d = Tm.TmGet(m_Handle);
            if (d != null) ffs = d.LIN;
            return d != null;
        }
        public bool DataGet(ref int sen, ref int ff, ref int sho, ref int bli, ref int ffs, ref int reserved, ref int dri, ref int @for, ref int spr, ref int dpr,
            ref int ndp, ref int nfr, ref int brf, ref int brg, ref int fei, ref int mps, ref int apm, ref int @int, ref int nin)
        {
            Tm.WHEEL_TUNING_MENU_DATA d = Tm.TmGet(m_Handle);
            if (d == null) return false;
            sen = d.SEN; ff = d.FF; sho = d.SHO; bli = d.BLI; ffs = d.LIN; reserved = 0; dri = d.DRI; @for = d.FOR; spr = d.SPR; dpr = d.DPR;
            ndp = d.NDP; nfr = d.NFR; brf = d.BRF; brg = d.BRG; fei = d.FEI; mps = d.MPS; apm = d.APM; @int = d.INT; nin = d.NIN;
            return true;
        }
        public bool DataSet(int setupIdx, int sen, int ff, int sho, int bli, int ffs, int dri, int @for, int spr, int dpr, int ndp, int nfr, int brf, int brg,
            int fei, int mps, int apm, int @int, int nin, int cbp)
        {
            Tm.WHEEL_TUNING_MENU_DATA d = Tm.TmGet(m_Handle)?.Copy();
            if (d == null) return false;
            d.UserSetupIndex = (byte)setupIdx; d.SEN = (byte)sen; d.FF = (byte)ff; d.SHO = (byte)sho; d.BLI = (byte)bli; d.LIN = (byte)ffs; d.DRI = (sbyte)dri;
            d.FOR = (byte)@for; d.SPR = (byte)spr; d.DPR = (byte)dpr; d.NDP = (byte)ndp; d.NFR = (byte)nfr; d.BRF = (byte)brf; d.BRG = (byte)brg;
            d.FEI = (byte)fei; d.MPS = (byte)mps; d.APM = (byte)apm; d.INT = (byte)@int; d.NIN = (byte)nin;
            return Tm.TmSet(m_Handle, d, "DataSet", d) & ClutchBitePointSet(cbp);
        }
    }

    public class EfsdForceFeedback : EfsdWheelFeature
    {
        internal override IntPtr HandleOf(EfsdDeviceWheel w) => w.ForceFeedbackInterface;
        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel) => Bind(DeviceWheel);
        public int EffectDownload(uint effectType, IntPtr effectInfo, uint flags, ref IntPtr effectHandle) => EffectForceFeedbackDownload(m_Handle, effectType, effectInfo, flags, ref effectHandle);
        public int EffectStatus(IntPtr effect, ref uint status) => EffectForceFeedbackStatus(m_Handle, effect, ref status);
        public int EffectStart(IntPtr effect) => EffectForceFeedbackStart(m_Handle, effect);
        public int EffectStop(IntPtr effect) => EffectForceFeedbackStop(m_Handle, effect);
        public int EffectDestroy(IntPtr effect) => EffectForceFeedbackDestroy(m_Handle, effect);
    }

    public class EfsdForceFeedbackTransducer : EfsdWheelFeature
    {
        internal override IntPtr HandleOf(EfsdDeviceWheel w) => w.ForceFeedbackInterface;
        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel) => Bind(DeviceWheel);
        public int EffectDownload(int effectId, IntPtr effect, uint flags)
            => effect != IntPtr.Zero && Cmd("TransducerEffectDownload", effectId, Marshal.PtrToStructure(effect, typeof(FFB_TD_EFFECT)), flags) ? ERROR.SUCCESS : ERROR.NOT_INITIALIZED;
        public bool EffectStart() => Cmd("TransducerEffectStart");
    }

    public class EfsdInput : EfsdWheelFeature
    {
        internal override IntPtr HandleOf(EfsdDeviceWheel w) => w.DeviceObject;
        public void DeviceWheelSet(EfsdDeviceWheel DeviceWheel) => Bind(DeviceWheel);
        /// <summary>Rim angle in degrees, from -450 to +450 over the raw range.</summary>
        public int DeviceWheelRimAngleGet()
        {
            int raw = 32767;
            return m_Wheel != null && EndorFanatecSdkLibAdaptor.DeviceWheelRimAngleGet(m_Wheel.Name, ref raw) ? (raw - 32767) * 900 / 65535 : 0;
        }
    }

    public class EfsdRumbleMotor
    {
        IntPtr m_Handle;
        public void DeviceRumbleMotorSet(IntPtr rumbleInterface, bool reset)
        {
            if (reset) VibrationSetOff();
            m_Handle = rumbleInterface;
        }
        public bool VibrationSetOn(int strength1, int strength2, int sustainMs) => Send(m_Handle, "VibrationSetOn", strength1, strength2, sustainMs);
        public bool VibrationSetOff() => Send(m_Handle, "VibrationSetOff");
    }

    public class EfsdForceFeedbackEffect
    {
        public IntPtr EffectHandle { get; set; }
        public IntPtr EffectInfo { get; private set; }
        public IntPtr Envelope { get; private set; }
        public IntPtr Conditional { get; private set; }
        public IntPtr Constantforce { get; private set; }

        public void Initialize()
        {
            Uninitialize();
            EffectInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FFB_EFFECT)));
            Envelope = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FFB_ENVELOPE)));
            Conditional = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FFB_CONDITIONAL)));
            Constantforce = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FFB_CONSTANTFORCE)));
            Marshal.StructureToPtr(new FFB_CONSTANTFORCE(), Constantforce, false);
        }
        public void Uninitialize()
        {
            foreach (IntPtr p in new[] { EffectInfo, Envelope, Conditional, Constantforce }) if (p != IntPtr.Zero) Marshal.FreeHGlobal(p);
            EffectInfo = Envelope = Conditional = Constantforce = IntPtr.Zero;
        }
        public void EnvelopeCreate(uint attackLevel, uint attackTime, uint fadeLevel, uint fadeTime)
            => Marshal.StructureToPtr(new FFB_ENVELOPE { dwAttackLevel = attackLevel, dwAttackTime = attackTime, dwFadeLevel = fadeLevel, dwFadeTime = fadeTime }, Envelope, false);
        public void ConditionalCreate(int offset, int positiveCoefficient, int negativeCoefficient, uint positiveSaturation, uint negativeSaturation, int deadBand)
            => Marshal.StructureToPtr(new FFB_CONDITIONAL { lOffset = offset, lPositiveCoefficient = positiveCoefficient, lNegativeCoefficient = negativeCoefficient,
                dwPositiveSaturation = positiveSaturation, dwNegativeSaturation = negativeSaturation, lDeadBand = deadBand }, Conditional, false);
        public void EffectInfoCreate(uint duration, uint startDelay, uint gain, IntPtr envelope, uint dirType, int direction0, int direction1, IntPtr typeSpecific, uint typeSpecificSize)
            => Marshal.StructureToPtr(new FFB_EFFECT { dwDuration = duration, dwStartDelay = startDelay, dwGain = gain, pEnvelope = envelope, dwDirType = dirType,
                lDirection0 = direction0, lDirection1 = direction1, pTypeSpecificParams = typeSpecific, TypeSpecificParamsSize = typeSpecificSize }, EffectInfo, false);
    }
}
