/*
 * Holds an ordered list of LED colour entries for a rev strip and moves it to and from XML for
 * .ftune compatibility. A strip is built either with a count of shared defaults or with nine
 * explicit colour indexes, then read and replaced entry by entry through ColorGet and ColorSet.
 * BuildXML writes the list under a RevLedColors child and FromXMLElement reads that same child
 * back, so both must keep that element name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ObriRio
{
    /// <summary>
    /// Legacy LED Strip for backwards compatibility with .ftune files.
    /// </summary>
    public class LegacyPropertyRevLEDColorStrip
    {
        private List<LegacyPropertyLedColour> m_LedColors;

        public LegacyPropertyRevLEDColorStrip(int Count)
        {
            LegacyPropertyLedColour Default = new LegacyPropertyLedColour(0);
            // Repeat places the same instance in every slot, so until ColorSet replaces an entry,
            // changing ColorIndex through one slot changes all of them.
            m_LedColors = Enumerable.Repeat(Default, Count).ToList();
        }

        public LegacyPropertyRevLEDColorStrip(int ColorIndex1,
                                int ColorIndex2,
                                int ColorIndex3,
                                int ColorIndex4,
                                int ColorIndex5,
                                int ColorIndex6,
                                int ColorIndex7,
                                int ColorIndex8,
                                int ColorIndex9)
        {
            // Each of the nine LEDs gets its own instance here, unlike the count constructor.
            LegacyPropertyLedColour[] ledColorArr = new LegacyPropertyLedColour[]
            {
                new LegacyPropertyLedColour(ColorIndex1),
                new LegacyPropertyLedColour(ColorIndex2),
                new LegacyPropertyLedColour(ColorIndex3),
                new LegacyPropertyLedColour(ColorIndex4),
                new LegacyPropertyLedColour(ColorIndex5),
                new LegacyPropertyLedColour(ColorIndex6),
                new LegacyPropertyLedColour(ColorIndex7),
                new LegacyPropertyLedColour(ColorIndex8),
                new LegacyPropertyLedColour(ColorIndex9),
            };

            m_LedColors = new List<LegacyPropertyLedColour>(ledColorArr);
        }

        public LegacyPropertyRevLEDColorStrip Copy()
        {
            // The new strip starts with Count shared defaults; each slot is then overwritten with
            // an independent copy, so editing the copy never touches this strip.
            LegacyPropertyRevLEDColorStrip newRevStrip = new LegacyPropertyRevLEDColorStrip(Count);
            
            int i = 0;

            foreach (LegacyPropertyLedColour ledColour in m_LedColors)
            {
                newRevStrip.ColorSet(i++, ledColour.Copy());
            }

            return newRevStrip;
        }

        public void ColorSet(int Index, LegacyPropertyLedColour Color)
        {
            // Only the upper bound is checked; a too-high index logs an error and leaves the strip
            // unchanged, while a negative index reaches the list indexer, which throws.
            if (Index >= Count)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Wrong Index in LedColorStrip::ColorSet\n");
                return;
            }

            m_LedColors[Index] = Color;
        }

        public LegacyPropertyLedColour ColorGet(int Index)
        {
            // Same bounds rule as ColorSet, but a too-high index returns null, so callers must
            // handle a missing colour.
            if (Index >= Count)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Wrong Index in LedColorStrip::ColorGet\n");
                return null;
            }

            return m_LedColors[Index];
        }

        private int Count => m_LedColors.Count();

        public XElement BuildXML(string name)
        {
            XElement ledColorStrip = new XElement(name);
            ledColorStrip.Add(LegacyPropertyXMLHelper.BuildXMLElement("RevLedColors", m_LedColors));
            return ledColorStrip;
        }

        public static LegacyPropertyRevLEDColorStrip FromXMLElement(XElement Node)
        {
            if (Node == null) { return null; }

            //Build Dictionary
            var RevLedColors = LegacyPropertyXMLHelper.FromXMLElement<LegacyPropertyLedColour>(
                LegacyPropertyXMLHelper.GetNode(LegacyPropertyXMLHelper.Childrens2Dict(Node), "RevLedColors"));
            if (RevLedColors == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RevLedColors")); return null; }

            // The nine defaults are replaced at once by the parsed list, so the strip's length is
            // whatever the XML held, not necessarily nine.
            LegacyPropertyRevLEDColorStrip newRevstrip  = new LegacyPropertyRevLEDColorStrip(9);

            newRevstrip.m_LedColors = RevLedColors;
            return newRevstrip;
        }
    }
}
