/*
 * Defines VibrationProfile, which owns one VibrationSWProfile, one VibrationBrakeProfile and one
 * VibrationThrottleProfile. Each class holds public fields with default values and a DeepCopy that
 * builds a new instance and copies those fields one by one. VibrationProfile.DeepCopy calls the
 * three sub-profile copies, so the original and the copy share no sub-profile object.
 */
namespace FeatureControl
{
    public class VibrationProfile : ProfileBase, IDeepCopy<VibrationProfile>
    {
        public VibrationSWProfile SWProfile;
        public VibrationBrakeProfile BrakeProfile;
        public VibrationThrottleProfile ThrottleProfile;

        public VibrationProfile()
        {
            // Creating all three sub-profiles here gives a new VibrationProfile defaults
            // everywhere. DeepCopy throws a NullReferenceException only if one of these public
            // fields is later set to null.
            SWProfile = new VibrationSWProfile();
            BrakeProfile = new VibrationBrakeProfile();
            ThrottleProfile = new VibrationThrottleProfile();
        }
        
        public VibrationProfile DeepCopy()
        {
            // The object initializer runs after the constructor, so the three default sub-profiles
            // the constructor creates are immediately replaced by copies of this instance's
            // sub-profiles.
            return new VibrationProfile
            {
                SWProfile = SWProfile.DeepCopy(),
                BrakeProfile = BrakeProfile.DeepCopy(),
                ThrottleProfile = ThrottleProfile.DeepCopy()
            };
        }
    }

    public class VibrationSWProfile : ProfileBase, IDeepCopy<VibrationSWProfile>
    {
        /// <summary>
        /// With these defaults, only the rev limiter, wheel lock and wheel spin effects start
        /// enabled. UnderSteerStrength and OverSteerStrength default to 0, while the other
        /// strengths default to 10.
        /// </summary>
        public bool ABSEnabled = false;
        public int ABSStrength = 10;
        public int ABSDuration = 250;
        public bool EngineEnabled = false;
        public int EngineStrength = 10;
        public int EngineInitialVibration = 250;
        public bool RevLimiterEnabled = true;
        public int RevLimiterStrength = 10;
        public double RevLimiterThreshhold = 98;
        public bool SuspensionTravelEnabled = false;
        public int SuspensionTravelStrength = 10;
        public double SuspensionTravelThreshhold = 5;
        public bool TractionControlEnabled = false;
        public int TractionControlStrength = 10;
        public int TractionControlDuration = 250;
        public bool WheelLockEnabled = true;
        public int WheelLockStrength = 10;
        public bool WheelSpinEnabled = true;
        public int WheelSpinStrength = 10;
        public bool UnderSteerEnabled = false;
        public int UnderSteerStrength = 0;
        public double UnderSteerFL = 6;
        public bool OverSteerWheelEnabled = false;
        public int OverSteerStrength = 0;
        public double OverSteerFL = 6;

        public VibrationSWProfile() { }

        public VibrationSWProfile DeepCopy()
        {
            // Copies each of the 25 fields. All of them are value types, so the copy is fully
            // independent. A field added above must also be added here, or copies will carry its
            // default value.
            return new VibrationSWProfile
            {
                ABSEnabled = this.ABSEnabled,
                ABSStrength = this.ABSStrength,
                ABSDuration = this.ABSDuration,
                EngineEnabled = this.EngineEnabled,
                EngineStrength = this.EngineStrength,
                EngineInitialVibration = this.EngineInitialVibration,
                RevLimiterEnabled = this.RevLimiterEnabled,
                RevLimiterStrength = this.RevLimiterStrength,
                RevLimiterThreshhold = this.RevLimiterThreshhold,
                SuspensionTravelEnabled = this.SuspensionTravelEnabled,
                SuspensionTravelStrength = this.SuspensionTravelStrength,
                SuspensionTravelThreshhold = this.SuspensionTravelThreshhold,
                TractionControlEnabled = this.TractionControlEnabled,
                TractionControlStrength = this.TractionControlStrength,
                TractionControlDuration = this.TractionControlDuration,
                WheelLockEnabled = this.WheelLockEnabled,
                WheelLockStrength = this.WheelLockStrength,
                WheelSpinEnabled = this.WheelSpinEnabled,
                WheelSpinStrength = this.WheelSpinStrength,
                UnderSteerEnabled = this.UnderSteerEnabled,
                UnderSteerStrength = this.UnderSteerStrength,
                UnderSteerFL = this.UnderSteerFL,
                OverSteerStrength = this.OverSteerStrength,
                OverSteerWheelEnabled = this.OverSteerWheelEnabled,
                OverSteerFL = this.OverSteerFL
            };
        }
    }

