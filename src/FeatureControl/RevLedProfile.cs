/*
 * Holds one device's rev-light settings as public fields that Newtonsoft.Json serializes. Gear
 * entries are read and edited by a signed gear number: 0 and up index RevLedGearsForward, and -1
 * and down index RevLedGearsBackward at -Gear - 1. A flag selects RevLedGearDefault instead.
 * RPMGearProfileSetOrAppend only replaces an existing entry or appends the next one, so the lists
 * never get gaps, and an append is trimmed to MaxGears or MaxBackwardGears. DeepCopy on the
 * profile and on RevLedGearProfile builds a new object field by field.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace FeatureControl
{
    /// <summary>
    /// Rev-light settings of one device: a default gear, forward and reverse gear lists, the pit and
    /// flash strips (9 LEDs each) and the UI RPM range. Lists and strips are never null on a new
    /// profile.
    /// </summary>
    public class RevLedProfile : ProfileBase, IDeepCopy<RevLedProfile>
    {
        /// <summary>
        /// These caps are checked only on the append path of RPMGearProfileSetOrAppend. A replaced
        /// entry, or a list assigned directly, is not trimmed.
        /// </summary>
        public const int MaxGears = 9;
        public const int MaxBackwardGears = 1;

        public bool IsEnabled;
        public bool IsSupported;
        public bool IsInRawMode;
        public bool IsPerGearMode;
        public bool IsFlashEnabled = true;
        public bool IsPitLaneEnabled = true;
        public bool IsPitLimiterEnabled = true;
        public int Brightness = 100;
        public uint MinRPMUI = 1000;
        public uint MaxRPMUI = 20000;
        /// <summary>
        /// Blink period in ms; 0 is a steady light.
        /// </summary>
        public int PitLaneInterval;
        public int PitLimiterInterval;
        public LedColorStrip PitLaneColorStrip = new LedColorStrip(9);
        public LedColorStrip PitLimiterColorStrip = new LedColorStrip(9);
        public LedColorStrip FlashColorStrip = new LedColorStrip(9);
        public RevLedGearProfile RevLedGearDefault = new RevLedGearProfile();
        /// <summary>
        /// Index i holds forward gear i. In RevLedGearsBackward, index i holds gear -(i + 1), so
        /// gear -1 is index 0.
        /// </summary>
        public List<RevLedGearProfile> RevLedGearsForward = new List<RevLedGearProfile>();
        public List<RevLedGearProfile> RevLedGearsBackward = new List<RevLedGearProfile>();

        /// <summary>
        /// Both counts are derived from the lists, so they are left out of the JSON and always
        /// follow the current list contents.
        /// </summary>
        [JsonIgnore]
        public int ForwardGearsCount => RevLedGearsForward.Count;
        [JsonIgnore]
        public int BackwardGearsCount => RevLedGearsBackward.Count;

        /// <summary>
        /// UseDefault wins over Gear. Gear -1 is reverse index 0. A gear without an entry gives null.
        /// The stored instance is returned, not a copy.
        /// </summary>
        public RevLedGearProfile RPMGearProfileGet(int Gear, bool UseDefault)
        {
            if (UseDefault)
            {
                return RevLedGearDefault;
            }
            // Example with three forward entries: gear 2 returns RevLedGearsForward[2], while gear
            // 3 falls through to null.
            if (Gear >= 0 && Gear < RevLedGearsForward.Count)
            {
                return RevLedGearsForward[Gear];
            }
            // Gear -1 maps to index 0 and gear -2 to index 1.
            if (Gear < 0 && -Gear - 1 < RevLedGearsBackward.Count)
            {
                return RevLedGearsBackward[-Gear - 1];
            }
            return null;
        }

        /// <summary>
        /// Replaces the gear's entry, or appends when the gear is the next free one. The lists are
        /// then cut to MaxGears / MaxBackwardGears.
        /// </summary>
        public void RPMGearProfileSetOrAppend(RevLedGearProfile Profile, int Gear, bool IsDefault)
        {
            // Gear is ignored here. The default entry is replaced by reference, with no trimming.
            if (IsDefault)
            {
                RevLedGearDefault = Profile;
                return;
            }
            var list = Gear >= 0 ? RevLedGearsForward : RevLedGearsBackward;
            int index = Gear >= 0 ? Gear : -Gear - 1;
            // Replacing an existing index never trims, since the count does not grow.
            if (index < list.Count)
            {
                list[index] = Profile;
            }
            else if (index == list.Count)
            {
                // Only the exact next index appends. At the cap, the trim removes the new entry
                // again. For example, forward gear 9 with nine entries grows the list to ten, then
                // it is cut back to nine and the new profile is dropped.
                list.Add(Profile);
                PrivateGears2Limit(list, Gear >= 0 ? MaxGears : MaxBackwardGears);
            }
            else
            {
                // A gap stores nothing and is only logged. For example, gear 5 when only three
                // forward entries exist.
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "RevLedProfile::RPMGearProfileSetOrAppend | wrong gear " + Gear);
            }
        }

        /// <summary>
        /// Drops the highest forward gear; an empty list is left unchanged.
        /// </summary>
        public void GearForwardRemoveLast()
        {
            if (RevLedGearsForward.Count > 0)
            {
                RevLedGearsForward.RemoveAt(RevLedGearsForward.Count - 1);
            }
        }

        public void GearBackwardRemoveLast()
        {
            if (RevLedGearsBackward.Count > 0)
            {
                RevLedGearsBackward.RemoveAt(RevLedGearsBackward.Count - 1);
            }
        }

        /// <summary>
        /// Keeps the first Max entries. With 11 entries and Max 9, RemoveRange(9, 2) removes the
        /// last two; at or under Max nothing happens.
        /// </summary>
        private static void PrivateGears2Limit<T>(List<T> Gears, int Max)
        {
            if (Gears.Count > Max)
            {
                Gears.RemoveRange(Max, Gears.Count - Max);
            }
        }

        /// <summary>
        /// Value fields are copied directly. The colour strips, the default gear and both gear
        /// lists go through the DeepCopy helpers instead of being assigned.
        /// </summary>
        public RevLedProfile DeepCopy()
        {
            return new RevLedProfile
            {
                GameMajorId = GameMajorId,
                GameMinorId = GameMinorId,
                IsEnabled = IsEnabled,
                IsSupported = IsSupported,
                IsInRawMode = IsInRawMode,
                IsPerGearMode = IsPerGearMode,
                IsFlashEnabled = IsFlashEnabled,
                IsPitLaneEnabled = IsPitLaneEnabled,
                IsPitLimiterEnabled = IsPitLimiterEnabled,
                Brightness = Brightness,
                MinRPMUI = MinRPMUI,
                MaxRPMUI = MaxRPMUI,
                PitLaneInterval = PitLaneInterval,
                PitLimiterInterval = PitLimiterInterval,
                PitLaneColorStrip = BCUtility.BCUtility.DeepCopy(PitLaneColorStrip),
                PitLimiterColorStrip = BCUtility.BCUtility.DeepCopy(PitLimiterColorStrip),
                FlashColorStrip = BCUtility.BCUtility.DeepCopy(FlashColorStrip),
                RevLedGearDefault = BCUtility.BCUtility.DeepCopy(RevLedGearDefault),
                RevLedGearsForward = RevLedGearsForward.DeepCopy(),
                RevLedGearsBackward = RevLedGearsBackward.DeepCopy()
            };
        }
    }

    /// <summary>
    /// One gear: colour strips and nine thresholds for raw and percentage mode, plus the flash
    /// threshold and period (ms) of each mode.
    /// </summary>
    public class RevLedGearProfile : IDeepCopy<RevLedGearProfile>
    {
        public LedColorStrip ColorRaw = new LedColorStrip(9);
        public LedColorStrip ColorPerecentage = new LedColorStrip(9);
        public List<double> RPMPercentageThreshold = Enumerable.Repeat(0.0, 9).ToList();
        public List<int> RPMRawThreshold = Enumerable.Repeat(0, 9).ToList();
        public int RPMFlashRawThreshold;
        public double RPMFlashPercentageThreshold = 99;
        public uint PeriodFlashPercentage = 200;
        public uint PeriodFlashRaw = 200;
        public int Brightness = 100;

        /// <summary>
        /// Lowest of RPMFlashRawThreshold and RPMRawThreshold[0..8].
        /// </summary>
        public int MinRPMRawThreshold()
        {
            // Only the first nine thresholds count, and the flash threshold joins the comparison.
            // Thresholds 1000..9000 with RPMFlashRawThreshold 0 give 0, so the default flash value
            // sets the minimum until it is raised. Expects at least one threshold, since Min has
            // nothing to return on an empty list.
            return System.Math.Min(RPMFlashRawThreshold, RPMRawThreshold.Take(9).Min());
        }

        public int MaxRPMRawThreshold()
        {
            // Same rule upward: thresholds up to 9000 with a flash threshold of 9500 give 9500.
            return System.Math.Max(RPMFlashRawThreshold, RPMRawThreshold.Take(9).Max());
        }

        public RevLedGearProfile DeepCopy()
        {
            return new RevLedGearProfile
            {
                ColorRaw = BCUtility.BCUtility.DeepCopy(ColorRaw),
                ColorPerecentage = BCUtility.BCUtility.DeepCopy(ColorPerecentage),
                RPMPercentageThreshold = RPMPercentageThreshold?.ToList(),
                RPMRawThreshold = RPMRawThreshold?.ToList(),
                RPMFlashRawThreshold = RPMFlashRawThreshold,
                RPMFlashPercentageThreshold = RPMFlashPercentageThreshold,
                PeriodFlashPercentage = PeriodFlashPercentage,
                PeriodFlashRaw = PeriodFlashRaw,
                Brightness = Brightness
            };
        }
    }
}
