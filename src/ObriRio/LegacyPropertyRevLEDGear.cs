/*
 * Stores the rev-LED settings for one gear in two parallel forms, raw and percentage, each with a
 * colour strip, nine rev values, a flash value and a flash period. New instances start from fixed
 * defaults; Copy makes a deep copy, and GetMaxRevRawValue and GetMinRevRawValue scan the raw rev
 * values together with RevFlashRaw. BuildXMLElement and FromXMLElement write and read the same
 * element names, and loading succeeds only if every one of the eight children is read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ObriRio
{
    /// <summary>
    /// Legacy LED strip for backwards compatibility with .ftune files. 
    /// </summary>
    public class LegacyPropertyRevLEDGear : LegacyPropertyIXMLserializable
    {
        public LegacyPropertyRevLEDColorStrip ColorRaw { get; set; } = new LegacyPropertyRevLEDColorStrip(RevLedConstants.DefaultLedColors);
        public LegacyPropertyRevLEDColorStrip ColorPercentage { get; set; } = new LegacyPropertyRevLEDColorStrip(RevLedConstants.DefaultLedColors);
        /// <summary>
        /// The default length of nine matches the fixed 0..8 loops below; a list loaded from XML
        /// keeps whatever length the file gave.
        /// </summary>
        public List<int> RevRaw { get; set; } = Enumerable.Repeat(0, 9).ToList();
        public List<double> RevPercentage { get; set; } = Enumerable.Repeat(0.0d, 9).ToList();
        public int RevFlashRaw { get; set; }
        public double RevFlashPercentage { get; set; } = 99;
        public uint FlashPeriodRaw { get; set; } = 200;
        public uint FlashPeriodPercentage { get; set; } = 200;

        public LegacyPropertyRevLEDGear()
        {
        }

        public LegacyPropertyRevLEDGear Copy()
        {
            // Starts from defaults and then overwrites every property; the strips go through their
            // own Copy and the lists through ToList, so the copy shares no mutable object with
            // this gear.
            var newDConfig = new LegacyPropertyRevLEDGear();

            newDConfig.FlashPeriodRaw = FlashPeriodRaw;
            newDConfig.FlashPeriodPercentage = FlashPeriodPercentage;
            newDConfig.ColorRaw = ColorRaw.Copy();
            newDConfig.ColorPercentage = ColorPercentage.Copy();
            newDConfig.RevRaw = RevRaw.ToList();
            newDConfig.RevPercentage = RevPercentage.ToList();
            newDConfig.RevFlashPercentage = RevFlashPercentage;
            newDConfig.RevFlashRaw = RevFlashRaw;

            return newDConfig;
        }

        public int GetMaxRevRawValue()
        {
            // Seeding with RevFlashRaw includes the flash value in the comparison; e.g.
            // RevFlashRaw 7000 with RevRaw 1000..9000 in steps of 1000 gives 9000 here and 1000
            // from GetMinRevRawValue, while RevFlashRaw 9500 would give 9500 here.
            int maxLedValue = RevFlashRaw;

            // Only indexes 0 to 8 are read, so RevRaw needs at least nine entries or the indexer
            // throws; entries past the ninth are ignored.
            foreach (int k in Enumerable.Range(0, 9))
            {
                if (RevRaw[k] > maxLedValue)
                {
                    maxLedValue = RevRaw[k];
                }
            }

            return maxLedValue;
        }

        public int GetMinRevRawValue()
        {
            // Mirror of GetMaxRevRawValue: if every RevRaw entry is above RevFlashRaw, the flash
            // value itself is returned.
            int minLedValue = RevFlashRaw;

            foreach (int k in Enumerable.Range(0, 9))
            {
                if (RevRaw[k] < minLedValue)
                {
                    minLedValue = RevRaw[k];
                }
            }

            return minLedValue;
        }


        public XElement BuildXMLElement(string name)
        {
            XElement revFlash = new XElement(name);
            // Each child name written here is the key FromXMLElement looks up, so renaming one on
            // only one side stops files written by the other from loading.
            revFlash.Add(ColorRaw.BuildXML("ColorStripRaw"));
            revFlash.Add(ColorPercentage.BuildXML("ColorStripPercentage"));
            revFlash.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("RPMRaw", RevRaw));
            revFlash.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("RPMPercentage", RevPercentage));
            revFlash.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("RevFlashRaw", RevFlashRaw));
            revFlash.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("RevFlashPercentage", RevFlashPercentage));
            revFlash.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("FlashPeriodPercentage", FlashPeriodPercentage));
            revFlash.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("FlashPeriodRaw", FlashPeriodRaw));

            return revFlash;
        }

        public static LegacyPropertyRevLEDGear FromXMLElement(XElement Node)
        {
            // Every child is required: the first one that is not read logs an error naming it and
            // discards the whole gear by returning null, rather than keeping the default for that
            // field.
            if (Node == null) { return null; }

            //Instantiate class
            LegacyPropertyRevLEDGear newGear = new LegacyPropertyRevLEDGear();

            //Build Dictionary
            var ChildNodes = LegacyPropertyXMLHelper.Childrens2Dict(Node);
            
            // A loaded strip keeps the length parsed from the file, so the two colour strips need
            // not hold nine entries after loading.
            var xmlColorRaw = LegacyPropertyRevLEDColorStrip.FromXMLElement(LegacyPropertyXMLHelper.GetNode(ChildNodes, "ColorStripRaw"));
            if (xmlColorRaw == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "ColorStripRaw")); return null; }
            else
            {
                newGear.ColorRaw = xmlColorRaw;                
            }

            var xmlColorPerc = LegacyPropertyRevLEDColorStrip.FromXMLElement(LegacyPropertyXMLHelper.GetNode(ChildNodes, "ColorStripPercentage"));
            if (xmlColorPerc == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "ColorStripPercentage")); return null; }
            else
            {
                newGear.ColorPercentage = xmlColorPerc;
            }


            var xmlRevRawNode = LegacyPropertyXMLHelper.GetNode(ChildNodes, "RPMRaw");
            // The node is checked before the list parse, so a missing RPMRaw takes the same error
            // path as a failed parse.
            var xmlRevRaw = xmlRevRawNode == null ? null : LegacyPropertyXMLHelper.StructTypeFromXMLElementList<int>(xmlRevRawNode);
            if (xmlRevRaw == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RPMRaw")); return null; }
            else
            {
                newGear.RevRaw = xmlRevRaw;
            }


            var xmlRevPercentageNode = LegacyPropertyXMLHelper.GetNode(ChildNodes, "RPMPercentage");
            var xmlRevPercentage = xmlRevPercentageNode == null ? null : LegacyPropertyXMLHelper.StructTypeFromXMLElementList<double>(xmlRevPercentageNode);
            if (xmlRevPercentage == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RPMPercentage")); return null; }
            else
            {
                newGear.RevPercentage = xmlRevPercentage;
            }

            // StructTypeFromXMLElement yields a nullable result here; only after the null check is
            // it cast to the property's plain type.
            var xmlRevFlashRaw = LegacyPropertyXMLHelper.StructTypeFromXMLElement<int>(LegacyPropertyXMLHelper.GetNode(ChildNodes, "RevFlashRaw"));
            if (xmlRevFlashRaw == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RevFlashRaw")); return null; }
            else
            {
                newGear.RevFlashRaw = (int)xmlRevFlashRaw;
            }
            
            var xmlModeRevFlashPercentage = LegacyPropertyXMLHelper.StructTypeFromXMLElement<double>(LegacyPropertyXMLHelper.GetNode(ChildNodes, "RevFlashPercentage"));
            if (xmlModeRevFlashPercentage == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RevFlashPercentage")); return null; }
            else
            {
                newGear.RevFlashPercentage = (double)xmlModeRevFlashPercentage;
            }


            var xmlFlashPeriodRaw = LegacyPropertyXMLHelper.StructTypeFromXMLElement<uint>(LegacyPropertyXMLHelper.GetNode(ChildNodes, "FlashPeriodRaw"));
            if (xmlFlashPeriodRaw == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "FlashPeriodRaw")); return null; }
            else
            {
                newGear.FlashPeriodRaw = (uint)xmlFlashPeriodRaw;
            }

            var xmlFlashPeriodPercentage = LegacyPropertyXMLHelper.StructTypeFromXMLElement<uint>(LegacyPropertyXMLHelper.GetNode(ChildNodes, "FlashPeriodPercentage"));
            if (xmlFlashPeriodPercentage == null) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "FlashPeriodPercentage")); return null; }
            else
            {
                newGear.FlashPeriodPercentage = (uint)xmlFlashPeriodPercentage;
            }
            
            // Reaching here means all eight children were read, so every default set at
            // construction has been replaced.
            return newGear;
        }



    }
}
