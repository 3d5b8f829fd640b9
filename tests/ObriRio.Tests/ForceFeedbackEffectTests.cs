/*
 * Tests that force-feedback effects pass their values through EfsdForceFeedback to a wheel. The
 * constant test reads the logged download back and checks its magnitude. The damper test checks
 * that a failed download with no wheel, a stop, or a destroy does not block a later download of
 * the same strength.
 */
using System.Linq;
using System.Runtime.InteropServices;
using EndorFanatecSdkDll;
using Xunit;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace ObriRio.Tests
{
    public class ForceFeedbackEffectTests
    {
        [Fact]
        public void ConstantForceDownloadCarriesTheNewMagnitude()
        {
            var ffb = new EfsdForceFeedback();
            ffb.DeviceWheelSet(ITMSetPageThreadTests.Wheel("ConstantWheel"));
            var constant = new PCForceFeedbackEffectConstant();
            constant.Initialize();
            constant.PCForceFeedbackInterfaceSet(ffb);

            Assert.Equal(ERROR.SUCCESS, constant.Download(4200, DL_FLAG.ALLPARAMS | DL_FLAG.START));

            // The last matching command is taken, so earlier constant downloads in the log don't
            // affect the result. Args[1] holds the effect whose type-specific pointer is read back
            // as FFB_CONSTANTFORCE.
            var effect = (FFB_EFFECT)CommandLog.Last(c => c.Name == "EffectForceFeedbackDownload" && (uint)c.Args[0] == FFB_EFFECT_TYPE.CONSTANT).Args[1];
            Assert.Equal(4200, Marshal.PtrToStructure<FFB_CONSTANTFORCE>(effect.pTypeSpecificParams).lMagnitude);
        }

        [Fact]
        public void DamperDownloadIsRedoneAfterAFailureAStopOrADestroy()
        {
            var ffb = new EfsdForceFeedback();
            var damper = new PCForceFeedbackEffectDamper();
            damper.Initialize();
            damper.PCForceFeedbackInterfaceSet(ffb);

            // No wheel yet: the download fails, and the same strength reaches the device later.
            Assert.NotEqual(ERROR.SUCCESS, damper.Download(3000, DL_FLAG.ALLPARAMS));
            ffb.DeviceWheelSet(ITMSetPageThreadTests.Wheel("DamperWheel"));
            Assert.Equal(ERROR.SUCCESS, damper.Download(3000, DL_FLAG.ALLPARAMS));
            Assert.True(damper.Start());

            // Stopped, the same strength with the start flag plays again.
            Assert.True(damper.Stop());
            // The return value is not checked here; the playing status below is the real
            // assertion.
            damper.Download(3000, DL_FLAG.ALLPARAMS | DL_FLAG.START);
            Assert.Equal(FFB_EFFECT_STATUS.PLAYING, damper.StatusGet());

            // Destroyed, the same strength creates the effect again.
            Assert.True(damper.StopAndDestroy());
            // Start succeeding afterwards shows the download recreated the destroyed effect.
            damper.Download(3000, DL_FLAG.ALLPARAMS);
            Assert.True(damper.Start());
        }
    }
}
