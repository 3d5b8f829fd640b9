/*
 * Wraps one damper effect on the force-feedback interface, describing it as a conditional block
 * with a zeroed envelope. Download skips the device when the strength is unchanged and no start is
 * requested, and it records a strength only after a successful download. StopAndDestroy resets the
 * recorded strength to -1, so the next Download reaches the device again. The interface must first
 * be set with PCForceFeedbackInterfaceSet, and the handle kept in m_EffectDamper ties each
 * Download to the later Start, Stop, StatusGet and destroy calls.
 */
using System;
using EndorFanatecSdkDll;

namespace ObriRio
{
    public class PCForceFeedbackEffectDamper
    {
        private EndorFanatecSdkDll.EfsdForceFeedback m_ForceFeedback = null;
        EndorFanatecSdkDll.EfsdForceFeedbackEffect m_EffectDamper = new EndorFanatecSdkDll.EfsdForceFeedbackEffect();
        
        /// <summary>
        /// Strength of the last successful Download, and -1 before any download and after
        /// StopAndDestroy. In that state a request of -1 without START matches and is skipped as
        /// unchanged.
        /// </summary>
        public int CurrentDampeningStrength { get; private set; } = -1;
        public bool IsStarted { get; private set; } = false;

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
            // An unchanged strength returns SUCCESS without contacting the device, unless the START
            // flag asks for the effect to be started.
            if (NewDampeningStrength == CurrentDampeningStrength && (Flag & EndorFanatecSdkLibAdaptor.DL_FLAG.START) == 0) return EndorFanatecSdkLibAdaptor.ERROR.SUCCESS;

            if ((Flag & EndorFanatecSdkLibAdaptor.DL_FLAG.START) != 0)
            {
                IsStarted = true;
            }

            // The requested strength fills both slots after the first argument. For a strength of
            // 5000 the call becomes ConditionalCreate(0, 5000, 5000, 10000, 10000, 0).
            m_EffectDamper.EnvelopeCreate(0, 0, 0, 0);
            m_EffectDamper.ConditionalCreate(0, NewDampeningStrength, NewDampeningStrength, 10000, 10000, 0);

            // The effect info points at the envelope and conditional blocks just built and carries
            // the marshalled size of the conditional block.
            m_EffectDamper.EffectInfoCreate(
                uint.MaxValue/*infinite*/,
                0/*starting delay*/,
                10000,
                m_EffectDamper.Envelope,
                0,
                9000/* max value*/,
                0,
                m_EffectDamper.Conditional,
                (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(EndorFanatecSdkLibAdaptor.FFB_CONDITIONAL))
                );

            // The handle goes in by ref, and the value the SDK writes back is stored below
            // whatever the status.
            IntPtr Effect = m_EffectDamper.EffectHandle;

            int Status = m_ForceFeedback.EffectDownload(EndorFanatecSdkLibAdaptor.FFB_EFFECT_TYPE.DAMPER, m_EffectDamper.EffectInfo, Flag, ref Effect);
            if( EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Status)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectDamper::Download EffectDownload Failed! " + Status.ToString());
            }

            m_EffectDamper.EffectHandle = Effect;
            // Recorded only when the download succeeds, so a repeat call with the same strength
            // retries a failed one.
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS == Status)
                CurrentDampeningStrength = NewDampeningStrength;

            return Status;
        }

        /// <summary>
        /// A failed query is not logged here. The caller gets the status the SDK left in the
        /// variable, which starts at 0, and Start treats that value as not playing.
        /// </summary>
        public UInt32 StatusGet()
        {
            if (m_ForceFeedback == null) return 0;

            UInt32 FFbEffectStatus = 0;
            int Status = m_ForceFeedback.EffectStatus(m_EffectDamper.EffectHandle, ref FFbEffectStatus);

            return FFbEffectStatus;
        }

        public bool Start()
        {
            if (m_ForceFeedback == null) return false;

            // EffectStart is called only when the effect is not already PLAYING; otherwise Start
            // returns true with no device call.
            if (EndorFanatecSdkLibAdaptor.FFB_EFFECT_STATUS.PLAYING != StatusGet())
            {
                int Status = m_ForceFeedback.EffectStart(m_EffectDamper.EffectHandle);
                if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Status)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectDamper::Start EffectStart failed!" + Status.ToString());
                    return false;
                }
                
                IsStarted = true;
            }

            return true;
        }

        public bool Stop()
        {
            if (m_ForceFeedback == null) return false;

            // Only a PLAYING effect is stopped; any other status returns true and leaves IsStarted
            // unchanged.
            if (EndorFanatecSdkLibAdaptor.FFB_EFFECT_STATUS.PLAYING == StatusGet())
            {
                int Status = m_ForceFeedback.EffectStop(m_EffectDamper.EffectHandle);
                if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Status)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectDamper::Stop EffectStop failed!" + Status.ToString());
                    return false;
                }

                IsStarted = false;
            }

            return true;
        }

        public bool StopAndDestroy()
        {
            if (m_ForceFeedback == null) return false;

            // Stop must succeed before EffectDestroy runs. If the destroy fails, the recorded
            // strength is kept, so a later Download with the same strength is still skipped.
            if (!Stop())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectDamper::StopAndDestroy Stop() failed!");
                return false;
            }

            // destroy the effect
            int Status = m_ForceFeedback.EffectDestroy(m_EffectDamper.EffectHandle);
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Status)
            {
                return false;
            }

            // The effect is gone, so the next Download creates it again whatever its strength.
            CurrentDampeningStrength = -1;
            return true;
        }
    }
}
