/*
 * Turns numeric device codes from the adaptor's constant groups (base, wheel, steering wheel, rim
 * version, pedal, shifter) into display names, relative image paths and yes/no feature flags. Most
 * methods are chains of equality tests where the first match returns, and each has a fixed
 * fallback: "Not Available", an empty string or a BLANK.png path. Only the two alternative-type
 * getters use outside input. They read values through PCUtilRegistry that can replace a detected
 * rim or pedal type, and a caller can pass that result to the name, image and capability lookups.
 * Several predicates share the same base sets, and IsRevLedBaseSupported and IsTuningMenuSupported
 * only delegate to other methods.
 */
using EndorFanatecSdkDll;

namespace ObriRio {
    /// <summary>
    /// The class has no fields, so results depend only on the arguments, except where the
    /// alternative-type getters read the registry.
    /// </summary>
    public static class PCUtilDevice {
        /// <summary>
        /// WheelType alone picks the name, except for CSWV25, where BaseType chooses among four
        /// host bases. For example, WheelType CSWV25 with BaseType CSLDD returns the CSLDD-specific
        /// V2.5 string, and with an unlisted BaseType it returns the plain V2.5 name.
        /// </summary>
        public static string WheelBaseNameGet(short BaseType, short WheelType) {
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSLE) {
                return "CSL Elite Wheel Base";
            }
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSLEPS4) {
                return "CSL Elite Wheel Base + (PS4™)";
            }
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSW) {
                return "ClubSport Wheel Base V1";
            }
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSWV2) {
                return "ClubSport Wheel Base V2";
            }
            // BaseType is read only inside this branch; for every other wheel type it is ignored.
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSWV25) {
                if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1) {
                    return "Podium Wheel Base DD1 (COMP V2.5)";
                }
                if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2) {
                    return "Podium Wheel Base DD2 (COMP V2.5)";
                }
                if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD) {
                    return "CSL DD (COMP V2.5)";
                }
                if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO) {
                    return "GT DD PRO Wheel Base (COMP V2.5)";
                }
                // This is the fallback when CSWV25 sits on a base other than the four above,
                // PDD1_PS4 included.
                return "ClubSport Wheel Base V2.5";
            }
            // Direct-drive wheel types are matched without looking at BaseType. For example, DD10
            // gives the DD1 name whatever base code comes with it.
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD10) {
                return "Podium Wheel Base DD1";
            }
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD20) {
                return "Podium Wheel Base DD2";
            }
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DDCSL) {
                return "CSL DD";
            }
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD_GT) {
                return "GT DD PRO Wheel Base";
            }

            // Any WheelType not listed, including uninitialized or unknown codes, gets this
            // string, so the caller always receives a displayable value.
            return "Not Available";
        }

        /// <summary>
        /// Unlike the name lookup, this one tests BaseType first and reads WheelType only after
        /// every base code has failed to match. The paths are relative and use backslash
        /// separators.
        /// </summary>
        public static string WheelBaseImageGet(short BaseType, short WheelType) {
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD) {
                return "image\\WheelDevice\\Base\\DDCSL.png";
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO) {
                return "image\\WheelDevice\\Base\\DDGTPRO.png";
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLEPS4) {
                return "image\\WheelDevice\\Base\\CSLEPS4.png";
            }
            // Both CSLE base revisions share one picture.
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLE_1_0 || BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLE_1_1) {
                return "image\\WheelDevice\\Base\\CSLE.png";
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV1) {
                return "image\\WheelDevice\\Base\\CSWV1.png";
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV2) {
                return "image\\WheelDevice\\Base\\CSWV2.png";
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV25) {
                return "image\\WheelDevice\\Base\\CSWV25.png";
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1) {
                return "image\\WheelDevice\\Base\\DD10.png";
            }
            // PDD1_PS4 gets its own image, separate from PDD1.
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4) {
                return "image\\WheelDevice\\Base\\DDPS4.png";
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2) {
                return "image\\WheelDevice\\Base\\DD20.png";
            }
            // This is reached only when BaseType matched none of the codes above; a CSW wheel type
            // then gets the blank placeholder.
            if (WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSW) {
                return "image\\WheelDevice\\Base\\BLANK.png";
            }

            // The rim, pedal and shifter image getters fall back to a BLANK.png path, but this one
            // returns an empty string, so callers must handle an empty path.
            return "";
        }

        /// <summary>
        /// SteeringWheelType chooses the branch, and some types are refined by RimVersion. What
        /// RimVersion means depends on the type: it is compared with RIM_FORMV1_TYPE,
        /// RIM_CSUHV2_TYPE, RIM_CSLP1X_TYPE, RIM_CSLP1PS4_TYPE or RIM_FORMV2_TYPE constants, and
        /// for hub types with the steering-wheel constant PBME.
        /// </summary>
        public static string WheelRimNameGet(short SteeringWheelType, short RimVersion) {
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRBMW) {
                return "ClubSport Steering Wheel BMW M3 GT2";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWBMWV2) {
                return "ClubSport Steering Wheel BMW M3 GT2 V2";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM) {
                // Two versions have their own names; any other RimVersion, zero included, gives
                // the Formula Carbon default.
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.BLACK) {
                    return "ClubSport Steering Wheel Formula Black";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.ESPORTS) {
                    return "ClubSport Steering Wheel F1® Esports";
                }
                return "ClubSport Steering Wheel Formula Carbon";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRPORSCHE) {
                return "ClubSport Steering Wheel Porsche 918 RSR";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUH) {
                return "ClubSport Steering Wheel Universal Hub";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLUHUB) {
                // RimVersion is compared here with a STEERINGWHEEL_TYPE constant, not a RIM_ one.
                // Passing PBME as the version switches the hub to the PBME module name; every
                // other value keeps the hub name.
                if (RimVersion != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME) {
                    return "CSL Universal Hub";
                } else {
                    return "Podium Button Module Endurance";
                }
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2) {
                // The PBME check comes first. After it, one RIM_CSUHV2_TYPE variant has its own
                // name, and all other versions get the plain V2 hub name.
                if (RimVersion == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME) {
                    return "Podium Button Module Endurance";
                }
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSUHV2_TYPE.XBOX) {
                    return "ClubSport Steering Wheel Universal Hub V2 for XBOX ONE";
                }
                return "ClubSport Steering Wheel Universal Hub V2";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2) {
                return "ClubSport Steering Wheel F1® Esports V2";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX) {
                // This is the same PBME override as the other hub types: PBME as the version
                // replaces the hub name.
                if (RimVersion != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME) {
                    return "ClubSport Steering Wheel Universal Hub for XBOX ONE";
                }
                return "Podium Button Module Endurance";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB) {
                if (RimVersion != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME) {
                    return "Podium Hub";
                }
                return "Podium Button Module Endurance";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X) {
                // Only the ALCANTARA version changes the name; every other value, zero included,
                // falls to the standard P1 name for this type.
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSLP1X_TYPE.ALCANTARA) {
                    return "CSL Elite Steering Wheel P1 for XBOX ONE";
                }
                return "CSL Steering Wheel P1 for XBOX ONE";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4) {
                // Three variants are tested in order, and any unmatched version gets this type's
                // default P1 name.
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BMW) {
                    return "CSL Steering Wheel BMW";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.V2) {
                    return "CSL Steering Wheel P1 V2";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BLACKFFRIDAY) {
                    return "CSL Steering Wheel P1 V2 B. F. Edition";
                }
                return "CSL Elite Steering Wheel P1 for PlayStation 4";
            }
            // The two CSLRMCL codes differ only in the version suffix of the name.
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL) {
                return "CSL Elite Steering Wheel McLaren GT3 V1.0";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1) {
                return "CSL Elite Steering Wheel McLaren GT3 V2";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2) {
                // Seven RIM_FORMV2_TYPE versions have their own names. Any value not listed,
                // ORIGINAL included, yields the plain Formula V2 name, which is also what
                // WheelRimRFormV2NameGet returns for ORIGINAL.
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12018) {
                    return "ClubSport Steering Wheel F1® 2018™";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12019) {
                    return "ClubSport Steering Wheel F1® 2019™";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2020) {
                    return "ClubSport Steering Wheel F1® 2020™";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2021) {
                    return "ClubSport Steering Wheel F1® 2021™";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.PS4) {
                    return "ClubSport Steering Wheel F1® PS4™";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25) {
                    return "ClubSport Steering Wheel Formula V2.5";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25X) {
                    return "ClubSport Steering Wheel Formula V2.5 X";
                }
                return "ClubSport Steering Wheel Formula V2";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRWRC) {
                return "CSL Elite Steering Wheel WRC";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWRS) {
                return "ClubSport Steering Wheel RS";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW) {
                return "Podium Steering Wheel BMW M4 GT3";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY) {
                return "Podium Steering Wheel Bentley";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.DDRGT) {
                return "GT DD PRO Steering Wheel";
            }

            // Unlisted types get this fallback. There is no branch for the PBME type itself, so
            // passing PBME as SteeringWheelType (which WheelRimAlternativeTypeGet can return) also
            // ends here.
            return "Not Available";
        }

        /// <summary>
        /// This follows WheelRimNameGet's branches and RimVersion refinements but takes an int
        /// type; the short constants widen for the comparison. Its fallback is a blank placeholder
        /// path instead of "Not Available".
        /// </summary>
        public static string WheelRimImageGet(int SteeringWheelType, short RimVersion) {
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRBMW) {
                return "image\\WheelDevice\\Rim\\CSWRBMW.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWBMWV2) {
                return "image\\WheelDevice\\Rim\\CSWRBMWV2.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM) {
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.BLACK) {
                    return "image\\WheelDevice\\Rim\\CSWRFORMBLACK.png";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.ESPORTS) {
                    return "image\\WheelDevice\\Rim\\CSWRFORMesport.png";
                }
                return "image\\WheelDevice\\Rim\\CSWRFORM.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRPORSCHE) {
                return "image\\WheelDevice\\Rim\\CSWRPORSCHE.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUH) {
                return "image\\WheelDevice\\Rim\\CSUH.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2) {
                // A PBME version gives the button-module image. The hub types below and a
                // top-level PBME type use the same file.
                if (RimVersion == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME) {
                    return "image\\WheelDevice\\Rim\\PBME.png";
                }
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSUHV2_TYPE.XBOX) {
                    return "image\\WheelDevice\\Rim\\CSUHV2XBOX.png";
                }
                return "image\\WheelDevice\\Rim\\CSUHV2.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2) {
                return "image\\WheelDevice\\Rim\\CSSWF1ESV2.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX) {
                if (RimVersion != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME) {
                    // The file names do not follow the constant names: the CSWRUHX type uses
                    // CSWRUH.png, while CSWRUH itself uses CSUH.png.
                    return "image\\WheelDevice\\Rim\\CSWRUH.png";
                }
                return "image\\WheelDevice\\Rim\\PBME.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB) {
                if (RimVersion != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME) {
                    return "image\\WheelDevice\\Rim\\PRH.png";
                }
                return "image\\WheelDevice\\Rim\\PBME.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X) {
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSLP1X_TYPE.ALCANTARA) {
                    return "image\\WheelDevice\\Rim\\CSLRP1X_ALCANTARA.png";
                }
                return "image\\WheelDevice\\Rim\\CSLRP1X.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4) {
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BMW) {
                    return "image\\WheelDevice\\Rim\\CSLRBMW.png";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.V2) {
                    return "image\\WheelDevice\\Rim\\CSLRP1V2R.png";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BLACKFFRIDAY) {
                    return "image\\WheelDevice\\Rim\\CSLRP1V2BlackFriday.png";
                }
                return "image\\WheelDevice\\Rim\\CSLRP1PS4.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL) {
                return "image\\WheelDevice\\Rim\\CSLRMCL.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1) {
                return "image\\WheelDevice\\Rim\\CSLRMCL_V2.png";
            }
            // The same seven versions as the name lookup each have their own file; unmatched
            // versions use CSWRFORMV2.png.
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2) {
                if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12018) {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV218.png";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12019) {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV219.png";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2020) {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV2LE20.png";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2021) {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV2LE21.png";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.PS4) {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV2PS4.png";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25) {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV25.png";
                } else if (RimVersion == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25X) {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV25X.png";
                }
                return "image\\WheelDevice\\Rim\\CSWRFORMV2.png";
            }
            // A PBME type passed directly is matched here, for example the value
            // WheelRimAlternativeTypeGet returns when a PBME is connected.
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME) {
                return "image\\WheelDevice\\Rim\\PBME.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRWRC) {
                return "image\\WheelDevice\\Rim\\CSLRWRC.png";
            }
            // CSLUHUB always maps to one image; unlike in WheelRimNameGet, its RimVersion is not
            // checked here.
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLUHUB) {
                return "image\\WheelDevice\\Rim\\CSLUH.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWRS) {
                return "image\\WheelDevice\\Rim\\CSSWRS.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW) {
                return "image\\WheelDevice\\Rim\\PBMWM4GT3.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY) {
                return "image\\WheelDevice\\Rim\\BENTLEY.png";
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.DDRGT) {
                return "image\\WheelDevice\\Rim\\GTDDPRO.png";
            }

            // Unlisted types, including zero or negative codes, get the blank rim path, so this
            // method never returns an empty string.
            return "image\\WheelDevice\\Rim\\BLANK.png";
        }

        /// <summary>
        /// Only four RIM_FORMV2_TYPE values are covered, with the same strings WheelRimNameGet uses
        /// for them. LE2020, LE2021, V25, V25X and unknown ids return an empty string.
        /// </summary>
        public static string WheelRimRFormV2NameGet(short Id) {
            if (Id == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.PS4) {
                return "ClubSport Steering Wheel F1® PS4™";
            }
            if (Id == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12018) {
                return "ClubSport Steering Wheel F1® 2018™";
            }
            if (Id == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12019) {
                return "ClubSport Steering Wheel F1® 2019™";
            }
            if (Id == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.ORIGINAL) {
                return "ClubSport Steering Wheel Formula V2";
            }
            return "";
        }

        /// <summary>
        /// The same four ids as WheelRimRFormV2NameGet map to the files WheelRimImageGet uses for
        /// them; anything else gives an empty string.
        /// </summary>
        public static string WheelRimRFormV2ImageGet(short Id) {
            if (Id == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.PS4) {
                return "image\\WheelDevice\\Rim\\CSWRFORMV2PS4.png";
            }
            if (Id == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12018) {
                return "image\\WheelDevice\\Rim\\CSWRFORMV218.png";
            }
            if (Id == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12019) {
                return "image\\WheelDevice\\Rim\\CSWRFORMV219.png";
            }
            if (Id == EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.ORIGINAL) {
                return "image\\WheelDevice\\Rim\\CSWRFORMV2.png";
            }
            return "";
        }

        /// <summary>
        /// Six pedal codes have names. The same six are the ones PedalsImageGet maps to their own
        /// file and PedalsVisible reports as true.
        /// </summary>
        public static string PedalsNameGet(int Id) {
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEP) {
                return "CSL Elite Pedals";
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2) {
                return "CSL Elite Pedals V2";
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3) {
                return "ClubSport Pedals V3";
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I) {
                return "ClubSport Pedals V3 inverted";
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK) {
                return "CSL Elite Pedals Load Cell Kit";
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK) {
                return "CSL Pedals Load Cell Kit";
            }
            return "Not Available";
        }

        /// <summary>
        /// This is an else-if chain where the other getters use separate ifs; the result is the
        /// same because every branch returns.
        /// </summary>
        public static string PedalsImageGet(int Id) {
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEP) {
                return "image\\WheelDevice\\Pedal\\CSLEP.png";
            } else if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2) {
                return "image\\WheelDevice\\Pedal\\CSLEPV2.png";
            } else if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3) {
                return "image\\WheelDevice\\Pedal\\CSPV3.png";
            } else if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I) {
                return "image\\WheelDevice\\Pedal\\CSPV3I.png";
            } else if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK) {
                // The CSLEPLCK file name has no trailing K, unlike the constant and unlike
                // CSLPLCK.png.
                return "image\\WheelDevice\\Pedal\\CSLEPLC.png";
            } else if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK) {
                return "image\\WheelDevice\\Pedal\\CSLPLCK.png";
            } else {
                return "image\\WheelDevice\\Pedal\\BLANK.png";
            }
        }

        /// <summary>
        /// Returns true for exactly the six codes PedalsNameGet names, so a caller can hide pedal
        /// UI whenever the name would be the fallback.
        /// </summary>
        public static bool PedalsVisible(int Id) {
            // Every test runs even after a match. Each one can only set the flag to true, so
            // neither their order nor the number of matches changes the result.
            bool PedalsVisb = false;
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEP) {
                PedalsVisb = true;
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2) {
                PedalsVisb = true;
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3) {
                PedalsVisb = true;
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I) {
                PedalsVisb = true;
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK) {
                PedalsVisb = true;
            }
            if (Id == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK) {
                PedalsVisb = true;
            }
            return PedalsVisb;
        }

        /// <summary>
        /// Two shifter codes are known; any other code, zero included, gets the fallback name.
        /// </summary>
        public static string ShifterNameGet(int Id) {
            if (Id == EndorFanatecSdkLibAdaptor.SHIFTER_TYPE.CSSHIFTER) {
                return "ClubSport Shifter SQ";
            }
            if (Id == EndorFanatecSdkLibAdaptor.SHIFTER_TYPE.CSSHIFTERSQ) {
                return "ClubSport Shifter SQ V 1.5";
            }
            return "Not Available";
        }

        /// <summary>
        /// This uses the same two codes as ShifterNameGet, with a blank image path instead of a
        /// name fallback.
        /// </summary>
        public static string ShifterImageGet(int Id) {
            if (Id == EndorFanatecSdkLibAdaptor.SHIFTER_TYPE.CSSHIFTER) {
                return "image\\WheelDevice\\Shifter\\CSSHIFTER.png";
            }
            if (Id == EndorFanatecSdkLibAdaptor.SHIFTER_TYPE.CSSHIFTERSQ) {
                return "image\\WheelDevice\\Shifter\\CSSHIFTERSQ.png";
            }
            return "image\\WheelDevice\\Shifter\\BLANK.png";
        }

        /// <summary>
        /// Returns the type the rim should be treated as. For three hub types a connected PBME
        /// replaces the type with PBME; for several other rim types a nonzero registry value under
        /// the Device key replaces it; otherwise the input comes back unchanged. A registry id is
        /// cast to short, which in the default unchecked context keeps only the low 16 bits, so
        /// 65537 becomes 1.
        /// </summary>
        public static short WheelRimAlternativeTypeGet(short SteeringWheelType, bool IsPBMEConnected) {
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM) {
                int Id = 0;
                // Unlike the later branches, this one does not test the lookup's bool result.
                // Whatever Id holds after the call decides, and zero means no override.
                PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltFormulaV1", ref Id);
                if (Id != 0) {
                    // override with alternative type
                    return (short)Id;
                }
                // No nonzero override was found, so the detected formula V1 type is kept.
                return SteeringWheelType;
            }

            // Without a PBME, this branch and the PRHUB branch fall through. No later branch
            // matches these types, so the final return gives the input back.
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX) {
                if (IsPBMEConnected) {
                    // override with alternative type
                    return EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME;
                }
            }

            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB) {
                if (IsPBMEConnected) {
                    return EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME;
                }
            }

            // With a PBME this returns PBME before any registry read. Without one, control
            // continues to the CSUHV2 branch further down, which is the only way to reach it.
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2) {
                if (IsPBMEConnected) {
                    return EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME;
                }
            }

            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X) {
                int id = 0;
                // An override needs both a successful read and a nonzero value. For example, a
                // stored 0 or a failed read returns CSLRP1X itself.
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltP1X", ref id) && id != 0) {
                    return (short)id;
                }
                return SteeringWheelType;
            }

            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4) {
                int id = 0;
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltP1PS4", ref id) && id != 0) {
                    return (short)id;
                }
                return SteeringWheelType;
            }

            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2) {
                int id = 0;
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltFormulaV2", ref id) && id != 0) {
                    return (short)id;
                }
                return SteeringWheelType;
            }

            // This is reachable only without a PBME, because the earlier CSUHV2 branch returns
            // PBME when one is connected. The explicit flag test keeps that true if the branches
            // are reordered.
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2 && IsPBMEConnected == false) {
                int id = 0;
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltCSUHV2", ref id) && id != 0) {
                    return (short)id;
                }
                return SteeringWheelType;
            }

            // All other types, and the hub types without a PBME, are returned unchanged.
            return SteeringWheelType;
        }

        /// <summary>
        /// Only CSPV3 and CSPV3I can be overridden, from the Pedals value. Any other pedal code, a
        /// failed read or a zero value returns the input, and the id is cast to short as in the rim
        /// getter.
        /// </summary>
        public static short WheelPedalAlternativeTypeGet(short WheelPedalType) {
            if (WheelPedalType == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3 || WheelPedalType == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I) {
                int Id = 0;
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "Pedals", ref Id) && Id != 0) {
                    // override with alternative type
                    return (short)Id;
                }
            }
            return WheelPedalType;
        }

        /// <summary>
        /// Returns true for two formula-style types, or for any type whenever a PBME is connected.
        /// IsWheelRimRGBLedSupported applies the same rule with its own flag.
        /// </summary>
        public static bool IsLedFlagSupported(short SteeringWheelType, bool IsPBMEConnected = false) {
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 || SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2 || IsPBMEConnected) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This works as a deny list: any code not named here, including codes added to the adaptor
        /// later, counts as supporting rev LEDs.
        /// </summary>
        public static bool IsRevLedSteeringWheelSupported(short SteeringWheelType, bool IsPBMEConnected = false) {
            // -1 is tested separately from UNINITIALIZED and UNKNOWN, so a raw -1 is refused even
            // if neither constant equals it. The three hub types are refused only when no PBME is
            // connected; for example, PRHUB with IsPBMEConnected true returns true.
            if (SteeringWheelType == -1 || 
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED || 
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN || 
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUH || 
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL || 
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1 || 
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLUHUB || 
                (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2 && IsPBMEConnected == false) || 
                (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX && IsPBMEConnected == false) || 
                (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB && IsPBMEConnected == false)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Base rev-LED support follows the CSL base set exactly, so changing IsCSLBase changes
        /// this method too.
        /// </summary>
        public static bool IsRevLedBaseSupported(short BaseType) {
            return IsCSLBase(BaseType);
        }

        /// <summary>
        /// This deny list is shorter than the rev-LED one. CSWRUH, CSLUHUB, CSLRMCL and the other
        /// hubs are allowed here, and only PRHUB depends on the PBME flag.
        /// </summary>
        public static bool IsLedDisplaySupported(short SteeringWheelType, bool IsPBMEConnected = false) {
            if (SteeringWheelType == -1 || SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED || SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN || SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY || (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB && IsPBMEConnected == false)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only CSPV3 qualifies; the inverted CSPV3I returns false here and in the brake check
        /// below.
        /// </summary>
        public static bool IsVibrationPedalThrottleSupported(short PedalType) {
            if (PedalType == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3) {
                return true;
            }
            return false;
        }

        public static bool IsVibrationPedalBrakeSupported(short PedalType) {
            if (PedalType == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These are five direct-drive base codes. IsWheelBaseTransducerSupported tests the
        /// identical set, and HasMultipleTopLevelCollection tests it plus two more.
        /// </summary>
        public static bool IsDDBase(short BaseType) {
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These are three base codes: both CSLE revisions and CSLEPS4.
        /// </summary>
        public static bool IsCSLBase(short BaseType) {
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLE_1_0) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLE_1_1) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLEPS4) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// WheelType is accepted but never read, so the answer depends on BaseType alone. The set
        /// is the IsDDBase codes plus CSLEPS4 and CSWV25.
        /// </summary>
        public static bool HasMultipleTopLevelCollection(short BaseType, short WheelType) {
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLEPS4) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV25) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns exactly HasMultipleTopLevelCollection's result, so the tuning menu is offered on
        /// the same seven base codes.
        /// </summary>
        public static bool IsTuningMenuSupported(short BaseType, short WheelType) {
            bool Multi = HasMultipleTopLevelCollection(BaseType, WheelType);

            if (Multi == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This is a subset of the direct-drive bases: CSLDD and GTDDPRO are left out even though
        /// IsDDBase includes them.
        /// </summary>
        public static bool IsItmWheelBaseSupported(short BaseType) {
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A PBME can be signalled by the flag or by passing PBME as the type, for example the
        /// value WheelRimAlternativeTypeGet returns; either one gives true before the type checks.
        /// </summary>
        public static bool IsItmWheelRimSupported(short SteeringWheelType, bool IsPBMEConnected) {
            if (IsPBMEConnected == true || SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the UNINITIALIZED code yields false; any other value, unlisted codes included,
        /// returns true.
        /// </summary>
        public static bool IsDynamicFfbSupported(short BaseType) {
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Four pedal codes are allowed. CSLEP and the inverted CSPV3I are not offered in the
        /// tuning menu even though they have names and images.
        /// </summary>
        public static bool IsPedalSupportedInTuningMenu(short PedalType) {
            if (PedalType == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK) {
                return true;
            }
            if (PedalType == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3) {
                return true;
            }
            if (PedalType == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK) {
                return true;
            }
            if (PedalType == EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only CSLRMCL has the older switch. It is also in HasMultiPositionSwitch's list, so both
        /// methods return true for it.
        /// </summary>
        public static bool HasOldMultiPositionSwitch(short SteeringWheelType) {
            bool Supported = false;

            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL) {
                Supported = true;
            }
            return Supported;
        }

        /// <summary>
        /// Four rim types always have the switch; for any other type the answer is simply the
        /// hasPBME flag.
        /// </summary>
        public static bool HasMultiPositionSwitch(short SteeringWheelType, bool hasPBME) {
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW) {
                return true;
            }

            return hasPBME;
        }

        /// <summary>
        /// Returns true when the paddle-module flag is set, or for three rim types whatever the
        /// flag says.
        /// </summary>
        public static bool HasAdvancePaddleModule(short SteeringWheelType, bool IsWheelRimAdvancedPaddleConnected) {
            if (IsWheelRimAdvancedPaddleConnected) {
                return true;
            }
            else if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL) {
                return true;
            }
            else if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1) {
                return true;
            }
            else if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both conditions are required: one of five hub-style rim types and the connected flag.
        /// The three types HasAdvancePaddleModule accepts on their own are not in this list, so
        /// they always give false here even with the flag set.
        /// </summary>
        public static bool HasSettableAdvancePaddleModule(short SteeringWheelType, bool IsWheelRimAdvancedPaddleConnected) {
            if (
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB ||
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUH ||
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW ||
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX ||
                SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2) {
                if (IsWheelRimAdvancedPaddleConnected) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Three rim types report a single rev-LED arrangement; every other code returns false.
        /// </summary>
        public static bool IsSteeringWheelRevLedSingle(short SteeringWheelType) {
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRWRC) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Five rim types are listed; the hubs and other rims are not and return false.
        /// </summary>
        public static bool IsSteeringRumbleSupported(short SteeringWheelType) {
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRBMW) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRPORSCHE) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2) {
                return true;
            }
            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This has the same shape as IsLedFlagSupported: the two formula-style types, or any type
        /// when the button-module flag is set.
        /// </summary>
        public static bool IsWheelRimRGBLedSupported(short SteeringWheelType, bool IsRimButtonModuleConnected) {
            if ((SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 || SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2) || IsRimButtonModuleConnected) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only PSWBMW reports button LEDs; every other code, including unknown ones, leaves the
        /// flag false.
        /// </summary>
        public static bool IsWheelRimButtonLedSupported(short SteeringWheelType) {
            bool Supported = false;

            if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW) {
                Supported = true;
            }
            return Supported;
        }

        /// <summary>
        /// This is the same five-base set as IsDDBase, and WheelType is ignored.
        /// </summary>
        public static bool IsWheelBaseTransducerSupported(short BaseType, short WheelType) {
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD) {
                return true;
            }
            if (BaseType == EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO) {
                return true;
            }
            return false;
        }
    }
}
