/*
 * Drives rumble motors on a steering wheel and its pedals from live game telemetry, and keeps the
 * vibration settings tab's device labels and warning text in step with what is connected. Device
 * arrival and removal events record which rumble interfaces exist and pick one pedal path, through
 * the wheel base or over USB, to carry pedal vibration. On each telemetry update, nine effect
 * routines each read telemetry and the tab's settings. Each routine raises a shared set of wheel,
 * brake and throttle strengths, and the combined result is then sent to the motors. Initialize
 * must supply the telemetry source before any telemetry event arrives.
 */
using System;

namespace ObriRio
{
    public class PCDeviceWheelVibration
    {
        /// <summary>
        /// Telemetry source set by Initialize; read with DataGet by every effect routine and by
        /// EventTelemetryDataReady.
        /// </summary>
        private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;
        private bool m_IsWheelArrived;
        private bool m_IsPedalUsbArrived;
        /// <summary>
        /// Only one of these two flags is set true by the arrival and removal handlers at a time:
        /// whichever pedal path arrives first keeps vibration, and the other takes over only when
        /// that device is removed.
        /// </summary>
        private bool m_IsPedalViaUsbActive;
        private bool m_IsPedalViaWheelActive;
        /// <summary>
        /// Capability flags captured at arrival and cleared at removal; they gate both sending
        /// vibration and stopping it.
        /// </summary>
        private bool m_IsWheelRumbleSupported;
        private bool m_IsPedalRumbleViaWheelSupported;
        private bool m_IsPedalRumbleViaUsbSupported;
        /// <summary>
        /// Pedal types remembered so a removal handler can put the remaining device's pedal type
        /// back on the tab.
        /// </summary>
        private short m_PedalViaUsbType;
        private short m_PedalViaWheelType;
        /// <summary>
        /// Per-update accumulators, reset to zero at the start of PrivateVibrationSet and raised by
        /// each effect routine. Wheel strength is a settings value times ten; brake and throttle
        /// are either 0 or 100.
        /// </summary>
        private int m_BrakeVibrationStrength;
        private int m_ThrottleVibrationStrength;
        private int m_WheelVibrationStrength;
        /// <summary>
        /// Sustain values are overwritten rather than combined, so the last effect routine that
        /// fires decides the duration.
        /// </summary>
        private int m_BrakeVibrationSustain;
        private int m_ThrottleVibrationSustain;
        private int m_WheelVibrationSustain;
        /// <summary>
        /// One motor wrapper per rumble path: wheel rim, pedals through the wheel base, and pedals
        /// over USB. Each is bound to a device interface on arrival.
        /// </summary>
        private EndorFanatecSdkDll.EfsdRumbleMotor m_RumbleMotorWheel = new EndorFanatecSdkDll.EfsdRumbleMotor();
        private EndorFanatecSdkDll.EfsdRumbleMotor m_RumbleMotorWheelPedal = new EndorFanatecSdkDll.EfsdRumbleMotor();
        private EndorFanatecSdkDll.EfsdRumbleMotor m_RumbleMotorUsbPedal = new EndorFanatecSdkDll.EfsdRumbleMotor();
        /// <summary>
        /// Shared tab singletons; the vibration tab both shows device state and holds the
        /// ItemSettings table read by the effect routines.
        /// </summary>
        private PCUiUserControlTabVibration m_PCUiUserControlTabVibration = PCUiUserControlTabVibration.Instance;
        private PCUiUserControlTabLed m_PCUiUserControlTabLed = PCUiUserControlTabLed.Instance;

        /// <summary>
        /// Starts with the no-device warning, since no arrival event has been handled yet.
        /// </summary>
        public PCDeviceWheelVibration()
        {
            m_PCUiUserControlTabVibration.TextblockWarning = "No device detected";
        }

        /// <summary>
        /// Must run before telemetry events, because EventTelemetryDataReady and the effect
        /// routines dereference the stored telemetry object.
        /// </summary>
        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
        }

        /// <summary>
        /// Turns off whichever motors are bound and enabled, using the same rules as a game or
        /// telemetry stop.
        /// </summary>
        public void Uninitialize()
        {
            PrivateVibrationStop();
        }

