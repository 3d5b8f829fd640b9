/*
 * Pairs a private save flag with a list of button LED colors.
 */
using System.Collections.Generic;

namespace ObriRio
{
    public class ButtonLedColorCommand
    {
        private bool Save;
        private List<FPButtonLedColor> ButtonLedColors = new List<FPButtonLedColor>();
    }
}
