/*
 * Keeps button LED settings for three layouts, BMW, BMR and GTSWX, as separate lists, and the
 * LastUsed string chooses which list the get and set helpers act on. GetCurrentButtonLeds hands
 * out the selected list itself, while SetCurrentButtonLeds and DeepCopy store or return deep
 * copies, so only the getter shares a list with its caller. SetFromVariant1 fills the profile from
 * a ProfileUpdater variant that has a single ButtonLeds list. That list becomes BMW, and the BMR
 * and GTSWX lists are built by overwriting its constant colors with one of four fixed tables,
 * picked by the main menu tab's MomoMode flag.
 */
using System.Collections.Generic;
using FeatureControl;

namespace ObriRio
{
    public class FPButtonLedProfile : ProfileBase, IDeepCopy<FPButtonLedProfile>
    {
        /// <summary>
        /// These raw rev LED bounds are copied unchanged by DeepCopy and replaced from the variant
        /// in SetFromVariant1.
        /// </summary>
        public uint MinRawRevLed = 1000;
        public uint MaxRawRevLed = 20000;
        public bool RawModeEnabled = false;
        public bool Enabled = false;
        /// <summary>
        /// Selects the active list: exactly "BMW" or "BMR" picks that list, and any other value,
        /// null included, picks GTSWX. The comparison is ordinal and case-sensitive, so "bmw"
        /// selects GTSWX.
        /// </summary>
        public string LastUsed = "BMW";
        /// <summary>
        /// Each list starts empty. The class's own setters replace these lists whole rather than
        /// edit them; only a caller holding the list returned by GetCurrentButtonLeds can change
        /// one in place.
        /// </summary>
        public List<FPButtonLed> ButtonLedsBMW = new List<FPButtonLed>();
        public List<FPButtonLed> ButtonLedsBMR = new List<FPButtonLed>();
        public List<FPButtonLed> ButtonLedsGTSWX = new List<FPButtonLed>();

        /// <summary>
        /// Scalars and the string are copied by value, strings being immutable. Each of the three
        /// lists goes through its own DeepCopy, so the copy and the source share no list.
        /// </summary>
        public FPButtonLedProfile DeepCopy()
        {
            var copy = new FPButtonLedProfile
            {
                MinRawRevLed = MinRawRevLed,
                MaxRawRevLed = MaxRawRevLed,
                RawModeEnabled = RawModeEnabled,
                Enabled = Enabled,
                LastUsed = LastUsed,
                ButtonLedsBMW = ButtonLedsBMW.DeepCopy(),
                ButtonLedsBMR = ButtonLedsBMR.DeepCopy(),
                ButtonLedsGTSWX = ButtonLedsGTSWX.DeepCopy(),
            };
            return copy;
        }

        /// <summary>
        /// Returns the stored list by reference, not a copy, so adding to or editing the result
        /// changes this profile. For example, LastUsed "BMR" returns ButtonLedsBMR itself.
        /// </summary>
        public List<FPButtonLed> GetCurrentButtonLeds()
        {
            if (LastUsed == "BMW")
            {
                return ButtonLedsBMW;
            }
            else if (LastUsed == "BMR")
            {
                return ButtonLedsBMR;
            }
            else
            {
                // Reached for "GTSWX" and also for any unrecognised or null LastUsed.
                return ButtonLedsGTSWX;
            }

        }

        /// <summary>
        /// Stores a deep copy of Leds in the list LastUsed selects, so later edits to the caller's
        /// list do not reach the profile, and the other two lists are untouched. Set LastUsed
        /// before calling to write a different layout.
        /// </summary>
        public void SetCurrentButtonLeds(List<FPButtonLed> Leds)
        {
            if (LastUsed == "BMW")
            {
                ButtonLedsBMW = Leds.DeepCopy();
            }
            else if (LastUsed == "BMR")
            {
                ButtonLedsBMR = Leds.DeepCopy();
            }
            else
            {
                // Same fallback as the getter: an unrecognised LastUsed writes the GTSWX list.
                ButtonLedsGTSWX = Leds.DeepCopy();
            }

        }

