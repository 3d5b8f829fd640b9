/*
 * Serializes two small LED display settings to and from XML elements. Each class writes its fields
 * as named child elements through LegacyPropertyXMLHelper. Its static FromXMLElement reads them
 * back by gathering the children into a dictionary and looking each one up under the same name. A
 * missing or unreadable field makes FromXMLElement log an error and return null instead of falling
 * back to a default. Copy builds a separate instance with the same field values.
 */
namespace ObriRio
{
    /// <summary>
    /// Holds one LED priority level and converts it to and from an XML element whose only child is
    /// named Prio.
    /// </summary>
    public class LegacyPropertyDisplayLEDItem : LegacyPropertyIXMLserializable
    {
        public LED_PRIORITY_LEVEL Prio = LED_PRIORITY_LEVEL.PRIO_OFF;
        #region Constructor
        public LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL _Prio = LED_PRIORITY_LEVEL.PRIO_OFF)
        {
            Prio = _Prio;
        }

        #endregion
        #region Implement IXMLserializable
        public System.Xml.Linq.XElement BuildXMLElement(string name)
        {
            System.Xml.Linq.XElement sEffectElem = new System.Xml.Linq.XElement(name);
            // The enum is written as its uint value, so reading it back depends on
            // LED_PRIORITY_LEVEL keeping the same numeric order.
            sEffectElem.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("Prio", (uint)Prio));
            return sEffectElem;
        }
        public static LegacyPropertyDisplayLEDItem FromXMLElement(System.Xml.Linq.XElement Node)
        {
            if (Node == null) return null;
            var NodesDict = LegacyPropertyXMLHelper.Childrens2Dict(Node);
            if (NodesDict == null) return null;
            uint? TmpPrio = LegacyPropertyXMLHelper.StructTypeFromXMLElement<uint>(LegacyPropertyXMLHelper.GetNode(NodesDict, "Prio"));
            LED_PRIORITY_LEVEL Prio = LED_PRIORITY_LEVEL.PRIO_OFF;
            // A missing or non-numeric Prio child is an error: it is logged together with the
            // node, and the whole item is discarded as null.
            if (!TmpPrio.HasValue) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "Prio")); return null; }
            // Values 0 to 4 are cast straight to the enum, and anything else stays PRIO_OFF
            // without logging. For example, a stored 3 gives (LED_PRIORITY_LEVEL)3, while a stored
            // 7 gives PRIO_OFF.
            if (TmpPrio.Value < 5u) Prio = (LED_PRIORITY_LEVEL)TmpPrio.Value;

            return new LegacyPropertyDisplayLEDItem(Prio);

        }
        public LegacyPropertyDisplayLEDItem Copy()
        {
            LegacyPropertyDisplayLEDItem NewItem = new LegacyPropertyDisplayLEDItem(Prio);
            return NewItem;
        }
        #endregion
    }
    /// <summary>
    /// Holds two flash settings for the shift brackets. The field initializers only apply to items
    /// built in code, because parsing requires both values to be present.
    /// </summary>
    public class LegacyPropertyDisplayLEDShiftBracketsGear : LegacyPropertyIXMLserializable
    {
        public double FlashPercentage = 99;
        public uint FlashRaw = 0x2008;

        #region constructor
        public LegacyPropertyDisplayLEDShiftBracketsGear()
        {
        }
        #endregion
        #region Implement IXMLserializable
        public LegacyPropertyDisplayLEDShiftBracketsGear Copy()
        {
            LegacyPropertyDisplayLEDShiftBracketsGear NewItem = new LegacyPropertyDisplayLEDShiftBracketsGear()
            {
                FlashPercentage = FlashPercentage,
                FlashRaw = FlashRaw
            };
            return NewItem;
        }
        public System.Xml.Linq.XElement BuildXMLElement(string name)
        {
            System.Xml.Linq.XElement sEffectElem = new System.Xml.Linq.XElement(name);
            sEffectElem.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("FlashPercentage", FlashPercentage));
            sEffectElem.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("FlashRaw", FlashRaw));
            return sEffectElem;
        }
        public static LegacyPropertyDisplayLEDShiftBracketsGear FromXMLElement(System.Xml.Linq.XElement Node)
        {
            if (Node == null) return null;
            var NodesDict = LegacyPropertyXMLHelper.Childrens2Dict(Node);
            if (NodesDict == null) return null;
            double? TmpFlashPercentage = LegacyPropertyXMLHelper.StructTypeFromXMLElement<double>(LegacyPropertyXMLHelper.GetNode(NodesDict, "FlashPercentage"));
            // FlashPercentage is checked before FlashRaw is read, so when both are missing only
            // FlashPercentage is reported.
            if (!TmpFlashPercentage.HasValue) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "FlashPercentage")); return null; }
            uint? TmpFlashRaw = LegacyPropertyXMLHelper.StructTypeFromXMLElement<uint>(LegacyPropertyXMLHelper.GetNode(NodesDict, "FlashRaw"));
            if (!TmpFlashRaw.HasValue) { LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "FlashRaw")); return null; }
            LegacyPropertyDisplayLEDShiftBracketsGear CBItem = new LegacyPropertyDisplayLEDShiftBracketsGear()
            {
                FlashRaw = TmpFlashRaw.Value,
                FlashPercentage = TmpFlashPercentage.Value
            };
            return CBItem;

        }
        #endregion
    }
}