        /// <summary>
        /// Handles a wheel base connecting: fills in the tab's rim and pedal details, records
        /// rumble capabilities, binds the wheel and wheel-pedal motors, and claims pedal vibration
        /// for the wheel path unless a USB pedal already holds it.
        /// </summary>
        public void EventWheelArrived(EndorFanatecSdkDll.EfsdDeviceWheel DeviceWheel)
        {
            // A repeated arrival is ignored until EventWheelRemoved clears the flag, so motors are
            // not bound twice.
            if (m_IsWheelArrived)
            {
                return;
            }

            m_IsWheelArrived = true;

            // The rim name lookup takes both the reported rim type and an alternative id derived
            // from the rim and module types.
            short alternativeRimId = PCUtilDevice.WheelRimAlternativeTypeGet(DeviceWheel.Properties.SteeringWheelType, DeviceWheel.Properties.WheelModuleType);
            
            m_PCUiUserControlTabVibration.DeviceSteeringWheelType = DeviceWheel.Properties.SteeringWheelType;
            m_PCUiUserControlTabVibration.DeviceSteeringWheelName = PCUtilDevice.WheelRimNameGet(DeviceWheel.Properties.SteeringWheelType, alternativeRimId);
            m_PCUiUserControlTabVibration.DeviceSteeringWheelSupported = DeviceWheel.Properties.IsWheelRumbleSupported;

            m_PedalViaWheelType = DeviceWheel.Properties.WheelPedalType;

            // Pedal details from the wheel are shown when no USB pedal is driving vibration, or
            // when the wheel's pedal type matches one of the two compared constants; otherwise the
            // active USB pedal's details stay on the tab.
            if (!m_IsPedalViaUsbActive ||
                (m_PedalViaWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED) ||
                (m_PedalViaWheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN))
            {
                m_PCUiUserControlTabVibration.DevicePedalType = DeviceWheel.Properties.WheelPedalType;
                m_PCUiUserControlTabVibration.DevicePedalName = PCUtilDevice.PedalsNameGet(DeviceWheel.Properties.WheelPedalType);
                m_PCUiUserControlTabVibration.DevicePedalBrakeSupported = DeviceWheel.Properties.IsPedalRumbleBrakeSupported;
                m_PCUiUserControlTabVibration.DevicePedalThrottleSupported = DeviceWheel.Properties.IsPedalRumbleThrottleSupported;
            }

            //
            // Rumble Interface
            //
            m_IsWheelRumbleSupported = DeviceWheel.Properties.IsWheelRumbleSupported;
            // Pedal rumble through the wheel counts as supported if either the throttle or the
            // brake supports it.
            m_IsPedalRumbleViaWheelSupported =
            (
                DeviceWheel.Properties.IsPedalRumbleThrottleSupported ||
                DeviceWheel.Properties.IsPedalRumbleBrakeSupported
            );

            // The wheel motor is bound with the reset argument true and the pedal motor with it
            // false.
            if (m_IsWheelRumbleSupported)
            {
                m_RumbleMotorWheel.DeviceRumbleMotorSet(DeviceWheel.RumbleWheelInterface, true/*Reset*/);
            }

            // The wheel-pedal motor is bound even when a USB pedal holds vibration, so it is ready
            // if EventPedalRemoved hands vibration back to it.
            if (m_IsPedalRumbleViaWheelSupported)
            {
                m_RumbleMotorWheelPedal.DeviceRumbleMotorSet(DeviceWheel.RumblePedalViaBaseInterface, false/*Reset*/);
                
                // A USB pedal that already has vibration keeps it; the wheel path stays inactive
                // until that pedal is removed.
                if (!m_IsPedalViaUsbActive)
                {
                    m_IsPedalViaWheelActive = true;
                }
            }

            // The USB pedal flag is checked because pedals attached through the wheel are not
            // reported as separate pedal devices here.
            m_PCUiUserControlTabVibration.TextblockWarning = (m_IsPedalUsbArrived) ? ("Wheel and pedal device detected") : ("Wheel device detected");
        }

        /// <summary>
        /// Clears wheel state and the tab's rim fields, restores pedal info from a USB pedal if one
        /// is present, moves pedal vibration to USB when possible, and unbinds both wheel-side
        /// motors.
        /// </summary>
        public void EventWheelRemoved()
        {
            m_IsWheelArrived = false;
            m_IsPedalViaWheelActive = false;
            m_IsPedalRumbleViaWheelSupported = false;
            m_IsWheelRumbleSupported = false;

            m_PCUiUserControlTabVibration.DeviceSteeringWheelType = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN;
            m_PCUiUserControlTabVibration.DeviceSteeringWheelSupported = false;
            m_PCUiUserControlTabVibration.DeviceSteeringWheelName = "Not Available";

            // With a USB pedal still connected, only its type is put back; the brake and throttle
            // support flags on the tab keep their current values.
            if (m_IsPedalUsbArrived)
            {
                m_PCUiUserControlTabVibration.TextblockWarning = "Pedal device detected";
                m_PCUiUserControlTabVibration.DevicePedalType = m_PedalViaUsbType;
            }
            else
            {
                m_PCUiUserControlTabVibration.TextblockWarning = "No device detected";
                m_PCUiUserControlTabVibration.DevicePedalType = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNKNOWN;
                m_PCUiUserControlTabVibration.DevicePedalBrakeSupported = false;
                m_PCUiUserControlTabVibration.DevicePedalThrottleSupported = false;
            }

            m_PCUiUserControlTabVibration.DevicePedalName = PCUtilDevice.PedalsNameGet(m_PCUiUserControlTabVibration.DevicePedalType);

            //
            // Recover Vibration
            //
            if (m_IsPedalRumbleViaUsbSupported)
            {
                // Pedal vibration moves to the USB path once the wheel path is gone, keeping at
                // most one pedal path active.
                m_IsPedalViaUsbActive = true;
            }

            // Binding IntPtr.Zero detaches the two wheel-side motors from the removed device.
            m_RumbleMotorWheel.DeviceRumbleMotorSet(System.IntPtr.Zero, true/*Reset*/);
            m_RumbleMotorWheelPedal.DeviceRumbleMotorSet(System.IntPtr.Zero, false/*Reset*/);
        }

