/*
 * Turns a RevLedProfile into the forms other layers use. SyncWithRevLedPropertys copies mode
 * flags, RPM bounds and per-gear flash thresholds into an existing DisplayLedProfile. The four
 * ...ViewModelGet methods each build a new PCLedControlBindingValueContainer of keyed binding
 * values, one per view: percentage or raw thresholds, for either the default gear or a selected
 * forward gear. FromRevLedGearProperty converts one gear profile for the sync path, and
 * ColorStripSet and ColorStripGet2 move nine LED colour indices between a LedColorStrip and a
 * PCLedRevAndFlagControlBindingValue. No state is kept between calls: data flows from the profile
 * argument into a returned or mutated object.
 */
namespace ObriRio
{
    using FeatureControl;
    using System.Collections.Generic;

    /// <summary>
    /// Stateless helpers: two are extension methods on PCLedRevAndFlagControlBindingValue, and the
    /// rest are plain static converters called with a profile argument.
    /// </summary>
    public static class PCViewModelRevLEDModelConverter
    {
        /// <summary>
        /// Writes into the ShiftBracketsItem of the profile it receives and returns that same
        /// instance, so the caller sees the change through both references. The forward and
        /// backward gear lists are rebuilt on every call and replace whatever lists were there
        /// before.
        /// </summary>
        public static DisplayLedProfile SyncWithRevLedPropertys(DisplayLedProfile CurrentDisplayLedPropertys, RevLedProfile RevLedPropertys)
        {
            CurrentDisplayLedPropertys.ShiftBracketsItem.IsRawEnabled = RevLedPropertys.IsInRawMode;
            CurrentDisplayLedPropertys.ShiftBracketsItem.IsPerGearMode = RevLedPropertys.IsPerGearMode;
            // The default gear goes through the same conversion as the listed gears, so a null
            // default yields an item with only its constructor defaults.
            CurrentDisplayLedPropertys.ShiftBracketsItem.GearDefault = FromRevLedGearProperty(RevLedPropertys.RevLedGearDefault);
            CurrentDisplayLedPropertys.ShiftBracketsItem.MaxRPMUI = RevLedPropertys.MaxRPMUI;
            CurrentDisplayLedPropertys.ShiftBracketsItem.MinRPMUI = RevLedPropertys.MinRPMUI;
            List<ShiftBracketsGearItem> gearsFawrds = new List<ShiftBracketsGearItem>();
            List<ShiftBracketsGearItem> gearsBackwards = new List<ShiftBracketsGearItem>();
            // Forward gears are fetched with indices 0 up to ForwardGearsCount - 1. With a count
            // of 0 the list stays empty, but it is still assigned below.
            for(int i = 0; i < RevLedPropertys.ForwardGearsCount; i++)
            {
                gearsFawrds.Add(FromRevLedGearProperty(RevLedPropertys.RPMGearProfileGet(i, false)));
            }
            for(int j = 0; j< RevLedPropertys.BackwardGearsCount; j++)
            {
                // Backward gears use negative indices starting at -1. With BackwardGearsCount of 2
                // the loop asks for -1 and then -2, so list position 0 holds gear -1 and position
                // 1 holds gear -2.
                gearsBackwards.Add(FromRevLedGearProperty(RevLedPropertys.RPMGearProfileGet(-(j+1), false)));
            }
            // New lists are assigned rather than appended to, so gear entries left from an earlier
            // sync are dropped.
            CurrentDisplayLedPropertys.ShiftBracketsItem.GearsForward = gearsFawrds;
            CurrentDisplayLedPropertys.ShiftBracketsItem.GearsBackward = gearsBackwards;
            return CurrentDisplayLedPropertys;
        }

        /// <summary>
        /// Converts one gear profile into a new ShiftBracketsGearItem that carries only the flash
        /// thresholds; LED thresholds and colours are not copied. A null input gives an item whose
        /// flash fields keep their defaults.
        /// </summary>
        public static ShiftBracketsGearItem FromRevLedGearProperty(RevLedGearProfile GearProperty)
        {
            ShiftBracketsGearItem item = new ShiftBracketsGearItem();
            if (GearProperty != null)
            {
                item.FlashPercentage = GearProperty.RPMFlashPercentageThreshold;
                // The percentage is copied as is, while the raw threshold needs an explicit cast
                // to uint before assignment.
                item.FlashRaw = (uint)GearProperty.RPMFlashRawThreshold;
            }
            return item;
        }



