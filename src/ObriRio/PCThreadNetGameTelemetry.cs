/*
 * Runs a worker thread that records whether a network client has connected and holds the shared
 * telemetry object that GameTelemetryReady reads. Run waits on three events: exit ends the loop
 * and closes all three handles, and a new-client event sets the connected flag.
 */
using System;
using System.Text;
using System.Threading;

namespace ObriRio
{
	public class PCThreadNetGameTelemetry : PCThreadBase
	{
		private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared = null;
		/// <summary>
		/// The order must match the indices checked in Run: 0 exit, 1 new client, 2 telemetry data
		/// ready.
		/// </summary>
		private WaitHandle[] m_EventsAll = new WaitHandle[3];
		private AutoResetEvent m_EventExit = new AutoResetEvent(false);
		private AutoResetEvent m_EventNewClientConnected = new AutoResetEvent(false);
		private AutoResetEvent m_EventTelemetryDataReady = new AutoResetEvent(false);
		/// <summary>
		/// Set by Run when the new-client event fires; GameTelemetryReady does nothing until then.
		/// </summary>
		private bool m_IsClientConnected = false;

		//=====================================================================
		public PCThreadNetGameTelemetry() : base()
		//=====================================================================
		{
			m_EventsAll[0] = m_EventExit;
			m_EventsAll[1] = m_EventNewClientConnected;
			m_EventsAll[2] = m_EventTelemetryDataReady;

		}

		//=====================================================================
		public AutoResetEvent EventNewClientConnected
		//=====================================================================
		{
			get
			{
				return m_EventNewClientConnected;
			}
			set
			{
				// Replacing the event does not update m_EventsAll, which still holds the handle
				// stored by the constructor, so Run keeps waiting on the old one.
				m_EventNewClientConnected = value;
			}
		}

		//=====================================================================
		public AutoResetEvent EventTelemetryDataReady
		//=====================================================================
		{
			get
			{
				return m_EventTelemetryDataReady;
			}
			set
			{
				// As with EventNewClientConnected, Run keeps waiting on the handle stored by the
				// constructor.
				m_EventTelemetryDataReady = value;
			}
		}

		//=====================================================================
		public void GameTelemetryReady()
		//=====================================================================
		{
			// Returns at once until a client has connected.
			if(m_IsClientConnected == true)
			{
				int JSONLength = m_TelemetryDataJsonShared.DataEncoded.Length;

				byte[] bytes = BitConverter.GetBytes(JSONLength);
				int FourBytesJSONLength = BitConverter.ToInt32(bytes, 0);

				byte[] JSONRawDataArray = Encoding.ASCII.GetBytes(m_TelemetryDataJsonShared.DataEncoded);
			}
		}

		//=====================================================================
		public void GameTelemetryStopped()
		//=====================================================================
		{
		}

		//=====================================================================
		public bool Start(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
		//=====================================================================
		{
			// Must be assigned before GameTelemetryReady runs with a client connected, because
			// that method reads DataEncoded from this object.
			m_TelemetryDataJsonShared = TelemetryDataJsonShared;

			return Start();
		}

		//---------------------------------------------------------------------
		protected override void Run()
		//---------------------------------------------------------------------
		{
			LOGGER.Trace(LOG_LEVEL.THREAD_NET_GAME_TELEMETRY, "PCThreadNetGameTelemetry::Run | START!");

			while (true)
			{
				int EventNumber = WaitHandle.WaitAny(m_EventsAll);

				if (0 == EventNumber)
				{
					LOGGER.Trace(LOG_LEVEL.THREAD_NET_GAME_TELEMETRY, "PCThreadNetGameTelemetry::Run | EXIT Signaled");
					break;
				}
				else if (1 == EventNumber)
				{
					// The flag is only ever set here, on the Run thread, when a client connects.
					m_IsClientConnected = true;
				}
			}

			// The handles are closed only here, once the loop no longer waits on them.
			m_EventExit.Close();
			m_EventNewClientConnected.Close();
			m_EventTelemetryDataReady.Close();
		}

		//=====================================================================
		public void RequestExit()
		//=====================================================================
		{
			// Setting the exit event wakes Run, which then leaves its loop and closes the events.
			m_EventExit.Set();
		}
	}
}
