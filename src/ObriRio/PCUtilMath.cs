using System;

namespace ObriRio
{
    public static class PCUtilMath
    {
        public static float ConvertCelsiusToFahrenheit(float Celsius)
        {
            return Celsius * 9.0f / 5.0f + 32.0f;
        }

        public static float TwoDecimalFloatRound(float Value)
        {
            return (float)Math.Round(Value, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Cuts off after two decimals without rounding.
        /// </summary>
        public static float TwoDecimalFloat(float Value)
        {
            return (float)(Math.Truncate((double)Value * 100.0) / 100.0);
        }
    }

    public static class PCUtilTelemetry
    {
        /// <summary>
        /// UNKNOWN while no game runs; a detected game the program can't read is NOT_SUPPORTED.
        /// </summary>
        public enum GAME_SUPPORT_TYPE : short
        {
            UNKNOWN = -1,
            NOT_SUPPORTED = 0,
        }
    }

    public enum EGameSupportType : short
    {
        UNSUPPORTED_GAME = 0,
    }

    /// <summary>
    /// Values of the speed and temperature unit settings.
    /// </summary>
    public enum EUnitSpeed
    {
        Kph = 0,
        Mph = 1,
    }

    public enum EUnitTemperature
    {
        Celsius = 0,
        Farenheit = 1,
    }

    /// <summary>
    /// ITM analysis pages as the wheel reports them.
    /// </summary>
    public enum EPageAnalysis
    {
        FORCE_FEEDBACK_AND_MOTOR = 1,
        WHEEL_BASE = 6,
    }

    /// <summary>
    /// Indices into PCThreadVersionChecker's wait handles.
    /// </summary>
    public enum WAIT_OBJECT
    {
        EVENT_THREAD_MUST_RESET = 0,
        EVENT_CHECK_FOR_UPDATES_ON_START = 1,
        EVENT_CHECK_FOR_UPDATES_ON_CLICK = 2,
    }
}
