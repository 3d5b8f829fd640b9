/*
 * Watches for configured game executables through a native extractor DLL and, while one runs,
 * turns the DLL's JSON telemetry into typed data and events for the UI. The native callbacks only
 * copy their arguments into fields and signal one of the AutoResetEvents; the loop in Run handles
 * every event on the worker thread. A session runs from launch detection, through extraction start
 * and stop detection for that exe, then telemetry frames, to a stop that re-arms launch detection.
 * Start(shared) has to run after construction, because it loads the exe list and arms launch
 * detection before calling the base Start.
 */
using System;
using System.Collections.Generic;
using System.Web.Helpers;
using System.Windows;

namespace ObriRio
{
    public class PCThreadGameTelemetry : PCThreadBase
    {
        public delegate void DelegateGameAvailability(int MajorId, int MinorId);
        public delegate void DelegateGameTelemetry();
        public delegate void DelegateGameTelemetry2(GameTelemetry.GTDataInfo pCGameTelemetry);

        /// <summary>
        /// These are raised from the worker thread inside Run, not from the UI thread. GameRemoved
        /// and GameGeitDetected are always called with 0, 0.
        /// </summary>
        public DelegateGameAvailability GameDetected { get; set; }
        public DelegateGameAvailability GameRemoved { get; set; }
        public DelegateGameAvailability GameGeitDetected { get; set; }
        public DelegateGameTelemetry GameTelemetryReady { get; set; }
        public DelegateGameTelemetry GameTelemetryStopped { get; set; }
        public DelegateGameTelemetry2 GameTelemetry2Ready { get; set; }

