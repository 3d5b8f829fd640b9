/*
 * Holds LED colour presets as nested structs of int constants. An outer group, DEFAULT or MOMO,
 * holds three sets named GTSWX, PBMR and PBMW. Each set has twelve per-button entries under
 * CONSTANTCOLOR, one RPM entry and three TELEMETRY priority entries. Every entry has the same four
 * values: RED, GREEN, BLUE and BRIGHTNESS. A caller reads a value by naming its full path, for
 * example BUTTONLED.DEFAULT.PBMR.CONSTANTCOLOR.BUTTON_03.RED, because there are no methods, fields
 * or shared state and the structs only act as scopes.
 */
namespace ObriRio
{
    /// <summary>
    /// Declared as a struct but holds only nested types, so it carries no instance data and is
    /// never needed as a value; every constant is reached through type names alone. C# copies const
    /// values into the calling code at compile time, so another assembly sees a changed number here
    /// only after it is rebuilt.
    /// </summary>
    public struct BUTTONLED
    {
        /// <summary>
        /// First of two parallel preset groups. MOMO below declares the same three sets, entry
        /// names and shape. Switching a lookup from one group to the other therefore changes only
        /// this path segment, while the per-button numbers differ.
        /// </summary>
        public struct DEFAULT
        {
            /// <summary>
            /// Only the first four buttons of this set carry a colour. BUTTON_05 through BUTTON_12
            /// are all zeros, and so are this set's RPM and TELEMETRY entries.
            /// </summary>
            public struct GTSWX
            {
                /// <summary>
                /// Twelve entries, BUTTON_01 to BUTTON_12, each declared as its own nested type.
                /// Because they are separate types and not array elements, a button number known
                /// only at run time cannot index them directly. A caller has to map that number to
                /// a path itself, for example with a switch, or use reflection.
                /// </summary>
                public struct CONSTANTCOLOR
                {
                    /// <summary>
                    /// All three channels are 15, the highest channel value anywhere in this file,
                    /// with brightness 12. BUTTON_02 to BUTTON_04 of this set repeat exactly these
                    /// numbers, so the first four buttons look identical.
                    /// </summary>
                    public struct BUTTON_01
                    {
                        /// <summary>
                        /// Every channel value in the file lies between 0 and 15, which fits in
                        /// four bits. Nothing here enforces that bound, because a const int accepts
                        /// any integer the compiler can represent.
                        /// </summary>
                        public const int RED = 15; 
                        public const int GREEN = 15; 
                        public const int BLUE = 15; 
                        /// <summary>
                        /// Brightness is stored separately from the channels. Every entry in the
                        /// file with at least one nonzero channel uses 12 here, and every entry
                        /// whose channels are all zero also has brightness 0.
                        /// </summary>
                        public const int BRIGHTNESS = 12; 
                    }
                    public struct BUTTON_02
                    {
                        public const int RED = 15; 
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_03
                    {
                        public const int RED = 15; 
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_04
                    {
                        public const int RED = 15; 
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// From here through BUTTON_12 every value in this set is 0. These eight
                    /// buttons therefore get neither a channel level nor a brightness from the
                    /// preset, unlike buttons 01 to 04.
                    /// </summary>
                    public struct BUTTON_05
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_06
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_07
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_08
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_09
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_10
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_11
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_12
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                }

                /// <summary>
                /// Same four-value shape as a button entry but kept outside CONSTANTCOLOR. In all
                /// six sets of the file the RPM entry is zero in every value.
                /// </summary>
                public struct RPM
                {
                    public const int RED = 0;
                    public const int GREEN = 0;
                    public const int BLUE = 0;
                    public const int BRIGHTNESS = 0;
                }
                /// <summary>
                /// Three priority levels, each with its own four values, all zero here. The members
                /// are declared in the order HIGHPRIO, LOWPRIO, MEDPRIO, but declaration order has
                /// no effect on constants. Any ranking between the levels comes from the code that
                /// reads them, not from this layout.
                /// </summary>
                public struct TELEMETRY
                {
                    public struct HIGHPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct LOWPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct MEDPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                }
            }
            /// <summary>
            /// Unlike GTSWX, every one of the twelve buttons in this set has a colour and
            /// brightness 12. Each channel here is either 0 or 15, which gives combinations such as
            /// 0/15/15 or 15/0/0 and no partial levels.
            /// </summary>
            public struct PBMR
            {
                public struct CONSTANTCOLOR
                {
                    /// <summary>
                    /// Red is 0 while green and blue are 15. BUTTON_02 and BUTTON_10 of this set
                    /// use the same triple, so three buttons share this colour.
                    /// </summary>
                    public struct BUTTON_01
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_02
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Only red is set. BUTTON_06 and BUTTON_09 repeat these numbers, so three
                    /// buttons of this set share this colour as well.
                    /// </summary>
                    public struct BUTTON_03
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Red and green at 15 with blue 0. BUTTON_12 of this set repeats the triple.
                    /// </summary>
                    public struct BUTTON_04
                    {
                        public const int RED = 15;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_05
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_06
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_07
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Red and blue at 15 with green 0. This is the only button in this set with
                    /// that combination.
                    /// </summary>
                    public struct BUTTON_08
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_09
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_10
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// The only entry in this set with all three channels at 15.
                    /// </summary>
                    public struct BUTTON_11
                    {
                        public const int RED = 15;
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_12
                    {
                        public const int RED = 15;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                }

