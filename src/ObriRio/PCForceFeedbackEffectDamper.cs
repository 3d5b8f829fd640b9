using System.Runtime.InteropServices;
using EndorFanatecSdkDll;

namespace ObriRio
{
    /// <summary>
    /// Wraps one damper effect on the wheel base. PCForceFeedbackInterfaceSet must be called before
    /// Download, which uses the interface without a null check.
    /// </summary>
    public class PCForceFeedbackEffectDamper
    {
        private EfsdForceFeedback m_ForceFeedback;
        private EfsdForceFeedbackEffect m_EffectDamper = new EfsdForceFeedbackEffect();

        public bool IsStarted { get; private set; }

        /// <summary>
        /// The damper/dampening strength value given in the last successful Download() call
        /// </summary>
        public int CurrentDampeningStrength { get; private set; } = -1;    // Invalid value
    

        public PCForceFeedbackEffectDamper()
        {
        }

        public void Initialize()
        {
            m_EffectDamper.Initialize();
        }

        public void Uninitialize()
        {
            m_EffectDamper.Uninitialize();
        }

        public void PCForceFeedbackInterfaceSet(EfsdForceFeedback ForceFeedback)
        {
            m_ForceFeedback = ForceFeedback;
        }

        public int Download(int NewDampeningStrength, uint Flag)
        {
            // An unchanged strength returns SUCCESS without touching the device, unless the START
            // flag asks for the effect to be started. Because the start value is -1, the first
            // call with any real strength always downloads.
            if (NewDampeningStrength == CurrentDampeningStrength && (Flag & EndorFanatecSdkLibAdaptor.DL_FLAG.START) == 0)
                return EndorFanatecSdkLibAdaptor.ERROR.SUCCESS;

            if ((Flag & EndorFanatecSdkLibAdaptor.DL_FLAG.START) != 0)
                IsStarted = true;

            m_EffectDamper.EnvelopeCreate (/* Direction */ 0, /* Delay */ 0, /* OscillationStrength */ 0, /* OscillationSpeed */ 0);
            // The same value is used as both effect strength and dampening strength. Saturation is
            // 10000 in both directions and there is no deadband.
            m_EffectDamper.ConditionalCreate (/* Direction */ 0, /* Effect Strength */ NewDampeningStrength, 
                /* Dampening Strength */ NewDampeningStrength, /* Saturation Positive */ 10000, /* Saturation Negative */ 10000, /* Deadband */ 0);

            // The conditional size is the marshalled size of FFB_CONDITIONAL, so the SDK reads the
            // whole conditional block.
            m_EffectDamper.EffectInfoCreate (/* Duration */ uint.MaxValue, /* Start Delay  */ 0, /* Gain */ 10000, 
                /* Envelope */ m_EffectDamper.Envelope, /* Priority */ 0, /* Trigger Repeat Interval */ 9000, /* Trigger Button ID */ 0, 
                /* Conditional */ m_EffectDamper.Conditional, /* Conditional Size */ (uint) Marshal.SizeOf (typeof (EndorFanatecSdkLibAdaptor.FFB_CONDITIONAL)));

            // The handle goes through a local passed by ref and is written back afterwards, so
            // whatever handle the SDK returns is kept for Start, Stop and StatusGet.
            nint effectHandle = m_EffectDamper.EffectHandle;
            int NewDampeningStrengthResult = m_ForceFeedback.EffectDownload (EndorFanatecSdkLibAdaptor.FFB_EFFECT_TYPE.DAMPER, m_EffectDamper.EffectInfo, Flag, ref effectHandle);
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != NewDampeningStrengthResult)
                LOGGER.Trace (LOG_LEVEL.ERROR, "PCForceFeedbackEffectDamper::Download EffectDownload Failed! " + NewDampeningStrengthResult.ToString());

            // The handle is stored even when the download failed; the strength only on success,
            // so a later call with the same strength retries the download.
            m_EffectDamper.EffectHandle = effectHandle;
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS == NewDampeningStrengthResult)
                CurrentDampeningStrength = NewDampeningStrength;

            return NewDampeningStrengthResult;
        }

        /// <summary>
        /// Returns 0 when no interface is set. The EffectStatus return code is not checked.
        /// </summary>
        public uint StatusGet()
        {
            if (m_ForceFeedback == null)
                return 0;

            uint error_status = 0;
            m_ForceFeedback.EffectStatus(m_EffectDamper.EffectHandle, ref error_status);

            return error_status;
        }

        public bool Start()
        {
            if (m_ForceFeedback == null)
                return false;

            // Only calls EffectStart when the effect is not already playing. An effect that is
            // already playing returns true with no device call.
            if (EndorFanatecSdkLibAdaptor.FFB_EFFECT_STATUS.PLAYING != StatusGet())
            {
                int rc = m_ForceFeedback.EffectStart(m_EffectDamper.EffectHandle);
                if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != rc)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectDamper::Start EffectStart failed!" + rc.ToString());
                    return false;
                }

                IsStarted = true;
            }

            return true;
        }

        /// <summary>
        /// Stops the damper without destroying it.
        /// </summary>
        public bool Stop()
        {
            if (m_ForceFeedback == null)
                return false;

            // Only calls EffectStop while the effect is playing. Otherwise it returns true and
            // IsStarted is left unchanged.
            if (EndorFanatecSdkLibAdaptor.FFB_EFFECT_STATUS.PLAYING == StatusGet())
            {
                int rc = m_ForceFeedback.EffectStop(m_EffectDamper.EffectHandle);
                if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != rc)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectDamper::Stop EffectStop failed!" + rc.ToString());
                    return false;
                }

                IsStarted = false;
            }

            return true;
        }

        /// <summary>
        /// Stops the damper and destroys it.
        /// </summary>
        public bool StopAndDestroy()
        {
            if (m_ForceFeedback == null)
                return false;

            // Destroy runs only after a successful Stop. If Stop fails, the effect stays on the
            // device.
            if (!Stop())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectDamper::StopAndDestroy Stop() failed!");
                return false;
            }

            int EffectDestroyRetVal = m_ForceFeedback.EffectDestroy(m_EffectDamper.EffectHandle);
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != EffectDestroyRetVal)
                return false;

            // The effect is gone, so the next Download creates it again whatever its strength.
            CurrentDampeningStrength = -1;
            return true;
        }
    }
}
