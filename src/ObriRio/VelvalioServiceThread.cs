/*
 * Runs on a single thread that handles device, game and telemetry notifications from other
 * threads. Each public method only signals an AutoResetEvent. Run waits on all the events, passes
 * each one to the controller aggregation and then raises a tick, so the controllers tick after
 * every change. A 10 ms timer wakes the loop, and any wakeup runs the worker aggregation once more
 * than 10 ms have passed since its last run. Uninitialize sets the exit flag, stops the timer and
 * signals exit, after which the workers are stopped.
 */
using System;
using System.Linq;
using System.Threading;
using GameTelemetry;
using System.Timers;
using DeviceControl;
using static FeatureControl.Constants;

namespace ObriRio
{
    public class VelvalioServiceThread : PCThreadBase
    {
        /// <summary>
        /// One event per THREAD_EVENT value, indexed by the enum value, so WaitAny's returned index
        /// maps straight back to the event.
        /// </summary>
        AutoResetEvent[] _EventsAll = new AutoResetEvent[(int)THREAD_EVENT.THREAD_EVENT_Count];

        DateTime _StartTime = DateTime.UtcNow;
        DateTime _LastTickTime = DateTime.UtcNow;
        /// <summary>
        /// Worker runs are spaced by this time, not by timer callbacks.
        /// </summary>
        DateTime _LastWorkerTickTime = DateTime.UtcNow;

        FeatureControl.FeatureControllerAggregation _BCControllerCollection;
        FeatureControl.FeatureWorkerAggregation _BCWorkerCollection;
        System.Timers.Timer _WorkerTimer;

        /// <summary>
        /// Written by the caller's thread and read by the loop; if data arrives twice before the
        /// loop wakes, the event is set only once and just the latest data is handed on.
        /// </summary>
        GameTelemetry.GTDataInfo _PCGameTelemetry;

