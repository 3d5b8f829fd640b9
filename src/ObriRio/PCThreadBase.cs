/*
 * Runs a subclass's Run override on its own thread. Start creates the thread and passes this
 * object to it, and the static entry point casts it back and calls the virtual Run. IsRunning and
 * Wait query or join that thread. Subclasses poll m_IsExitRequested to stop.
 */
using System.Threading;

namespace ObriRio
{
    public class PCThreadBase
    {
        private Thread m_Thread;
        /// <summary>
        /// Volatile so that a flag set from another thread is seen by the worker's polling loop
        /// instead of a cached value.
        /// </summary>
        protected volatile bool m_IsExitRequested;

        // Public
        public PCThreadBase()
        {

        }

        public bool Start()
        {
            m_Thread = new Thread(ThreadFunction);
            if (null == m_Thread)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadBase::Start Failed! | m_Thread(" + m_Thread.ToString() + ")");
                return false;
            }

            m_Thread.Start(this);
            return true;
        }

        protected virtual void Run()
        {

        }

        public bool IsRunning()
        {
            return m_Thread != null && m_Thread.IsAlive;
        }

        public bool Wait(int WaitTime = -1)
        {
            if (null == m_Thread)
            {
                return true;
            }
            return m_Thread.Join(WaitTime);
        }

        // Private
        private static void ThreadFunction(object lpvParam)
        {
            PCThreadBase ObriRioThread = (PCThreadBase)lpvParam;
            ObriRioThread.Run();
        }
    }
}
