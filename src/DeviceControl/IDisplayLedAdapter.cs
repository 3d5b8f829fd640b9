namespace DeviceControl
{
    /// <summary>
    /// A segment display that shows a short text such as a gear or a three-character message.
    /// </summary>
    public interface IDisplayLedAdapter
    {
        bool IsAvaiable();
        bool SetThreeDigitLed(string ThreeDigitState);
        bool SetOff();
    }
}
