/*
 * Groups one adapter slot for each device feature: display, flag and rev LEDs, ITM, tuning menu,
 * vibration, input, force feedback and button LEDs. Each property starts as a No-prefixed
 * placeholder instance, so it is non-null until a caller assigns another value.
 */
using ObriRio;

namespace DeviceControl
{
    public class DeviceAdapterAggregation
    {
        public IDisplayLedAdapter DisplayLed { get; set; } = new NoDisplayLedDeviceAdapter();
        public ILedAdapter FlagLed { get; set; } = new NoLedDeviceAdapter();
        public ILedAdapter RevLedWheel { get; set; } = new NoLedDeviceAdapter();
        public ILedAdapter RevLedBase { get; set; } = new NoLedDeviceAdapter();

        public IDeviceITMAdapter ITM { get; set; } = new NoITMDeviceAdapter();
        public IDeviceAdapterTuningMenu TuningMenu { get; set; } = new NoTuningMenuAdapter();

        public ObriRio.IDeviceAdapterVibration VibrationWheel { get; set; } = new ObriRio.NoVibrationDeviceAdapter();

        /// <summary>
        /// Pedal vibration has two independent slots, a plain one and a ViaUsb one. Each is
        /// replaced separately.
        /// </summary>
        public ObriRio.IDeviceAdapterVibration VibrationPedal { get; set; } = new ObriRio.NoVibrationDeviceAdapter();
        public ObriRio.IDeviceAdapterVibration VibrationPedalViaUsb { get; set; } = new ObriRio.NoVibrationDeviceAdapter();

        public ObriRio.IDeviceAdapterInput Input { get; set; } = new ObriRio.NoInputDeviceAdapter();

        public ObriRio.IDeviceAdapterFFB FFB { get; set; } = new ObriRio.NoDeviceAdapterFFB();

        public ObriRio.IDeviceAdapterButtonLed ButtonLed { get; set; } = new ObriRio.NoButtonLedDeviceAdapter();
    }
}
