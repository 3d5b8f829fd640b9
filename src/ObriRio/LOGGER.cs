/*
 * Appends timestamped trace lines to one log file, filtered by a bit mask of categories.
 * Initialize reads the mask from the current user's registry, writing the default there when it is
 * absent, forces ERROR on, and opens the writer; until that succeeds Trace drops every line.
 * Initialize, Uninitialize and each write take one lock, so only one thread touches the writer at
 * a time. LevelIncrease and LevelDecrease store each mask change back in the registry, and
 * LogsCollect launches an external collector and traces a launch failure.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ObriRio
{
    /// <summary>
    /// Writes trace lines to %PUBLIC%\VelvaLio Logs\FLControl.log. A line is written when its
    /// level shares a bit with the mask; the mask is kept in the registry under Settings\LogLevel.
    /// Safe to call from any thread, and before Initialize (the line is then dropped).
    /// </summary>
    public static class LOGGER
    {
        /// <summary>
        /// Guards m_Writer for Initialize, Uninitialize and each write in Trace.
        /// </summary>
        private static readonly object m_Lock = new object();
        private static StreamWriter m_Writer = null;
        /// <summary>
        /// Used until Initialize reads the registry, and written to the registry when no entry
        /// exists yet.
        /// </summary>
        private static UInt32 m_Level = LOG_LEVEL.ERROR | LOG_LEVEL.INFO;

        public static void Initialize()
        {
            lock (m_Lock)
            {
                // A second call keeps the open writer and the mask read the first time.
                if (m_Writer != null)
                {
                    return;
                }
                // Starts from the current mask, so this is the value stored when the registry
                // entry is missing.
                int Level = (int)m_Level;
                if (false == PCUtilRegistry.GetRegistryValueCurrentUser(REGISTRY.SUBKEY.SETTINGS, REGISTRY.LOGLEVELKEY, ref Level))
                {
                    PCUtilRegistry.CreateRegistryValueCurrentUser(REGISTRY.SUBKEY.SETTINGS, REGISTRY.LOGLEVELKEY, Level);
                }
                // ERROR is ORed in so a stored mask cannot switch it off; a stored 0x100 becomes
                // 0x80000100.
                m_Level = (UInt32)Level | LOG_LEVEL.ERROR;
                try
                {
                    Directory.CreateDirectory(DIR.LOGFOLDER);
                    // The settings flyout's live log runs TailLog.bat from the log folder.
                    string TailLog = Path.Combine(DIR.LOGFOLDER, "TailLog.bat");
                    if (false == File.Exists(TailLog))
                    {
                        // Copy returns false instead of throwing, so a missing source file does
                        // not stop the log from opening.
                        PCUtilDirectoriesAndFiles.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TailLog.bat"), TailLog, false);
                    }
                    // Appends to any existing log, and AutoFlush pushes each line to disk as it is
                    // written.
                    m_Writer = new StreamWriter(Path.Combine(DIR.LOGFOLDER, FILE.LOGFILENAME), true) { AutoFlush = true };
                }
                catch (Exception)
                {
                    // Any failure leaves logging off, and Trace then discards lines without error.
                    m_Writer = null;
                }
            }
        }

        public static void Uninitialize()
        {
            lock (m_Lock)
            {
                m_Writer?.Dispose();
                m_Writer = null;
            }
        }

        public static void Trace(UInt32 Level, string Message)
        {
            // Every setter keeps ERROR in the mask, so ERROR and ALWAYS lines always pass this
            // test, which runs before the lock is taken.
            if (0 == (Level & m_Level))
            {
                return;
            }
            lock (m_Lock)
            {
                m_Writer?.WriteLine(string.Format(LOG_FORMAT.LINE, DateTime.Now.ToString(LOG_FORMAT.TIMESTAMP), System.Threading.Thread.CurrentThread.ManagedThreadId, Message));
            }
        }

        public static UInt32 LevelGet()
        {
            return m_Level;
        }

        public static void LevelIncrease(UInt32 Level)
        {
            PrivateLevelSet(m_Level | Level);
        }

        public static void LevelDecrease(UInt32 Level)
        {
            // Clears the given bits but puts ERROR back, so LevelDecrease(LOG_LEVEL.ERROR) still
            // leaves ERROR on.
            PrivateLevelSet((m_Level & ~Level) | LOG_LEVEL.ERROR);
        }

        /// <summary>
        /// Runs the event collector batch file shipped in tools\EventViewerScraper.
        /// </summary>
        public static void LogsCollect()
        {
            try
            {
                Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DIR.EVENTSCRAPERFOLDER, FILE.EVENTSCRAPER));
            }
            catch (Exception ex)
            {
                Trace(LOG_LEVEL.ERROR, "LOGGER::LogsCollect | " + ex.Message);
            }
        }

        private static void PrivateLevelSet(UInt32 Level)
        {
            m_Level = Level;
            // Storing the mask lets the next Initialize restore it.
            PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY.SUBKEY.SETTINGS, REGISTRY.LOGLEVELKEY, (int)Level);
        }
    }
}
