/*
 * Drives a 9-LED rev strip from game telemetry. Tick runs on each update and checks that the game,
 * telemetry, wheel and profile are all active; if any is not, it sends a stop. When all are
 * active, EvaluateLedState picks a strip from the current profile by priority: ignored game
 * contexts first, then pit lane and pit limiter, then RPM thresholds per gear. It also fills in
 * the blink on/off times and a flash flag, which SetLeds packs into one LedState for the device.
 * Other threads share the profile through the RevLedProfile property and SyncRevLedProperty, which
 * hand out copies and notify subscribers via ProfileChanged.
 */
using System;
using System.Linq;

namespace FeatureControl
{
    public class FeatureControllerRevLED : FeatureControllerBase
    {
        /// <summary>
        /// Receives the profile that was passed to the RevLedProfile setter, after it has been
        /// stored.
        /// </summary>
        public delegate void ProfileChangedHandler(RevLedProfile SenderProp);

        private DeviceControl.ILEDWorker _RevLedDevice;
        private bool _IsBase;
        /// <summary>
        /// Active profile read by Tick; it is replaced only with a DeepCopy result through the
        /// RevLedProfile setter.
        /// </summary>
        private RevLedProfile _RevLedProfile = ObriRio.PCViewModelRevLed.DefaultProfil();

        /// <summary>
        /// Multicast list of handlers added by SyncRevLedProperty and raised by the RevLedProfile
        /// setter.
        /// </summary>
        private ProfileChangedHandler ProfileChanged;
        
        public FeatureControllerRevLED(DeviceControl.ILEDWorker RevLedWorker, bool IsBase) 
        {
            _IsBase = IsBase;
            _RevLedDevice = RevLedWorker;
        }

        public void Tick(double deltaTime, double AbsTime)
        {
            bool shouldStop;

            // Any single failing condition below is enough to turn the strip off.
            shouldStop = !_IsGameRunning;
            shouldStop |= !_IsTelemetryRunning;
            if (_TelemetryData == null)
                shouldStop = true;
            shouldStop |= !_IsWheelArrived;

            LedColorStrip LedColor;
            
            shouldStop |= !_RevLedProfile.IsEnabled;

            if (shouldStop == false)
            {
                // Defaults are steady on (1000 on, 0 off) with no flash; EvaluateLedState
                // overwrites them only when a non-zero blink interval or a flash threshold
                // applies.
                uint DurationOnTime = 1000;
                uint DurationOffTime = 0;
                bool isRevLedFlash = false;
                int Brightness = _RevLedProfile.Brightness;
                LedColor = EvaluateLedState(_RevLedProfile, deltaTime, AbsTime, ref DurationOnTime, ref DurationOffTime, ref isRevLedFlash, ref Brightness);

                SetLeds(LedColor.DeepCopy(), DurationOnTime, DurationOffTime, isRevLedFlash, Brightness);
            }
            else
            {
                StopLeds();
            }
        }

