/*
 * Holds LED settings as plain data: a colour with brightness, a telemetry item pairing a channel
 * with a colour, a set of three priority items, an RPM block with thresholds and a colour, and a
 * top-level record combining a constant colour, the telemetry set and the RPM block. Each class
 * implements DeepCopy by copying its value fields and calling DeepCopy on every nested object, so
 * a copy shares no object with its source. Nested fields are allocated at construction, so they
 * are non-null unless a caller assigns null.
 */
using FeatureControl;

namespace ObriRio
{
    /// <summary>
    /// Colour record for one LED: three channel values plus a brightness, all unsigned and zero by
    /// default.
    /// </summary>
    public class FPButtonLedColor : IDeepCopy<FPButtonLedColor>
    {
        public uint Red = 0;
        public uint Green = 0;
        public uint Blue = 0;
        public uint Brigthness = 0;

        /// <summary>
        /// Copies the four value fields into a new instance; there is no nested object to copy.
        /// </summary>
        public FPButtonLedColor DeepCopy()
        {
            return new FPButtonLedColor() { Red = this.Red, Green = this.Green, Blue = this.Blue, Brigthness = this.Brigthness };
        }

        /// <summary>
        /// Each preset builds a fresh instance, so a caller may change the returned object without
        /// affecting later calls.
        /// </summary>
        public static FPButtonLedColor CreateWhiteColor()
        {
            return new FPButtonLedColor() { Red = 15, Blue = 15, Green = 15, Brigthness = 12 };
        }
        public static FPButtonLedColor CreateRedColor()
        {
            return new FPButtonLedColor() { Red = 15, Blue = 0, Green = 0, Brigthness = 12 };
        }
        public static FPButtonLedColor CreateGreenColor()
        {
            return new FPButtonLedColor() { Red = 0, Blue = 0, Green = 15, Brigthness = 12 };
        }
        public static FPButtonLedColor CreateYellowColor()
        {
            return new FPButtonLedColor() { Red = 15, Blue = 0, Green = 15, Brigthness = 12 };
        }
        public static FPButtonLedColor CreateBlueColor()
        {
            return new FPButtonLedColor() { Red = 0, Blue = 15, Green = 0, Brigthness = 12 };
        }
        public static FPButtonLedColor CreateOrangeColor()
        {
            return new FPButtonLedColor() { Red = 15, Blue = 0, Green = 5, Brigthness = 12 };
        }
    }

    public class FPBButtonTelemetryItem : IDeepCopy<FPBButtonTelemetryItem>
    {
        public TelmetryChannel Channel = 0;
        /// <summary>
        /// Allocated at construction so DeepCopy can call LedColor.DeepCopy without a null check.
        /// </summary>
        public FPButtonLedColor LedColor = new FPButtonLedColor();

        public FPBButtonTelemetryItem DeepCopy()
        {
            return new FPBButtonTelemetryItem() { Channel = this.Channel, LedColor = this.LedColor.DeepCopy() };
        }
    }

    public class FPButtonTelemetry : IDeepCopy<FPButtonTelemetry>
    {
        public FPBButtonTelemetryItem LowPrio = new FPBButtonTelemetryItem();
        public FPBButtonTelemetryItem MedPrio = new FPBButtonTelemetryItem();
        public FPBButtonTelemetryItem HighPrio = new FPBButtonTelemetryItem();

        public FPButtonTelemetry DeepCopy()
        {
            return new FPButtonTelemetry() { LowPrio = this.LowPrio.DeepCopy(), MedPrio = this.MedPrio.DeepCopy(), HighPrio = this.HighPrio.DeepCopy() };
        }
    }

    public class FPButtonLedRPM : IDeepCopy<FPButtonLedRPM>
    {

        public uint RawThreshhold = 0;
        public uint PrecentageThreshhold = 99;
        public bool RevLedModeEnabled = false;
        public FPButtonLedColor Color = new FPButtonLedColor();

        public FPButtonLedRPM DeepCopy()
        {
            return new FPButtonLedRPM() { RawThreshhold = this.RawThreshhold, PrecentageThreshhold = this.PrecentageThreshhold, RevLedModeEnabled = this.RevLedModeEnabled, Color = this.Color.DeepCopy() };
        }
    }

    public class FPButtonLed : IDeepCopy<FPButtonLed>
    {
        public FPButtonLedColor ConstantColor = new FPButtonLedColor();
        public FPButtonTelemetry Telemetry = new FPButtonTelemetry();
        public FPButtonLedRPM RPM = new FPButtonLedRPM();

        public FPButtonLed DeepCopy()
        {
            // Each of the three nested parts copies itself through its own DeepCopy, so the whole
            // tree is duplicated down to every FPButtonLedColor.
            return new FPButtonLed() { ConstantColor = this.ConstantColor.DeepCopy(), Telemetry = this.Telemetry.DeepCopy(), RPM = this.RPM.DeepCopy() };
        }
    }
}
