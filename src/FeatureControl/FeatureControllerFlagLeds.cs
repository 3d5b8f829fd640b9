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
        private FlagLed EvaluateActiveEvent(FlagLedsProfile Profile, GTDataInfo Data)
        {
            FlagLed Active = null;
            CheckEvent(Profile.IsLightsOn, Data.HasLightsOn && Data.IsLightsOn, ref Active);
            CheckEvent(Profile.IsRainLights, Data.HasRainLights && Data.IsRainLights, ref Active);
            CheckEvent(Profile.IsFlashinglights, Data.HasFlashinglights && Data.IsFlashinglights, ref Active);
            CheckEvent(Profile.IsDirectionLightsLeft, Data.HasDirectionLightsLeft && Data.IsDirectionLightsLeft, ref Active);
            CheckEvent(Profile.IsDirectionLightsRight, Data.HasDirectionLightsRight && Data.IsDirectionLightsRight, ref Active);

            CheckEvent(Profile.IsFlagOrange, Data.HasIsFlagOrange && Data.IsFlagOrange, ref Active);
            CheckEvent(Profile.IsFlagWhite, Data.HasIsFlagWhite && Data.IsFlagWhite, ref Active);
            CheckEvent(Profile.IsFlagGreen, Data.HasIsFlagGreen && Data.IsFlagGreen, ref Active);
            CheckEvent(Profile.IsFlagBlue, Data.HasIsFlagBlue && Data.IsFlagBlue, ref Active);
            CheckEvent(Profile.IsFlagYellow, Data.HasIsFlagYellow && Data.IsFlagYellow, ref Active);
            CheckEvent(Profile.IsFlagRed, Data.HasIsFlagRed && Data.IsFlagRed, ref Active);

            CheckEvent(Profile.IsP2PAvailable, Data.HasIsP2PAvailable && Data.IsP2PAvailable, ref Active);
            CheckEvent(Profile.IsP2PActive, Data.HasIsP2PActive && Data.IsP2PActive, ref Active);
            CheckEvent(Profile.IsDrsInAction, Data.HasIsDrsActive && Data.IsDrsActive, ref Active);
            CheckEvent(Profile.IsDrsAllowed, Data.HasIsDrsAllowed && Data.IsDrsAllowed, ref Active);

            CheckEvent(Profile.WheelLock, IsWheelLock(Data), ref Active);
            CheckEvent(Profile.WheelSpin, IsWheelSpin(Data), ref Active);
            CheckEvent(Profile.IsTCInAction, Data.HasIsTcActive && Data.IsTcActive, ref Active);
            CheckEvent(Profile.IsAbsInAction, Data.HasIsAbsActive && Data.IsAbsActive, ref Active);

            CheckEvent(Profile.IsInPit, Data.HasIsInPit && Data.IsInPit, ref Active);
            CheckEvent(Profile.IsPitLimiterOn, Data.HasIsPitLimiterOn && Data.IsPitLimiterOn, ref Active);
            return Active;
        }

        /// <summary>
        /// An enabled event that is on replaces the one found so far.
        /// </summary>
        private static void CheckEvent(FlagLed Event, bool IsOn, ref FlagLed Active)
        {
            if (IsOn && Event != null && Event.IsActive)
                Active = Event;
        }

        /// <summary>
        /// A rear slip angle times the threshold above 1, or above 5 km/h a wheel faster than the
        /// car by more than the threshold.
        /// </summary>
        private static bool IsWheelSpin(GTDataInfo Data)
        {
            if (!Data.HasWheelSpinThreshold)
                return false;
            if (Data.HasWheelSlipAngleFrontLeft && (Data.WheelSlipAngleRearLeft * Data.WheelSpinThreshold > 1.0 || Data.WheelSlipAngleRearRight * Data.WheelSpinThreshold > 1.0))
                return true;
            if (!Data.HasWheelAngularSpeedFrontLeft || !Data.HasSpeedInKMH || Data.SpeedInKMH <= 5)
                return false;
            foreach (float Wheel in new[] { Data.WheelAngularSpeedFrontLeft, Data.WheelAngularSpeedFrontRight, Data.WheelAngularSpeedRearLeft, Data.WheelAngularSpeedRearRight })
            {
                if (Math.Abs(Math.Round(Wheel, 2)) - Data.SpeedInKMH > Data.WheelSpinThreshold)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A front slip angle times the lock threshold above 1.
        /// </summary>
        private static bool IsWheelLock(GTDataInfo Data)
        {
            return Data.HasWheelSlipAngleFrontLeft && Data.HasWheelLockThreshold
                && (Data.WheelSlipAngleFrontLeft * Data.WheelLockThreshold > 1.0 || Data.WheelSlipAngleFrontRight * Data.WheelLockThreshold > 1.0);
        }
    }
}
