/*
 * Runs a VelvalioService end to end on the simulated wheel. Running builds the adapters from the
 * wheel's interface handles, starts the service and the SDK event thread, announces the wheel,
 * then sets a profile and a detected game. The tests then push telemetry frames and read what
 * reached the wheel from the shared CommandLog, filtered by handle. The service works on its own
 * threads, so most checks poll through WaitFor rather than asserting at once. Both threads are
 * stopped in a finally block, so a failing assertion does not leave them running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DeviceControl;
using EndorFanatecSdkDll;
using FeatureControl;
using GameTelemetry;
using ObriRio;
using Xunit;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace ObriRio.Tests
{
    /// <summary>
    /// The feature service as PCThreadDeviceWheelMain joins it: adapters built on the simulated wheel,
    /// profiles set through the profile handler, telemetry frames in, SDK commands out.
    /// </summary>
    public class FeatureServiceTests
    {
        /// <summary>
        /// Counter that gives each simulated wheel its own name and device handle. For example, the
        /// first call gives "ServiceWheel1" at 0x7001.
        /// </summary>
        static int s_Wheels;

        /// <summary>A running service with the simulated wheel arrived (as AdapterCollectionFromWheelAndUINotify builds it).</summary>
        static (VelvalioService Service, EfsdDeviceWheel Wheel) Running(FeaturePropertyAggregation Profile)
        {
            var Devices = new EfsdDeviceCollection();
            string Name = "ServiceWheel" + Interlocked.Increment(ref s_Wheels);
            Devices.Add(new IntPtr(0x7000 + s_Wheels), Name, EfsdDevice.TYPE.WHEEL);
            var W = (EfsdDeviceWheel)Devices.DeviceGet(Name);
            // Each adapter gets the matching interface handle of the wheel, so its commands appear
            // in the log under that handle.
            var Adapters = new DeviceAdapterAggregation
            {
                ITM = new ITMAdapterCPP(W.ItmInterface, W.Properties),
                RevLedWheel = new RevLedAdapterCPP(W.LedRevsInterface, W.Properties, false),
                FlagLed = new FlagLedAdapterCPP(W.LedFlagInterface),
                DisplayLed = new DisplayLedAdapterCPP(W.Led7SegmentInterface),
                TuningMenu = new TuningMenuAdapterCPP(W.TuningMenuInterface, W.DeviceObject, W.WheelCommandInterface, W.Properties),
                VibrationWheel = new DeviceAdapterVibrationCPP(W.RumbleWheelInterface),
            };
            var Service = new VelvalioService();
            Service.Construct();
            // A no-op listener is registered here; the last test covers setting a profile with
            // none registered.
            Service.RegisterPropertyChanged(p => { });
            Service.StartVelvalioService();
            Service.StartSDKEventThread();
            // The wheel arrives before the profile is set, and GameDetected comes last.
            Service.WheelArrived(Adapters);
            Service.GetProfileHandler().FeaturePropertySet(Profile);
            Service.GameDetected();
            return (Service, W);
        }

        static GTDataInfo Frame(params (string Name, object Value)[] Values)
        {
            var Data = new GTData();
            // IsInGame is set first, so a later pair can override it. Values not given stay unset
            // in the frame.
            Data.Set("IsInGame", true);
            foreach (var (Name, Value) in Values)
                Data.Set(Name, Value);
            return new GTDataInfo(Data, null);
        }

        /// <summary>
        /// The commands sent on one handle, in the order they were logged.
        /// </summary>
        static List<(string Name, IntPtr Handle, object[] Args)> Log(IntPtr h) => CommandLog.Where(c => c.Handle == h).ToList();

        /// <summary>Per LED, lit or not, as the last submitted strip on the handle.</summary>
        static bool[] Strip(IntPtr h, int Count)
        {
            // Only the last batch counts: the walk runs backward from the last SubmitToDevice to
            // the one before it. With no SubmitToDevice, End is -1, the loop never runs, and every
            // LED reads off.
            var L = Log(h);
            int End = L.FindLastIndex(c => c.Name == "SubmitToDevice");
            var Lit = new bool?[Count];
            for (int i = End - 1; i >= 0 && L[i].Name != "SubmitToDevice"; i--)
            {
                int Led = (int)L[i].Args[0];
                // Walking backward, the first command met for an LED is its latest one in the
                // batch. Later, older entries for that LED are ignored.
                if (Lit[Led] == null)
                    Lit[Led] = L[i].Name != "RevLedSetOff";
            }
            // An LED with no command in the batch counts as off.
            return Lit.Select(x => x == true).ToArray();
        }

        static void WaitFor(Func<bool> Condition)
        {
            // The condition is polled every 20 ms for up to five seconds. It is then asserted once
            // more, so a timeout fails the test.
            var Until = DateTime.UtcNow.AddSeconds(5);
            while (!Condition() && DateTime.UtcNow < Until)
                Thread.Sleep(20);
            Assert.True(Condition());
        }

        [Fact]
        public void TelemetryDrivesRevLedsDisplayItmFlagsAndVibration_AndGameRemovedSwitchesLedsOff()
        {
            var Rev = new RevLedProfile { IsEnabled = true };
            // Nine thresholds from 50 to 90 % in steps of 5, one per rev LED, with a colour for
            // each.
            Rev.RevLedGearDefault.RPMPercentageThreshold = new List<double> { 50, 55, 60, 65, 70, 75, 80, 85, 90 };
            Rev.RevLedGearDefault.ColorPerecentage = LedColorStrip.Create(new[] { 2, 2, 2, 2, 4, 4, 4, 1, 1 });
            var Display = new DisplayLedProfile { IsEnabled = true };
            Display.Gear.Prio = LED_PRIORITY_LEVEL.PRIO_1;
            // The profile holds the display, the default flag LEDs, an enabled ITM, the rev LEDs
            // and vibration, with two sections left null.
            var Profile = new FeaturePropertyAggregation(Display, FlagLedsCreator.CreateDefaulFlagLeds(), new ITMProfile { IsEnabled = true },
                null, null, Rev, new VibrationProfile());
            var (Service, W) = Running(Profile);
            try
            {
                // 6000 of 8000 RPM is 75 %: the LEDs at 50..70 % light, 75 % and above stay off.
                var First = Frame(("RPM", 6000), ("MaxRPM", 8000), ("iGear", 3), ("sGear", " 3"), ("SpeedInKMH", 123f), ("IsFlagYellow", true));
                Service.TelemetryDataReady(First);
                WaitFor(() => Strip(W.LedRevsInterface, 9).SequenceEqual(new[] { true, true, true, true, true, false, false, false, false }));
                // The gear reaches the 7-segment display as a character string that contains "3",
                // coming from sGear " 3".
                WaitFor(() => Log(W.Led7SegmentInterface).Any(c => c.Name == "Led7SegmentSetChar1" && ((string)c.Args[0]).Contains("3")));
                // The wheel reports its ITM page: the service reads what the page shows and sends the speed.
                var PageChanged = (CallbackItmPageChanged)Log(W.ItmInterface).Last(c => c.Name == "ItmParamsChangedEventSubscribe" && c.Args[0] != null).Args[0];
                // The callback the ITM adapter subscribed last is called with page 1, as if the
                // wheel had switched pages.
                PageChanged(1);
                // The frame is resent on each poll, so a frame handled after the page change has
                // taken effect can yield ItmParameterSet for SPEED with 123.
                WaitFor(() => { Service.TelemetryDataReady(First); return Log(W.ItmInterface).Any(c => c.Name == "ItmParameterSet" && (int)c.Args[0] == (int)FS_ITM_PARAM_ID.SPEED && (float)c.Args[1] == 123f); });
                // Yellow flag: all six flag LEDs in the yellow of the default profile.
                WaitFor(() => Strip(W.LedFlagInterface, 6).All(x => x));
                // Yellow shows as the colour arguments at 1 and 2 above zero and at 3 equal to
                // zero.
                Assert.Contains(Log(W.LedFlagInterface), c => c.Name == "FlagLedSetColor1" && (int)c.Args[1] > 0 && (int)c.Args[2] > 0 && (int)c.Args[3] == 0);

                // Below the first threshold every rev LED goes off.
                Service.TelemetryDataReady(Frame(("RPM", 3000), ("MaxRPM", 8000)));
                // 3000 of 8000 RPM is 37.5 %, under the 50 % first threshold.
                WaitFor(() => Strip(W.LedRevsInterface, 9).All(x => !x));

                // Rear wheels 20 km/h faster than the car with a threshold of 10: wheel slip vibrates the rim.
                Service.TelemetryDataReady(Frame(("SpeedInKMH", 50f), ("WheelSpinThreshold", 10f), ("WheelAngularSpeedFrontLeft", 50f),
                    ("WheelAngularSpeedFrontRight", 50f), ("WheelAngularSpeedRearLeft", 70f), ("WheelAngularSpeedRearRight", 70f)));
                // Slip must produce VibrationSetOn with a strength argument above zero.
                WaitFor(() => Log(W.RumbleWheelInterface).Any(c => c.Name == "VibrationSetOn" && (int)c.Args[1] > 0));

                // 7900 of 8000 RPM is 98.75 %, above every threshold, and the red flag lights the
                // flag LEDs again. Both strips must show something lit before GameRemoved.
                Service.TelemetryDataReady(Frame(("RPM", 7900), ("MaxRPM", 8000), ("IsFlagRed", true)));
                WaitFor(() => Strip(W.LedRevsInterface, 9).Any(x => x) && Strip(W.LedFlagInterface, 6).Any(x => x));
                // Removing the game must switch off both the rev and the flag LEDs.
                Service.GameRemoved();
                WaitFor(() => Strip(W.LedRevsInterface, 9).All(x => !x) && Strip(W.LedFlagInterface, 6).All(x => !x));
            }
            finally { Service.StopVelvalioServiceSync(); Service.StopSDKEventHandlerSync(); }
        }

        [Fact]
        public void TuningMenuSectionReachesTheWheel()
        {
            var (Service, W) = Running(new FeaturePropertyAggregation());
            try
            {
                // Only the tuning-menu section is filled in this profile.
                Service.GetProfileHandler().FeaturePropertySet(new FeaturePropertyAggregation(tuningMenuProfile: new FeaturePropertyTuningMenu { CBP = 40, FF = 77 }));
                // Asserted at once, without WaitFor: the test expects this section to be sent
                // before FeaturePropertySet returns. The clutch bite point goes to the wheel
                // command handle.
                Assert.Contains(Log(W.WheelCommandInterface), c => c.Name == "ClutchBitePointSet" && (int)c.Args[0] == 40);
                // FF travels inside the tuning-menu data struct that is logged as the argument of
                // TuningMenuDataSet.
                Assert.Contains(Log(W.TuningMenuInterface), c => c.Name == "TuningMenuDataSet" && ((WelmeniaJalnerioSdkDll.WelmeniaJalnerioSdkLibAdaptor.WHEEL_TUNING_MENU_DATA)c.Args[0]).FF == 77);
            }
            finally { Service.StopVelvalioServiceSync(); Service.StopSDKEventHandlerSync(); }
        }

        [Fact]
        public void ProfileWithoutListenerAndConstantGearWithoutGearDataDoNotThrow()
        {
            // Nothing is registered or started after Construct, so setting a profile must work
            // with no property listener.
            var Service = new VelvalioService();
            Service.Construct();
            Service.GetProfileHandler().FeaturePropertySet(new FeaturePropertyAggregation());

            var Display = new DisplayLedProfile { IsEnabled = true };
            Display.Gear.Prio = LED_PRIORITY_LEVEL.PRIO_0;
            // The frame has RPM but no gear values, so the gear command for a PRIO_0 gear display
            // must come back as PRIO_OFF instead of throwing.
            Assert.Equal(LED_PRIORITY_LEVEL.PRIO_OFF, new FeatureControllerDisplayLED(null).GetGearCmd(Display, Frame(("RPM", 3000))).Prio);
        }
    }
}
