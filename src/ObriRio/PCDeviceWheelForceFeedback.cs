/*
 * Turns game telemetry and the dynamic force-feedback menu settings into force-feedback effects on
 * a connected wheel. Wheel arrival and removal events bind or unbind the SDK force-feedback,
 * transducer and input objects and keep the menu's device status fields current. Game and
 * telemetry events decide when the damper overlay runs: while a wheel is present and telemetry
 * reports IsInGame, PrivateDamperSet reads Speed and iGear, computes a high-speed or
 * reverse-driving damping strength and downloads it to the overlay. The transducer helpers build a
 * sine vibration from menu settings and play it. Initialize must run before any telemetry event,
 * because it supplies the shared telemetry object those handlers read, and Uninitialize undoes its
 * event subscription.
 */
using System;
using EndorFanatecSdkDll;

namespace ObriRio
{
    public class PCDeviceWheelForceFeedback
    {
        /// <summary>
        /// m_ForceFeedback, m_Transducer and m_Input are bound to the same wheel in
        /// EventWheelArrived; m_Input supplies the rim angle used by the high-speed damper
        /// calculation.
        /// </summary>
        EndorFanatecSdkDll.EfsdForceFeedback m_ForceFeedback = new EndorFanatecSdkDll.EfsdForceFeedback();
        EndorFanatecSdkDll.EfsdForceFeedbackTransducer m_Transducer = new EndorFanatecSdkDll.EfsdForceFeedbackTransducer();
        EndorFanatecSdkDll.EfsdInput m_Input = new EndorFanatecSdkDll.EfsdInput();
        /// <summary>
        /// Its IsStarted flag decides whether PrivateDamperOverlaySet sends a START or an
        /// UPDATE_ONLY download.
        /// </summary>
        PCForceFeedbackEffectDamper m_DamperOverlay = new PCForceFeedbackEffectDamper(); //Overlay mode

        /// <summary>
        /// Instance properties such as TextblockWarning are written through this field, while
        /// settings are read from the static ItemSettings table.
        /// </summary>
        PCUiUserControlTabDynamicFfbMenu m_PCUiUserControlTabDynamicFfbMenu = PCUiUserControlTabDynamicFfbMenu.Instance;
        PCUiUserControlFlyoutSettings m_PCUiUserControlFlyoutSettings = PCUiUserControlFlyoutSettings.Instance;

        PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;

        /// <summary>
        /// Gates every telemetry and game-removed action, so no effect is sent to the overlay while
        /// no wheel is bound.
        /// </summary>
        bool m_IsWheelArrived = false;

        /// <summary>
        /// Both menu toggles route to the same handler, so switching either one off while the
        /// overlay is playing zeroes its strength. The commands are stored on the static
        /// ItemSettings, so a second instance of this class would replace them.
        /// </summary>
        public PCDeviceWheelForceFeedback()
        {
            //Overlay
            PCUiUserControlTabDynamicFfbMenu.ItemSettings["D_OVERLAY_ENABLED"].Command = new PCUiCommandRelay((param) =>
                {
                    PrivateDamperOverlayToggle();
                });

            //Reverse Driving
            PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_DRIVING_ENABLED"].Command = new PCUiCommandRelay((param) =>
                {
                    PrivateDamperOverlayToggle();
                });
        }

        //Purpose: Initialize
        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            // Speed unit changes in the settings flyout reach the menu through this handler;
            // Uninitialize removes the same delegate, so the two calls must stay paired.
            m_PCUiUserControlFlyoutSettings.UnitChanged += m_PCUiUserControlTabDynamicFfbMenu.SpeedUnitSetAndUpdate;

            m_TelemetryDataJsonShared = TelemetryDataJsonShared;

