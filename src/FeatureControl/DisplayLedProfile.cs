/*
 * Holds the per-game settings of the three-digit display: one priority item per telemetry value
 * and a shift-bracket section. DeepCopy rebuilds the whole graph through BCUtility, so copies
 * share no items or lists with the source. The shift brackets keep a forward and a reverse list of
 * per-gear flash thresholds, indexed from a signed gear number, with GearDefault as the fallback
 * and as the template for new entries. Every append is followed by GearList2Border, which cuts the
 * lists back to 9 forward and 1 reverse entry.
 */
using System.Collections.Generic;
using ObriRio;

namespace FeatureControl
{
    /// <summary>
    /// Three-digit display settings: one priority per telemetry value and the shift brackets. Every
    /// item exists on a new profile, with priority PRIO_OFF.
    /// </summary>
    public class DisplayLedProfile : ProfileBase, IDeepCopy<DisplayLedProfile>
    {
        public bool IsEnabled;
        public bool IsSupported;
        /// <summary>
        /// Created non-null so a new profile always has brackets; BCUtility copies a null value as
        /// null.
        /// </summary>
        public ShiftBracketsGearItem.DisplayLedShiftBrackets ShiftBracketsItem = new ShiftBracketsGearItem.DisplayLedShiftBrackets();
        public DisplayLedItem Speed = new DisplayLedItem();
        public DisplayLedItem iRPM = new DisplayLedItem();
        public DisplayLedItem Fuel_I = new DisplayLedItem();
        public DisplayLedItem Gear = new DisplayLedItem();
        public DisplayLedItem TCGraphics = new DisplayLedItem();
        public DisplayLedItem IsTcInAction = new DisplayLedItem();
        public DisplayLedItem ABSGraphics = new DisplayLedItem();
        public DisplayLedItem IsAbsInAction = new DisplayLedItem();
        public DisplayLedItem EngineMap = new DisplayLedItem();
        public DisplayLedItem IsDrsAllowed = new DisplayLedItem();
        public DisplayLedItem IsPitLimiterOn = new DisplayLedItem();
        public DisplayLedItem IsInPitLedDisplay = new DisplayLedItem();
        public DisplayLedItem LapNumber = new DisplayLedItem();
        public DisplayLedItem Position = new DisplayLedItem();
        public DisplayLedItem Sector = new DisplayLedItem();
        public DisplayLedItem iERS = new DisplayLedItem();
        public DisplayLedItem iBrakeBias = new DisplayLedItem();

        /// <summary>
        /// The object initializer lists every field by hand, so a field left out here gets its
        /// initializer value in the copy instead of the source's value.
        /// </summary>
        public DisplayLedProfile DeepCopy()
        {
            return new DisplayLedProfile
            {
                GameMajorId = GameMajorId,
                GameMinorId = GameMinorId,
                IsEnabled = IsEnabled,
                IsSupported = IsSupported,
                ShiftBracketsItem = BCUtility.BCUtility.DeepCopy(ShiftBracketsItem),
                Speed = BCUtility.BCUtility.DeepCopy(Speed),
                iRPM = BCUtility.BCUtility.DeepCopy(iRPM),
                Fuel_I = BCUtility.BCUtility.DeepCopy(Fuel_I),
                Gear = BCUtility.BCUtility.DeepCopy(Gear),
                TCGraphics = BCUtility.BCUtility.DeepCopy(TCGraphics),
                IsTcInAction = BCUtility.BCUtility.DeepCopy(IsTcInAction),
                ABSGraphics = BCUtility.BCUtility.DeepCopy(ABSGraphics),
                IsAbsInAction = BCUtility.BCUtility.DeepCopy(IsAbsInAction),
                EngineMap = BCUtility.BCUtility.DeepCopy(EngineMap),
                IsDrsAllowed = BCUtility.BCUtility.DeepCopy(IsDrsAllowed),
                IsPitLimiterOn = BCUtility.BCUtility.DeepCopy(IsPitLimiterOn),
                IsInPitLedDisplay = BCUtility.BCUtility.DeepCopy(IsInPitLedDisplay),
                LapNumber = BCUtility.BCUtility.DeepCopy(LapNumber),
                Position = BCUtility.BCUtility.DeepCopy(Position),
                Sector = BCUtility.BCUtility.DeepCopy(Sector),
                iERS = BCUtility.BCUtility.DeepCopy(iERS),
                iBrakeBias = BCUtility.BCUtility.DeepCopy(iBrakeBias)
            };
        }
    }

