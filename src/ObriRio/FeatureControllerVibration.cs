/*
 * Turns game telemetry into vibration commands for a wheel and a pedal device. Each Tick checks
 * the game, telemetry, in-game and device-arrived state, then takes one wheel strength as the
 * largest of nine effect values and a brake and a throttle strength as the largest of five each,
 * adds durations, and sends a command to each worker whose strengths are not all zero. Every
 * effect returns 0 when its profile switch is off or a Has flag it tests is false; wheel effects
 * scale profile strengths by 10, pedal effects return 0 or 100. Two test methods send fixed
 * commands straight from a profile.
 */
using FeatureControl;
using GameTelemetry;
using System;
using System.Linq;

namespace ObriRio
{
    public class FeatureControllerVibration : FeatureControllerBase
    {
        /// <summary>
        /// Returns and stores deep copies, so a caller's later edits to a profile object never
        /// reach the one Tick reads.
        /// </summary>
        public VibrationProfile Profile
        {
            get
            {
                return _VibrationProfile.DeepCopy();
            }
            set
            {
                _VibrationProfile = value.DeepCopy();
            }
        }

        VibrationProfile _VibrationProfile = new VibrationProfile();

        DeviceControl.IVibrationWorker _VibrationWorkerWheel = new DeviceControl.VibrationWorker();
        DeviceControl.IVibrationWorker _VibrationWorkerPedal = new DeviceControl.VibrationWorker();

        /// <summary>
        /// The workers passed in replace the defaults created by the field initializers.
        /// </summary>
        public FeatureControllerVibration(DeviceControl.IVibrationWorker Wheel, DeviceControl.IVibrationWorker Pedal)
        {
            _VibrationWorkerWheel = Wheel;
            _VibrationWorkerPedal = Pedal;
        }

        public void Tick(double deltaTime, double AbsTime)
        {
            GTDataInfo gTData = this._TelemetryData;

            var notInGame = !this._IsGameRunning;
            notInGame |= !this._IsTelemetryRunning;
            if (_TelemetryData == null)
            {
                notInGame = true;
            }
            // A missing IsInGame flag does not stop vibration; only a reported false does.
            notInGame |= (gTData != null && gTData.HasIsInGame && !gTData.IsInGame);
            // Vibration proceeds when at least one of wheel or pedal has arrived; the other worker
            // still gets a command whenever its strength is nonzero.
            notInGame |= (!this._IsWheelArrived && !this._IsPedalArrived);
            if (notInGame)
            {
                // Unlike the FFB controller, nothing is sent here, so no zero command reaches
                // either worker while out of game.
                return;
            }

            // Read once so every effect in this tick sees the same profile even if the setter
            // replaces it meanwhile.
            var Profile = this._VibrationProfile;

            int BrakeDuration = this.BrakeDuration(Profile, gTData);
            int WheelDuration = this.WheelDurationCalc(Profile, gTData);

            int WheelMotorStrength = this.WheelStrength(Profile.SWProfile, gTData);
            int BrakePedalMotorStrength = this.BrakeStrength(Profile.BrakeProfile, gTData);
            int ThrottlePedalMotorStrength = this.ThrottleStrength(Profile.ThrottleProfile, gTData);

            // A zero strength sends no wheel command at all during this tick.
            if (WheelMotorStrength != 0)
            {
                // Both wheel motors get the same strength; the duration comes from
                // WheelDurationCalc.
                this._VibrationWorkerWheel.SetVibrationCommand(new DeviceControl.VibrationCommand(new int[] { WheelMotorStrength, WheelMotorStrength }, WheelDuration));
            }

            if (BrakePedalMotorStrength != 0 || ThrottlePedalMotorStrength != 0)
            {
                // The first motor carries brake strength and the second throttle strength, and
                // both use the duration from BrakeDuration.
                this._VibrationWorkerPedal.SetVibrationCommand(new DeviceControl.VibrationCommand(new int[] { BrakePedalMotorStrength, ThrottlePedalMotorStrength }, BrakeDuration));
            }
        }

