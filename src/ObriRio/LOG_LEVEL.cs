using System;

namespace ObriRio
{
    /// <summary>
    /// Trace categories, one bit each, tested against the logger's mask. The logging filter flyout
    /// reads them as x:Static tags and round-trips them through their text, so they are numbers.
    /// ERROR has no checkbox and stays on; ALWAYS matches every category.
    /// </summary>
    public struct LOG_LEVEL
    {
        public const UInt32 THREAD_DEVICE_WHEEL = 1u << 0;
        public const UInt32 THREAD_GAME_TELEMETRY = 1u << 1;
        public const UInt32 THREAD_GAME_DETECTOR = 1u << 2;
        public const UInt32 THREAD_NET_GAME_TELEMETRY = 1u << 3;
        public const UInt32 THREAD_NET_LISTENER = 1u << 4;
        public const UInt32 THREAD_NET_RECEIVER = 1u << 5;
        public const UInt32 THREAD_NET_TRANSMITTER = 1u << 6;
        public const UInt32 CLIENT_CONNECTION_MANAGER = 1u << 7;
        public const UInt32 UI_LISTBOX_GAMES = 1u << 8;
        public const UInt32 XML = 1u << 9;
        public const UInt32 REGISTRY = 1u << 10;
        public const UInt32 DIRECTORY = 1u << 11;
        public const UInt32 STEAM_GAMES = 1u << 12;
        public const UInt32 INFO = 1u << 13;
        public const UInt32 THREAD_BEHAVIOR = 1u << 14;
        public const UInt32 ITM = 1u << 15;
        public const UInt32 CDALP = 1u << 16;
        public const UInt32 ERROR = 1u << 31;
        public const UInt32 ALWAYS = UInt32.MaxValue;
    }

    /// <summary>
    /// Layout of one line in the log file.
    /// </summary>
    public static class LOG_FORMAT
    {
        public const string TIMESTAMP = "yyyy-MM-dd HH:mm:ss.fff";
        public const string LINE = "{0} [{1,3}] {2}";
    }
}
