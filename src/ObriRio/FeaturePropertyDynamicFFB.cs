/*
 * Holds force-feedback damping settings as two groups, one tied to speed and one to reversing,
 * each a set of public fields with defaults. DeepCopy rebuilds the whole tree, so an edited copy
 * never shares a group object with its source.
 */
namespace ObriRio
{
    using ObriRio;
    using FeatureControl;

    public class FeaturePropertyDynamicFFB : ProfileBase, IDeepCopy<FeaturePropertyDynamicFFB>
    {
        public FeaturePropertyFFBSpeedDamping SpeedDamping = new FeaturePropertyFFBSpeedDamping();
        public FeaturePropertyFFBReverseDamping ReverseDamping = new FeaturePropertyFFBReverseDamping();

        /// <summary>
        /// Each group copies itself, so the result owns fresh group objects. Both group fields must
        /// be non-null, or these calls throw.
        /// </summary>
        public FeaturePropertyDynamicFFB DeepCopy()
        {
            var copy = new FeaturePropertyDynamicFFB
            {
                SpeedDamping = this.SpeedDamping.DeepCopy(),
                ReverseDamping = this.ReverseDamping.DeepCopy()
            };

            return copy;
        }
    }

    public class FeaturePropertyFFBSpeedDamping : IDeepCopy<FeaturePropertyFFBSpeedDamping>
    {
        public bool SpeedDampingEnabled = false;
        public int SpeedThreshhold = 100;
        public int SpeedThreshholdMax = 300;
        public int WheelAngleRange = 50;
        public int DamperStrength = 50;

        public FeaturePropertyFFBSpeedDamping DeepCopy()
        {
            // All five fields are value types, so a field-by-field copy is complete.
            var copy = new FeaturePropertyFFBSpeedDamping
            {
                SpeedDampingEnabled = this.SpeedDampingEnabled,
                SpeedThreshhold = this.SpeedThreshhold,
                SpeedThreshholdMax = this.SpeedThreshholdMax,
                WheelAngleRange = this.WheelAngleRange,
                DamperStrength = this.DamperStrength,
            };

            return copy;
        }
    }

    public class FeaturePropertyFFBReverseDamping : IDeepCopy<FeaturePropertyFFBReverseDamping>
    {
        public bool ReverseDampingEnabled = false;
        public int DamperStrength = 100;
        public int FadeIntesity = 10;

        public FeaturePropertyFFBReverseDamping DeepCopy()
        {
            // This is the same field-by-field copy as the speed group, and all three fields are
            // value types.
            var copy = new FeaturePropertyFFBReverseDamping
            {
                ReverseDampingEnabled = this.ReverseDampingEnabled,
                DamperStrength = this.DamperStrength,
                FadeIntesity = this.FadeIntesity,
            };

            return copy;
        }
    }
}
