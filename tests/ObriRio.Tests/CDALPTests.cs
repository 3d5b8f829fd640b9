/*
 * Checks how CDALPManager turns the car in a telemetry frame into a profile name from its list.
 * Each test first gives the manager a game version, and ProfileChangeDetect then names the bound
 * profile until ProfileLoaded reports it as loaded. It gives an empty string for a car with no
 * item, for a frame out of game, and for any frame after a game version the manager does not
 * support.
 */
using System.Collections.Generic;
using GameTelemetry;
using ObriRio;
using Xunit;

namespace ObriRio.Tests
{
    public class CDALPTests
    {
        /// <summary>
        /// The frame goes through the JSON decoding path, with version 11.1 and the given car as
        /// CarId.
        /// </summary>
        private static GTDataInfo Frame(string CarId, bool InGame = true)
        {
            var Shared = new PCGameTelemetryDataJsonShared();
            Shared.DataDecoded = System.Web.Helpers.Json.Decode("{\"Major\":11,\"Minor\":1,\"IsInGame\":" + (InGame ? "true" : "false") + ",\"CarId\":\"" + CarId + "\",\"CarIdLong\":\"\"}");
            return new GTDataInfo(Shared.GetGameTelemetryData(), null);
        }

        private static CDALPManager NewManager(int Major, int Minor)
        {
            // EventGameArrived comes before the profile list. Each item pairs a car key with a
            // profile name.
            var Manager = new CDALPManager();
            Manager.EventGameArrived(Major, Minor);
            Manager.SetProfileList(new List<CDALPItem> { new CDALPItem("Porsche911992", "GT3 Cup"), new CDALPItem("BMWM4", "BMW") });
            return Manager;
        }

        [Fact]
        public void BoundCar_PicksItsProfileOnce()
        {
            var Manager = NewManager(11, 1);
            // The frame's car "Porsche 911 (992)" is expected to bind to the item keyed
            // "Porsche911992".
            Assert.True(Manager.EventDataArrived(Frame("Porsche 911 (992)")));
            Assert.Equal("GT3 Cup", Manager.ProfileChangeDetect());
            // After the chosen profile is reported as loaded, the same car yields an empty string,
            // meaning no change.
            Manager.ProfileLoaded("GT3 Cup");
            Assert.Equal("", Manager.ProfileChangeDetect());

            Manager.EventDataArrived(Frame("BMW M4"));
            Assert.Equal("BMW", Manager.ProfileChangeDetect());
        }

        [Fact]
        public void UnboundCarOrNotInGame_PicksNone()
        {
            var Manager = NewManager(11, 1);
            Manager.EventDataArrived(Frame("Ferrari 488"));
            Assert.Equal("", Manager.ProfileChangeDetect());
            // Even a bound car picks nothing when the frame says IsInGame is false.
            Manager.EventDataArrived(Frame("BMW M4", false));
            Assert.Equal("", Manager.ProfileChangeDetect());
        }

        [Fact]
        public void FrameForUnsupportedGame_ChangesNothing()
        {
            // Version 99.0 is not supported, so the frame is rejected and CarId stays empty.
            var Manager = NewManager(99, 0);
            Assert.False(Manager.SupportsGame);
            Assert.False(Manager.EventDataArrived(Frame("BMW M4")));
            Assert.Equal("", Manager.ProfileChangeDetect());
            Assert.Equal("", Manager.CarId);
        }
    }
}