        /// <summary>
        /// Collects each button's ConstantColor from the active list, in button order, and an empty
        /// active list yields an empty result. The returned list is new, so adding to or removing
        /// from it does not change the profile.
        /// </summary>
        public List<FPButtonLedColor> GetConstantColor()

        {
            var ConstantColors = new List<FPButtonLedColor>();
            
            foreach (var ButtonLeds in GetCurrentButtonLeds())
            {
                // Each button contributes exactly one entry, so the result has as many items as
                // the active list.
                ConstantColors.Add(ButtonLeds.ConstantColor);
            }

            return ConstantColors;
        }



        /// <summary>
        /// Rebuilds all three layouts from a variant that holds one ButtonLeds list and leaves
        /// LastUsed on BMW. The order of the steps below matters, because every table is written
        /// into the same variant list.
        /// </summary>
        public void SetFromVariant1(ProfileUpdater.FPButtonLedProfileVariant1 variant1)
        {
            #region Set Default Color Schemes
            // Both locals are reassigned to variant1 itself just below, so the objects created
            // here are dropped and the default setters overwrite the colors in variant1's own
            // ButtonLeds.
            var pbmrLeds = new ProfileUpdater.FPButtonLedProfileVariant1();
            var gtswxLeds = new ProfileUpdater.FPButtonLedProfileVariant1();

            pbmrLeds = variant1;
            gtswxLeds = variant1;
            #endregion

            // Scalar settings come straight from the variant, and LastUsed is forced to BMW
            // whatever the profile held before.
            MinRawRevLed = variant1.MinRawRevLed;
            MaxRawRevLed = variant1.MaxRawRevLed;
            RawModeEnabled = variant1.RawModeEnabled;
            Enabled = variant1.Enabled;
            LastUsed = "BMW";
            // The BMW list is copied before any default setter runs, so it keeps the variant's
            // incoming colors. Moving this line below the setters would give BMW the overwritten
            // colors.
            ButtonLedsBMW = variant1.ButtonLeds.DeepCopy();
            // MomoMode is read from the main menu tab's static Instance when this runs, so
            // Instance must already be set or this access throws.
            if (PCUiUserControlTabMainMenu.Instance.MomoMode == false)
            {
                SetPbmrDefault(pbmrLeds);
            }
            else 
            {
                SetPbmrDefaultMoMo(pbmrLeds);
            }
            
            // This copy captures the BMR colors. The GTSWX setter that follows writes into the
            // same variant list, so this copy must come before it.
            ButtonLedsBMR = pbmrLeds.ButtonLeds.DeepCopy();
            if (PCUiUserControlTabMainMenu.Instance.MomoMode == false)
            {
                SetGtswxDefault(gtswxLeds);
            }
            else 
            {
                SetGtswxDefaultMoMo(gtswxLeds);
            }
            // Afterwards variant1.ButtonLeds is left holding the GTSWX colors. Each setter writes
            // red, green, blue and brightness for all twelve entries, so the GTSWX result does not
            // depend on the BMR table written earlier.
            ButtonLedsGTSWX = gtswxLeds.ButtonLeds.DeepCopy();
        }



