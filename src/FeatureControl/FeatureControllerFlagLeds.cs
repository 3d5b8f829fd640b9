using System;
using GameTelemetry;

namespace FeatureControl
{
    /// <summary>
    /// Picks the active flag LED event from the profile and telemetry on each tick and hands its
    /// 6-LED state to the worker. The profile is held as a private deep copy.
    /// </summary>
    public class FeatureControllerFlagLeds : FeatureControllerBase
    {
        private DeviceControl.ILEDWorker _FlagLedWorker;
        private FlagLedsProfile _FlagLedsProfile = FlagLedsCreator.CreateDefaulFlagLeds();

        public FeatureControllerFlagLeds(DeviceControl.ILEDWorker FlagLedWorker)
        {
            _FlagLedWorker = FlagLedWorker;
        }

        /// <summary>
        /// Copies in both directions, so outside edits cannot change the live profile.
        /// </summary>
        public FlagLedsProfile FlagLedsPropertys
        {
            get => _FlagLedsProfile.DeepCopy();
            set
            {
                _SyncMutex.WaitOne();
                _FlagLedsProfile = value.DeepCopy();
                _SyncMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Without game, telemetry, wheel, an enabled profile, the in-game state or an active event,
        /// a null state switches the LEDs off.
        /// </summary>
        public void Tick(double deltaTime, double AbsTime)
        {
            FlagLedsProfile Profile = _FlagLedsProfile;
            GTDataInfo Data = _TelemetryData;
            FlagLed Active = null;
            if (_IsGameRunning && _IsTelemetryRunning && _IsWheelArrived && Data != null && Profile.IsEnabled
                && (!Data.HasIsInGame || Data.IsInGame))
            {
                Active = EvaluateActiveEvent(Profile, Data);
            }
            if (Active == null)
            {
                _FlagLedWorker.SetLedState(null);
                return;
            }
            // An interval blinks in equal halves; zero is a steady light.
            uint Half = (uint)Math.Max(Active.Interval, 0) / 2;
            _FlagLedWorker.SetLedState(new DeviceControl.LedState(Active.ColorStrip.DeepCopy(), Half != 0 ? Half : 1000, Half, false, Profile.Brightness));
        }

        /// <summary>
        /// Later checks override earlier ones: lights, flags, P2P, DRS active, DRS allowed,
        /// lock/spin/TC/ABS, pit, pit limiter (the last wins). Events not enabled are skipped.
        /// </summary>
        private FlagLed EvaluateActiveEvent(FlagLedsProfile P, GTDataInfo D)
        {
            FlagLed Active = null;
            void Check(FlagLed Event, bool IsOn)
            {
                if (IsOn && Event != null && Event.IsActive)
                    Active = Event;
            }
            Check(P.IsLightsOn, D.HasLightsOn && D.IsLightsOn);
            Check(P.IsRainLights, D.HasRainLights && D.IsRainLights);
            Check(P.IsFlashinglights, D.HasFlashinglights && D.IsFlashinglights);
            Check(P.IsDirectionLightsLeft, D.HasDirectionLightsLeft && D.IsDirectionLightsLeft);
            Check(P.IsDirectionLightsRight, D.HasDirectionLightsRight && D.IsDirectionLightsRight);

            Check(P.IsFlagOrange, D.HasIsFlagOrange && D.IsFlagOrange);
            Check(P.IsFlagWhite, D.HasIsFlagWhite && D.IsFlagWhite);
            Check(P.IsFlagGreen, D.HasIsFlagGreen && D.IsFlagGreen);
            Check(P.IsFlagBlue, D.HasIsFlagBlue && D.IsFlagBlue);
            Check(P.IsFlagYellow, D.HasIsFlagYellow && D.IsFlagYellow);
            Check(P.IsFlagRed, D.HasIsFlagRed && D.IsFlagRed);

            Check(P.IsP2PAvailable, D.HasIsP2PAvailable && D.IsP2PAvailable);
            Check(P.IsP2PActive, D.HasIsP2PActive && D.IsP2PActive);
            Check(P.IsDrsInAction, D.HasIsDrsActive && D.IsDrsActive);
            Check(P.IsDrsAllowed, D.HasIsDrsAllowed && D.IsDrsAllowed);

            Check(P.WheelLock, IsWheelLock(D));
            Check(P.WheelSpin, IsWheelSpin(D));
            Check(P.IsTCInAction, D.HasIsTcActive && D.IsTcActive);
            Check(P.IsAbsInAction, D.HasIsAbsActive && D.IsAbsActive);

            Check(P.IsInPit, D.HasIsInPit && D.IsInPit);
            Check(P.IsPitLimiterOn, D.HasIsPitLimiterOn && D.IsPitLimiterOn);
            return Active;
        }

        /// <summary>
        /// A rear slip angle times the threshold above 1, or above 5 km/h a wheel faster than the
        /// car by more than the threshold.
        /// </summary>
        private static bool IsWheelSpin(GTDataInfo D)
        {
            if (!D.HasWheelSpinThreshold)
                return false;
            if (D.HasWheelSlipAngleFrontLeft && (D.WheelSlipAngleRearLeft * D.WheelSpinThreshold > 1.0 || D.WheelSlipAngleRearRight * D.WheelSpinThreshold > 1.0))
                return true;
            if (!D.HasWheelAngularSpeedFrontLeft || !D.HasSpeedInKMH || D.SpeedInKMH <= 5)
                return false;
            foreach (float Wheel in new[] { D.WheelAngularSpeedFrontLeft, D.WheelAngularSpeedFrontRight, D.WheelAngularSpeedRearLeft, D.WheelAngularSpeedRearRight })
            {
                if (Math.Abs(Math.Round(Wheel, 2)) - D.SpeedInKMH > D.WheelSpinThreshold)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A front slip angle times the lock threshold above 1.
        /// </summary>
        private static bool IsWheelLock(GTDataInfo D)
        {
            return D.HasWheelSlipAngleFrontLeft && D.HasWheelLockThreshold
                && (D.WheelSlipAngleFrontLeft * D.WheelLockThreshold > 1.0 || D.WheelSlipAngleFrontRight * D.WheelLockThreshold > 1.0);
        }
    }
}
