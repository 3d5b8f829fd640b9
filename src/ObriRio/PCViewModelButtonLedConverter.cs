
/*
 * Copies the LED settings of twelve front-panel buttons between a string-keyed binding container
 * and the button profile objects, in both directions. Every value sits under a key such as
 * "Button3_RedNormal", built from a one-based button number. Each button has three parts: a
 * constant color, rev-LED (RPM) settings, and up to three telemetry priority slots. A telemetry
 * slot is copied only when its marker is present in the container. The per-part readers and
 * writers are combined per button, and the profile-level methods loop over the buttons and also
 * copy the global raw RPM limits and the raw-mode flag.
 */
using System.Collections.Generic;
using System.Linq;


namespace ObriRio
{
    /// <summary>
    /// Holds no state; every member is static and works directly on the container passed in.
    /// </summary>
    public class PCViewModelButtonLedConverter
    {
        /// <summary>
        /// Builds a telemetry object for one button from its three slots; only
        /// GetButtonLedFromContainer calls it.
        /// </summary>
        private static FPButtonTelemetry GetTelemetryFromContainer(PCLedControlBindingValueContainer Container, int i)
        {
            // Turns the zero-based index into the one-based number used in keys, e.g. i = 0 gives
            // "Button1_RedTelemetry1".
            i++;
            FPButtonTelemetry Telemetry = new FPButtonTelemetry();
            string ident_RedTelemetry1 = "Button" + i + "_RedTelemetry1";
            string ident_GreenTelemetry1 = "Button" + i + "_GreenTelemetry1";
            string ident_BlueTelemetry1 = "Button" + i + "_BlueTelemetry1";
            string ident_BrightnessTelemetry1 = "Button" + i + "_BrightnessTelemetry1";
            string ident_RedTelemetry2 = "Button" + i + "_RedTelemetry2";
            string ident_GreenTelemetry2 = "Button" + i + "_GreenTelemetry2";
            string ident_BlueTelemetry2 = "Button" + i + "_BlueTelemetry2";
            string ident_BrightnessTelemetry2 = "Button" + i + "_BrightnessTelemetry2";
            string ident_RedTelemetry3 = "Button" + i + "_RedTelemetry3";
            string ident_GreenTelemetry3 = "Button" + i + "_GreenTelemetry3";
            string ident_BlueTelemetry3 = "Button" + i + "_BlueTelemetry3";
            string ident_BrightnessTelemetry3 = "Button" + i + "_BrightnessTelemetry3";


            // The slot is read only when the Red entry's XmlAttribute contains "Telemetry1", and
            // the Green, Blue and Brightness entries are not checked separately; otherwise
            // HighPrio stays as the constructor left it.
            if (Container[ident_RedTelemetry1].XmlAttribute.Contains("Telemetry1"))
            {
                FPButtonLedColor telemetryColor = new FPButtonLedColor
                {
                    Red = (uint)Container[ident_RedTelemetry1].IntValue,
                    Green = (uint)Container[ident_GreenTelemetry1].IntValue,
                    Blue = (uint)Container[ident_BlueTelemetry1].IntValue,
                    Brigthness = (uint)Container[ident_BrightnessTelemetry1].IntValue
                };
                Telemetry.HighPrio.LedColor = telemetryColor;
                // The channel is kept on the Red entry's XmlAttributeValue, not on an entry of its
                // own, and is cast straight to the TelmetryChannel enum.
                Telemetry.HighPrio.Channel = (TelmetryChannel)Container[ident_RedTelemetry1].XmlAttributeValue;
            };
            // Same pattern for the second slot, which fills MedPrio.
            if (Container[ident_RedTelemetry2].XmlAttribute.Contains("Telemetry2"))
            {
                FPButtonLedColor telemetryColor = new FPButtonLedColor
                {
                    Red = (uint)Container[ident_RedTelemetry2].IntValue,
                    Green = (uint)Container[ident_GreenTelemetry2].IntValue,
                    Blue = (uint)Container[ident_BlueTelemetry2].IntValue,
                    Brigthness = (uint)Container[ident_BrightnessTelemetry2].IntValue
                };
                Telemetry.MedPrio.LedColor = telemetryColor;
                Telemetry.MedPrio.Channel = (TelmetryChannel)Container[ident_RedTelemetry2].XmlAttributeValue;
            };
            // Same pattern for the third slot, which fills LowPrio.
            if (Container[ident_RedTelemetry3].XmlAttribute.Contains("Telemetry3"))
            {
                FPButtonLedColor telemetryColor = new FPButtonLedColor
                {
                    Red = (uint)Container[ident_RedTelemetry3].IntValue,
                    Green = (uint)Container[ident_GreenTelemetry3].IntValue,
                    Blue = (uint)Container[ident_BlueTelemetry3].IntValue,
                    Brigthness = (uint)Container[ident_BrightnessTelemetry3].IntValue
                };
                Telemetry.LowPrio.LedColor = telemetryColor;
                Telemetry.LowPrio.Channel = (TelmetryChannel)Container[ident_RedTelemetry3].XmlAttributeValue;
            };

            return Telemetry;
        }