        /// <summary>
        /// Handles a standalone USB pedal connecting. Pedals reported through the wheel are
        /// skipped, because EventWheelArrived already covers them.
        /// </summary>
        public void EventPedalArrived(EndorFanatecSdkDll.EfsdDevice DevicePedal, bool IsViaWheel)
        {
            //
            // Handled by EventWheelArrived
            //
            if (IsViaWheel)
            {
                return;
            }

            // A second arrival is ignored until EventPedalRemoved clears the flag.
            if (m_IsPedalUsbArrived)
            {
                return;
            }

            // Direct cast; the caller must pass an EfsdDevicePedal here when IsViaWheel is false.
            EndorFanatecSdkDll.EfsdDevicePedal DevicePedalAs = (EndorFanatecSdkDll.EfsdDevicePedal)DevicePedal;

            m_IsPedalUsbArrived = true;
            m_PedalViaUsbType = DevicePedalAs.Properties.PedalType;

            // USB rumble is treated as available only when the device exposes a non-zero rumble
            // interface pointer.
            m_IsPedalRumbleViaUsbSupported = (DevicePedalAs.RumblePedalViaUsbInterface != System.IntPtr.Zero) ? true : false;

            if (m_IsPedalRumbleViaUsbSupported)
            {
                m_RumbleMotorUsbPedal.DeviceRumbleMotorSet(DevicePedalAs.RumblePedalViaUsbInterface, false/*Reset*/);
            }

            // The USB path claims vibration and the tab's pedal fields only when the wheel path is
            // not already active.
            if (m_IsPedalRumbleViaUsbSupported && (!m_IsPedalViaWheelActive))
            {
                m_IsPedalViaUsbActive = true;

                m_PCUiUserControlTabVibration.DevicePedalType = m_PedalViaUsbType;
                m_PCUiUserControlTabVibration.DevicePedalName = PCUtilDevice.PedalsNameGet(m_PedalViaUsbType);
                m_PCUiUserControlTabVibration.DevicePedalBrakeSupported = DevicePedalAs.Properties.IsPedalRumbleBrakeSupported;
                m_PCUiUserControlTabVibration.DevicePedalThrottleSupported = DevicePedalAs.Properties.IsPedalRumbleThrottleSupported;
            }

            // The warning text is updated even when the wheel path keeps pedal vibration.
            m_PCUiUserControlTabVibration.TextblockWarning = (m_IsWheelArrived) ? ("Wheel and pedal device detected") : ("Pedal device detected");
        }

        /// <summary>
        /// Clears USB pedal state, shows the wheel's pedal type if a wheel remains, always clears
        /// the tab's brake and throttle support flags, and hands pedal vibration back to the wheel
        /// path if it can carry it.
        /// </summary>
        public void EventPedalRemoved()
        {
            m_IsPedalUsbArrived = false;
            m_IsPedalViaUsbActive = false;
            m_IsPedalRumbleViaUsbSupported = false;

            // m_PedalViaWheelType still holds the value from the last wheel arrival, so it is
            // valid only while a wheel is connected.
            if (m_IsWheelArrived)
            {
                m_PCUiUserControlTabVibration.TextblockWarning = "Wheel device detected";
                m_PCUiUserControlTabVibration.DevicePedalType = m_PedalViaWheelType;
            }
            else
            {
                m_PCUiUserControlTabVibration.TextblockWarning = "No device detected";
                m_PCUiUserControlTabVibration.DevicePedalType = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.PEDAL_TYPE.UNKNOWN;
            }

            m_PCUiUserControlTabVibration.DevicePedalName = PCUtilDevice.PedalsNameGet(m_PCUiUserControlTabVibration.DevicePedalType);
            m_PCUiUserControlTabVibration.DevicePedalBrakeSupported = false;
            m_PCUiUserControlTabVibration.DevicePedalThrottleSupported = false;

            //
            // Recover Vibration
            //
            if (m_IsPedalRumbleViaWheelSupported)
            {
                // Only one pedal path is active at a time; the USB path was cleared above, so the
                // wheel path can take over.
                m_IsPedalViaWheelActive = true;
            }
        }

        /// <summary>
        /// Builds the vibration settings for the detected game ids. A support type of 0 replaces
        /// the device warning with a not-supported message.
        /// </summary>
        public void EventGameDetected(int MajorId, int MinorId, short GameSupportType)
        {
            m_PCUiUserControlTabVibration.VibrationSettingsBuild(MajorId, MinorId);

            m_PCUiUserControlTabVibration.GameSupportType = GameSupportType;
            // Any non-zero support type leaves the existing device warning text unchanged.
            if (GameSupportType == 0)
            {
                m_PCUiUserControlTabVibration.TextblockWarning = "Game is not yet supported";
            }
        }

        /// <summary>
        /// Stops vibration, rebuilds the settings with -1 ids and support type -1, and restores the
        /// warning text from the current wheel and USB pedal state.
        /// </summary>
        public void EventGameRemoved()
        {
            PrivateVibrationStop();

            //
            // Clear
            //
            m_PCUiUserControlTabVibration.VibrationSettingsBuild(-1, -1);

            // Only the USB pedal flag is checked below; a pedal attached through the wheel is
            // covered by the wheel text.
            m_PCUiUserControlTabVibration.GameSupportType = -1;
            if (m_IsWheelArrived && m_IsPedalUsbArrived)
            {
                m_PCUiUserControlTabVibration.TextblockWarning = "Wheel and pedal device detected";
            }
            else if (m_IsWheelArrived && !m_IsPedalUsbArrived)
            {
                m_PCUiUserControlTabVibration.TextblockWarning = "Wheel device detected";
            }
            else if (!m_IsWheelArrived && m_IsPedalUsbArrived)
            {
                m_PCUiUserControlTabVibration.TextblockWarning = "Pedal device detected";
            }
            else
            {
                m_PCUiUserControlTabVibration.TextblockWarning = "No device detected";
            }
        }

