/*
 * Holds a button-LED profile: a raw rev LED range with defaults 1000 to 20000, the raw-mode and
 * enabled flags, and a list of button LEDs. DeepCopy builds a new profile from those four fields
 * and a DeepCopy of the list.
 */
using ObriRio;
using FeatureControl;
using System.Collections.Generic;

namespace ProfileUpdater
{
    public class FPButtonLedProfileVariant1 : ProfileBase, IDeepCopy<FPButtonLedProfileVariant1>
    {
        public uint MinRawRevLed = 1000;
        public uint MaxRawRevLed = 20000;
        public bool RawModeEnabled = false;
        public bool Enabled = false;
        public List<ObriRio.FPButtonLed> ButtonLeds = new List<ObriRio.FPButtonLed>();

        /// <summary>
        /// Fields inherited from ProfileBase are not copied, so the copy keeps whatever the
        /// parameterless constructor gives them.
        /// </summary>
        public FPButtonLedProfileVariant1 DeepCopy()
        {
            var returnProfileBase = new FPButtonLedProfileVariant1();
            returnProfileBase.MinRawRevLed = MinRawRevLed;
            returnProfileBase.MaxRawRevLed = MaxRawRevLed;
            returnProfileBase.RawModeEnabled = RawModeEnabled;
            returnProfileBase.Enabled = Enabled;
            returnProfileBase.ButtonLeds = ButtonLeds.DeepCopy();
            return returnProfileBase;
        }
    }
}