        /// <summary>
        /// Mirrors GetTelemetryFromContainer with the same keys and marker checks; for a slot whose
        /// marker is missing, nothing is written and that slot of the telemetry argument is
        /// ignored.
        /// </summary>
        public static void SetTelemetryToContainer(PCLedControlBindingValueContainer Container, int i, FPButtonTelemetry telemetry)
        {
            i++;
            string ident_RedTelemetry1 = "Button" + i + "_RedTelemetry1";
            string ident_GreenTelemetry1 = "Button" + i + "_GreenTelemetry1";
            string ident_BlueTelemetry1 = "Button" + i + "_BlueTelemetry1";
            string ident_BrightnessTelemetry1 = "Button" + i + "_BrightnessTelemetry1";
            string ident_RedTelemetry2 = "Button" + i + "_RedTelemetry2";
            string ident_GreenTelemetry2 = "Button" + i + "_GreenTelemetry2";
            string ident_BlueTelemetry2 = "Button" + i + "_BlueTelemetry2";
            string ident_BrightnessTelemetry2 = "Button" + i + "_BrightnessTelemetry2";
            string ident_RedTelemetry3 = "Button" + i + "_RedTelemetry3";
            string ident_GreenTelemetry3 = "Button" + i + "_GreenTelemetry3";
            string ident_BlueTelemetry3 = "Button" + i + "_BlueTelemetry3";
            string ident_BrightnessTelemetry3 = "Button" + i + "_BrightnessTelemetry3";


            if (Container[ident_RedTelemetry1].XmlAttribute.Contains("Telemetry1"))
            {
                Container[ident_RedTelemetry1].IntValue = (int)telemetry.HighPrio.LedColor.Red;
                Container[ident_GreenTelemetry1].IntValue = (int)telemetry.HighPrio.LedColor.Green;
                Container[ident_BlueTelemetry1].IntValue = (int)telemetry.HighPrio.LedColor.Blue;
                Container[ident_BrightnessTelemetry1].IntValue = (int)telemetry.HighPrio.LedColor.Brigthness;
                // Written back as an int onto the Red entry, where the reader expects the channel.
                Container[ident_RedTelemetry1].XmlAttributeValue = (int)telemetry.HighPrio.Channel;
            };
            if (Container[ident_RedTelemetry2].XmlAttribute.Contains("Telemetry2"))
            {
                Container[ident_RedTelemetry2].IntValue = (int)telemetry.MedPrio.LedColor.Red;
                Container[ident_GreenTelemetry2].IntValue = (int)telemetry.MedPrio.LedColor.Green;
                Container[ident_BlueTelemetry2].IntValue = (int)telemetry.MedPrio.LedColor.Blue;
                Container[ident_BrightnessTelemetry2].IntValue = (int)telemetry.MedPrio.LedColor.Brigthness;
                Container[ident_RedTelemetry2].XmlAttributeValue = (int)telemetry.MedPrio.Channel;
            };
            if (Container[ident_RedTelemetry3].XmlAttribute.Contains("Telemetry3"))
            {
                Container[ident_RedTelemetry3].IntValue = (int)telemetry.LowPrio.LedColor.Red;
                Container[ident_GreenTelemetry3].IntValue = (int)telemetry.LowPrio.LedColor.Green;
                Container[ident_BlueTelemetry3].IntValue = (int)telemetry.LowPrio.LedColor.Blue;
                Container[ident_BrightnessTelemetry3].IntValue = (int)telemetry.LowPrio.LedColor.Brigthness;
                Container[ident_RedTelemetry3].XmlAttributeValue = (int)telemetry.LowPrio.Channel;
            };
        }