        /// <summary>
        /// Called on each telemetry update: applies effects while the game reports being in a
        /// session, and otherwise turns the motors off.
        /// </summary>
        public void EventTelemetryDataReady()
        {
            // Nothing to drive when no device has any rumble path, so telemetry is not read at
            // all.
            if (!m_IsWheelRumbleSupported && !m_IsPedalRumbleViaWheelSupported && !m_IsPedalRumbleViaUsbSupported)
            {
                return;
            }

            // Defaults to false, so when no decoded data is available the motors are stopped
            // rather than left running.
            bool IsInGame = false;
            if (m_TelemetryDataJsonShared.DataDecoded != null)
            {
                m_TelemetryDataJsonShared.DataGet("IsInGame", ref IsInGame);
            }

            if (IsInGame)
            {
                PrivateVibrationSet();
            }
            else
            {
                PrivateVibrationStop();
            }
        }

        /// <summary>
        /// Turns the motors off when the telemetry feed stops, so no rumble stays on without
        /// updates.
        /// </summary>
        public void EventTelemetryDataStopped()
        {
            PrivateVibrationStop();
        }

        /// <summary>
        /// Rebuilds this update's strengths from zero, runs each effect routine in a fixed order,
        /// and sends the result to every enabled motor.
        /// </summary>
        private void PrivateVibrationSet()
        {
            // Resetting on each call means an effect lasts only as long as its condition holds in
            // the current telemetry.
            m_BrakeVibrationStrength = 0;
            m_ThrottleVibrationStrength = 0;
            m_WheelVibrationStrength = 0;
            m_BrakeVibrationSustain = 0;
            m_ThrottleVibrationSustain = 0;
            m_WheelVibrationSustain = 0;

            // Wheel strengths combine through PrivateGetLargerNumber, so the strongest effect
            // wins. For example, engine 45 and rev limiter 70 give 70. Wheel sustain is set only
            // by the ABS and traction control routines, and traction control runs later, so its
            // duration wins when both fire.
            PrivateVibrationAbs();
            PrivateVibrationEngine();
            PrivateVibrationGearChange();
            PrivateVibrationSuspensionTravel();
            PrivateVibrationTc();
            PrivateVibrationWheelLock();
            PrivateVibrationWheelSpin();
            PrivateVibrationUndersteer();
            PrivateVibrationOversteer();

            // The wheel motor is switched off when no effect fired. Otherwise the same strength is
            // passed for both of its strength arguments.
            if (m_IsWheelRumbleSupported)
            {
                if (m_WheelVibrationStrength == 0)
                {
                    m_RumbleMotorWheel.VibrationSetOff();
                }
                else
                {
                    m_RumbleMotorWheel.VibrationSetOn(m_WheelVibrationStrength, m_WheelVibrationStrength, m_WheelVibrationSustain);
                }
            }

            // Pedal motors receive brake and throttle strengths separately, with the brake sustain
            // as the duration. Only the active pedal path is driven.
            if (m_IsPedalRumbleViaUsbSupported && m_IsPedalViaUsbActive)
            {
                m_RumbleMotorUsbPedal.VibrationSetOn(m_BrakeVibrationStrength, m_ThrottleVibrationStrength, m_BrakeVibrationSustain);
            }

            if (m_IsPedalRumbleViaWheelSupported && m_IsPedalViaWheelActive)
            {
                m_RumbleMotorWheelPedal.VibrationSetOn(m_BrakeVibrationStrength, m_ThrottleVibrationStrength, m_BrakeVibrationSustain);
            }
        }

        /// <summary>
        /// ABS effect: while telemetry reports ABS active, sets wheel rumble from its strength
        /// setting and duration, and sets the brake pedal to full strength if its toggle is on.
        /// </summary>
        private void PrivateVibrationAbs()
        {
            if (!m_PCUiUserControlTabVibration.IsABSSupported)
            {
                return;
            }

            // If DataGet finds no value, the false default leaves ABS treated as inactive.
            bool IsAbsInAction = false;
            m_TelemetryDataJsonShared.DataGet("IsAbsInAction", ref IsAbsInAction);

            if (IsAbsInAction)
            {
                // Example: SW_ABS_STRENGTH 6 gives a candidate of 60, which is kept only if it
                // beats any earlier wheel strength.
                if (PCUiUserControlTabVibration.ItemSettings["SW_ABS_ENABLED"].BoolValue)
                {
                    m_WheelVibrationSustain = PCUiUserControlTabVibration.ItemSettings["SW_ABS_DURATION"].IntValue;
                    m_WheelVibrationStrength = PrivateGetLargerNumber(PCUiUserControlTabVibration.ItemSettings["SW_ABS_STRENGTH"].IntValue * 10, m_WheelVibrationStrength);
                }

                // The brake duration is set whenever ABS is active, even if the brake toggle is
                // off.
                m_BrakeVibrationSustain = PCUiUserControlTabVibration.ItemSettings["BRAKE_ABS_DURATION"].IntValue;
                if (m_BrakeVibrationStrength == 0 && PCUiUserControlTabVibration.ItemSettings["BRAKE_ABS"].BoolValue)
                {
                    m_BrakeVibrationStrength = 100;
                }

                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelForceFeedback::PrivateVibrationAbs | " + "Vibration Applied" + " " + "Wheel" + ": " + m_WheelVibrationStrength + " " + "Brake" + ": " + m_BrakeVibrationStrength);
            }
        }

