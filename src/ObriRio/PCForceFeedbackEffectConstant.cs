/*
 * Wraps one constant-force effect on the SDK's force-feedback interface.
 * PCForceFeedbackInterfaceSet supplies the interface that every device call goes through. Download
 * writes the magnitude into the effect's constant-force block, rebuilds the effect info around it
 * and passes both to EffectDownload. The handle kept in m_EffectConstant is passed in and written
 * back on each download, so Start, Stop, StatusGet and StopAndDestroy act on whatever handle the
 * latest Download left there.
 */
using System;
using EndorFanatecSdkDll;

namespace ObriRio
{
    public class PCForceFeedbackEffectConstant
    {
        private EfsdForceFeedback m_ForceFeedback = null;
        private EfsdForceFeedbackEffect m_EffectConstant = new EfsdForceFeedbackEffect();
        /// <summary>
        /// Magnitude passed to the last Download, recorded whether or not that download succeeded;
        /// -1 until the first call.
        /// </summary>
        public int CurrentMagnitude { get; private set; } = -1;
        /// <summary>
        /// Set true by a Download whose Flag has the START bit or by a successful Start, and set
        /// false only by a Stop that actually stopped a playing effect.
        /// </summary>
        public bool IsStarted { get; private set; } = false;

        public PCForceFeedbackEffectConstant()
        {
        }

        public void Initialize()
        {
            m_EffectConstant.Initialize();
        }

        public void Uninitialize()
        {
            m_EffectConstant.Uninitialize();
        }

        /// <summary>
        /// Until an interface is set, StatusGet returns 0 and Start, Stop and StopAndDestroy return
        /// false without touching the device.
        /// </summary>
        public void PCForceFeedbackInterfaceSet(EfsdForceFeedback ForceFeedback)
        {
            m_ForceFeedback = ForceFeedback;
        }
        
        /// <summary>
        /// Every call reaches the device, even with an unchanged magnitude. The START bit marks the
        /// effect as started before the device is asked, so IsStarted stays true even if
        /// EffectDownload then fails. Returns the SDK status code.
        /// </summary>
        public int Download(int NewMagnitude, uint Flag)
        {            
            if((Flag & EndorFanatecSdkLibAdaptor.DL_FLAG.START) != 0)
            {
                IsStarted = true;
            }

            // The new magnitude goes into the constant-force block that the effect info points to.
            System.Runtime.InteropServices.Marshal.StructureToPtr(new EndorFanatecSdkLibAdaptor.FFB_CONSTANTFORCE { lMagnitude = NewMagnitude }, m_EffectConstant.Constantforce, false);

            m_EffectConstant.EffectInfoCreate(
                uint.MaxValue/*infinite*/, 
                0/*starting delay*/,
                10000,
                IntPtr.Zero,
                0,
                9000/* max value*/,
                0,
                m_EffectConstant.Constantforce,
                (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(EndorFanatecSdkLibAdaptor.FFB_CONSTANTFORCE))
                );

            // The current handle goes in by ref, and the value the SDK writes back is stored below
            // even when the download failed.
            IntPtr Effect = m_EffectConstant.EffectHandle;

            int Status = m_ForceFeedback.EffectDownload(EndorFanatecSdkLibAdaptor.FFB_EFFECT_TYPE.CONSTANT, m_EffectConstant.EffectInfo, Flag, ref Effect);
            if(EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Status)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectConstant::Download EffectDownload Failed! " + Status.ToString());
            }

            m_EffectConstant.EffectHandle = Effect;
            CurrentMagnitude = NewMagnitude;

            return Status;
        }

        /// <summary>
        /// Returns the raw effect status bits. When the query fails, the failure is logged and the
        /// caller gets whatever the SDK left in the variable, which starts at 0.
        /// </summary>
        public UInt32 StatusGet()
        {
            if (m_ForceFeedback == null) return 0;

            UInt32 FFbEffectStatus = 0;
            int Status = m_ForceFeedback.EffectStatus(m_EffectConstant.EffectHandle, ref FFbEffectStatus);

            if(EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Status)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectConstant::StatusGet failed! " + Status.ToString());
            }

            return FFbEffectStatus;
        }

        public bool Start()
        {
            if (m_ForceFeedback == null) return false;

            // Only a status other than PLAYING leads to EffectStart, so Start on a playing effect
            // returns true without a device call. A status of 0 from a failed query counts as not
            // playing.
            if ( EndorFanatecSdkLibAdaptor.FFB_EFFECT_STATUS.PLAYING != StatusGet() )
            {
                int Status = m_ForceFeedback.EffectStart(m_EffectConstant.EffectHandle);
                if ( EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Status)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectConstant::Start EffectStart failed!" + Status.ToString());
                        return false;
                }
                
                IsStarted = true;
            }

            return true;
        }

        public bool Stop()
        {
            if (m_ForceFeedback == null) return false;

            // An effect that is not PLAYING is left alone, and Stop reports success with IsStarted
            // unchanged.
            if (EndorFanatecSdkLibAdaptor.FFB_EFFECT_STATUS.PLAYING == StatusGet())
            {
                int Status = m_ForceFeedback.EffectStop(m_EffectConstant.EffectHandle);
                if( EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Status)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectConstant::Stop EffectStop failed!" + Status.ToString());
                    return false;
                }

                IsStarted = false;
            }

            return true;
        }

        public bool StopAndDestroy()
        {
            if (m_ForceFeedback == null) return false;

            // Destroying needs a successful Stop first; if Stop fails, the effect is kept and
            // false is returned. CurrentMagnitude is not reset here.
            if (!Stop())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectConstant::StopAndDestroy Stop() failed!");
                return false;
            }

            // destroy the effect
            int Status = m_ForceFeedback.EffectDestroy(m_EffectConstant.EffectHandle);
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Status)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCForceFeedbackEffectConstant::StopAndDestroy EffectDestroy failed! " + Status.ToString());

                return false;
            }

            return true;
        }
    }
}