        /// <summary>
        /// Writes the non-MomoMode BMR table into entries 0 to 11: every entry gets brightness 12
        /// with channels of 0 or 15, for example entry 0 gets red 0, green 15, blue 15. ButtonLeds
        /// needs at least twelve entries or the indexing throws, and entries past the twelfth keep
        /// their colors.
        /// </summary>
        private void SetPbmrDefault(ProfileUpdater.FPButtonLedProfileVariant1 PbmrLeds)
        {
            #region Set Default Color Scheme for PBMR by looking how the Baseboard removes LEDs
            //B1
            PbmrLeds.ButtonLeds[0].ConstantColor.Red = 0;
            // The B labels count from 1 and the index from 0, so B1 is entry 0 and B12 is entry
            // 11.
            PbmrLeds.ButtonLeds[0].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[0].ConstantColor.Blue = 15;
            PbmrLeds.ButtonLeds[0].ConstantColor.Brigthness = 12;

            //B2
            PbmrLeds.ButtonLeds[1].ConstantColor.Red = 0;
            PbmrLeds.ButtonLeds[1].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[1].ConstantColor.Blue = 15;
            PbmrLeds.ButtonLeds[1].ConstantColor.Brigthness = 12;

            //B3
            PbmrLeds.ButtonLeds[2].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[2].ConstantColor.Green = 0;
            PbmrLeds.ButtonLeds[2].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[2].ConstantColor.Brigthness = 12;


            //B4
            PbmrLeds.ButtonLeds[3].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[3].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[3].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[3].ConstantColor.Brigthness = 12;


            //B5
            PbmrLeds.ButtonLeds[4].ConstantColor.Red = 0;
            PbmrLeds.ButtonLeds[4].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[4].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[4].ConstantColor.Brigthness = 12;


            //B6
            PbmrLeds.ButtonLeds[5].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[5].ConstantColor.Green = 0;
            PbmrLeds.ButtonLeds[5].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[5].ConstantColor.Brigthness = 12;

            //B7
            PbmrLeds.ButtonLeds[6].ConstantColor.Red = 0;
            PbmrLeds.ButtonLeds[6].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[6].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[6].ConstantColor.Brigthness = 12;


            //B8
            PbmrLeds.ButtonLeds[7].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[7].ConstantColor.Green = 0;
            PbmrLeds.ButtonLeds[7].ConstantColor.Blue = 15;
            PbmrLeds.ButtonLeds[7].ConstantColor.Brigthness = 12;


            //B9
            PbmrLeds.ButtonLeds[8].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[8].ConstantColor.Green = 0;
            PbmrLeds.ButtonLeds[8].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[8].ConstantColor.Brigthness = 12;



            //B10
            PbmrLeds.ButtonLeds[9].ConstantColor.Red = 0;
            PbmrLeds.ButtonLeds[9].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[9].ConstantColor.Blue = 15;
            PbmrLeds.ButtonLeds[9].ConstantColor.Brigthness = 12;



            //B11
            PbmrLeds.ButtonLeds[10].ConstantColor.Red = 15;
            // B11 is the only entry in this table with all three channels at 15.
            PbmrLeds.ButtonLeds[10].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[10].ConstantColor.Blue = 15;
            PbmrLeds.ButtonLeds[10].ConstantColor.Brigthness = 12;


            //B12
            PbmrLeds.ButtonLeds[11].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[11].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[11].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[11].ConstantColor.Brigthness = 12;

            #endregion
        }


        /// <summary>
        /// Writes the non-MomoMode GTSWX table: entries 0 to 3 get red, green and blue 15 at
        /// brightness 12, and entries 4 to 11 get all four values set to 0. As with the BMR table,
        /// ButtonLeds needs at least twelve entries.
        /// </summary>
        private void SetGtswxDefault(ProfileUpdater.FPButtonLedProfileVariant1 GtswxLeds)
        {
            #region Set Default Color Scheme for GTSWX by looking how the Baseboard removes LEDs
            //B1
            GtswxLeds.ButtonLeds[0].ConstantColor.Red = 15;
            GtswxLeds.ButtonLeds[0].ConstantColor.Green = 15;
            GtswxLeds.ButtonLeds[0].ConstantColor.Blue = 15;
            GtswxLeds.ButtonLeds[0].ConstantColor.Brigthness = 12;

            //B2
            GtswxLeds.ButtonLeds[1].ConstantColor.Red = 15;
            GtswxLeds.ButtonLeds[1].ConstantColor.Green = 15;
            GtswxLeds.ButtonLeds[1].ConstantColor.Blue = 15;
            GtswxLeds.ButtonLeds[1].ConstantColor.Brigthness = 12;

            //B3
            GtswxLeds.ButtonLeds[2].ConstantColor.Red = 15;
            GtswxLeds.ButtonLeds[2].ConstantColor.Green = 15;
            GtswxLeds.ButtonLeds[2].ConstantColor.Blue = 15;
            GtswxLeds.ButtonLeds[2].ConstantColor.Brigthness = 12;


            //B4
            GtswxLeds.ButtonLeds[3].ConstantColor.Red = 15;
            GtswxLeds.ButtonLeds[3].ConstantColor.Green = 15;
            GtswxLeds.ButtonLeds[3].ConstantColor.Blue = 15;
            GtswxLeds.ButtonLeds[3].ConstantColor.Brigthness = 12;


            //B5
            GtswxLeds.ButtonLeds[4].ConstantColor.Red = 0;
            // From here to the end, every entry is zeroed, brightness included, so B5 to B12 start
            // with all four values at 0 in this layout.
            GtswxLeds.ButtonLeds[4].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[4].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[4].ConstantColor.Brigthness = 0;


            //B6
            GtswxLeds.ButtonLeds[5].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[5].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[5].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[5].ConstantColor.Brigthness = 0;

            //B7
            GtswxLeds.ButtonLeds[6].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[6].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[6].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[6].ConstantColor.Brigthness = 0;


            //B8
            GtswxLeds.ButtonLeds[7].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[7].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[7].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[7].ConstantColor.Brigthness = 0;


            //B9
            GtswxLeds.ButtonLeds[8].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[8].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[8].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[8].ConstantColor.Brigthness = 0;




            //B10
            GtswxLeds.ButtonLeds[9].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[9].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[9].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[9].ConstantColor.Brigthness = 0;



            //B11
            GtswxLeds.ButtonLeds[10].ConstantColor.Red= 0;
            GtswxLeds.ButtonLeds[10].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[10].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[10].ConstantColor.Brigthness =0;


            //B12
            GtswxLeds.ButtonLeds[11].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[11].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[11].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[11].ConstantColor.Brigthness = 0;
            #endregion
        }