        /// <summary>
        /// Engine effect: above a percentage of maximum RPM, wheel rumble grows with the square of
        /// the RPM ratio.
        /// </summary>
        private void PrivateVibrationEngine()
        {
            if (!PCUiUserControlTabVibration.ItemSettings["SW_ENGINE_ENABLED"].BoolValue)
            {
                return;
            }

            // Both RPM values default to 0 when the telemetry lacks them.
            float MaxRpm = 0;
            m_TelemetryDataJsonShared.DataGet("MaxRPM", ref MaxRpm);

            float CurrentRpm = 0;
            m_TelemetryDataJsonShared.DataGet("RPM", ref CurrentRpm);

            float RpmMultiplier = (float)PCUiUserControlTabVibration.ItemSettings["SW_ENGINE_STRENGTH"].IntValue;
            float RpmPercentageThreshold = (float)PCUiUserControlTabVibration.ItemSettings["SW_ENGINE_INITIAL_VIBRATION"].IntValue;

            // Example: MaxRPM 8000, RPM 6000, threshold 50: ratio 0.75 is at least 0.5, so the
            // effect applies.
            if ((CurrentRpm / MaxRpm) >= (RpmPercentageThreshold / 100d))
            {
                // With the same numbers and SW_ENGINE_STRENGTH 8: (6000² / 8000²) = 0.5625, times
                // 8 times 10 gives 45, truncated to int.
                int EngineVibrationStrength = (int)(((CurrentRpm * CurrentRpm) / (MaxRpm * MaxRpm)) * RpmMultiplier * 10);
                m_WheelVibrationStrength = PrivateGetLargerNumber(EngineVibrationStrength, m_WheelVibrationStrength);
            }
        }

        /// <summary>
        /// Rev limiter effect: at or above a percentage of maximum RPM, adds fixed wheel rumble
        /// and, separately, full throttle pedal vibration.
        /// </summary>
        private void PrivateVibrationGearChange()
        {
            float MaxRpm = 0;
            m_TelemetryDataJsonShared.DataGet("MaxRPM", ref MaxRpm);

            float CurrentRpm = 0;
            m_TelemetryDataJsonShared.DataGet("RPM", ref CurrentRpm);

            double RevLimiterThreshold = PCUiUserControlTabVibration.ItemSettings["SW_REV_LIMITER_THRESHOLD"].DoubleValue;
            int RevLimiterStrength = PCUiUserControlTabVibration.ItemSettings["SW_REV_LIMITER_STRENGTH"].IntValue;
            double ThrottleRevThreshold = PCUiUserControlTabVibration.ItemSettings["THROTTLE_REV_THRESHOLD"].DoubleValue;
            // A threshold of 0 disables the wheel rev limiter. Example: threshold 95 with MaxRPM
            // 8000 fires from 7600 RPM.
            if (PCUiUserControlTabVibration.ItemSettings["SW_REV_LIMITER_ENABLED"].BoolValue && RevLimiterThreshold > 0 && (CurrentRpm >= (MaxRpm * (RevLimiterThreshold / 100))))
            {
                m_WheelVibrationStrength = PrivateGetLargerNumber(RevLimiterStrength * 10, m_WheelVibrationStrength);
            }
            // The throttle check has no zero-threshold guard, so a threshold of 0 meets the
            // comparison at any RPM of 0 or more.
            if (PCUiUserControlTabVibration.ItemSettings["THROTTLE_REV"].BoolValue && (CurrentRpm >= (MaxRpm * (ThrottleRevThreshold / 100))))
            {
                m_ThrottleVibrationStrength = 100;
            }
        }

        /// <summary>
        /// Switches off each motor whose capability flag is set; the pedal motors also need their
        /// path to be the active one.
        /// </summary>
        private void PrivateVibrationStop()
        {
            if (m_IsWheelRumbleSupported)
            {
                m_RumbleMotorWheel.VibrationSetOff();
            }

            if (m_IsPedalRumbleViaWheelSupported && m_IsPedalViaWheelActive)
            {
                m_RumbleMotorWheelPedal.VibrationSetOff();
            }

            if (m_IsPedalRumbleViaUsbSupported && m_IsPedalViaUsbActive)
            {
                m_RumbleMotorUsbPedal.VibrationSetOff();
            }
        }

