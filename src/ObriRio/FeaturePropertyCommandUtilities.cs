/*
 * Drives a button LED strip from a command that holds one color per LED, a flashing flag per LED,
 * and on/off times. Callers hand FeatureWorkerButtonLed either a command or a plain color list.
 * Each periodic Work call turns the chosen command into a color list for the current flash phase
 * and writes it to the device adapter. A command marked Save is written once and persisted through
 * the adapter, after which Work shows the regular command. DeviceSet, the command overload of
 * SetLedState and Work share one lock object.
 */
using MahApps.Metro.Controls;
using System.Collections.Generic;

namespace ObriRio
{
    public class FeatureCommandButtonLedState
    {
        public FPButtonLedColor Color { get; set; }
        public bool IsFlashing { get; set; }
    }

    /// <summary>
    /// One strip command: BLEDState has one entry per LED in strip order, and the two times set the
    /// flash period in milliseconds. TimeOffInms starts at 0, which makes every moment count as on
    /// time in Work.
    /// </summary>
    public class FeatureCommandButtonLed
    {
        // in ms
        public float TimeOnInms = 1000;
        public float TimeOffInms;
        public bool Save;
        public List<FeatureCommandButtonLedState> BLEDState;

        /// <summary>
        /// Every state built here has IsFlashing false, so the colors show steadily until a caller
        /// sets flags on the entries.
        /// </summary>
        public FeatureCommandButtonLed(List<FPButtonLedColor> bLEDState)
        {
            BLEDState = FromColorList(bLEDState);
        }
        public FeatureCommandButtonLed(List<FPButtonLedColor> bLEDState, bool Save)
        {
            var x = this;
            x.BLEDState = FromColorList(bLEDState);
            x.Save = Save;
        }

        /// <summary>
        /// Keeps the input order and count, so an empty color list gives an empty state list.
        /// </summary>
        private static List<FeatureCommandButtonLedState> FromColorList(List<FPButtonLedColor> Colors)
        {
            List<FeatureCommandButtonLedState> list = new List<FeatureCommandButtonLedState>();
            foreach (FPButtonLedColor color in Colors)
            {
                list.Add(new FeatureCommandButtonLedState { Color = color });
            }
            return list;
        }
        /// <summary>
        /// returns the color of the time slot
        /// </summary>
        /// <param name="IsFlashOnTime">time of the flashing sequence</param>
        public List<FPButtonLedColor> GetColorList(bool IsFlashOnTime)
        {
            List<FPButtonLedColor> list = new List<FPButtonLedColor>();
            foreach (FeatureCommandButtonLedState state in BLEDState)
            {
                // Steady entries always keep their color, and flashing entries show theirs only in
                // the on phase. Example: states (red, flashing) and (blue, steady) give [red,
                // blue] when IsFlashOnTime is true and [default color, blue] when it is false.
                if (IsFlashOnTime | (state.IsFlashing == false))
                {
                    list.Add(state.Color);
                }
                else
                {
                    // In the off phase a default-constructed FPButtonLedColor takes this slot, so
                    // the list length still matches the strip.
                    list.Add(new FPButtonLedColor());
                }
            }
            return list;
        }
    }


    public class FeatureWorkerButtonLed
    {
        private object _DeviceLocker = new object();
        private IDeviceAdapterButtonLed _Adapter = new NoButtonLedDeviceAdapter();
        private FeatureCommandButtonLed _LedState;
        /// <summary>
        /// Only commands with Save set this field, and Work clears it after one write, so the save
        /// runs once per command.
        /// </summary>
        private FeatureCommandButtonLed _LedSaveState;

        public FeatureWorkerButtonLed()
        {

        }
        /// <summary>
        /// sets the led bar to a constant color
        /// </summary>
        /// <param name="ConstColor">new color to be set</param>
        public void SetLedState(List<FPButtonLedColor> ConstColor)
        {
            _LedState = new FeatureCommandButtonLed(ConstColor);
        }
        /// <summary>
        /// sets a blinking color state cylce
        /// </summary>
        /// <param name="Command">new color state</param>
        public void SetLedState(FeatureCommandButtonLed Command)
        {
            lock (_DeviceLocker)
            {
                if (Command.Save)
                {
                    _LedSaveState = Command;
                }
                _LedState = Command;
            }
        }
        /// <summary>
        /// sets a new device for the led
        /// </summary>
        /// <param name="LedAdapter">device being set</param>
        public void DeviceSet(IDeviceAdapterButtonLed LedAdapter)
        {
            lock (_DeviceLocker)
            {
                _Adapter = LedAdapter;
                // Each newly set adapter has its rev LED mode switched off before Work writes to
                // it.
                _Adapter.SetRevLedMode(false);
            }
        }
        
        /// <summary>
        /// Time is taken in seconds, since it is multiplied by 1000 before being compared with the
        /// millisecond on/off times.
        /// </summary>
        public void Work(double Time, double DeltaTime)
        {
            lock (_DeviceLocker)
            {
                // Returning here leaves any pending save command in place, so it is written on the
                // first call after the adapter becomes available.
                if (!_Adapter.IsAvailable())
                {
                    return;
                }
                
                bool Save = false;
                FeatureCommandButtonLed Led = _LedState;

                // For this one call, a pending save command wins over the regular command.
                if (_LedSaveState != null)
                {
                    Led = _LedSaveState;
                    Save = true;
                }

                if (Led == null)
                {
                    _Adapter.SetOff();
                    return;
                }

                // The position inside the on+off period picks the phase. Example: on 1000, off 500
                // and Time 1.2 give 1200 % 1500 = 1200, which is above 1000, so this is the off
                // phase. With off 0 the remainder stays below 1000, so flashing entries never go
                // dark.
                bool FlashOnTime = ((Time * 1000) % (Led.TimeOnInms + Led.TimeOffInms)) <= Led.TimeOnInms;
                _Adapter.SetLedColorStrip(Led.GetColorList(FlashOnTime));
                if (Save == true)
                {
                    // The pause happens while the lock is held, so DeviceSet and the command
                    // overload of SetLedState wait through these 100 ms as well.
                    System.Threading.Thread.Sleep(100);
                    _Adapter.SaveValues();
                }
                // After this, later calls show _LedState, which the command overload of
                // SetLedState already set to the same command.
                _LedSaveState = null;
            }
        }
        
    }
}