            //Iniitalize DampingOverlay
            m_DamperOverlay.Initialize();
        }

        public void Uninitialize()
        {
            // Unsubscribes first, then stops and destroys the overlay before uninitializing it.
            m_PCUiUserControlFlyoutSettings.UnitChanged -= m_PCUiUserControlTabDynamicFfbMenu.SpeedUnitSetAndUpdate;

            //Stop DampeningOverlay
            m_DamperOverlay.StopAndDestroy();
            //Terminate DampeningOverlay
            m_DamperOverlay.Uninitialize();
        }

        /// <summary>
        /// Sets the arrival flag, publishes the device name and transducer support to the menu,
        /// binds the three SDK objects, and only then hands the overlay the force-feedback object
        /// that now holds the wheel.
        /// </summary>
        public void EventWheelArrived(EndorFanatecSdkDll.EfsdDeviceWheel DeviceWheel)
        {
            m_IsWheelArrived = true;

            m_PCUiUserControlTabDynamicFfbMenu.TextblockWarning = "Wheel device detected";
            m_PCUiUserControlTabDynamicFfbMenu.DeviceName = PCUtilDevice.WheelBaseNameGet(DeviceWheel.Properties.BaseType, DeviceWheel.Properties.WheelType);
            m_PCUiUserControlTabDynamicFfbMenu.IsDeviceDetected = true;
            m_PCUiUserControlTabDynamicFfbMenu.IsTransducerSupported = PCUtilDevice.IsWheelBaseTransducerSupported(DeviceWheel.Properties.BaseType, DeviceWheel.Properties.WheelType);

            m_ForceFeedback.DeviceWheelSet(DeviceWheel);
            m_Transducer.DeviceWheelSet(DeviceWheel);
            m_Input.DeviceWheelSet(DeviceWheel);

            //Overlay stuff
            m_DamperOverlay.PCForceFeedbackInterfaceSet(m_ForceFeedback);
        }

        /// <summary>
        /// The overlay is stopped while m_ForceFeedback still holds the wheel; only afterwards are
        /// the force-feedback and transducer objects unbound and the menu reset to its no-device
        /// state.
        /// </summary>
        public void EventWheelRemoved()
        {
            //Stop DamperOverlay
            m_DamperOverlay.StopAndDestroy();

            m_ForceFeedback.DeviceWheelSet(null);
            m_Transducer.DeviceWheelSet(null);

            m_IsWheelArrived = false;
            m_PCUiUserControlTabDynamicFfbMenu.TextblockWarning = "No wheel device detected";
            m_PCUiUserControlTabDynamicFfbMenu.DeviceName = "Not Available";
            m_PCUiUserControlTabDynamicFfbMenu.IsDeviceDetected = false;
            m_PCUiUserControlTabDynamicFfbMenu.IsTransducerSupported = false;
        }

        /// <summary>
        /// The support type is always stored, but the warning text changes only for NOT_SUPPORTED;
        /// any other value leaves the previous warning in place.
        /// </summary>
        public void EventGameDetected(int MajorId, int MinorId, short GameSupportType)
        {
            m_PCUiUserControlTabDynamicFfbMenu.GameSupportType = GameSupportType;

            if ((short)PCUtilTelemetry.GAME_SUPPORT_TYPE.NOT_SUPPORTED == GameSupportType)
            {
                m_PCUiUserControlTabDynamicFfbMenu.TextblockWarning = "Game is not yet supported";
            }
        }

        public void EventGameRemoved()
        {
            // Resets the support type to UNKNOWN whether or not a wheel is present.
            m_PCUiUserControlTabDynamicFfbMenu.GameSupportType = (short)PCUtilTelemetry.GAME_SUPPORT_TYPE.UNKNOWN;

            //We can do some removal here
            if (m_IsWheelArrived)
            {
                //Stop DamperOverlay if running
                if (m_DamperOverlay.IsStarted)
                {
                    // Because the overlay is started, this sends strength 0 with UPDATE_ONLY, so
                    // the effect stays started at zero strength rather than being destroyed.
                    PrivateDamperOverlaySet(0);
                }
            }
            else
            {
                m_PCUiUserControlTabDynamicFfbMenu.TextblockWarning = "No wheel device detected";
            }
        }

        public void EventTelemetryDataReady()
        {
            //First we need to check if wheel arrived
            if (m_IsWheelArrived)
            {
                bool bIsInGame = false;
                // If nothing has been decoded yet, bIsInGame stays false and this tick changes
                // nothing.
                if (null != m_TelemetryDataJsonShared.DataDecoded)
                {
                    m_TelemetryDataJsonShared.DataGet("IsInGame", ref bIsInGame);
                }

                if (bIsInGame)
                {
                    // Runs once per telemetry tick, so the damper strength follows speed and wheel
                    // angle tick by tick.
                    PrivateDamperSet();
                }
            }
        }

        public void EventTelemetryDataStopped()
        {
            //First we need to check if wheel arrived
            if (m_IsWheelArrived)
            {
                //Stop DamperOverlay if started
                if (m_DamperOverlay.IsStarted)
                {
                    // Zeroes the overlay strength in the same way as EventGameRemoved, leaving it
                    // started.
                    PrivateDamperOverlaySet(0);
                }
            }
        }

        #region Telemetry Effects

        /// <summary>
        /// Plays the ABS vibration only when the menu switch is on, the telemetry key can be read,
        /// and it reports true; any failure returns silently.
        /// </summary>
        void PrivateIsAbsInAction()
        {
            if (false == PCUiUserControlTabDynamicFfbMenu.ItemSettings["ABS_ENABLED"].BoolValue)
            {
                return;
            }

            bool bAbs = false;
            if (false == m_TelemetryDataJsonShared.DataGet("IsAbsInAction", ref bAbs))
            {
                return;
            }

            if (bAbs)
            {
                PrivateABSTest();
            }
        }

        /// <summary>
        /// Same pattern as the ABS check, keyed on TC_ENABLED and IsTcInAction.
        /// </summary>
        void PrivateIsTcInAction()
        {
            if (false == PCUiUserControlTabDynamicFfbMenu.ItemSettings["TC_ENABLED"].BoolValue)
            {
                return;
            }

            bool bTc = false;
            if (false == m_TelemetryDataJsonShared.DataGet("IsTcInAction", ref bTc))
            {
                return;
            }

            if (bTc)
            {
                PrivateTCTest();
            }
        }

        void PrivateEngine()
        {
            if (false == PCUiUserControlTabDynamicFfbMenu.ItemSettings["ENGINE_ENABLED"].BoolValue)
            {
                return;
            }

            bool bIsInPit = false;
            // The return value is ignored; if the key is missing, bIsInPit stays false and the
            // engine effect continues.
            m_TelemetryDataJsonShared.DataGet("IsInPit", ref bIsInPit);
            if (bIsInPit)
            {
                return; //We don't want this annoy when pitted 
            }

            float fMaxRpm = 0;
            m_TelemetryDataJsonShared.DataGet("MaxRPM", ref fMaxRpm);

            float fCurRpm = 0;
            m_TelemetryDataJsonShared.DataGet("RPM", ref fCurRpm);

            // Float division, so a MaxRPM of 0 yields Infinity or NaN instead of throwing.
            float fCurRpmNormalize = fCurRpm / fMaxRpm;

            // Percentage of MaxRPM above which the engine vibration starts.
            float fInitialVibration = PCUiUserControlTabDynamicFfbMenu.ItemSettings["ENGINE_INITIAL_VIBRATION"].IntValue;

            // Example: RPM 6000 with MaxRPM 8000 gives 0.75, that is 75, which exceeds an
            // initial-vibration setting of 50, so the effect plays.
            if ((fCurRpmNormalize * 100.0) > fInitialVibration)
            {
                int nEngineMinFrequency = PCUiUserControlTabDynamicFfbMenu.ItemSettings["ENGINE_MIN_FREQUENCY"].IntValue;
                int nEngineMaxFrequency = PCUiUserControlTabDynamicFfbMenu.ItemSettings["ENGINE_MAX_FREQUENCY"].IntValue;

                // Starts at the max-frequency setting and adds the min-to-max gap scaled by the
                // RPM fraction. Example: min 20, max 60 and a fraction of 0.75 give 60 + 40 * 0.75
                // = 90, truncated by the cast.
                ushort uFrequency = (ushort)(nEngineMaxFrequency + (Math.Abs(nEngineMinFrequency - nEngineMaxFrequency) * fCurRpmNormalize)); //Reverse Progressive    
                ushort uStrength = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ENGINE_STRENGTH"].IntValue;

                // Each call replays a 500-duration sine, so the vibration continues only while the
                // method keeps being called.
                PrivateTransducerSet(uStrength, uFrequency, 500);
            }
        }

        /// <summary>
        /// Returns true only when the rev-limiter vibration was sent, so a caller can tell whether
        /// it fired.
        /// </summary>
        bool PrivateRevLimiter()
        {
            if (false == PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_LIMITER_ENABLED"].BoolValue)
            {
                return false;
            }

            float fMaxRpm = 0;
            m_TelemetryDataJsonShared.DataGet("MaxRPM", ref fMaxRpm);

            float fCurRpm = 0;
            m_TelemetryDataJsonShared.DataGet("RPM", ref fCurRpm);

            double dThreshold = PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_LIMITER_THRESHOLD"].DoubleValue;

            // Inclusive comparison in percent. Example: 7800 of 8000 RPM is 97.5, which is at
            // least a threshold of 95, so the effect plays.
            if (((fCurRpm / fMaxRpm) * 100.0f) >= dThreshold)
            {
                ushort uStrength = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_LIMITER_STRENGTH"].IntValue;
                ushort uFrequency = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_LIMITER_FREQUENCY"].IntValue;

                PrivateTransducerSet(uStrength, uFrequency, 500);

                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// A gear of -1 selects the reverse-driving branch. With D_OVERLAY_ENABLED on and gear -1,
        /// the first test fails and control falls through to the reverse check. The overlay is
        /// written only when the chosen calculation returns true.
        /// </summary>
        void PrivateDamperSet()
        {
            float Speed = 0;
            int iGear = 0;
            int DamperStrength = 0;

            m_TelemetryDataJsonShared.DataGet("Speed", ref Speed);
            m_TelemetryDataJsonShared.DataGet("iGear", ref iGear);

            if (PCUiUserControlTabDynamicFfbMenu.ItemSettings["D_OVERLAY_ENABLED"].BoolValue && (-1 != iGear))
            {
                //Generate dampening strength at high speed
                if (PrivateDamperHighSpeedCalculate(Speed, out DamperStrength))
                {
                    //Set Dampening Overlay (Overlay Mode)
                    PrivateDamperOverlaySet(DamperStrength);
                }
            }
            else if (PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_DRIVING_ENABLED"].BoolValue && (-1 == iGear))
            {
                // Always true here, since this branch requires iGear == -1.
                bool bGearReverse = (-1 == iGear) ? true : false;
                //Generate dampening strength at reverse driving
                if (PrivateDamperReverseDrivingCalculate(Speed, bGearReverse, out DamperStrength))
                {
                    //Set Dampening Overlay (Overlay Mode)
                    PrivateDamperOverlaySet(DamperStrength);
                }
            }
        }

        /// <summary>
        /// Either setting being off is enough, and the overlay is zeroed only if it is currently
        /// PLAYING.
        /// </summary>
        void PrivateDamperOverlayToggle()
        {
            //Stop dampening overlay
            if (!PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_DRIVING_ENABLED"].BoolValue || !PCUiUserControlTabDynamicFfbMenu.ItemSettings["D_OVERLAY_ENABLED"].BoolValue)
            {
                if (EndorFanatecSdkLibAdaptor.FFB_EFFECT_STATUS.PLAYING == m_DamperOverlay.StatusGet())
                {
                    PrivateDamperOverlaySet(0);
                }
            }
        }

        void PrivateConstantCounterSteerToggle()
        {
        }

        /// <summary>
        /// Returns true with a computed strength when the thresholds are met, true with 0 when they
        /// are not but the overlay still holds a nonzero strength (which zeroes it), and false when
        /// there is nothing to send. Example: thresholds 100 and 200, angle range 90, strength 50%,
        /// speed 150 and angle 30 give 5000 * 0.5 = 2500, then 2500 * 60/90 = 1666.
        /// </summary>
        bool PrivateDamperHighSpeedCalculate(float Speed, out int DampeningStrength)
        {
            int nHighSpeedThreshold = PCUiUserControlTabDynamicFfbMenu.ItemSettings["D_OVERLAY_SPEEDTHRESHOLD"].IntValue;
            int nHighSpeedThresholdMax = PCUiUserControlTabDynamicFfbMenu.ItemSettings["D_OVERLAY_SPEEDTHRESHOLD_MAX"].IntValue;
            int nWheelAngleRange = PCUiUserControlTabDynamicFfbMenu.ItemSettings["D_OVERLAY_WHEELANGLERANGE"].IntValue;

            int nDamperDampeningStrength = PCUiUserControlTabDynamicFfbMenu.ItemSettings["D_OVERLAY_DAMPERSTRENGTH"].IntValue;

            // Absolute value, so left and right rim angles damp the same way.
            int WheelAngle = Math.Abs(m_Input.DeviceWheelRimAngleGet());
            bool bWheelAngleValid = (WheelAngle < nWheelAngleRange) ? true : false;

            bool bIsSet = false;

            //Compute dampening strength value
            DampeningStrength = 0;
            // A threshold of 0 disables the high-speed damper entirely.
            if (nHighSpeedThreshold > 0 && Speed >= nHighSpeedThreshold && bWheelAngleValid)
            {
                double dWheelAngleNormalize = ((double)nWheelAngleRange - WheelAngle) / (double)nWheelAngleRange; //%wheel angle 

                float fDampingStrengthNormalize = ((float)nDamperDampeningStrength / 100.0f);    //%dampening strength ff20d
                float fDampingStrengthMax = 10000.0f * fDampingStrengthNormalize;    //max dampening strength value

                // Equal thresholds would make the speed-fraction denominator zero, so that case
                // uses the angle fraction alone.
                if (nHighSpeedThreshold != nHighSpeedThresholdMax)
                {
                    // Above the max threshold this fraction exceeds 1, which the clamp below caps.
                    float fSpeedNormalize = (Speed - nHighSpeedThreshold) / (float)(nHighSpeedThresholdMax - nHighSpeedThreshold); //%outOfMax(inMinMax)
                    DampeningStrength = (int)(fDampingStrengthMax * fSpeedNormalize);   //This value is out of MaxDampeningStrength or ff20d

                    //Clamp to NormalizedMax value
                    if (DampeningStrength > fDampingStrengthMax)
                    {
                        DampeningStrength = (int)fDampingStrengthMax;
                    }

                    //This is a progressive dampening strength by filtering them depending on it wheel angle
                    DampeningStrength = (int)(DampeningStrength * dWheelAngleNormalize);
                }
                else
                {
                    //Simple dampening strength
                    DampeningStrength = (int)(fDampingStrengthMax * dWheelAngleNormalize);
                }

                bIsSet = true;
            }
            else if (m_DamperOverlay.CurrentDampeningStrength > 0)
            {
                bIsSet = true;
            }

            return bIsSet;
        }

        /// <summary>
        /// Returns values in the same three cases as the high-speed calculation. Example: speed 10
        /// and fade-in 3 give TempSpeed 500, so 3 * 500 + 500 = 2000, within a 30% cap of 3000;
        /// speed 20 gives 4000, clamped to 3000.
        /// </summary>
        bool PrivateDamperReverseDrivingCalculate(float Speed, bool bGearReverse, out int DampeningStrength)
        {
            int nFadeInIntensity = PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_DRIVING_FADEININTENSITY"].IntValue;
            int nDamperDampeningStrength = PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_DRIVING_DAMPERSTRENGTH"].IntValue; ;

            bool bIsSet = false;

            DampeningStrength = 0;
            // Reverse damping starts only strictly above a speed of 5.
            if (bGearReverse && Speed > 5.0f)
            {
                int TempSpeed = (int)(Speed * 50);

                //Compute dampening strength
                DampeningStrength = (nFadeInIntensity * TempSpeed) + TempSpeed;

                float fDampingStrengthNormalize = ((float)nDamperDampeningStrength / 100.0f);    //%dampening strength ff20d
                float fDampingStrengthMax = 10000.0f * fDampingStrengthNormalize;    //max dampening strength value

                if (DampeningStrength > fDampingStrengthMax)
                {
                    DampeningStrength = (int)fDampingStrengthMax;
                }

                bIsSet = true;
            }
            else if (m_DamperOverlay.CurrentDampeningStrength > 0) //stop dampening 
            {
                bIsSet = true;
            }

            return bIsSet;
        }

        /// <summary>
        /// The first download after a start combines ALLPARAMS with START and later ones use
        /// UPDATE_ONLY. A failed download is logged and returns false, leaving the overlay's state
        /// to the SDK.
        /// </summary>
        bool PrivateDamperOverlaySet(int DampeningStrength)
        {
            uint uDlFlag = (m_DamperOverlay.IsStarted ? EndorFanatecSdkLibAdaptor.DL_FLAG.UPDATE_ONLY : EndorFanatecSdkLibAdaptor.DL_FLAG.START);

            //Set damping overlay 
            int nError = m_DamperOverlay.Download(DampeningStrength, EndorFanatecSdkLibAdaptor.DL_FLAG.ALLPARAMS | uDlFlag);

            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != nError)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelForceFeedback::PrivateDamperReverseDrivingSet | m_DamperReverseDriving.Download Failed!" + nError);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the sine parameters into unmanaged memory, downloads them as the SINE transducer
        /// effect and starts it only if the download succeeds; on failure it logs and returns false
        /// without starting.
        /// </summary>
        bool PrivateTransducerSet(ushort Amplitude, ushort Frequency, uint Duration)
        {
            EndorFanatecSdkLibAdaptor.FFB_TD_EFFECT TransducerEffectSine = new EndorFanatecSdkLibAdaptor.FFB_TD_EFFECT();
            TransducerEffectSine.Amplitude = Amplitude;
            TransducerEffectSine.Frequency = Frequency;
            TransducerEffectSine.Duration = Duration;

            IntPtr pTransducerEffectSine = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(EndorFanatecSdkLibAdaptor.FFB_TD_EFFECT)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(TransducerEffectSine, pTransducerEffectSine, true);

            int Error = m_Transducer.EffectDownload(EndorFanatecSdkLibAdaptor.FFB_TD_EFFECT_ID.SINE, pTransducerEffectSine, 0);
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Error)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelForceFeedback::PrivateTransducerSet | m_Transducer.EffectDownload Failed!" + Error.ToString());

                return false;
            }

            m_Transducer.EffectStart();

            return true;
        }

        /// <summary>
        /// Casting the int settings to ushort or uint wraps values out of range (70000 becomes 4464
        /// as a ushort) unless the build checks overflow.
        /// </summary>
        void PrivateABSTest()
        {
            ushort uStrength = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ABS_STRENGTH"].IntValue;
            ushort uFrequency = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ABS_FREQUENCY"].IntValue;
            uint uDuration = (uint)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ABS_DURATION"].IntValue;

            PrivateTransducerSet(uStrength, uFrequency, uDuration);
        }

        void PrivateTCTest()
        {
            ushort uStrength = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["TC_STRENGTH"].IntValue;
            ushort uFrequency = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["TC_FREQUENCY"].IntValue;
            uint uDuration = (uint)PCUiUserControlTabDynamicFfbMenu.ItemSettings["TC_DURATION"].IntValue;

            PrivateTransducerSet(uStrength, uFrequency, uDuration);
        }

        /// <summary>
        /// Plays the engine strength at its minimum frequency with a fixed 500 duration, as in
        /// PrivateEngine.
        /// </summary>
        void PrivateEngineMinFrequencyTest()
        {
            ushort uStrength = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ENGINE_STRENGTH"].IntValue;
            ushort uFrequency = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ENGINE_MIN_FREQUENCY"].IntValue;
            uint uDuration = 500;

            PrivateTransducerSet(uStrength, uFrequency, uDuration);
        }

        /// <summary>
        /// Same as the minimum-frequency test, using ENGINE_MAX_FREQUENCY.
        /// </summary>
        void PrivateEngineMaxFrequencyTest()
        {
            ushort uStrength = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ENGINE_STRENGTH"].IntValue;
            ushort uFrequency = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ENGINE_MAX_FREQUENCY"].IntValue;
            uint uDuration = 500;

            PrivateTransducerSet(uStrength, uFrequency, uDuration);
        }

        /// <summary>
        /// Uses the rev-limiter strength and frequency with the same fixed 500 duration as
        /// PrivateRevLimiter.
        /// </summary>
        void PrivateRevLimiterTest()
        {
            ushort uStrength = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_LIMITER_STRENGTH"].IntValue;
            ushort uFrequency = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["REV_LIMITER_FREQUENCY"].IntValue;
            uint uDuration = 500;

            PrivateTransducerSet(uStrength, uFrequency, uDuration);
        }

        /// <summary>
        /// Unlike the engine and rev-limiter tests, the duration here comes from the ST_DURATION
        /// setting.
        /// </summary>
        void PrivateSuspensionTravelTest()
        {
            ushort uStrength = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ST_STRENGTH"].IntValue;
            ushort uFrequency = (ushort)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ST_FREQUENCY"].IntValue;
            uint uDuration = (uint)PCUiUserControlTabDynamicFfbMenu.ItemSettings["ST_DURATION"].IntValue;

            PrivateTransducerSet(uStrength, uFrequency, uDuration);
        }

        /// <summary>
        /// When the two numbers are equal, Num2 is returned, which has the same value.
        /// </summary>
        int PrivateGetLargerNumber(int Num1, int Num2)
        {
            return (Num1 > Num2) ? Num1 : Num2;
        }
    }
}