        /// <summary>
        /// Returns the strip to show and sets blink timing, flash flag and brightness through its
        /// ref arguments. Checks run in priority order and the first match returns, so returning
        /// the untouched new strip means no LED is set.
        /// </summary>
        private LedColorStrip EvaluateLedState(RevLedProfile RevLedProfile, double deltaTime, double AbsTime, ref uint DurationOnTime, ref uint DurationOffTime, ref bool isRelLedFlash, ref int Brightness)
        {
            LedColorStrip LedColor = new LedColorStrip(9);
            Brightness = RevLedProfile.Brightness;

            bool PitLimiterMode = RevLedProfile.IsPitLimiterEnabled;
            bool PitLaneMode = RevLedProfile.IsPitLaneEnabled;


            // check for car in a context where the telemetry mode of the car is not known
            if (_TelemetryData.Major == 11 && _TelemetryData.Minor == 1 && _TelemetryData.UnderPlayerControl == 1)
            {
                return LedColor;
            }

            // check for WRC 23 CDALP context menu
            if (_TelemetryData.Major == 16 && _TelemetryData.Minor == 0)
            {
                return LedColor;
            }

            // check for FORZA CDALP context menu
            if (_TelemetryData.Major == 17 && _TelemetryData.Minor == 0)
            {
                return LedColor;
            }

            // Only games that report HasIsInGame are checked here; without it, evaluation
            // continues normally.
            if (_TelemetryData.HasIsInGame && _TelemetryData.IsInGame == false)
            {
                return LedColor;
            }

            // Pit lane without an engaged limiter takes precedence over the limiter checks. The
            // interval is split into equal on and off halves by integer division, e.g. 501 gives
            // 250 on and 250 off; an interval of 0 keeps the steady default.
            if (PitLaneMode == true && _TelemetryData.IsInPit == true && _TelemetryData.IsPitLimiterOn == false)
            {
                // check for pitlane mode
                if (RevLedProfile.PitLaneInterval != 0)
                {
                    DurationOnTime = (uint)RevLedProfile.PitLaneInterval / 2;
                    DurationOffTime = (uint)RevLedProfile.PitLaneInterval / 2;
                }

                return RevLedProfile.PitLaneColorStrip;
            }

            // When both modes are on and the limiter is engaged, the two strips are merged inside
            // the pit and only the limiter strip is used outside it.
            if (PitLaneMode == true && PitLimiterMode == true && _TelemetryData.IsPitLimiterOn == true)
            {
                // pit limiter on
                LedColorStrip _pitLStrip = new LedColorStrip(9);
                
                if (PitLaneMode == true && _TelemetryData.IsInPit == true)
                {
                    // in pitlane show the pit limiter colors and fill the unset ones with the pit lane colors
                    LedColorStrip pitLimiterStrip = RevLedProfile.PitLimiterColorStrip;
                    LedColorStrip pitLaneStrip = RevLedProfile.PitLaneColorStrip;
                    for (int i = 0; i < 9; i++)
                    {
                        _pitLStrip.Colors[i].ColorIndex = pitLimiterStrip.Colors[i].ColorIndex;
                        // A limiter color index of 0 counts as unset and is taken from the pit
                        // lane strip instead, e.g. limiter [3,0,…] with pit lane [1,2,…] gives
                        // [3,2,…].
                        if (pitLimiterStrip.Colors[i].ColorIndex == 0)
                           _pitLStrip.Colors[i].ColorIndex = pitLaneStrip.Colors[i].ColorIndex;
                    }
                }
                        
                if (PitLimiterMode == true && _TelemetryData.IsInPit == false)
                {
                    // not in pitlane, but pit limtter on
                    _pitLStrip = RevLedProfile.PitLimiterColorStrip;
                }

                if (RevLedProfile.PitLimiterInterval != 0)
                {
                    DurationOnTime = (uint)RevLedProfile.PitLimiterInterval / 2;
                    DurationOffTime = (uint)RevLedProfile.PitLimiterInterval / 2;
                }

                return _pitLStrip;

            }
            else if (PitLaneMode == false && PitLimiterMode == true && _TelemetryData.IsPitLimiterOn == true)
            {
                if (RevLedProfile.PitLimiterInterval != 0)
                {
                    DurationOnTime = (uint)RevLedProfile.PitLimiterInterval / 2;
                    DurationOffTime = (uint)RevLedProfile.PitLimiterInterval / 2;
                }

                return RevLedProfile.PitLimiterColorStrip;
            }
            else if (PitLaneMode == true && PitLimiterMode == false && _TelemetryData.IsInPitLane == true)
            {
                if (RevLedProfile.PitLaneInterval != 0)
                {
                    DurationOnTime = (uint)RevLedProfile.PitLaneInterval / 2;
                    DurationOffTime = (uint)RevLedProfile.PitLaneInterval / 2;
                }
                return RevLedProfile.PitLaneColorStrip;
            }


            // Without both RPM and MaxRPM no rev display can be computed, so the empty strip is
            // returned.
            if (_TelemetryData.HasRPM == false || _TelemetryData.HasMaxRPM == false)
            {
                return LedColor;
            }
            else
            {
                // Cars without gear data use gear 0 and the gearless profile.
                bool GearLess = true;
                int Gear = 0;
                if (_TelemetryData.HasiGear == true)
                {
                    GearLess = false;
                    Gear = _TelemetryData.iGear;
                }

                RevLedGearProfile GearProfile = RevLedProfile.RPMGearProfileGet(Gear, ((GearLess == true) || (RevLedProfile.IsPerGearMode == false)));

                // If no profile exists for this gear, the gearless profile is fetched instead.
                if (GearProfile == null)
                {
                    GearLess = true;
                    GearProfile = RevLedProfile.RPMGearProfileGet(Gear, GearLess);
                }

                // Percentage mode compares RPM with a share of MaxRPM, e.g. a threshold of 95 with
                // MaxRPM 8000 trips above 7600. Past that point either the flash strip blinks or
                // the gear's full color strip is shown.
                if (RevLedProfile.IsInRawMode == false && _TelemetryData.RPM > GearProfile.RPMFlashPercentageThreshold/100.0 * _TelemetryData.MaxRPM)
                {
                    // percentage LED mode and Flash LEDs
                    if (GearProfile.PeriodFlashPercentage != 0)
                    {                        
                        DurationOnTime = GearProfile.PeriodFlashPercentage / 2;
                        DurationOffTime = GearProfile.PeriodFlashPercentage / 2;
                    }

                    if (RevLedProfile.IsFlashEnabled == true)
                    {
                        isRelLedFlash = true;
                        return RevLedProfile.FlashColorStrip;
                    }
                    else
                    {
                        return GearProfile.ColorPerecentage;
                    }
                }
                else if (RevLedProfile.IsInRawMode == true && _TelemetryData.RPM > GearProfile.RPMFlashRawThreshold)
                {
                    // RPM raw LED mode and Flash LEDs

                    if (GearProfile.PeriodFlashRaw != 0)
                    {                        
                        // Raw mode uses absolute RPM thresholds instead of percentages, and the
                        // period is halved the same way, e.g. 200 gives 100 on and 100 off.
                        DurationOnTime = GearProfile.PeriodFlashRaw / 2;
                        DurationOffTime = GearProfile.PeriodFlashRaw / 2;
                    }

                    if (RevLedProfile.IsFlashEnabled == true)
                    {
                        isRelLedFlash = true;
                        return RevLedProfile.FlashColorStrip;
                    }
                    else
                    {
                        return GearProfile.ColorRaw;
                    }
                }
                else 
                {
					// Below the flash threshold, each of the 9 LEDs takes its gear color once RPM
					// passes that LED's own threshold. For example, a percentage threshold of 60
					// at MaxRPM 8000 lights that LED above 4800. The threshold arrays need at
					// least 9 entries.
					int[] range = Enumerable.Range(0, 9).ToArray();
                    // dynamic LED mode
                    foreach (int i in range)
                    {
                        if (RevLedProfile.IsInRawMode == false && _TelemetryData.RPM > GearProfile.RPMPercentageThreshold[i] / 100.0 * _TelemetryData.MaxRPM)
                        {                          
                            LedColor.LedColorSet(i, GearProfile.ColorPerecentage.LedColorGet(i));
                        }
                        else if (RevLedProfile.IsInRawMode == true && GearProfile.RPMRawThreshold[i] < _TelemetryData.RPM)
                        {
                            LedColor.LedColorSet(i, GearProfile.ColorRaw.LedColorGet(i));
                        }
                    }
                }
            }

            return LedColor;
        }