        /// <summary>
        /// This MomoMode BMR table again gives all twelve entries brightness 12. It mixes in
        /// channel levels such as 3, 4, 5, 7 and 9 alongside 0 and 15, for example entry 1 gets red
        /// 0, green 7, blue 15.
        /// </summary>
        private void SetPbmrDefaultMoMo(ProfileUpdater.FPButtonLedProfileVariant1 PbmrLeds)
        {
            #region Set Default Color Scheme for PBMR by looking how the Baseboard removes LEDs
            //B1
            PbmrLeds.ButtonLeds[0].ConstantColor.Red = 0;
            PbmrLeds.ButtonLeds[0].ConstantColor.Green = 0;
            PbmrLeds.ButtonLeds[0].ConstantColor.Blue = 15;
            PbmrLeds.ButtonLeds[0].ConstantColor.Brigthness = 12;

            //B2
            PbmrLeds.ButtonLeds[1].ConstantColor.Red = 0;
            PbmrLeds.ButtonLeds[1].ConstantColor.Green = 7;
            PbmrLeds.ButtonLeds[1].ConstantColor.Blue = 15;
            PbmrLeds.ButtonLeds[1].ConstantColor.Brigthness = 12;

            //B3
            PbmrLeds.ButtonLeds[2].ConstantColor.Red = 5;
            PbmrLeds.ButtonLeds[2].ConstantColor.Green = 0;
            PbmrLeds.ButtonLeds[2].ConstantColor.Blue = 15;
            PbmrLeds.ButtonLeds[2].ConstantColor.Brigthness = 12;


            //B4
            PbmrLeds.ButtonLeds[3].ConstantColor.Red = 0;
            PbmrLeds.ButtonLeds[3].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[3].ConstantColor.Blue = 9;
            PbmrLeds.ButtonLeds[3].ConstantColor.Brigthness = 12;


            //B5
            PbmrLeds.ButtonLeds[4].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[4].ConstantColor.Green = 0;
            PbmrLeds.ButtonLeds[4].ConstantColor.Blue = 15;
            PbmrLeds.ButtonLeds[4].ConstantColor.Brigthness = 12;


            //B6
            PbmrLeds.ButtonLeds[5].ConstantColor.Red = 9;
            PbmrLeds.ButtonLeds[5].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[5].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[5].ConstantColor.Brigthness = 12;

            //B7
            PbmrLeds.ButtonLeds[6].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[6].ConstantColor.Green = 4;
            PbmrLeds.ButtonLeds[6].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[6].ConstantColor.Brigthness = 12;


            //B8
            PbmrLeds.ButtonLeds[7].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[7].ConstantColor.Green = 3;
            PbmrLeds.ButtonLeds[7].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[7].ConstantColor.Brigthness = 12;


            //B9
            PbmrLeds.ButtonLeds[8].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[8].ConstantColor.Green = 0;
            PbmrLeds.ButtonLeds[8].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[8].ConstantColor.Brigthness = 12;



            //B10
            PbmrLeds.ButtonLeds[9].ConstantColor.Red = 0;
            PbmrLeds.ButtonLeds[9].ConstantColor.Green = 15;
            PbmrLeds.ButtonLeds[9].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[9].ConstantColor.Brigthness = 12;



            //B11
            PbmrLeds.ButtonLeds[10].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[10].ConstantColor.Green = 5;
            PbmrLeds.ButtonLeds[10].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[10].ConstantColor.Brigthness =12;


            //B12
            PbmrLeds.ButtonLeds[11].ConstantColor.Red = 15;
            PbmrLeds.ButtonLeds[11].ConstantColor.Green = 7;
            PbmrLeds.ButtonLeds[11].ConstantColor.Blue = 0;
            PbmrLeds.ButtonLeds[11].ConstantColor.Brigthness = 12;
            #endregion


        }