        /// <summary>
        /// ABS takes precedence over traction control when both are active and enabled; otherwise
        /// 50 is returned.
        /// </summary>
        int WheelDurationCalc(VibrationProfile Profile, GTDataInfo gTData)
        {
            if (gTData.HasIsAbsActive && gTData.IsAbsActive && Profile.SWProfile.ABSEnabled)
            {
                return Profile.SWProfile.ABSDuration;
            }
            if (gTData.HasIsTcActive && gTData.IsTcActive && Profile.SWProfile.TractionControlEnabled)
            {
                return Profile.SWProfile.TractionControlDuration;
            }
            return 50;
        }

        /// <summary>
        /// Only ABS changes the pedal duration; throttle effects never alter it.
        /// </summary>
        int BrakeDuration(VibrationProfile Profile, GTDataInfo gTData)
        {
            if (gTData.HasIsAbsActive && gTData.IsAbsActive && Profile.BrakeProfile.ABSEnabled)
            {
                return Profile.BrakeProfile.ABSDuration;
            }
            return 50;
        }

        /// <summary>
        /// Effects do not add up: the largest single value wins, and the result is 0 only when no
        /// effect fires.
        /// </summary>
        int WheelStrength(VibrationSWProfile Profile, GTDataInfo gtData)
        {
            int w = 0;

            w = Math.Max(w, this.WheelStrengthAbs(Profile, gtData));
            w = Math.Max(w, this.WheelStrengthEngine(Profile, gtData));
            w = Math.Max(w, this.WheelStrengthRev(Profile, gtData));
            w = Math.Max(w, this.WheelSuspsensionTravel(Profile, gtData));
            w = Math.Max(w, this.WheelStrengthTc(Profile, gtData));
            w = Math.Max(w, this.WheelStrengthLock(Profile, gtData));
            w = Math.Max(w, this.WheelStrengthSpin(Profile, gtData));
            w = Math.Max(w, this.WheelStrengthUnderSteer(Profile, gtData));
            w = Math.Max(w, this.WheelStrengthOverSteer(Profile, gtData));


            return w;
        }

        /// <summary>
        /// Same max-of-effects scheme as WheelStrength, but each brake effect returns 0 or 100.
        /// </summary>
        int BrakeStrength(VibrationBrakeProfile BrakeProfile, GTDataInfo gtData)
        {
            int w = 0;

            w = Math.Max(w, this.BrakeStrengthAbs(BrakeProfile, gtData));
            w = Math.Max(w, this.BrakeStrengthLock(BrakeProfile, gtData));
            w = Math.Max(w, this.BrakeStrengthOverSteer(BrakeProfile, gtData));
            w = Math.Max(w, this.BrakeStrengthUnderSteer(BrakeProfile, gtData));
            w = Math.Max(w, this.BrakeStrengthSuspsensionTravel(BrakeProfile, gtData));


            return w;
        }

        /// <summary>
        /// Same max-of-effects scheme for the throttle motor, each effect returning 0 or 100.
        /// </summary>
        int ThrottleStrength(VibrationThrottleProfile ThrottleProfile, GTDataInfo gtData)
        {
            int w = 0;

            w = Math.Max(w, this.ThrottleSuspsensionTravel(ThrottleProfile, gtData));
            w = Math.Max(w, this.ThrootleStrengthRev(ThrottleProfile, gtData));
            w = Math.Max(w, this.ThrottleStrengthOverSteer(ThrottleProfile, gtData));
            w = Math.Max(w, this.ThrottleStrengthUnderSteer(ThrottleProfile, gtData));
            w = Math.Max(w, this.ThrootleStrengthSpin(ThrottleProfile, gtData));

            return w;
        }