        /// <summary>
        /// Bundles strip, timing, flash flag and brightness into one LedState, so the device gets
        /// them in a single call.
        /// </summary>
        private void SetLeds(LedColorStrip Color, uint DurationOn, uint DurationOff, bool IsRevLedFlash, int brightness = 100)
        {
            _RevLedDevice.SetLedState(new DeviceControl.LedState(Color, DurationOn, DurationOff, IsRevLedFlash, brightness));
        }

        private void StopLeds()
        {
            // Sends null instead of a LedState; Tick calls this whenever any stop condition holds.
            _RevLedDevice.SetLedState(null);
        }

        public RevLedProfile RevLedProfile
        {
            // Returns the result of DeepCopy rather than the field itself.
            get => _RevLedProfile.DeepCopy();
            set 
            {
                // Swapping the profile under _SyncMutex keeps it ordered with SyncRevLedProperty,
                // which snapshots and subscribes under the same mutex.
                _SyncMutex.WaitOne();
                _RevLedProfile = value.DeepCopy();
                // The mutex is released before subscribers run, and they receive the caller's
                // value, not the stored copy.
                _SyncMutex.ReleaseMutex();
                // call eventual subscriber
                if (ProfileChanged != null)
                    ProfileChanged(value);
            }

        }

        /// <summary>
        /// Hands the caller a copy of the current profile and registers its handler in one locked
        /// step, so no setter call can slip in between and leave the caller with a stale profile
        /// and no notification. Registering the same handler twice makes it run twice.
        /// </summary>
        public void SyncRevLedProperty(ref RevLedProfile CurrentProperty, ProfileChangedHandler PropertiyHandler)
        {
            _SyncMutex.WaitOne();
            CurrentProperty = _RevLedProfile.DeepCopy();
            ProfileChanged += PropertiyHandler;
            _SyncMutex.ReleaseMutex();
        }
    }
}
