/*
 * Feeds JSON frames into the shared telemetry store the same way a receiver would: it stores the
 * raw text, stores the decoded dynamic object, then builds a `GTData`. One test compares two
 * frames through `GTDataInfo`; the other reads single fields and change flags straight from the
 * store after both frames.
 */
using System.Web.Helpers;
using GameTelemetry;
using ObriRio;
using Xunit;

namespace ObriRio.Tests
{
    public class GameTelemetryTests
    {
        /// <summary>
        /// Between the two frames, RPM, speed and both flags change, while gear and slip angles
        /// stay the same. Neither frame has `LapNumber`. `IsFlagYellow` is sent as the number 1 or
        /// 0, while the other flags are JSON booleans.
        /// </summary>
        private const string Frame1 = "{\"Major\":11,\"Minor\":1,\"IsInGame\":true,\"RPM\":6500,\"MaxRPM\":8000,\"iGear\":3,\"Gear\":\"3\",\"Speed\":152.5,"
            + "\"IsFlagYellow\":1,\"IsFlagBlue\":false,\"IsPitLimiterOn\":false,\"SlipAngle\":[0.5,-0.25,0,0],\"CarId\":\"Porsche 911 (992)\"}";
        private const string Frame2 = "{\"Major\":11,\"Minor\":1,\"IsInGame\":true,\"RPM\":7100,\"MaxRPM\":8000,\"iGear\":3,\"Gear\":\"3\",\"Speed\":160,"
            + "\"IsFlagYellow\":0,\"IsFlagBlue\":true,\"IsPitLimiterOn\":false,\"SlipAngle\":[0.5,-0.25,0,0],\"CarId\":\"Porsche 911 (992)\"}";

        private static GTData Receive(PCGameTelemetryDataJsonShared Shared, string Json)
        {
            Shared.DataEncoded = Json;
            // Both fields are set from the same text before `GetGameTelemetryData` is called, so
            // the store reads a consistent frame.
            Shared.DataDecoded = System.Web.Helpers.Json.Decode(Json);
            return Shared.GetGameTelemetryData();
        }

        [Fact]
        public void DecodedFrame_GivesValuesAndChangedFlagsAgainstPrevious()
        {
            var Shared = new PCGameTelemetryDataJsonShared();
            GTData Previous = Receive(Shared, Frame1);
            var Info = new GTDataInfo(Receive(Shared, Frame2), Previous);

            Assert.Equal(7100, Info.RPM);
            Assert.Equal(3, Info.iGear);
            Assert.Equal("3", Info.sGear);
            Assert.Equal(160f, Info.SpeedInKMH);
            // Element 1 of the `SlipAngle` array is expected to map to the front-right wheel.
            Assert.Equal(-0.25f, Info.WheelSlipAngleFrontRight);
            Assert.True(Info.IsFlagBlue && !Info.IsFlagYellow && Info.HasIsFlagYellow);
            Assert.True(Info.HasRPMChanged && Info.HasSpeedInKMHChanged);
            Assert.False(Info.HasIGearChanged);
            Assert.False(Info.HasLapNumber || Info.HasLapNumberChanged);
            // With no previous frame, every present value counts as changed.
            Assert.True(new GTDataInfo(Previous, null).HasRPMChanged);
            // 160 km/h divided by about 1.609 gives roughly 99.4 mph, and the cast truncates that
            // to 99.
            Assert.Equal(99, (int)SpeedUnitConverter.ValueFromKmh(Info.SpeedInKMH, SPEED_UNIT.SPEED_UNIT_MPH));
        }

        [Fact]
        public void SharedStore_DataGetAndIsDataChanged()
        {
            var Shared = new PCGameTelemetryDataJsonShared();
            Receive(Shared, Frame1);
            Receive(Shared, Frame2);

            float Speed = 0;
            bool Yellow = true;
            // These start values show which calls overwrite them: `Lap` stays 42 because the
            // frames have no `LapNumber`.
            int Lap = 42;
            object Slip = null;
            Assert.True(Shared.DataGet("Speed", ref Speed) && Speed == 160f);
            Assert.True(Shared.DataGet("IsFlagYellow", ref Yellow) && !Yellow);
            Assert.False(Shared.DataGet("LapNumber", ref Lap));
            Assert.Equal(42, Lap);
            Assert.True(Shared.DataGet("SlipAngle", ref Slip));
            Assert.Equal(-0.25, (double)((dynamic)Slip)[1]);
            Shared.DataGet("IsInGame", out bool InGame);
            Assert.True(InGame);

            // Change flags compare the last two frames. RPM differs and gear does not. `SlipAngle`
            // holds equal values in both frames, so it is not counted as changed, and a missing
            // key reports false.
            Assert.True(Shared.IsDataChanged("RPM"));
            Assert.False(Shared.IsDataChanged("Gear"));
            Assert.False(Shared.IsDataChanged("SlipAngle"));
            Assert.False(Shared.IsDataChanged("LapNumber"));
            // Array values are listed as their elements joined with a comma and a space.
            Assert.Contains(Shared.DataKeyValuePairListGet(), r => r.Key == "SlipAngle" && r.Value == "0.5, -0.25, 0, 0");
        }
    }
}