        /// <summary>
        /// Returns 100 once either front travel delta reaches the profile threshold; the comparison
        /// is inclusive (&gt;=).
        /// </summary>
        private int ThrottleSuspsensionTravel(VibrationThrottleProfile Profile, GTDataInfo gTData)
        {
            if (!Profile.SuspensionTravelEnabled)
            {
                return 0;
            }

            if (!gTData.HasSuspensionTravelDeltaFrontLeft) // We assume here we don't have this data on all, if some missing 0 is value from gTData
            {
                return 0;
            }
            float cTL = gTData.SuspensionTravelDeltaFrontLeft;//Fr_Left
            float cTR = gTData.SuspensionTravelDeltaFrontRight;//Fr_right
            float cBL = gTData.SuspensionTravelDeltaFrontLeft;//Fr_Left
            float cBR = gTData.SuspensionTravelDeltaFrontRight;//Fr_right

            double cLimit = Profile.SuspensionTravelThreshhold;

            if (cTL >= cLimit || cTR >= cLimit || cBL >= cLimit || cBR >= cLimit)
            {
                return 100;
            }

            return 0;

        }

        /// <summary>
        /// Compares each wheel's absolute angular speed, rounded to two places, minus vehicle speed
        /// against the telemetry's WheelSpinThreshold rather than a profile value; e.g. speed 50,
        /// wheel 62 and threshold 10 give 12 &gt; 10 and return 100.
        /// </summary>
        int ThrootleStrengthSpin(VibrationThrottleProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasWheelAngularSpeedFrontLeft || !Profile.WheelSpinEnabled)
            {
                return 0;
            }

            if (!gTData.HasSpeedInKMH || !gTData.HasWheelSpinThreshold)
            {
                return 0;
            }

            float SpeedInKMH = gTData.SpeedInKMH;

            if (SpeedInKMH > 5) // Only factor if we actually move..
            {

                float Fronleft = gTData.WheelAngularSpeedFrontLeft;
                float FrontRight = gTData.WheelAngularSpeedFrontRight;
                float RearLeft = gTData.WheelAngularSpeedRearLeft;
                float RearRight = gTData.WheelAngularSpeedRearRight;

                Fronleft = (float)Math.Abs(Math.Round(Fronleft, 2));
                FrontRight = (float)Math.Abs(Math.Round(FrontRight, 2));
                RearLeft = (float)Math.Abs(Math.Round(RearLeft, 2));
                RearRight = (float)Math.Abs(Math.Round(RearRight, 2));

                double SpinLimit = gTData.WheelSpinThreshold;

                if (Fronleft - SpeedInKMH > SpinLimit || FrontRight - SpeedInKMH > SpinLimit || RearLeft - SpeedInKMH > SpinLimit || RearRight - SpeedInKMH > SpinLimit)
                {
                    return 100;
                }
            }


            return 0;
        }

        /// <summary>
        /// Fires only when both front slip angles, made absolute and rounded to two places,
        /// strictly exceed the absolute profile limit; e.g. 0.12 and 0.15 against 0.1 return 100,
        /// while 0.12 and 0.10 return 0.
        /// </summary>
        int ThrottleStrengthUnderSteer(VibrationThrottleProfile Profile, GTDataInfo gTData)
        {

            if (!gTData.HasWheelSlipAngleFrontLeft || !gTData.HasWheelSlipAngleFrontRight || !Profile.UnderSteerEnabled)
            {
                return 0;
            }

            double SlipAngle = 0;

            double WheelSlipAngleFrontLeft = gTData.WheelSlipAngleFrontLeft;
            double WheelSlipAngleFrontRight = gTData.WheelSlipAngleFrontRight;


            WheelSlipAngleFrontLeft = Math.Abs(Math.Round(WheelSlipAngleFrontLeft, 2));
            WheelSlipAngleFrontRight = Math.Abs(Math.Round(WheelSlipAngleFrontRight, 2));

            SlipAngle = Profile.UnderSteerFrictionLimitAngle;

            SlipAngle = Math.Abs(Math.Round(SlipAngle, 2));

            if (WheelSlipAngleFrontLeft > SlipAngle && WheelSlipAngleFrontRight > SlipAngle)
            {
                return 100;
            }

            return 0;
        }

