/*
 * Holds the state flags and latest telemetry shared by feature controllers; each virtual event
 * handler sets or clears one flag, and TelemetryDataReady also keeps the newest GTDataInfo.
 */
using System.Threading;
using GameTelemetry;

namespace FeatureControl
{
    public class FeatureControllerBase
    {
        public FeatureControllerBase()
        {

        }

        public virtual void GameDetected()
        {
            _IsGameRunning = true;
        }

        public virtual void GameRemoved()
        {
            _IsGameRunning = false;
        }

        public virtual void TelemetryDataReady(GTDataInfo pCGameTelemetry)
        {
            _IsTelemetryRunning = true;
            // Stores the reference itself; TelemetryDataStopped clears only the flag, so the last
            // data stays readable.
            _TelemetryData = pCGameTelemetry;
        }

        public virtual void TelemetryDataStopped()
        {
            _IsTelemetryRunning = false;
        }

        public virtual void WheelArrived()
        {
            _IsWheelArrived = true;
        }
        public virtual void WheelRemoved()
        {
            _IsWheelArrived = false;
        }


        public virtual void PedalArrived()
        {
            _IsPedalArrived = true;
        }

        public virtual void PedalRemoved()
        {
            _IsPedalArrived = false;
        }

        protected bool _IsGameRunning;
        protected bool _IsTelemetryRunning;
        protected bool _IsWheelArrived;
        protected bool _IsPedalArrived;
        protected Mutex _SyncMutex = new Mutex();
        /// <summary>
        /// Starts as an empty GTDataInfo, so a read before the first TelemetryDataReady does not
        /// get null.
        /// </summary>
        protected GTDataInfo _TelemetryData = new GTDataInfo(new GTData(), null);
    }
}
