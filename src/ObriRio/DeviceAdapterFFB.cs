/*
 * Manages one damper force-feedback effect on a native FFB interface. SetDampingEffect copies
 * three nested structs into unmanaged memory, downloads the effect, records the returned handle
 * and strength, then frees the structs. Start, Stop, Status and Destroy reuse that stored handle
 * and share the rule that a zero interface means failure. The first successful download starts the
 * effect; later ones update it in place.
 */
using System;
using EndorFanatecSdkDll;

namespace ObriRio
{
    /// Wrapper around the ffb interface
    public class DeviceAdapterFFB : IDeviceAdapterFFB
    {
        /// <summary>
        /// When zero, the status, start, stop, destroy and download calls return failure or
        /// NOT_INITIALIZED without reaching the SDK.
        /// </summary>
        private IntPtr _FFBInterface             = IntPtr.Zero;
        /// <summary>
        /// Begins as 4 bytes of unmanaged memory and is passed by ref to the download. After a
        /// successful download it holds whatever handle the SDK returned.
        /// </summary>
        private IntPtr _pEffectHandle            = IntPtr.Zero;
        /// <summary>
        /// Set after the first successful download and never cleared. It selects UPDATE_ONLY over
        /// START.
        /// </summary>
        private bool   _IsStarted                = false;
        private uint   _EffectHandle             = 0;
        /// <summary>
        /// −1 forces the first SetDampingEffect call to download, whatever strength is requested.
        /// </summary>
        private int    _CurrentDampeningEffect   = -1;

        public DeviceAdapterFFB(IntPtr FFBInterface)
        {
            _FFBInterface = FFBInterface;
            // Four bytes are allocated here; Dispose frees this field.
            _pEffectHandle = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
        }

