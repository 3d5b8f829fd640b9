using ObriRio;

namespace GameTelemetry
{
    /// <summary>
    /// Display units. The callers use three spellings, so each value has equal alias members;
    /// 0/1 match the settings value (1 = mph, gallon, Fahrenheit).
    /// </summary>
    public enum SPEED_UNIT { km_h = 0, kilometers_h = 0, SPEED_UNIT_KPH = 0, miles_h = 1, SPEED_UNIT_MPH = 1 }
    public enum VOLUME_UNIT { l = 0, Liter = 0, VOLUME_UNIT_LITER = 0, gal = 1, Gallon = 1, VOLUME_UNIT_GALLON = 1 }
    public enum TEMPERATURE_UNIT { c = 0, Celcius = 0, TEMPERATURE_UNIT_CELSIUS = 0, Fahrenheit = 1, TEMPERATURE_UNIT_FAHRENHEIT = 1 }

    public static class SpeedUnitConverter
    {
        public static float ValueFromKmh(float Kmh, SPEED_UNIT Unit)
        {
            return Unit == SPEED_UNIT.miles_h ? (float)(Kmh * UNIT_CONVERT.KPH_TO_MPH) : Kmh;
        }
    }

    public static class VolumeUnitConverter
    {
        public static float ValueFromLiter(float Liter, VOLUME_UNIT Unit)
        {
            return Unit == VOLUME_UNIT.Gallon ? (float)(Liter * UNIT_CONVERT.LITER_TO_GALLON) : Liter;
        }
    }

    public static class TemperatureUnitConverter
    {
        public static float ValueFromClecius(float Celsius, TEMPERATURE_UNIT Unit)
        {
            return Unit == TEMPERATURE_UNIT.Fahrenheit ? Celsius * 9.0f / 5.0f + 32.0f : Celsius;
        }
    }

    /// <summary>
    /// Telemetry item ids; same numbering as ObriRio.TelmetryChannel.
    /// </summary>
    public enum GTDataItemIdent
    {
        UNINITIALIZED, WHEELSPIN, WHEELLOCK, ISINPIT, ISPITLIMITERON, ISABSINACTION, ISTCINACTION, ISDRSALLOWED, ISDRSACTIVE,
        ISP2PAVAILABLE, ISP2PACTIVE, ISLIGHTSON, ISRAINLIGHTS, ISFLASHINGLIGHTS, ISINDICATORLEFT, ISINDICATORRIGHT,
        FLAGSALL, FLAGRED, FLAGYELLOW, FLAGBLUE, FLAGGREEN, FLAGWHITE, FLAGORANGE,
    }
}

namespace GameTelemetryLib
{
    /// <summary>
    /// Palette colour index of an RGB LED (same order as COLORIDX).
    /// </summary>
    public enum RGBLedColor { Off = 0, Red = 1, Green = 2, Blue = 3, Yellow = 4, Cyan = 5, Magenta = 6, White = 7 }
}
