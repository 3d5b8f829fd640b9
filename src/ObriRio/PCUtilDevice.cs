/*
 * Maps the hardware codes defined as constants on EndorFanatecSdkLibAdaptor to three kinds of
 * output: display names, relative image paths under image\WheelDevice, and yes/no capability
 * flags. The codes cover wheel base, wheel type, steering wheel rim, rim version, button module,
 * pedals and shifter. Every method is static and keeps no state; only the two alternative-type
 * lookups touch anything outside their arguments, reading integer overrides from the current
 * user's registry through PCUtilRegistry. Those lookups return codes of the same kind they
 * receive, so their results can be passed straight into the name, image and capability methods.
 * Each lookup is an ordered if/else chain in which the first matching constant wins, so branch
 * order matters wherever a pair of arguments could satisfy more than one test. Codes that match
 * nothing fall to a fixed default, which is a placeholder name, an empty string or a BLANK image,
 * depending on the method.
 */
namespace ObriRio
{
    /// <summary>
    /// Utility for Device
    /// </summary>
    public static class PCUtilDevice
    {
        /// <summary>
        /// Wheel Base名称取得
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <param name="WheelType">WheelType</param>
        /// <returns>Wheel Base名称</returns>
        public static string WheelBaseNameGet(short BaseType, short WheelType)
        {
            // WheelType is tested first. BaseType only matters in two places: inside the CSWV25
            // branch, and after every wheel-type test has failed, where it separates the two CSDD
            // bases. Because of that order, a pair whose WheelType matches an earlier branch gets
            // that branch's name even if its BaseType is CSDD or CSDDPlus. Note that
            // WHEEL_TYPE.CSLEPS4 below is a different constant set from BASE_TYPE.CSLEPS4 used
            // elsewhere.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSLE == WheelType)
            {
                return "CSL Elite Wheel Base";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSLEPS4 == WheelType)
            {
                return "CSL Elite Wheel Base + (PS4™)";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSW == WheelType)
            {
                return "ClubSport Wheel Base V1";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSWV2 == WheelType)
            {
                return "ClubSport Wheel Base V2";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSWV25 == WheelType)
            {
                // For the CSWV25 wheel type, the base code picks one of four base-specific names.
                // Any other base code, including an uninitialised one, gets the generic V2.5 name
                // at 53. As a result, this branch always returns a name and never reaches the "Not
                // Available" default. Example: WheelType CSWV25 with BaseType GTDDPRO gives the GT
                // DD PRO "(COMP V2.5)" text.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 == BaseType)
                {
                    return "Podium Wheel Base DD1 (COMP V2.5)";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 == BaseType)
                {
                    return "Podium Wheel Base DD2 (COMP V2.5)";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD == BaseType)
                {
                    return "CSL DD (COMP V2.5)";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO == BaseType)
                {
                    return "GT DD PRO Wheel Base (COMP V2.5)";
                }
                else
                {
                    return "ClubSport Wheel Base V2.5";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD10 == WheelType)
            {
                return "Podium Wheel Base DD1";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD20 == WheelType)
            {
                return "Podium Wheel Base DD2";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DDCSL == WheelType)
            {
                return "CSL DD";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD_GT == WheelType)
            {
                return "GT DD PRO Wheel Base";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD == BaseType)
            {
                return "ClubSport DD Wheel Base";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus == BaseType)
            {
                return "ClubSport DD+ Wheel Base";
            }

            // Fallback for every unmatched pair, including codes added to the SDK but not yet
            // listed in this chain.
            return "Not Available";
        }

        /// <summary>
        /// Wheel Base画像パス取得
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <param name="WheelType">WheelType</param>
        /// <returns>Wheel Base画像パス</returns>
        public static string WheelBaseImageGet(short BaseType, short WheelType)
        {
            // Unlike WheelBaseNameGet, this chain tests BaseType first, so the same pair can be
            // decided by a different key here than in the name lookup. Example: BaseType CSLDD
            // returns the CSL DD image whatever WheelType is, while the name lookup would first
            // try WheelType. BASE_TYPE.PDD1 and PDD2 return the same image whether or not the
            // wheel type marks a V2.5 compatibility mode.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD == BaseType)
            {
                return "image\\WheelDevice\\Base\\DDCSL_QR2.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO == BaseType)
            {
                return "image\\WheelDevice\\Base\\DDGTPRO_QR2.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLEPS4 == BaseType)
            {
                return "image\\WheelDevice\\Base\\CSLEPS4.png";
            }
            else if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLE_1_0 == BaseType) || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLE_1_1 == BaseType))
            {
                return "image\\WheelDevice\\Base\\CSLE.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV2 == BaseType)
            {
                return "image\\WheelDevice\\Base\\CSWV2.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV25 == BaseType)
            {
                return "image\\WheelDevice\\Base\\CSWV25.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 == BaseType)
            {
                //COM V2以降
                return "image\\WheelDevice\\Base\\DD10_QR2.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 == BaseType)
            {
                //COM V2以降
                return "image\\WheelDevice\\Base\\DD20_QR2.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSW == WheelType)
            {
                return "image\\WheelDevice\\Base\\BLANK.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD == BaseType)
            {
                return "image\\WheelDevice\\Base\\CSDD.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus == BaseType)
            {
                return "image\\WheelDevice\\Base\\CSDDPLUS.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV1 == BaseType)
            {
                // Both paths in the OldFrontView subfolder are relative, like all paths returned
                // here. They carry no root, so the directory they resolve against is decided by
                // whatever code loads them.
                return "image\\WheelDevice\\Base\\OldFrontView\\CSWV1.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 == BaseType)
            {
                return "image\\WheelDevice\\Base\\OldFrontView\\DDPS4.png";
            }

            // Unlike the rim, pedal and shifter image getters, this returns an empty string rather
            // than a BLANK image path when nothing matches.
            return "";
        }

        /// <summary>
        /// Wheel Rim名称取得
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <param name="RimVersion">RimVersion</param>
        /// <returns>Wheel Rim名称</returns>
        public static string WheelRimNameGet(short SteeringWheelType, short RimVersion)
        {
            // SteeringWheelType picks the rim. RimVersion is consulted only for rims with several
            // variants: the Formula V1, the five hub codes, the two P1 rims and the Formula V2.
            // For single-variant rims, RimVersion is ignored entirely.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRBMW == SteeringWheelType)
            {
                return "ClubSport Steering Wheel BMW M3 GT2";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWBMWV2 == SteeringWheelType)
            {
                return "ClubSport Steering Wheel BMW M3 GT2 V2";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM == SteeringWheelType)
            {
                // RimVersion is compared against RIM_FORMV1_TYPE here. Any value other than BLACK
                // or ESPORTS, including 0 or an unexpected number, gives the Carbon name at 178.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.BLACK == RimVersion)
                {
                    return "ClubSport Steering Wheel Formula Black";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.ESPORTS == RimVersion)
                {
                    return "ClubSport Steering Wheel F1® Esports";
                }
                else
                {
                    return "ClubSport Steering Wheel Formula Carbon";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2 == SteeringWheelType)
            {
                return "ClubSport Steering Wheel F1® Esports V2";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRPORSCHE == SteeringWheelType)
            {
                return "ClubSport Steering Wheel Porsche 918 RSR";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLUHUB == SteeringWheelType)
            {
                // In each of the five hub branches (CSLUHUB, CSUHV2, CSWRUH, CSWRUHX, PRHUB),
                // RimVersion is compared with STEERINGWHEEL_TYPE.PBME and PBMR. These are the same
                // codes that WheelRimAlternativeTypeGet returns when a button module is attached.
                // When one of them is passed, the module's name replaces the hub's name.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME == RimVersion)
                {
                    return "Podium Button Module Endurance";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR == RimVersion)
                {
                    return "Podium Button Module Rally";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLUHUBV2 == RimVersion)
                {
                    return "CSL Universal Hub V2";
                }
                else
                {
                    return "CSL Universal Hub";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2 == SteeringWheelType)
            {
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME == RimVersion)
                {
                    return "Podium Button Module Endurance";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR == RimVersion)
                {
                    return "Podium Button Module Rally";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSUHV2_TYPE.XBOX == RimVersion)
                {
                    return "ClubSport Steering Wheel Universal Hub V2 for XBOX ONE";
                }
                else
                {
                    return "ClubSport Steering Wheel Universal Hub V2";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUH == SteeringWheelType)
            {
                // CSWRUH returns exactly the same four strings as the CSUHV2 branch for each
                // RimVersion, so the two codes display identically here. Their images differ in
                // WheelRimImageGet.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME == RimVersion)
                {
                    return "Podium Button Module Endurance";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR == RimVersion)
                {
                    return "Podium Button Module Rally";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSUHV2_TYPE.XBOX == RimVersion)
                {
                    return "ClubSport Steering Wheel Universal Hub V2 for XBOX ONE";
                }
                else
                {
                    return "ClubSport Steering Wheel Universal Hub V2";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX == SteeringWheelType)
            {
                // CSWRUHX has no separate XBOX test; its default text already names the XBOX hub.
                // Any RimVersion other than PBME or PBMR ends at 258.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME == RimVersion)
                {
                    return "Podium Button Module Endurance";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR == RimVersion)
                {
                    return "Podium Button Module Rally";
                }
                else
                {
                    return "ClubSport Steering Wheel Universal Hub for XBOX ONE";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB == SteeringWheelType)
            {
                // PRHUB follows the same module-first order, falling back to its own hub name.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME == RimVersion)
                {
                    return "Podium Button Module Endurance";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR == RimVersion)
                {
                    return "Podium Button Module Rally";
                }
                else
                {
                    return "Podium Hub";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X == SteeringWheelType)
            {
                // Only ALCANTARA is singled out for CSLRP1X; every other RimVersion gives the
                // non-Elite name at 284.
                if(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSLP1X_TYPE.ALCANTARA == RimVersion)
                {
                    return "CSL Elite Steering Wheel P1 for XBOX ONE";
                }
                else
                {
                    return "CSL Steering Wheel P1 for XBOX ONE";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4 == SteeringWheelType)
            {
                // Three variants are tested in order: BMW, then V2, then BLACKFFRIDAY. Anything
                // else falls to the name at 303, which differs from the rim's other variants by
                // carrying "Elite".
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BMW == RimVersion)
                {
                    return "CSL Steering Wheel BMW";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.V2 == RimVersion)
                {
                    return "CSL Steering Wheel P1 V2";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BLACKFFRIDAY == RimVersion)
                {
                    return "CSL Steering Wheel P1 V2 B. F. Edition";
                }
                else
                {
                    return "CSL Elite Steering Wheel P1 for PlayStation 4";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL == SteeringWheelType)
            {
                return "CSL Elite Steering Wheel McLaren GT3 V1.0";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1 == SteeringWheelType)
            {
                return "CSL Elite Steering Wheel McLaren GT3 V2";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 == SteeringWheelType)
            {
                // Formula V2 rims are split by RIM_FORMV2_TYPE across ten cases, tested in the
                // listed order. ORIGINAL is not tested by name here; it falls to the plain V2 text
                // at 358 together with any unknown value. Example: RimVersion V25X returns the
                // "V2.5 X" text.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12018 == RimVersion)
                {
                    return "ClubSport Steering Wheel F1® 2018™";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12019 == RimVersion)
                {
                    return "ClubSport Steering Wheel F1® 2019™";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2020 == RimVersion)
                {
                    return "ClubSport Steering Wheel F1® 2020™";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2021 == RimVersion)
                {
                    return "ClubSport Steering Wheel F1® 2021™";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2023 == RimVersion)
                {
                    return "ClubSport Steering Wheel F1® 2023™";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2024 == RimVersion)
                {
                    return "ClubSport Steering Wheel Formula Red Bull™ 2024";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.PS4 == RimVersion)
                {
                    return "ClubSport Steering Wheel F1® PS4™";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25 == RimVersion)
                {
                    return "ClubSport Steering Wheel Formula V2.5";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25X == RimVersion)
                {
                    return "ClubSport Steering Wheel Formula V2.5 X";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25PS5 == RimVersion)
                {
                    return "ClubSport Steering Wheel F1® PS5™";
                }
                else
                {
                    return "ClubSport Steering Wheel Formula V2";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRWRC == SteeringWheelType)
            {
                return "CSL Elite Steering Wheel WRC";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWRS == SteeringWheelType)
            {
                return "ClubSport Steering Wheel RS";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW == SteeringWheelType)
            {
                return "Podium Steering Wheel BMW M4 GT3";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY == SteeringWheelType)
            {
                return "Podium Steering Wheel Bentley GT3";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.DDRGT == SteeringWheelType)
            {
                return "GT DD PRO Steering Wheel";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.GTSWX == SteeringWheelType)
            {
                return "GT Steering Wheel Extreme";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWPVGT == SteeringWheelType)
            {
                return "CSL Elite Steering Wheel Porsche Vision GT";
            }

            // Fallback name for any steering wheel code not listed, including UNINITIALIZED and
            // UNKNOWN.
            return "Not Available";
        }

        /// <summary>
        /// Wheel Rim画像パス取得
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <param name="RimVersion">RimVersion</param>
        /// <returns>Wheel Rim画像パス</returns>
        public static string WheelRimImageGet(int SteeringWheelType, short RimVersion)
        {
            // SteeringWheelType is an int here but a short in the other rim methods; a short code
            // widens implicitly, so callers can pass the same value. The chain mostly mirrors
            // WheelRimNameGet. It also accepts PBME and PBMR directly as SteeringWheelType (572 to
            // 577). That means an alternative type returned by WheelRimAlternativeTypeGet for a
            // hub with a button module yields the module image here, while WheelRimNameGet would
            // report it as "Not Available".
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRBMW == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\CSWRBMW.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWBMWV2 == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\CSWRBMWV2.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM == SteeringWheelType)
            {
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.BLACK == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMBLACK.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.ESPORTS == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMesport.png";
                }
                else
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORM.png";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRPORSCHE == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\CSWRPORSCHE.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUH == SteeringWheelType)
            {
                //old
                return "image\\WheelDevice\\Rim\\CSUH.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2 == SteeringWheelType)
            {
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME == RimVersion)
                {
                    // PBME and PBMR resolve to PBME.png and BMR.png respectively. The PBMR file
                    // name does not repeat the code name, and the same pair of files is used in
                    // every hub branch and at 573 and 577.
                    return "image\\WheelDevice\\Rim\\PBME.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\BMR.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSUHV2_TYPE.XBOX == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSUHV2XBOX.png";
                }
                else
                {
                    return "image\\WheelDevice\\Rim\\CSUHV2.png";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2 == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\CSSWF1ESV2.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX == SteeringWheelType)
            {
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\PBME.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\BMR.png";
                }
                else
                {
                    // The plain CSWRUHX image is CSWRUH.png; the CSWRUH code itself uses CSUH.png
                    // at 430. The file names are therefore not derived from the code names, and
                    // each must be kept as written.
                    return "image\\WheelDevice\\Rim\\CSWRUH.png";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB == SteeringWheelType)
            {
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\PBME.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\BMR.png";
                }
                else
                {
                    return "image\\WheelDevice\\Rim\\PRH.png";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X == SteeringWheelType)
            {
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSLP1X_TYPE.ALCANTARA == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSLRP1X_ALCANTARA.png";
                }
                else
                {
                    return "image\\WheelDevice\\Rim\\CSLRP1X.png";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4 == SteeringWheelType)
            {
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BMW == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSLRBMW.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.V2 == RimVersion)
                {
                    // The V2 variant's file carries an extra "R" suffix, another case where the
                    // file name and the constant name differ.
                    return "image\\WheelDevice\\Rim\\CSLRP1V2R.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BLACKFFRIDAY == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSLRP1V2BlackFriday.png";
                }
                else
                {
                    return "image\\WheelDevice\\Rim\\CSLRP1PS4.png";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\CSLRMCL.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1 == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\CSLRMCL_V2.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 == SteeringWheelType)
            {
                // Tests the same ten RIM_FORMV2_TYPE values in the same order as the name lookup,
                // so for a Formula V2 rim each name has a matching image. ORIGINAL and unknown
                // values get CSWRFORMV2.png at 568.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12018 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV218.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12019 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV219.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2020 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV2LE20.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2021 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV2LE21.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2023 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV2LE23.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2024 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV2LE24.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.PS4 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV2PS4.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV25.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25X == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV25X.png";
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25PS5 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV25PS5.png";
                }
                else
                {
                    return "image\\WheelDevice\\Rim\\CSWRFORMV2.png";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\PBME.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\BMR.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRWRC == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\CSLRWRC.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLUHUB == SteeringWheelType)
            {
                // For CSLUHUB, only CSLUHUBV2 is distinguished. PBME and PBMR rim versions, which
                // WheelRimNameGet names as button modules, fall to the CSLUH image at 591.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLUHUBV2 == RimVersion)
                {
                    return "image\\WheelDevice\\Rim\\CSLUHV2.png";
                }
                else
                {
                    return "image\\WheelDevice\\Rim\\CSLUH.png";
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWRS == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\CSSWRS.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\PBMWM4GT3.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\BENTLEY.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.DDRGT == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\GTDDPRO.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.GTSWX == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\SWGTX.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWPVGT == SteeringWheelType)
            {
                return "image\\WheelDevice\\Rim\\CSSWPVGT.png";
            }

            // Fallback is the BLANK rim image, never an empty string, so this method always
            // returns a loadable-looking path.
            return "image\\WheelDevice\\Rim\\BLANK.png";
        }

        /// <summary>
        /// RPM FormV2 Wheel Rim名称取得
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>Wheel Rim名称</returns>
        public static string WheelRimRFormV2NameGet(short Id)
        {
            // Covers only four RIM_FORMV2_TYPE values: PS4, F12018, F12019 and ORIGINAL. The other
            // variants that WheelRimNameGet names under CSWRFORMV2 return an empty string here.
            // Example: Id LE2021 gives "" here but the 2021 name there. For the four covered ids,
            // the text matches WheelRimNameGet word for word.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.PS4 == Id)
            {
                return "ClubSport Steering Wheel F1® PS4™";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12018 == Id)
            {
                return "ClubSport Steering Wheel F1® 2018™";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12019 == Id)
            {
                return "ClubSport Steering Wheel F1® 2019™";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.ORIGINAL == Id)
            {
                return "ClubSport Steering Wheel Formula V2";
            }

            return "";
        }

        /// <summary>
        /// Wheel Rim画像パス取得
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>Wheel Rim画像パス</returns>
        public static string WheelRimRFormV2ImageGet(short Id)
        {
            // Image counterpart of WheelRimRFormV2NameGet with the same four ids. It uses the same
            // file names WheelRimImageGet picks for those variants and returns an empty string,
            // not BLANK, for any other Id.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.PS4 == Id)
            {
                return "image\\WheelDevice\\Rim\\CSWRFORMV2PS4.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12018 == Id)
            {
                return "image\\WheelDevice\\Rim\\CSWRFORMV218.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12019 == Id)
            {
                return "image\\WheelDevice\\Rim\\CSWRFORMV219.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.ORIGINAL == Id)
            {
                return "image\\WheelDevice\\Rim\\CSWRFORMV2.png";
            }

            return "";
        }

        /// <summary>
        /// Pedal名称取得
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>Pedal名称</returns>
        public static string PedalsNameGet(int Id)
        {
            // The six PEDAL_TYPE codes here are the same six tested by PedalsImageGet and
            // PedalsVisible. That keeps a named pedal always paired with its own image and always
            // reported visible.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEP == Id)
            {
                return "CSL Elite Pedals";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2 == Id)
            {
                return "CSL Elite Pedals V2";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3 == Id)
            {
                return "ClubSport Pedals V3";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I == Id)
            {
                return "ClubSport Pedals V3 inverted";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK == Id)
            {
                // Two load-cell kit codes, CSLEPLCK and CSLPLCK, are distinct and get distinct
                // names and images.
                return "CSL Elite Pedals Load Cell Kit";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK == Id)
            {
                return "CSL Pedals Load Cell Kit";
            }

            return "Not Available";
        }

        /// <summary>
        /// Pedal画像パス取得
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>Pedal画像パス</returns>
        public static string PedalsImageGet(int Id)
        {
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEP == Id)
            {
                return "image\\WheelDevice\\Pedal\\CSLEP.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2 == Id)
            {
                return "image\\WheelDevice\\Pedal\\CSLEPV2.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3 == Id)
            {
                return "image\\WheelDevice\\Pedal\\CSPV3.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I == Id)
            {
                return "image\\WheelDevice\\Pedal\\CSPV3I.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK == Id)
            {
                // The CSLEPLCK image file is named CSLEPLC.png, not after the code.
                return "image\\WheelDevice\\Pedal\\CSLEPLC.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK == Id)
            {
                return "image\\WheelDevice\\Pedal\\CSLPLCK.png";
            }

            // Fallback is the BLANK pedal image, so an unlisted pedal still gets a path.
            return "image\\WheelDevice\\Pedal\\BLANK.png";
        }

        /// <summary>
        /// ペダルが表示可能か取得
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>true:表示可能/false:表示不可</returns>
        public static bool PedalsVisible(int Id)
        {
            // Returns true exactly for the six codes that PedalsNameGet names. Every other value
            // returns false, including codes produced by WheelPedalAlternativeTypeGet that are not
            // in this list.
            if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEP == Id) ||
                (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2 == Id) ||
                (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3 == Id) ||
                (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I == Id) ||
                (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK == Id) ||
                (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK == Id))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shifter名称取得
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>Shifter名称</returns>
        public static string ShifterNameGet(int Id)
        {
            // Only two SHIFTER_TYPE codes are recognised. The name for CSSHIFTER already contains
            // "SQ", and CSSHIFTERSQ adds a version suffix.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.SHIFTER_TYPE.CSSHIFTER == Id)
            {
                return "ClubSport Shifter SQ";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.SHIFTER_TYPE.CSSHIFTERSQ == Id)
            {
                return "ClubSport Shifter SQ V 1.5";
            }

            return "Not Available";
        }

        /// <summary>
        /// Shifter画像パス取得
        /// </summary>
        /// <param name="Id">Id</param>
        /// <returns>Shifter画像パス</returns>
        public static string ShifterImageGet(int Id)
        {
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.SHIFTER_TYPE.CSSHIFTER == Id)
            {
                return "image\\WheelDevice\\Shifter\\CSSHIFTER.png";
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.SHIFTER_TYPE.CSSHIFTERSQ == Id)
            {
                return "image\\WheelDevice\\Shifter\\CSSHIFTERSQ.png";
            }

            // Fallback is the BLANK shifter image.
            return "image\\WheelDevice\\Shifter\\BLANK.png";
        }

        /// <summary>
        /// 代替機種取得
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <param name="WheelModuleType">WheelModuleType</param>
        /// <returns>WheelRim代替機種</returns>
        public static short WheelRimAlternativeTypeGet(short SteeringWheelType, int WheelModuleType)
        {
            // Returns a substitute steering wheel code, or the input unchanged at 899. There are
            // two kinds of substitution. For the hubs CSWRUHX, PRHUB and CSUHV2, a PBME or PBMR
            // button module turns the result into the STEERINGWHEEL_TYPE constant of the same
            // name. For CSWRFORM, CSLRP1X, CSLRP1PS4, CSWRFORMV2 and CSLUHUB, a nonzero integer
            // stored under a per-rim value name in the current user's device key replaces the
            // type. Rims not listed are never substituted.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM == SteeringWheelType)
            {
                // Starts at 0, so a read that leaves Value untouched keeps the rim's own type.
                int Value = 0;
                // Unlike the later branches, this one does not test the Boolean result of the
                // read; whether an override applies rests on Value alone.
                PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltFormulaV1", ref Value);
                // 0 means no override. Any other stored integer is cast to short, which in C#'s
                // default unchecked context keeps only the low 16 bits. Example: a stored 70000
                // becomes 4464. A stored negative value is returned as a negative code.
                if (0 != Value)
                {
                    return (short)Value;
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX == SteeringWheelType)
            {
                // ButtonModule is compared against BUTTON_MODULE_TYPE, but the value returned is
                // the STEERINGWHEEL_TYPE constant with the same name. The result therefore lives
                // in the steering wheel code space that the rim name, image and capability methods
                // test. Any other module value leaves SteeringWheelType unchanged.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBME == WheelModuleType)
                {
                    return EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME;
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBMR == WheelModuleType)
                {
                    return EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR;
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB == SteeringWheelType)
            {
                // PRHUB uses the same module-to-rim-code substitution as CSWRUHX. No registry
                // value is read for any of the three hub codes.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBME == WheelModuleType)
                {
                    return EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME;
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBMR == WheelModuleType)
                {
                    return EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR;
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2 == SteeringWheelType)
            {
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBME == WheelModuleType)
                {
                    return EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBME;
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBMR == WheelModuleType)
                {
                    return EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PBMR;
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X == SteeringWheelType)
            {
                int Value = 0;
                // Here the override applies only when the read reports success and the value is
                // nonzero. A failed read falls through to 899 and returns the original type.
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltP1X", ref Value))
                {
                    if (0 != Value)
                    {
                        return (short)Value;
                    }
                }
            }
            else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4 == SteeringWheelType)
            {
                int Value = 0;
                // The P1 PS4 rim reads its own value name, separate from the P1X rim above, so
                // each rim keeps its own override.
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltP1PS4", ref Value))
                {
                    if (0 != Value)
                    {
                        return (short)Value;
                    }
                }
            }
            else if (SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2)
            {
                int Value = 0;
                // Formula V2 override. A stored code is returned as a steering wheel type, even
                // though the RIM_FORMV2_TYPE variants are normally passed separately as
                // RimVersion.
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltFormulaV2", ref Value))
                {
                    if (0 != Value)
                    {
                        return (short)Value;
                    }
                }
            }
            else if (SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLUHUB)
            {
                int Value = 0;
                // CSLUHUB is overridden only through the registry, not through the button-module
                // parameter, unlike the other three hubs.
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltCSLUHUB", ref Value))
                {
                    if (0 != Value)
                    {
                        return (short)Value;
                    }
                }
            }

            // Reached for every rim without a branch, and for listed rims whose module or stored
            // value did not produce a substitute.
            return SteeringWheelType;
        }

        /// <summary>
        /// 代替機種取得
        /// </summary>
        /// <param name="WheelPedalType">WheelPedalType</param>
        /// <returns>WheelPedal代替機種</returns>
        public static short WheelPedalAlternativeTypeGet(short WheelPedalType)
        {
            // Only CSPV3 and CSPV3I can be substituted, by a nonzero "Pedals" value from the same
            // per-user device key. For any other pedal code, the registry is not read at all. As
            // in the rim method, the stored int is cast to short, and 0 or a failed read returns
            // the input unchanged.
            int Value = 0;
            if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3 == WheelPedalType) ||
                (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I == WheelPedalType))
            {
                if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "Pedals", ref Value))
                {
                    if (0 != Value)
                    {
                        return (short)Value;
                    }
                }
            }

            return WheelPedalType;
        }

        #region ボタンモジュールパラメータチェック
        /// <summary>
        /// LED Flagが使用可能か
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>true:使用可能/false:使用不可能</returns>
        public static bool IsLedFlagSupported(short SteeringWheelType, int ButtonModule)
        {
            //Section:正面LEDフラグ
            if (SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2
                || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2
                || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY
                || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.GTSWX
                || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWPVGT
                || ButtonModule == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBME)
            {
                // True for five rim codes, or whenever ButtonModule is PBME. Because the module
                // test stands alone, any rim carrying a PBME qualifies whatever its
                // SteeringWheelType. PBMR does not.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 回転LEDをステアリング設定可能か
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>true:設定可能/false:設定不可</returns>
        public static bool IsRevLedSteeringWheelSupported(short SteeringWheelType, int ButtonModule)
        {
            // This is a deny-list. It returns false for -1, UNINITIALIZED, UNKNOWN and five
            // specific rims, and true for every other value, including codes no lookup in this
            // class recognises. The ButtonModule parameter is not read.
            if (SteeringWheelType == -1
            || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED
            || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN
            || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUH
            || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL
            || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1
            || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWPVGT
            || SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLUHUB)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 回転LEDをベースで設定可能か
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <returns>true:設定可能/false:設定不可</returns>
        public static bool IsRevLedBaseSupported(short BaseType)
        {
            // Delegates to IsCSLBase, so base rev LEDs are configurable exactly for CSLE_1_0,
            // CSLE_1_1 and CSLEPS4.
            return IsCSLBase(BaseType);
        }
        #endregion

        #region リムパラメータチェック
        /// <summary>
        /// LEDディスプレイ設定可能か
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>true:設定可能/false:設定不可</returns>
        public static bool IsLedDisplaySupported(short SteeringWheelType, int ButtonModule)
        {
            // Also a deny-list. Only the -1, UNINITIALIZED and UNKNOWN states and the BENTLEY rim
            // are refused; any other code returns true, and ButtonModule is unused.
            if( (SteeringWheelType == -1)
                || (SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED)
                || (SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN)
                || (SteeringWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region ペダルパラメータチェック
        /// <summary>
        /// ペダルスロットルの振動が使用可能か
        /// </summary>
        /// <param name="PedalType">PedalType</param>
        /// <returns>true:使用可能/false:使用不可能</returns>
        public static bool IsVibrationPedalThrottleSupported(short PedalType)
        {
            // Only CSPV3 qualifies. CSPV3I returns false here, even though it is a named and
            // visible pedal and has a registry substitution in WheelPedalAlternativeTypeGet.
            if (PedalType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ペダルブレーキの振動化が使用可能か
        /// </summary>
        /// <param name="PedalType">PedalType</param>
        /// <returns>true:使用可能/false:使用不可能</returns>
        public static bool IsVibrationPedalBrakeSupported(short PedalType)
        {
            // Tests the same single code as the throttle check, so the two methods always give the
            // same answer for any PedalType.
            if (PedalType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Wheel BaseパラメータチェックDD
        /// <summary>
        /// Ｄｄベースか
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <returns>true:Ｄｄベース/false:Ｄｄベース以外</returns>
        public static bool IsDDBase(short BaseType)
        {
            // Five direct-drive base codes. CSDD and CSDDPlus are not included; they are tested
            // separately by IsCSDDBase, so no base code belongs to both sets.
            if ( (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO == BaseType))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// CSDDベースか
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <returns>true:CSDDベース/false:CSDDベース以外</returns>
        public static bool IsCSDDBase(short BaseType)
        {
            // True only for the two CSDD base codes.
            if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD == BaseType) ||
                (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus == BaseType))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Wheel BaseパラメータチェックCSL
        /// <summary>
        /// CSLベースか
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <returns>true:CSLベース/false:CSLベース以外</returns>
        public static bool IsCSLBase(short BaseType)
        {
            // True for the three CSLE base codes. The same set drives IsRevLedBaseSupported, and
            // the first two share an image in WheelBaseImageGet.
            if ( (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLE_1_0 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLE_1_1 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLEPS4 == BaseType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// CSW2.5ベースか
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <returns>true:CSW2.5ベース/false:CSW2.5ベース以外</returns>
        public static bool IsCSW25Base(short BaseType)
        {
            // Tests the BaseType code CSWV25 only. The WHEEL_TYPE constant of the same name, which
            // WheelBaseNameGet uses, is not consulted.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV25 == BaseType)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region その他パラメータチェック
        /// <summary>
        /// 新型ベースか
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <returns>true:新型ベース/false:新型ベース以外</returns>
        public static bool HasMultipleTopLevelCollection(short BaseType, short WheelType)
        {
            // Nine base codes: all five from IsDDBase plus CSLEPS4, CSWV25, CSDD and CSDDPlus.
            // CSLE_1_0, CSLE_1_1 and the other older bases return false. The WheelType parameter
            // is not read. Example: BaseType CSLEPS4 gives true while CSLE_1_1 gives false,
            // although IsCSLBase treats the two alike.
            if ( (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLEPS4 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSWV25 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDD == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSDDPlus == BaseType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 機能設定サポートしてるか
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <returns>true:サポートしてる/false:サポートしてない</returns>
        public static bool IsTuningMenuSupported(short BaseType, short WheelType)
        {
            // Returns exactly what HasMultipleTopLevelCollection returns, so any change to that
            // base list also changes whether the tuning menu is supported.
            if (HasMultipleTopLevelCollection(BaseType, WheelType))
            {
                return true;
            }


            return false;
        }


        /// <summary>
        /// ホイールベースでのインジケータ設定対応しているか
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <returns>true:対応している/false:対応していない</returns>
        public static bool IsItmWheelBaseSupported(short BaseType)
        {
            // Three base codes: PDD1, PDD1_PS4 and PDD2. This is a subset of IsDDBase that leaves
            // out CSLDD and GTDDPRO.
            if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 == BaseType))
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// ホイールリムでのBMEインジケータ設定対応しているか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <param name="IsPBMEConnected">IsPBMEConnected</param>
        /// <returns>true:対応している/false:対応していない</returns>
        public static bool IsItmBMESupported(short SteeringWheelType, bool IsPBMEConnected)
        {
            // The result depends only on IsPBMEConnected; SteeringWheelType is never read.
            if (IsPBMEConnected)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ホイールボタンモジュールでのインジケータ設定対応しているか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <param name="ButtonModuleType">ButtonModuleType</param>
        /// <returns>true:対応している/false:対応していない</returns>
        public static bool IsItmButtonModuleSupported(short SteeringWheelType, int ButtonModuleType)
        {
            // True only when the module code is PBME; SteeringWheelType is never read.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBME == ButtonModuleType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ホイールボタンモジュールでのオイル温度インジケータ設定対応しているか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <param name="ButtonModuleType">ButtonModuleType</param>
        /// <returns>true:対応している/false:対応していない</returns>
        public static bool IsItmSwSupported(short SteeringWheelType, int ButtonModuleType)
        {
            // Returns false for every input; both parameters are unused.
            return false;
        }

        /// <summary>
        /// ベントレーでの対応しているか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>true:対応している/false:対応していない</returns>
        public static bool IsItmBentleySupported(short SteeringWheelType, int ButtonModuleType)
        {
            // True only for the BENTLEY rim, the same test HasBIL and HasROT use. ButtonModuleType
            // is unused.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY == SteeringWheelType)
            {
                return true;
            }

            return false;
        }

        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>true:対応している/false:対応していない</returns>
        public static bool IsGtswxSupported(short SteeringWheelType, int ButtonModuleType)
        {
            // True only for the GTSWX rim; ButtonModuleType is unused.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.GTSWX == SteeringWheelType)
            {
                return true;
            }

            return false;
        }


        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <param name="ButtonModuleType">ButtonModuleType</param>
        /// <returns>true:対応している/false:対応していない</returns>
        public static bool IsSmallOledSupported(short SteeringWheelType, int ButtonModuleType)
        {
            // True only for the CSSWPVGT rim, the same rim that IsRevLedSteeringWheelSupported
            // excludes. ButtonModuleType is unused.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWPVGT == SteeringWheelType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Dynamic FFBが使用可能か
        /// </summary>
        /// <param name="BaseType">BaseType</param>
        /// <returns>true:使用可能/false:使用不可能</returns>
        public static bool IsDynamicFfbSupported(short BaseType)
        {
            // True for every base code except UNINITIALIZED, including codes not recognised by any
            // other method here.
            return !(EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.UNINITIALIZED == BaseType);
        }

        /// <summary>
        /// デフォルトペダルの表示が出来るか
        /// </summary>
        /// <param name="PedalType">PedalType</param>
        /// <returns>true:使用可能/false:使用不可能</returns>
        public static bool IsPedalSupportedInTuningMenu(short PedalType)
        {
            // Four pedal codes. CSLEP and CSPV3I are left out here, although PedalsVisible accepts
            // all six.
            if( (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK == PedalType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3 == PedalType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLPLCK == PedalType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPV2 == PedalType) )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// マルチポジションスイッチ(旧）が表示出来るか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>表示可能/不可能</returns>
        public static bool HasOldMultiPositionSwitch(short SteeringWheelType)
        {
            // Only CSLRMCL has the older switch. CSLRMCLV1_1 returns false here, although both
            // codes return true from HasMultiPositionSwitch.
            bool Ret = false;
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL == SteeringWheelType)
            {
                Ret = true;
            }
            return Ret;
        }

        /// <summary>
        /// マルチポジションスイッチが表示出来るか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>表示可能/不可能</returns>
        public static bool HasMultiPositionSwitch(short SteeringWheelType, int ButtonModuleType)
        {
            // True for five rims, or for either button module. A hub carrying PBME or PBMR
            // therefore qualifies whatever its rim code.
            if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1 == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWPVGT == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBME == ButtonModuleType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBMR == ButtonModuleType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// アドバンスライトパドルが表示出来るか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>表示可能/不可能</returns>
        public static bool HasAdvancePaddleModule(short SteeringWheelType, bool IsWheelRimAdvancedPaddleConnected)
        {
            // The connected flag alone is enough. In addition, CSLRMCL, CSLRMCLV1_1 and CSWRFORMV2
            // return true even when the flag is false.
            if ((true == IsWheelRimAdvancedPaddleConnected)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCL == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRMCLV1_1 == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 == SteeringWheelType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ベントレー(BIL)が表示出来るか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>表示可能/不可能</returns>
        public static bool HasBIL(short SteeringWheelType)
        {
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY == SteeringWheelType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ベントレー(回頭転舵モード)が表示出来るか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>表示可能/不可能</returns>
        public static bool HasROT(short SteeringWheelType)
        {
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY == SteeringWheelType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 設定可能なアドバンスパドルモジュールが表示出来るか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>表示可能/不可能</returns>
        public static bool HasSettableAdvancePaddleModule(short SteeringWheelType, bool IsWheelRimAdvancedPaddleConnected)
        {
            // Needs both a listed hub or rim and the connected flag; the flag on its own is not
            // enough. Example: CSLRMCL with the flag set gives true from HasAdvancePaddleModule
            // but false here.
            if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PRHUB == SteeringWheelType)
            || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUH == SteeringWheelType)
            || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW == SteeringWheelType)
            || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRUHX == SteeringWheelType)
            || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2 == SteeringWheelType))
            {
                if (true == IsWheelRimAdvancedPaddleConnected)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// ステアリングホイールの回転LEDが単連式/多連式か
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        public static bool IsSteeringWheelRevLedSingle(short SteeringWheelType)
        {
            // True for the three rims whose rev LED is read as a single value. The trailing "?
            // true : false" yields the same Boolean as the condition.
            return ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4 == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRWRC == SteeringWheelType))
            ? true : false;
        }


        /// <summary>
        /// ステアリングホイールの回転LEDが単連式か、指定位置の値を取得
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <param name="LedColor0">LedColor0</param>
        /// <param name="LedColor3">LedColor3</param>
        /// <param name="LedColor6">LedColor6</param>
        public static int RevLedSingleGet(short SteeringWheelType, int LedColor0, int LedColor3, int LedColor6)
        {
            // Starts at -1, which is returned both for rims that are not single-LED and when all
            // three colours are OFF.
            int Ret = -1;

            if (true == IsSteeringWheelRevLedSingle(SteeringWheelType))
            {
                // LED 0 is checked first, then 3, then 6, and the position returned is mirrored:
                // LED 0 maps to 6, LED 3 to 3, and LED 6 to 0. Example: LedColor0 OFF and
                // LedColor3 lit gives 3; LedColor0 lit gives 6 whatever the other two are.
                if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.OFF != LedColor0)
                {
                    Ret = 6;
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.OFF != LedColor3)
                {
                    Ret = 3;
                }
                else if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.OFF != LedColor6)
                {
                    Ret = 0;
                }
                else
                {
                    Ret = -1;
                }
            }

            return Ret;
        }

        /// <summary>
        /// ステアリングホイールの回転モータ制御が対応しているかどうか
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        public static bool IsSteeringRumbleSupported(short SteeringWheelType)
        {
            // Rumble control is reported for five rims only; a button module has no effect here,
            // because the method takes none.
            if( (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRBMW == SteeringWheelType)
             || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM == SteeringWheelType)
             || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRPORSCHE == SteeringWheelType)
             || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 == SteeringWheelType)
             || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2 == SteeringWheelType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ホイールリムLEDが使用可能か
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <returns>true:使用可能/false:使用不可能</returns>
        public static bool IsWheelRimRGBLedSupported(short SteeringWheelType, int ButtonModuleType)
        {
            // True for four rims, or for either button module, so a hub with PBME or PBMR
            // qualifies regardless of its rim code.
            if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2 == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2 == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.GTSWX == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBME == ButtonModuleType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBMR == ButtonModuleType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ホイールリムボタンLEDが使用可能か
        /// </summary>
        /// <param name="SteeringWheelType">SteeringWheelType</param>
        /// <param name="ModuleType">ModuleType</param>
        /// <returns>true:使用可能/false:使用不可能</returns>

        public static bool IsWheelRimButtonLedSupported(short SteeringWheelType, int ModuleType)
        {
            bool Ret = false;

            // PSWBMW or a PBMR module qualifies; a PBME module does not, unlike most other
            // module-aware checks here.
            if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW == SteeringWheelType)
                || (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBMR == ModuleType))
            {
                Ret = true;
            }

            return Ret;
        }

        /// <summary>
        /// 明るさが使用可能か
        /// </summary>
        public static bool GetIsBrightnessSupported(short SteeringWheelType, int ButtonModuleType)
        {
            // A PBME module makes brightness available before any rim test. From here on, rims are
            // rejected by raw numeric value rather than by named constant.
            if (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BUTTON_MODULE_TYPE.PBME == ButtonModuleType)
            {
                return true;
            }

            // Codes 1 through 9 inclusive are refused. 10 is not in this range and is not refused
            // by any later test either, so it reaches 1517.
            if ((1 <= SteeringWheelType) && (9 >= SteeringWheelType))
            {
                return false;
            }

            // Codes 11 through 18 inclusive are refused. 19 passes every test below and returns
            // true.
            if ((11 <= SteeringWheelType) && (18 >= SteeringWheelType))
            {
                return false;
            }

            // Two more single values, 20 and 24, are refused. Any other value leaves the switch
            // with no effect.
            switch (SteeringWheelType)
            {
                case 20:
                    return false;
                case 24:
                    return false;
                default:
                    break;
            }

            // 23 and 902 are refused last. Every value not excluded above, including 0, 10, 19,
            // 21, 22 and negative numbers, returns true at 1517.
            if ((23 == SteeringWheelType)
             || (902 == SteeringWheelType))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region その他
        /// <summary>
        /// ベース部のインジケーターに対応しているか
        /// base_typeで判定
        /// </summary>
        /// <returns>Trueかどうか</returns>
        public static bool IsWheelBaseTransducerSupported(short BaseType, short WheelType)
        {
            // Tests the same five base codes as IsDDBase; WheelType is not read.
            if ((EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD1_PS4 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.PDD2 == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.CSLDD == BaseType) ||
                 (EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.BASE_TYPE.GTDDPRO == BaseType))
            {
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Gearを数値変換
        /// </summary>
        /// <returns>ギア数値</returns>
        public static int Gear2Num(string Gear)
        {
            // Gearを数値に変換
            char GStr = '0';
            // A three-character string contributes its middle character, and a single-character
            // string its only character. Any other length, including the empty string, keeps '0'
            // and so yields 0. A null Gear throws NullReferenceException when Length is read.
            if (Gear.Length == 3)
            {
                GStr = Gear[1];
            }
            if (Gear.Length == 1)
            {
                GStr = Gear[0];
            }

            // n or N gives 0, r or R gives -1, and a digit gives its value by subtracting '0' (for
            // example '7' - '0' = 7). Examples: "R" gives -1, "x3x" gives 3, and "12" gives 0,
            // because a two-character string never picks a character. Any other character reaches
            // 1563 and returns 0.
            if (GStr == 'n' || GStr == 'N') return 0;                                                       //ニュートラル
            else if (GStr == 'r' || GStr == 'R') return -1;                                                 //リバース
            else if (GStr >= '0' && GStr <= '9') return GStr - '0';                                         //数値変換
            
            return 0;
        }
    }
}