        public VelvalioServiceThread(FeatureControl.FeatureControllerAggregation bcControllerCollection, FeatureControl.FeatureWorkerAggregation bcWorkerCollection)
        {
            _BCControllerCollection = bcControllerCollection;
            _BCWorkerCollection = bcWorkerCollection;
            InitEventHandles();

            // Setting Enabled starts the timer already here, before Initialize.
            _WorkerTimer = new System.Timers.Timer(10d);
            _WorkerTimer.AutoReset = true;
            _WorkerTimer.Elapsed += Timer_Tick;
            _WorkerTimer.Enabled = true;
        }
        void InitEventHandles()
        {
            foreach (int index in Enumerable.Range(0, _EventsAll.Count()))
            {
                _EventsAll[index] = new AutoResetEvent(false);
            }
        }
        /// <summary>
        /// There is no case for this event in Run; it only wakes the loop so the worker-time check
        /// can run.
        /// </summary>
        private void Timer_Tick(object sender, ElapsedEventArgs e)
        {
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_TICK_WORKER].Set();
        }
        public void GameDetected()
        {
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_GAME_DETECTED].Set();
        }
        public void GameRemoved()
        {
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_GAME_REMOVED].Set();
        }
        public void GameTelemetryDataReady(GameTelemetry.GTDataInfo pCGameTelemetry)
        {
            _PCGameTelemetry = pCGameTelemetry;
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_GAME_TELEMETRY_DATA_READY].Set();
        }
        public void GameTelemetryDataStopped()
        {
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_GAME_TELEMETRY_DATA_STOPPED].Set();
        }
        public void EventWheelArrived(DeviceAdapterAggregation deviceAdapterAggregation)
        {
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_WHEEL_ARRIVED].Set();
        }
        public void EventWheelRemoved()
        {
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_WHEEL_REMOVED].Set();
        }
        public void EventPedalArrived(DeviceAdapterAggregation deviceAdapterAggregation)
        {
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_PEDAL_ARRIVED].Set();
        }
        public void EventPedalRemoved()
        {
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_PEDAL_REMOVED].Set();
        }
        /// <summary>
        /// Property changes need no separate handling, only a controller tick.
        /// </summary>
        public void EventWheelPropertiesSet()
        {
            RaiseEventTick();
        }
        private void RaiseEventTick()
        {
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_TICK].Set();
        }
        public void Initialize()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: Initialize");
            // Reset so the first tick's DeltaTime doesn't include the time before Initialize.
            _LastTickTime = DateTime.UtcNow;
            _WorkerTimer.Start();
        }
        public void Uninitialize()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: Uninitialize");
            // The flag is set before the exit event, so the loop stops even if it wakes for a
            // different event first.
            m_IsExitRequested = true;
            _WorkerTimer.Stop();
            _EventsAll[(int)THREAD_EVENT.THREAD_EVENT_EXIT].Set();
        }
        protected override void Run()
        {
            DateTime TimeNow;
            double DeltaTime;
            double AbsoluteTimeMsecs;
            int eventIndex;
            while (!m_IsExitRequested)
            {
                // When several events are set, WaitAny returns the lowest index and resets only
                // that event, so the others are handled on later passes.
                eventIndex = WaitHandle.WaitAny(_EventsAll);
                TimeNow = DateTime.UtcNow;
                // DeltaTime is seconds since the last controller tick, because _LastTickTime
                // changes only in the TICK case; the worker receives the same value.
                DeltaTime = (TimeNow - _LastTickTime).TotalSeconds;
                AbsoluteTimeMsecs = (TimeNow - _StartTime).TotalSeconds;
                if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_EXIT){
                    LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: Exit");
                    break;
                }
                else if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_GAME_DETECTED)
                {
            LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: GameDetected");
                    _BCControllerCollection.EventGameDetected();
                    // The tick is raised on this same thread, so Tick runs on a following pass,
                    // and several changes before it lead to one tick.
                    RaiseEventTick();
                }
                else if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_GAME_REMOVED)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: Game Removed");
                    _BCControllerCollection.EventGameRemoved();
                    RaiseEventTick();
                }
                else if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_GAME_TELEMETRY_DATA_READY)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: Telemetry Data Ready");
                    _BCControllerCollection.EventTelemetryDataReady(_PCGameTelemetry);
                    RaiseEventTick();
                }
                else if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_GAME_TELEMETRY_DATA_STOPPED)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: TelemetryData Stopped");
                    _BCControllerCollection.EventTelemetryDataStopped();
                    RaiseEventTick();
                }
                else if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_WHEEL_ARRIVED)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: Wheel Arrived");
                    _BCControllerCollection.EventWheelArrived();
                    RaiseEventTick();
                }
                else if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_WHEEL_REMOVED)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: Wheel Removed");
                    _BCControllerCollection.EventWheelRemoved();
                    RaiseEventTick();
                }
                else if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_PEDAL_ARRIVED)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: Wheel Arrived");
                    _BCControllerCollection.EventPedalArrived();
                    RaiseEventTick();
                }
                else if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_PEDAL_REMOVED)
                {
                    LOGGER.Trace(LOG_LEVEL.THREAD_BEHAVIOR, "[VelvalioServiceThread]: Wheel Removed");
                    _BCControllerCollection.EventPedalRemoved();
                    RaiseEventTick();
                }
                else if (eventIndex == (int)THREAD_EVENT.THREAD_EVENT_TICK)
                {
                    // _LastTickTime is updated only after Tick, so the next DeltaTime covers the
                    // time since this tick.
                    _BCControllerCollection.Tick(_LastTickTime.Millisecond, AbsoluteTimeMsecs, DeltaTime);
                    _LastTickTime = TimeNow;
                }
                // This check runs after every wakeup except exit; for example, a device event 4 ms
                // after the last worker run doesn't run the workers, but the next timer wakeup
                // does.
                if ((TimeNow - _LastWorkerTickTime).TotalMilliseconds > 10d)
                {   /// Tick Worker thread
                    _LastWorkerTickTime = TimeNow;
                    _BCWorkerCollection.Work(AbsoluteTimeMsecs, DeltaTime);
                }
            }
            // Reached by the exit break or once the flag is seen, so the workers are stopped on
            // this thread after the last Work call.
            _BCWorkerCollection.Stop();
        }
    }
}
