/*
 * Drives a rev or flag LED strip from a worker thread that is separate from rendering. Callers
 * post a LedState, and each Work tick either shows the color strip or turns it off. The choice
 * follows a blink cycle derived from the elapsed time and the state's on and off durations.
 * DeviceSet swaps the adapter under the same lock that Work and Stop use.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using EndorFanatecSdkDll;
using FeatureControl;
using ObriRio;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace DeviceControl
{
    /// <summary>
    /// Immutable description of one LED pattern: the colors, the blink on and off times in
    /// milliseconds, a flash flag and a brightness.
    /// </summary>
    public class LedState
    {
        public FeatureControl.LedColorStrip ColorStrip { get; }
        public double TimeOnInms { get; }
        public double TimeOffInms { get; }

        public bool IsRevLedFlash { get; }

        public int Brightness { get; }

        public LedState(FeatureControl.LedColorStrip colorStrip, double timeOn, double timeOff, bool isRevLedFlash, int brightness)
        {
            ColorStrip = colorStrip;
            TimeOnInms = timeOn;
            TimeOffInms = timeOff;
            IsRevLedFlash = isRevLedFlash;
            Brightness = brightness;
        }

        /// <summary>
        /// Compares only the color strip and the two blink times. IsRevLedFlash and Brightness do
        /// not take part.
        /// </summary>
        public bool Equals(LedState Other)
        {
            if (!ColorStrip.Equals(Other.ColorStrip)) { return false; }
            if (TimeOffInms != Other.TimeOffInms) { return false; }
            if (TimeOnInms != Other.TimeOnInms) { return false; }
            return true;
        }
    }

    /// <summary>
    /// Manages the LED control object as a thread independent from render thread
    /// </summary>
    public class FeatureWorkerLed : ILEDWorker, FeatureControl.IBehaviorWorker
    {
        private ILedAdapter _Adapter;

        private LedState _LedState;
        private bool _DeviceChanged = false;
        private object _DeviceLocker = new object();

        public FeatureWorkerLed()
        {
            _Adapter = new NoLedDeviceAdapter();   
        }
        /// <summary>
        /// Used by the DeviceManager for attaching and detaching device interfaces
        /// </summary>
        /// <param name="LedAdapter"></param>
        public void DeviceSet(ILedAdapter LedAdapter)
        {
            lock (_DeviceLocker)
            {
                _Adapter = LedAdapter;
                _DeviceChanged = true;
            }
        }
        /// <summary>
        /// Replaces the state reference without the lock. Work copies the reference once per tick,
        /// so it uses either the old or the new state as a whole.
        /// </summary>
        public void SetLedState(LedState NewState)
        {
            _LedState = NewState;
        }

        public void Work(double Time, double DeltaTime)
        {
            lock (_DeviceLocker)
            {
                if (!_Adapter.IsAvaiable())
                {
                    return;
                }
                LedState LState = _LedState;
                // No state means the strip is turned off.
                if (LState == null)
                {
                    _Adapter.SetOff();
                    return;
                }
                // Position in the blink cycle: with 300 ms on and 200 ms off, time 1.2 s gives
                // 1200 % 500 = 200, which is ≤ 300, so on. Time 1.45 s gives 450, so off. If both
                // times are 0, the double modulo yields NaN, the comparison fails, and the strip
                // stays off.
                if (Time * 1000d % (LState.TimeOnInms + LState.TimeOffInms) <= LState.TimeOnInms)
                {
                    _Adapter.SetLedColorStrip(LState.ColorStrip, LState.IsRevLedFlash, LState.Brightness);
                }
                else
                {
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
