/*
 * Queues vibration strengths from any thread and applies them to the vibration adapter on the next
 * Work tick. Once the command's duration in milliseconds has elapsed, it switches the adapter off.
 * Work holds the device lock and takes the command lock inside it, consuming the pending slot on
 * each tick that finds one.
 */
using FeatureControl;
using ObriRio;

namespace DeviceControl
{
	public class VibrationCommand
	{
		public int[] Strengths { get; private set; }
		public int Duration { get; private set; }

		public VibrationCommand(int[] strengths, int duration)
		{
			Strengths = strengths;
			Duration = duration;
		}

		/// <summary>
		/// Negative times and times beyond Duration count as expired; a time of exactly Duration
		/// does not.
		/// </summary>
		public bool IsExpired(int ShowTimeInMs)
		{
			if (ShowTimeInMs < 0 || ShowTimeInMs > Duration)
			{
				return true;
			}
			return false;
		}
	}

	public class VibrationWorker :IVibrationWorker, IBehaviorWorker
	{
		private object _DeviceLocker = new object();
		private object _CommandLocker = new object();
		private IDeviceAdapterVibration _Adapter = new NoVibrationDeviceAdapter();
		/// <summary>
		/// Because of this empty, zero-length starting command, the first Work with an available
		/// adapter sends an empty strength array. The first tick with a later Time then switches
		/// the adapter off.
		/// </summary>
		private VibrationCommand _PendingCommando = new VibrationCommand(new int[0], 0);
		private bool _IsCommandoActive;

		private double _CurrentCommandoStartTime;
		private double _CurrentCommandTime;

		public void DeviceSet(IDeviceAdapterVibration VibrationAdapter)
		{
			_Adapter = VibrationAdapter;
		}

		public void SetVibrationCommand(VibrationCommand Commando)
		{
			lock (_CommandLocker)
			{
				_PendingCommando = Commando;
			}
		}

		public void Work(double Time, double DeltaTime)
		{
			lock (_DeviceLocker)
			{
				// Returning here leaves any pending command queued until the adapter reports
				// available.
				if (false == _Adapter.IsAvailable())
				{
					return;
				}

				VibrationCommand loc_Commando = null;

				lock (_CommandLocker)
				{
					if (_PendingCommando != null)
					{
						loc_Commando = _PendingCommando;
						_CurrentCommandoStartTime = Time;
						_PendingCommando = null;
					}
				}

				if (loc_Commando != null)
				{
					_Adapter.SetVibrationStrength(loc_Commando.Strengths);
					_CurrentCommandTime = loc_Commando.Duration;
					_IsCommandoActive = true;
					
				}
				else
				{
					// For example, a 300 ms command taken at Time 2.0 is switched off on the first
					// tick after 2.3, since the elapsed milliseconds must exceed the duration.
					if ((((Time - _CurrentCommandoStartTime) * 1000.0f) > _CurrentCommandTime) && _IsCommandoActive)
					{
						_Adapter.SetOff();
						_IsCommandoActive = false;
					}
				}


			}
		}

		public void Stop()
		{
			lock (_DeviceLocker)
			{
				if (_Adapter.IsAvailable())
				{
					_Adapter.SetOff();
				}
			}

		}
	}
}