        /// <summary>
        /// Suspension effect: if any of the four suspension travel deltas reaches a threshold, adds
        /// wheel rumble and, through separate toggles and thresholds, brake and throttle vibration.
        /// </summary>
        private void PrivateVibrationSuspensionTravel()
        {
            if (!m_PCUiUserControlTabVibration.IsSuspensionTravelSupported)
            {
                return;
            }

            object SuspensionTravelDeltaObject = null;
            // Returns quietly when the telemetry has no suspension delta array.
            if (!m_TelemetryDataJsonShared.DataGet("SuspensionTravelDelta", ref SuspensionTravelDeltaObject))
            {
                return;
            }

            // The array is read by index as four floats; the following lines need at least four
            // entries.
            System.Web.Helpers.DynamicJsonArray SuspensionTravelDelta = (System.Web.Helpers.DynamicJsonArray)(dynamic)SuspensionTravelDeltaObject;

            float LeftFront = (float)(dynamic)SuspensionTravelDelta[0];
            float RightFront = (float)(dynamic)SuspensionTravelDelta[1];
            float LeftRear = (float)(dynamic)SuspensionTravelDelta[2];
            float RightRear = (float)(dynamic)SuspensionTravelDelta[3];
            if (PCUiUserControlTabVibration.ItemSettings["SW_ST_ENABLED"].BoolValue)
            {
                float SuspensionTravelDeltaThreshold = (float)PCUiUserControlTabVibration.ItemSettings["SW_ST_THRESHOLD"].DoubleValue;
                int SuspensionTravelDeltaStrength = PCUiUserControlTabVibration.ItemSettings["SW_ST_STRENGTH"].IntValue;
                // Any single corner at or above the threshold is enough, so one large bump fires
                // the effect.
                if (LeftFront >= SuspensionTravelDeltaThreshold || RightFront >= SuspensionTravelDeltaThreshold || LeftRear >= SuspensionTravelDeltaThreshold || RightRear >= SuspensionTravelDeltaThreshold)
                {

                    m_WheelVibrationStrength = PrivateGetLargerNumber(SuspensionTravelDeltaStrength * 10, m_WheelVibrationStrength);

                }
            }

            // The brake and throttle checks use their own thresholds and do not depend on the
            // wheel toggle.
            if (PCUiUserControlTabVibration.ItemSettings["BRAKE_ST"].BoolValue)
            {
                float SuspensionTravelDeltaThreshold = (float)PCUiUserControlTabVibration.ItemSettings["BRAKE_ST_THRESHOLD"].DoubleValue;
                if (LeftFront >= SuspensionTravelDeltaThreshold || RightFront >= SuspensionTravelDeltaThreshold || LeftRear >= SuspensionTravelDeltaThreshold || RightRear >= SuspensionTravelDeltaThreshold)
                {
                    if (m_BrakeVibrationStrength == 0)
                    {
                        m_BrakeVibrationStrength = 100;
                    }
                }
            }

            if (PCUiUserControlTabVibration.ItemSettings["THROTTLE_ST"].BoolValue)
            {
                float SuspensionTravelDeltaThreshold = (float)PCUiUserControlTabVibration.ItemSettings["THROTTLE_ST_THRESHOLD"].DoubleValue;
                if (LeftFront >= SuspensionTravelDeltaThreshold || RightFront >= SuspensionTravelDeltaThreshold || LeftRear >= SuspensionTravelDeltaThreshold || RightRear >= SuspensionTravelDeltaThreshold)
                {
                    if (m_ThrottleVibrationStrength == 0)
                    {
                        m_ThrottleVibrationStrength = 100;
                    }
                }
            }
        }

        /// <summary>
        /// Traction control effect: while telemetry reports traction control acting, sets wheel
        /// rumble and its duration. It is gated by the tab's wheel spin support flag as well as its
        /// own toggle.
        /// </summary>
        private void PrivateVibrationTc()
        {
            if (!m_PCUiUserControlTabVibration.IsWheelSpinSupported)
            {
                return;
            }

            // When the toggle is off, nothing is read from telemetry.
            if (!PCUiUserControlTabVibration.ItemSettings["SW_TC_ENABLED"].BoolValue)
            {
                return;
            }

            bool IsTcInAction = false;
            m_TelemetryDataJsonShared.DataGet("IsTcInAction", ref IsTcInAction);

            // These settings are read even when traction control is not acting, but they are used
            // only when it is.
            int SoftwareTcDuration = PCUiUserControlTabVibration.ItemSettings["SW_TC_DURATION"].IntValue;
            int SoftwareTcStrength = PCUiUserControlTabVibration.ItemSettings["SW_TC_STRENGTH"].IntValue;

            if (IsTcInAction)
            {
                // Overwrites any ABS sustain set earlier in this update, because this routine runs
                // after PrivateVibrationAbs.
                m_WheelVibrationSustain = SoftwareTcDuration;
                m_WheelVibrationStrength = PrivateGetLargerNumber(SoftwareTcStrength * 10, m_WheelVibrationStrength);

                LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelForceFeedback::PrivateVibrationTc | " + "Vibration Applied" + " " + "Wheel" + ": " + m_WheelVibrationStrength);
            }
        }