        /// <summary>
        /// Reads the nine colour indices of the binding value into a new nine-slot strip, with
        /// LedColorIndex1 in slot 0 and LedColorIndex9 in slot 8. It uses the same slot-to-property
        /// mapping as ColorStripSet, in the other direction.
        /// </summary>
        public static LedColorStrip ColorStripGet2(this PCLedRevAndFlagControlBindingValue RevLedAndFlagValue)
        {
            LedColorStrip colors = new LedColorStrip(9);
            colors.LedColorSet(0, new LedColor(RevLedAndFlagValue.LedColorIndex1));
            colors.LedColorSet(1, new LedColor(RevLedAndFlagValue.LedColorIndex2));
            colors.LedColorSet(2, new LedColor(RevLedAndFlagValue.LedColorIndex3));
            colors.LedColorSet(3, new LedColor(RevLedAndFlagValue.LedColorIndex4));
            colors.LedColorSet(4, new LedColor(RevLedAndFlagValue.LedColorIndex5));
            colors.LedColorSet(5, new LedColor(RevLedAndFlagValue.LedColorIndex6));
            colors.LedColorSet(6, new LedColor(RevLedAndFlagValue.LedColorIndex7));
            colors.LedColorSet(7, new LedColor(RevLedAndFlagValue.LedColorIndex8));
            colors.LedColorSet(8, new LedColor(RevLedAndFlagValue.LedColorIndex9));
            return colors;
        }
        /// <summary>
        /// Copies slots 0 through 8 of the strip into LedColorIndex1 through LedColorIndex9 and
        /// overwrites all nine, so the strip must provide at least nine slots. It is declared as an
        /// extension, but the builders below call it in static form.
        /// </summary>
        public static void ColorStripSet(this PCLedRevAndFlagControlBindingValue RevLedAndFlagValue, LedColorStrip colour)
        {
            RevLedAndFlagValue.LedColorIndex1 = colour.LedColorGet(0).ColorIndex;
            RevLedAndFlagValue.LedColorIndex2 = colour.LedColorGet(1).ColorIndex;
            RevLedAndFlagValue.LedColorIndex3 = colour.LedColorGet(2).ColorIndex;
            RevLedAndFlagValue.LedColorIndex4 = colour.LedColorGet(3).ColorIndex;
            RevLedAndFlagValue.LedColorIndex5 = colour.LedColorGet(4).ColorIndex;
            RevLedAndFlagValue.LedColorIndex6 = colour.LedColorGet(5).ColorIndex;
            RevLedAndFlagValue.LedColorIndex7 = colour.LedColorGet(6).ColorIndex;
            RevLedAndFlagValue.LedColorIndex8 = colour.LedColorGet(7).ColorIndex;
            RevLedAndFlagValue.LedColorIndex9 = colour.LedColorGet(8).ColorIndex;
        }

