using System;
using FeatureControl;
using ObriRio;

namespace DeviceControl
{
    /// <summary>
    /// A LED strip worker. A null state switches the LEDs off.
    /// </summary>
    public interface ILEDWorker : IBehaviorWorker
    {
        void DeviceSet(ILedAdapter LedAdapter);
        void SetLedState(LedState NewState);
    }

    /// <summary>
    /// The 3-digit display worker. A null constant command clears the constant text.
    /// </summary>
    public interface IDisplayLEDWorker : IBehaviorWorker
    {
        void DeviceSet(IDisplayLedAdapter LedAdapter);
        void SetThreeDigitCommand(ThreeDigitCommando Commando);
        void SetConstantCommand(ThreeDigitCommando Commando);
    }

    public interface IVibrationWorker : IBehaviorWorker
    {
        void DeviceSet(IDeviceAdapterVibration VibrationAdapter);
        void SetVibrationCommand(VibrationCommand Commando);
    }

    public interface IFFBWorker : IBehaviorWorker
    {
        void DeviceSet(IDeviceAdapterFFB FFBAdapter);
        void SetDampingCommand(FFBDampingCommand Commando);
    }

    /// <summary>
    /// The ITM worker. The two callbacks are subscribed to the SDK event dispatcher.
    /// </summary>
    public interface IITMWorker : IBehaviorWorker
    {
        void DeviceSet(IDeviceITMAdapter ItmAdapter);
        void SetParameterCommand(ITMParameterCommando NewState);
        bool EventItmPageChangedCallback(UInt16 DeviceId);
        bool EventItmAnalysisPageChangedCallback();
        void SetAnalysisPage(int Page);
        int ConnectedItmDevice();
        void SetPage(int Device, int Page, int ItmDevice, bool startTimer = true);
        EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA GetSubscribtionData();
        void SetFavPageParameter(bool isITMEnabled,
            int FavPageBase, int AnalysisPageBase, int FavPageDurationInMs,
            int FavPageBme, int AnalysisPageBme, int FavPageBmeDurationInMs,
            int FavPageSmallOled, int FavPageSmallOledDuration,
            int FavPageBentley, int FavPageBentleyDuration,
            int FavPageGtswx, int FavPageGtswxDuration);
    }
}
