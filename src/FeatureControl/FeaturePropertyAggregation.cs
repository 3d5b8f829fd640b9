/*
 * Holds one optional profile per feature and hands them out only as deep copies. A feature counts
 * as present when its profile is not null; the Has properties report this, and
 * FeatureControllerAggregation.FeaturePropertySet checks it before applying a profile. Each
 * CopyGet property returns a new DeepCopy, or null when the feature is absent. Each CopySet
 * property stores a DeepCopy of the value it receives, so the aggregation keeps its own object.
 */
using FeatureControl;

namespace FeatureControl
{
    public class FeaturePropertyAggregation
    {
        /// <summary>
        /// All parameters default to null, so a new instance built without arguments has no feature
        /// present. The arguments are stored as given, not copied, so later changes the caller
        /// makes to those objects show up in later CopyGet results. Dynamic FFB and button LED
        /// cannot be passed here and stay absent until their CopySet property is used.
        /// </summary>
        public FeaturePropertyAggregation(DisplayLedProfile displayLedProfile = null, FlagLedsProfile flagLedProfie = null,
                                               ITMProfile itmProfile = null, FeaturePropertyTuningMenu tuningMenuProfile = null,
                                               RevLedProfile revledBaseProfile = null, RevLedProfile revledWheel = null,
                                               VibrationProfile vibration = null)
        {
            _DisplayLed = displayLedProfile;
            _FlagLed = flagLedProfie;
            _ITMProfile = itmProfile;
            _TuningMenu = tuningMenuProfile;
            _RevLedBase = revledBaseProfile;
            _RevLedWheel = revledWheel;
            _VibrationProfile = vibration;
            _DynamicFFB = null;
            _ButtonLed = null;
        }

        public DisplayLedProfile DisplayLedCopyGet
        {
            get
            {
                // Returns null when no display LED profile is stored; every other CopyGet property
                // behaves the same way for its own field.
                return _DisplayLed?.DeepCopy();
            }
        }

        public FlagLedsProfile FlagLedCopyGet
        {
            get
            {
                return _FlagLed?.DeepCopy();
            }
        }


        public ITMProfile ITMProfileCopyGet
        {
            get
            {
                return _ITMProfile?.DeepCopy();
            }
        }

        

        public FeaturePropertyTuningMenu TuningMenuCopyGet
        {
            get
            {
                return _TuningMenu?.DeepCopy();
            }
        }

        public RevLedProfile RevLedBaseCopyGet
        {
            get
            {
                return _RevLedBase?.DeepCopy();
            }
        }

        public RevLedProfile RevLedWheelCopyGet
        {
            get
            {
                return _RevLedWheel?.DeepCopy();
            }
        }

        public ObriRio.FeaturePropertyDynamicFFB DynamicFFBCopyGet
        {
            get
            {
                return _DynamicFFB?.DeepCopy();
            }
        }

        public ObriRio.FPButtonLedProfile ButtonLedProfileCopyGet
        {
            get
            {
                return _ButtonLed?.DeepCopy();
            }
        }




        /// <summary>
        /// Setting makes the feature present because the field becomes non-null; the CopySet
        /// properties are write-only, so reading back goes through the matching CopyGet.
        /// </summary>
        public DisplayLedProfile DisplayLedCopySet
        {
            set
            {
                _DisplayLed = value.DeepCopy();
            }
        }

        public FlagLedsProfile FlagLedCopySet
        {
            set
            {
                _FlagLed = value.DeepCopy();
            }
        }

        public ITMProfile ITMProfileCopySet
        {
            set
            {
                _ITMProfile = value.DeepCopy();
            }
        }

        public FeaturePropertyTuningMenu TuningMenuCopySet
        {
            set
            {
                _TuningMenu = value.DeepCopy();
            }
        }

        public RevLedProfile RevLedBaseCopySet
        {
            set
            {
                _RevLedBase = value.DeepCopy();
            }
        }

        public RevLedProfile RevLedWheelCopySet
        {
            set
            {
                _RevLedWheel = value.DeepCopy();
            }
        }

        public VibrationProfile VibrationCopyGet
        {
            get
            {
                return _VibrationProfile?.DeepCopy();
            }
        }

        public VibrationProfile VibrationCopySet
        {
            // VibrationProfile.DeepCopy is an instance method, so assigning null throws a
            // NullReferenceException rather than marking vibration absent.
            set
            {
                _VibrationProfile = value.DeepCopy();
            }
        }

        public ObriRio.FeaturePropertyDynamicFFB DynamicFFBCopySet
        {
            // Dynamic FFB and button LED become present only through these two setters, since the
            // constructor sets them to null.
            set
            {
                _DynamicFFB = value.DeepCopy();
            }
        }

        public ObriRio.FPButtonLedProfile ButtonLedProfileCopySet
        {
            set
            {
                _ButtonLed = value.DeepCopy();
            }
        }


        // Exists functions
        public bool HasDisplayLed
        {
            get
            {
                // Presence means only that a profile object is stored; its contents are not
                // inspected.
                return _DisplayLed != null;
            }
        }

        public bool HasFlagLed
        {
            get
            {
                return _FlagLed != null;
            }
        }

        public bool HasItmProfile
        {
            get
            {
                return _ITMProfile != null;
            }
        }

        public bool HasTuningMenu
        {
            get
            {
                return _TuningMenu != null;
            }
        }

        public bool HasRevLedBase
        {
            get
            {
                return _RevLedBase != null;
            }
        }

        public bool HasRevLedWheel
        {
            get
            {
                return _RevLedWheel != null;
            }
        }

        public bool HasVibration
        {
            get
            {
                return _VibrationProfile != null;
            }
        }

        public bool HasDynamicFFB
        {
            get
            {
                return _DynamicFFB != null;
            }
        }

        public bool HasButtonLed
        {
            get
            {
                return _ButtonLed != null;
            }
        }



        /// <summary>
        /// Null in any of these fields means that feature is absent.
        /// </summary>
        private DisplayLedProfile _DisplayLed;
        private FlagLedsProfile _FlagLed;
        private ITMProfile _ITMProfile;
        private FeaturePropertyTuningMenu _TuningMenu;
        private RevLedProfile _RevLedBase;
        private RevLedProfile _RevLedWheel;
        private VibrationProfile _VibrationProfile;
        private ObriRio.FeaturePropertyDynamicFFB _DynamicFFB;
        private ObriRio.FPButtonLedProfile _ButtonLed;
    }
}