        /// <summary>
        /// Wheel lock effect, computed from telemetry: while braking above a speed of 10, a wheel
        /// turning slower than 70% of vehicle speed counts as locked.
        /// </summary>
        private void PrivateVibrationWheelLock()
        {
            object WheelAngularSpeed = null;
            if (!m_TelemetryDataJsonShared.DataGet("WheelAngularSpeed", ref WheelAngularSpeed))
            {
                return;
            }

            // Skipped when the tab flag IsWheelSpinAndLockSupportedInGame is set.
            if (m_PCUiUserControlTabVibration.IsWheelSpinAndLockSupportedInGame)
            {
                return;
            }

            float brake = 0;
            m_TelemetryDataJsonShared.DataGet("Brake", ref brake);

            // Only the sign of the scaled brake value is tested below, so this scaling does not
            // change the outcome.
            float multiplier = 1.5f;

            brake = brake * multiplier * 100;

            float speed = 0;
            m_TelemetryDataJsonShared.DataGet("Speed", ref speed);

            // Requiring a speed above 10 also keeps the divisions below from dividing by zero.
            if (brake > 0 && speed > 10)
            {
                float tyreRearLeft = (float)((dynamic)WheelAngularSpeed)[0];
                float tyreRearRight = (float)((dynamic)WheelAngularSpeed)[1];
                float tyreFrontLeft = (float)((dynamic)WheelAngularSpeed)[2];
                float tyreFrontRight = (float)((dynamic)WheelAngularSpeed)[3];

                // Each wheel speed is rounded to two decimals and made non-negative, so the
                // direction of rotation does not matter.
                tyreRearLeft = (float)Math.Abs(Math.Round(tyreRearLeft, 2));
                tyreRearRight = (float)Math.Abs(Math.Round(tyreRearRight, 2));
                tyreFrontLeft = (float)Math.Abs(Math.Round(tyreFrontLeft, 2));
                tyreFrontRight = (float)Math.Abs(Math.Round(tyreFrontRight, 2));

                int wheelLockStrength = PCUiUserControlTabVibration.ItemSettings["SW_WHEELLOCK_STRENGTH"].IntValue;

                // Example: speed 20 and one wheel at 12 gives 0.6, which is under 0.7, so that
                // wheel counts as locked.
                if (Math.Abs(tyreRearLeft / speed) < 0.7 || Math.Abs(tyreRearRight / speed) < 0.7 || Math.Abs(tyreFrontLeft / speed) < 0.7 || Math.Abs(tyreFrontRight / speed) < 0.7)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelForceFeedback::PrivateVibrationWheelLock | " + "Speed 0" + ": " + tyreRearLeft + " " + "Speed 1" + ": " + tyreRearRight + " " + "Speed 2" + ": " + tyreFrontLeft + " " + "Speed 3" + ": " + tyreFrontRight);

                    if (PCUiUserControlTabVibration.ItemSettings["SW_WHEELLOCK_ENABLED"].BoolValue)
                    {
                        m_WheelVibrationStrength = PrivateGetLargerNumber(wheelLockStrength * 10, m_WheelVibrationStrength);
                    }
                    // Sets the brake to full strength without checking earlier values; the result
                    // matches the other effects, since brake strength is only ever 0 or 100.
                    if (PCUiUserControlTabVibration.ItemSettings["BRAKE_WHEELLOCK"].BoolValue)
                    {
                        m_BrakeVibrationStrength = 100;
                    }

                    LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelForceFeedback::PrivateVibrationWheelLock | " + "Vibration Applied" + " " + "Wheel" + ": " + m_WheelVibrationStrength + " " + "Brake" + ": " + m_BrakeVibrationStrength);
                }
            }
        }

        /// <summary>
        /// Wheel spin effect: above a speed of 5, any wheel turning faster than vehicle speed by
        /// more than a telemetry-supplied threshold adds wheel rumble and full throttle vibration.
        /// </summary>
        private void PrivateVibrationWheelSpin()
        {
            if (!m_PCUiUserControlTabVibration.IsWheelSpinSupported)
            {
                return;
            }

            object WheelAngularSpeed = 0;
            if (!m_TelemetryDataJsonShared.DataGet("WheelAngularSpeed", ref WheelAngularSpeed))
            {
                return;
            }

            if (m_PCUiUserControlTabVibration.IsWheelSpinAndLockSupportedInGame)
            {
                return;
            }

            float speed = 0;
            m_TelemetryDataJsonShared.DataGet("Speed", ref speed);

            // Below a speed of 5, no wheel speeds are read and nothing fires.
            if (speed > 5)
            {
                double tyreRearLeft = (float)((dynamic)WheelAngularSpeed)[0];
                double tyreRearRight = (float)((dynamic)WheelAngularSpeed)[1];
                double tyreFrontLeft = (float)((dynamic)WheelAngularSpeed)[2];
                double tyreFrontRight = (float)((dynamic)WheelAngularSpeed)[3];
                tyreRearLeft = Math.Abs(Math.Round(tyreRearLeft, 2));
                tyreRearRight = Math.Abs(Math.Round(tyreRearRight, 2));
                tyreFrontLeft = Math.Abs(Math.Round(tyreFrontLeft, 2));
                tyreFrontRight = Math.Abs(Math.Round(tyreFrontRight, 2));
                double thresholdSpeed = 0;
                m_TelemetryDataJsonShared.DataGet("WheelSpinThreshold", ref thresholdSpeed);
                // Example: speed 20, a wheel at 30, threshold 5: 30 − 20 = 10, which exceeds 5, so
                // spin is detected. Only wheels faster than the vehicle can fire.
                if ((tyreRearLeft - speed) > thresholdSpeed || (tyreRearRight - speed) > thresholdSpeed || (tyreFrontLeft - speed) > thresholdSpeed || (tyreFrontRight - speed) > thresholdSpeed)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelForceFeedback::PrivateVibrationWheelSpin | " + "Speed" + ": " + speed + " " + "wSpeed 0" + ": " + tyreRearLeft + " " + "wSpeed 1" + ": " + tyreRearRight + " " + "wSpeed 2" + ": " + tyreFrontLeft + " " + "wSpeed 3" + ": " + tyreFrontRight);

                    if (PCUiUserControlTabVibration.ItemSettings["SW_WHEELSPIN_ENABLED"].BoolValue)
                    {
                        int wheelSpinStrength = PCUiUserControlTabVibration.ItemSettings["SW_WHEELSPIN_STRENGTH"].IntValue;

                        m_WheelVibrationStrength = PrivateGetLargerNumber(wheelSpinStrength * 10, m_WheelVibrationStrength);
                    }

                    if (PCUiUserControlTabVibration.ItemSettings["THROTTLE_WHEELSPIN"].BoolValue)
                    {
                        m_ThrottleVibrationStrength = 100;
                    }

                    LOGGER.Trace(LOG_LEVEL.THREAD_DEVICE_WHEEL, "PCDeviceWheelForceFeedback::PrivateVibrationWheelSpin | " + "Vibration Applied" + " " + "Wheel" + ": " + m_WheelVibrationStrength + " " + "Throttle" + ": " + m_ThrottleVibrationStrength);

                }
            }
        }

        /// <summary>
        /// Understeer effect: when both front slip angles, indexes 0 and 1, exceed a threshold,
        /// adds wheel rumble and, through separate toggles, full brake or throttle vibration.
        /// </summary>
        private void PrivateVibrationUndersteer()
        {
            object SlipAngle = 0;
            if (!m_TelemetryDataJsonShared.DataGet("SlipAngle", ref SlipAngle))
            {
                return;
            }

            double thresholdSpeed = 0;

            // Returns above if the slip angle array is missing; otherwise indexes 0 and 1 must
            // exist.
            double lf = (double)((dynamic)SlipAngle)[0];
            double rf = (double)((dynamic)SlipAngle)[1];

            lf = Math.Abs(Math.Round(lf, 2));
            rf = Math.Abs(Math.Round(rf, 2));

            if (PCUiUserControlTabVibration.ItemSettings["SW_UNDERSTEER_ENABLED"].BoolValue)
            {
                thresholdSpeed = PCUiUserControlTabVibration.ItemSettings["SW_UNDERSTEER_FL"].DoubleValue;
                thresholdSpeed = Math.Abs(Math.Round(thresholdSpeed, 2));

                int understeerStrength = PCUiUserControlTabVibration.ItemSettings["SW_UNDERSTEER_STRENGTH"].IntValue;

                // Both fronts must exceed the threshold, and a strength of 0 skips the wheel.
                // Example: threshold 0.15 with fronts at 0.2 and 0.18 fires.
                if (lf > thresholdSpeed && rf > thresholdSpeed && understeerStrength > 0)
                {
                    m_WheelVibrationStrength = PrivateGetLargerNumber(understeerStrength * 10, m_WheelVibrationStrength);
                }
            }
            // Each pedal output has its own threshold setting; the absolute, rounded values are
            // compared the same way as for the wheel.
            if (PCUiUserControlTabVibration.ItemSettings["BRAKE_UNDERSTEER"].BoolValue)
            {
                thresholdSpeed = PCUiUserControlTabVibration.ItemSettings["BRAKE_UNDERSTEER_FL"].DoubleValue;
                thresholdSpeed = Math.Abs(Math.Round(thresholdSpeed, 2));
                if (lf > thresholdSpeed && rf > thresholdSpeed)
                {
                    m_BrakeVibrationStrength = 100;
                }
            }
            if (PCUiUserControlTabVibration.ItemSettings["THROTTLE_UNDERSTEER"].BoolValue)
            {
                thresholdSpeed = PCUiUserControlTabVibration.ItemSettings["THROTTLE_UNDERSTEER_FL"].DoubleValue;
                thresholdSpeed = Math.Abs(Math.Round(thresholdSpeed, 2));
                if (lf > thresholdSpeed && rf > thresholdSpeed)
                {
                    m_ThrottleVibrationStrength = 100;
                }
            }
        }

        /// <summary>
        /// Oversteer effect: the same logic as understeer, applied to the rear slip angles at
        /// indexes 2 and 3.
        /// </summary>
        private void PrivateVibrationOversteer()
        {
            object SlipAngle = 0;
            if (!m_TelemetryDataJsonShared.DataGet("SlipAngle", ref SlipAngle))
            {
                return;
            }

            // The slip angle array must have at least four entries for these reads.
            double lr = (double)((dynamic)SlipAngle)[2];
            double rr = (double)((dynamic)SlipAngle)[3];
            double thresholdSpeed = 0;

            lr = Math.Abs(Math.Round(lr, 2));
            rr = Math.Abs(Math.Round(rr, 2));

            if (PCUiUserControlTabVibration.ItemSettings["SW_OVERSTEER_ENABLED"].BoolValue)
            {
                thresholdSpeed = PCUiUserControlTabVibration.ItemSettings["SW_OVERSTEER_FL"].DoubleValue;
                thresholdSpeed = Math.Abs(Math.Round(thresholdSpeed, 2));

                int oversteerStrength = PCUiUserControlTabVibration.ItemSettings["SW_OVERSTEER_STRENGTH"].IntValue;

                // Both rears must exceed the threshold, and a strength of 0 skips the wheel
                // rumble.
                if (lr > thresholdSpeed && rr > thresholdSpeed && oversteerStrength > 0)
                {
                    m_WheelVibrationStrength = PrivateGetLargerNumber(oversteerStrength * 10, m_WheelVibrationStrength);
                }
            }
            if (PCUiUserControlTabVibration.ItemSettings["BRAKE_OVERSTEER"].BoolValue)
            {
                thresholdSpeed = PCUiUserControlTabVibration.ItemSettings["BRAKE_OVERSTEER_FL"].DoubleValue;
                thresholdSpeed = Math.Abs(Math.Round(thresholdSpeed, 2));
                if (lr > thresholdSpeed && rr > thresholdSpeed)
                {
                    m_BrakeVibrationStrength = 100;
                }
            }
            if (PCUiUserControlTabVibration.ItemSettings["THROTTLE_OVERSTEER"].BoolValue)
            {
                thresholdSpeed = PCUiUserControlTabVibration.ItemSettings["THROTTLE_OVERSTEER_FL"].DoubleValue;
                thresholdSpeed = Math.Abs(Math.Round(thresholdSpeed, 2));
                if (lr > thresholdSpeed && rr > thresholdSpeed)
                {
                    m_ThrottleVibrationStrength = 100;
                }
            }
        }
        /// <summary>
        /// Returns the larger of the two values, or Num2 when they are equal; the effect routines
        /// use it to keep the strongest wheel strength so far.
        /// </summary>
        private int PrivateGetLargerNumber(int Num1, int Num2)
        {
            if (Num1 > Num2)
            {
                return Num1;
            }
            return Num2;
        }


    }
}
