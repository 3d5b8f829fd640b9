/*
 * Copies the dynamic force-feedback settings (speed-dependent damping and reverse-driving damping)
 * between a FeaturePropertyDynamicFFB profile and a binding container, using fixed string keys.
 * One method writes the profile's values into the container, and the other builds a new profile
 * from the container's values with the same key-to-field pairs.
 */
namespace ObriRio
{
    internal class PCViewModelFFBConverter
    {
        /// <summary>
        /// Despite the "Get" in its name, this writes the profile into the container, one key per
        /// field. The container is passed by ref but is only indexed and never replaced.
        /// </summary>
        public static void FFBViewModelGet(FeaturePropertyDynamicFFB Profile, ref PCControlBindingValueContainer Container)
        {
            Container["D_OVERLAY_ENABLED"].BoolValue = Profile.SpeedDamping.SpeedDampingEnabled;
            Container["D_OVERLAY_SPEEDTHRESHOLD"].IntValue = Profile.SpeedDamping.SpeedThreshhold;
            Container["D_OVERLAY_SPEEDTHRESHOLD_MAX"].IntValue = Profile.SpeedDamping.SpeedThreshholdMax;
            Container["D_OVERLAY_WHEELANGLERANGE"].IntValue = Profile.SpeedDamping.WheelAngleRange;
            Container["D_OVERLAY_DAMPERSTRENGTH"].IntValue = Profile.SpeedDamping.DamperStrength;
            Container["REV_DRIVING_ENABLED"].BoolValue = Profile.ReverseDamping.ReverseDampingEnabled;
            Container["REV_DRIVING_DAMPERSTRENGTH"].IntValue = Profile.ReverseDamping.DamperStrength;
            Container["REV_DRIVING_FADEININTENSITY"].IntValue = Profile.ReverseDamping.FadeIntesity;
        }
        public static FeaturePropertyDynamicFFB FFBProfileFromContainer(PCControlBindingValueContainer Container)
        {
            // The nested initializers without "new" set members on the SpeedDamping and
            // ReverseDamping objects the constructor already created, so both must exist after
            // construction.
            FeaturePropertyDynamicFFB Profile = new FeaturePropertyDynamicFFB
            {
                SpeedDamping =
                {
                    SpeedDampingEnabled = Container["D_OVERLAY_ENABLED"].BoolValue,
                    SpeedThreshhold = Container["D_OVERLAY_SPEEDTHRESHOLD"].IntValue,
                    SpeedThreshholdMax = Container["D_OVERLAY_SPEEDTHRESHOLD_MAX"].IntValue,
                    WheelAngleRange = Container["D_OVERLAY_WHEELANGLERANGE"].IntValue,
                    DamperStrength = Container["D_OVERLAY_DAMPERSTRENGTH"].IntValue
                },
                ReverseDamping =
                {
                    ReverseDampingEnabled = Container["REV_DRIVING_ENABLED"].BoolValue,
                    DamperStrength = Container["REV_DRIVING_DAMPERSTRENGTH"].IntValue,
                    FadeIntesity = Container["REV_DRIVING_FADEININTENSITY"].IntValue
                }
            };
            return Profile;
        }
    }
}