    public class DisplayLedItem : IDeepCopy<DisplayLedItem>
    {
        /// <summary>
        /// A stored profile without this item's value keeps PRIO_OFF, because loading only
        /// overwrites values present in the JSON.
        /// </summary>
        public LED_PRIORITY_LEVEL Prio = LED_PRIORITY_LEVEL.PRIO_OFF;

        public DisplayLedItem DeepCopy()
        {
            return new DisplayLedItem { Prio = Prio };
        }
    }

    /// <summary>
    /// Flash thresholds of one gear for the shift brackets.
    /// </summary>
    public class ShiftBracketsGearItem : IDeepCopy<ShiftBracketsGearItem>
    {
        public double FlashPercentage = 99;
        /// <summary>
        /// These initial values apply to every new entry, including GearDefault and the first
        /// forward gear.
        /// </summary>
        public uint FlashRaw = 0x2008;

        public ShiftBracketsGearItem DeepCopy()
        {
            return new ShiftBracketsGearItem { FlashPercentage = FlashPercentage, FlashRaw = FlashRaw };
        }

        /// <summary>
        /// Shift-bracket ranges per gear (reverse gears negative, -1 is reverse index 0) plus a
        /// default used for gears without an entry. Starts with one forward gear.
        /// </summary>
        public class DisplayLedShiftBrackets : IDeepCopy<DisplayLedShiftBrackets>
        {
            /// <summary>
            /// Caps used by every append: forward indexes 0 to 8 and one reverse gear, gear -1.
            /// </summary>
            public const int MaxGears = 9;
            public const int MaxBackwardGears = 1;

            public bool IsRawEnabled;
            public bool IsPerGearMode;
            public uint MinRPMUI = 1000;
            public uint MaxRPMUI = 20000;
            public ShiftBracketsGearItem GearDefault = new ShiftBracketsGearItem();
            /// <summary>
            /// Starts with one entry, and GearForwardRemoveLast never goes below one; JSON loading
            /// replaces the whole list, so a stored empty list stays empty.
            /// </summary>
            public List<ShiftBracketsGearItem> GearsForward = new List<ShiftBracketsGearItem> { new ShiftBracketsGearItem() };
            public List<ShiftBracketsGearItem> GearsBackward = new List<ShiftBracketsGearItem>();

            public int ForwardGearsCount()
            {
                return GearsForward.Count;
            }

            public int BackwardGearsCount()
            {
                return GearsBackward.Count;
            }

            /// <summary>
            /// The stored entry of the gear, or GearDefault when the gear has none.
            /// </summary>
            public ShiftBracketsGearItem GetGearOrDefaultProperty(int Gear)
            {
                // Example: with three forward entries, gear 2 returns GearsForward[2] and gear 3
                // falls through to GearDefault.
                if (Gear >= 0 && Gear < GearsForward.Count)
                {
                    return GearsForward[Gear];
                }
                // Gear -1 maps to index 0, because -(-1) - 1 = 0; gear -2 maps to index 1, which
                // is past a one-entry list, so GearDefault is returned.
                if (Gear < 0 && -Gear - 1 < GearsBackward.Count)
                {
                    return GearsBackward[-Gear - 1];
                }
                return GearDefault;
            }

            /// <summary>
            /// Replaces the gear's entry, or appends when the gear is the next free one; the lists
            /// are then cut to their maximum.
            /// </summary>
            public void RPMGearProfileSetOrAppend(ShiftBracketsGearItem Item, int Gear, bool IsDefault)
            {
                // The default entry ignores Gear and is stored as given, not copied.
                if (IsDefault)
                {
                    GearDefault = Item;
                    return;
                }
                var list = Gear >= 0 ? GearsForward : GearsBackward;
                // Uses the same signed mapping as GetGearOrDefaultProperty, so setting and reading
                // a gear hit the same slot.
                int index = Gear >= 0 ? Gear : -Gear - 1;
                if (index < list.Count)
                {
                    list[index] = Item;
                }
                else if (index == list.Count)
                {
                    // Appending one past the end is allowed, but the caps apply at once: setting
                    // forward gear 9 on a full list of nine adds a tenth entry that
                    // GearList2Border removes immediately.
                    list.Add(Item);
                    GearList2Border(MaxGears, MaxBackwardGears);
                }
                else
                {
                    // A gap, such as gear 5 on a three-entry list, only logs and leaves the lists
                    // unchanged.
                    LOGGER.Trace(LOG_LEVEL.ERROR, "DisplayLedShiftBrackets::RPMGearProfileSetOrAppend | wrong gear " + Gear);
                }
            }