                /// <summary>
                /// As in GTSWX, this RPM entry and all TELEMETRY levels below are zero. The three
                /// DEFAULT sets therefore differ only in their CONSTANTCOLOR values.
                /// </summary>
                public struct RPM
                {
                    public const int RED = 0;
                    public const int GREEN = 0;
                    public const int BLUE = 0;
                    public const int BRIGHTNESS = 0;
                }
                public struct TELEMETRY
                {
                    public struct HIGHPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct LOWPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct MEDPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                }
            }
            /// <summary>
            /// Besides 0 and 15, this set uses partial levels: 11 in BUTTON_02 and BUTTON_05, and 4
            /// in BUTTON_10. Its channels are therefore not limited to fully on or fully off.
            /// </summary>
            public struct PBMW
            {
                public struct CONSTANTCOLOR
                {
                    /// <summary>
                    /// All channels at 15. BUTTON_08 and BUTTON_12 of this set carry the same
                    /// numbers.
                    /// </summary>
                    public struct BUTTON_01
                    {
                        public const int RED = 15;
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Red 11, green 15, blue 0. BUTTON_05 swaps the two nonzero levels to red 15
                    /// and green 11, so the pair differ only in which channel holds 11.
                    /// </summary>
                    public struct BUTTON_02
                    {
                        public const int RED = 11;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_03
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_04
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_05
                    {
                        public const int RED = 15;
                        public const int GREEN = 11;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_06
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Blue is the only channel set. This is the one blue-only button among the
                    /// DEFAULT sets.
                    /// </summary>
                    public struct BUTTON_07
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_08
                    {
                        public const int RED = 15;
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_09
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// All three channels equal at 4. This keeps the same channel ratio as
                    /// BUTTON_01 and BUTTON_08, which are all 15, but at lower channel values,
                    /// while brightness stays at 12 like every other button in the set.
                    /// </summary>
                    public struct BUTTON_10
                    {
                        public const int RED = 4;
                        public const int GREEN = 4;
                        public const int BLUE = 4;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Red and blue at 15 with green 0, the same triple as BUTTON_08 of the DEFAULT
                    /// PBMR set.
                    /// </summary>
                    public struct BUTTON_11
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_12
                    {
                        public const int RED = 15;
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                }

                /// <summary>
                /// Zero in every value, like every RPM entry in the file.
                /// </summary>
                public struct RPM
                {
                    public const int RED = 0;
                    public const int GREEN = 0;
                    public const int BLUE = 0;
                    public const int BRIGHTNESS = 0;
                }
                public struct TELEMETRY
                {
                    public struct HIGHPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct LOWPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct MEDPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Second preset group, declared with the same sets, entry names and four-value shape as
        /// DEFAULT. Only the numbers in CONSTANTCOLOR differ between the groups, because every RPM
        /// and TELEMETRY entry in both groups is zero.
        /// </summary>
        public struct MOMO
        {
            /// <summary>
            /// As in the DEFAULT group, only buttons 01 to 04 carry a colour and 05 to 12 are
            /// zeros. Here, though, the four lit buttons use four different mixes instead of one
            /// repeated triple.
            /// </summary>
            public struct GTSWX
            {
                public struct CONSTANTCOLOR
                {
                    /// <summary>
                    /// Red 15, green 5, blue 0: one channel full, one partial and one off.
                    /// BUTTON_03 (5/0/15) and BUTTON_04 (0/15/5) follow the same full, partial and
                    /// off pattern on different channels.
                    /// </summary>
                    public struct BUTTON_01
                    {
                        public const int RED = 15; 
                        public const int GREEN = 5; 
                        public const int BLUE = 0; 
                        public const int BRIGHTNESS = 12; 
                    }
                    /// <summary>
                    /// Only red is set. This is the one button among the first four of this set
                    /// with a single channel.
                    /// </summary>
                    public struct BUTTON_02
                    {
                        public const int RED = 15; 
                        public const int GREEN = 0; 
                        public const int BLUE = 0; 
                        public const int BRIGHTNESS = 12; 
                    }
                    public struct BUTTON_03
                    {
                        public const int RED = 5; 
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_04
                    {
                        public const int RED = 0; 
                        public const int GREEN = 15;
                        public const int BLUE = 5;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Start of the eight all-zero entries of this set, at the same button
                    /// positions as the zero entries in the DEFAULT GTSWX set.
                    /// </summary>
                    public struct BUTTON_05
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_06
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_07
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_08
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_09
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_10
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_11
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct BUTTON_12
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                }

                /// <summary>
                /// Zero in every value.
                /// </summary>
                public struct RPM
                {
                    public const int RED = 0;
                    public const int GREEN = 0;
                    public const int BLUE = 0;
                    public const int BRIGHTNESS = 0;
                }
                /// <summary>
                /// All three priority levels are zero, as in the DEFAULT GTSWX set.
                /// </summary>
                public struct TELEMETRY
                {
                    public struct HIGHPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct LOWPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct MEDPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                }
            }
            /// <summary>
            /// All twelve buttons carry brightness 12. Besides 0 and 15, this set uses the
            /// intermediate channel levels 3, 4, 5, 7 and 9.
            /// </summary>
            public struct PBMR
            {
                public struct CONSTANTCOLOR
                {
                    /// <summary>
                    /// Blue only. BUTTON_02 keeps blue at 15 and adds green 7, and BUTTON_03 keeps
                    /// blue at 15 and adds red 5, so the first three buttons differ by one added
                    /// channel each.
                    /// </summary>
                    public struct BUTTON_01
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_02
                    {
                        public const int RED = 0;
                        public const int GREEN = 7;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_03
                    {
                        public const int RED = 5;
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Green 15 with blue 9. BUTTON_06 moves the partial level to red, giving
                    /// 9/15/0.
                    /// </summary>
                    public struct BUTTON_04
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 9;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Red and blue at 15 with green 0. This is the only button in this set with
                    /// two full channels.
                    /// </summary>
                    public struct BUTTON_05
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_06
                    {
                        public const int RED = 9;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Red 15, blue 0, green 4. BUTTON_08, BUTTON_11 and BUTTON_12 also keep red at
                    /// 15 and blue at 0, so these four differ only in green: 4, 3, 5 and 7 across
                    /// them.
                    /// </summary>
                    public struct BUTTON_07
                    {
                        public const int RED = 15;
                        public const int GREEN = 4;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_08
                    {
                        public const int RED = 15;
                        public const int GREEN = 3;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Red only. BUTTON_10, which follows, is green only.
                    /// </summary>
                    public struct BUTTON_09
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_10
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_11
                    {
                        public const int RED = 15;
                        public const int GREEN = 5;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_12
                    {
                        public const int RED = 15;
                        public const int GREEN = 7;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                }

                /// <summary>
                /// Zero in every value, like the other RPM entries.
                /// </summary>
                public struct RPM
                {
                    public const int RED = 0;
                    public const int GREEN = 0;
                    public const int BLUE = 0;
                    public const int BRIGHTNESS = 0;
                }
                public struct TELEMETRY
                {
                    public struct HIGHPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct LOWPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct MEDPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                }
            }
            /// <summary>
            /// Buttons 01 to 06 keep blue at 0 and step from green only to red only: red runs 0, 8,
            /// 15, 15, 15, 15 while green runs 15, 15, 11, 4, 2, 0. Buttons 07 to 09 hold blue at
            /// 15 while green rises 0, 8, 15. Buttons 10 to 12 hold green at 0 while red rises 5,
            /// 13, 15, and blue drops to 5 on the last button.
            /// </summary>
            public struct PBMW
            {
                public struct CONSTANTCOLOR
                {
                    /// <summary>
                    /// Green only, the starting point of the sequence through BUTTON_06.
                    /// </summary>
                    public struct BUTTON_01
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_02
                    {
                        public const int RED = 8;
                        public const int GREEN = 15;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_03
                    {
                        public const int RED = 15;
                        public const int GREEN = 11;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_04
                    {
                        public const int RED = 15;
                        public const int GREEN = 4;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_05
                    {
                        public const int RED = 15;
                        public const int GREEN = 2;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Red only, the end point of the first six-button sequence. BUTTON_07, which
                    /// follows, restarts from blue only.
                    /// </summary>
                    public struct BUTTON_06
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_07
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_08
                    {
                        public const int RED = 0;
                        public const int GREEN = 8;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_09
                    {
                        public const int RED = 0;
                        public const int GREEN = 15;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_10
                    {
                        public const int RED = 5;
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    public struct BUTTON_11
                    {
                        public const int RED = 13;
                        public const int GREEN = 0;
                        public const int BLUE = 15;
                        public const int BRIGHTNESS = 12;
                    }
                    /// <summary>
                    /// Red 15, blue 5, green 0. This is the only button in this set where blue is
                    /// nonzero but not the full 15.
                    /// </summary>
                    public struct BUTTON_12
                    {
                        public const int RED = 15;
                        public const int GREEN = 0;
                        public const int BLUE = 5;
                        public const int BRIGHTNESS = 12;
                    }
                }

                /// <summary>
                /// Zero in every value.
                /// </summary>
                public struct RPM
                {
                    public const int RED = 0;
                    public const int GREEN = 0;
                    public const int BLUE = 0;
                    public const int BRIGHTNESS = 0;
                }
                /// <summary>
                /// Last of the six TELEMETRY blocks. Like every other block, all three levels are
                /// zero, so a reader that picks a level by priority gets the same numbers whichever
                /// level it picks.
                /// </summary>
                public struct TELEMETRY
                {
                    public struct HIGHPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct LOWPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                    public struct MEDPRIO
                    {
                        public const int RED = 0;
                        public const int GREEN = 0;
                        public const int BLUE = 0;
                        public const int BRIGHTNESS = 0;
                    }
                }
            }
        }
    }
}
