/*
 * Polls running processes once a second on a worker thread, in one of two modes chosen before
 * starting: waiting for any configured game executable to appear, or waiting for a known one to
 * disappear. Starting either mode reloads the game configuration into a flat list of executable
 * names, then the base thread calls Run, which dispatches to the chosen loop. When a loop succeeds
 * it updates the main menu banner and signals an AutoResetEvent that other threads wait on. An
 * exit request ends either loop between polls without signalling.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;

namespace ObriRio
{
    class PCThreadGameDetector : PCThreadBase
    {
        private List<String> m_GameExeNameList = null;
        private PCXmlFileGameConfig m_XmlGameConfig = null;
        /// <summary>
        /// Set by the StartDetect methods before Start, so the worker reads it after the thread
        /// begins; true selects DetectStart and false selects DetectQuit.
        /// </summary>
        private bool m_IsDetectingGameLaunch;
        /// <summary>
        /// Filled by DetectStart with the first matching list entry, or set through GameExeName;
        /// DetectQuit watches this name, so it must be set before StartDetectGameQuit.
        /// </summary>
        private String m_GameExeName;

        private AutoResetEvent m_EventGameDetected = new AutoResetEvent(false);
        private AutoResetEvent m_EventGameStopped = new AutoResetEvent(false);

        public AutoResetEvent EventGameDetected
        {
            get { return m_EventGameDetected; }
            set { m_EventGameDetected = value; }
        }

        public AutoResetEvent EventGameStopped
        {
            get { return m_EventGameStopped; }
            set { m_EventGameStopped = value; }
        }

        public String GameExeName
        {
            get { return m_GameExeName; }
            set { m_GameExeName = value; }
        }

        public PCThreadGameDetector()
        {

        }

        public bool StartDetectGameLaunch()
        {
            if (!PrivateInitialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadGameDetector::Start | PrivateInitialize() Failed!");
                return false;
            }

            m_IsDetectingGameLaunch = true;
            return Start();
        }

        public bool StartDetectGameQuit()
        {
            if (!PrivateInitialize())
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadGameDetector::Start | PrivateInitialize() Failed!");
                return false;
            }

            m_IsDetectingGameLaunch = false;
            return Start();
        }

        protected override void Run()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_DETECTOR, "PCThreadGameDetector::Run | START!");

            if (m_IsDetectingGameLaunch)
            {
                DetectStart();
            }
            else
            {
                DetectQuit();
            }

            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_DETECTOR, "PCThreadGameDetector::Run | EXIT!");
        }

        public void RequestExit()
        {
            m_IsExitRequested = true;
        }

        public void CloseEvents()
        {
            // The stopped event is set before it is closed, so a thread blocked on it is released
            // rather than left waiting.
            m_EventGameDetected.Close();
            m_EventGameStopped.Set();
            m_EventGameStopped.Close();
        }

        private void DetectStart()
        {
            // Exit is checked only between scans, so a request can take up to about a second plus
            // one full scan to take effect.
            while (!PrivateFindGameFromList())
            {
                if (m_IsExitRequested)
                {
                    return;
                }
                Thread.Sleep(1000);
            }

            // The detected event is signalled only if the banner update reports success; otherwise
            // the thread ends with no signal.
            if (PCUiUserControlTabMainMenu.Instance.GameBannerSet(m_GameExeName))
            {
                m_EventGameDetected.Set();
            }
        }

        private void DetectQuit()
        {
            while (PrivateFindGame(m_GameExeName))
            {
                LOGGER.Trace(LOG_LEVEL.THREAD_GAME_DETECTOR, "PCThreadGameDetector::DetectQuit | Game Still Running (" + m_GameExeName + ")");
                if (m_IsExitRequested)
                {
                    return;
                }
                Thread.Sleep(1000);
            }

            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_DETECTOR, "PCThreadGameDetector::DetectQuit | Game Exited (" + m_GameExeName + ")");
            // An empty name clears the banner before the stopped event is signalled.
            PCUiUserControlTabMainMenu.Instance.GameBannerSet("");
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_DETECTOR, "PCThreadGameDetector::DetectQuit | Changed Title " + PCUiUserControlTabMainMenu.Instance.GameBannerTitle);
            m_EventGameStopped.Set();
        }

        // Private
        private bool PrivateInitialize()
        {
            m_XmlGameConfig = new PCXmlFileGameConfig();
            m_XmlGameConfig.Initialize();

            m_GameExeNameList = new List<string>();

            // Only entries flagged in IsSteamInstalledList or IsLaunchViaExeList contribute names;
            // a game with several executable names adds all of them, in config order.
            for (int GameIndex = 0; GameIndex < m_XmlGameConfig.Count; GameIndex++)
            {
                bool IsSteam = m_XmlGameConfig.IsSteamInstalledList[GameIndex];
                bool IsLaunchViaExe = m_XmlGameConfig.IsLaunchViaExeList[GameIndex];

                if (IsSteam || IsLaunchViaExe)
                {
                    List<String> GameExeNameList = m_XmlGameConfig.ExeNameListList[GameIndex];
                    foreach (String GameExeName in GameExeNameList)
                    {
                        m_GameExeNameList.Add(GameExeName);
                    }
                }
            }

            return true;
        }

        private bool PrivateFindGameFromList()
        {
            // List order sets priority: when two listed games run at once, the one earlier in the
            // list is reported.
            for (int GameIndex = 0; GameIndex < m_GameExeNameList.Count; GameIndex++)
            {
                if (PrivateFindGame(m_GameExeNameList[GameIndex]))
                {
                    m_GameExeName = m_GameExeNameList[GameIndex];
                    return true;
                }
            }

            return false;
        }

        private bool PrivateFindGame(String Game)
        {
            // Process names carry no folder or extension, so "C:\Games\run.exe" is reduced to
            // "run" before the lookup, and any running process with that name counts as a match.
            if (Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Game)).Length != 0)
            {
                return true;
            }

            return false;
        }
    }
}