        /// <summary>
        /// Same strict test as ThrottleStrengthUnderSteer, applied to the two rear slip angles with
        /// OverSteerFrictionLimitAngle.
        /// </summary>
        int ThrottleStrengthOverSteer(VibrationThrottleProfile Profile, GTDataInfo gTData)
        {

            if (!gTData.HasWheelSlipAngleRearLeft || !gTData.HasWheelSlipAngleFrontRight || !Profile.OverSteerEnabled)
            {
                return 0;
            }

            double SlipAngle = 0;

            double WheelSlipAngleRearLeft = gTData.WheelSlipAngleRearLeft;
            double WheeSlipAngleRearRight = gTData.WheelSlipAngleRearRight;


            WheelSlipAngleRearLeft = Math.Abs(Math.Round(WheelSlipAngleRearLeft, 2));
            WheeSlipAngleRearRight = Math.Abs(Math.Round(WheeSlipAngleRearRight, 2));

            SlipAngle = Profile.OverSteerFrictionLimitAngle; // Common

            SlipAngle = Math.Abs(Math.Round(SlipAngle, 2));

            if (WheelSlipAngleRearLeft > SlipAngle && WheeSlipAngleRearRight > SlipAngle)
            {
                return 100;
            }

            return 0;
        }

        /// <summary>
        /// Returns a fixed 100 whenever ABS is reported active and the brake profile enables it.
        /// </summary>
        int BrakeStrengthAbs(VibrationBrakeProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasIsAbsActive || !gTData.IsAbsActive || !Profile.ABSEnabled)
            {
                return 0;
            }

