/*
 * Queues a damping-strength command from any thread and applies it to the force-feedback adapter
 * on the next Work tick. Once the command's duration in milliseconds has passed, it resets damping
 * to zero. SetDampingCommand touches only the pending slot under its own lock. Work holds the
 * device lock and briefly takes the command lock inside it, so the lock order is device then
 * command.
 */
using ObriRio;
using FeatureControl;

namespace DeviceControl
{
	public class FFBDampingCommand
	{
		public int Strengths { get; private set; }
		public int Duration { get; private set; }

		public FFBDampingCommand(int strengths, int duration)
		{
			Strengths		= strengths;
			Duration		= duration;
		}

		/// <summary>
		/// Returns true for a negative show time or one past Duration; a time of exactly Duration
		/// still counts as live.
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

	public class FFBWorker : IFFBWorker, IBehaviorWorker
	{
		private object _DeviceLocker						= new object();
		private object _CommandLocker						= new object();
		private IDeviceAdapterFFB _Adapter					= new NoDeviceAdapterFFB();
		private bool _IsCommandoActive;
		private FFBDampingCommand _PendingCommando;

		private double _CurrentCommandoStartTime;
		private double _CurrentCommandTime;

		public void DeviceSet(IDeviceAdapterFFB LedAdapter)
		{
			lock (_DeviceLocker)
			{
				_Adapter = LedAdapter;
			}
		}

		public void SetDampingCommand(FFBDampingCommand Commando)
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
				// Returning here leaves any pending command queued, so it is applied once the
				// adapter reports available again.
				if (false == _Adapter.IsAvailable())
				{
					return;
				}

				FFBDampingCommand loc_Commando = null;

				lock (_CommandLocker)
				{
					if (_PendingCommando != null)
					{
						loc_Commando = _PendingCommando;
						// The timer starts when Work takes the command, not when SetDampingCommand
						// queued it.
						_CurrentCommandoStartTime = Time;
						_PendingCommando = null;
					}
				}

				if (loc_Commando != null)
				{
					_Adapter.SetDampingEffect(loc_Commando.Strengths);
					_CurrentCommandTime = loc_Commando.Duration;
					_IsCommandoActive = true;
				}
				else
				{
					// Elapsed seconds are scaled to milliseconds before the comparison. For
					// example, a command with Duration 500 taken at Time 10.0 is cleared at the
					// first tick after 10.5, such as 10.6 (600 > 500). A newer command replaces
					// this one and restarts the timer.
					if ((((Time - _CurrentCommandoStartTime) * 1000.0f) > _CurrentCommandTime) && _IsCommandoActive)
					{
						_Adapter.SetDampingEffect(0);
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
					_Adapter.StopDampingEffect();
				}
			}
		}
	}
}
