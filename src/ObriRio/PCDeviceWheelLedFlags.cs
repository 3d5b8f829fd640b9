/*
 * Drives the wheel's flag LEDs from game telemetry and the LED settings tab. Wheel and game events
 * record whether a wheel is attached and hand it to the shared EfsdLedFlag, and removal events
 * stop any blinking. Each telemetry frame, when the wheel is attached, checks the race flags, DRS,
 * wheel spin and lock, ABS, traction control and pit states against the per-item settings, and
 * each one that holds pushes its six colours and the global brightness. The class then starts
 * blinking if any check fired and stops it otherwise. Initialize must run before the first
 * telemetry frame.
 */
using EndorFanatecSdkDll;
using System;

namespace ObriRio
{
    public class PCDeviceWheelLedFlags
    {
        /// <summary>
        /// Auto-numbered from UNINITIALIZED = 0 up to MAXLEVEL = 14, one entry per telemetry
        /// condition handled below.
        /// </summary>
        enum COMMAND_ID
        {
            UNINITIALIZED = 0,
            WHEELSPIN,
            WHEELLOCK,
            ISINPIT,
            ISPITLIMITERON,
            ISABSINACTION,
            ISTCINACTION,
            ISDRSALLOWED,
            ISDRSACTIVE,
            FLAGRED,
            FLAGYELLOW,
            FLAGBLUE,
            FLAGGREEN,
            FLAGWHITE,
            MAXLEVEL
        };

        /// <summary>
        /// Several names share the value 7, which C# allows. They are aliases, so converting 7 back
        /// to a LEVEL name yields only one of them.
        /// </summary>
        enum LEVEL
        {
            FLAG        = 4,    //GLOBAL FLAG
            ISDRSACTIVE = 5,    //DRS ACTIVE
            ISDRSALLOWED= 6,    //DRS ALLOWED
            WHEELLOCK   = 7,    //WHEEL LOCK(AS ABS)
            WHEELSPIN   = 7,    //WHEEL SPIN(AS TRACTION)
            ISABSINACTION=7,    //ABS IN ACTION
            ISTCINACTION= 7,    //TC IN ACTION
            ISINPIT     = 8,    //IN PIT
            ISPITLIMITERON=9,   //SPEED LIMITER ON IN PIT
            MAXLEVEL    = 10, //NOT USED
        }

        /// <summary>
        /// The LED/blink driver for the attached wheel. A wheel is attached in EventWheelArrived
        /// and detached with null in EventWheelRemoved, and the driver is stopped in Uninitialize.
        /// </summary>
        EfsdLedFlag m_DeviceLedFlag = new EfsdLedFlag();

        /// <summary>
        /// Source of the decoded telemetry, set by Initialize. It stays null until then, so a
        /// telemetry frame on an attached wheel before Initialize would dereference null.
        /// </summary>
        PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared = null;

        /// <summary>
        /// Set and cleared by the game events; the LED checks in this class gate on
        /// m_IsWheelArrived and the telemetry "IsInGame" value.
        /// </summary>
        bool m_IsGameDetected = false;
        /// <summary>
        /// Gates the telemetry path and the disable handler so the driver is only driven while a
        /// wheel has been handed to it.
        /// </summary>
        bool m_IsWheelArrived = false;

        PCUiUserControlTabLed m_PCUiUserControlTabLed = PCUiUserControlTabLed.Instance;
        PCUiUserControlTabVibration m_PCUiUserControlTabVibration = PCUiUserControlTabVibration.Instance;

        //OFF, RED, GREEN, BLUE, YELLOW, CYAN, MAGENTA, WHITE
        int[] m_ColorArray = new int[]
         {
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.OFF,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.RED,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.GREEN,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.BLUE,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.YELLOW,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.CYAN,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.MAGENTA,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.WHITE
         };