        /// <summary>
        /// Any exception from FreeHGlobal is swallowed.
        /// </summary>
        protected virtual void Dispose()
        {
            try
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(_pEffectHandle);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Always true, even when the interface pointer is zero.
        /// </summary>
        public bool IsAvailable()
        {
            return true;
        }

        public bool SetDampingEffect(int NewDampingStrenght)
        {
            // Repeating the last successful strength returns true without touching the device. A
            // failed download leaves the cache unchanged, so the same value is retried next time.
            if (_CurrentDampeningEffect == NewDampingStrenght )
            {
                return true;
            }

            // All parameters are always sent; the second flag decides whether this call starts the
            // effect or updates the running one.
            uint        DownloadFlags   = EndorFanatecSdkLibAdaptor.DL_FLAG.ALLPARAMS;
            DownloadFlags              |= _IsStarted ? EndorFanatecSdkLibAdaptor.DL_FLAG.UPDATE_ONLY : EndorFanatecSdkLibAdaptor.DL_FLAG.START;

            /// prepare data for cpp unmanaged sdk, partially automized by c++ managed -> native converter
            /// FFB Envelope Wrapper
            IntPtr pFFBEnvelopeData = IntPtr.Zero;
            // An envelope with every level and time at zero.
            EndorFanatecSdkLibAdaptor.FFB_ENVELOPE FFBEnvelopeData = new EndorFanatecSdkLibAdaptor.FFB_ENVELOPE { dwAttackLevel = 0, dwAttackTime = 0, dwFadeLevel = 0, dwFadeTime = 0 };
            pFFBEnvelopeData        = PtrHelper.IntPtrFromStruct(FFBEnvelopeData);

            /// FFB Damping Wrapper
            IntPtr pFFBDampingFFBConditionalData = IntPtr.Zero;
            // Both directions take the same coefficient, so positive and negative deflection are
            // damped equally.
            EndorFanatecSdkLibAdaptor.FFB_CONDITIONAL FFBDampingFFBConditionalData = new EndorFanatecSdkLibAdaptor.FFB_CONDITIONAL
            {
                lOffset = 0,
                lPositiveCoefficient = NewDampingStrenght,
                lNegativeCoefficient = NewDampingStrenght,
                dwPositiveSaturation = 100000,
                dwNegativeSaturation = 100000,
                lDeadBand = 0
            };
            pFFBDampingFFBConditionalData = PtrHelper.IntPtrFromStruct(FFBDampingFFBConditionalData);

            /// FFB Effect Wrapper
            IntPtr pFFBDampingEffectData = IntPtr.Zero;
            // The effect struct holds raw pointers to the envelope and conditional blocks, so both
            // must stay allocated until the download below returns.
            EndorFanatecSdkLibAdaptor.FFB_EFFECT DampingEffectData = new EndorFanatecSdkLibAdaptor.FFB_EFFECT
            {
                dwDuration = uint.MaxValue,
                dwStartDelay = 0,
                dwGain = 10000,
                pEnvelope = pFFBEnvelopeData,
                dwDirType = 0,
                lDirection0 = 90 * 100,
                lDirection1 = 0,
                pTypeSpecificParams = pFFBDampingFFBConditionalData,
                TypeSpecificParamsSize = PtrHelper.SizeOf<EndorFanatecSdkLibAdaptor.FFB_CONDITIONAL>()
            };
            // Copied last because its fields already contain the other two unmanaged pointers.
            pFFBDampingEffectData = PtrHelper.IntPtrFromStruct(DampingEffectData);



            /// C++ -> C#
            IntPtr pE = _pEffectHandle;

            // The local copy is what the SDK overwrites. The field is updated only on success, so
            // a failed call keeps the previous handle.
            int Error = PrivateEffectDownload(EndorFanatecSdkLibAdaptor.FFB_EFFECT_TYPE.DAMPER, pFFBDampingEffectData, DownloadFlags, ref pE);

            bool Status = false;
            if (Error != EndorFanatecSdkLibAdaptor.ERROR.SUCCESS)
            {
                Status = false;
            }
            else
            {
                Status = true;
                // The handle, started flag and cached strength are committed together, only after
                // the SDK reports success.
                _pEffectHandle          = pE;
                _IsStarted              = true;
                _CurrentDampeningEffect = NewDampingStrenght;
            }

            ///Cleanup
            PtrHelper.FreeIntPtr(pFFBEnvelopeData);
            // These frees, with the envelope free above, run on success and failure alike. They
            // release only the parameter blocks, not the effect handle.
            PtrHelper.FreeIntPtr(pFFBDampingFFBConditionalData);
            PtrHelper.FreeIntPtr(pFFBDampingEffectData);

            return Status;
        }

        public bool EffectStatus(ref uint EffectStatus)
        {
            if (IntPtr.Zero == _FFBInterface)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "In Effect Status: No FFB Interface Provided");
                return false;
            }
            // Fills EffectStatus through the ref argument; its value is left to the SDK when the
            // call fails.
            int Error = EndorFanatecSdkLibAdaptor.EffectForceFeedbackStatus(_FFBInterface, _pEffectHandle, ref EffectStatus);

            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Error)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the stored handle, so it targets the effect from the last successful download.
        /// </summary>
        public bool EffectStart()
        {
            if (IntPtr.Zero == _FFBInterface)
            {
                return false;
            }
            int Error = EndorFanatecSdkLibAdaptor.EffectForceFeedbackStart(_FFBInterface, _pEffectHandle);
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Error)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Stops the effect without changing _IsStarted or the cached strength, so the next
        /// different strength is downloaded as an update.
        /// </summary>
        public bool StopDampingEffect()
        {
            if (IntPtr.Zero == _FFBInterface)
            {
                return false;
            }

            int Error = EndorFanatecSdkLibAdaptor.EffectForceFeedbackStop(_FFBInterface, _pEffectHandle);
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Error)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns NOT_INITIALIZED for a zero interface; otherwise it returns the SDK's error code
        /// unchanged.
        /// </summary>
        int PrivateEffectDownload(UInt32 EffectId, IntPtr EffectInfo, UInt32 Flag, ref IntPtr EffectHandle)
        {
            if (IntPtr.Zero == _FFBInterface)
            {
                return EndorFanatecSdkLibAdaptor.ERROR.NOT_INITIALIZED;
            }

            int currentError = EndorFanatecSdkLibAdaptor.EffectForceFeedbackDownload(_FFBInterface, EffectId, EffectInfo, Flag, ref EffectHandle);
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != currentError)
            {
                return currentError;
            }
            return EndorFanatecSdkLibAdaptor.ERROR.SUCCESS;
        }

        /// <summary>
        /// Leaves _IsStarted and the cached strength as they were after destroying the effect.
        /// </summary>
        public bool EffectDestroy()
        {
            if (IntPtr.Zero == _FFBInterface)
            {
                return false;
            }
            int Error = EndorFanatecSdkLibAdaptor.EffectForceFeedbackDestroy(_FFBInterface, _pEffectHandle);
            if (EndorFanatecSdkLibAdaptor.ERROR.SUCCESS != Error)
            {
                return false;
            }
            return true;
        }

    }
}
