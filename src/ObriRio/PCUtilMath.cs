namespace ObriRio
{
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
