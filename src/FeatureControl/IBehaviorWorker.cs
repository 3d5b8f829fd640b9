namespace FeatureControl
{
    /// <summary>
    /// A worker driven by the service thread: Work on each worker tick, Stop once at exit.
    /// </summary>
    public interface IBehaviorWorker
    {
        void Work(double Time, double DeltaTime);
        void Stop();
    }
}