        //Game detection functions
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate void CallbackGameDetectorStringParam(
       [System.Runtime.InteropServices.Out]
          [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
       string TelemetryData
     );
        /// <summary>
        /// Size must equal the array length; the callback later receives the name of whichever
        /// listed exe was seen.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllGameLaunchDetectStart", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void GteDllGameLaunchDetectStart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.LPWStr)] string[] GameExeList, int Size, CallbackGameDetectorStringParam CbGameLaunchDetected);

        /// <summary>
        /// Arms detection for the exit of one exe; Run calls it after handling a launch, and
        /// PrivateResetGameDetection calls it while a game is running.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllGameStopDetectStart", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void GteDllGameStopDetectStart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string GameExeName, CallbackGameDetectorStringParam CbGameStopDetected);

        /// <summary>
        /// Called before the exe list is rebuilt in PrivateResetGameDetection, and on exit.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllGameDetectorExit", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void GteDllGameDetectorExit();

        //GameTelemetryExtractor.dll functions
        [System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllInitialize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void GteDllInitialize();

        [System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllUninitialize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void GteDllUninitialize();

        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate void CallbackGameTelemetryStringParam(
       [System.Runtime.InteropServices.Out]
          [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
       string TelemetryData,
       int ProcessInterval
     );
        /// <summary>
        /// The return value is marshaled as one byte (I1) rather than the default four-byte Win32
        /// BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllExtractStart", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        public static extern bool GteDllExtractStart(
                                      int MajorId,
                                      int MinorId,
                                      CallbackGameTelemetryStringParam CbTelemetryExtracted
                                    );

        [System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllExtractStop", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void GteDllExtractStop();

        /// <summary>
        /// Assigned by Start(shared); the telemetry branch of Run writes each frame into it and
        /// reads typed data back out.
        /// </summary>
        private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;
        private PCThreadGameDetector m_ThreadGameDetector = new PCThreadGameDetector();
        private PCXmlFileGameConfig m_XmlGameConfig = new PCXmlFileGameConfig();

        /// <summary>
        /// The slot order is the dispatch index in Run. WaitAny reports the lowest signaled index,
        /// so exit beats stop, which in turn beats a pending extraction retry.
        /// </summary>
        private System.Threading.WaitHandle[] m_EventsAll = new System.Threading.WaitHandle[6];
        private System.Threading.AutoResetEvent m_EventExit = new System.Threading.AutoResetEvent(false);

        /// <summary>
        /// Holding the marshaled delegates in fields keeps them reachable for the life of this
        /// object; a delegate created inline at the call could be collected while the DLL still
        /// holds its function pointer.
        /// </summary>
        private CallbackGameDetectorStringParam m_CallbackGameLaunchDetected;
        private CallbackGameDetectorStringParam m_CallbackGameStopDetected;
        private CallbackGameTelemetryStringParam m_CallbackTelemetryExtracted;
        private System.Threading.AutoResetEvent m_EventGameLaunchDetected = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent m_EventGameStopDetected = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent m_EventResetGameDetection = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent m_ExtractStartDLL = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent m_EventTelemetryReady = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// Set when Run handles a launch and cleared when it handles a stop; the extraction retry
        /// and PrivateExtractStartDll both check it.
        /// </summary>
        private bool m_IsGameRunning;
        /// <summary>
        /// Written by the launch callback on the DLL's thread and read later by the worker thread
        /// for config lookups and stop detection.
        /// </summary>
        private string m_GameRunningExeName;
        /// <summary>
        /// True only while GteDllExtractStart has succeeded. It decides whether stop handling calls
        /// GteDllExtractStop and whether exit tears the DLL down.
        /// </summary>
        private bool m_IsInitialized;
        /// <summary>
        /// Starts as an empty frame so the first GTDataInfo has something to compare against.
        /// </summary>
        private GameTelemetry.GTData Previos = new GameTelemetry.GTData();
        private int m_ProcessInterval;
        /// <summary>
        /// Overwritten by each telemetry callback. If two frames arrive before the worker wakes,
        /// the auto-reset event fires once and only the latest string is decoded.
        /// </summary>
        private string m_JSONDataEncoded;
        private object m_Lock = new object();
        /// <summary>
        /// Every exe name from the game config, plus GEIT.exe at the end; rebuilt by Start(shared)
        /// and by a detection reset.
        /// </summary>
        private List<string> m_GameExeNameList = new List<string>();
        public PCThreadGameTelemetry()
        {
            // These positions must match the index checks in Run.
            m_EventsAll[0] = m_EventExit;
            m_EventsAll[1] = m_EventGameLaunchDetected;
            m_EventsAll[2] = m_EventGameStopDetected;
            m_EventsAll[3] = m_EventResetGameDetection;
            m_EventsAll[4] = m_ExtractStartDLL;
            m_EventsAll[5] = m_EventTelemetryReady;


            // The UI click only signals an event, so the reset itself runs on the worker thread.
            PCUiUserControlListboxGames.Instance.LaunchViaExeClicked += LaunchViaExeClicked;
            m_CallbackGameLaunchDetected = new CallbackGameDetectorStringParam(PrivateDelegateGameLaunchDetected);
            m_CallbackGameStopDetected = new CallbackGameDetectorStringParam(PrivateDelegateGameStopDetected);
            m_CallbackTelemetryExtracted = new CallbackGameTelemetryStringParam(PrivateDelegateTelemetryExtracted);
            // The only GteDllInitialize call; the matching GteDllUninitialize happens solely in
            // the exit branch when extraction was active.
            GteDllInitialize();
        }
        /// <summary>
        /// Loads the config, gathers every exe name of every game into one flat list, and starts
        /// native launch detection before the worker begins. A detection arriving first is not
        /// lost, since an AutoResetEvent stays signaled until a wait consumes it.
        /// </summary>
        public bool Start(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
            PCUiUserControlFlyoutTelemetryFeed.Instance.Initialize(TelemetryDataJsonShared);
            m_XmlGameConfig.Initialize();
            m_GameExeNameList.Clear();
            for (int i = 0; i < m_XmlGameConfig.Count; i++)
            {
                foreach (String ExeName in m_XmlGameConfig.ExeNameListList[i])
                {
                    m_GameExeNameList.Add(ExeName);
                }
            }
            // Appended after the config names so GEIT is watched even when no config entry lists
            // it.
            m_GameExeNameList.Add("GEIT.exe");
            GteDllGameLaunchDetectStart(m_GameExeNameList.ToArray(), m_GameExeNameList.Count, m_CallbackGameLaunchDetected);
            return Start();
        }
        protected override void Run()
        {
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "PCThreadGameTelemetry::Run | START!\n");
            while (true)
            {
                int index = System.Threading.WaitHandle.WaitAny(m_EventsAll);
                if (0 == index)
                {
                    // When extraction never started, exit leaves the loop without calling the
                    // detector, extractor or uninitialize entry points.
                    if (false == m_IsInitialized)
                        break;

                    GteDllGameDetectorExit();
                    GteDllExtractStop();
                    GteDllUninitialize();
                    m_IsInitialized = false;
                    PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Hidden;
                    PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Hidden;
                    break;
                }
                else if (1 == index)
                {
                    // Marked running before any extraction attempt, since PrivateExtractStartDll
                    // refuses to start otherwise.
                    m_IsGameRunning = true;
                    if (PrivateIsGEITRunning(m_GameRunningExeName))
                    {
                        GameGeitDetected(0, 0);
                        m_ExtractStartDLL.Set();
                    }
                    else
                    {
                        int GameIndex = m_XmlGameConfig.GameIndexGet("exe", m_GameRunningExeName);
                        int MajorId = m_XmlGameConfig.MajorIdList[GameIndex];
                        int MinorId = m_XmlGameConfig.MinorIdList[GameIndex];
                        GameDetected(MajorId, MinorId);
                        // Unsupported games still raise GameDetected and get stop detection, but
                        // extraction is never requested for them.
                        if (true == m_XmlGameConfig.IsSupportedList[GameIndex])
                        {
                            m_ExtractStartDLL.Set();
                        }
                        LOGGER.Trace(LOG_LEVEL.ALWAYS, "==========================Game Detected==========================");
                        LOGGER.Trace(LOG_LEVEL.ALWAYS, m_XmlGameConfig.TitleList[GameIndex] + "[" + m_GameRunningExeName + "]");
                        LOGGER.Trace(LOG_LEVEL.ALWAYS, "=================================================================");
                    }
                    PCUiUserControlListboxGames.Instance.IsGameDetected = true;
                    // Launch detection is not re-armed until this exe's stop is reported.
                    GteDllGameStopDetectStart(m_GameRunningExeName, m_CallbackGameStopDetected);
                }
                else if (2 == index)
                {
                    PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Hidden;
                    PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Hidden;
                    PCUiUserControlTabMainMenu.Instance.TelemtryDataSendInterval = "---";
                    // Extraction is only stopped if its start succeeded.
                    if (m_IsInitialized)
                    {
                        GteDllExtractStop();
                    }
                    m_IsInitialized = false;
                    GameRemoved(0, 0);
                    m_IsGameRunning = false;
                    int GameIndex = m_XmlGameConfig.GameIndexGet("exe", m_GameRunningExeName);
                    LOGGER.Trace(LOG_LEVEL.ALWAYS, "==========================Game Removed===========================");
                    LOGGER.Trace(LOG_LEVEL.ALWAYS, (0 > GameIndex ? "" : m_XmlGameConfig.TitleList[GameIndex]) + "[" + m_GameRunningExeName + "]");
                    LOGGER.Trace(LOG_LEVEL.ALWAYS, "=================================================================");
                    PCUiUserControlListboxGames.Instance.IsGameDetected = false;
                    // Re-arms launch detection with the list as last built by Start(shared) or by
                    // a reset.
                    GteDllGameLaunchDetectStart(m_GameExeNameList.ToArray(), m_GameExeNameList.Count, m_CallbackGameLaunchDetected);
                }
                else if (3 == index)
                {
                    PrivateResetGameDetection();
                }
                else if (4 == index)
                {
                    if (PrivateIsGEITRunning(m_GameRunningExeName))
                    {
                        // GEIT uses the fixed ids 99 and 0. Unlike the game branch below, a
                        // failure here is not retried.
                        m_IsInitialized = GteDllExtractStart(99 /*GEIT*/, 0, m_CallbackTelemetryExtracted);
                    }
                    else
                    {
                        int GameIndex = m_XmlGameConfig.GameIndexGet("exe", m_GameRunningExeName);
                        // Covers an exe not found in the config (negative index) and an empty
                        // config.
                        if ((0 > GameIndex)
                          || (0 == m_XmlGameConfig.MajorIdList.Count))
                        {
                            LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadGameTelemetry::Run failed! 0 > GameIndex || 0 == XmlGameConfig.MajorIdList.Count");
                            // Re-signaling makes the next WaitAny return here again straight away.
                            m_ExtractStartDLL.Set();
                        }
                        else
                        {
                            int MajorId = m_XmlGameConfig.MajorIdList[GameIndex];
                            int MinorId = m_XmlGameConfig.MinorIdList[GameIndex];
                            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "PCThreadGameTelemetry::Run | MajorId: " + MajorId.ToString() + " MinorId: " + MinorId.ToString());
                            m_IsInitialized = PrivateExtractStartDll(MajorId, MinorId);
                            if (false == m_IsInitialized)
                            {
                                // Retry trace: extraction fails, so the thread sleeps 1000 ms and
                                // re-signals. If the stop event fired meanwhile, WaitAny returns
                                // index 2 first and clears m_IsGameRunning. The retry that follows
                                // then gets false from PrivateExtractStartDll and does not
                                // re-signal, which ends the retries.
                                if (m_IsGameRunning == true)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                    m_ExtractStartDLL.Set();
                                }
                            }
                        }
                    }
                }
                else if (5 == index)
                {

                    //--- Decode the Json Data
                    try
                    {
                        // A non-null result counts as a live frame. A null result is treated as
                        // telemetry having stopped.
                        dynamic DecodedData = Json.Decode(m_JSONDataEncoded);
                        if (DecodedData != null)
                        {
                            m_TelemetryDataJsonShared.DataEncoded = m_JSONDataEncoded;
                            m_TelemetryDataJsonShared.DataDecoded = DecodedData;
                            // The warning is only flipped when its state changes; it was shown by
                            // PrivateExtractStartDll before extraction began.
                            if (PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility == Visibility.Visible)
                            {
                                PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Hidden;
                                PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Hidden;
                            }
                            PCUiUserControlTabMainMenu.Instance.TelemtryDataSendInterval = m_ProcessInterval.ToString() + " ms";
                            GameTelemetry.GTData _GTData = m_TelemetryDataJsonShared.GetGameTelemetryData();
                            // Pairs the current frame with the previous one, then keeps the
                            // current frame so the next pairing compares against it.
                            GameTelemetry.GTDataInfo _GTDataInfo = new GameTelemetry.GTDataInfo(_GTData, Previos);
                            Previos = _GTData;
                            // The typed event fires before the parameterless one.
                            GameTelemetry2Ready(_GTDataInfo);
                            GameTelemetryReady();
                        }
                        else
                        {
                            if (PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility == Visibility.Hidden)
                            {
                                PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Visible;
                                PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Visible;
                                PCUiUserControlTabMainMenu.Instance.TelemtryDataSendInterval = "---";
                            }
                            GameTelemetryStopped();
                        }
                        // Reached on both the non-null and null paths; only an exception skips it.
                        LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "PCThreadGameTelemetry::Run | Json.Decode() SUCCESS!");
                    }
                    catch (System.Exception e)
                    {
                        LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "PCThreadGameTelemetry::Run | Json.Decode() Failed!" + e.Message.ToString());
                        LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadGameTelemetry::Run | Json.Decode() Failed!" + e.Message.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Signals the exit slot, which WaitAny gives priority over every other pending event.
        /// </summary>
        public void RequestExit(bool CleanUp = false)
        {
            m_IsExitRequested = true;
            m_EventExit.Set();
        }
        private void LaunchViaExeClicked()
        {
            m_EventResetGameDetection.Set();
        }
        /// <summary>
        /// Returns false without touching the DLL when no game is running. Otherwise it shows the
        /// telemetry warning until the first good frame arrives, and on a failed start calls
        /// GteDllExtractStop before returning false.
        /// </summary>
        private bool PrivateExtractStartDll(int MajorId, int MinorId)
        {
            if (false == m_IsGameRunning)
            {
                return false;
            }
            PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Visible;
            PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Visible;
            if (false == GteDllExtractStart(MajorId, MinorId, m_CallbackTelemetryExtracted))
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadGameTelemetry::PrivateInitializeDll | GteDllInitialize Failed! MajorId: " + MajorId.ToString() + " MinorId: " + MinorId.ToString());
                GteDllExtractStop();
                return false;
            }
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "PCThreadGameTelemetry::PrivateInitializeDll | GteDllInitialize Success!");
            return true;
        }
        /// <summary>
        /// Runs on the DLL's callback thread. It stores the exe name for the worker, then signals
        /// launch for GEIT at once. For any other exe it signals only when GameBannerSet returns
        /// true; otherwise Run never sees this launch.
        /// </summary>
        private void PrivateDelegateGameLaunchDetected(string GameExeName)
        {
            m_GameRunningExeName = GameExeName;
            if (true == PrivateIsGEITRunning(GameExeName))
            {
                m_EventGameLaunchDetected.Set();
                return;
            }
            //--- Check if the game is supported by software
            if (true == PCUiUserControlTabMainMenu.Instance.GameBannerSet(m_GameRunningExeName))
            {
                m_EventGameLaunchDetected.Set();
            }
        }
        /// <summary>
        /// Runs on the DLL's callback thread. It updates the banner and leaves the rest of the stop
        /// handling to Run's index 2 branch.
        /// </summary>
        private void PrivateDelegateGameStopDetected(string GameExeName)
        {
            PCUiUserControlTabMainMenu.Instance.GameBannerSet("");
            m_EventGameStopDetected.Set();
        }
        /// <summary>
        /// Runs on the DLL's callback thread. It stores the interval and the JSON for the worker
        /// before signaling; the logging afterwards does not delay Run.
        /// </summary>
        private void PrivateDelegateTelemetryExtracted(string JSONDataEncoded, int ProcessInterval)
        {
            m_ProcessInterval = ProcessInterval;
            m_JSONDataEncoded = JSONDataEncoded;
            m_EventTelemetryReady.Set();
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "======================== GAME TELEMETRY =========================");
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "m_ProcessInterval");
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, m_ProcessInterval.ToString());
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "m_JSONDataEncoded");
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, m_JSONDataEncoded);
            LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "=================================================================");
        }
        /// <summary>
        /// Stops the native detector, reloads the config, and re-arms whichever detection matches
        /// the current state: stop detection for the running exe, or launch detection with the
        /// fresh list. A game that is already running is not looked up again.
        /// </summary>
        private void PrivateResetGameDetection()
        {
            GteDllGameDetectorExit();
            #region Get the Game Exe List
            m_XmlGameConfig.Initialize();
            m_GameExeNameList.Clear();
            for (int i = 0; i < m_XmlGameConfig.Count; i++)
            {
                foreach (String ExeName in m_XmlGameConfig.ExeNameListList[i])
                {
                    m_GameExeNameList.Add(ExeName);
                }
            }
            m_GameExeNameList.Add("GEIT.exe");
            #endregion
            if (true == m_IsGameRunning)
            {
                GteDllGameStopDetectStart(m_GameRunningExeName, m_CallbackGameStopDetected);
            }
            else
            {
                GteDllGameLaunchDetectStart(m_GameExeNameList.ToArray(), m_GameExeNameList.Count, m_CallbackGameLaunchDetected);
            }
        }
        /// <summary>
        /// An exact, case-sensitive comparison, so "geit.exe" returns false.
        /// </summary>
        private bool PrivateIsGEITRunning(String GameExeName)
        {
            if ("GEIT.exe" == GameExeName)
            {
                return true;
            }
            return false;
        }
    }
}
