using System.Xml.Linq;

namespace ObriRio
{
    /// <summary>
    /// Number of LEDs in a rev-light strip. Both strips of a new gear are sized from it.
    /// </summary>
    public static class RevLedConstants
    {
        public static int DefaultLedColors = 9;
    }

    /// <summary>
    /// Legacy Class to save the color settings of an LED. This is needed for backwards compatibility with .ftune files. 
    /// It's called:
    /// LegacyPropertyLedColour, because the name LedColour is already used by a class that uses AccessProperty
    /// </summary>
    public class LegacyPropertyLedColour : LegacyPropertyIXMLserializable
    {
        public LegacyPropertyLedColour(int colorIndex = 0)
        {
            ColorIndex = colorIndex;
        }

        /// <summary>
        /// Returns a separate instance, so changing the copy's ColorIndex leaves this one
        /// untouched.
        /// </summary>
        public LegacyPropertyLedColour Copy()
        {
            LegacyPropertyLedColour NewLedColor = new LegacyPropertyLedColour(
                ColorIndex
            );
            return NewLedColor;
        }

        public int ColorIndex { get; set; }
        
        public XElement BuildXMLElement(string name)
        {
            XElement revFlash = new XElement(name);
            revFlash.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("ColorIndex", ColorIndex));
            return revFlash;
        }

        /// <summary>
        /// Returns null when the node, its children or the ColorIndex value is missing. Only the
        /// missing value is logged.
        /// </summary>
        public static LegacyPropertyLedColour FromXMLElement(XElement Node)
        {
            if (Node == null) { return null; }

            var ChildNodes = LegacyPropertyXMLHelper.Childrens2Dict(Node);
            if (ChildNodes == null) { return null; }

            var ColorIndex = LegacyPropertyXMLHelper.StructTypeFromXMLElement<int>(LegacyPropertyXMLHelper.GetNode(ChildNodes, "ColorIndex"));
            // A missing index rejects the whole entry rather than falling back to colour 0.
            if (ColorIndex == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "ColorIndex")); return null; }

            //Instantiate class

            LegacyPropertyLedColour newLedcolor = new LegacyPropertyLedColour((int)ColorIndex);
            return newLedcolor;
        }



    }

}