            return 100;
        }

        int BrakeStrengthSuspsensionTravel(VibrationBrakeProfile Profile, GTDataInfo gTData)
        {
            if (!Profile.SuspensionTravelEnabled)
            {
                return 0;
            }

            if (!gTData.HasSuspensionTravelDeltaFrontLeft) // We assume here we don't have this data on all, if some missing 0 is value from gTData
            {
                return 0;
            }
            float cTL = gTData.SuspensionTravelDeltaFrontLeft;//Fr_Left
            float cTR = gTData.SuspensionTravelDeltaFrontRight;//Fr_right
            float cBL = gTData.SuspensionTravelDeltaFrontLeft;//Fr_Left
            float cBR = gTData.SuspensionTravelDeltaFrontRight;//Fr_right

            double cLimit = Profile.SuspensionTravelThreshhold;

            int vStreng = 100;


            if (cTL >= cLimit || cTR >= cLimit || cBL >= cLimit || cBR >= cLimit)
            {
                return vStreng;
            }

            return 0;
        }

        /// <summary>
        /// Vibrates only while braking (VibrPower above 0) above 10 km/h, which also keeps the
        /// ratios from dividing by zero; a wheel counts as locked when its speed divided by vehicle
        /// speed falls below the threshold, e.g. wheel 60 at speed 100 gives 0.6.
        /// </summary>
        int BrakeStrengthLock(VibrationBrakeProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasWheelAngularSpeedFrontLeft || !Profile.WheelLockEnabled || !gTData.HasSpeedInKMH || !gTData.HasBrake)
            {
                return 0;
            }

            float MaxBrakePressure = 1.5f;

            float VibrPower = gTData.Brake * MaxBrakePressure * 100;
            float SpeedInKMH = gTData.SpeedInKMH;
            double BasicThreshhold = gTData.WheelLockThreshold;

            if (VibrPower > 0 && SpeedInKMH > 10)
            {

                float Fronleft = gTData.WheelAngularSpeedFrontLeft;
                float FrontRight = gTData.WheelAngularSpeedFrontRight;
                float RearLeft = gTData.WheelAngularSpeedRearLeft;
                float RearRight = gTData.WheelAngularSpeedRearRight;

                Fronleft = (float)Math.Abs(Math.Round(Fronleft, 2));
                FrontRight = (float)Math.Abs(Math.Round(FrontRight, 2));
                RearLeft = (float)Math.Abs(Math.Round(RearLeft, 2));
                RearRight = (float)Math.Abs(Math.Round(RearRight, 2));


                // Uses the telemetry's WheelLockThreshold when present and falls back to 0.7
                // otherwise.
                if (gTData.HasWheelLockThreshold)
                {
                    if (Math.Abs(Fronleft / SpeedInKMH) < BasicThreshhold ||
                    Math.Abs(FrontRight / SpeedInKMH) < BasicThreshhold ||
                    Math.Abs(RearLeft / SpeedInKMH) < BasicThreshhold ||
                    Math.Abs(RearRight / SpeedInKMH) < BasicThreshhold)
                    {
                        return 100;
                    }
                }
                else
                {
                    if (Math.Abs(Fronleft / SpeedInKMH) < 0.7 ||
                        Math.Abs(FrontRight / SpeedInKMH) < 0.7 ||
                        Math.Abs(RearLeft / SpeedInKMH) < 0.7 ||
                        Math.Abs(RearRight / SpeedInKMH) < 0.7)
                        {
                            return 100;
                        }
                }
                

                
            }


            return 0;
        }

        /// <summary>
        /// The threshold is a percentage of MaxRPM and inclusive; e.g. MaxRPM 8000 and
        /// RevThreshhold 95 give 7600, so RPM 7700 returns 100. The zero check returns 0 before a
        /// threshold of 0 could fire at any RPM.
        /// </summary>
        int ThrootleStrengthRev(VibrationThrottleProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasRPM || !gTData.HasMaxRPM || !Profile.RevEnabled)
            {
                return 0;
            }

            if (gTData.MaxRPM == 0)
            {
                return 0;
            }

            int CurrentRPM = gTData.RPM;
            int MaxRPM = gTData.MaxRPM;

            double Threshold = MaxRPM * Profile.RevThreshhold / 100d;
            if (CurrentRPM >= Threshold)
            {
                return 100;
            }


            return 0;
        }

        /// <summary>
        /// Same strict two-front-wheel test as the throttle understeer effect, driven by the brake
        /// profile's switch and limit.
        /// </summary>
        int BrakeStrengthUnderSteer(VibrationBrakeProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasWheelSlipAngleFrontLeft || !gTData.HasWheelSlipAngleFrontRight || !Profile.UnderSteerEnabled)
            {
                return 0;
            }

            double SlipAngle = 0;

            double WheelSlipAngleFrontLeft = gTData.WheelSlipAngleFrontLeft;
            double WheelSlipAngleFrontRight = gTData.WheelSlipAngleFrontRight;


            WheelSlipAngleFrontLeft = Math.Abs(Math.Round(WheelSlipAngleFrontLeft, 2));
            WheelSlipAngleFrontRight = Math.Abs(Math.Round(WheelSlipAngleFrontRight, 2));

            SlipAngle = Profile.UnderSteerFrictionLimitAngle;

            SlipAngle = Math.Abs(Math.Round(SlipAngle, 2));

            if (WheelSlipAngleFrontLeft > SlipAngle && WheelSlipAngleFrontRight > SlipAngle)
            {
                return 100;
            }

            return 0;
        }

        /// <summary>
        /// Same strict two-rear-wheel test as the throttle oversteer effect, using
        /// OverSteerFricitonLimitAngle from the brake profile.
        /// </summary>
        int BrakeStrengthOverSteer(VibrationBrakeProfile Profile, GTDataInfo gTData)
        {

            if (!gTData.HasWheelSlipAngleRearLeft || !gTData.HasWheelSlipAngleFrontRight || !Profile.OverSteerEnabled)
            {
                return 0;
            }

            double SlipAngle = 0;

            double WheelSlipAngleRearLeft = gTData.WheelSlipAngleRearLeft;
            double WheeSlipAngleRearRight = gTData.WheelSlipAngleRearRight;


            WheelSlipAngleRearLeft = Math.Abs(Math.Round(WheelSlipAngleRearLeft, 2));
            WheeSlipAngleRearRight = Math.Abs(Math.Round(WheeSlipAngleRearRight, 2));

            SlipAngle = Profile.OverSteerFricitonLimitAngle; // Common

            SlipAngle = Math.Abs(Math.Round(SlipAngle, 2));

            if (WheelSlipAngleRearLeft > SlipAngle && WheeSlipAngleRearRight > SlipAngle)
            {
                return 100;
            }

            return 0;
        }

        /// <summary>
        /// Wheel effects scale their profile strength by 10, e.g. ABSStrength 7 gives 70.
        /// </summary>
        int WheelStrengthAbs(VibrationSWProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasIsAbsActive || !gTData.IsAbsActive || !Profile.ABSEnabled)
            {
                return 0;
            }

            return Profile.ABSStrength * 10;
        }

        /// <summary>
        /// Above EngineInitialVibration percent of MaxRPM, strength grows with the square of RPM
        /// over MaxRPM; e.g. MaxRPM 8000 and initial 50 give threshold 4000, and RPM 6000 with
        /// EngineStrength 8 gives 0.5625 * 8 * 10 = 45.
        /// </summary>
        int WheelStrengthEngine(VibrationSWProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasRPM || !gTData.HasMaxRPM || !Profile.EngineEnabled)
            {
                return 0;
            }

            float CurrentRPM = gTData.RPM;
            float MaxRPM = gTData.MaxRPM;

            // Stops the squared ratio below from dividing by zero and a threshold of 0 from firing
            // at any RPM.
            if (MaxRPM == 0)
            {
                return 0;
            }

            float Threshold = MaxRPM * Profile.EngineInitialVibration / 100f;

            if (CurrentRPM >= Threshold)
            {
                float EnginePercentage = (CurrentRPM * CurrentRPM) / (MaxRPM * MaxRPM);
                return (int)(((EnginePercentage) * Profile.EngineStrength) * 10.0f);
            }

            return 0;


        }

        /// <summary>
        /// Same inclusive percentage threshold as ThrootleStrengthRev, but returns
        /// RevLimiterStrength * 10 instead of 100.
        /// </summary>
        int WheelStrengthRev(VibrationSWProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasRPM || !gTData.HasMaxRPM || !Profile.RevLimiterEnabled)
            {
                return 0;
            }

            if (gTData.MaxRPM == 0)
            {
                return 0;
            }

            int CurrentRPM = gTData.RPM;
            int MaxRPM = gTData.MaxRPM;

            double Threshold = MaxRPM * Profile.RevLimiterThreshhold / 100d;
            if (CurrentRPM >= Threshold)
            {
                return Profile.RevLimiterStrength * 10;
            }


            return 0;
        }

        /// <summary>
        /// Same inclusive front-delta test as the pedal versions, returning
        /// SuspensionTravelStrength * 10.
        /// </summary>
        int WheelSuspsensionTravel(VibrationSWProfile Profile,GTDataInfo gTData)
        {
            if (!Profile.SuspensionTravelEnabled)
            {
                return 0;
            }

            if(!gTData.HasSuspensionTravelDeltaFrontLeft) // We assume here we don't have this data on all, if some missing 0 is value from gTData
            {
                return 0;
            }
            float cTL = gTData.SuspensionTravelDeltaFrontLeft;//Fr_Left
            float cTR = gTData.SuspensionTravelDeltaFrontRight;//Fr_right
            float cBL = gTData.SuspensionTravelDeltaFrontLeft;//Fr_Left
            float cBR = gTData.SuspensionTravelDeltaFrontRight;//Fr_right

            double cLimit = Profile.SuspensionTravelThreshhold;


            if(cTL >= cLimit || cTR>= cLimit||cBL>= cLimit || cBR >=cLimit)
            {
                return Profile.SuspensionTravelStrength * 10;
            }

            return 0;
        }

        /// <summary>
        /// Returns TractionControlStrength * 10 while traction control is reported active and
        /// enabled.
        /// </summary>
        int WheelStrengthTc(VibrationSWProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasIsTcActive || !gTData.IsTcActive || !Profile.TractionControlEnabled)
            {
                return 0;
            }

            return Profile.TractionControlStrength * 10;
        }

        /// <summary>
        /// Same braking and speed gate as BrakeStrengthLock, but always uses the fixed 0.7 ratio
        /// and never reads WheelLockThreshold.
        /// </summary>
        int WheelStrengthLock(VibrationSWProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasWheelAngularSpeedFrontLeft || !Profile.WheelLockEnabled || !gTData.HasSpeedInKMH || !gTData.HasBrake)
            {
                return 0;
            }

            float MaxBrakePressure = 1.5f;

            float VibrPower = gTData.Brake * MaxBrakePressure * 100;
            float SpeedInKMH = gTData.SpeedInKMH;

            if (VibrPower > 0 && SpeedInKMH > 10) // Only factor if we actually move..
            {

                float Fronleft = gTData.WheelAngularSpeedFrontLeft;
                float FrontRight = gTData.WheelAngularSpeedFrontRight;
                float RearLeft = gTData.WheelAngularSpeedRearLeft;
                float RearRight = gTData.WheelAngularSpeedRearRight;

                Fronleft = (float)Math.Abs(Math.Round(Fronleft, 2));
                FrontRight = (float)Math.Abs(Math.Round(FrontRight, 2));
                RearLeft = (float)Math.Abs(Math.Round(RearLeft, 2));
                RearRight = (float)Math.Abs(Math.Round(RearRight, 2));

                float vStrength = Profile.WheelLockStrength;

                if (Math.Abs(Fronleft / SpeedInKMH) < 0.7 ||
                    Math.Abs(FrontRight / SpeedInKMH) < 0.7 ||
                    Math.Abs(RearLeft / SpeedInKMH) < 0.7 ||
                    Math.Abs(RearRight / SpeedInKMH) < 0.7)
                {
                    return (int)(vStrength * 10);
                }
            }


            return 0;
        }

        /// <summary>
        /// Same spin test as ThrootleStrengthSpin, returning WheelSpinStrength * 10 instead of 100.
        /// </summary>
        int WheelStrengthSpin(VibrationSWProfile Profile, GTDataInfo gTData)
        {
            if (!gTData.HasWheelAngularSpeedFrontLeft || !Profile.WheelSpinEnabled)
            {
                return 0;
            }

            if (!gTData.HasSpeedInKMH || !gTData.HasWheelSpinThreshold)
            {
                return 0;
            }

            float SpeedInKMH = gTData.SpeedInKMH;

            if (SpeedInKMH > 5) // Only factor if we actually move..
            {

                float Fronleft = gTData.WheelAngularSpeedFrontLeft;
                float FrontRight = gTData.WheelAngularSpeedFrontRight;
                float RearLeft = gTData.WheelAngularSpeedRearLeft;
                float RearRight = gTData.WheelAngularSpeedRearRight;

                Fronleft = (float)Math.Abs(Math.Round(Fronleft, 2));
                FrontRight = (float)Math.Abs(Math.Round(FrontRight, 2));
                RearLeft = (float)Math.Abs(Math.Round(RearLeft, 2));
                RearRight = (float)Math.Abs(Math.Round(RearRight, 2));

                double SpinLimit = gTData.WheelSpinThreshold;

                int vStrength = Profile.WheelSpinStrength;

                if (Fronleft - SpeedInKMH > SpinLimit || FrontRight - SpeedInKMH > SpinLimit || RearLeft - SpeedInKMH > SpinLimit || RearRight - SpeedInKMH > SpinLimit)
                {
                    return vStrength * 10;
                }
            }


            return 0;
        }

        /// <summary>
        /// Same strict two-front-wheel test, using UnderSteerFL as the limit and returning
        /// UnderSteerStrength * 10.
        /// </summary>
        int WheelStrengthUnderSteer(VibrationSWProfile Profile, GTDataInfo gTData)
        {

            if (!gTData.HasWheelSlipAngleFrontLeft || !gTData.HasWheelSlipAngleFrontRight || !Profile.UnderSteerEnabled)
            {
                return 0;
            }

            double SlipAngle = 0;

            double WheelSlipAngleFrontLeft = gTData.WheelSlipAngleFrontLeft;
            double WheelSlipAngleFrontRight = gTData.WheelSlipAngleFrontRight;


            WheelSlipAngleFrontLeft = Math.Abs(Math.Round(WheelSlipAngleFrontLeft, 2));
            WheelSlipAngleFrontRight = Math.Abs(Math.Round(WheelSlipAngleFrontRight, 2));

            SlipAngle = Profile.UnderSteerFL;

            SlipAngle = Math.Abs(Math.Round(SlipAngle, 2));

            int vStrength = Profile.UnderSteerStrength;

            if (WheelSlipAngleFrontLeft > SlipAngle && WheelSlipAngleFrontRight > SlipAngle)
            {
                return vStrength * 10;
            }

            return 0;
        }

        /// <summary>
        /// Same strict two-rear-wheel test, gated by OverSteerWheelEnabled and limited by
        /// OverSteerFL, returning OverSteerStrength * 10.
        /// </summary>
        int WheelStrengthOverSteer(VibrationSWProfile Profile, GTDataInfo gTData)
        {

            if (!gTData.HasWheelSlipAngleRearLeft || !gTData.HasWheelSlipAngleFrontRight || !Profile.OverSteerWheelEnabled)
            {
                return 0;
            }

            double SlipAngle = 0;

            double WheelSlipAngleRearLeft = gTData.WheelSlipAngleRearLeft;
            double WheeSlipAngleRearRight = gTData.WheelSlipAngleRearRight;


            WheelSlipAngleRearLeft = Math.Abs(Math.Round(WheelSlipAngleRearLeft, 2));
            WheeSlipAngleRearRight = Math.Abs(Math.Round(WheeSlipAngleRearRight, 2));

            SlipAngle = Profile.OverSteerFL;

            SlipAngle = Math.Abs(Math.Round(SlipAngle, 2));

            int vStrength = Profile.OverSteerStrength;

            if (WheelSlipAngleRearLeft > SlipAngle && WheeSlipAngleRearRight > SlipAngle)
            {
                return vStrength * 10;
            }

            return 0;
        }

        /// <summary>
        /// Sends ABSStrength * 10 on both wheel motors for duration 1000 when ABS is enabled,
        /// without reading telemetry or the running state.
        /// </summary>
        void VibrationWheelTest(double deltaTime, double AbsTime, VibrationProfile Profile)
        {
            if (Profile.SWProfile.ABSEnabled)
            {
                this._VibrationWorkerWheel.SetVibrationCommand(new DeviceControl.VibrationCommand(new int[] { Profile.SWProfile.ABSStrength * 10, Profile.SWProfile.ABSStrength * 10 }, 1000));
                return;
            }
        }


        /// <summary>
        /// Sends EngineStrength * 10 and RevLimiterStrength * 10 to the two pedal motors for
        /// duration 1000 when either effect is enabled; the engine check comes first, but both
        /// branches send the same command.
        /// </summary>
        void VibrationPedalTest(double deltaTime, double AbsTime, VibrationProfile Profile)
        {
            if (Profile.SWProfile.EngineEnabled)
            {
                this._VibrationWorkerPedal.SetVibrationCommand(new DeviceControl.VibrationCommand(new int[] { Profile.SWProfile.EngineStrength * 10, Profile.SWProfile.RevLimiterStrength * 10 }, 1000));
                return;
            }

            if (Profile.SWProfile.RevLimiterEnabled)
            {
                this._VibrationWorkerPedal.SetVibrationCommand(new DeviceControl.VibrationCommand(new int[] { Profile.SWProfile.EngineStrength * 10, Profile.SWProfile.RevLimiterStrength * 10 }, 1000));
                return;
            }
        }
    }
}
