/*
 * Turns game telemetry into force-feedback damping for the wheel. A caller invokes Tick
 * repeatedly; each tick checks the game, telemetry and wheel-arrived flags from
 * FeatureControllerBase and sends zero damping if any is missing, otherwise it sends the larger of
 * a speed-based and a reverse-gear value to the FFB worker. The profile lives in a private field
 * copied on every get and set, and DeviceLocker guards the worker assignment and the rim-angle
 * read.
 */
using FeatureControl;
using GameTelemetry;
using System;
using System.Linq;

namespace ObriRio
{
    public class FeatureControllerFFB : FeatureControllerBase
    {
        /// <summary>
        /// Returns and stores deep copies, so edits a caller makes to a profile object after get or
        /// set never reach the one Tick uses.
        /// </summary>
        public FeaturePropertyDynamicFFB Profile
        {
            get
            {
                return _Profile.DeepCopy();
            }
            set
            {
                _Profile = value.DeepCopy();
            }
        }

        FeaturePropertyDynamicFFB _Profile = new FeaturePropertyDynamicFFB();

        DeviceControl.IFFBWorker _Worker = new DeviceControl.FFBWorker();
        IDeviceAdapterInput _InputAdapter { get; set; } = new NoInputDeviceAdapter();


        object DeviceLocker = new object();

        public FeatureControllerFFB(DeviceControl.IFFBWorker FFBWorker)
        {
            lock (DeviceLocker)
            {
                _Worker = FFBWorker;
            }
        }

        public void SetDeviceAdapter(IDeviceAdapterInput InputAdapter)
        {
            _InputAdapter = InputAdapter;
        }

        public void Tick(double deltaTime, double AbsTime)
        {
            // Reads the profile reference once so both damping calculations in this tick use the
            // same object even if the setter replaces it meanwhile.
            var Profile = this._Profile;
            var gtData = this._TelemetryData;

            var notInGame = !this._IsGameRunning;
            notInGame |= !this._IsTelemetryRunning;
            if (_TelemetryData == null)
            {
                notInGame = true;
            }
            notInGame |= (!this._IsWheelArrived);
            if (notInGame)
            {
                // Zero is sent on every tick while out of game, so the worker's last command is
                // replaced by zero damping.
                this.SetDamping(0);
                return;
            }

            int CalculatedDamping = 0;

            // Both calculations return 0 or more, so starting from 0 and taking the maximum picks
            // the stronger effect rather than adding them.
            CalculatedDamping = Math.Max(CalculatedDamping, this.CalcSpeedDamping(gtData, Profile));
            CalculatedDamping = Math.Max(CalculatedDamping, this.CalcReverseDamping(gtData, Profile));

            this.SetDamping(CalculatedDamping);
        }

        int CalcSpeedDamping(GTDataInfo gTData, FeaturePropertyDynamicFFB Profile)
        {
            if (!Profile.SpeedDamping.SpeedDampingEnabled)
            {
                return 0;
            }

            int SpeedThreshhold = Profile.SpeedDamping.SpeedThreshhold;
            int SpeedThreshholdMax = Profile.SpeedDamping.SpeedThreshholdMax;
            int WheelAngleRange = Profile.SpeedDamping.WheelAngleRange;
            int DamperStrength = Profile.SpeedDamping.DamperStrength;


            float SpeedInKMH = gTData.SpeedInKMH;

            int RimAngle = 0;
            lock (DeviceLocker)
            {
                RimAngle = Math.Abs(_InputAdapter.WheelRimAngleGet());
            }

            // Damping applies only while the absolute rim angle is inside WheelAngleRange; with a
            // range of 0 this is never true, which also keeps the ratio below from dividing by
            // zero.
            bool WheelAngleRangeIncreased = (RimAngle < WheelAngleRange);

            int CalculatedDamping = 0;

            if (SpeedInKMH >= SpeedThreshhold && SpeedThreshhold > 0 && WheelAngleRangeIncreased)
            {
                // Example: threshold 20, max 60, range 100, strength 50, speed 40, rim angle 25
                // give angle ratio 0.75, cap 5000, speed ratio 0.5, then 2500, then 1875; at speed
                // 100 the speed ratio 2 gives 10000, clamped to 5000, then 3750.
                double WheelAngLeRangeRatio = (double)(WheelAngleRange - RimAngle) / (double)WheelAngleRange;
                float DamperStrengthInPercent = (float)DamperStrength / 100;
                float DamperStrengthMax = (10000.0f * DamperStrengthInPercent);
                // When threshold equals max the speed ratio would divide by zero, so the full cap
                // is used, scaled only by the angle ratio.
                if (SpeedThreshhold != SpeedThreshholdMax)
                {
                    float SpeedRatio = (SpeedInKMH - SpeedThreshhold) / ((float)SpeedThreshholdMax - SpeedThreshhold);
                    CalculatedDamping = (int)(DamperStrengthMax * SpeedRatio);
                    if (CalculatedDamping > DamperStrengthMax)
                    {
                        CalculatedDamping = (int)DamperStrengthMax;
                    }
                    CalculatedDamping = (int)(CalculatedDamping * WheelAngLeRangeRatio);
                }
                else
                {
                    CalculatedDamping = (int)(DamperStrengthMax * WheelAngLeRangeRatio);
                }
            }

            return CalculatedDamping;
        }

        int CalcReverseDamping(GTDataInfo gTData, FeaturePropertyDynamicFFB Profile)
        {
            if (!Profile.ReverseDamping.ReverseDampingEnabled)
            {
                return 0;
            }

            if (!gTData.HasiGear || !gTData.HasSpeedInKMH)
            {
                return 0;
            }

            int FadeIntesity = Profile.ReverseDamping.FadeIntesity;
            int DamperStrength = Profile.ReverseDamping.DamperStrength; // 0-100

            int CalculatedDamping = 0;

            if (gTData.iGear < 0 && gTData.SpeedInKMH > 5.0f)
            {
                int SpeedMulti = (int)(gTData.SpeedInKMH * 50);
                // Equals (FadeIntesity + 1) * SpeedMulti; e.g. speed 10 and FadeIntesity 2 give
                // SpeedMulti 500 and damping 1500, which DamperStrength 10 (cap 1000) clamps to
                // 1000.
                CalculatedDamping = (FadeIntesity * SpeedMulti) + SpeedMulti;

                float DamperStrengthInPercent = (float)DamperStrength / 100;
                float DamperStrengthMax = (10000.0f * DamperStrengthInPercent);

                if (CalculatedDamping > DamperStrengthMax)
                {
                    CalculatedDamping = (int)DamperStrengthMax;
                }
            }

            return CalculatedDamping;
        }

        void SetDamping(int Damping)
        {
            // Wraps the value in an FFBDampingCommand with int.MaxValue as its second argument.
            _Worker.SetDampingCommand(new DeviceControl.FFBDampingCommand(Damping, int.MaxValue));
        }
    }
}
