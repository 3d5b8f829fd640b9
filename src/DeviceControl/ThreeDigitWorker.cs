/*
 * Shows three-character text on a display adapter, choosing by priority level between a timed
 * pending command, the command currently shown and an optional constant fallback. Callers queue
 * commands from any thread under the command lock. Work runs per tick under the device lock: it
 * expires old commands, promotes the pending one if it may replace the current one, and otherwise
 * shows the constant text or turns the display off.
 */
using System;
using ObriRio;
using FeatureControl;

namespace DeviceControl
{
    public class ThreeDigitCommando
    {
        public char[] Digits = new char[3];
        public bool ShowDot = false;
        public int DurationInMs = 0;
        public LED_PRIORITY_LEVEL Prio = LED_PRIORITY_LEVEL.PRIO_OFF;

        public ThreeDigitCommando() { }
        /// <summary>
        /// With a preamble, only two characters of the string are used: "45" or "456" with 'P' give
        /// P45, "7" gives P07 and an empty string gives P00. String must not be null.
        /// </summary>
        public ThreeDigitCommando(char PreAmble, string String, bool _ShowDot, int _Duration, LED_PRIORITY_LEVEL _Prio)
        {
			Prio			= _Prio;
            ShowDot         = _ShowDot;
            DurationInMs    = _Duration;
            if (String.Length >= 3)
            {
                Digits[0] = PreAmble;
                Digits[1] = String[0];
                Digits[2] = String[1];
            }
            else if (String.Length == 2)
            {
                Digits[0] = PreAmble;
                Digits[1] = String[0];
                Digits[2] = String[1];
            }
            else if (String.Length == 1)
            {
                Digits[0] = PreAmble;
                Digits[1] = '0';
                Digits[2] = String[0];
            }
            else
            {
                Digits[0] = PreAmble;
                Digits[1] = '0';
                Digits[2] = '0';
            }
        }
        /// <summary>
        /// Right-aligns the string into three places, padding with '0' and keeping only the first
        /// three characters: "7" gives 007, "42" gives 042 and "1234" gives 123.
        /// </summary>
        public ThreeDigitCommando(string String, bool _ShowDot, int _Duration, LED_PRIORITY_LEVEL _Prio)
        {
			Prio = _Prio;
            ShowDot = _ShowDot;
            DurationInMs = _Duration;
            if (String.Length >= 3)
            {
                Digits[0] = String[0];
                Digits[1] = String[1];
                Digits[2] = String[2];
            }
            else if (String.Length == 2)
            {
                Digits[0] = '0';
                Digits[1] = String[0];
                Digits[2] = String[1];
            }
            else if (String.Length == 1)
            {
                Digits[0] = '0';
                Digits[1] = '0';
                Digits[2] = String[0];
            }
            else
            {
                Digits[0] = '0';
                Digits[1] = '0';
                Digits[2] = '0';
            }
        }

        /// <summary>
        /// Tells whether Other should replace this command. It never does if Other is PRIO_OFF,
        /// always does if this one is off, and otherwise does when Other's level compares equal to
        /// or lower than this one in the enum.
        /// </summary>
        public bool HasArgCommandPrio(ThreeDigitCommando Other)
        {
			if (LED_PRIORITY_LEVEL.PRIO_OFF == Other.Prio)
			{
				return false;
			}
			if (LED_PRIORITY_LEVEL.PRIO_OFF == Prio)
			{
				return true;
			}
		  
			if (Other.Prio <= Prio)
			{
				return true;
			}
			return false;
		}

		public bool IsExpired(int ShowTimeInMs)
		{
			if (ShowTimeInMs < 0 || ShowTimeInMs > DurationInMs)
			{
				return true;
			}
			return false;
		}
	}

    public class ThreeDigitWorker : IDisplayLEDWorker, IBehaviorWorker
    {
		private object _DeviceLocker						= new object();
		private object _CommandLocker						= new object();

