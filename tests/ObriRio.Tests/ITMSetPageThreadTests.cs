/*
 * Tests drive an ITMAdapterCPP bound to a wheel that was registered with a zero handle, and read
 * back the page writes recorded in the adaptor's command log. Each test queues pages with
 * ItmPageSet and polls the log until the expected writes appear. The finally blocks call
 * StopPageSetThread so that no writer keeps running into later assertions or later tests.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using DeviceControl;
using EndorFanatecSdkDll;
using Xunit;

namespace ObriRio.Tests
{
    public class ITMSetPageThreadTests
    {
        /// <summary>
        /// Registers one wheel in a new collection under the given name and returns it as the
        /// active wheel. Its ItmInterface handle is the key PagesSent filters the log by.
        /// </summary>
        internal static EfsdDeviceWheel Wheel(string name)
        {
            var devices = new EfsdDeviceCollection();
            devices.Add(IntPtr.Zero, name, EfsdDevice.TYPE.WHEEL);
            return devices.ActiveWheelGet();
        }

        /// <summary>(display, page) of every page write that reached the wheel's ITM handle.</summary>
        static (int, int)[] PagesSent(EfsdDeviceWheel wheel) => EndorFanatecSdkLibAdaptor.CommandLog
            .Where(c => c.Handle == wheel.ItmInterface && c.Name == "ItmPageSet").Select(c => ((int)c.Args[0], (int)c.Args[1])).ToArray();

        /// <summary>
        /// Polls every 20 ms for up to 5 s. The final assert checks the condition again, so a
        /// timeout fails the test instead of passing silently.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000) Thread.Sleep(20);
            Assert.True(done());
        }

        [Fact]
        public void QueuedPagesReachTheWheelInOrderAndStopWhenAsked()
        {
            EfsdDeviceWheel wheel = Wheel("ItmOrderWheel");
            var itm = new ITMAdapterCPP(wheel.ItmInterface, wheel.Properties);
            try
            {
                Assert.True(itm.ItmPageSet(ITMCONST.BASEID, 5));
                Assert.True(itm.ItmPageSet(ITMCONST.GTSWXID, 7));
                // Waits until the base page (display 1) has been written at least twice, which
                // shows it is resent, and the rim page (display 3) has arrived.
                WaitFor(() => PagesSent(wheel).Count(p => p == (1, 5)) >= 2 && PagesSent(wheel).Contains((3, 7)));
                Assert.Equal((1, 5), PagesSent(wheel)[0]);
                // The rim page is written once; the base page is written again on every pass.
                Assert.Equal(1, PagesSent(wheel).Count(p => p == (3, 7)));

                Assert.True(itm.ItmPageSet(ITMCONST.BASEID, 6));
                WaitFor(() => PagesSent(wheel).Contains((1, 6)));
                // Every base write after the first (1, 6) must carry page 6, so the resend has
                // switched to the newest queued page.
                Assert.DoesNotContain((1, 5), PagesSent(wheel).SkipWhile(p => p != (1, 6)));
            }
            finally { itm.StopPageSetThread(); }

            // A count that is unchanged after 300 ms shows that the writes really stopped.
            int sent = PagesSent(wheel).Length;
            Thread.Sleep(300);
            Assert.Equal(sent, PagesSent(wheel).Length);
        }

        [Fact]
        public void BasePageIsNoLongerResentAfterStartupEnds()
        {
            EfsdDeviceWheel wheel = Wheel("ItmStartupWheel");
            var itm = new ITMAdapterCPP(wheel.ItmInterface, wheel.Properties);
            try
            {
                itm.ItmPageSet(ITMCONST.BASEID, 2);
                WaitFor(() => PagesSent(wheel).Length >= 1);
                // The first sleep lets any write already under way land before the count is taken.
                itm.StopSetBaseStartup();
                Thread.Sleep(300);
                int sent = PagesSent(wheel).Length;
                Thread.Sleep(300);
                Assert.Equal(sent, PagesSent(wheel).Length);
            }
            finally { itm.StopPageSetThread(); }
        }
    }
}
