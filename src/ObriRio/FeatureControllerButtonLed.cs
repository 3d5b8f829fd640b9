/*
 * Computes a colour for every profile button LED each tick from game telemetry and hands the list
 * to a worker. Each button starts from its constant colour. Low-, medium- and high-priority
 * telemetry rules may overwrite it in that order, then an RPM rule may overwrite it last, so later
 * stages win. Ticks are skipped unless the game, telemetry, data and wheel are all present. When
 * telemetry stops or the game is removed, the constant colours are pushed instead.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GameTelemetry;

namespace ObriRio
{
    /// <summary>
    /// FeatureControllerButtonLed
    /// </summary>
    public class FeatureControllerButtonLed : FeatureControl.FeatureControllerBase
    {
        /// <summary>
        /// Owned copy of the profile. Tick reads it directly, while the public property hands out
        /// and takes only deep copies.
        /// </summary>
        private FPButtonLedProfile _ButtonLedProfile = new FPButtonLedProfile();
        private FeatureWorkerButtonLed _ButtonLedWorker;
        /// <summary>
        /// A caller's edits to the returned object never reach this controller, and later edits to
        /// an assigned object do not either.
        /// </summary>
        public FPButtonLedProfile Profile
        {
            get
            {
                return _ButtonLedProfile.DeepCopy();
            }
            set
            {
                _ButtonLedProfile = value.DeepCopy();
            }
        }


        public FeatureControllerButtonLed(FeatureWorkerButtonLed Worker)
        {
            _ButtonLedWorker = Worker;
        }

        /// <summary>
        /// Tick Function
        /// </summary>
        public void Tick(double deltaTime, double AbsTime)
        {
            // The state flags and _TelemetryData come from the base class and are read once per
            // tick into this local.
            var MyGTData = _TelemetryData;
            bool ConditionsAreMet = true;
            ConditionsAreMet &= _IsGameRunning;
            ConditionsAreMet &= _IsTelemetryRunning;
            ConditionsAreMet &= MyGTData is null==false;
            // A source with no in-game flag counts as in game; only an explicit false blocks the
            // tick.
            ConditionsAreMet &= MyGTData is null || !MyGTData.HasIsInGame || MyGTData.IsInGame;
            ConditionsAreMet &= _IsWheelArrived;

            if (!ConditionsAreMet)
            {
                return;
            }


            // Each button's colour is built in order, constant then low, medium and high telemetry
            // then RPM, and each stage may overwrite the one before.
            var MyProfile = _ButtonLedProfile;
            List<FPButtonLedColor> Color = new List<FPButtonLedColor>();
            foreach (FPButtonLed ProfileButton in MyProfile.GetCurrentButtonLeds())
            {
                FPButtonLedColor ButtonColor = PrivateGetConstColor(ProfileButton);
                // High priority is applied last, so when several rules match, its colour is the
                // one kept.
                SetTelemetryColor(ProfileButton.Telemetry.LowPrio, ref ButtonColor, MyGTData);
                SetTelemetryColor(ProfileButton.Telemetry.MedPrio, ref ButtonColor, MyGTData);
                SetTelemetryColor(ProfileButton.Telemetry.HighPrio, ref ButtonColor, MyGTData);
                // The profile-wide raw flag chooses between an absolute RPM threshold and a
                // percentage of max RPM.
                if (MyProfile.RawModeEnabled)
                {
                    SetRPMRawColor(ProfileButton, ref ButtonColor, MyGTData);
                }
                else
                {
                    SetRPMPercentageColor(ProfileButton, ref ButtonColor, MyGTData);
                }

                Color.Add(ButtonColor);
            }
            // The list order matches GetCurrentButtonLeds, which gives each colour its position.
            _ButtonLedWorker.SetLedState(Color);
        }

        /// <summary>
        /// Constant colours go out before the base class handles the stop.
        /// </summary>
        public override void TelemetryDataStopped()
        {
            var Color = _ButtonLedProfile.GetConstantColor();
            _ButtonLedWorker.SetLedState(Color);
            base.TelemetryDataStopped();
            
        }
        public override void GameRemoved()
        {
            var Color = _ButtonLedProfile.GetConstantColor();
            _ButtonLedWorker.SetLedState(Color);
            base.GameRemoved();
        }



        /// <summary>
        /// Marks entries 0–2 and 6–8 as flashing with a 1000 ms off time. BLEDState needs at least
        /// nine entries or the indexing throws.
        /// </summary>
        private void PrivateBlinkTest()
        {
            var  test = new FeatureCommandButtonLed(Profile.GetConstantColor());
            test.BLEDState[0].IsFlashing = true;
            test.BLEDState[1].IsFlashing = true;
            test.BLEDState[2].IsFlashing = true;
            test.BLEDState[6].IsFlashing = true;
            test.BLEDState[7].IsFlashing = true;
            test.BLEDState[8].IsFlashing = true;
            test.TimeOffInms = 1000;
            _ButtonLedWorker.SetLedState(test);
        }

        /// <summary>
        /// Replaces the colour only when RPM is present and strictly above RawThreshhold; equal RPM
        /// keeps the earlier colour.
        /// </summary>
        private void SetRPMRawColor(FPButtonLed ButtonProfile, ref FPButtonLedColor Color, GTDataInfo GTData)
        {
            if (!ButtonProfile.RPM.RevLedModeEnabled)
            {
                return;
            }

            if (GTData.HasRPM && GTData.RPM > ButtonProfile.RPM.RawThreshhold)
            {
                Color = ButtonProfile.RPM.Color;
            }
        }

        /// <summary>
        /// For example, a threshold of 85 with MaxRPM 8000 gives 6800; RPM 6801 switches to the RPM
        /// colour, and 6800 does not. Both RPM and max RPM must be present.
        /// </summary>
        private void SetRPMPercentageColor(FPButtonLed ButtonProfile ,ref FPButtonLedColor Color, GTDataInfo GTData)
        {
            if (!ButtonProfile.RPM.RevLedModeEnabled)
            {
                return;
            }

            if (GTData.HasRPM && GTData.HasMaxRPM)
            {
                float RpmThreshHold = (ButtonProfile.RPM.PrecentageThreshhold / 100.0f) * GTData.MaxRPM;
                if (GTData.RPM > RpmThreshHold)
                {
                    Color = ButtonProfile.RPM.Color;
                }
            }
        }

        /// <summary>
        /// Returns the profile's constant colour; SetTelemetryColor then receives it as a ref
        /// argument.
        /// </summary>
        private FPButtonLedColor PrivateGetConstColor(FPButtonLed ButtonProfile)
        {
            return ButtonProfile.ConstantColor;
        }
        /// <summary>
        /// A matching non-flag channel sets the item's configured colour. Flag channels instead use
        /// fixed colours, and an inactive channel leaves the incoming colour untouched.
        /// </summary>
        private void SetTelemetryColor(FPBButtonTelemetryItem TelemetryItem,  ref FPButtonLedColor Color, GTDataInfo GTData)
        {
            var MyStatus = false;
            // Flag channels are not listed, so they reach default with MyStatus false and are
            // handled only by the checks below.
            switch (TelemetryItem.Channel)
            {
                case TelmetryChannel.WHEELSPIN:
                    MyStatus = PrivateTelemetryIsWheelSpin(GTData);
                    break;
                case TelmetryChannel.WHEELLOCK:
                    MyStatus = PrivateTelemetryGetWheelLock(GTData);
                    break;
                case TelmetryChannel.ISINPIT:
                    MyStatus = PrivateTelemetryIsInPit(GTData);
                    break;
                case TelmetryChannel.ISPITLIMITERON:
                    MyStatus = PrivateTelemetryIsPitLimiterOn(GTData);
                    break;
                case TelmetryChannel.ISABSINACTION:
                    MyStatus = PrivateTelemetryIsAbsActive(GTData);
                    break;
                case TelmetryChannel.ISTCINACTION:
                    MyStatus = PrivateTelemetryIsTcActive(GTData);
                    break;
                case TelmetryChannel.ISDRSALLOWED:
                    MyStatus = PrivateTelemetryIsDrsAllowed(GTData);
                    break;
                case TelmetryChannel.ISDRSACTIVE:
                    MyStatus = PrivateTelemetryIsDrsInAction(GTData);
                    break;
                case TelmetryChannel.ISP2PAVAILABLE:
                    MyStatus = PrivateTelemetryIsP2PAvailable(GTData);
                    break;
                case TelmetryChannel.ISP2PACTIVE:
                    MyStatus = PrivateTelemetryIsP2PInAction(GTData);
                    break;
                case TelmetryChannel.ISLIGHTSON:
                    MyStatus = PrivateTelemetryIsLightsOn(GTData);
                    break;
                case TelmetryChannel.ISRAINLIGHTS:
                    MyStatus = PrivateTelemetryIsRainLights(GTData);
                    break;
                case TelmetryChannel.ISFLASHINGLIGHTS:
                    MyStatus = PrivateTelemetryIsFlashingLights(GTData);
                    break;
                case TelmetryChannel.ISINDICATORLEFT:
                    MyStatus = PrivateTelemetryIsIndicatorLeft(GTData);
                    break;
                case TelmetryChannel.ISINDICATORRIGHT:
                    MyStatus = PrivateTelemetryIsIndicatorRight(GTData);
                    break;

                // UNINITIALIZED, like any unlisted channel, sets nothing here.
                case TelmetryChannel.UNINITIALIZED:
                default:
                    break;
            }

            if (MyStatus)
            {
                Color = TelemetryItem.LedColor;
            }


            /// Flags-State
            if (TelemetryItem.Channel == TelmetryChannel.FLAGRED || TelemetryItem.Channel == TelmetryChannel.FLAGSALL)
            {
                // FLAGSALL tests red, yellow, blue, green, white and orange in that order and
                // stops at the first active flag, so red outranks the others.
                if (PrivateTelemetryFlagRed(GTData))
                {
                    Color = FPButtonLedColor.CreateRedColor();
                    return;
                }
            }
            if (TelemetryItem.Channel == TelmetryChannel.FLAGYELLOW || TelemetryItem.Channel == TelmetryChannel.FLAGSALL)
            {
                if (PrivateTelemetryFlagYellow(GTData))
                {
                    Color = FPButtonLedColor.CreateYellowColor();
                    return;
                }
            }
            if (TelemetryItem.Channel == TelmetryChannel.FLAGBLUE || TelemetryItem.Channel == TelmetryChannel.FLAGSALL)
            {
                if (PrivateTelemetryFlagBlue(GTData))
                {
                    Color = FPButtonLedColor.CreateBlueColor();
                    return;
                }
            }
            if (TelemetryItem.Channel == TelmetryChannel.FLAGGREEN || TelemetryItem.Channel == TelmetryChannel.FLAGSALL)
            {
                if (PrivateTelemetryFlagGreen(GTData))
                {
                    Color = FPButtonLedColor.CreateGreenColor();
                    return;
                }
            }
            if (TelemetryItem.Channel == TelmetryChannel.FLAGWHITE || TelemetryItem.Channel == TelmetryChannel.FLAGSALL)
            {
                if (PrivateTelemetryFlagWhite(GTData))
                {
                    Color = FPButtonLedColor.CreateWhiteColor();
                    return;
                }
            }
            if (TelemetryItem.Channel == TelmetryChannel.FLAGORANGE || TelemetryItem.Channel == TelmetryChannel.FLAGSALL)
            {
                if (PrivateTelemetryFlagOrange(GTData))
                {
                    Color = FPButtonLedColor.CreateOrangeColor();
                    return;
                }
            }
        }

        /// <summary>
        /// Two independent tests; either one can report spin.
        /// </summary>
        private bool PrivateTelemetryIsWheelSpin(GTDataInfo GTData)
        {
            // Presence is checked with the front-left slip flag, while the comparison reads the
            // rear slip angles. Spin shows when slip × threshold exceeds 1.0.
            if (GTData.HasWheelSlipAngleFrontLeft && GTData.HasWheelSpinThreshold)
            {
                if (    GTData.WheelSlipAngleRearLeft * GTData.WheelSpinThreshold > 1.0 ||
                        GTData.WheelSlipAngleRearRight * GTData.WheelSpinThreshold > 1.0  )
                {
                    return true;
                }
            }

            // Only the front-left speed flag is checked before all four angular speeds are read.
            if (GTData.HasWheelAngularSpeedFrontLeft && GTData.HasWheelSpinThreshold && GTData.HasSpeedInKMH)
            {
                double OMGS_FL  = GTData.WheelAngularSpeedFrontLeft;
                double OMGS_FR  = GTData.WheelAngularSpeedFrontRight;
                double OMGS_RL  = GTData.WheelAngularSpeedRearLeft;
                double OMGS_RR  = GTData.WheelAngularSpeedRearRight;
                float SpeedKmh  = GTData.SpeedInKMH;
                float THS_SLIP  = GTData.WheelSpinThreshold;

                // Rounded to two decimals and made absolute, so reverse rotation counts by
                // magnitude.
                OMGS_FL = Math.Abs(Math.Round(OMGS_FL, 2));
                OMGS_FR = Math.Abs(Math.Round(OMGS_FR, 2));
                OMGS_RL = Math.Abs(Math.Round(OMGS_RL, 2));
                OMGS_RR = Math.Abs(Math.Round(OMGS_RR, 2));

                /// speed>5km/h  == SpeedKmh
                if (OMGS_FL - SpeedKmh > THS_SLIP ||
                    OMGS_FR - SpeedKmh > THS_SLIP ||
                    OMGS_RL - SpeedKmh > THS_SLIP ||
                    OMGS_RR - SpeedKmh > THS_SLIP 
                    )
                {
                    // For example, wheel 60.004 → 60.00 at 50 km/h with threshold 8 gives 10 > 8,
                    // and 50 > 5, so true. At 5 km/h or below, the result is false.
                    if (SpeedKmh > 5)
                    {
                        return true;
                    }

                }
            }

            return false;
        }

        /// <summary>
        /// Uses the front slip angles. For example, 0.25 × lock threshold 5 = 1.25 &gt; 1.0 gives
        /// true.
        /// </summary>
        private bool PrivateTelemetryGetWheelLock(GTDataInfo gTData)
        {             
            if (gTData.HasWheelSlipAngleFrontLeft && gTData.HasWheelLockThreshold)
            {
                if (    gTData.WheelSlipAngleFrontLeft * gTData.WheelLockThreshold > 1.0 ||
                        gTData.WheelSlipAngleFrontRight * gTData.WheelLockThreshold > 1.0 )
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Like every boolean helper below, this is true only when the source reports the value and
        /// the value is true; missing data reads as false.
        /// </summary>
        private bool PrivateTelemetryIsPitLimiterOn(GTDataInfo gTData)
        {
            if (gTData.HasIsPitLimiterOn && gTData.IsPitLimiterOn)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryIsInPit(GTDataInfo gTData)
        {
            if (gTData.HasIsInPit && gTData.IsInPit)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryIsAbsActive(GTDataInfo gTData)
        {
            if (gTData.HasIsAbsActive && gTData.IsAbsActive)
            {
                return true;
            }
            return false;
        }


        private bool PrivateTelemetryIsTcActive(GTDataInfo gTData)
        {
            if (gTData.HasIsTcActive && gTData.IsTcActive)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryIsDrsAllowed(GTDataInfo gTData)
        {
            if (gTData.HasIsDrsAllowed && gTData.IsDrsAllowed)
            {
                return true;
            }
            return false;
        }
        private bool PrivateTelemetryIsDrsInAction(GTDataInfo gTData)
        {
            if (gTData.HasIsDrsActive && gTData.IsDrsActive)
            {
                return true;
            }
            return false;
        }



        private bool PrivateTelemetryIsP2PAvailable(GTDataInfo gTData)
        {
            if (gTData.HasIsP2PAvailable && gTData.IsP2PAvailable)
            {
                return true;
            }
            return false;
        }


        private bool PrivateTelemetryIsP2PInAction(GTDataInfo gTData)
        {
            if (gTData.HasIsP2PActive && gTData.IsP2PActive)
            {
                return true;
            }
            return false;
        }


        private bool PrivateTelemetryIsLightsOn(GTDataInfo gTData)
        {
            if (gTData.HasLightsOn && gTData.IsLightsOn)
            {
                return true;
            }  
            return false;
        }
        private bool PrivateTelemetryIsRainLights(GTDataInfo gTData)
        {
            if (gTData.HasRainLights && gTData.IsRainLights)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryIsFlashingLights(GTDataInfo gTData)
        {
            if (gTData.HasFlashinglights && gTData.IsFlashinglights)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryIsIndicatorLeft(GTDataInfo gTData)
        {
            if (gTData.HasDirectionLightsLeft && gTData.IsDirectionLightsLeft)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryIsIndicatorRight(GTDataInfo gTData)
        {
            if (gTData.HasDirectionLightsRight && gTData.IsDirectionLightsRight)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The flag helpers follow the same pattern and are used only for the flag channels in
        /// SetTelemetryColor.
        /// </summary>
        private bool PrivateTelemetryFlagRed(GTDataInfo gTData)
        {
            if (gTData.HasIsFlagRed && gTData.IsFlagRed)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryFlagBlue(GTDataInfo gTData)
        {
            if (gTData.HasIsFlagBlue && gTData.IsFlagBlue)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryFlagGreen(GTDataInfo gTData)
        {
            if (gTData.HasIsFlagGreen && gTData.IsFlagGreen)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryFlagYellow(GTDataInfo gTData)
        {
            if (gTData.HasIsFlagYellow && gTData.IsFlagYellow)
            {
                return true;
            }
            return false;
        }
        private bool PrivateTelemetryFlagWhite(GTDataInfo gTData)
        {
            if (gTData.HasIsFlagWhite && gTData.IsFlagWhite)
            {
                return true;
            }
            return false;
        }

        private bool PrivateTelemetryFlagOrange(GTDataInfo gTData)
        {
            if (gTData.HasIsFlagOrange && gTData.IsFlagOrange)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Short-circuits in the order blue, red, yellow, green, white, orange, and is true if any
        /// one flag is active.
        /// </summary>
        private bool PrivateTelemetryAllFlags(GTDataInfo gTData)
        {
            return (PrivateTelemetryFlagBlue(gTData) || PrivateTelemetryFlagRed(gTData) || PrivateTelemetryFlagYellow(gTData) ||
                    PrivateTelemetryFlagGreen(gTData) || PrivateTelemetryFlagWhite(gTData) || PrivateTelemetryFlagOrange(gTData));

        }
    }



}
