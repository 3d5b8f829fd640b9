/*
 * Runs a worker thread that watches for configured game executables through a native telemetry
 * library, starts telemetry extraction for a detected game and publishes each decoded JSON sample.
 * Start builds the exe list from the XML game config, appends GEIT.exe and arms launch detection.
 * The native callbacks only store their data in fields and set an AutoResetEvent. Run waits on the
 * six events and does the real work: on launch it looks up ids, raises GameDetected and arms stop
 * detection; on stop it halts extraction and re-arms launch detection. Decoded telemetry is
 * written into the shared PCGameTelemetryDataJsonShared object before GameTelemetryReady fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Helpers;
using System.Windows;

namespace ObriRio
{
	/// <summary>
	/// Holds the state shared between the native callbacks and the Run loop: the running exe name,
	/// the running flag and the latest JSON sample with its interval.
	/// </summary>
	public class PCThreadGameTelemetry: PCThreadBase
	{
		//---------------------------------------------------------------------
		public delegate void DelegateGameAvailability(int MajorId, int MinorId);
		/// <summary>
		/// Raised from the Run thread with the config ids of a detected game other than GEIT.exe.
		/// </summary>
		public DelegateGameAvailability GameDetected { get; set; }
		/// <summary>
		/// Raised with (0, 0) when the stop of the running game is handled.
		/// </summary>
		public DelegateGameAvailability GameRemoved { get; set; }
		/// <summary>
		/// Raised with (0, 0) instead of GameDetected when GEIT.exe is the detected process.
		/// </summary>
		public DelegateGameAvailability GameGeitDetected { get; set; }
		//---------------------------------------------------------------------
		public delegate void DelegateGameTelemetry();
		/// <summary>
		/// Raised after a sample decodes to a non-null value and has been stored in the shared
		/// object.
		/// </summary>
		public DelegateGameTelemetry GameTelemetryReady { get; set; }
		/// <summary>
		/// Raised when a sample decodes to null.
		/// </summary>
		public DelegateGameTelemetry GameTelemetryStopped { get; set; }
		//---------------------------------------------------------------------

		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		public delegate void CallbackGameDetectorStringParam([System.Runtime.InteropServices.Out][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string TelemetryData);

		/// <summary>
		/// Signature of the callback that receives each JSON sample plus an interval, which the UI
		/// shows in milliseconds.
		/// </summary>
		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		public delegate void CallbackGameTelemetryStringParam([System.Runtime.InteropServices.Out][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string TelemetryData, int ProcessInterval);

		/// <summary>
		/// Takes the exe names as an array of wide strings plus its length, and calls back with the
		/// name of a launched exe.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllGameLaunchDetectStart", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		public static extern void GteDllGameLaunchDetectStart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.LPWStr)] string[] GameExeList, int Size, CallbackGameDetectorStringParam CbGameLaunchDetected);

		/// <summary>
		/// Watches one exe name and calls back when it stops.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllGameStopDetectStart", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		public static extern void GteDllGameStopDetectStart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string GameExeName, CallbackGameDetectorStringParam CbGameStopDetected);

		/// <summary>
		/// Called before detection is re-armed in PrivateResetGameDetection and during exit
		/// cleanup.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllGameDetectorExit", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		public static extern void GteDllGameDetectorExit();

		[System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllInitialize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		public static extern void GteDllInitialize();

		[System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllUninitialize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		public static extern void GteDllUninitialize();

		/// <summary>
		/// Returns a one-byte bool; false means extraction did not start for those ids.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllExtractStart", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		public static extern bool GteDllExtractStart(int MajorId, int MinorId, CallbackGameTelemetryStringParam CbTelemetryExtracted);

		[System.Runtime.InteropServices.DllImport("dll\\GameTelemetryExtractor.dll", EntryPoint = "GteDllExtractStop", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		public static extern void GteDllExtractStop();

		private PCThreadGameDetector m_ThreadGameDetector = new PCThreadGameDetector();
		private PCXmlFileGameConfig m_XmlGameConfig = new PCXmlFileGameConfig();

		/// <summary>
		/// The order matters: Run branches on the index WaitAny returns (0 exit, 1 launch, 2 stop,
		/// 3 reset, 4 extract start, 5 telemetry ready), and when several events are set the lowest
		/// index is returned first, so exit is served first.
		/// </summary>
		private WaitHandle[] m_EventsAll = new WaitHandle[6];
		private AutoResetEvent m_EventExit = new AutoResetEvent(false);
		private AutoResetEvent m_EventGameLaunchDetected = new AutoResetEvent(false);
		private AutoResetEvent m_EventGameStopDetected = new AutoResetEvent(false);
		private AutoResetEvent m_EventResetGameDetection = new AutoResetEvent(false);
		/// <summary>
		/// Also set by Run itself to retry a start that failed or could not find the game.
		/// </summary>
		private AutoResetEvent m_ExtractStartDLL = new AutoResetEvent(false);
		private AutoResetEvent m_EventTelemetryReady = new AutoResetEvent(false);
		/// <summary>
		/// Assigned by Start; Run writes each decoded sample into it, so Start must come before any
		/// telemetry arrives.
		/// </summary>
		private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared = null;
		/// <summary>
		/// Kept in fields so the delegates stay reachable while the native side may still call
		/// them; a delegate passed only as a temporary could be garbage collected.
		/// </summary>
		private CallbackGameDetectorStringParam m_CallbackGameLaunchDetected = null;
		private CallbackGameDetectorStringParam m_CallbackGameStopDetected = null;
		private CallbackGameTelemetryStringParam m_CallbackTelemetryExtracted = null;
		private object m_Lock = new object();
		/// <summary>
		/// Written only by Run; true from the handling of a launch event until the matching stop
		/// event.
		/// </summary>
		private bool m_IsGameRunning = false;
		/// <summary>
		/// Written by the launch callback before it signals, then read by Run for config lookups
		/// and stop detection.
		/// </summary>
		private string m_GameRunningExeName = null;
		/// <summary>
		/// True only while native extraction has started; it guards the extract-stop calls on stop
		/// and exit.
		/// </summary>
		private bool m_IsInitialized = false;
		private int m_ProcessInterval = 0;
		/// <summary>
		/// Holds only the latest sample: if a new callback arrives before Run wakes, the event
		/// stays set once and Run decodes only the newest string.
		/// </summary>
		private string m_JSONDataEncoded = null;
		/// <summary>
		/// Flat list of every configured exe name plus GEIT.exe, rebuilt by Start and by a
		/// detection reset.
		/// </summary>
		private List<string> m_GameExeNameList = new List<string>();

		//=====================================================================
		public PCThreadGameTelemetry() : base()
		//=====================================================================
		{
			// These indices must match the branch numbers in Run.
			m_EventsAll[0] = m_EventExit;
			m_EventsAll[1] = m_EventGameLaunchDetected;
			m_EventsAll[2] = m_EventGameStopDetected;
			m_EventsAll[3] = m_EventResetGameDetection;
			m_EventsAll[4] = m_ExtractStartDLL;
			m_EventsAll[5] = m_EventTelemetryReady;

			// A launch-via-exe click in the games list triggers a detection reset on the Run
			// thread.
			PCUiUserControlListboxGames.Instance.LaunchViaExeClicked += new PCUiUserControlListboxGames.DelegateGameListboxActions(LaunchViaExeClicked);

			// Wrapped once here so the same delegate instances are passed on every native call.
			m_CallbackGameLaunchDetected = new CallbackGameDetectorStringParam(PrivateDelegateGameLaunchDetected);
			m_CallbackGameStopDetected = new CallbackGameDetectorStringParam(PrivateDelegateGameStopDetected);
			m_CallbackTelemetryExtracted = new CallbackGameTelemetryStringParam(PrivateDelegateTelemetryExtracted);

			// The native library is initialised at construction, before Start arms any detection.
			GteDllInitialize();
		}

		//=====================================================================
		public bool Start(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
		//=====================================================================
		{
			// Stored before detection is armed, because telemetry decoding writes into this
			// object.
			m_TelemetryDataJsonShared = TelemetryDataJsonShared;
			PCUiUserControlFlyoutTelemetryFeed.Instance.Initialize(TelemetryDataJsonShared);

			// Reloads the game config that the exe list below is built from.
			m_XmlGameConfig.Initialize();

			m_GameExeNameList.Clear();

			// Example: games with exes [a.exe, b.exe] and [c.exe] give the list a.exe, b.exe,
			// c.exe, GEIT.exe and a Size of 4.
			for (int i = 0; i < m_XmlGameConfig.Count; i++)
			{
				foreach (string Exe in m_XmlGameConfig.ExeNameListList[i])
				{
					m_GameExeNameList.Add(Exe);
				}
			}
			m_GameExeNameList.Add("GEIT.exe");

			// Armed before the worker thread starts; a launch signalled early leaves its event set
			// until Run waits on it.
			GteDllGameLaunchDetectStart(m_GameExeNameList.ToArray(), m_GameExeNameList.Count, m_CallbackGameLaunchDetected);

			return Start();
		}

		//---------------------------------------------------------------------
		public void RequestExit(bool CleanUp = false)
		//---------------------------------------------------------------------
		{
			m_IsExitRequested = true;
			// Run leaves its loop on this event, after stopping the native detector and extractor
			// if extraction had started.
			m_EventExit.Set();
		}

		//=====================================================================
		private void LaunchViaExeClicked()
		//=====================================================================
		{
			// Only signals; the reset itself runs on the Run thread in PrivateResetGameDetection.
			m_EventResetGameDetection.Set();
		}


		//=====================================================================
		private bool PrivateExtractStartDll(int MajorId, int MinorId)
		//=====================================================================
		{
			// Once the game has stopped, returns false without calling the library, so no
			// extraction starts for a finished game.
			if (false == m_IsGameRunning)
			{
				return false;
			}

			// The warning icons stay visible until the first decoded sample hides them.
			PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Visible;
			PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Visible;
			bool IsSuccess = GteDllExtractStart(MajorId, MinorId, m_CallbackTelemetryExtracted);

			if(false == IsSuccess)
			{
				LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadGameTelemetry::PrivateInitializeDll | GteDllInitialize Failed! MajorId: " + MajorId.ToString() + " MinorId: " + MinorId.ToString());
				// A failed start is followed by a stop call; Run may then retry after one second.
				GteDllExtractStop();
				return false;
			}

			LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "PCThreadGameTelemetry::PrivateInitializeDll | GteDllInitialize Success!");

			return true;
		}

		//=====================================================================
		private void PrivateDelegateGameLaunchDetected(string GameExeName)
		//=====================================================================
		{
			// Stored before any signal so that Run reads the name belonging to this launch.
			m_GameRunningExeName = GameExeName;

			bool IsGEIT = PrivateIsGEITRunning(GameExeName);

			// GEIT.exe is signalled without a banner; any other exe is signalled only if the main
			// menu accepts it as a banner, otherwise no event is set.
			if(IsGEIT == true)
			{
				m_EventGameLaunchDetected.Set();

			}
			else if (PCUiUserControlTabMainMenu.Instance.GameBannerSet(m_GameRunningExeName) == true)
			{
				m_EventGameLaunchDetected.Set();
			}
		}

		//=====================================================================
		private void PrivateDelegateGameStopDetected(string GameExeName)
		//=====================================================================
		{
			// Clears the banner with an empty name, then leaves the stop handling to Run.
			PCUiUserControlTabMainMenu.Instance.GameBannerSet("");
			m_EventGameStopDetected.Set();
		}

		//=====================================================================
		private void PrivateDelegateTelemetryExtracted(string JSONDataEncoded, int ProcessInterval)
		//=====================================================================
		{
			// Only stores the sample and interval and signals; decoding and UI updates happen on
			// the Run thread.
			m_ProcessInterval = ProcessInterval;
			m_JSONDataEncoded = JSONDataEncoded;
			m_EventTelemetryReady.Set();
		}

		//=====================================================================
		private void PrivateResetGameDetection()
		//=====================================================================
		{
			// Detection is stopped before the config is reloaded and detection is re-armed.
			GteDllGameDetectorExit();

			m_XmlGameConfig.Initialize();

			m_GameExeNameList.Clear();

			for (int i = 0; i < m_XmlGameConfig.Count; i++)
			{
				foreach (string Exe in m_XmlGameConfig.ExeNameListList[i])
				{
					m_GameExeNameList.Add(Exe);
				}
			}
			m_GameExeNameList.Add("GEIT.exe");

			// While a game runs, only its stop is watched again; otherwise launch detection is
			// re-armed with the rebuilt list.
			if(m_IsGameRunning == true)
			{
				GteDllGameStopDetectStart(m_GameRunningExeName, m_CallbackGameStopDetected);
			}
			else
			{
				GteDllGameLaunchDetectStart(m_GameExeNameList.ToArray(), m_GameExeNameList.Count, m_CallbackGameLaunchDetected);
			}
		}

		//=====================================================================
		private bool PrivateIsGEITRunning(string GameExeName)
		//=====================================================================
		{
			// Exact, case-sensitive string comparison.
			if(GameExeName == "GEIT.exe")
			{
				return true;
			}

			return false;
		}

		//---------------------------------------------------------------------
		protected override void Run()
		//---------------------------------------------------------------------
		{
			LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "PCThreadGameTelemetry::Run | START!\n");

			while (true)
			{
				// Blocks until an event is set; the returned index selects the branch below.
				int EventSignalIndex = WaitHandle.WaitAny(m_EventsAll);

				if (0 == EventSignalIndex)
				{
					// Native cleanup runs only if extraction had started; otherwise the loop
					// simply ends.
					if (true == m_IsInitialized)
					{
						GteDllGameDetectorExit();
						GteDllExtractStop();
						GteDllUninitialize();
						m_IsInitialized = false;

						PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Hidden;
						PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Hidden;
					}

					break;
				}
				else if (1 == EventSignalIndex)
				{
					// Set before the extraction start is signalled, because PrivateExtractStartDll
					// returns false while this is false.
					m_IsGameRunning = true;

					bool IsGEIT = PrivateIsGEITRunning(m_GameRunningExeName);

					if (true == IsGEIT)
					{
						// GEIT.exe skips the config lookup and always requests extraction.
						GameGeitDetected.Invoke(0, 0);
						m_ExtractStartDLL.Set();
					}
					else
					{
						int GameRunningIndex = m_XmlGameConfig.GameIndexGet("exe", m_GameRunningExeName);
						int MajorId = m_XmlGameConfig.MajorIdList[GameRunningIndex];
						int MinorId = m_XmlGameConfig.MinorIdList[GameRunningIndex];

						GameDetected.Invoke(MajorId, MinorId);

						// Extraction is requested only for games marked supported; other games are
						// detected but produce no telemetry.
						if (m_XmlGameConfig.IsSupportedList[GameRunningIndex] == true)
						{
							m_ExtractStartDLL.Set();
						}

						LOGGER.Trace(uint.MaxValue, "==========================Game Detected==========================");
						LOGGER.Trace(uint.MaxValue, m_XmlGameConfig.TitleList[GameRunningIndex] + "[" + m_GameRunningExeName + "]");
						LOGGER.Trace(uint.MaxValue, "=================================================================");
					}

					PCUiUserControlListboxGames.Instance.IsGameDetected = true;

					// Arms stop detection for this exe; launch detection is re-armed only after
					// the stop event.
					GteDllGameStopDetectStart(m_GameRunningExeName, m_CallbackGameStopDetected);
				}
				else if (2 == EventSignalIndex)
				{
					PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Hidden;
					PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Hidden;
					// The interval reads "---" until a later sample sets it again.
					PCUiUserControlTabMainMenu.Instance.TelemtryDataSendInterval = "---";

					if (true == m_IsInitialized)
					{
						GteDllExtractStop();
					}
					// Cleared in both cases, so a later exit skips native cleanup until extraction
					// starts again.
					m_IsInitialized = false;
					GameRemoved.Invoke(0, 0);
					m_IsGameRunning = false;
					// Checked for a negative index below, since the exe may not be found in the
					// config.
					int GameRunningIndex = m_XmlGameConfig.GameIndexGet("exe", m_GameRunningExeName);

					LOGGER.Trace(uint.MaxValue, "==========================Game Removed===========================");
					LOGGER.Trace(uint.MaxValue, (GameRunningIndex >= 0 ? m_XmlGameConfig.TitleList[GameRunningIndex] : "") + "[" + m_GameRunningExeName + "]");
					LOGGER.Trace(uint.MaxValue, "=================================================================");

					PCUiUserControlListboxGames.Instance.IsGameDetected = false;

					// Re-arms launch detection with the current list so the next game can be
					// detected.
					GteDllGameLaunchDetectStart(m_GameExeNameList.ToArray(), m_GameExeNameList.Count, m_CallbackGameLaunchDetected);
				}
				else if (3 == EventSignalIndex)
				{
					PrivateResetGameDetection();
				}
				else if (4 == EventSignalIndex)
				{
					if (PrivateIsGEITRunning(m_GameRunningExeName) == true)
					{
						// GEIT.exe uses the fixed ids 99 and 0, and a failed start here is not
						// retried.
						m_IsInitialized = GteDllExtractStart(99, 0, m_CallbackTelemetryExtracted);
					}
					else
					{
						int GameIndex = m_XmlGameConfig.GameIndexGet("exe", m_GameRunningExeName);
						int XmlMajorCount = m_XmlGameConfig.MajorIdList.Count;
						// When the lookup fails or the config has no ids, the event is set again
						// and the loop continues, so the attempt repeats on the next wait.
						if (0 > GameIndex || XmlMajorCount == 0)
						{
							LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadGameTelemetry::Run failed! 0 > GameIndex || 0 == XmlGameConfig.MajorIdList.Count");
							m_ExtractStartDLL.Set();
							continue;
						}
						int MajorId = m_XmlGameConfig.MajorIdList[GameIndex];
						int MinorId = m_XmlGameConfig.MinorIdList[GameIndex];

						LOGGER.Trace(LOG_LEVEL.THREAD_GAME_TELEMETRY, "PCThreadGameTelemetry::Run | MajorId: " + MajorId.ToString() + " MinorId: " + MinorId.ToString());

						// Example: a failed start while the game still runs sleeps 1000 ms and
						// sets the event again, giving about one retry per second until a start
						// succeeds or a stop event clears m_IsGameRunning.
						m_IsInitialized = PrivateExtractStartDll(MajorId, MinorId);
						if (false == m_IsInitialized)
						{
							if (m_IsGameRunning == true)
							{
								Thread.Sleep(1000);
								m_ExtractStartDLL.Set();
							}
						}
					}
				}
				else if (5 == EventSignalIndex)
				{
					try
					{
						// Decodes the latest stored sample; a null result is treated as telemetry
						// having stopped.
						dynamic DataDecoded = Json.Decode(m_JSONDataEncoded);

						if (DataDecoded != null)
						{
							// The raw text and the decoded object are both stored before
							// GameTelemetryReady is raised, so handlers read the current sample.
							m_TelemetryDataJsonShared.DataEncoded = m_JSONDataEncoded;
							m_TelemetryDataJsonShared.DataDecoded = DataDecoded;

							// The first good sample after a warning hides the warning icons.
							if (Visibility.Visible == PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility)
							{
								PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Hidden;
								PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Hidden;
							}
							// Example: an interval of 16 is shown as "16 ms".
							PCUiUserControlTabMainMenu.Instance.TelemtryDataSendInterval = m_ProcessInterval.ToString() + " ms";
							GameTelemetryReady.Invoke();
						}
						else
						{
							// The warnings are shown only when they were hidden, so repeated null
							// samples do not change the UI again.
							if (Visibility.Hidden == PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility)
							{
								PCUiUserControlTabMainMenu.Instance.IconTelemetryWarningVisibility = Visibility.Visible;
								PCUiUserControlTabMainMenu.Instance.TelemetryWarningVisibility = Visibility.Visible;
								PCUiUserControlTabMainMenu.Instance.TelemtryDataSendInterval = "---";
							}
							GameTelemetryStopped.Invoke();
						}
					}
					catch(Exception e)
					{
						// A decode failure is only logged: the shared data and the UI keep the
						// previous sample and neither event is raised.
						LOGGER.Trace(LOG_LEVEL.ERROR, "PCThreadGameTelemetry::Run | Json.Decode() Failed!" + e.Message.ToString());
					}
				}
			}
		}
	}
}