        /// <summary>
        /// Reads the rev-LED color, two thresholds and a mode flag for one button; i is zero-based
        /// and is raised by one for the key.
        /// </summary>
        public static FPButtonLedRPM GetRPMFromContainer(PCLedControlBindingValueContainer Container, int i)
        {
            i++;
            string ident_ = "Button" + i + "_";
            string ident_RedRevLed = ident_ + "RedRevLed";
            string ident_GreenRevLed = ident_ + "GreenRevLed";
            string ident_BlueRevLed = ident_ + "BlueRevLed";
            string ident_BrightnessRevLed = ident_ + "BrightnessRevLed";

            // These keys name the same entries as the Red and Green color keys above; the
            // thresholds use each entry's RevLedValue, and the color uses its IntValue.
            string ident_RevLedRawThreshold = "Button" + i + "_RedRevLed";
            string ident_RevLedPrecentageThreshold = "Button" + i + "_GreenRevLed";

            FPButtonLedRPM RPMButton = new FPButtonLedRPM();
            FPButtonLedColor color = new FPButtonLedColor
            {
                Red = (uint)Container[ident_RedRevLed].IntValue,
                Green = (uint)Container[ident_GreenRevLed].IntValue,
                Blue = (uint)Container[ident_BlueRevLed].IntValue,
                Brigthness = (uint)Container[ident_BrightnessRevLed].IntValue
            };
            // The float RevLedValue is truncated toward zero when cast to uint, e.g. 37.9 becomes
            // 37.
            RPMButton.RawThreshhold = (uint)Container[ident_RevLedRawThreshold].RevLedValue;
            RPMButton.PrecentageThreshhold = (uint)Container[ident_RevLedPrecentageThreshold].RevLedValue;
            // The mode flag lives on the Blue entry's XmlAttributeValue; only exactly 1 counts as
            // enabled, and any other value, such as 2, reads as disabled.
            RPMButton.RevLedModeEnabled = Container[ident_BlueRevLed].XmlAttributeValue == 1 ? true : false;
            RPMButton.Color = color;
            return RPMButton;
        }
        /// <summary>
        /// Writes one button's rev-LED settings into the container, using the same keys as
        /// GetRPMFromContainer.
        /// </summary>
        public static void SetRPMFromContainer(PCLedControlBindingValueContainer Container, int i, FPButtonLedRPM RPMButton)
        {
            i++;
            string ident_ = "Button" + i + "_";
            string ident_RedRevLed = ident_ + "RedRevLed";
            string ident_GreenRevLed = ident_ + "GreenRevLed";
            string ident_BlueRevLed = ident_ + "BlueRevLed";
            string ident_BrightnessRevLed = ident_ + "BrightnessRevLed";
            string ident_RevLedRawThreshold = "Button" + i + "_RedRevLed";
            string ident_RevLedPrecentageThreshold = "Button" + i + "_GreenRevLed";

            Container[ident_RedRevLed].IntValue = (int)RPMButton.Color.Red;
            Container[ident_GreenRevLed].IntValue = (int)RPMButton.Color.Green;
            Container[ident_BlueRevLed].IntValue = (int)RPMButton.Color.Blue;
            Container[ident_BrightnessRevLed].IntValue = (int)RPMButton.Color.Brigthness;
            // The uint thresholds are stored as floats on the Red and Green rev-LED entries, next
            // to the color components written just above.
            Container[ident_RevLedRawThreshold].RevLedValue = (float)RPMButton.RawThreshhold;
            Container[ident_RevLedPrecentageThreshold].RevLedValue = (float)RPMButton.PrecentageThreshhold;
            // Stores 1 or 0, so a later read with GetRPMFromContainer gives back the same flag.
            Container[ident_BlueRevLed].XmlAttributeValue = RPMButton.RevLedModeEnabled == true ? 1 : 0;
        }
        /// <summary>
        /// Reads the steady color from the four "Normal" entries of the button numbered i + 1.
        /// </summary>
        public static FPButtonLedColor GetConstantColorFromContainer(PCLedControlBindingValueContainer Container, int i)
        {
            i++;
            string ident_ = "Button" + i + "_";
            string ident_RedNormal = ident_ + "RedNormal";
            string ident_GreenNormal = ident_ + "GreenNormal";
            string ident_BlueNormal = ident_ + "BlueNormal";
            string ident_BrightnessNormal = ident_ + "BrightnessNormal";

            FPButtonLedColor color = new FPButtonLedColor
            {
                Red = (uint)Container[ident_RedNormal].IntValue,
                Green = (uint)Container[ident_GreenNormal].IntValue,
                Blue = (uint)Container[ident_BlueNormal].IntValue,
                Brigthness = (uint)Container[ident_BrightnessNormal].IntValue
            };
            return color;
        }
        /// <summary>
        /// j is the zero-based index; i is the one-based number used in the keys, so j = 11 writes
        /// "Button12_..." entries.
        /// </summary>
        public static void SetConstantColorToContainer(PCLedControlBindingValueContainer Container, int j, FPButtonLedColor Color)
        {
            int i = j + 1;
            string ident_ = "Button" + i + "_";
            string ident_RedNormal = ident_ + "RedNormal";
            string ident_GreenNormal = ident_ + "GreenNormal";
            string ident_BlueNormal = ident_ + "BlueNormal";
            string ident_BrightnessNormal = ident_ + "BrightnessNormal";

            Container[ident_RedNormal].IntValue = (int)Color.Red;
            Container[ident_GreenNormal].IntValue = (int)Color.Green;
            Container[ident_BlueNormal].IntValue = (int)Color.Blue;
            Container[ident_BrightnessNormal].IntValue = (int)Color.Brigthness;
        }

