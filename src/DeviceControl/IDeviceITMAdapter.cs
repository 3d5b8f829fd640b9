using System.Collections.Generic;
using EndorFanatecSdkDll;

namespace DeviceControl
{
    /// <summary>Raised when a display reports a page change; DeviceId is the display's ITMCONST id.</summary>
    public delegate void DelegeateITMPageChanged(ushort DeviceId);
    /// <summary>Raised when the analysis page changes on the device.</summary>
    public delegate void DelegateITMAnalysisPageChanged();

    /// <summary>
    /// The ITM displays of one wheel: page selection, subscribed parameters and value submission.
    /// </summary>
    public interface IDeviceITMAdapter
    {
        bool AquireITMSubscribedData();
        EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA SubscribedDataGet();
        int DeterminePageFromData(int Device);
        bool ItmPageSet(int Device, int Page);
        bool Enable(bool Enable);
        bool EnableITMScreen(bool Enable);
        bool IsAvaiable();
        bool HasBaseITM();
        bool HasBMEITM();
        bool HasBentleyITM();
        bool HasGtswxITM();
        bool RegisterITMPageChangedCallback(DelegeateITMPageChanged ITMPageCallback);
        bool RegisterITMAnalysisChangedCallback(DelegateITMAnalysisPageChanged ITMPageCallback);
        void UnsubscribeCallbacks();
        bool ITMAnalysisPageSet(int Page);
        int ITMAnalysisPageGet();
        bool ITMParameterSet(List<ITMParameterItem> ITMParameter, bool SubmitUnits);
        void StopPageSetThread();
        void StopSetBaseStartup();
    }
}