		/// <summary>
		/// The default adapter and the default PRIO_OFF commands let Work run before anything has
		/// been set.
		/// </summary>
		private IDisplayLedAdapter _Adapter	= new NoDisplayLedDeviceAdapter();
        private ThreeDigitCommando _CurrentCommando		= new ThreeDigitCommando();
        private ThreeDigitCommando _PendingCommando		= new ThreeDigitCommando();
        private ThreeDigitCommando _ConstantCommando;

        private double _CurrentCommandoStartTime;
		private double _CurrentPendingTime;
		private bool _DeviceChanged;

		public void DeviceSet(IDisplayLedAdapter LedAdapter)
        {
			_Adapter = LedAdapter;
        }

        public void SetThreeDigitCommand(ThreeDigitCommando Commando)
        {
            lock (_CommandLocker)
            {
                // A queued command that may not replace the pending one is dropped. Zeroing the
                // pending time makes the next Work stamp the start of the new command.
                if (_PendingCommando.HasArgCommandPrio(Commando))
                {
					_CurrentPendingTime = 0;
                    _PendingCommando    = Commando;
                }
            }
        }

        public void SetConstantCommand(ThreeDigitCommando Commando)
        {
            lock (_CommandLocker)
            {
				_ConstantCommando = Commando;
            }
        }

        

        public void Work(double Time, double DeltaTime)
        {
            lock (_DeviceLocker)
            {
                if (false == _Adapter.IsAvaiable())
                {
                    return;
                }

                // Both times are in seconds, so the difference is scaled to milliseconds before
                // the check. The default current command has duration 0, so it expires after any
                // positive gap.
                if (_CurrentCommando.IsExpired((int)(Time * 1000.0f - _CurrentCommandoStartTime * 1000.0f)))
                {
                    _CurrentCommando = new ThreeDigitCommando();
                }

				ThreeDigitCommando loc_Commando			= new ThreeDigitCommando();
				ThreeDigitCommando loc_ConstantCommando = null;

				lock (_CommandLocker)
                {
					loc_ConstantCommando = _ConstantCommando;
					loc_Commando		 = _PendingCommando;

					// Zero marks an unstamped pending command; its duration is counted from the
					// first Work after it was queued.
					if (0 == _CurrentPendingTime)
					{
						_CurrentPendingTime = Time;
					}
                    else if (_PendingCommando.IsExpired((int)(Time * 1000.0f - _CurrentPendingTime * 1000.0f)))
                    {
                        _PendingCommando = new ThreeDigitCommando();
                    }
					loc_Commando = _PendingCommando;
				}

                // The pending command stays in its slot until it expires. While it lasts, it wins
                // again each tick at equal priority, which resets the current start time and
                // rewrites the display.
                if (_CurrentCommando.HasArgCommandPrio(loc_Commando))
                {
					_CurrentCommando = loc_Commando;
					_CurrentCommandoStartTime = Time;
					_Adapter.SetThreeDigitLed($"{_CurrentCommando.Digits[0].ToString()}{_CurrentCommando.Digits[1].ToString()}{_CurrentCommando.Digits[2].ToString()}");
                }
				else if (null != loc_ConstantCommando)
				{
					// Reached whenever the pending command does not take over, even if a current
					// command is still active, so the constant text can overwrite it.
					_Adapter.SetThreeDigitLed($"{loc_ConstantCommando.Digits[0].ToString()}{loc_ConstantCommando.Digits[1].ToString()}{loc_ConstantCommando.Digits[2].ToString()}");
					
				}
				else if (LED_PRIORITY_LEVEL.PRIO_OFF == _CurrentCommando.Prio)
				{
					// With no constant text, the display is cleared only when nothing is current;
					// an active current command keeps its last written text.
					_Adapter.SetOff();
				}
            }
        }

        public void Stop()
        {
            lock (_DeviceLocker)
            {
                if (_Adapter.IsAvaiable())
                {
                    _Adapter.SetOff();
                }
            }
        }
    }
}
