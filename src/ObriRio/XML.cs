/*
 * String names used in XML, with the force-feedback ones grouped under DYNAMIC_FFB. XML matches
 * names exactly and case-sensitively, so changing any string here, RearFricionLimit included,
 * stops documents that use the old name from matching. COUNTER_STEER_FLA here differs from the
 * registry value name held by the constant of the same name.
 */
namespace ObriRio
{
    #region XML
    public struct XML
    {
        public const string ENABLE = "Enable";
        public const string DISABLE = "Disable";
        public const string SPEED_THRESHOLD = "SpeedThreshold";
        public const string SPEED_THRESHOLD_MAX = "SpeedThresholdMax";
        public const string WHEEL_ANGLE_RANGE = "WheelAngleRange";

        public struct DYNAMIC_FFB
        {
            public const string CONSTANT = "Constant";
            public const string SPRING = "Spring";
            public const string DAMPER = "Damper";
            public const string DAMPER_STRENGTH = "DamperStrength";
            public const string DAMPER_OVERLAY = "DamperOverlay";
            public const string DAMPER_OVERLAY_REVERSE_DRIVING = "ReverseDriving";
            public const string DAMPER_OVERLAY_FADE_IN_INTENSITY = "FadeInIntensity";

            public const string COUNTER_STEER = "CounterSteer";
            public const string COUNTER_STEER_STRENGTH = "CounterSteerStrength";
            public const string COUNTER_STEER_FLA = "RearFricionLimit";
        }
    }
    #endregion
}