        /// <summary>
        /// Assembles one complete button by passing the same zero-based index to each part reader;
        /// each reader adds one on its own.
        /// </summary>
        public static FPButtonLed GetButtonLedFromContainer(PCLedControlBindingValueContainer Container, int i)
        {
            FPButtonLed Button = new FPButtonLed
            {
                ConstantColor = GetConstantColorFromContainer(Container, i),
                RPM = GetRPMFromContainer(Container, i),
                Telemetry = GetTelemetryFromContainer(Container, i)
            };
            return Button;
        }
        /// <summary>
        /// Writes the constant color, then the RPM settings, then telemetry; the three parts use
        /// separate key groups.
        /// </summary>
        public static void SetButtonLedToContainer(PCLedControlBindingValueContainer Container, int i, FPButtonLed Button)
        {
            SetConstantColorToContainer(Container, i, Button.ConstantColor);
            SetRPMFromContainer(Container, i, Button.RPM);
            SetTelemetryToContainer(Container, i, Button.Telemetry);
        }


        /// <summary>
        /// Reads buttons 0 to 11 (keys Button1 to Button12) into a new list, hands it to the
        /// profile, then copies the global raw rev-LED limits and raw-mode flag. The profile is
        /// changed in place through the ref parameter and is also returned.
        /// </summary>
        public static FPButtonLedProfile GetButtonLedProfileFromContainer(PCLedControlBindingValueContainer Container, ref FPButtonLedProfile Profile)
        {
            List<FPButtonLed> Buttons = new List<FPButtonLed>();
            foreach (int i in Enumerable.Range(0, 12))
            {
                Buttons.Add(GetButtonLedFromContainer(Container, i));
            }
            Profile.SetCurrentButtonLeds(Buttons);
            // These three keys are global, not per button.
            Profile.MaxRawRevLed = (uint)Container["RPM_SLIDER_RAW_RPM_MAX"].IntValue;
            Profile.MinRawRevLed = (uint)Container["RPM_SLIDER_RAW_RPM_MIN"].IntValue;
            Profile.RawModeEnabled = Container["RPM_RAW_ENABLED"].BoolValue;
            return Profile;
        }
        /// <summary>
        /// Writes all twelve buttons and the global RPM settings from the profile into the
        /// container.
        /// </summary>
        public static void SetButtonLedProfileToContainer(PCLedControlBindingValueContainer Container, FPButtonLedProfile Profile)
        {
            // Any exception ends the copy with no report. Entries written before it stay changed,
            // and if it happens inside the loop, the three global RPM values after the loop are
            // not written.
            try
            {
                foreach (int i in Enumerable.Range(0, 12))
                {

                    // The button list is fetched again for each index and must hold at least
                    // twelve entries; a shorter list throws here.
                    SetButtonLedToContainer(Container, i, Profile.GetCurrentButtonLeds()[i]);
                }
                Container["RPM_SLIDER_RAW_RPM_MAX"].IntValue = (int)Profile.MaxRawRevLed;
                Container["RPM_SLIDER_RAW_RPM_MIN"].IntValue = (int)Profile.MinRawRevLed;
                Container["RPM_RAW_ENABLED"].BoolValue = Profile.RawModeEnabled;
            }
            catch (System.Exception)
            {

            }
        }
    }
}