    public class VibrationThrottleProfile : ProfileBase, IDeepCopy<VibrationThrottleProfile>
    {
        /// <summary>
        /// Unlike VibrationSWProfile, this class holds no strength values, only on/off switches,
        /// thresholds and angles. By default the rev and wheel spin effects are on.
        /// </summary>
        public bool RevEnabled = true;
        public double RevThreshhold = 98;
        public bool SuspensionTravelEnabled = false;
        public double SuspensionTravelThreshhold = 5;
        public bool WheelSpinEnabled = true;
        public bool UnderSteerEnabled = false;
        public double UnderSteerFrictionLimitAngle = 6;
        public bool OverSteerEnabled = false;
        public double OverSteerFrictionLimitAngle = 6;

        public VibrationThrottleProfile() { }

        public VibrationThrottleProfile DeepCopy()
        {
            // Copies all nine fields; each is a value type, so the copy shares no state with the
            // original.
            return new VibrationThrottleProfile
            {
                RevEnabled = this.RevEnabled,
                RevThreshhold = this.RevThreshhold,
                SuspensionTravelEnabled = this.SuspensionTravelEnabled,
                SuspensionTravelThreshhold = this.SuspensionTravelThreshhold,
                WheelSpinEnabled = this.WheelSpinEnabled,
                UnderSteerEnabled = this.UnderSteerEnabled,
                UnderSteerFrictionLimitAngle = this.UnderSteerFrictionLimitAngle,
                OverSteerEnabled = this.OverSteerEnabled,
                OverSteerFrictionLimitAngle = this.OverSteerFrictionLimitAngle
            };
        }
    }

    public class VibrationBrakeProfile : ProfileBase, IDeepCopy<VibrationBrakeProfile>
    {
        /// <summary>
        /// By default ABS and wheel lock are on here, while wheel spin is off, the reverse of the
        /// throttle class's wheel spin default.
        /// </summary>
        public bool ABSEnabled = true;
        public int ABSDuration = 250;
        public bool SuspensionTravelEnabled = false;
        public double SuspensionTravelThreshhold = 5;
        public bool WheelLockEnabled = true;
        public bool WheelSpinEnabled = false;
        public bool UnderSteerEnabled = false;
        public double UnderSteerFrictionLimitAngle = 6;
        public bool OverSteerEnabled = false;
        public double OverSteerFricitonLimitAngle = 6;

        public VibrationBrakeProfile() { }

        public VibrationBrakeProfile DeepCopy()
        {
            // Copies all ten fields into a new instance. The last angle is named
            // OverSteerFricitonLimitAngle here, not OverSteerFrictionLimitAngle as in the throttle
            // class.
            return new VibrationBrakeProfile
            {
                ABSEnabled = this.ABSEnabled,
                ABSDuration = this.ABSDuration,
                SuspensionTravelEnabled = this.SuspensionTravelEnabled,
                SuspensionTravelThreshhold = this.SuspensionTravelThreshhold,
                WheelLockEnabled = this.WheelLockEnabled,
                WheelSpinEnabled = this.WheelSpinEnabled,
                UnderSteerEnabled = this.UnderSteerEnabled,
                UnderSteerFrictionLimitAngle = this.UnderSteerFrictionLimitAngle,
                OverSteerEnabled = this.OverSteerEnabled,
                OverSteerFricitonLimitAngle = this.OverSteerFricitonLimitAngle
            };
        }
    }
}