        /// <summary>
        /// Binds the "LED_FLAGS_ENABLED" setting's command to the disable handler. The settings
        /// entry must already exist when this object is constructed, because it is looked up here
        /// by key.
        /// </summary>
        public PCDeviceWheelLedFlags()
        {
            PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_ENABLED"].Command = new PCUiCommandRelay((param) =>
            {
                PrivateLedFlagEnabledChecked();
            });
        }

        /// <summary>
        /// Only stores the reference. Telemetry is read later through DataGet calls on each frame.
        /// </summary>
        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
        }

        /// <summary>
        /// Stops the driver as a whole, unlike the event handlers, which only stop blinking.
        /// </summary>
        public void Uninitialize()
        {
            m_DeviceLedFlag.Stop();
        }

        /// <summary>
        /// Publishes the wheel's capabilities to the LED tab first, then attaches the wheel to the
        /// driver. The arrived flag is raised last, so telemetry frames start driving LEDs only
        /// after the driver has a wheel.
        /// </summary>
        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel)
        {
            m_PCUiUserControlTabLed.DeviceSteeringWheelSupportsFlagLed = DeviceWheel.Properties.IsLedFlagSupported;
            m_PCUiUserControlTabLed.DeviceWheelRimHasPBME = DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected;
            m_DeviceLedFlag.DeviceWheelSet(DeviceWheel);
            m_IsWheelArrived = true;
        }

        /// <summary>
        /// Runs in the reverse order of arrival. The flag drops first so frames stop driving the
        /// driver, then blinking stops while the wheel is still attached, and only then is the
        /// wheel detached and the tab's capability flags cleared.
        /// </summary>
        public void EventWheelRemoved()
        {
            m_IsWheelArrived = false;
            m_DeviceLedFlag.BlinkStop();
            m_DeviceLedFlag.DeviceWheelSet((EfsdDeviceWheel)null);
            m_PCUiUserControlTabLed.DeviceSteeringWheelSupportsFlagLed = false;
            m_PCUiUserControlTabLed.DeviceWheelRimHasPBME = false;
        }

        /// <summary>
        /// Only records the state; no LEDs change until telemetry arrives.
        /// </summary>
        public void EventGameDetected()
        {
            m_IsGameDetected = true;
        }

        /// <summary>
        /// Stops blinking so a flag pattern from the finished session does not stay on the wheel.
        /// </summary>
        public void EventGameRemoved()
        {
            m_DeviceLedFlag.BlinkStop();
            m_IsGameDetected = false;
        }

        /// <summary>
        /// Per-frame entry point for LED flags. Frames are skipped while no wheel is attached.
        /// </summary>
        public void EventTelemetryDataReady()
        {
            //Do this check only if there is factory or legacy flags in the gui
            if (PCUiUserControlTabLed.ItemSettingsLedFlags.Count == 0)
                return;

            // If DataDecoded is null, isInGame stays false. PrivateLedFlagSet then treats the
            // frame as out of game and stops blinking.
            if (m_IsWheelArrived == true)
            {
                bool isInGame = false;
                if (m_TelemetryDataJsonShared.DataDecoded != null)
                    m_TelemetryDataJsonShared.DataGet("IsInGame", ref isInGame);

                PrivateLedFlagSet(isInGame);
            }   
        }

        /// <summary>
        /// Stops blinking so the last pattern does not keep running once telemetry frames stop
        /// arriving.
        /// </summary>
        public void EventTelemetryDataStopped()
        {
            m_DeviceLedFlag.BlinkStop();
        }

        /// <summary>
        /// Handles only the switch to disabled, and then only with a wheel attached. Turning the
        /// setting back on does nothing here; the next telemetry frame restarts the LEDs through
        /// PrivateLedFlagSet.
        /// </summary>
        public void PrivateLedFlagEnabledChecked()
        {
            //Disabled
            if (PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_ENABLED"].BoolValue == false)
            {
                if (m_IsWheelArrived == true)
                {
                    m_DeviceLedFlag.BlinkStop();
                }
            }
        }

        /// <summary>
        /// Runs every check in a fixed order. Each check that fires calls SetLeds and sets setLeds,
        /// so in a frame where several fire, the pit and pit-limiter checks are the last to be
        /// applied.
        /// </summary>
        void PrivateLedFlagSet(bool IsInGame)
        {
            bool enabled = PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_ENABLED"].BoolValue;
            bool setLeds = false;

            // When the feature is disabled or the car is not in game, no check runs, setLeds stays
            // false and blinking is stopped below.
            if(enabled)
            {
                if(IsInGame)
                {
                    PrivateIsFlagRed(ref setLeds);
                    PrivateIsFlagYellow(ref setLeds);
                    PrivateIsFlagBlue(ref setLeds);
                    PrivateIsFlagGreen(ref setLeds);
                    PrivateIsFlagWhite(ref setLeds);

                    PrivateIsDrsActive(ref setLeds);
                    PrivateIsDrsAllowed(ref setLeds);

                    PrivateWheelLock(ref setLeds);
                    PrivateWheelSpin(ref setLeds);
                    PrivateIsTcInAction(ref setLeds);
                    PrivateIsAbsInAction(ref setLeds);

                    PrivateIsInPit(ref setLeds);
                    PrivateIsPitLimiterOn(ref setLeds);
                }
            }

            if (setLeds)
            {
                // (1 << 28) - 1 is 268435455, a mask with the low 28 bits set. Blinking starts
                // only when at least one check fired this frame.
                m_DeviceLedFlag.BlinkStart(0, (uint)((1 << 28) - 1));
            }
            else
            {
                m_DeviceLedFlag.BlinkStop();
            }
        }

        /// <summary>
        /// Fires when any wheel turns faster than the car's speed by more than the game's
        /// threshold. The check is skipped for speeds of 5 or less.
        /// </summary>
        void PrivateWheelSpin(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["WheelSpin"];
            if (control.IsDisabled) return;

            object ao = 0.0;
            // The check is skipped when the game does not provide per-wheel speeds. When present,
            // the value must be indexable from 0 to 3.
            if (m_TelemetryDataJsonShared.DataGet("WheelAngularSpeed", ref ao) == false)
                return;

            float Speed = 0.0f;
            // The return value is ignored. If Speed is absent it stays 0, which fails the > 5
            // test, so nothing fires.
            m_TelemetryDataJsonShared.DataGet("Speed", ref Speed);
            if (Speed > 5.0f)
            {
                // Elements are read through dynamic and cast to float, so each element must
                // convert at runtime. The order used is front-left, front-right, rear-left,
                // rear-right.
                double wSpeedFL = (float)((dynamic)ao)[0];
                double wSpeedFR = (float)((dynamic)ao)[1];
                double wSpeedRL = (float)((dynamic)ao)[2];
                double wSpeedRR = (float)((dynamic)ao)[3];

                // Each wheel speed is rounded to two decimals, then its absolute value is taken,
                // so reversed wheel rotation compares as positive. For example, -23.456 becomes
                // 23.46.
                wSpeedFL = Math.Abs(Math.Round(wSpeedFL, 2));
                wSpeedFR = Math.Abs(Math.Round(wSpeedFR, 2));
                wSpeedRL = Math.Abs(Math.Round(wSpeedRL, 2));
                wSpeedRR = Math.Abs(Math.Round(wSpeedRR, 2));
                double wheelSpinThreshold = 0.0;
                // If the game gives no threshold it stays 0.0, so any wheel even slightly faster
                // than Speed counts as spinning.
                m_TelemetryDataJsonShared.DataGet("WheelSpinThreshold", ref wheelSpinThreshold);
                // Worked example: Speed 20, threshold 2, front-left 23.46 gives 3.46 > 2, so the
                // LEDs fire. A wheel at 21.5 gives 1.5 and would not fire on its own.
                if (wSpeedFL - Speed > wheelSpinThreshold
                    || wSpeedFR - Speed > wheelSpinThreshold
                    || wSpeedRL - Speed > wheelSpinThreshold
                    || wSpeedRR - Speed > wheelSpinThreshold)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelForceFeedback::PrivateVibrationWheelSpin | "
                        + "Speed: " + Speed.ToString()
                        + " wSpeed 0: " + wSpeedFL.ToString()
                        + " wSpeed 1: " + wSpeedFR.ToString()
                        + " wSpeed 2: " + wSpeedRL.ToString()
                        + " wSpeed 3: " + wSpeedRR.ToString());

                    // The six LED colours are looked up in m_ColorArray by the setting's colour
                    // indices. Each index must be from 0 to 7 or the array access throws. Spin and
                    // lock pass 300 in the position where the state checks pass 0xFFFFFFFF.
                    m_DeviceLedFlag.SetLeds(
                        m_ColorArray[control.LedColorIndex1],
                        m_ColorArray[control.LedColorIndex2],
                        m_ColorArray[control.LedColorIndex3],
                        m_ColorArray[control.LedColorIndex4],
                        m_ColorArray[control.LedColorIndex5],
                        m_ColorArray[control.LedColorIndex6],
                        PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                        300,
                        0);

                    SetLeds = true;
                }
            }
        }
        /// <summary>
        /// Fires while braking when any wheel turns much slower than the car, measured as the
        /// wheel's speed divided by the car's speed.
        /// </summary>
        void PrivateWheelLock(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["WheelLock"];
            if (control.IsDisabled) return;

            object ao = 0.0;
            if (m_TelemetryDataJsonShared.DataGet("WheelAngularSpeed", ref ao) == false)
                return;

            // Unlike wheel spin, these values are not rounded. The absolute value is taken on the
            // ratio below instead.
            float wSpeedFL = (float)((dynamic)ao)[0];
            float wSpeedFR = (float)((dynamic)ao)[1];
            float wSpeedRL = (float)((dynamic)ao)[2];
            float wSpeedRR = (float)((dynamic)ao)[3];

            float Brake = 0.0f;
            // If Brake is absent it stays 0, which fails the Brake > 0 test, so lock is never
            // reported.
            m_TelemetryDataJsonShared.DataGet("Brake", ref Brake);

            float Speed = 0.0f;
            m_TelemetryDataJsonShared.DataGet("Speed", ref Speed);


            // Requiring Speed above 10 also keeps the divisions below away from zero or tiny
            // denominators.
            if (Brake > 0.0 && Speed > 10.0f)
            {
                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelForceFeedback::PrivateVibrationWheelLock | Braking... " + Speed.ToString());
                // Worked example: Speed 30 and front-left 18 gives 0.6 < 0.7, so the LEDs fire. A
                // wheel at 21 gives exactly 0.7, which does not count.
                if (Math.Abs(wSpeedFL / Speed) < 0.7
                    || Math.Abs(wSpeedFR / Speed) < 0.7
                    || Math.Abs(wSpeedRL / Speed) < 0.7
                    || Math.Abs(wSpeedRR / Speed) < 0.7)
                {
                    m_DeviceLedFlag.SetLeds(
                        m_ColorArray[control.LedColorIndex1],
                        m_ColorArray[control.LedColorIndex2],
                        m_ColorArray[control.LedColorIndex3],
                        m_ColorArray[control.LedColorIndex4],
                        m_ColorArray[control.LedColorIndex5],
                        m_ColorArray[control.LedColorIndex6],
                        PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                        300,
                        0);

                    SetLeds = true;
                }
            }
        }

        /// <summary>
        /// Lights the LEDs whenever the game reports the car in the pit lane. The result of DataGet
        /// is ignored, so a missing key fires only if DataGet has set bValue.
        /// </summary>
        void PrivateIsInPit(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsInPit"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            m_TelemetryDataJsonShared.DataGet("IsInPit", ref bValue);
            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                m_ColorArray[control.LedColorIndex1],
                m_ColorArray[control.LedColorIndex2],
                m_ColorArray[control.LedColorIndex3],
                m_ColorArray[control.LedColorIndex4],
                m_ColorArray[control.LedColorIndex5],
                m_ColorArray[control.LedColorIndex6],
                PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                0xFFFFFFFF,
                0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// Same pattern as the pit check, keyed on the pit speed limiter.
        /// </summary>
        void PrivateIsPitLimiterOn(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsPitLimiterOn"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            m_TelemetryDataJsonShared.DataGet("IsPitLimiterOn", ref bValue);
            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                m_ColorArray[control.LedColorIndex1],
                m_ColorArray[control.LedColorIndex2],
                m_ColorArray[control.LedColorIndex3],
                m_ColorArray[control.LedColorIndex4],
                m_ColorArray[control.LedColorIndex5],
                m_ColorArray[control.LedColorIndex6],
                PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                0xFFFFFFFF,
                0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// Unlike most state checks, this returns early when the game has no "IsAbsInAction" value,
        /// rather than relying on whatever DataGet leaves in bValue.
        /// </summary>
        void PrivateIsAbsInAction(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsAbsInAction"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            if (m_TelemetryDataJsonShared.DataGet("IsAbsInAction", ref bValue) == false)
                return;

            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                m_ColorArray[control.LedColorIndex1],
                m_ColorArray[control.LedColorIndex2],
                m_ColorArray[control.LedColorIndex3],
                m_ColorArray[control.LedColorIndex4],
                m_ColorArray[control.LedColorIndex5],
                m_ColorArray[control.LedColorIndex6],
                PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                0xFFFFFFFF,
                0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// Like the ABS check, this returns early when "IsTcInAction" is not provided.
        /// </summary>
        void PrivateIsTcInAction(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsTcInAction"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            if (m_TelemetryDataJsonShared.DataGet("IsTcInAction", ref bValue) == false)
                return;

            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                m_ColorArray[control.LedColorIndex1],
                m_ColorArray[control.LedColorIndex2],
                m_ColorArray[control.LedColorIndex3],
                m_ColorArray[control.LedColorIndex4],
                m_ColorArray[control.LedColorIndex5],
                m_ColorArray[control.LedColorIndex6],
                PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                0xFFFFFFFF,
                0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// Lights the LEDs while the game reports DRS as available.
        /// </summary>
        void PrivateIsDrsAllowed(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsDrsAllowed"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            m_TelemetryDataJsonShared.DataGet("IsDrsAllowed", ref bValue);
            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                    m_ColorArray[control.LedColorIndex1],
                    m_ColorArray[control.LedColorIndex2],
                    m_ColorArray[control.LedColorIndex3],
                    m_ColorArray[control.LedColorIndex4],
                    m_ColorArray[control.LedColorIndex5],
                    m_ColorArray[control.LedColorIndex6],
                    PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                    0xFFFFFFFF,
                    0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// The setting key is "IsDrsActive", but the telemetry key read is "IsDrsInAction".
        /// Renaming either one must keep them matched to what the settings and telemetry actually
        /// use.
        /// </summary>
        void PrivateIsDrsActive(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsDrsActive"]; if (control.IsDisabled) return;

            Boolean bValue = false;
            m_TelemetryDataJsonShared.DataGet("IsDrsInAction", ref bValue);
            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                    m_ColorArray[control.LedColorIndex1],
                    m_ColorArray[control.LedColorIndex2],
                    m_ColorArray[control.LedColorIndex3],
                    m_ColorArray[control.LedColorIndex4],
                    m_ColorArray[control.LedColorIndex5],
                    m_ColorArray[control.LedColorIndex6],
                    PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                    0xFFFFFFFF,
                    0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// Each flag check reads the telemetry key with the same name as its settings item. The
        /// flag checks run first in PrivateLedFlagSet, so any later check that fires issues its
        /// SetLeds after them.
        /// </summary>
        void PrivateIsFlagRed(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsFlagRed"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            m_TelemetryDataJsonShared.DataGet("IsFlagRed", ref bValue);
            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                    m_ColorArray[control.LedColorIndex1],
                    m_ColorArray[control.LedColorIndex2],
                    m_ColorArray[control.LedColorIndex3],
                    m_ColorArray[control.LedColorIndex4],
                    m_ColorArray[control.LedColorIndex5],
                    m_ColorArray[control.LedColorIndex6],
                    PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                    0xFFFFFFFF,
                    0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// Same pattern as the red flag check, keyed on "IsFlagYellow".
        /// </summary>
        void PrivateIsFlagYellow(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsFlagYellow"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            m_TelemetryDataJsonShared.DataGet("IsFlagYellow", ref bValue);
            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                    m_ColorArray[control.LedColorIndex1],
                    m_ColorArray[control.LedColorIndex2],
                    m_ColorArray[control.LedColorIndex3],
                    m_ColorArray[control.LedColorIndex4],
                    m_ColorArray[control.LedColorIndex5],
                    m_ColorArray[control.LedColorIndex6],
                    PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                    0xFFFFFFFF,
                    0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// Same pattern, keyed on "IsFlagBlue".
        /// </summary>
        void PrivateIsFlagBlue(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsFlagBlue"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            m_TelemetryDataJsonShared.DataGet("IsFlagBlue", ref bValue);
            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                    m_ColorArray[control.LedColorIndex1],
                    m_ColorArray[control.LedColorIndex2],
                    m_ColorArray[control.LedColorIndex3],
                    m_ColorArray[control.LedColorIndex4],
                    m_ColorArray[control.LedColorIndex5],
                    m_ColorArray[control.LedColorIndex6],
                    PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                    0xFFFFFFFF,
                    0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// Same pattern, keyed on "IsFlagGreen".
        /// </summary>
        void PrivateIsFlagGreen(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsFlagGreen"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            m_TelemetryDataJsonShared.DataGet("IsFlagGreen", ref bValue);
            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                    m_ColorArray[control.LedColorIndex1],
                    m_ColorArray[control.LedColorIndex2],
                    m_ColorArray[control.LedColorIndex3],
                    m_ColorArray[control.LedColorIndex4],
                    m_ColorArray[control.LedColorIndex5],
                    m_ColorArray[control.LedColorIndex6],
                    PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                    0xFFFFFFFF,
                    0);

                SetLeds = true;
            }
        }
        /// <summary>
        /// Same pattern, keyed on "IsFlagWhite". It is the last flag check, so the DRS checks that
        /// follow it run after it.
        /// </summary>
        void PrivateIsFlagWhite(ref bool SetLeds)
        {
            PCLedRevAndFlagControlBindingValue control = (PCLedRevAndFlagControlBindingValue)PCUiUserControlTabLed.ItemSettingsLedFlags["IsFlagWhite"];
            if (control.IsDisabled) return;

            Boolean bValue = false;
            m_TelemetryDataJsonShared.DataGet("IsFlagWhite", ref bValue);
            if (bValue == true)
            {
                m_DeviceLedFlag.SetLeds(
                    m_ColorArray[control.LedColorIndex1],
                    m_ColorArray[control.LedColorIndex2],
                    m_ColorArray[control.LedColorIndex3],
                    m_ColorArray[control.LedColorIndex4],
                    m_ColorArray[control.LedColorIndex5],
                    m_ColorArray[control.LedColorIndex6],
                    PCUiUserControlTabLed.ItemSettingsLedFlags["LED_FLAGS_BRIGHTNESS"].IntValue,
                    0xFFFFFFFF,
                    0);

                SetLeds = true;
            }
        }
    }
}
