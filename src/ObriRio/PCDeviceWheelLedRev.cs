/*
 * Drives the rev LEDs of a connected wheel rim or wheel base from game telemetry, through one
 * EfsdLedRev object and the static setting tables of PCUiUserControlTabLed. Wheel and game events
 * set the flags that gate the work, and Initialize must run before any telemetry event because
 * frame handling reads the shared telemetry object it stores. Each frame goes through
 * PrivateRevLedsSet, which tries pit limiter, pit, over-rev and plain RPM in that order, and the
 * first case that lights the LEDs ends the chain. Each case fills nine colors, calls SetLeds, then
 * calls BlinkStart with a LEVEL and COMMAND_ID pair, and leaving a case calls BlinkStop.
 */
using System;
using EndorFanatecSdkDll;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace ObriRio
{
    /// <summary>
    /// --------------------------------------------------------------------------------
    /// LED control
    /// </summary>
    public class PCDeviceWheelLedRev
    {
        #region - enum -
        
        /// <summary>
        /// LED flashing level. Read the SDK document in detail when using it.
        /// </summary>
        private enum COMMAND_ID
        {
            /// <summary>
            /// No bit set. PrivateRpmCommandIdGet starts from this value, and PrivateRpm treats a
            /// result still equal to it as no threshold reached, so it skips lighting and stops
            /// blinking once.
            /// </summary>
            UNINITIALIZED = (0),
            /// <summary>
            /// Command bit passed to BlinkStart by PrivateIsInPit while the pit colors are shown.
            /// </summary>
            IS_IN_PIT = (1 << 0),
            /// <summary>
            /// Command bit passed to BlinkStart by PrivateIsPitLimiterOn while the limiter colors
            /// are shown.
            /// </summary>
            IS_PIT_LIMITER_ON = (1 << 1),
            /// <summary>
            /// First of nine per-LED bits, REV_LED_0 to REV_LED_8, one for each rev LED in order.
            /// PrivateRpmCommandIdGet ORs in the bit of each LED whose threshold the current RPM
            /// reaches, and the combined mask becomes the command passed to BlinkStart.
            /// </summary>
            REV_LED_0 = (1 << 3),
            REV_LED_1 = (1 << 4),
            REV_LED_2 = (1 << 5),
            /// <summary>
            /// The REV_LED bits are not contiguous because positions 2, 6, 10 and 14 are skipped,
            /// so code must use these names rather than computing a bit from an LED index.
            /// </summary>
            REV_LED_3 = (1 << 7),
            REV_LED_4 = (1 << 8),
            REV_LED_5 = (1 << 9),
            REV_LED_6 = (1 << 11),
            REV_LED_7 = (1 << 12),
            REV_LED_8 = (1 << 13),
            /// <summary>
            /// Single command bit that PrivateMaxRpm passes for the over-rev pattern, whatever
            /// colors the nine LEDs have.
            /// </summary>
            MAX_RPM = (1 << 15),
            MAXLEVEL = (1 << 16),
        }

        /// <summary>
        /// Flashing level order of LED flashing display.
        /// </summary>
        private enum LEVEL
        {
            /// <summary>
            /// Members take the implicit values 0 to 5 in declaration order. The value is the first
            /// argument of BlinkStart and is always paired with a COMMAND_ID.
            /// </summary>
            UNINITIALIZED,
            /// <summary>
            /// Level 1, which PrivateRpm passes together with the per-LED bitmask.
            /// </summary>
            REV_LED,
            /// <summary>
            /// Level 2, which PrivateMaxRpm passes together with the MAX_RPM command bit.
            /// </summary>
            MAX_RPM,
            /// <summary>
            /// Level 3, which PrivateIsInPit passes together with the IS_IN_PIT command bit.
            /// </summary>
            IS_IN_PIT,
            /// <summary>
            /// Level 4, which PrivateIsPitLimiterOn passes together with the IS_PIT_LIMITER_ON
            /// command bit.
            /// </summary>
            IS_PIT_LIMITER_ON,
            MAXLEVEL,
        }
        #endregion

        #region -Private member variables-

        /// <summary>
        /// Telemetry data shared class
        /// </summary>
        PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;

        /// <summary>
        /// LED Control object
        /// </summary>
        EfsdLedRev m_DeviceRevLed = new EfsdLedRev();
        /// <summary>
        /// Singleton UI instance, taken once when this object is built. It is used for the
        /// per-device display properties, while all setting tables are read through static members
        /// of the same type.
        /// </summary>
        PCUiUserControlTabLed m_PCUiUserControlTabLed = PCUiUserControlTabLed.Instance;

        /// <summary>
        /// Game detection flag
        /// </summary>
        private bool m_IsGameDetected;

        /// <summary>
        /// Handle connection flag
        /// </summary>
        private bool m_IsWheelArrived;

        /// <summary>
        /// Steering wheel type
        /// </summary>
        private int m_SteeringWheelType;

        /// <summary>
        /// Revolution LED
        /// </summary>
        private bool m_IsRevLedSteeringWheel;

        /// <summary>
        /// PBME connect
        /// </summary>
        private bool m_bPBMEConnected;

        /// <summary>
        /// Is an already stopped flag (For RPM reduction)
        /// </summary>
        private bool m_IsRPMAlreadyStopped = true;

        /// <summary>
        /// Is an already stopped flag (Maximum RPM reduction)
        /// </summary>
        private bool m_IsMaxRPMAlreadyStopped = true;

        /// <summary>
        /// For pit limiter on operation
        /// </summary>
        private bool m_IsPitLimiterOn;

        /// <summary>
        /// LED control update value
        /// </summary>
        private PCLedControlBindingValueContainer m_ItemSettingsRevLed;

        /// <summary>
        /// Array for converting LED numbers to colors
        /// </summary>
        private int[] m_ColorArray = new int[] {
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.OFF,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.RED,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.GREEN,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.BLUE,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.YELLOW,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.CYAN,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.MAGENTA,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.WHITE
        };
        #endregion

        #region -Method-

        /// <summary>
        /// Constructor
        /// </summary>
        public PCDeviceWheelLedRev()
        {
            //Setting command call to UI
            PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_MIRROR_ENABLED"].Command = 
                    new PCUiCommandRelay((param) => PrivateRevLedMirrorEnabledChecked());
            // The relay for the rim raw-threshold checkbox copies the checkbox state to the
            // backlight buttons' RPM_RAW_ENABLED setting.
            PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_RAW_ENABLED"].Command = 
                    new PCUiCommandRelay((param) => PrivateRevLedRawEnabledChecked());
            // The base raw checkbox has its own relay, but its handler has an empty body. A change
            // takes effect only when the RPM methods read REV_LED_RAW_ENABLED from the base table
            // on the next telemetry frame.
            PCUiUserControlTabLed.ItemSettingsRevLedBase["REV_LED_RAW_ENABLED"].Command = 
                    new PCUiCommandRelay((param) => PrivateRevLedBaseRawEnabledChecked());

            // Runs the rim enabled handler once at construction, which calls the three-digit shift
            // point option visibility update. m_IsRevLedSteeringWheel is still false here, so the
            // handler's BlinkStop branch cannot run.
            PrivateRevLedEnabledChecked();
            // Runs the raw handler once so that the backlight buttons' RPM_RAW_ENABLED starts
            // equal to the rim raw checkbox.
            PrivateRevLedRawEnabledChecked();
        }

        /// <summary>
        /// Initialization processing
        /// </summary>
        /// <param name="TelemetryDataJsonShared">Telemetry data shared class</param>
        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            // Every telemetry read in this class goes through this object, so this method must run
            // before the first EventTelemetryDataReady. Otherwise the DataDecoded check
            // dereferences null.
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
        }

        /// <summary>
        ///Stop processing 
        /// </summary>
        public void Uninitialize()
        {
            // Stops the LED controller. The wheel flag, the rim-or-base choice and the chosen
            // setting table are left as they were.
            m_DeviceRevLed.Stop();
        }

        /// <summary>
        /// Wheel connection handling
        /// </summary>
        /// <param name="DeviceWheel">Device information</param>
        public void EventWheelArrived(
                EfsdDeviceWheel DeviceWheel,
                bool IsRevLedSteeringWheel)
        {
            //Check box setting command call
            PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_ENABLED"].Command =
                    new PCUiCommandRelay((param) => PrivateRevLedEnabledChecked());
            // The REV_LED_ENABLED relays for rim and base are installed on every arrival and
            // replace any earlier relay objects on those entries.
            PCUiUserControlTabLed.ItemSettingsRevLedBase["REV_LED_ENABLED"].Command =
                    new PCUiCommandRelay((param) => PrivateRevLedBaseEnabledChecked());

            //Update UI settings display
            m_PCUiUserControlTabLed.SteeringWheelType =
                                             DeviceWheel.Properties.SteeringWheelType;
            // Single-LED rims are recognized by PCUtilDevice from the wheel type. PrivateRpm uses
            // the same test to decide whether to pass a single LED index to SetLeds.
            m_PCUiUserControlTabLed.DeviceWheelRimRevLedSingle =
                                             PCUtilDevice.IsSteeringWheelRevLedSingle(
                                                   DeviceWheel.Properties.SteeringWheelType);
            // True only for the DDRGT wheel type.
            m_PCUiUserControlTabLed.DeviceWheelRimRevLedThree =
                                             DeviceWheel.Properties.SteeringWheelType
                                             == STEERINGWHEEL_TYPE.DDRGT;
            m_PCUiUserControlTabLed.DeviceWheelRimSupportsBacklightButtons =
                                             DeviceWheel.Properties.IsLedButtonCapable;
            m_PCUiUserControlTabLed.DeviceWheelRimIsRForm =
                                             DeviceWheel.Properties.SteeringWheelType ==
                                             STEERINGWHEEL_TYPE.CSWRFORMV2;

            //Revolution using LED (base or steering wheel)
            m_IsRevLedSteeringWheel = IsRevLedSteeringWheel;

            //Type of revolution LED processing steering wheel (only when using RevLed)
            m_SteeringWheelType = IsRevLedSteeringWheel ? DeviceWheel.Properties.SteeringWheelType
                    : 0;

            //PBME
            m_bPBMEConnected = DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected;

            //Setting device information
            m_DeviceRevLed.DeviceWheelSet(DeviceWheel, m_IsRevLedSteeringWheel);
            // Mirroring is switched off on each arrival, whatever the stored checkbox says. Only
            // PrivateRevLedMirrorEnabledChecked, run from the mirror checkbox command, applies the
            // stored value again.
            m_DeviceRevLed.MirrorEnable(false);

            // From here on, EventTelemetryDataReady processes frames. The methods it reaches index
            // m_ItemSettingsRevLed, which is assigned below, so that table is unusable until a
            // wheel has arrived at least once.
            m_IsWheelArrived = true;

            //Setting LED control object
            m_ItemSettingsRevLed = m_IsRevLedSteeringWheel ?
                        PCUiUserControlTabLed.ItemSettingsRevLed :
                        PCUiUserControlTabLed.ItemSettingsRevLedBase;
        }

        /// <summary>
        /// Wheel removal handling
        /// </summary>
        public void EventWheelRemoved()
        {
            // Cleared first so that telemetry frames arriving after removal skip all LED work.
            m_IsWheelArrived = false;
            // Stops any running pattern before the device reference is detached.
            m_DeviceRevLed.BlinkStop();
            // Passing null detaches the wheel from the LED controller. The rim-or-base flag keeps
            // its old value and is overwritten on the next arrival.
            m_DeviceRevLed.DeviceWheelSet(null, m_IsRevLedSteeringWheel);

            //Update UI settings display
            m_PCUiUserControlTabLed.DeviceSteeringWheelOrWheelBaseSupportsRevLed = false;
            // m_ItemSettingsRevLed and m_SteeringWheelType keep their last values; the next
            // EventWheelArrived overwrites both.
            m_PCUiUserControlTabLed.DeviceWheelRimRevLedSingle = false;
        }

        /// <summary>
        /// Game detection handling
        /// </summary>
        public void EventGameDetected()
        {
            // Only recorded here. Frame processing in this class is gated by the wheel flag and by
            // the telemetry IsInGame value.
            m_IsGameDetected = true;
        }

        /// <summary>
        /// Exit game processing
        /// </summary>
        public void EventGameRemoved()
        {
            // Ends any running LED pattern as the game closes.
            m_DeviceRevLed.BlinkStop();
            m_IsGameDetected = false;
        }

        /// <summary>
        /// Telemetry data reception process
        /// </summary>
        public void EventTelemetryDataReady()
        {
            //For non-support games
            if(PCUiUserControlTabLed.ItemSettingsRevLed.Count == 0 
                    && PCUiUserControlTabLed.ItemSettingsRevLedRaw.Count == 0)
            {
                // Only the two rim tables are tested for this early return; the base tables are
                // not consulted.
                return;
            }
            // Frames are ignored while no wheel is attached.
            if(m_IsWheelArrived)
            {
                // Starts as false, so a frame without decoded data is handled as outside the game,
                // and PrivateRevLedsSet then stops blinking.
                bool IsInGame = false;

                if(m_TelemetryDataJsonShared.DataDecoded != null)
                {
                    m_TelemetryDataJsonShared.DataGet("IsInGame", ref IsInGame);
                }

                // Called on every frame while a wheel is attached, in or out of a session, so the
                // outside-game branch can stop a pattern left running.
                PrivateRevLedsSet(IsInGame);
            }
        }

        /// <summary>
        /// No telemetry data received process
        /// </summary>
        public void EventTelemetryDataStopped()
        {
            m_DeviceRevLed.BlinkStop();
        }

        /// <summary>
        /// Setting LED processing
        /// </summary>
        /// <param name="IsInGame">In-game flag</param>
        private void PrivateRevLedsSet(bool IsInGame)
        {
            // The rim's enable checkbox is read first and replaced by the base's when the base
            // drives the LEDs, so only the active device's checkbox matters.
            bool enable = PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_ENABLED"].BoolValue;
            if(!m_IsRevLedSteeringWheel)
            {
                enable = PCUiUserControlTabLed.ItemSettingsRevLedBase["REV_LED_ENABLED"].BoolValue;
            }

            // In-game
            if (IsInGame
                && enable != false)
            {
                // Evaluated first, on every in-game frame. It lights the LEDs itself when the
                // limiter is on, and the result is stored because PrivateIsInPit reads
                // m_IsPitLimiterOn to give way to the limiter.
                m_IsPitLimiterOn = PrivateIsPitLimiterOn();

                // Short-circuit order sets the priority. PrivateIsInPit returns false while the
                // limiter is on, and then the limiter test ends the chain before PrivateMaxRpm
                // runs. Example: limiter off, not in the pit, RPM past the flash threshold, so
                // PrivateMaxRpm lights the LEDs and returns true, and PrivateRpm is skipped.
                if (!PrivateIsInPit()
                    && !m_IsPitLimiterOn
                    && !PrivateMaxRpm())
                {
                    // Reached only when no higher-priority pattern lit the LEDs in this frame.
                    PrivateRpm();
                }
            }
            //Outside the game
            else
            {
                // Outside a session, or with the active device's rev LEDs disabled, BlinkStop is
                // sent on every such frame.
                m_DeviceRevLed.BlinkStop();
            }
        }

        /// <summary>
        /// RPM operation processing  
        /// </summary>
        private void PrivateRpm()
        {
            // MaxRPM and RPM start at 0f before DataGet fills them by ref. The maximum only scales
            // the percent thresholds and is ignored in raw mode.
            float MaxRpm = 0f;
            m_TelemetryDataJsonShared.DataGet("MaxRPM", ref MaxRpm);

            float RPM = 0f;
            m_TelemetryDataJsonShared.DataGet("RPM", ref RPM);

            bool IsOnRpm = false;

            //Get the command ID based on the current RPM
            int commandId = PrivateRpmCommandIdGet(RPM, MaxRpm);
            // A non-zero mask means at least one of the nine thresholds was reached this frame.
            if (commandId != (int)COMMAND_ID.UNINITIALIZED)
            {
                IsOnRpm = true;
            }

            if (IsOnRpm)
            {
                // Cleared so that the first frame below every threshold afterwards stops blinking
                // exactly once.
                m_IsRPMAlreadyStopped = false;

                //Initial value of flag merge position (processing for oval brightness)
                int LedNumBase = 0;

                //Get RBG of each LED
                int[] LedColors = PrivateRpmLedColorsGet(RPM, MaxRpm);

                //Is a single LED?Processing
                if(PCUtilDevice.IsSteeringWheelRevLedSingle(System.Convert.ToInt16(m_SteeringWheelType)))
                {
                    //Find lit LED
                    if (LedColors[6] != FS_LED_COLOR.OFF)
                    {
                        // On a single-LED rim only one index is passed to SetLeds, the highest of
                        // LEDs 6, 3 and 0 that is lit. Example: LEDs 0 to 4 lit and LED 6 off, so
                        // 3 is chosen.
                        LedNumBase = 6;
                    }
                    else if (LedColors[3] != FS_LED_COLOR.OFF)
                    {
                        LedNumBase = 3;
                    }
                    else if (LedColors[0] != FS_LED_COLOR.OFF)
                    {
                        LedNumBase = 0;
                    }
                    else
                    {
                        // -1 is passed when none of those three LEDs is lit, for example when only
                        // LEDs 1 and 2 reached their thresholds.
                        LedNumBase = -1;
                    }
                }
                // Set LED color
                m_DeviceRevLed.SetLeds(LedColors[0], LedColors[1], LedColors[2],
                                       LedColors[3], LedColors[4], LedColors[5],
                                       LedColors[6], LedColors[7], LedColors[8],
                                       m_ItemSettingsRevLed["REV_LED_BRIGHTNESS"].IntValue,
                                       //Flash interval is not specified (cancel XOR flash)
                                       0XFFFFFFFF,
                                       //No interval till last LED turn on
                                       0X00000000,
                                       //Steering wheel type
                                       m_SteeringWheelType,
                                       //PBME
                                       m_bPBMEConnected,
                                       //Index to be turned on when steering wheel type is single LED
                                       LedNumBase
                                       );

                //Execute LED synchronization flashing
                m_DeviceRevLed.BlinkStart((int)LEVEL.REV_LED, commandId);
            }

            // With no threshold reached, BlinkStop runs once and is then skipped on later frames
            // until the LEDs light again, so it is not sent on every idle frame.
            if (!IsOnRpm && !m_IsRPMAlreadyStopped)
            {
                m_IsRPMAlreadyStopped = true;
                m_DeviceRevLed.BlinkStop();
            }
        }

        /// <summary>
        /// Calculate command ID based on current RPM
        /// </summary>
        /// <param name="RPM">Current RPM</param>
        /// <param name="MaxRpm">Maximum RPM</param>
        int PrivateRpmCommandIdGet(float RPM, float MaxRpm)
        {
            // Both raw checkboxes are read on each call, but only the one for the active device
            // decides the branch.
            bool IsRevLedRawEnabled = PCUiUserControlTabLed.ItemSettingsRevLed[
                    "REV_LED_RAW_ENABLED"].BoolValue;
            bool IsRevLedBaseRawEnabled = PCUiUserControlTabLed.ItemSettingsRevLedBase[
                    "REV_LED_RAW_ENABLED"].BoolValue;

            // Each threshold is tested on its own and ORs in its own bit, so thresholds need not
            // rise from LED 1 to LED 9. A lower slider later in the list still sets its bit.
            int commandId = (int)COMMAND_ID.UNINITIALIZED;

            // Require in order from shallow RPM
            if(m_IsRevLedSteeringWheel && IsRevLedRawEnabled)
            {
                // Raw rim mode: each slider holds an absolute RPM that is compared with RPM
                // directly, and MaxRpm is not used.
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRaw1"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_0
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRaw2"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_1
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRaw3"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_2
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRaw4"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_3
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRaw5"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_4
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRaw6"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_5
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRaw7"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_6
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRaw8"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_7
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRaw9"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_8
                        : commandId;
            }
            else if(m_IsRevLedSteeringWheel && !IsRevLedRawEnabled)
            {
                // Percent rim mode: each slider is a percentage of MaxRpm. Example: MaxRpm 8000
                // and RpmSlider1 at 50 give a threshold of 4000, so RPM 5000 sets REV_LED_0 (8).
                // If MaxRpm is 0, every threshold is 0, and any non-negative RPM sets all nine
                // bits.
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSlider1"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_0
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSlider2"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_1
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSlider3"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_2
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSlider4"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_3
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSlider5"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_4
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSlider6"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_5
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSlider7"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_6
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSlider8"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_7
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSlider9"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_8
                        : commandId;
            }
            else if(!m_IsRevLedSteeringWheel && IsRevLedBaseRawEnabled)
            {
                // Base raw mode reads ItemSettingsRevLedRawBase, which uses the same slider names
                // as the rim raw table.
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRaw1"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_0
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRaw2"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_1
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRaw3"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_2
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRaw4"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_3
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRaw5"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_4
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRaw6"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_5
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRaw7"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_6
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRaw8"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_7
                        : commandId;
                commandId =
                    RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRaw9"].IntValue ? commandId
                        | (int)COMMAND_ID.REV_LED_8
                        : commandId;
            }
            else if(!m_IsRevLedSteeringWheel && !IsRevLedBaseRawEnabled)
            {
                // Base percent mode reads its percentages from ItemSettingsRevLedBase.
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSlider1"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_0
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSlider2"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_1
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSlider3"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_2
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSlider4"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_3
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSlider5"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_4
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSlider6"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_5
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSlider7"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_6
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSlider8"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_7
                        : commandId;
                commandId =
                    RPM >= MaxRpm * (PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSlider9"].DoubleValue / 100) ? commandId
                        | (int)COMMAND_ID.REV_LED_8
                        : commandId;
            }
            // Example: percent mode, MaxRpm 8000, sliders 1 to 3 at 50, 60 and 70, RPM 5000.
            // Thresholds 4000 and 4800 are reached but 5600 is not, so the result is 8 | 16 = 24.
            // The four branches cover every combination of the two flags, so exactly one of them
            // runs.
            return commandId;
        }

        /// <summary>
        /// Determine LED color based on current RPM
        /// </summary>
        /// <param name="RPM">Current RPM</param>
        /// <param name="MaxRpm">Maximum RPM</param>
        private int[] PrivateRpmLedColorsGet(float RPM, float MaxRpm)
        {
            // Uses the same branch choice and thresholds as PrivateRpmCommandIdGet, so for the
            // same inputs colors[i] is lit exactly when REV_LED_i is set there.
            bool IsRevLedRawEnabled = PCUiUserControlTabLed.ItemSettingsRevLed[
                    "REV_LED_RAW_ENABLED"].BoolValue;
            bool IsRevLedBaseRawEnabled = PCUiUserControlTabLed.ItemSettingsRevLedBase[
                    "REV_LED_RAW_ENABLED"].BoolValue;

            // Every branch writes all nine entries, and exactly one branch runs.
            int[] colors = new int[9];

            if(m_IsRevLedSteeringWheel && IsRevLedRawEnabled)
            {
                // The Rpm entry of the active table holds one color index per LED. m_ColorArray
                // turns an index from 0 to 7 into an SDK color from OFF to WHITE; an index outside
                // that range throws IndexOutOfRangeException.
                PCLedRevAndFlagControlBindingValue ledRaw =
                        (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed
                        .ItemSettingsRevLedRaw["Rpm"];
                // A reached threshold gives the LED its configured color; otherwise the LED is set
                // to OFF.
                colors[0] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                            "RpmSliderRaw1"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex1] : FS_LED_COLOR.OFF);
                colors[1] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                            "RpmSliderRaw2"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex2] : FS_LED_COLOR.OFF);
                colors[2] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                            "RpmSliderRaw3"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex3] : FS_LED_COLOR.OFF);
                colors[3] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                            "RpmSliderRaw4"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex4] : FS_LED_COLOR.OFF);
                colors[4] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                            "RpmSliderRaw5"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex5] : FS_LED_COLOR.OFF);
                colors[5] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                            "RpmSliderRaw6"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex6] : FS_LED_COLOR.OFF);
                colors[6] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                            "RpmSliderRaw7"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex7] : FS_LED_COLOR.OFF);
                colors[7] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                            "RpmSliderRaw8"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex8] : FS_LED_COLOR.OFF);
                colors[8] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                            "RpmSliderRaw9"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex9] : FS_LED_COLOR.OFF);
            }
            else if(m_IsRevLedSteeringWheel && !IsRevLedRawEnabled)
            {
                // Percent rim mode takes its colors from the Rpm entry of the rim table, while rim
                // raw mode uses the Rpm entry of the raw table, so the two modes keep separate
                // color sets.
                PCLedRevAndFlagControlBindingValue led =
                        (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed
                        .ItemSettingsRevLed["Rpm"];
                // Example: MaxRpm 7000 and RpmSlider1 at 80 give 5600. RPM 6000 then lights LED 0
                // with m_ColorArray[LedColorIndex1], so an index of 2 gives GREEN.
                colors[0] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLed[
                            "RpmSlider1"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex1] : FS_LED_COLOR.OFF);
                colors[1] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLed[
                            "RpmSlider2"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex2] : FS_LED_COLOR.OFF);
                colors[2] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLed[
                            "RpmSlider3"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex3] : FS_LED_COLOR.OFF);
                colors[3] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLed[
                            "RpmSlider4"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex4] : FS_LED_COLOR.OFF);
                colors[4] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLed[
                            "RpmSlider5"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex5] : FS_LED_COLOR.OFF);
                colors[5] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLed[
                            "RpmSlider6"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex6] : FS_LED_COLOR.OFF);
                colors[6] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLed[
                            "RpmSlider7"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex7] : FS_LED_COLOR.OFF);
                colors[7] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLed[
                            "RpmSlider8"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex8] : FS_LED_COLOR.OFF);
                colors[8] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLed[
                            "RpmSlider9"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex9] : FS_LED_COLOR.OFF);
            }
            else if(!m_IsRevLedSteeringWheel && IsRevLedBaseRawEnabled)
            {
                // Base raw mode takes both thresholds and colors from ItemSettingsRevLedRawBase.
                PCLedRevAndFlagControlBindingValue ledRaw =
                        (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed
                        .ItemSettingsRevLedRawBase["Rpm"];
                colors[0] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                            "RpmSliderRaw1"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex1] : FS_LED_COLOR.OFF);
                colors[1] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                            "RpmSliderRaw2"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex2] : FS_LED_COLOR.OFF);
                colors[2] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                            "RpmSliderRaw3"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex3] : FS_LED_COLOR.OFF);
                colors[3] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                            "RpmSliderRaw4"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex4] : FS_LED_COLOR.OFF);
                colors[4] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                            "RpmSliderRaw5"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex5] : FS_LED_COLOR.OFF);
                colors[5] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                            "RpmSliderRaw6"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex6] : FS_LED_COLOR.OFF);
                colors[6] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                            "RpmSliderRaw7"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex7] : FS_LED_COLOR.OFF);
                colors[7] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                            "RpmSliderRaw8"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex8] : FS_LED_COLOR.OFF);
                colors[8] = (RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                            "RpmSliderRaw9"].IntValue ? m_ColorArray[
                            ledRaw.LedColorIndex9] : FS_LED_COLOR.OFF);
            }
            else if(!m_IsRevLedSteeringWheel && !IsRevLedBaseRawEnabled)
            {
                // Base percent mode takes both percentages and colors from ItemSettingsRevLedBase.
                PCLedRevAndFlagControlBindingValue led =
                        (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed
                        .ItemSettingsRevLedBase["Rpm"];
                colors[0] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLedBase[
                            "RpmSlider1"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex1] : FS_LED_COLOR.OFF);
                colors[1] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLedBase[
                            "RpmSlider2"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex2] : FS_LED_COLOR.OFF);
                colors[2] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLedBase[
                            "RpmSlider3"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex3] : FS_LED_COLOR.OFF);
                colors[3] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLedBase[
                            "RpmSlider4"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex4] : FS_LED_COLOR.OFF);
                colors[4] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLedBase[
                            "RpmSlider5"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex5] : FS_LED_COLOR.OFF);
                colors[5] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLedBase[
                            "RpmSlider6"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex6] : FS_LED_COLOR.OFF);
                colors[6] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLedBase[
                            "RpmSlider7"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex7] : FS_LED_COLOR.OFF);
                colors[7] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLedBase[
                            "RpmSlider8"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex8] : FS_LED_COLOR.OFF);
                colors[8] = (RPM >= MaxRpm * (
                            PCUiUserControlTabLed.ItemSettingsRevLedBase[
                            "RpmSlider9"].DoubleValue / 100) ? m_ColorArray[
                            led.LedColorIndex9] : FS_LED_COLOR.OFF);
            }

            // The array always has nine entries, matching the nine color arguments of SetLeds.
            return colors;
        }


        /// <summary>
        /// Maximum RPM processing
        /// </summary>
        /// <returns>Flag indicating whether it is processing the max revolution</returns>
        private bool PrivateMaxRpm()
        {
            // Reads the same two telemetry values as PrivateRpm. PrivateRpm runs in the same frame
            // only if this method returns false.
            float MaxRpm = 0f;
            m_TelemetryDataJsonShared.DataGet("MaxRPM", ref MaxRpm);

            float RPM = 0f;
            m_TelemetryDataJsonShared.DataGet("RPM", ref RPM);

            // Both are filled by ref in the overload below, which assigns them in every branch.
            bool IsOnMaxRpm = false;
            uint FlashInterval = 0X0;

            // The overload returns nine colors for every LED whether or not the threshold was
            // reached. They are used only when IsOnMaxRpm comes back true.
            int[] LedColors = PrivateMaxRpm(RPM, MaxRpm, ref IsOnMaxRpm, ref FlashInterval);

            // When above the maximum rpm
            if (IsOnMaxRpm)
            {
                m_IsMaxRPMAlreadyStopped = false;

                //Initial value of flag merge position (processing for oval brightness)
                int LedNumBase = 0;
                // With no interval, the pair 0xFFFFFFFF and 0 is passed, the same pair that
                // PrivateRpm passes. Otherwise the same value goes into both positions. Example:
                // RpmSliderFlashIntervall 200 gives FlashInterval 100, so both positions are 100.
                uint EvenNumberFlagPosition = (FlashInterval == 0 ? 0XFFFFFFFF : FlashInterval);
                uint DropNumberFlagPosition = (FlashInterval == 0 ? 0X00000000 : FlashInterval);

                //Execute LED light emission
                m_DeviceRevLed.SetLeds(LedColors[0], LedColors[1], LedColors[2],
                                       LedColors[3], LedColors[4], LedColors[5],
                                       LedColors[6], LedColors[7], LedColors[8],
                                       m_ItemSettingsRevLed["REV_LED_BRIGHTNESS"].IntValue,
                                       //Number for flag interruption
                                       EvenNumberFlagPosition,
                                       //Number for flag link
                                       DropNumberFlagPosition,
                                       //Steering wheel type
                                       m_SteeringWheelType,
                                       //PBME
                                       m_bPBMEConnected,
                                       //Turned when single LED wheel type
                                       LedNumBase
                                       );

                //Execute LED synchronization flashing
                m_DeviceRevLed.BlinkStart((int)LEVEL.MAX_RPM, (int)COMMAND_ID.MAX_RPM);

                // True tells PrivateRevLedsSet to skip PrivateRpm for this frame. LedNumBase stays
                // 0, so a single-LED rim gets index 0 in this state.
                return true;
            }
            //Outside maximum revolution number
            if(!IsOnMaxRpm && !m_IsMaxRPMAlreadyStopped)
            {
                // Same once-only stop as in PrivateRpm, with its own flag so that each case tracks
                // its own transition.
                m_IsMaxRPMAlreadyStopped = true;
                m_DeviceRevLed.BlinkStop();
            }
            return false;
        }

        
        /// <summary>
        /// Acquire LED information when the excess revolution is set
        /// </summary>
        /// <param name="RPM">Current RPM</param>
        /// <param name="MaxRPM">Maximum RPM</param>
        /// <param name="IsOnMaxRpm">Flash flag</param>
        /// <param name="FlashInterval">Flash interval</param>
        private int[] PrivateMaxRpm(float RPM, float MaxRPM, 
                ref bool IsOnMaxRpm, ref uint FlashInterval)
        {
            // Taken from whichever table m_ItemSettingsRevLed points at, rim or base. The as cast
            // yields null for an entry of another type, and the IsDisabled read below would then
            // throw.
            PCLedRevAndFlagControlBindingValue ledRevFlash =
                    m_ItemSettingsRevLed[
                    "RevLedFlash"] as PCLedRevAndFlagControlBindingValue;
            // When this entry is enabled, its colors replace the active mode's Rpm colors for the
            // over-rev pattern.
            bool ledRevFlashEnabled = !ledRevFlash.IsDisabled;

            bool IsRevLedRawEnabled = PCUiUserControlTabLed.ItemSettingsRevLed[
                    "REV_LED_RAW_ENABLED"].BoolValue;
            bool IsRevLedBaseRawEnabled = PCUiUserControlTabLed.ItemSettingsRevLedBase[
                    "REV_LED_RAW_ENABLED"].BoolValue;
            
            int[] colors = new int[9];

            PCLedRevAndFlagControlBindingValue revAndFlag =
                    new PCLedRevAndFlagControlBindingValue();
            // Four branches, as in the RPM methods. Each sets the over-rev test, the interval and
            // the fallback colors for one combination of device and raw flag.
            if(m_IsRevLedSteeringWheel && IsRevLedRawEnabled)
            {
                // Raw mode compares RPM with the absolute value in RpmSliderRawFlash.
                IsOnMaxRpm = RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRawFlash"].IntValue;
                // The configured interval is halved before use. A negative setting would make
                // Convert.ToUInt32 throw OverflowException.
                FlashInterval = System.Convert.ToUInt32(
                        PCUiUserControlTabLed.ItemSettingsRevLedRaw[
                        "RpmSliderRawFlashIntervall"].IntValue / 2);
                revAndFlag = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed
                        .ItemSettingsRevLedRaw["Rpm"];
            }
            else if(m_IsRevLedSteeringWheel && !IsRevLedRawEnabled)
            {
                // Percent mode. Example: MaxRPM 8000 and RpmSliderFlash at 95 give 7600, so RPM
                // 7700 sets IsOnMaxRpm.
                IsOnMaxRpm = RPM >= MaxRPM * (
                        PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSliderFlash"].DoubleValue / 100);
                FlashInterval = System.Convert.ToUInt32(
                        PCUiUserControlTabLed.ItemSettingsRevLed[
                        "RpmSliderFlashIntervall"].IntValue / 2);
                revAndFlag = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed
                        .ItemSettingsRevLed["Rpm"];
            }
            else if(!m_IsRevLedSteeringWheel && IsRevLedBaseRawEnabled)
            {
                IsOnMaxRpm = RPM >= PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRawFlash"].IntValue;
                FlashInterval = System.Convert.ToUInt32(
                        PCUiUserControlTabLed.ItemSettingsRevLedRawBase[
                        "RpmSliderRawFlashIntervall"].IntValue / 2);
                revAndFlag = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed
                        .ItemSettingsRevLedRawBase["Rpm"];
            }
            else if(!m_IsRevLedSteeringWheel && !IsRevLedBaseRawEnabled)
            {
                IsOnMaxRpm = RPM >= MaxRPM * (
                        PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSliderFlash"].DoubleValue / 100);
                FlashInterval = System.Convert.ToUInt32(
                        PCUiUserControlTabLed.ItemSettingsRevLedBase[
                        "RpmSliderFlashIntervall"].IntValue / 2);
                revAndFlag = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed
                        .ItemSettingsRevLedBase["Rpm"];
            }

            // The override applies in all four modes and changes only the colors, not the
            // threshold or the interval.
            if(ledRevFlashEnabled)
            {
                revAndFlag = ledRevFlash;
            }

            // Every LED gets a color here, with no per-LED threshold as in the RPM pattern. An LED
            // whose index is 0 maps to OFF.
            colors[0] = m_ColorArray[revAndFlag.LedColorIndex1];
            colors[1] = m_ColorArray[revAndFlag.LedColorIndex2];
            colors[2] = m_ColorArray[revAndFlag.LedColorIndex3];
            colors[3] = m_ColorArray[revAndFlag.LedColorIndex4];
            colors[4] = m_ColorArray[revAndFlag.LedColorIndex5];
            colors[5] = m_ColorArray[revAndFlag.LedColorIndex6];
            colors[6] = m_ColorArray[revAndFlag.LedColorIndex7];
            colors[7] = m_ColorArray[revAndFlag.LedColorIndex8];
            colors[8] = m_ColorArray[revAndFlag.LedColorIndex9];

            return colors;
        }
        
        /// <summary>
        /// LED determination processing when the pit limiter is enabled
        /// </summary>
        private bool PrivateIsPitLimiterOn()
        {
            // The direct cast throws InvalidCastException if this entry is of another type. The
            // table must already be set, which EventWheelArrived does.
            PCLedRevAndFlagControlBindingValue ledRevAndFlag =
                    (PCLedRevAndFlagControlBindingValue)
                    m_ItemSettingsRevLed["IsPitLimiterOn"];

            // A disabled entry returns false without reading telemetry or stopping any blink, so
            // the chain moves on to the pit check.
            if(ledRevAndFlag.IsDisabled)
            {
                return false;
            }

            bool IsOn = false;
            // IsOn starts as false, and DataGet fills it by ref.
            m_TelemetryDataJsonShared.DataGet("IsPitLimiterOn", ref IsOn);

            //When pit limiter is on
            if (IsOn)
            {
                //Flag position on all LEDs (it does not flash)
                int LedColorIndex1 = ledRevAndFlag.LedColorIndex1;
                // The nine color indices come from the IsPitLimiterOn entry, and every LED shows
                // its configured color without flashing.
                int LedColorIndex2 = ledRevAndFlag.LedColorIndex2;
                int LedColorIndex3 = ledRevAndFlag.LedColorIndex3;
                int LedColorIndex4 = ledRevAndFlag.LedColorIndex4;
                int LedColorIndex5 = ledRevAndFlag.LedColorIndex5;
                int LedColorIndex6 = ledRevAndFlag.LedColorIndex6;
                int LedColorIndex7 = ledRevAndFlag.LedColorIndex7;
                int LedColorIndex8 = ledRevAndFlag.LedColorIndex8;
                int LedColorIndex9 = ledRevAndFlag.LedColorIndex9;

                //Execute LED light emission
                m_DeviceRevLed.SetLeds(m_ColorArray[LedColorIndex1], 
                                       m_ColorArray[LedColorIndex2], 
                                       m_ColorArray[LedColorIndex3],
                                       m_ColorArray[LedColorIndex4], 
                                       m_ColorArray[LedColorIndex5], 
                                       m_ColorArray[LedColorIndex6],
                                       m_ColorArray[LedColorIndex7], 
                                       m_ColorArray[LedColorIndex8], 
                                       m_ColorArray[LedColorIndex9],
                                       m_ItemSettingsRevLed["REV_LED_BRIGHTNESS"].IntValue,
                                       //Flag interruption number (0XFFFFFFFF is not blinking)
                                       0XFFFFFFFF,
                                       //Flag link number (0X00000000 is no interval till last 
                                       //LED turn on)
                                       0X00000000,
                                       //Steering wheel type
                                       m_SteeringWheelType,
                                       //PBME
                                       m_bPBMEConnected,
                                       //Turned when single LED wheel type
                                       0
                                       );
                //Execute LED synchronization flashing
                m_DeviceRevLed.BlinkStart((int)LEVEL.IS_PIT_LIMITER_ON, 
                    (int)COMMAND_ID.IS_PIT_LIMITER_ON);

                // PrivateRevLedsSet stores this true in m_IsPitLimiterOn, which blocks the pit
                // pattern, max RPM and RPM for this frame.
                return true;
            }

            // Always true at this point. The stop is sent only when IsDataChanged reports a change
            // for this key, not on every frame with the limiter off.
            if(!IsOn)
            {
                if(m_TelemetryDataJsonShared.IsDataChanged("IsPitLimiterOn"))
                {
                    //Off process of pit limiter on operation
                    m_DeviceRevLed.BlinkStop();
                }
            }
            return false;
        }

        /// <summary>
        /// LED determination process at pit in
        /// </summary>
        private bool PrivateIsInPit()
        {
            // Same structure as PrivateIsPitLimiterOn, using the IsInPit entry and telemetry key.
            PCLedRevAndFlagControlBindingValue ledRevAndFlag =
                    (PCLedRevAndFlagControlBindingValue)
                       m_ItemSettingsRevLed["IsInPit"];
            // A disabled entry returns false without reading telemetry, so max RPM and RPM may
            // still run.
            if (ledRevAndFlag.IsDisabled)
            {
                return false;
            }

            bool isIn = false;
            m_TelemetryDataJsonShared.DataGet("IsInPit", ref isIn);

            //If it is a pit in when the pit limiter operation is off
            if (isIn && !m_IsPitLimiterOn)
            {
                //Flag position on all LEDs (it does not flash)
                int LedColorIndex1 = ledRevAndFlag.LedColorIndex1;
                // Reached only when in the pit and this frame's limiter flag is off, so the
                // limiter pattern keeps priority.
                int LedColorIndex2 = ledRevAndFlag.LedColorIndex2;
                int LedColorIndex3 = ledRevAndFlag.LedColorIndex3;
                int LedColorIndex4 = ledRevAndFlag.LedColorIndex4;
                int LedColorIndex5 = ledRevAndFlag.LedColorIndex5;
                int LedColorIndex6 = ledRevAndFlag.LedColorIndex6;
                int LedColorIndex7 = ledRevAndFlag.LedColorIndex7;
                int LedColorIndex8 = ledRevAndFlag.LedColorIndex8;
                int LedColorIndex9 = ledRevAndFlag.LedColorIndex9;

                //Execute LED light emission
                m_DeviceRevLed.SetLeds(m_ColorArray[LedColorIndex1], 
                                       m_ColorArray[LedColorIndex2], 
                                       m_ColorArray[LedColorIndex3],
                                       m_ColorArray[LedColorIndex4], 
                                       m_ColorArray[LedColorIndex5], 
                                       m_ColorArray[LedColorIndex6],
                                       m_ColorArray[LedColorIndex7], 
                                       m_ColorArray[LedColorIndex8], 
                                       m_ColorArray[LedColorIndex9],
                                       m_ItemSettingsRevLed["REV_LED_BRIGHTNESS"].IntValue,
                                       //Flag interruption number (0XFFFFFFFF is not blinking)
                                       0XFFFFFFFF,
                                       //Flag link number 
                                       //(0X00000000 is no interval till last LED turn on)
                                       0X00000000,
                                       //Steering wheel type
                                       m_SteeringWheelType,
                                       //PBME
                                       m_bPBMEConnected,
                                       0
                                       );
                //Execute LED synchronization flashing
                m_DeviceRevLed.BlinkStart((int)LEVEL.IS_IN_PIT, (int)COMMAND_ID.IS_IN_PIT);

                // True ends the chain, so max RPM and RPM are not evaluated while in the pit.
                return true;
            }

            //When not within the pit
            if(!isIn)
            {
                // The stop is gated by IsDataChanged for IsInPit. While in the pit with the
                // limiter on, neither branch runs and nothing is stopped here.
                if(m_TelemetryDataJsonShared.IsDataChanged("IsInPit"))
                {
                    //Off process in pit in flashing operation
                    m_DeviceRevLed.BlinkStop();
                }
            }
            return false;
        }

        /// <summary>
        /// Processing when the revolution LED display is enabled
        /// </summary>
        public void PrivateRevLedEnabledChecked()
        {
            // Runs from the constructor and from the REV_LED_ENABLED relay installed on each wheel
            // arrival.
            bool enabled = PCUiUserControlTabLed.ItemSettingsRevLed[
                    "REV_LED_ENABLED"].BoolValue;

            //TripleRevLed has stepwise display of 2 or 3, so enable only when RevLed is enabled
            PCUiUserControlTabLed.Instance.LedThreeDigitShiftPointBracketOptionVisibilityUpdate();

            // Stops blinking only when the rim drives the LEDs; the base checkbox is handled by
            // PrivateRevLedBaseEnabledChecked. Enabling lights nothing directly, and the next
            // telemetry frame does that.
            if (m_IsRevLedSteeringWheel && !enabled)
            {
                m_DeviceRevLed.BlinkStop();
            }
        }

        /// <summary>
        /// 
        /// If it is an LED combination for bases, also set the checkbox for it (as it disappears by refreshing the features)
        /// </summary>
        public void PrivateRevLedBaseEnabledChecked()
        {
            bool enabled = PCUiUserControlTabLed.ItemSettingsRevLedBase[
                    "REV_LED_ENABLED"].BoolValue;

            // Base counterpart of the rim handler: it stops blinking only when the base drives the
            // LEDs and its box is cleared.
            if(!m_IsRevLedSteeringWheel && !enabled)
            {
                m_DeviceRevLed.BlinkStop();
            }
        }

        /// <summary>
        /// Process when the mirror check box of the LED of the handle rivet is switched
        /// </summary>
        public void PrivateRevLedMirrorEnabledChecked()
        {
            bool enabled = PCUiUserControlTabLed.ItemSettingsRevLed[
                    "REV_LED_MIRROR_ENABLED"].BoolValue;

            // Applied to the device object at once. EventWheelArrived resets it to false on each
            // arrival.
            m_DeviceRevLed.MirrorEnable(enabled);
        }

        /// <summary>
        /// Process when the handle rivet's LED RPM (raw) direct specification
        /// Checkbox enters
        /// </summary>
        public void PrivateRevLedRawEnabledChecked()
        {
            // Only the rim raw setting is copied; the base raw checkbox does not affect the
            // backlight buttons here.
            bool enabled = PCUiUserControlTabLed.ItemSettingsRevLed[
                    "REV_LED_RAW_ENABLED"].BoolValue;

            // The ID differs between the rev LED and the backlight buttons, so sync the checkbox here.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[
                    "RPM_RAW_ENABLED"].BoolValue = enabled;
        }

        /// <summary>
        /// Handle rivet (mirror change RawBase)
        /// </summary>
        public void PrivateRevLedBaseRawEnabledChecked()
        {
        }
        #endregion
    }
}