            /// <summary>
            /// Forward gears past the list clamp to the last index; reverse gears past the list give
            /// BackwardGearsCount (legacy rule), so IsGearAvaiable is false for them.
            /// </summary>
            public int ClampGear(int CurrentGear)
            {
                // Example: with three forward entries, gear 5 gives 2; with an empty forward list,
                // any positive gear gives -1.
                if (CurrentGear > 0)
                {
                    return CurrentGear >= GearsForward.Count ? GearsForward.Count - 1 : CurrentGear;
                }
                // Gear 0 skips both branches and comes back unchanged. Gear -2 with one reverse
                // entry gives 1, and gear -1 with none gives 0.
                if (-CurrentGear > GearsBackward.Count)
                {
                    return GearsBackward.Count;
                }
                return CurrentGear;
            }

            public bool IsGearAvaiable(int Gear)
            {
                // Gear 0 always passes this test, whatever the list sizes.
                return ClampGear(Gear) == Gear;
            }

            /// <summary>
            /// Appends a copy of the last entry, or of GearDefault on an empty list.
            /// </summary>
            public void AddForwardGearProperty()
            {
                // The new entry is a copy, so later edits do not reach its neighbour or
                // GearDefault; a tenth forward entry is cut off again by the cap.
                GearsForward.Add((GearsForward.Count != 0 ? GearsForward[GearsForward.Count - 1] : GearDefault).DeepCopy());
                GearList2Border(MaxGears, MaxBackwardGears);
            }

            public void AddBackwardGearProperty()
            {
                // With a reverse cap of one, only the first append lasts; further appends are
                // removed at once.
                GearsBackward.Add((GearsBackward.Count != 0 ? GearsBackward[GearsBackward.Count - 1] : GearDefault).DeepCopy());
                GearList2Border(MaxGears, MaxBackwardGears);
            }

            /// <summary>
            /// Drops entries from the end until each list holds at most its maximum.
            /// </summary>
            public void GearList2Border(int MaxForward, int MaxBackward)
            {
                if (GearsForward.Count > MaxForward)
                {
                    // Example: 11 entries with a maximum of 9 removes the entries at indexes 9 and
                    // 10.
                    GearsForward.RemoveRange(MaxForward, GearsForward.Count - MaxForward);
                }
                if (GearsBackward.Count > MaxBackward)
                {
                    GearsBackward.RemoveRange(MaxBackward, GearsBackward.Count - MaxBackward);
                }
            }

            /// <summary>
            /// The last forward gear is never removed; it is reset to a copy of GearDefault.
            /// </summary>
            public void GearForwardRemoveLast()
            {
                if (GearsForward.Count == 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "Try to delete Gear on empty List");
                }
                else if (GearsForward.Count == 1)
                {
                    // Resets instead of removing, so the forward list keeps the single entry it
                    // starts with.
                    GearsForward[0] = GearDefault.DeepCopy();
                }
                else
                {
                    GearsForward.RemoveAt(GearsForward.Count - 1);
                }
            }

            public void GearBackwardRemoveLast()
            {
                if (GearsBackward.Count == 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "Try to delete Gear on empty List");
                    return;
                }
                // Unlike the forward list, the reverse list may become empty.
                GearsBackward.RemoveAt(GearsBackward.Count - 1);
            }

            /// <summary>
            /// Both lists go through DeepCopyExtensions, so a null list stays null and each entry
            /// is copied on its own.
            /// </summary>
            public DisplayLedShiftBrackets DeepCopy()
            {
                return new DisplayLedShiftBrackets
                {
                    IsRawEnabled = IsRawEnabled,
                    IsPerGearMode = IsPerGearMode,
                    MinRPMUI = MinRPMUI,
                    MaxRPMUI = MaxRPMUI,
                    GearDefault = BCUtility.BCUtility.DeepCopy(GearDefault),
                    GearsForward = GearsForward.DeepCopy(),
                    GearsBackward = GearsBackward.DeepCopy()
                };
            }
        }
    }
}
