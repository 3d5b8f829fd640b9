/*
 * Gives the service thread's wait-handle indexes the same numbers as ObriRio.EventTypes, so a
 * value of either enum names the same event in the other.
 */
using ObriRio;

namespace FeatureControl
{
    public static class Constants
    {
        /// <summary>
        /// Wait-handle indexes of VelvalioServiceThread, numbered as ObriRio.EventTypes. Count is
        /// the array size; the unused index EventPropertiesChanged stays unsignalled.
        /// </summary>
        public enum THREAD_EVENT
        {
            /// <summary>
            /// Each member takes its number from EventTypes, so reordering or inserting EventTypes
            /// values renumbers these indexes as well.
            /// </summary>
            THREAD_EVENT_EXIT = EventTypes.Exit,
            THREAD_EVENT_GAME_DETECTED = EventTypes.EventGameDetected,
            THREAD_EVENT_GAME_REMOVED = EventTypes.EventGameRemoved,
            THREAD_EVENT_GAME_TELEMETRY_DATA_READY = EventTypes.EventTelemetryDataReady,
            THREAD_EVENT_GAME_TELEMETRY_DATA_STOPPED = EventTypes.EventTelemetryDataStopped,
            THREAD_EVENT_WHEEL_ARRIVED = EventTypes.EventWheelArrived,
            THREAD_EVENT_WHEEL_REMOVED = EventTypes.EventWheelRemoved,
            THREAD_EVENT_PEDAL_ARRIVED = EventTypes.EventPedalArrived,
            THREAD_EVENT_PEDAL_REMOVED = EventTypes.EventPedalRemoved,
            THREAD_EVENT_TICK = EventTypes.EventTick,
            THREAD_EVENT_TICK_WORKER = EventTypes.EventWorkerTick,
            /// <summary>
            /// Count equals EventTypes.MaxEvent, so an array sized by it has one slot for every
            /// EventTypes value below MaxEvent, including values with no member here.
            /// </summary>
            THREAD_EVENT_Count = EventTypes.MaxEvent,
        }
    }
}