        /// <summary>
        /// This MomoMode GTSWX table gives entries 0 to 3 individual colors at brightness 12, for
        /// example entry 0 gets red 15, green 5, blue 0. Entries 4 to 11 are zeroed just as in
        /// SetGtswxDefault.
        /// </summary>
        private void SetGtswxDefaultMoMo(ProfileUpdater.FPButtonLedProfileVariant1 GtswxLeds)
        {
            #region Set Default Color Scheme for GTSWX by looking how the Baseboard removes LEDs
            //B1
            GtswxLeds.ButtonLeds[0].ConstantColor.Red = 15;
            GtswxLeds.ButtonLeds[0].ConstantColor.Green = 5;
            GtswxLeds.ButtonLeds[0].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[0].ConstantColor.Brigthness = 12;

            //B2
            GtswxLeds.ButtonLeds[1].ConstantColor.Red = 15;
            GtswxLeds.ButtonLeds[1].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[1].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[1].ConstantColor.Brigthness = 12;

            //B3
            GtswxLeds.ButtonLeds[2].ConstantColor.Red = 5;
            GtswxLeds.ButtonLeds[2].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[2].ConstantColor.Blue = 15;
            GtswxLeds.ButtonLeds[2].ConstantColor.Brigthness = 12;


            //B4
            GtswxLeds.ButtonLeds[3].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[3].ConstantColor.Green = 15;
            GtswxLeds.ButtonLeds[3].ConstantColor.Blue = 5;
            GtswxLeds.ButtonLeds[3].ConstantColor.Brigthness = 12;


            //B5
            GtswxLeds.ButtonLeds[4].ConstantColor.Red = 0;
            // Zeroing starts here and matches the non-MomoMode GTSWX table from entry 4 on.
            GtswxLeds.ButtonLeds[4].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[4].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[4].ConstantColor.Brigthness = 0;


            //B6
            GtswxLeds.ButtonLeds[5].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[5].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[5].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[5].ConstantColor.Brigthness = 0;

            //B7
            GtswxLeds.ButtonLeds[6].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[6].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[6].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[6].ConstantColor.Brigthness = 0;


            //B8
            GtswxLeds.ButtonLeds[7].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[7].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[7].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[7].ConstantColor.Brigthness = 0;


            //B9
            GtswxLeds.ButtonLeds[8].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[8].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[8].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[8].ConstantColor.Brigthness = 0;




            //B10
            GtswxLeds.ButtonLeds[9].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[9].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[9].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[9].ConstantColor.Brigthness = 0;



            //B11
            GtswxLeds.ButtonLeds[10].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[10].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[10].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[10].ConstantColor.Brigthness = 0;


            //B12
            GtswxLeds.ButtonLeds[11].ConstantColor.Red = 0;
            GtswxLeds.ButtonLeds[11].ConstantColor.Green = 0;
            GtswxLeds.ButtonLeds[11].ConstantColor.Blue = 0;
            GtswxLeds.ButtonLeds[11].ConstantColor.Brigthness = 0;
            #endregion
        }

    }

}