        /// <summary>
        /// Builds the container for the percentage view of the default gear and returns null for a
        /// null profile, so callers must check the result. Entries are: four header values, an RPM
        /// colour group with eleven sliders, three colour groups for flash, pit lane and pit
        /// limiter, and a raw-mode flag.
        /// </summary>
        public static PCLedControlBindingValueContainer RevLedViewModelGet(RevLedProfile Profile, string Name)
        {
            if (Profile == null)
                return null;
            // Name only labels the container; every key inside is fixed, so containers built for
            // different names hold the same keys.
            PCLedControlBindingValueContainer cont = new PCLedControlBindingValueContainer(Name);
            // The four header entries are identical in all four builders, and GetType on each
            // property records its runtime type for the binding.
            cont["REV_LED_ENABLED"] = new ControlBindingValue(Profile.IsEnabled, Profile.IsEnabled.GetType(), "", "", "Enable  ", CBVDisplayType.TOGGLE, 0);
            cont["REV_LED_SUPPORTED"] = new ControlBindingValue(Profile.IsSupported, Profile.IsSupported.GetType(), "", "", "Supported  ", CBVDisplayType.TOGGLE, 0);
            cont["PER_GEAR_ENABLED"] = new ControlBindingValue(Profile.IsPerGearMode, Profile.IsPerGearMode.GetType(), "", "", "Enable  ", CBVDisplayType.PER_GEAR, 0);
            cont["REV_LED_BRIGHTNESS"] = new ControlBindingValue(Profile.Brightness, Profile.Brightness.GetType(), "", "", "Brightness", CBVDisplayType.PERCENTAGE, 0);

            //Rev LED RPM Leds
            PCLedRevAndFlagControlBindingValue RpmControlGroup = new PCLedRevAndFlagControlBindingValue("Rpm", "RPM", "", "", true, "", 0, false, null, 0, true);
            // The RPM group takes its nine colours from the default gear's percentage strip, not
            // from any forward gear.
            ColorStripSet(RpmControlGroup, Profile.RevLedGearDefault.ColorPerecentage);
            cont["Rpm"] = RpmControlGroup;
            // index numbers the sliders in the order they are added: LED1 to LED9 get 0 to 8,
            // Flash gets 9 and Interval gets 10.
            int index = 0;
            // Thresholds come from RPMPercentageThreshold positions 0 through 8, so that array
            // must hold at least nine values.
            cont.TryAdd("RpmSlider1", new ControlBindingValue(Profile.RevLedGearDefault.RPMPercentageThreshold[0], typeof(double), "", "", "LED1", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider2", new ControlBindingValue(Profile.RevLedGearDefault.RPMPercentageThreshold[1], typeof(double), "", "", "LED2", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider3", new ControlBindingValue(Profile.RevLedGearDefault.RPMPercentageThreshold[2], typeof(double), "", "", "LED3", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider4", new ControlBindingValue(Profile.RevLedGearDefault.RPMPercentageThreshold[3], typeof(double), "", "", "LED4", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider5", new ControlBindingValue(Profile.RevLedGearDefault.RPMPercentageThreshold[4], typeof(double), "", "", "LED5", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider6", new ControlBindingValue(Profile.RevLedGearDefault.RPMPercentageThreshold[5], typeof(double), "", "", "LED6", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider7", new ControlBindingValue(Profile.RevLedGearDefault.RPMPercentageThreshold[6], typeof(double), "", "", "LED7", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider8", new ControlBindingValue(Profile.RevLedGearDefault.RPMPercentageThreshold[7], typeof(double), "", "", "LED8", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider9", new ControlBindingValue(Profile.RevLedGearDefault.RPMPercentageThreshold[8], typeof(double), "", "", "LED9", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            // The flash slider is typed double like the LED sliders, while the interval after it
            // is typed int and shown with RPM_INTERVAL.
            cont.TryAdd("RpmSliderFlash", new ControlBindingValue(Profile.RevLedGearDefault.RPMFlashPercentageThreshold, typeof(double), "RpmSliderFlash", "", "Flash", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            // This entry must exist before the flash group is built, because that group later
            // reads its Interval from it through IntValue.
            cont.TryAdd("RpmSliderFlashIntervall", new ControlBindingValue(Profile.RevLedGearDefault.PeriodFlashPercentage, typeof(int), "RpmSliderFlashIntervall", "", "Interval", CBVDisplayType.RPM_INTERVAL, "", "", null, index++));
            
            //Rev LED Flash Colours
            PCLedRevAndFlagControlBindingValue RevLedFlash_disabled_CBV = new PCLedRevAndFlagControlBindingValue("RevLedFlash", "RPM Flash", "", "", true, true, "", 3, false, null, 0, true);
            // Flash colours come from the profile-wide FlashColorStrip and do not depend on any
            // gear.
            ColorStripSet(RevLedFlash_disabled_CBV, Profile.FlashColorStrip);
            // IsDisabled is the negation of the profile flag, so an enabled flash appears as not
            // disabled.
            RevLedFlash_disabled_CBV.IsDisabled = !Profile.IsFlashEnabled;
            // The flash interval comes from the slider entry rather than directly from the
            // profile, so the group and the slider start from the same value.
            RevLedFlash_disabled_CBV.Interval = cont["RpmSliderFlashIntervall"].IntValue;
            cont["RevLedFlash"] = RevLedFlash_disabled_CBV;

            //Rev LED Pitlane Colours
            PCLedRevAndFlagControlBindingValue Pitlane_disabled_CBV = new PCLedRevAndFlagControlBindingValue("IsInPit", "Pitlane", "", "", true, true, "", 1, false, null, 0, true);
            ColorStripSet(Pitlane_disabled_CBV, Profile.PitLaneColorStrip);
            Pitlane_disabled_CBV.IsDisabled = !Profile.IsPitLaneEnabled;
            // The pit lane and pit limiter groups take their intervals straight from the profile,
            // since no slider entry exists for them.
            Pitlane_disabled_CBV.Interval = Profile.PitLaneInterval;
            cont["IsInPit"] = Pitlane_disabled_CBV;

            //Rev LED Pit Limiter Colours
            PCLedRevAndFlagControlBindingValue PitLimiter_disabled_CBV = new PCLedRevAndFlagControlBindingValue("IsPitLimiterOn", "Pit Limiter", "", "", true, true, "", 2, false, null, 0, true);
            ColorStripSet(PitLimiter_disabled_CBV, Profile.PitLimiterColorStrip);
            PitLimiter_disabled_CBV.IsDisabled = !Profile.IsPitLimiterEnabled;
            PitLimiter_disabled_CBV.Interval = Profile.PitLimiterInterval;
            cont["IsPitLimiterOn"] = PitLimiter_disabled_CBV;

            // The raw-mode flag uses the short constructor with an empty label and no display
            // type, and it is added last.
            cont["REV_LED_RAW_ENABLED"] = new ControlBindingValue(Profile.IsInRawMode, Profile.IsInRawMode.GetType(), "", "", "");
            return cont;
        }
        /// <summary>
        /// Same layout as RevLedViewModelGet, except that the RPM group and its sliders come from
        /// one forward gear instead of the default gear. The flash, pit lane and pit limiter groups
        /// still use profile-wide values.
        /// </summary>
        public static PCLedControlBindingValueContainer RevLedPerGearViewModelGet(RevLedProfile Profile, string Name)
        {
            if (Profile == null)
                return null;
            PCLedControlBindingValueContainer cont = new PCLedControlBindingValueContainer(Name);
            cont["REV_LED_ENABLED"] = new ControlBindingValue(Profile.IsEnabled, Profile.IsEnabled.GetType(), "", "", "Enable  ", CBVDisplayType.TOGGLE, 0);
            cont["REV_LED_SUPPORTED"] = new ControlBindingValue(Profile.IsSupported, Profile.IsSupported.GetType(), "", "", "Supported  ", CBVDisplayType.TOGGLE, 0);
            cont["PER_GEAR_ENABLED"] = new ControlBindingValue(Profile.IsPerGearMode, Profile.IsPerGearMode.GetType(), "", "", "Enable  ", CBVDisplayType.PER_GEAR, 0);
            cont["REV_LED_BRIGHTNESS"] = new ControlBindingValue(Profile.Brightness, Profile.Brightness.GetType(), "", "", "Brightness", CBVDisplayType.PERCENTAGE, 0);

            //Rev LED RPM Leds
            PCLedRevAndFlagControlBindingValue RpmControlGroup = new PCLedRevAndFlagControlBindingValue("Rpm", "RPM", "", "", true, "", 0, false, null, 0, true);
            int i = 0;
            // Picks the forward gear at position 1 when the list has two or more entries, and
            // position 0 otherwise. With six forward gears i is 1; with one gear i is 0. The list
            // needs at least one entry for the reads below.
            if(Profile.RevLedGearsForward.Count > 1)
            {
                i = 1;
            }
            // The colours come from the selected gear's percentage strip, so they change with the
            // gear choice above.
            ColorStripSet(RpmControlGroup, Profile.RevLedGearsForward[i].ColorPerecentage);
            cont["Rpm"] = RpmControlGroup;
            int index = 0;
            cont.TryAdd("RpmSlider1", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMPercentageThreshold[0], typeof(double), "", "", "LED1", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider2", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMPercentageThreshold[1], typeof(double), "", "", "LED2", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider3", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMPercentageThreshold[2], typeof(double), "", "", "LED3", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider4", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMPercentageThreshold[3], typeof(double), "", "", "LED4", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider5", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMPercentageThreshold[4], typeof(double), "", "", "LED5", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider6", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMPercentageThreshold[5], typeof(double), "", "", "LED6", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider7", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMPercentageThreshold[6], typeof(double), "", "", "LED7", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider8", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMPercentageThreshold[7], typeof(double), "", "", "LED8", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSlider9", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMPercentageThreshold[8], typeof(double), "", "", "LED9", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            cont.TryAdd("RpmSliderFlash", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMFlashPercentageThreshold, typeof(double), "RpmSliderFlash", "", "Flash", CBVDisplayType.RPM_PERCENTAGE, "", "", null, index++));
            // The interval comes from the selected gear's PeriodFlashPercentage, and the flash
            // group below copies it.
            cont.TryAdd("RpmSliderFlashIntervall", new ControlBindingValue(Profile.RevLedGearsForward[i].PeriodFlashPercentage, typeof(int), "RpmSliderFlashIntervall", "", "Interval", CBVDisplayType.RPM_INTERVAL, "", "", null, index++));

            //Rev LED Flash Colours
            PCLedRevAndFlagControlBindingValue RevLedFlash_disabled_CBV = new PCLedRevAndFlagControlBindingValue("RevLedFlash", "RPM Flash", "", "", true, true, "", 3, false, null, 0, true);
            ColorStripSet(RevLedFlash_disabled_CBV, Profile.FlashColorStrip);
            RevLedFlash_disabled_CBV.IsDisabled = !Profile.IsFlashEnabled;
            // As in the default-gear view, the flash interval mirrors the interval slider, which
            // here holds the selected gear's value.
            RevLedFlash_disabled_CBV.Interval = cont["RpmSliderFlashIntervall"].IntValue;
            cont["RevLedFlash"] = RevLedFlash_disabled_CBV;

            //Rev LED Pitlane Colours
            PCLedRevAndFlagControlBindingValue Pitlane_disabled_CBV = new PCLedRevAndFlagControlBindingValue("IsInPit", "Pitlane", "", "", true, true, "", 1, false, null, 0, true);
            ColorStripSet(Pitlane_disabled_CBV, Profile.PitLaneColorStrip);
            Pitlane_disabled_CBV.IsDisabled = !Profile.IsPitLaneEnabled;
            Pitlane_disabled_CBV.Interval = Profile.PitLaneInterval;
            cont["IsInPit"] = Pitlane_disabled_CBV;

            //Rev LED Pit Limiter Colours
            PCLedRevAndFlagControlBindingValue PitLimiter_disabled_CBV = new PCLedRevAndFlagControlBindingValue("IsPitLimiterOn", "Pit Limiter", "", "", true, true, "", 2, false, null, 0, true);
            ColorStripSet(PitLimiter_disabled_CBV, Profile.PitLimiterColorStrip);
            PitLimiter_disabled_CBV.IsDisabled = !Profile.IsPitLimiterEnabled;
            PitLimiter_disabled_CBV.Interval = Profile.PitLimiterInterval;
            cont["IsPitLimiterOn"] = PitLimiter_disabled_CBV;

            cont["REV_LED_RAW_ENABLED"] = new ControlBindingValue(Profile.IsInRawMode, Profile.IsInRawMode.GetType(), "", "", "");
            return cont;
        }

        /// <summary>
        /// Raw-threshold view of the default gear. It has the same four header entries, an RPM
        /// group loaded from ColorRaw, integer sliders from RPMRawThreshold, and min and max RPM
        /// sliders. It has no flash, pit lane or pit limiter groups, and it returns null for a null
        /// profile.
        /// </summary>
        public static PCLedControlBindingValueContainer RevLedRawViewModelGet(RevLedProfile Profile, string name)
        {
            if (Profile == null)
                return null;
            PCLedControlBindingValueContainer cont = new PCLedControlBindingValueContainer(name);
            cont["REV_LED_ENABLED"] = new ControlBindingValue(Profile.IsEnabled, Profile.IsEnabled.GetType(), "", "", "Enable  ", CBVDisplayType.TOGGLE, 0);
            cont["REV_LED_SUPPORTED"] = new ControlBindingValue(Profile.IsSupported, Profile.IsSupported.GetType(), "", "", "Supported  ", CBVDisplayType.TOGGLE, 0);
            cont["PER_GEAR_ENABLED"] = new ControlBindingValue(Profile.IsPerGearMode, Profile.IsPerGearMode.GetType(), "", "", "Enable  ", CBVDisplayType.PER_GEAR, 0);
            cont["REV_LED_BRIGHTNESS"] = new ControlBindingValue(Profile.Brightness, Profile.Brightness.GetType(), "", "", "Brightness", CBVDisplayType.PERCENTAGE, 0);

            //Rev LED RAW Leds

            PCLedRevAndFlagControlBindingValue RpmControlGroup = new PCLedRevAndFlagControlBindingValue("Rpm", "RPM", "", "", true, "", 0, false, null, 0, true);
            // Raw mode has its own colour strip, separate from the percentage strip used by the
            // other two views.
            ColorStripSet(RpmControlGroup, Profile.RevLedGearDefault.ColorRaw);
            cont["Rpm"] = RpmControlGroup;
            // index runs from 0 to 10 over the LED, flash and interval sliders, then continues to
            // 11 and 12 for the min and max sliders.
            int index = 0;
            // Raw thresholds are integer RPM values shown with RPM_VALUE, read from positions 0
            // through 8 of RPMRawThreshold.
            cont.TryAdd("RpmSliderRaw1", new ControlBindingValue(Profile.RevLedGearDefault.RPMRawThreshold[0], typeof(int), "RpmSliderRaw1", "", "LED1", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw2", new ControlBindingValue(Profile.RevLedGearDefault.RPMRawThreshold[1], typeof(int), "RpmSliderRaw2", "", "LED2", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw3", new ControlBindingValue(Profile.RevLedGearDefault.RPMRawThreshold[2], typeof(int), "RpmSliderRaw3", "", "LED3", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw4", new ControlBindingValue(Profile.RevLedGearDefault.RPMRawThreshold[3], typeof(int), "RpmSliderRaw4", "", "LED4", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw5", new ControlBindingValue(Profile.RevLedGearDefault.RPMRawThreshold[4], typeof(int), "RpmSliderRaw5", "", "LED5", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw6", new ControlBindingValue(Profile.RevLedGearDefault.RPMRawThreshold[5], typeof(int), "RpmSliderRaw6", "", "LED6", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw7", new ControlBindingValue(Profile.RevLedGearDefault.RPMRawThreshold[6], typeof(int), "RpmSliderRaw7", "", "LED7", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw8", new ControlBindingValue(Profile.RevLedGearDefault.RPMRawThreshold[7], typeof(int), "RpmSliderRaw8", "", "LED8", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw9", new ControlBindingValue(Profile.RevLedGearDefault.RPMRawThreshold[8], typeof(int), "RpmSliderRaw9", "", "LED9", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRawFlash", new ControlBindingValue(Profile.RevLedGearDefault.RPMFlashRawThreshold, typeof(int), "RpmSliderRawFlash", "", "Flash", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            // The raw view uses PeriodFlashRaw for its interval, kept apart from the percentage
            // interval.
            cont.TryAdd("RpmSliderRawFlashIntervall", new ControlBindingValue(Profile.RevLedGearDefault.PeriodFlashRaw, typeof(int), "RpmSliderRawFlashIntervall", "", "Interval", CBVDisplayType.RPM_INTERVAL, "", "", null, index++));

            // Added between the interval slider and the min/max sliders. It does not advance index
            // because its constructor takes no order argument.
            cont["REV_LED_RAW_ENABLED"] = new ControlBindingValue(Profile.IsInRawMode, Profile.IsInRawMode.GetType(), "", "", "");
            // MinRPMUI and MaxRPMUI belong to the whole profile, so the same bounds appear
            // whichever gear supplies the sliders. These are also the values
            // SyncWithRevLedPropertys copies into the ShiftBracketsItem.
            cont.TryAdd("RpmSliderRawRpmMin", new ControlBindingValue(Profile.MinRPMUI, typeof(int), "RpmSliderRawRpmMin", "", "RawRpmMin", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRawRpmMax", new ControlBindingValue(Profile.MaxRPMUI, typeof(int), "RpmSliderRawRpmMax", "", "RawRpmMax", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            return cont;
        }
        /// <summary>
        /// Raw-threshold view of a selected forward gear. It combines the gear choice of
        /// RevLedPerGearViewModelGet with the raw sliders and min/max bounds of
        /// RevLedRawViewModelGet.
        /// </summary>
        public static PCLedControlBindingValueContainer RevLedRawPerGearViewModelGet(RevLedProfile Profile, string name)
        {
            if (Profile == null)
                return null;
            PCLedControlBindingValueContainer cont = new PCLedControlBindingValueContainer(name);
            cont["REV_LED_ENABLED"] = new ControlBindingValue(Profile.IsEnabled, Profile.IsEnabled.GetType(), "", "", "Enable  ", CBVDisplayType.TOGGLE, 0);
            cont["REV_LED_SUPPORTED"] = new ControlBindingValue(Profile.IsSupported, Profile.IsSupported.GetType(), "", "", "Supported  ", CBVDisplayType.TOGGLE, 0);
            cont["PER_GEAR_ENABLED"] = new ControlBindingValue(Profile.IsPerGearMode, Profile.IsPerGearMode.GetType(), "", "", "Enable  ", CBVDisplayType.PER_GEAR, 0);
            cont["REV_LED_BRIGHTNESS"] = new ControlBindingValue(Profile.Brightness, Profile.Brightness.GetType(), "", "", "Brightness", CBVDisplayType.PERCENTAGE, 0);

            //Rev LED RPM Leds
            PCLedRevAndFlagControlBindingValue RpmControlGroup = new PCLedRevAndFlagControlBindingValue("Rpm", "RPM", "", "", true, "", 0, false, null, 0, true);
            int i = 0;
            // Same gear choice as the per-gear percentage view: position 1 when there are at least
            // two forward gears, otherwise position 0, which requires a non-empty list.
            if (Profile.RevLedGearsForward.Count > 1)
            {
                i = 1;
            }
            // The colours come from the selected gear's raw strip, not the default gear's.
            ColorStripSet(RpmControlGroup, Profile.RevLedGearsForward[i].ColorRaw);
            cont["Rpm"] = RpmControlGroup;
            int index = 0;
            cont.TryAdd("RpmSliderRaw1", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMRawThreshold[0], typeof(int), "RpmSliderRaw1", "", "LED1", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw2", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMRawThreshold[1], typeof(int), "RpmSliderRaw2", "", "LED2", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw3", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMRawThreshold[2], typeof(int), "RpmSliderRaw3", "", "LED3", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw4", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMRawThreshold[3], typeof(int), "RpmSliderRaw4", "", "LED4", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw5", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMRawThreshold[4], typeof(int), "RpmSliderRaw5", "", "LED5", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw6", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMRawThreshold[5], typeof(int), "RpmSliderRaw6", "", "LED6", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw7", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMRawThreshold[6], typeof(int), "RpmSliderRaw7", "", "LED7", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw8", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMRawThreshold[7], typeof(int), "RpmSliderRaw8", "", "LED8", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRaw9", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMRawThreshold[8], typeof(int), "RpmSliderRaw9", "", "LED9", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRawFlash", new ControlBindingValue(Profile.RevLedGearsForward[i].RPMFlashRawThreshold, typeof(int), "RpmSliderRawFlash", "", "Flash", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            // The interval here is the selected gear's PeriodFlashRaw, not its
            // PeriodFlashPercentage.
            cont.TryAdd("RpmSliderRawFlashIntervall", new ControlBindingValue(Profile.RevLedGearsForward[i].PeriodFlashRaw, typeof(int), "RpmSliderRawFlashIntervall", "", "Interval", CBVDisplayType.RPM_INTERVAL, "", "", null, index++));

            cont["REV_LED_RAW_ENABLED"] = new ControlBindingValue(Profile.IsInRawMode, Profile.IsInRawMode.GetType(), "", "", "");
            // The bounds come from the profile rather than the selected gear, and they take order
            // values 11 and 12 after the eleven gear sliders.
            cont.TryAdd("RpmSliderRawRpmMin", new ControlBindingValue(Profile.MinRPMUI, typeof(int), "RpmSliderRawRpmMin", "", "RawRpmMin", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            cont.TryAdd("RpmSliderRawRpmMax", new ControlBindingValue(Profile.MaxRPMUI, typeof(int), "RpmSliderRawRpmMax", "", "RawRpmMax", CBVDisplayType.RPM_VALUE, "", "", null, index++));
            return cont;
        }
    }
}
