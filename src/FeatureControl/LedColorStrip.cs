/*
 * Stores LED colors as palette indices. LedColor wraps a single index, where 0 means off.
 * LedColorStrip keeps an ordered list of them and adds copying, comparison, indexed access and a
 * half-and-half merge of two strips.
 */
using System;
using System.Collections.Generic;

namespace FeatureControl
{
    public class LedColor : IDeepCopy<LedColor>
    {
        public int ColorIndex;

        public LedColor(int colorIndex = 0)
        {
            ColorIndex = colorIndex;
        }

        public bool IsOn()
        {
            return (ColorIndex != 0);
        }

        public LedColor DeepCopy()
        {
            return new LedColor(ColorIndex);
        }

        public bool Equal(LedColor other)
        {
            return ColorIndex == other.ColorIndex;
        }
    }

    public class LedColorStrip : IDeepCopy<LedColorStrip>
    {
        public List<LedColor> Colors;

        /// <summary>
        /// A strip of Size LEDs starts with every LED off, at index 0.
        /// </summary>
        public LedColorStrip(int Size = 0)
        {
            Colors = new List<LedColor>(Size);
            for (var index = 0; index < Size; index++)
            {
                Colors.Add(new LedColor(0));
            }
        }

        /// <summary>
        /// Builds one LED per input index, so {1, 1, 4} gives a strip of three LEDs.
        /// </summary>
        public static LedColorStrip Create(int[] Colors)
        {
            var colorStrip = new LedColorStrip(Colors.Length);
            for (var index = 0; index < Colors.Length; index++)
            {
                colorStrip.LedColorSet(index, new LedColor(Colors[index]));
            }
            return colorStrip;
        }

        public LedColorStrip DeepCopy()
        {
            return new LedColorStrip(Colors.Count)
            {
                Colors = BCUtility.BCUtility.DeepCopy(Colors)
            };
        }

        /// <summary>
        /// Returns true only when both strips have the same length and every position holds the
        /// same index. A null Other throws.
        /// </summary>
        public bool Equals(LedColorStrip Other)
        {
            if (Other.Colors.Count != Colors.Count)
            {
                return false;
            }
            for (var index = 0; index < Other.Colors.Count; index++)
            {
                if (!Colors[index].Equal(Other.Colors[index]))
                {
                    return false;
                }
            }
            return true;
        }

        public void LedColorSet(int Index, LedColor Color)
        {
            Colors[Index] = Color;
        }

        public LedColor LedColorGet(int Index)
        {
            return Colors[Index];
        }

        /// <summary>
        /// With equal lengths the result is a copy of RightSide whose first Count/2 positions take
        /// LeftSide's entries; for nine LEDs, positions 0–3 come from LeftSide and 4–8 from
        /// RightSide. The left entries are the same LedColor objects LeftSide holds, not copies.
        /// Unequal lengths log an error and return a copy of LeftSide.
        /// </summary>
        public static LedColorStrip Merge(LedColorStrip LeftSide, LedColorStrip RightSide)
        {
            if (LeftSide.Colors.Count != RightSide.Colors.Count)
            {
                ObriRio.LOGGER.Trace(ObriRio.LOG_LEVEL.ERROR, "Tried to merge LedColorStrip with unequal Count");
                return LeftSide.DeepCopy();
            }
            var colorStrip = RightSide.DeepCopy();
            var Count = LeftSide.Colors.Count;
            for (var index = 0; index < Count / 2; index++)
            {
                colorStrip.LedColorSet(index, LeftSide.LedColorGet(index));
            }
            return colorStrip;
        }
    }
}
