/*
 * Holds the settings for an LED display: one LegacyPropertyDisplayLEDItem per named value, an
 * IsEnabled flag, and a shift-bracket block with per-gear entries and a fallback DefaultGear. Both
 * classes follow the same pattern. Copy builds a deep copy, and BuildXMLElement writes every
 * setting as a named child element. The static FromXMLElement reads those children back and
 * returns null as soon as a mandatory child is missing or unreadable. Gear 0 and positive gears
 * index the forward list, and negative gears index the backward list. A gear with no entry
 * resolves to DefaultGear, and loading trims both lists to their maximum counts.
 */
using ObriRio;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace ObriRio
{
    /// <summary>
    /// Per-gear settings. After loading or any Add call, the forward list holds at most MaxGears
    /// entries and the backward list at most MaxBackwardGears. A new object starts with one forward
    /// entry.
    /// </summary>
    public class LegacyPropertyDisplayLEDShiftBrackets
    {
        /// <summary>
        /// Upper bound on the forward list, enforced by PrivateSetGears2Limit; entries beyond index
        /// 8 are dropped.
        /// </summary>
        public const int MaxGears = 9;
        /// <summary>
        /// Upper bound on the backward list, so once trimmed only gear -1 can have its own entry.
        /// </summary>
        public const int MaxBackwardGears = 1;

        /// <summary>
        /// UsePerGearFeature and RawEnabled are stored, copied and serialized by this class, but
        /// none of its methods read them.
        /// </summary>
        public bool UsePerGearFeature = false;
        public bool RawEnabled = false;
        /// <summary>
        /// Defaults for a new object; FromXMLElement overwrites RawMin and RawMax and fails if
        /// either is missing.
        /// </summary>
        public int RawMin = 1000;
        public int RawMax = 20000;

        /// <summary>
        /// Index n holds the settings for forward gear n, starting at 0. Copy, FromXMLElement and
        /// SetForwardAndBackwardGears replace this list wholesale.
        /// </summary>
        List<LegacyPropertyDisplayLEDShiftBracketsGear> ForwardGears = new List<LegacyPropertyDisplayLEDShiftBracketsGear>();
        /// <summary>
        /// Index n holds reverse gear -(n+1), so gear -1 is at index 0.
        /// </summary>
        List<LegacyPropertyDisplayLEDShiftBracketsGear> BackwardGears = new List<LegacyPropertyDisplayLEDShiftBracketsGear>();

        /// <summary>
        /// Returned by GetGearProperty for gears without an entry, and used as the seed when an
        /// empty list gets a gear. Seeded entries are this same instance, not copies.
        /// </summary>
        public LegacyPropertyDisplayLEDShiftBracketsGear DefaultGear { get; set; } = new LegacyPropertyDisplayLEDShiftBracketsGear();

        /// <summary>
        /// The object initializers in Copy and FromXMLElement run after this constructor and
        /// replace the list holding this first entry.
        /// </summary>
        public LegacyPropertyDisplayLEDShiftBrackets()
        {
            ForwardGears.Add(new LegacyPropertyDisplayLEDShiftBracketsGear());
        }

        /// <summary>
        /// Each gear entry and DefaultGear are copied through their own Copy, so changes to the
        /// result never reach this object. Entries that share one instance here become separate
        /// instances in the copy.
        /// </summary>
        public LegacyPropertyDisplayLEDShiftBrackets Copy()
        {
            return new LegacyPropertyDisplayLEDShiftBrackets()
            {
                RawMin = RawMin,
                RawMax = RawMax,
                UsePerGearFeature = UsePerGearFeature,
                RawEnabled = RawEnabled,
                ForwardGears = PrivateCopyList(ForwardGears),
                BackwardGears = PrivateCopyList(BackwardGears),
                DefaultGear = DefaultGear.Copy()
            };
        }

        /// <summary>
        /// Drops entries from the end so that only the first MaxGears forward and MaxBackwardGears
        /// backward entries remain. For example, 12 forward entries give RemoveRange(9, 3), leaving
        /// indexes 0 to 8. Lists already within their limits are untouched.
        /// </summary>
        void PrivateSetGears2Limit()
        {
            if (ForwardGears.Count > MaxGears)
            {
                ForwardGears.RemoveRange(MaxGears, ForwardGears.Count - MaxGears);
            }
            if(BackwardGears.Count > MaxBackwardGears)
            {
                BackwardGears.RemoveRange(MaxBackwardGears, BackwardGears.Count - MaxBackwardGears);
            }
        }

        /// <summary>
        /// The caller's lists are stored by reference, without copying or trimming. Later changes
        /// to either list show up here, and counts above the limits stay until an Add call or a
        /// reload trims them.
        /// </summary>
        public void SetForwardAndBackwardGears(List<LegacyPropertyDisplayLEDShiftBracketsGear> _ForwardGears, List<LegacyPropertyDisplayLEDShiftBracketsGear> _BackwardGears)
        {
            ForwardGears = _ForwardGears;
            BackwardGears = _BackwardGears;
        }

        /// <summary>
        /// Builds a new list holding a Copy of each entry, in the same order, so the result shares
        /// no entry with the source.
        /// </summary>
        List<LegacyPropertyDisplayLEDShiftBracketsGear> PrivateCopyList(List<LegacyPropertyDisplayLEDShiftBracketsGear> List2Copy)
        {
            List<LegacyPropertyDisplayLEDShiftBracketsGear> oRetList = new List<LegacyPropertyDisplayLEDShiftBracketsGear>();
            foreach (LegacyPropertyDisplayLEDShiftBracketsGear i in List2Copy)
            {
                oRetList.Add(i.Copy());
            }
            return oRetList;
        }

        /// <summary>
        /// Writes the four scalar settings, both gear lists and DefaultGear as children of a new
        /// element called name. The child names must stay in step with those FromXMLElement asks
        /// for.
        /// </summary>
        public XElement BuildXMLElement(string name)
        {
            XElement XMLNode = new XElement(name);
            XMLNode.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("RawMin", RawMin));
            XMLNode.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("RawMax", RawMax));
            XMLNode.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("UsePerGearFeature", UsePerGearFeature));
            XMLNode.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("RawEnabled", RawEnabled));
            XMLNode.Add(LegacyPropertyXMLHelper.BuildXMLElement("ForwardGears", ForwardGears));
            XMLNode.Add(LegacyPropertyXMLHelper.BuildXMLElement("BackwardGears", BackwardGears));
            XMLNode.Add(DefaultGear.BuildXMLElement("DefaultGear"));
            return XMLNode;


        }

        /// <summary>
        /// Parses an element written by BuildXMLElement. Every child is mandatory: the first one
        /// that is missing or unreadable is logged, and the whole result is null, so no partly
        /// filled object is returned.
        /// </summary>
        public static LegacyPropertyDisplayLEDShiftBrackets FromXMLElement(XElement Node)
        {
            // A null node returns null without logging here; the caller in
            // LegacyPropertyDisplayLED logs the failure under its own child name.
            if (Node == null)
            {
                return null;
            }

            // check if all mandatory childs are there
            Dictionary<string, XElement> DictChilds = LegacyPropertyXMLHelper.Childrens2Dict(Node);
            if (DictChilds == null)
            {
                return null; 
            }


            // Parsed values are held as nullables so a failed child can be told apart from a real
            // 0 or false.
            int? RawMin = LegacyPropertyXMLHelper.StructTypeFromXMLElement<int>(LegacyPropertyXMLHelper.GetNode(DictChilds, "RawMin"));
            if (!RawMin.HasValue)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RawMin"));
                return null;
            }

            int? RawMax = LegacyPropertyXMLHelper.StructTypeFromXMLElement<int>(LegacyPropertyXMLHelper.GetNode(DictChilds, "RawMax"));
            if (!RawMax.HasValue)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RawMax"));
                return null;
            }

            bool? UsePerGearFeature = LegacyPropertyXMLHelper.StructTypeFromXMLElement<bool>(LegacyPropertyXMLHelper.GetNode(DictChilds, "UsePerGearFeature"));
            if (!UsePerGearFeature.HasValue)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "UsePerGearFeature"));
                return null;
            }

            bool? RawEnabled = LegacyPropertyXMLHelper.StructTypeFromXMLElement<bool>(LegacyPropertyXMLHelper.GetNode(DictChilds, "RawEnabled"));
            if (!RawEnabled.HasValue)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "RawEnabled"));
                return null;
            }

            // A null list means the child failed to parse. The number of entries is not checked
            // here; it is trimmed after construction instead.
            List<LegacyPropertyDisplayLEDShiftBracketsGear> ForwardGears = LegacyPropertyXMLHelper.FromXMLElement<LegacyPropertyDisplayLEDShiftBracketsGear>(LegacyPropertyXMLHelper.GetNode(DictChilds, "ForwardGears"));
            if (ForwardGears == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "ForwardGears"));
                return null;
            }

            List<LegacyPropertyDisplayLEDShiftBracketsGear> BackwardGears = LegacyPropertyXMLHelper.FromXMLElement<LegacyPropertyDisplayLEDShiftBracketsGear>(LegacyPropertyXMLHelper.GetNode(DictChilds, "BackwardGears"));
            if (BackwardGears == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "BackwardGears"));
                return null;
            }

            // DefaultGear is required just like the lists; without it GetGearProperty would have
            // no fallback.
            LegacyPropertyDisplayLEDShiftBracketsGear Default = LegacyPropertyDisplayLEDShiftBracketsGear.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "DefaultGear"));
            if(Default == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "DefaultGear"));
                return null;
            }

            // all childs parsed
            LegacyPropertyDisplayLEDShiftBrackets newObj = new LegacyPropertyDisplayLEDShiftBrackets()
            {
                RawMin = RawMin.Value,
                RawMax = RawMax.Value,
                UsePerGearFeature = UsePerGearFeature.Value,
                RawEnabled = RawEnabled.Value,
                BackwardGears = BackwardGears,
                ForwardGears = ForwardGears,
                DefaultGear = Default
            };

            // Trimming runs after the initializer, so stored XML with surplus forward or backward
            // entries still loads, with the extra entries dropped rather than the element
            // rejected.
            newObj.PrivateSetGears2Limit();

            return newObj;
        }

        /// <summary>
        /// When Default is set, Gear is ignored and GearProperty becomes DefaultGear. Otherwise the
        /// gear must pass IsGearAvaiable. With 3 forward and 1 backward entries, gears -1, 0, 1 and
        /// 2 pass, while 3 and -2 return false. The given instance replaces the slot by reference;
        /// no entry is ever added.
        /// </summary>
        public bool SetGearProperty(LegacyPropertyDisplayLEDShiftBracketsGear GearProperty, int Gear, bool Default)
        {
            if (Default)
            {
                DefaultGear = GearProperty;
                return true;
            }

            if (!IsGearAvaiable(Gear))
            {
                return false;
            }

            if (Gear < 0)
            {
                // Turns a negative gear into a backward index: -1 becomes 0 and -2 becomes 1.
                int GearIndex = (-Gear) - 1;
                BackwardGears[GearIndex] = GearProperty;
            }

            if (Gear >= 0)
            {
                ForwardGears[Gear] = GearProperty;
            }

            return true;
        }

        /// <summary>
        /// Appends the current last forward entry again, or DefaultGear when the list is empty. It
        /// is the same instance, not a copy, so the new gear shares settings until SetGearProperty
        /// replaces it. At nine gears the tenth is trimmed straight away, so the count stays at 9.
        /// </summary>
        public void AddForwardGearProperty()
        {
            if (ForwardGears.Count != 0)
            {
                ForwardGears.Add(ForwardGears[System.Linq.Enumerable.Count(ForwardGears) - 1]);
            }
            else
            {
                ForwardGears.Add(DefaultGear);
            }

            // The trim covers both lists, so this call also cuts a backward list that was set
            // above its limit.
            PrivateSetGears2Limit();

        }

        /// <summary>
        /// Same pattern for reverse gears. Because MaxBackwardGears is 1, a second entry is removed
        /// again by the trim, so only the empty-list case changes the count.
        /// </summary>
        public void AddBackwardGearProperty()
        {
            if (BackwardGears.Count != 0)
            {
                BackwardGears.Add(BackwardGears[System.Linq.Enumerable.Count(BackwardGears) - 1]);
            }
            else
            {
                BackwardGears.Add(DefaultGear);
            }

            PrivateSetGears2Limit();
        }

        /// <summary>
        /// Removes the highest forward gear. With one entry left, that entry is reset to
        /// DefaultGear instead of removed, so this method never empties a non-empty forward list.
        /// On an empty list it only logs.
        /// </summary>
        public void DeleteForwardGear()
        {
            if(System.Linq.Enumerable.Count(ForwardGears) == 0)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Try to delete Gear on empty List");
                return;
            }

            if(System.Linq.Enumerable.Count(ForwardGears) == 1)
            {
                //force overwrite :)
                ForwardGears[0] = DefaultGear;
                return;
            }

            ForwardGears.RemoveAt(System.Linq.Enumerable.Count(ForwardGears) - 1);
        }

        /// <summary>
        /// Unlike the forward list, reverse gears can be removed down to zero; after that, negative
        /// gears resolve to DefaultGear.
        /// </summary>
        public void DeleteBackwardGear()
        {
            if (System.Linq.Enumerable.Count(BackwardGears) == 0)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "Try to delete Gear on empty List");
                return;
            }

            BackwardGears.RemoveAt(System.Linq.Enumerable.Count(BackwardGears) - 1);
        }

        /// <summary>
        /// With 1 backward and 3 forward entries these give -1 and 3, so MaxGear is one above the
        /// highest forward gear that has an entry.
        /// </summary>
        public int MinGear { get { return -System.Linq.Enumerable.Count(BackwardGears); } }
        public int MaxGear { get { return System.Linq.Enumerable.Count(ForwardGears); } }

        /// <summary>
        /// Returns DefaultGear instead of throwing for gears with no entry. With 3 forward and 1
        /// backward entries, gear 2 returns forward index 2 and gear -1 returns backward index 0,
        /// while gears 5 and -2 fall through to DefaultGear.
        /// </summary>
        public LegacyPropertyDisplayLEDShiftBracketsGear GetGearProperty(int Gear)
        {
            // Since MinGear is never positive and MaxGear equals the forward count, this test
            // comes down to 0 <= Gear < ForwardGears.Count.
            if ((Gear >= 0) && (Gear >= MinGear) && (Gear <= MaxGear) && (Gear < ForwardGears.Count))
            {
                return ForwardGears[Gear];
            }

            // Only negative gears can reach a valid index here. A positive gear with no forward
            // entry gives a negative index, for example 5 gives -6, and falls through.
            int GearIndex = -Gear;
            GearIndex -= 1;

            if ((GearIndex >= 0) && (GearIndex < BackwardGears.Count))
            {
                return BackwardGears[GearIndex];
            }

            return DefaultGear;
        }


        /// <summary>
        /// A gear is available only when ClampGear returns it unchanged. For nonzero gears that
        /// means an entry exists in the matching list, but gear 0 always passes.
        /// </summary>
        public bool IsGearAvaiable(int Gear)
        {
            return (ClampGear(Gear) == Gear);
        }

        /// <summary>
        /// Positive gears at or above the forward count clamp to the last index, so 5 with 3
        /// entries gives 2. Zero and negative gears come back unchanged while -Gear is within the
        /// reverse count. Beyond that, the reverse count itself is returned, so -3 with 1 reverse
        /// entry gives 1, which IsGearAvaiable treats as unavailable.
        /// </summary>
        public int ClampGear(int CurrentGear)
        {
            if (CurrentGear > 0)
            {
                if(CurrentGear >= ForwardGears.Count)
                {
                    return ForwardGears.Count - 1;
                }
                return CurrentGear;
            }

            if(-CurrentGear > BackwardGears.Count)
            {
                return BackwardGears.Count;
            }

            return CurrentGear;
        }
    }

    /// <summary>
    /// Each item appears in four places: its field, Copy, BuildXMLElement and FromXMLElement.
    /// FromXMLElement requires every child, so a required child absent from stored XML makes the
    /// whole load return null.
    /// </summary>
    public class LegacyPropertyDisplayLED : LegacyPropertyIXMLserializable
    {
        public bool IsEnabled = false;

        /// <summary>
        /// Each item starts at LED_PRIORITY_LEVEL.PRIO_OFF until a copied or loaded value replaces
        /// it.
        /// </summary>
        public LegacyPropertyDisplayLEDItem Speed = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF); // helper for LED
        public LegacyPropertyDisplayLEDItem iRPM = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF); // helper for LED
        public LegacyPropertyDisplayLEDItem Fuel_I = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem Gear = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem TCGraphics = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem IsTcInAction = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem ABSGraphics = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem IsAbsInAction = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem EngineMap = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem IsDrsAllowed = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem IsPitLimiterOn = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem IsInPitLedDisplay = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem LapNumber = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem Position = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem Sector = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem iERS = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);
        public LegacyPropertyDisplayLEDItem iBrakeBias = new LegacyPropertyDisplayLEDItem(LED_PRIORITY_LEVEL.PRIO_OFF);

        /// <summary>
        /// A new object gets a shift-bracket block with one forward gear, no backward gears and
        /// default raw limits.
        /// </summary>
        public LegacyPropertyDisplayLEDShiftBrackets ShiftBracketsProperty = new LegacyPropertyDisplayLEDShiftBrackets();

        /// <summary>
        /// Every item and the shift-bracket block go through their own Copy, so edits to the copy
        /// leave this object unchanged.
        /// </summary>
        public LegacyPropertyDisplayLED Copy()
        {
            return new LegacyPropertyDisplayLED()
            {
                Speed = Speed.Copy(),
                iRPM = iRPM.Copy(),
                Fuel_I = Fuel_I.Copy(),
                Gear = Gear.Copy(),
                TCGraphics = TCGraphics.Copy(),
                IsTcInAction = IsTcInAction.Copy(),
                ABSGraphics = ABSGraphics.Copy(),
                IsAbsInAction = IsAbsInAction.Copy(),
                EngineMap = EngineMap.Copy(),
                IsDrsAllowed = IsDrsAllowed.Copy(),
                IsPitLimiterOn = IsPitLimiterOn.Copy(),
                IsInPitLedDisplay = IsInPitLedDisplay.Copy(),
                LapNumber = LapNumber.Copy(),
                Position = Position.Copy(),
                Sector = Sector.Copy(),
                iERS = iERS.Copy(),
                iBrakeBias = iBrakeBias.Copy(),
                IsEnabled = IsEnabled,
                ShiftBracketsProperty = ShiftBracketsProperty.Copy()
            };
        }

        /// <summary>
        /// Child order follows the field list, with IsEnabled and ShiftBracketsProperty last.
        /// FromXMLElement asks for each child by these same names.
        /// </summary>
        public XElement BuildXMLElement(string name)
        {
            XElement XMLNode = new XElement(name);
            XMLNode.Add(Speed.BuildXMLElement("Speed"));
            XMLNode.Add(iRPM.BuildXMLElement("iRPM"));
            XMLNode.Add(Fuel_I.BuildXMLElement("Fuel_I"));
            XMLNode.Add(Gear.BuildXMLElement("Gear"));
            XMLNode.Add(TCGraphics.BuildXMLElement("TCGraphics"));
            XMLNode.Add(IsTcInAction.BuildXMLElement("IsTcInAction"));
            XMLNode.Add(ABSGraphics.BuildXMLElement("ABSGraphics"));
            XMLNode.Add(IsAbsInAction.BuildXMLElement("IsAbsInAction"));
            XMLNode.Add(EngineMap.BuildXMLElement("EngineMap"));
            XMLNode.Add(IsDrsAllowed.BuildXMLElement("IsDrsAllowed"));
            XMLNode.Add(IsPitLimiterOn.BuildXMLElement("IsPitLimiterOn"));
            XMLNode.Add(IsInPitLedDisplay.BuildXMLElement("IsInPitLedDisplay"));
            XMLNode.Add(LapNumber.BuildXMLElement("LapNumber"));
            XMLNode.Add(Position.BuildXMLElement("Position"));
            XMLNode.Add(Sector.BuildXMLElement("Sector"));
            XMLNode.Add(iERS.BuildXMLElement("iERS"));
            XMLNode.Add(iBrakeBias.BuildXMLElement("iBrakeBias"));
            // IsEnabled is written as a plain value element, unlike the items, which write their
            // own nested elements.
            XMLNode.Add(LegacyPropertyXMLHelper.StructTypeBuildXMLElement("IsEnabled", IsEnabled));
            
            XMLNode.Add(ShiftBracketsProperty.BuildXMLElement("ShiftBracketsProperty"));

            return XMLNode;
        }

        /// <summary>
        /// Parses the shift-bracket block first and then each item in turn. The first failure is
        /// logged with its child name and null is returned, discarding whatever was already parsed.
        /// </summary>
        public static LegacyPropertyDisplayLED FromXMLElement(XElement Node)
        {
            if (Node == null)
            {
                return null;
            }

            // check if all mandatory childs are there
            Dictionary<string, XElement> DictChilds = LegacyPropertyXMLHelper.Childrens2Dict(Node);
            if (DictChilds == null)
            {
                return null; // no childs at all
            }

            // A failure inside the shift-bracket parser can be logged at both levels: there for
            // the inner child, and here under ShiftBracketsProperty.
            LegacyPropertyDisplayLEDShiftBrackets NewShiftBracketsProperty = LegacyPropertyDisplayLEDShiftBrackets.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "ShiftBracketsProperty"));
            if(NewShiftBracketsProperty == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "ShiftBracketsProperty"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewSpeed = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "Speed"));
            if(NewSpeed == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "Speed"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewiRPM = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "iRPM"));
            if(NewiRPM == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "iRPM"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewFuel_I = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "Fuel_I"));
            if(NewFuel_I == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "Fuel_I"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewGear = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "Gear"));
            if(NewGear == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "Gear"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewTCGraphics = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "TCGraphics"));
            if(NewTCGraphics == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "TCGraphics"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewIsTcInAction = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "IsTcInAction"));
            if(NewIsTcInAction == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsTcInAction"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewABSGraphics = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "ABSGraphics"));
            if(NewABSGraphics == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "ABSGraphics"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewIsAbsInAction = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "IsAbsInAction"));
            if(NewIsAbsInAction == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsAbsInAction"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewEngineMap = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "EngineMap"));
            if(NewEngineMap == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "EngineMap"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewIsDrsAllowed = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "IsDrsAllowed"));
            if(NewIsDrsAllowed == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsDrsAllowed"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewIsPitLimiterOn = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "IsPitLimiterOn"));
            if(NewIsPitLimiterOn == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsPitLimiterOn"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewIsInPitLedDisplay = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "IsInPitLedDisplay"));
            if(NewIsInPitLedDisplay == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsInPitLedDisplay"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewLapNumber = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "LapNumber"));
            if(NewLapNumber == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "LapNumber"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewPosition = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "Position"));
            if(NewPosition == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "Position"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewSector = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "Sector"));
            if(NewSector == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "Sector"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewIERS = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "iERS"));
            if (NewIERS == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "iERS"));
                return null;
            }

            LegacyPropertyDisplayLEDItem NewIBrakeBias = LegacyPropertyDisplayLEDItem.FromXMLElement(LegacyPropertyXMLHelper.GetNode(DictChilds, "iBrakeBias"));
            if (NewIBrakeBias == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "iBrakeBias"));
                return null;
            }

            bool? NewIsEnabled = LegacyPropertyXMLHelper.StructTypeFromXMLElement<bool>(LegacyPropertyXMLHelper.GetNode(DictChilds, "IsEnabled"));
            // Comparing a bool? with null is the same test as the !HasValue checks used elsewhere.
            if(NewIsEnabled == null)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, LegacyPropertyXMLHelper.ErrorMessage(Node, "IsEnabled"));
                return null;
            }

            // The parsed objects are stored as they are, without copying, and IsEnabled is
            // unwrapped only after every check has passed.
            return new LegacyPropertyDisplayLED()
            {
                Speed = NewSpeed,
                iRPM = NewiRPM,
                Fuel_I = NewFuel_I,
                Gear = NewGear,
                TCGraphics = NewTCGraphics,
                IsTcInAction = NewIsTcInAction,
                ABSGraphics = NewABSGraphics,
                IsAbsInAction = NewIsAbsInAction,
                EngineMap = NewEngineMap,
                IsDrsAllowed = NewIsDrsAllowed,
                IsPitLimiterOn = NewIsPitLimiterOn,
                IsInPitLedDisplay = NewIsInPitLedDisplay,
                LapNumber = NewLapNumber,
                Position = NewPosition,
                Sector = NewSector,
                iERS = NewIERS,
                iBrakeBias = NewIBrakeBias,
                IsEnabled = NewIsEnabled.Value,
                ShiftBracketsProperty = NewShiftBracketsProperty
            };
        }




    }
}
