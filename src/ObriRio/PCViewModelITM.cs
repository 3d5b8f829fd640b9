/*
 * Keeps the ITM settings tab in step with the ITM profile and with the wheel's ITM displays. Five
 * binding containers, one each for the base, BME, small OLED, Bentley and GTSWX sections, are
 * wired in SetupBinding to commands and to a PropertyChanged handler. Edits are written to a deep
 * copy of _ITMProfile and sent through SetProperty to the profile handler, and
 * UpdateViewFromSettings copies a received profile back into _ITMProfile and the views. Device
 * events from the dispatcher thread read the wheel's current pages under _DeviceLocker, then
 * refresh the view on the UI dispatcher. The _Page fields hold the page each display shows, with
 * -1 meaning none.
 */
using EndorFanatecSdkDll;
using GameTelemetry;
using ObriRio.Properties;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using FS_ITM_PARAM_ID = EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID;

namespace ObriRio
{
    public class PCViewModelITM
    {
        /// <summary>
        /// Singleton flyout that holds the unit choices; for UnitSpeed, UnitTemperature and
        /// UnitVolume the value 1 selects MPH, °F and gallons, and any other value selects KPH, °C
        /// and litres.
        /// </summary>
        private PCUiUserControlFlyoutSettings _PCUiUserControlFlyoutSettings = PCUiUserControlFlyoutSettings.Instance;
        /// <summary>
        /// True only while UpdateViewFromSettings writes into the binding containers. Those writes
        /// raise PropertyChanged, and this flag makes OnPropertyChangedViewModel ignore them, so
        /// the half-written view is never sent back to the handler as a new profile.
        /// </summary>
        private bool _IsUpdatingView;
        /// <summary>
        /// Makes sure the PropertyChanged handlers in SetupBinding are attached only once, even if
        /// SetupBinding runs again.
        /// </summary>
        private bool _FirstTime = true;
        /// <summary>
        /// Local copy of the ITM profile. UpdateViewFromSettings replaces it whenever a profile
        /// arrives. Most handlers change a DeepCopy of it and send that copy through SetProperty;
        /// PrivateItmEnabledCheck is the exception and changes it in place.
        /// </summary>
        private FeatureControl.ITMProfile _ITMProfile = new FeatureControl.ITMProfile();

        /// <summary>
        /// Starts as a placeholder adapter until SetITMDevice supplies the real one. Page and
        /// screen commands on it are issued while holding _DeviceLocker.
        /// </summary>
        private DeviceControl.IDeviceITMAdapter _ITMDeviceAdapter = new DeviceControl.NoITMDeviceAdapter();
        /// <summary>
        /// Lock that covers the adapter reference and the page fields. UI commands and the
        /// dispatcher-thread handlers both use these.
        /// </summary>
        private object _DeviceLocker = new object();

        /// <summary>
        /// Raises UpdateUiItm and UpdateUiAnalysisPage. The handlers for these run on that thread,
        /// not on the UI thread.
        /// </summary>
        private DeviceEventDispatcherThread _ThreadSdkEventHandler;

        /// <summary>
        /// Tab singleton used for instance state such as section visibility, expansion and names.
        /// The five settings containers are reached through the type itself.
        /// </summary>
        private PCUiUserControlTabITM _PCUiUserControlTabITM = PCUiUserControlTabITM.Instance;

        /// <summary>
        /// Capability flags. EventWheelArrived fills them from the connected wheel's properties and
        /// then passes them to PrivateItmVisibilityUpdate.
        /// </summary>
        private bool _IsItmSwSupported = false;
        private bool _IsItmBMESupported = false;
        private bool _IsBentleySupported = false;
        private bool _IsGTSWXSupported = false;
        private bool _IsSmallOledSupported = false;

        /// <summary>
        /// Page each display currently shows, or -1 for none. These values are pushed into the
        /// views by SetControlBindingContainerPage. _PageAnalysis in 1..5 means a base analysis
        /// page is active, and in that state _PageBase is kept at -1.
        /// </summary>
        int _PageBase = -1;
        int _PageBme = -1;
        int _PageSmallOled = -1;
        int _PageBentley = -1;
        int _PageGtswx = -1;
        int _PageAnalysis = -1;

        /// <summary>
        /// Owns the stored profile. SetProperty writes to it, and it calls back through the
        /// callback registered in the constructor.
        /// </summary>
        private FeatureControl.IVelvalioProfileHandler _FanalabProfileHandler;
        /// <summary>
        /// Shared ITM controller. The page setters write PageIDX straight into its ITMProfile, and
        /// SetFavouriteParams is called after most profile or page changes.
        /// </summary>
        private FeatureControl.FeatureControllerITM _ITMController;

        /// <summary>
        /// The callback is registered before the current profile is read. The views are then filled
        /// from that profile before the device events and command bindings are attached. All page
        /// fields are still -1 at this point, so each view starts with no page selected.
        /// </summary>
        public PCViewModelITM(FeatureControl.IVelvalioProfileHandler fanalabProfileHandler, DeviceEventDispatcherThread threadSdkEventHandler, FeatureControl.FeatureControllerITM ItmController)
        {
            _ITMController = ItmController;
            _ThreadSdkEventHandler = threadSdkEventHandler;
            _FanalabProfileHandler = fanalabProfileHandler;
            _FanalabProfileHandler.RegisterPropertyChanged(UpdateViewFromSettings);
            _ITMProfile = _FanalabProfileHandler.FeaturePropertyGet().ITMProfileCopyGet;
            UpdateViewFromSettings(_ITMProfile);
            _ThreadSdkEventHandler.UpdateUiItm += PrivateUiItmUpdate;
            _ThreadSdkEventHandler.UpdateUiAnalysisPage += PrivateUiAnalysisPageUpdate;

            // Pushes the initial -1 page selections into the five containers, so no page button
            // shows as selected before the first device report.
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.BaseSettingsView, _PageBase);
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.BmeSettingsView, _PageBme);
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.SmallOledSettingsView, _PageSmallOled);
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.BentleySettingsView, _PageBentley);
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.GtswxSettingsView, _PageGtswx);

            // Binding runs last, so the initial fill above cannot reach OnPropertyChangedViewModel
            // through the PropertyChanged handlers.
            SetupBinding();
        }

        /// <summary>
        /// Must run before unit changes are expected to reach the ITM views, because this is where
        /// the UnitChanged subscription is made. It also restores each section's expanded state
        /// from the saved settings.
        /// </summary>
        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            _PCUiUserControlFlyoutSettings.UnitChanged += PrivateItmUnitSet;

            // Each of the five containers has a SPEED entry, and its label is set to the same
            // text.
            PCUiUserControlTabITM.BaseSettingsView["SPEED"].Label = "Speed";
            PCUiUserControlTabITM.BmeSettingsView["SPEED"].Label = "Speed";
            PCUiUserControlTabITM.SmallOledSettingsView["SPEED"].Label = "Speed";
            PCUiUserControlTabITM.BentleySettingsView["SPEED"].Label = "Speed";
            PCUiUserControlTabITM.GtswxSettingsView["SPEED"].Label = "Speed";

            PrivateItmIsExpanded();
        }

        /// <summary>
        /// Reverses only the subscription made in Initialize; the constructor's subscriptions are
        /// left in place.
        /// </summary>
        public void Uninitialize()
        {
            _PCUiUserControlFlyoutSettings.UnitChanged -= PrivateItmUnitSet;
        }

        /// <summary>
        /// The enabled check runs after the swap, so its page and screen commands go to the
        /// adapter passed in this call.
        /// </summary>
        public void SetITMDevice(DeviceControl.IDeviceITMAdapter ITMDevice)
        {
            // The swap happens under the lock, so a dispatcher-thread handler that already holds
            // _DeviceLocker finishes its work with the previous adapter.
            lock (_DeviceLocker)
            {
                _ITMDeviceAdapter = ITMDevice;
            }
            PrivateItmEnabledCheck();
        }

        /// <summary>
        /// Maps each container key to a relay command, and the five sections follow the same
        /// pattern. The command parameter is converted with Convert.ToInt32 in the handlers.
        /// PAGEIDX clicks pass true for IsClicked, which the page setters only log.
        /// </summary>
        private void SetupBinding()
        {
            // The enabled command ignores its parameter; PrivateItmEnabledCheck reads IsEnabled
            // from _ITMProfile instead.
            PCUiUserControlTabITM.BaseSettingsView[@"ITM_ENABLED"].Command = new PCUiCommandRelay(param => this.PrivateItmEnabledCheck());
            // Only the base section has an analysis page command. Choosing an analysis page there
            // takes the place of a base favourite page.
            PCUiUserControlTabITM.BaseSettingsView[@"PAGE_ANALYSIS_IDX"].Command = new PCUiCommandRelay(page => this.PrivatePageAnalysisSet(page, true));
            PCUiUserControlTabITM.BaseSettingsView[@"PAGEIDX"].Command = new PCUiCommandRelay(param => this.PrivateBasePageSet(param, true));
            PCUiUserControlTabITM.BaseSettingsView[@"PAGEIDX_FAV"].Command = new PCUiCommandRelay(param => this.PrivateFavoriteBasePageSet(param));
            PCUiUserControlTabITM.BaseSettingsView[@"ITM_DISPLAY_DURATION"].Command = new PCUiCommandRelay(param => this.PrivateItmBaseDurationSet());
            PCUiUserControlTabITM.BaseSettingsView[@"ITM_DEFAULT_SETTINGS"].Command = new PCUiCommandRelay(param => this.PrivateItmBaseDefaultSet());
            PCUiUserControlTabITM.BaseSettingsView[@"COMMAND_ITM_PARAM_VAL_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamBaseValueChanged(param));
            PCUiUserControlTabITM.BaseSettingsView[@"COMMAND_ITM_PARAM_THRESHOLD_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamBaseThresholdChanged(param));

            PCUiUserControlTabITM.BmeSettingsView[@"PAGEIDX"].Command = new PCUiCommandRelay(param => this.PrivateBMEPageSet(param, true));
            PCUiUserControlTabITM.BmeSettingsView[@"PAGEIDX_FAV"].Command = new PCUiCommandRelay(param => this.PrivateFavoriteBMEPageSet(param));
            PCUiUserControlTabITM.BmeSettingsView[@"ITM_DISPLAY_DURATION"].Command = new PCUiCommandRelay(param => this.PrivateItmBMEDurationSet());
            PCUiUserControlTabITM.BmeSettingsView[@"ITM_DEFAULT_SETTINGS"].Command = new PCUiCommandRelay(param => this.PrivateItmBMEDefaultSet());
            PCUiUserControlTabITM.BmeSettingsView[@"COMMAND_ITM_PARAM_VAL_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamBMEValueChanged(param));
            PCUiUserControlTabITM.BmeSettingsView[@"COMMAND_ITM_PARAM_THRESHOLD_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamBMEThresholdChanged(param));

            PCUiUserControlTabITM.SmallOledSettingsView[@"PAGEIDX"].Command = new PCUiCommandRelay(param => this.PrivateSmallOLEDPageSet(param, true));
            PCUiUserControlTabITM.SmallOledSettingsView[@"PAGEIDX_FAV"].Command = new PCUiCommandRelay(param => this.PrivateFavoriteSmallOLEDPageSet(param));
            PCUiUserControlTabITM.SmallOledSettingsView[@"ITM_DISPLAY_DURATION"].Command = new PCUiCommandRelay(param => this.PrivateItmSmallOledDurationSet());
            PCUiUserControlTabITM.SmallOledSettingsView[@"ITM_DEFAULT_SETTINGS"].Command = new PCUiCommandRelay(param => this.PrivateItmSmallOLEDDefaultSet());
            PCUiUserControlTabITM.SmallOledSettingsView[@"COMMAND_ITM_PARAM_VAL_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamSmallOLEDValueChanged(param));
            PCUiUserControlTabITM.SmallOledSettingsView[@"COMMAND_ITM_PARAM_THRESHOLD_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamSmallOLEDThresholdChanged(param));

            PCUiUserControlTabITM.BentleySettingsView[@"PAGEIDX"].Command = new PCUiCommandRelay(param => this.PrivateBentleyPageSet(param, true));
            PCUiUserControlTabITM.BentleySettingsView[@"PAGEIDX_FAV"].Command = new PCUiCommandRelay(param => this.PrivateFavoriteBentleyPageSet(param));
            PCUiUserControlTabITM.BentleySettingsView[@"ITM_DISPLAY_DURATION"].Command = new PCUiCommandRelay(param => this.PrivateItmBentleyDurationSet());
            PCUiUserControlTabITM.BentleySettingsView[@"ITM_DEFAULT_SETTINGS"].Command = new PCUiCommandRelay(param => this.PrivateItmBentleyDefaultSet());
            PCUiUserControlTabITM.BentleySettingsView[@"COMMAND_ITM_PARAM_VAL_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamBentleyValueChanged(param));
            PCUiUserControlTabITM.BentleySettingsView[@"COMMAND_ITM_PARAM_THRESHOLD_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamBentleyThresholdChanged(param));

            PCUiUserControlTabITM.GtswxSettingsView[@"PAGEIDX"].Command = new PCUiCommandRelay(param => this.PrivateGtswxPageSet(param, true));
            PCUiUserControlTabITM.GtswxSettingsView[@"PAGEIDX_FAV"].Command = new PCUiCommandRelay(param => this.PrivateFavoriteGtswxPageSet(param));
            PCUiUserControlTabITM.GtswxSettingsView[@"ITM_DISPLAY_DURATION"].Command = new PCUiCommandRelay(param => this.PrivateItmGtswxDurationSet());
            PCUiUserControlTabITM.GtswxSettingsView[@"ITM_DEFAULT_SETTINGS"].Command = new PCUiCommandRelay(param => this.PrivateItmGtswxDefaultSet());
            PCUiUserControlTabITM.GtswxSettingsView[@"COMMAND_ITM_PARAM_VAL_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamGtswxValueChanged(param));
            PCUiUserControlTabITM.GtswxSettingsView[@"COMMAND_ITM_PARAM_THRESHOLD_CHANGED"].Command = new PCUiCommandRelay(param => this.PrivateParamGtswxThresholdChanged(param));


            // Attaches the PropertyChanged handler on the first call only. A second call therefore
            // does not double every profile write.
            if (_FirstTime)
            {
                // Every binding value in all five containers forwards its edits to
                // OnPropertyChangedViewModel. That handler rebuilds the whole profile from all
                // five containers, not just the section that changed.
                foreach (KeyValuePair<string, ControlBindingValue> cont in PCUiUserControlTabITM.BaseSettingsView)
                {
                    cont.Value.PropertyChanged += OnPropertyChangedViewModel;
                }
                foreach (KeyValuePair<string, ControlBindingValue> cont in PCUiUserControlTabITM.BmeSettingsView)
                {
                    cont.Value.PropertyChanged += OnPropertyChangedViewModel;
                }
                foreach (KeyValuePair<string, ControlBindingValue> cont in PCUiUserControlTabITM.SmallOledSettingsView)
                {
                    cont.Value.PropertyChanged += OnPropertyChangedViewModel;
                }
                foreach (KeyValuePair<string, ControlBindingValue> cont in PCUiUserControlTabITM.BentleySettingsView)
                {
                    cont.Value.PropertyChanged += OnPropertyChangedViewModel;
                }
                foreach (KeyValuePair<string, ControlBindingValue> cont in PCUiUserControlTabITM.GtswxSettingsView)
                {
                    cont.Value.PropertyChanged += OnPropertyChangedViewModel;
                }

                _FirstTime = false;
            }
        }

        /// <summary>
        /// Applies the enabled state to the wheel. When enabled, it restores each section's
        /// favourite page and turns the ITM screen on. When disabled, it falls back to an analysis
        /// page and turns the screen off. TempProfile is copied before the lock from the profile as
        /// it stood. The index changes made on _ITMProfile inside the lock are copied into it
        /// afterwards, and the result is sent with SetProperty.
        /// </summary>
        private void PrivateItmEnabledCheck()
        {
            bool IsEnabled = false;
            FeatureControl.ITMProfile TempProfile = _ITMProfile.DeepCopy();
            lock (_DeviceLocker)
            {
                // Called before any page is sent, so the controller works from the current
                // favourites.
                _ITMController.SetFavouriteParams();
                if (_ITMProfile.IsEnabled)
                {
                    // An active analysis page is dropped when ITM is enabled, both in the field
                    // and in the profile's PageAnalysisIDX.
                    if (_PageAnalysis >= 1 && _PageAnalysis <= 5)
                    {
                        _PageAnalysis = -1;
                        _ITMProfile.BaseProfile.PageAnalysisIDX = -1;
                    }

                    // After the reset above, _PageAnalysis is never in 1..5, so this test holds in
                    // every case and the favourites are always applied.
                    if (_PageAnalysis <= 1 || _PageAnalysis >= 6)
                    {
                        // _PageAnalysis takes the profile's analysis index, which is -1 if it was
                        // just reset. Each section's page field becomes its favourite index.
                        _PageAnalysis = _ITMProfile.BaseProfile.PageAnalysisIDX;
                        _PageBase = _ITMProfile.BaseProfile.PageFavIDX;
                        _PageBme = _ITMProfile.BmeProfile.PageFavIDX;
                        _PageSmallOled = _ITMProfile.SmallOledProfile.PageFavIDX;
                        _PageBentley = _ITMProfile.BentleyProfile.PageFavIDX;
                        _PageGtswx = _ITMProfile.GtswxProfile.PageFavIDX;

                        // Each section has a display id: base 1, small OLED 2, BME 3 and Bentley
                        // 4. GTSWX also uses 3 and is sent after BME, so on display 3 the GTSWX
                        // favourite is the last page sent.
                        _ITMDeviceAdapter.ItmPageSet(1, _ITMProfile.BaseProfile.PageFavIDX);
                        _ITMDeviceAdapter.ItmPageSet(3, _ITMProfile.BmeProfile.PageFavIDX);
                        _ITMDeviceAdapter.ItmPageSet(2, _ITMProfile.SmallOledProfile.PageFavIDX);
                        _ITMDeviceAdapter.ItmPageSet(4, _ITMProfile.BentleyProfile.PageFavIDX);
                        _ITMDeviceAdapter.ItmPageSet(3, _ITMProfile.GtswxProfile.PageFavIDX);
                        IsEnabled = true;

                        _ITMDeviceAdapter.EnableITMScreen(true);
                    }
                }
                else
                {
                    // An analysis page in 1..5 that is already active is kept as it is. Otherwise
                    // analysis page 1 is forced, recorded in the profile, and every section's page
                    // field is set to 0.
                    if (_PageAnalysis > 0 && _PageAnalysis < 6)
                    {
                        // do not change anything
                        IsEnabled = false;
                    }
                    else
                    {
                        // Example: disabling with _PageAnalysis at -1 sends analysis page 1 to the
                        // wheel. PageAnalysisIDX becomes 1, the page fields become 0, and the
                        // profile sent below has IsEnabled false and PageAnalysisIDX 1.
                        _ITMDeviceAdapter.ITMAnalysisPageSet(1);
                        _ITMProfile.BaseProfile.PageAnalysisIDX = 1;
                        _PageAnalysis = _ITMProfile.BaseProfile.PageAnalysisIDX;
                        _PageBase = 0;
                        _PageBme = 0;
                        _PageSmallOled = 0;
                        _PageBentley = 0;
                        _PageGtswx = 0;
                        IsEnabled = false;
                    }
                    Thread.Sleep(100);//some time to let the wheels handle the analysis mode, ignore page set events
                    // Both disabled paths send fixed pages: 6 to display 3 (sent twice), 11 to
                    // display 2 and 5 to display 4. These are the same values the BME or GTSWX,
                    // small OLED and Bentley default handlers pass.
                    _ITMDeviceAdapter.ItmPageSet(3, 6);
                    _ITMDeviceAdapter.ItmPageSet(2, 11);
                    _ITMDeviceAdapter.ItmPageSet(4, 5);
                    _ITMDeviceAdapter.ItmPageSet(3, 6);
                    _ITMDeviceAdapter.EnableITMScreen(false);
                }
            }
            // Only the enabled result and the page indexes come from this call. Every other field
            // keeps the value copied before the lock.
            TempProfile.BaseProfile.IsEnabled = IsEnabled;
            TempProfile.BaseProfile.PageAnalysisIDX = _ITMProfile.BaseProfile.PageAnalysisIDX;
            TempProfile.BaseProfile.PageFavIDX = _ITMProfile.BaseProfile.PageFavIDX;

            TempProfile.BmeProfile.PageAnalysisIDX = _ITMProfile.BmeProfile.PageAnalysisIDX;
            TempProfile.BmeProfile.PageFavIDX = _ITMProfile.BmeProfile.PageFavIDX;

            TempProfile.BentleyProfile.PageFavIDX = _ITMProfile.BentleyProfile.PageFavIDX;

            TempProfile.GtswxProfile.PageFavIDX = _ITMProfile.GtswxProfile.PageFavIDX;

            TempProfile.SmallOledProfile.PageFavIDX = _ITMProfile.SmallOledProfile.PageFavIDX;

            SetProperty(TempProfile);
        }

        /// <summary>
        /// Copies the saved expanded or collapsed state of each section into the tab.
        /// </summary>
        private void PrivateItmIsExpanded()
        {
            _PCUiUserControlTabITM.ItmWheelBaseIsExpanded = Settings.Default.ItmWheelBaseIsExpanded;
            _PCUiUserControlTabITM.ItmSteeringWheelIsExpanded = Settings.Default.ItmSteeringWheelIsExpanded;
            _PCUiUserControlTabITM.ItmSmallOledIsExpanded = Settings.Default.ItmSmallOledIsExpanded;
            _PCUiUserControlTabITM.ItmBentleyIsExpanded = Settings.Default.ItmBentleyIsExpanded;
            _PCUiUserControlTabITM.ItmGtswxIsExpanded = Settings.Default.ItmGtswxIsExpanded;
        }

        /// <summary>
        /// When a wheel arrives, the main ITM entry and each section are shown or collapsed by
        /// their own flag. When it is removed, everything is collapsed. The Sw flag comes before
        /// the Rim flag; EventWheelArrived passes _IsItmSwSupported for Sw and _IsItmBMESupported
        /// for Rim.
        /// </summary>
        private void PrivateItmVisibilityUpdate(bool IsWheelArrived, bool IsVisibleItmWheelBase, bool IsVisibleItmSw, bool IsVisibleItmRim, bool IsVisibleItmBentley, bool IsVisibleItmGtswx, bool IsVisibleItmSmallOled)
        {
            if (IsWheelArrived)
            {
                UiWindowMain.Instance.ItmVisibility = Visibility.Visible;

                _PCUiUserControlTabITM.VisibilityItmWheelBase = IsVisibleItmWheelBase ? Visibility.Visible : Visibility.Collapsed;
                _PCUiUserControlTabITM.VisibilityItmRim = IsVisibleItmRim ? Visibility.Visible : Visibility.Collapsed;
                _PCUiUserControlTabITM.VisibilityItmSw = IsVisibleItmSw ? Visibility.Visible : Visibility.Collapsed;

                _PCUiUserControlTabITM.VisibilityItmBentley = IsVisibleItmBentley ? Visibility.Visible : Visibility.Collapsed;
                _PCUiUserControlTabITM.VisibilityItmGtswx = IsVisibleItmGtswx ? Visibility.Visible : Visibility.Collapsed;
                _PCUiUserControlTabITM.VisibilityItmSmallOled = IsVisibleItmSmallOled ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                _PCUiUserControlTabITM.VisibilityItmWheelBase = Visibility.Collapsed;
                _PCUiUserControlTabITM.VisibilityItmRim = Visibility.Collapsed;
                _PCUiUserControlTabITM.VisibilityItmSw = Visibility.Collapsed;
                _PCUiUserControlTabITM.VisibilityItmBentley = Visibility.Collapsed;
                _PCUiUserControlTabITM.VisibilityItmGtswx = Visibility.Collapsed;
                _PCUiUserControlTabITM.VisibilityItmSmallOled = Visibility.Collapsed;

                UiWindowMain.Instance.ItmVisibility = Visibility.Collapsed;

                // The main window index is compared with the ItmSettings enum value minus one. If
                // that page is currently selected it is now hidden, so the window switches to
                // MainPage instead of staying on an empty page.
                if (((int)UiWindowMain.PageIndex.ItmSettings - 1) == UiWindowMain.Instance.Index)
                {
                    UiWindowMain.Instance.Index = (int)UiWindowMain.PageIndex.MainPage;
                }
            }
        }

        /// <summary>
        /// Converts the duration entered in seconds to milliseconds; for example, IntValue 5 gives
        /// 5000. The four getters below do the same for their own containers.
        /// </summary>
        private int PrivateBaseDurationGet()
        {
            return Convert.ToInt32(PCUiUserControlTabITM.BaseSettingsView["ITM_DISPLAY_DURATION"].IntValue) * 1000;
        }
        private int PrivateBMEDurationGet()
        {
            return Convert.ToInt32(PCUiUserControlTabITM.BmeSettingsView["ITM_DISPLAY_DURATION"].IntValue) * 1000;
        }
        private int PrivateSmallOLEDDurationGet()
        {
            return Convert.ToInt32(PCUiUserControlTabITM.SmallOledSettingsView["ITM_DISPLAY_DURATION"].IntValue) * 1000;
        }
        private int PrivateBentleyDurationGet()
        {
            return Convert.ToInt32(PCUiUserControlTabITM.BentleySettingsView["ITM_DISPLAY_DURATION"].IntValue) * 1000;
        }
        private int PrivateGtswxDurationGet()
        {
            return Convert.ToInt32(PCUiUserControlTabITM.GtswxSettingsView["ITM_DISPLAY_DURATION"].IntValue) * 1000;
        }

        /// <summary>
        /// Writes one section's display duration into a copy of the profile and sends it.
        /// _ITMProfile itself changes only when UpdateViewFromSettings next receives a profile. The
        /// other four duration setters work the same way.
        /// </summary>
        private void PrivateItmBaseDurationSet()
        {
            var profile = _ITMProfile.DeepCopy();
            profile.BaseProfile.DisplayDurationInMs = PrivateBaseDurationGet();
            SetProperty(profile);
        }

        private void PrivateItmBMEDurationSet()
        {
            var profile = _ITMProfile.DeepCopy();
            profile.BmeProfile.DisplayDurationInMs = PrivateBMEDurationGet();
            SetProperty(profile);
        }

        private void PrivateItmSmallOledDurationSet()
        {
            var profile = _ITMProfile.DeepCopy();
            profile.SmallOledProfile.DisplayDurationInMs = PrivateSmallOLEDDurationGet();
            SetProperty(profile);
        }

        private void PrivateItmBentleyDurationSet()
        {
            var profile = _ITMProfile.DeepCopy();
            profile.BentleyProfile.DisplayDurationInMs = PrivateBentleyDurationGet();
            SetProperty(profile);
        }

        private void PrivateItmGtswxDurationSet()
        {
            var profile = _ITMProfile.DeepCopy();
            profile.GtswxProfile.DisplayDurationInMs = PrivateGtswxDurationGet();
            SetProperty(profile);
        }

        /// <summary>
        /// Clicking a page that is not yet the favourite makes it the favourite and shows it on the
        /// wheel. Clicking the current favourite clears it to -1 without changing the shown page.
        /// Example: with favourite 2, clicking 4 sets favourite 4 and sends page 4; clicking 4
        /// again sets the favourite to -1.
        /// </summary>
        private void PrivateFavoriteBasePageSet(object value)
        {
            int page = Convert.ToInt32(value);
            var profile = _ITMProfile.DeepCopy();
            if (profile.BaseProfile.PageFavIDX != page)
            {
                profile.BaseProfile.PageFavIDX = page;
                // For the base section, a favourite page and an analysis page exclude each other,
                // so the stored analysis index is cleared.
                profile.BaseProfile.PageAnalysisIDX = -1;
                SetProperty(profile);
                // SetFavouriteParams runs after the profile is sent. PrivateBasePageSet runs it
                // again once it has written PageIDX into the controller.
                _ITMController.SetFavouriteParams();
                PrivateBasePageSet(page, true);
            }
            else
            {
                profile.BaseProfile.PageFavIDX = -1;
                SetProperty(profile);
                _ITMController.SetFavouriteParams();
            }
        }

        /// <summary>
        /// Same toggle as the base favourite on display 3, but without touching the analysis index.
        /// </summary>
        private void PrivateFavoriteBMEPageSet(object value)
        {
            int page = Convert.ToInt32(value);
            var profile = _ITMProfile.DeepCopy();
            if (profile.BmeProfile.PageFavIDX != page)
            {
                profile.BmeProfile.PageFavIDX = page;
                SetProperty(profile);
                _ITMController.SetFavouriteParams();
                PrivateBMEPageSet(page, true);
            }
            else
            {
                profile.BmeProfile.PageFavIDX = -1;
                SetProperty(profile);
                _ITMController.SetFavouriteParams();
            }
        }

        /// <summary>
        /// Same toggle as the base favourite on display 2, but without touching the analysis index.
        /// </summary>
        private void PrivateFavoriteSmallOLEDPageSet(object value)
        {
            int page = Convert.ToInt32(value);
            var profile = _ITMProfile.DeepCopy();
            if (profile.SmallOledProfile.PageFavIDX != page)
            {
                profile.SmallOledProfile.PageFavIDX = page;
                SetProperty(profile);
                _ITMController.SetFavouriteParams();
                PrivateSmallOLEDPageSet(page, true);
            }
            else
            {
                profile.SmallOledProfile.PageFavIDX = -1;
                SetProperty(profile);
                _ITMController.SetFavouriteParams();
            }
        }
        /// <summary>
        /// Same toggle as the base favourite on display 4, but without touching the analysis index.
        /// </summary>
        private void PrivateFavoriteBentleyPageSet(object value)
        {
            int page = Convert.ToInt32(value);
            var profile = _ITMProfile.DeepCopy();
            if (profile.BentleyProfile.PageFavIDX != page)
            {
                profile.BentleyProfile.PageFavIDX = page;
                SetProperty(profile);
                _ITMController.SetFavouriteParams();
                PrivateBentleyPageSet(page, true);
            }
            else
            {
                profile.BentleyProfile.PageFavIDX = -1;
                SetProperty(profile);
                _ITMController.SetFavouriteParams();
            }
        }

        /// <summary>
        /// Same toggle as the base favourite on display 3 through the GTSWX setter, but without
        /// touching the analysis index.
        /// </summary>
        private void PrivateFavoriteGtswxPageSet(object value)
        {
            int page = Convert.ToInt32(value);
            var profile = _ITMProfile.DeepCopy();
            if (profile.GtswxProfile.PageFavIDX != page)
            {
                profile.GtswxProfile.PageFavIDX = page;
                SetProperty(profile);
                _ITMController.SetFavouriteParams();
                PrivateGtswxPageSet(page, true);
            }
            else
            {
                profile.GtswxProfile.PageFavIDX = -1;
                SetProperty(profile);
                _ITMController.SetFavouriteParams();
            }
        }

        /// <summary>
        /// A fresh ITMProfile supplies the default base section, and only that section of the copy
        /// is replaced. The profile is sent, page 6 is sent to display 1, and the view is refreshed
        /// at once from the copy, which also makes that copy _ITMProfile. Finally the section is
        /// expanded.
        /// </summary>
        private void PrivateItmBaseDefaultSet()
        {
            var TempProfile = new FeatureControl.ITMProfile();
            var profile = _ITMProfile.DeepCopy();
            profile.BaseProfile = TempProfile.BaseProfile;
            SetProperty(profile);
            _ITMController.SetFavouriteParams();

            PrivateBasePageSet(6, false);
            UpdateViewFromSettings(profile);

            _PCUiUserControlTabITM.ItmWheelBaseIsExpanded = true;
        }

        /// <summary>
        /// Resets only the BME section to its default, sends page 6 to display 3, refreshes the
        /// view from the copy and expands the section.
        /// </summary>
        private void PrivateItmBMEDefaultSet()
        {
            var TempProfile = new FeatureControl.ITMProfile();
            var profile = _ITMProfile.DeepCopy();
            profile.BmeProfile = TempProfile.BmeProfile;
            SetProperty(profile);
            _ITMController.SetFavouriteParams();

            PrivateBMEPageSet(6, false);
            UpdateViewFromSettings(profile);

            _PCUiUserControlTabITM.ItmSteeringWheelIsExpanded = true;
        }

        /// <summary>
        /// Resets only the small OLED section to its default, sends page 11 to display 2, refreshes
        /// the view and expands the section.
        /// </summary>
        private void PrivateItmSmallOLEDDefaultSet()
        {
            var TempProfile = new FeatureControl.ITMProfile();
            var profile = _ITMProfile.DeepCopy();
            profile.SmallOledProfile = TempProfile.SmallOledProfile;
            SetProperty(profile);
            _ITMController.SetFavouriteParams();

            PrivateSmallOLEDPageSet(11, false);
            UpdateViewFromSettings(profile);

            _PCUiUserControlTabITM.ItmSmallOledIsExpanded = true;
        }

        /// <summary>
        /// Resets only the Bentley section to its default, sends page 5 to display 4, refreshes the
        /// view and expands the section.
        /// </summary>
        private void PrivateItmBentleyDefaultSet()
        {
            var TempProfile = new FeatureControl.ITMProfile();
            var profile = _ITMProfile.DeepCopy();
            profile.BentleyProfile = TempProfile.BentleyProfile;
            SetProperty(profile);
            _ITMController.SetFavouriteParams();

            PrivateBentleyPageSet(5, false);
            UpdateViewFromSettings(profile);

            _PCUiUserControlTabITM.ItmBentleyIsExpanded = true;
        }

        /// <summary>
        /// Resets only the GTSWX section to its default, sends page 6 to display 3, refreshes the
        /// view and expands the section.
        /// </summary>
        private void PrivateItmGtswxDefaultSet()
        {
            var TempProfile = new FeatureControl.ITMProfile();
            var profile = _ITMProfile.DeepCopy();
            profile.GtswxProfile = TempProfile.GtswxProfile;
            SetProperty(profile);
            _ITMController.SetFavouriteParams();

            PrivateGtswxPageSet(6, false);
            UpdateViewFromSettings(profile);

            _PCUiUserControlTabITM.ItmGtswxIsExpanded = true;
        }

        /// <summary>
        /// The command parameter is an FS_ITM_PARAM_ID number. The helper flips the matching flag
        /// in the copied section, then the whole copy is sent. While ITM is disabled the section
        /// comes back unchanged, but the unchanged copy is still sent.
        /// </summary>
        private void PrivateParamBaseValueChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.BaseProfile = PrivateParamValueChanged(profile.BaseProfile, value);

            SetProperty(profile);
        }

        private void PrivateParamBMEValueChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.BmeProfile = PrivateParamValueChanged(profile.BmeProfile, value);

            SetProperty(profile);
        }

        private void PrivateParamSmallOLEDValueChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.SmallOledProfile = PrivateParamValueChanged(profile.SmallOledProfile, value);

            SetProperty(profile);
        }

        private void PrivateParamBentleyValueChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.BentleyProfile = PrivateParamValueChanged(profile.BentleyProfile, value);

            SetProperty(profile);
        }

        private void PrivateParamGtswxValueChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.GtswxProfile = PrivateParamValueChanged(profile.GtswxProfile, value);

            SetProperty(profile);
        }

        /// <summary>
        /// Flips the limit flag for the given FS_ITM_PARAM_ID in the copied base section, then
        /// sends the copy. Unlike value changes, this also happens while ITM is disabled.
        /// </summary>
        private void PrivateParamBaseThresholdChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.BaseProfile = PrivateParamThresholdChanged(profile.BaseProfile, value);

            SetProperty(profile);
        }

        private void PrivateParamBMEThresholdChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.BmeProfile = PrivateParamThresholdChanged(profile.BmeProfile, value);

            SetProperty(profile);
        }

        private void PrivateParamSmallOLEDThresholdChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.SmallOledProfile = PrivateParamThresholdChanged(profile.SmallOledProfile, value);

            SetProperty(profile);
        }

        private void PrivateParamBentleyThresholdChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.BentleyProfile = PrivateParamThresholdChanged(profile.BentleyProfile, value);

            SetProperty(profile);
        }

        private void PrivateParamGtswxThresholdChanged(object value)
        {
            var profile = _ITMProfile.DeepCopy();

            profile.GtswxProfile = PrivateParamThresholdChanged(profile.GtswxProfile, value);

            SetProperty(profile);
        }

        /// <summary>
        /// PageIDX is written into the controller's profile before the availability check. The
        /// controller therefore records the chosen page even with no device, but the wheel,
        /// _PageBase and _PageAnalysis stay unchanged. When a device is present, the page goes to
        /// display 1 and any analysis page is cleared, because the two exclude each other.
        /// </summary>
        private void PrivateBasePageSet(object Index, bool IsClicked)
        {
            int PageIndex = Convert.ToInt32(Index);
            _ITMController.ITMProfile.BaseProfile.PageIDX = PageIndex;
            _ITMController.SetFavouriteParams();
            lock (_DeviceLocker)
            {
                // Returning from inside the lock statement still releases _DeviceLocker.
                if (!_ITMDeviceAdapter.IsAvaiable()) return;
                LOGGER.Trace(LOG_LEVEL.ITM, ">> PCViewModelITM::PrivateBasePageSet()");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   PageIndex: {PageIndex.ToString()}");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   IsClicked: {IsClicked.ToString()}");
                _ITMDeviceAdapter.ItmPageSet(1, PageIndex);
                _PageBase = PageIndex;
                _PageAnalysis = -1;
                LOGGER.Trace(LOG_LEVEL.ITM, "<< PCViewModelITM::PrivateBasePageSet()");
            }
        }

        /// <summary>
        /// Same steps as the base setter on display 2. There is no analysis page to clear.
        /// </summary>
        private void PrivateSmallOLEDPageSet(object Index, bool IsClicked)
        {
            int PageIndex = Convert.ToInt32(Index);
            _ITMController.ITMProfile.SmallOledProfile.PageIDX = PageIndex;
            _ITMController.SetFavouriteParams();
            lock (_DeviceLocker)
            {
                if (!_ITMDeviceAdapter.IsAvaiable()) return;
                LOGGER.Trace(LOG_LEVEL.ITM, ">> PCViewModelITM::PrivateSmallOLEDPageSet()");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   PageIndex: {PageIndex.ToString()}");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   IsClicked: {IsClicked.ToString()}");
                _ITMDeviceAdapter.ItmPageSet(2, PageIndex);
                _PageSmallOled = PageIndex;
                LOGGER.Trace(LOG_LEVEL.ITM, "<< PCViewModelITM::PrivateSmallOLEDPageSet()");
            }
        }
        /// <summary>
        /// Same steps as the base setter on display 3.
        /// </summary>
        private void PrivateBMEPageSet(object Index, bool IsClicked)
        {
            int PageIndex = Convert.ToInt32(Index);
            _ITMController.ITMProfile.BmeProfile.PageIDX = PageIndex;
            _ITMController.SetFavouriteParams();
            lock (_DeviceLocker)
            {
                if (!_ITMDeviceAdapter.IsAvaiable()) return;
                LOGGER.Trace(LOG_LEVEL.ITM, ">> PCViewModelITM::PrivateBMEPageSet()");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   PageIndex: {PageIndex.ToString()}");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   IsClicked: {IsClicked.ToString()}");
                _ITMDeviceAdapter.ItmPageSet(3, PageIndex);
                _PageBme = PageIndex;
                LOGGER.Trace(LOG_LEVEL.ITM, "<< PCViewModelITM::PrivateBMEPageSet()");
            }
        }

        /// <summary>
        /// Same steps as the base setter on display 4.
        /// </summary>
        private void PrivateBentleyPageSet(object Index, bool IsClicked)
        {
            int PageIndex = Convert.ToInt32(Index);
            _ITMController.ITMProfile.BentleyProfile.PageIDX = PageIndex;
            _ITMController.SetFavouriteParams();
            lock (_DeviceLocker)
            {
                if (!_ITMDeviceAdapter.IsAvaiable()) return;
                LOGGER.Trace(LOG_LEVEL.ITM, ">> PCViewModelITM::PrivateBentleyPageSet()");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   PageIndex: {PageIndex.ToString()}");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   IsClicked: {IsClicked.ToString()}");
                _ITMDeviceAdapter.ItmPageSet(4, PageIndex);
                _PageBentley = PageIndex;
                LOGGER.Trace(LOG_LEVEL.ITM, "<< PCViewModelITM::PrivateBentleyPageSet()");
            }
        }

        /// <summary>
        /// Same steps on display 3, the display BME also uses.
        /// </summary>
        private void PrivateGtswxPageSet(object Index, bool IsClicked)
        {
            int PageIndex = Convert.ToInt32(Index);
            _ITMController.ITMProfile.GtswxProfile.PageIDX = PageIndex;
            _ITMController.SetFavouriteParams();
            lock (_DeviceLocker)
            {
                if (!_ITMDeviceAdapter.IsAvaiable()) return;
                LOGGER.Trace(LOG_LEVEL.ITM, ">> PCViewModelITM::PrivateGtswxPageSet()");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   PageIndex: {PageIndex.ToString()}");
                LOGGER.Trace(LOG_LEVEL.ITM, $"   IsClicked: {IsClicked.ToString()}");
                _ITMDeviceAdapter.ItmPageSet(3, PageIndex);
                _PageGtswx = PageIndex;
                LOGGER.Trace(LOG_LEVEL.ITM, "<< PCViewModelITM::PrivateGtswxPageSet()");
            }
        }
        /// <summary>
        /// With IsClicked false, reselecting the current analysis page returns with no device call
        /// and no profile write; the shown binding always passes true. If no device is present the
        /// method also returns without writing the profile. Example: clicking 3 sends analysis page
        /// 3, sets _PageAnalysis to 3, and stores PageAnalysisIDX 3. If ITM is enabled, it also
        /// sets the base favourite to 0.
        /// </summary>
        private void PrivatePageAnalysisSet(object page, bool IsClicked)
        {
            int PageIndex = Convert.ToInt32(page);
            FeatureControl.ITMProfile TempProfile = _ITMProfile.DeepCopy();
            if (IsClicked || _PageAnalysis != PageIndex)
            {
                lock (_DeviceLocker)
                {
                    if (!_ITMDeviceAdapter.IsAvaiable()) return;

                    _ITMDeviceAdapter.ITMAnalysisPageSet(PageIndex);
                    _PageAnalysis = PageIndex;

                    if (_ITMProfile.IsEnabled == true)
                    {
                        TempProfile.BaseProfile.PageFavIDX = 0;
                    }
                }
            }
            else { return; }

            TempProfile.BaseProfile.PageAnalysisIDX = PageIndex;
            SetProperty(TempProfile);
        }

        /// <summary>
        /// Runs on the dispatcher thread, and is also called from EventWheelArrived with a chosen
        /// id. It returns false with no refresh when no device is present. Under the lock it reads
        /// the shown page for the section whose id matches DeviceId, then refreshes units and lets
        /// the controller check for a clear screen.
        /// </summary>
        private bool PrivateUiItmUpdate(ushort DeviceId)
        {
            lock (_DeviceLocker)
            {
                if (!_ITMDeviceAdapter.IsAvaiable()) return false;
                LOGGER.Trace(LOG_LEVEL.ITM, $">> PCViewModelITM::PrivateUiItmUpdate(): device {DeviceId}");

                if ((_ITMDeviceAdapter.HasBaseITM()) && (DeviceControl.ITMCONST.BASEID == DeviceId))
                {
                    _PageBase = _ITMDeviceAdapter.DeterminePageFromData(DeviceControl.ITMCONST.BASEID);
                    // When the wheel reports base page 6, the analysis page is also read. A value
                    // in 1..5 makes analysis active and sets _PageBase to -1. Any other value
                    // leaves base 6 with _PageAnalysis at -1. Example: base 6 with analysis 2
                    // gives _PageBase -1 and _PageAnalysis 2.
                    if (6 == _PageBase)
                    {
                        int wheelAnalysisPage = _ITMDeviceAdapter.ITMAnalysisPageGet();
                        _PageAnalysis = -1;
                        if ((wheelAnalysisPage <= 5) && (wheelAnalysisPage >= 1))
                        {
                            _PageAnalysis = wheelAnalysisPage;
                            _PageBase = -1;
                        }
                    }
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   Device: Base");
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   Detected Page:   {_PageBase.ToString()}");
                }

                if ((_ITMDeviceAdapter.HasGtswxITM()) && (DeviceControl.ITMCONST.GTSWXID == DeviceId))
                {
                    _PageGtswx = _ITMDeviceAdapter.DeterminePageFromData(DeviceControl.ITMCONST.GTSWXID);
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   Device: GTSWX");
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   Detected Page:   {_PageGtswx.ToString()}");
                }

                // The BME page is read only when the adapter reports no GTSWX ITM. On a GTSWX
                // setup, the GTSWX branch above handles the page instead.
                if ((_ITMDeviceAdapter.HasBMEITM()) && !_ITMDeviceAdapter.HasGtswxITM() && DeviceControl.ITMCONST.BMEID == DeviceId)
                {
                    _PageBme = _ITMDeviceAdapter.DeterminePageFromData(DeviceControl.ITMCONST.BMEID);
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   Device: BME");
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   Detected Page:   {_PageBme.ToString()}");
                }

                if ((_ITMDeviceAdapter.HasBentleyITM()) && (DeviceControl.ITMCONST.BENTLEYID == DeviceId) && (_ITMDeviceAdapter.HasBentleyITM()))
                {
                    _PageBentley = _ITMDeviceAdapter.DeterminePageFromData(DeviceControl.ITMCONST.BENTLEYID);
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   Device: Bentley");
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   Detected Page:   {_PageBentley.ToString()}");
                }

                // Sends the unit labels and unit enums again on every page report.
                PrivateItmUnitSet();

                _ITMController.CheckForClearScreen();
                LOGGER.Trace(LOG_LEVEL.ITM, "<< PCViewModelITM::PrivateUiItmUpdate()");
            }
            // Invoke blocks until the UI thread has refreshed the view. Doing it after the lock is
            // released means a UI command waiting on _DeviceLocker cannot block both threads.
            Application.Current.Dispatcher.Invoke(() => { UpdateViewFromSettings(_ITMProfile); });
            return true;
        }

        /// <summary>
        /// Reads the base analysis page after the wheel signals a change. A value in 1..5 makes
        /// analysis active and sets _PageBase to -1. The value 6 means the base page is shown, so
        /// _PageBase becomes 6 and _PageAnalysis becomes -1. Other values stay in _PageAnalysis and
        /// leave _PageBase unchanged.
        /// </summary>
        private bool PrivateUiAnalysisPageUpdate()
        {
            LOGGER.Trace(LOG_LEVEL.ITM, $">> PCViewModelITM::PrivateUiAnalysisPageUpdate()");

            lock (_DeviceLocker)
            {
                if (!_ITMDeviceAdapter.IsAvaiable()) return false;
                
                if (_ITMDeviceAdapter.HasBaseITM())
                {
                    _PageAnalysis = _ITMDeviceAdapter.ITMAnalysisPageGet();

                    if ((_PageAnalysis <= 5) && (_PageAnalysis >= 1))
                    {
                        _PageBase = -1;
                    }
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   _PageAnalysis: {_PageAnalysis.ToString()}");
                    LOGGER.Trace(LOG_LEVEL.ITM, $"   _PageBase:     {_PageBase.ToString()}");

                    if (6 == _PageAnalysis)
                    {
                        _PageBase = _PageAnalysis;
                        _PageAnalysis = -1;
                        LOGGER.Trace(LOG_LEVEL.ITM, $"   Toggled _PageAnalysis: {_PageAnalysis.ToString()}");
                        LOGGER.Trace(LOG_LEVEL.ITM, $"   Toggled _PageBase:     {_PageBase.ToString()}");
                    }
                }
            }
            // As with page updates, the view refresh is sent to the UI thread after the lock is
            // released.
            Application.Current.Dispatcher.Invoke(() => { UpdateViewFromSettings(_ITMProfile); });
            LOGGER.Trace(LOG_LEVEL.ITM, $"<< PCViewModelITM::PrivateUiAnalysisPageUpdate()");
            return true;
        }

        /// <summary>
        /// Shows °F when UnitTemperature is 1 and °C for any other value, in all five containers.
        /// </summary>
        private void PrivateTemperatureLabelUpdate()
        {
            PCUiUserControlTabITM.BaseSettingsView["UI_ITM_UNIT_TEMPERATURE"].Label = _PCUiUserControlFlyoutSettings.UnitTemperature == 1 ? "°F" : "°C";
            PCUiUserControlTabITM.BmeSettingsView["UI_ITM_UNIT_TEMPERATURE"].Label = _PCUiUserControlFlyoutSettings.UnitTemperature == 1 ? "°F" : "°C";
            PCUiUserControlTabITM.BentleySettingsView["UI_ITM_UNIT_TEMPERATURE"].Label = _PCUiUserControlFlyoutSettings.UnitTemperature == 1 ? "°F" : "°C";
            PCUiUserControlTabITM.GtswxSettingsView["UI_ITM_UNIT_TEMPERATURE"].Label = _PCUiUserControlFlyoutSettings.UnitTemperature == 1 ? "°F" : "°C";
            PCUiUserControlTabITM.SmallOledSettingsView["UI_ITM_UNIT_TEMPERATURE"].Label = _PCUiUserControlFlyoutSettings.UnitTemperature == 1 ? "°F" : "°C";
        }

        /// <summary>
        /// Shows G when UnitVolume is 1 and L for any other value, in all five containers.
        /// </summary>
        private void PrivateVolumeLabelUpdate()
        {
            PCUiUserControlTabITM.BaseSettingsView["UI_ITM_UNIT_VOLUME"].Label = _PCUiUserControlFlyoutSettings.UnitVolume == 1 ? "G" : "L";
            PCUiUserControlTabITM.BmeSettingsView["UI_ITM_UNIT_VOLUME"].Label = _PCUiUserControlFlyoutSettings.UnitVolume == 1 ? "G" : "L";
            PCUiUserControlTabITM.BentleySettingsView["UI_ITM_UNIT_VOLUME"].Label = _PCUiUserControlFlyoutSettings.UnitVolume == 1 ? "G" : "L";
            PCUiUserControlTabITM.GtswxSettingsView["UI_ITM_UNIT_VOLUME"].Label = _PCUiUserControlFlyoutSettings.UnitVolume == 1 ? "G" : "L";
            PCUiUserControlTabITM.SmallOledSettingsView["UI_ITM_UNIT_VOLUME"].Label = _PCUiUserControlFlyoutSettings.UnitVolume == 1 ? "G" : "L";
        }
        /// <summary>
        /// Shows (MPH) when UnitSpeed is 1 and (KPH) for any other value, in all five containers.
        /// </summary>
        private void PrivateSpeedLabelUpdate()
        {
            PCUiUserControlTabITM.BaseSettingsView["UI_ITM_UNIT_SPEED"].Label = _PCUiUserControlFlyoutSettings.UnitSpeed == 1 ? "(MPH)" : "(KPH)";
            PCUiUserControlTabITM.BmeSettingsView["UI_ITM_UNIT_SPEED"].Label = _PCUiUserControlFlyoutSettings.UnitSpeed == 1 ? "(MPH)" : "(KPH)";
            PCUiUserControlTabITM.BentleySettingsView["UI_ITM_UNIT_SPEED"].Label = _PCUiUserControlFlyoutSettings.UnitSpeed == 1 ? "(MPH)" : "(KPH)";
            PCUiUserControlTabITM.GtswxSettingsView["UI_ITM_UNIT_SPEED"].Label = _PCUiUserControlFlyoutSettings.UnitSpeed == 1 ? "(MPH)" : "(KPH)";
            PCUiUserControlTabITM.SmallOledSettingsView["UI_ITM_UNIT_SPEED"].Label = _PCUiUserControlFlyoutSettings.UnitSpeed == 1 ? "(MPH)" : "(KPH)";
        }

        /// <summary>
        /// Runs on UnitChanged, on every device page report and when a wheel arrives. It updates
        /// the labels in all five containers, then passes the same choices as SDK enums to the
        /// shared service, with speed, volume and temperature in that order.
        /// </summary>
        private void PrivateItmUnitSet()
        {
            // unit label update
            PrivateSpeedLabelUpdate();
            PrivateTemperatureLabelUpdate();
            PrivateVolumeLabelUpdate();

            // unit update
            var EnumUnitSpeed = _PCUiUserControlFlyoutSettings.UnitSpeed == 1 ? SPEED_UNIT.SPEED_UNIT_MPH : SPEED_UNIT.SPEED_UNIT_KPH;
            var EnumUnitTemperature = _PCUiUserControlFlyoutSettings.UnitTemperature == 1 ? TEMPERATURE_UNIT.TEMPERATURE_UNIT_FAHRENHEIT : TEMPERATURE_UNIT.TEMPERATURE_UNIT_CELSIUS;
            var EnumUnitVolume = _PCUiUserControlFlyoutSettings.UnitVolume == 1 ? VOLUME_UNIT.VOLUME_UNIT_GALLON : VOLUME_UNIT.VOLUME_UNIT_LITER;
            PCThreadDeviceWheelMain.FanalabService.SettingsUnitSet(EnumUnitSpeed, EnumUnitVolume, EnumUnitTemperature);
        }
        /// <summary>
        /// Wraps a bare ITM profile in an aggregation whose other sections are null, so the
        /// aggregation overload handles it.
        /// </summary>
        public void UpdateViewFromSettings(FeatureControl.ITMProfile ITMProfiles)
        {
            var profile = new FeatureControl.FeaturePropertyAggregation(null, null, null, null, null, null, null);
            profile.ITMProfileCopySet = ITMProfiles;
            UpdateViewFromSettings(profile);
        }

        /// <summary>
        /// An aggregation without an ITM profile leaves both the view and _ITMProfile untouched.
        /// Otherwise the containers are filled from the profile. Then the page fields, which the
        /// profile does not carry, set the selected page of each section and the base analysis
        /// page.
        /// </summary>
        public void UpdateViewFromSettings(FeatureControl.FeaturePropertyAggregation Profiles)
        {
            if (!Profiles.HasItmProfile) return;
            _ITMProfile = Profiles.ITMProfileCopyGet;

            _IsUpdatingView = true;
            PCViewModelITMModelConverter.GetControlBindingContainer(PCUiUserControlTabITM.BaseSettingsView,
                                                                     PCUiUserControlTabITM.BmeSettingsView,
                                                                     PCUiUserControlTabITM.SmallOledSettingsView,
                                                                     PCUiUserControlTabITM.BentleySettingsView,
                                                                     PCUiUserControlTabITM.GtswxSettingsView,
                                                                     _ITMProfile);
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.BaseSettingsView, _PageBase);
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.BmeSettingsView, _PageBme);
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.SmallOledSettingsView, _PageSmallOled);
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.BentleySettingsView, _PageBentley);
            PCViewModelITMModelConverter.SetControlBindingContainerPage(PCUiUserControlTabITM.GtswxSettingsView, _PageGtswx);
            PCViewModelITMModelConverter.SetControlBindingContainerAnalysisPage(PCUiUserControlTabITM.BaseSettingsView, _PageAnalysis);
            _IsUpdatingView = false;
            _ITMController.SetFavouriteParams();
        }

        /// <summary>
        /// Sends only the ITM section. The other sections of the aggregation are null.
        /// </summary>
        private void SetProperty(FeatureControl.ITMProfile Profile)
        {
            var profile = new FeatureControl.FeaturePropertyAggregation(null, null, null, null, null, null, null);
            profile.ITMProfileCopySet = Profile;
            _FanalabProfileHandler.FeaturePropertySet(profile);
        }

        /// <summary>
        /// Runs for any edit in any of the five containers. It rebuilds a complete profile from the
        /// current container contents and sends it. While UpdateViewFromSettings is writing, the
        /// edits it raises are skipped.
        /// </summary>
        private void OnPropertyChangedViewModel(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!_IsUpdatingView)
            {
                var profile = PCViewModelITMModelConverter.GetProfileFromContainer(PCUiUserControlTabITM.BaseSettingsView, PCUiUserControlTabITM.BmeSettingsView, PCUiUserControlTabITM.SmallOledSettingsView, PCUiUserControlTabITM.BentleySettingsView, PCUiUserControlTabITM.GtswxSettingsView);

                SetProperty(profile);
            }
        }

        /// <summary>
        /// Saves the page state held in the controller's profile into a copy of the current profile
        /// before the device goes away. This matters because the page setters write PageIDX only
        /// into the controller. The adapter's callbacks are then unsubscribed and all ITM sections
        /// are hidden.
        /// </summary>
        public void EventWheelRemoved(bool RimChangeOnly)
        {
            var profile = _ITMProfile.DeepCopy();
            profile.BaseProfile.PageAnalysisIDX = _ITMController.ITMProfile.BaseProfile.PageAnalysisIDX;
            profile.BaseProfile.PageFavIDX = _ITMController.ITMProfile.BaseProfile.PageFavIDX;
            profile.BaseProfile.PageIDX = _ITMController.ITMProfile.BaseProfile.PageIDX;

            profile.BmeProfile.PageAnalysisIDX = _ITMController.ITMProfile.BmeProfile.PageFavIDX;
            profile.BmeProfile.PageFavIDX = _ITMController.ITMProfile.BmeProfile.PageFavIDX;
            profile.BmeProfile.PageIDX = _ITMController.ITMProfile.BmeProfile.PageIDX;

            profile.BentleyProfile.PageFavIDX = _ITMController.ITMProfile.BentleyProfile.PageFavIDX;
            profile.BentleyProfile.PageIDX = _ITMController.ITMProfile.BentleyProfile.PageIDX;

            profile.GtswxProfile.PageFavIDX = _ITMController.ITMProfile.GtswxProfile.PageFavIDX;
            profile.GtswxProfile.PageIDX = _ITMController.ITMProfile.GtswxProfile.PageIDX;

            SetProperty(profile);

            // This call is made without taking _DeviceLocker.
            if (_ITMDeviceAdapter != null) _ITMDeviceAdapter.UnsubscribeCallbacks();

            PrivateItmVisibilityUpdate(false, false, false, false, false, false, false);
        }

        /// <summary>
        /// Sets the wheel's ITM capabilities, section visibility, expansion state, base and rim
        /// names, and units. It then reads the current page for one display only. BME is checked
        /// first and uses id 3, then the rim display uses 2, Bentley 4 and GTSWX 3; the first
        /// supported one is read.
        /// </summary>
        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel)
        {
            _ITMController.SetFavouriteParams();
            _PCUiUserControlTabITM.IsITMAvailable = DeviceWheel.Properties.IsItmDisplaySupported;

            var IsItmWheelBaseSupported = PCUtilDevice.IsItmWheelBaseSupported(DeviceWheel.Properties.BaseType);

            _IsItmBMESupported = PCUtilDevice.IsItmButtonModuleSupported(DeviceWheel.Properties.SteeringWheelType,
                                                                         DeviceWheel.Properties.WheelModuleType);

            _IsItmSwSupported = PCUtilDevice.IsItmSwSupported(DeviceWheel.Properties.SteeringWheelType,
                                                              DeviceWheel.Properties.WheelModuleType);

            _IsBentleySupported = PCUtilDevice.IsItmBentleySupported(DeviceWheel.Properties.SteeringWheelType,
                                                                     DeviceWheel.Properties.WheelModuleType);

            _IsGTSWXSupported = PCUtilDevice.IsGtswxSupported(DeviceWheel.Properties.SteeringWheelType,
                                                              DeviceWheel.Properties.WheelModuleType);

            // _IsSmallOledSupported is passed as the small OLED visibility flag.
            PrivateItmVisibilityUpdate(true, IsItmWheelBaseSupported, _IsItmSwSupported, _IsItmBMESupported, _IsBentleySupported, _IsGTSWXSupported, _IsSmallOledSupported);
            PrivateItmIsExpanded();

            _PCUiUserControlTabITM.TextblockWheelBaseName = PCUtilDevice.WheelBaseNameGet(DeviceWheel.Properties.BaseType, DeviceWheel.Properties.WheelType);
            // The alternative rim type found here is needed to pick the rim name on the next line.
            var WheelRimAlternativeType = PCUtilDevice.WheelRimAlternativeTypeGet(DeviceWheel.Properties.SteeringWheelType, DeviceWheel.Properties.WheelModuleType);
            _PCUiUserControlTabITM.TextblockSteeringWheelName = PCUtilDevice.WheelRimNameGet(DeviceWheel.Properties.SteeringWheelType, WheelRimAlternativeType);

            PrivateItmUnitSet();

            // Only the first matching branch runs. A wheel that supports both BME and another
            // display is read through id 3 only.
            if (_IsItmBMESupported)
            {
                PrivateUiItmUpdate(3);
            }
            else if (_IsItmSwSupported)
            {
                PrivateUiItmUpdate(2);
            }
            else if (_IsBentleySupported)
            {
                PrivateUiItmUpdate(4);
            }
            else if (_IsGTSWXSupported)
            {
                PrivateUiItmUpdate(3);
            }
        }
        /// <summary>
        /// Resets every page field from the current _ITMProfile. Analysis uses PageAnalysisIDX and
        /// each section uses its favourite page, so pages last reported by the wheel are discarded.
        /// The view is then refreshed with those values.
        /// </summary>
        public void EventProfileChanged(bool IsCustomGameProfile)
        {
            _PageAnalysis = _ITMProfile.BaseProfile.PageAnalysisIDX;
            _PageBase = _ITMProfile.BaseProfile.PageFavIDX;
            _PageBme = _ITMProfile.BmeProfile.PageFavIDX;
            _PageSmallOled = _ITMProfile.SmallOledProfile.PageFavIDX;
            _PageGtswx = _ITMProfile.GtswxProfile.PageFavIDX;
            _PageBentley = _ITMProfile.BentleyProfile.PageFavIDX;
            UpdateViewFromSettings(_ITMProfile);
        }

        /// <summary>
        /// Flips one limit flag chosen by the parameter id, changing Profile in place and returning
        /// it. Any id not listed returns the profile unchanged. The _C_TEMP tyre ids flip the lower
        /// limit flags and the _I_TEMP ids flip the upper ones. Callers pass a section of a deep
        /// copy, so _ITMProfile is not changed here.
        /// </summary>
        private FeatureControl.ITMBaseProfile PrivateParamThresholdChanged(FeatureControl.ITMBaseProfile Profile, object value)
        {
            FS_ITM_PARAM_ID symbol = (FS_ITM_PARAM_ID)Convert.ToInt32(value);

            if (symbol == FS_ITM_PARAM_ID.FUEL)
            {
                Profile.ShowLimitFuel = !Profile.ShowLimitFuel;
            }
            else if (symbol == FS_ITM_PARAM_ID.ERS_LEVEL)
            {
                Profile.ShowLimitERS = !Profile.ShowLimitERS;
            }
            else if (symbol == FS_ITM_PARAM_ID.OIL_TEMP)
            {
                Profile.ShowLimitUpperOilTemp = !Profile.ShowLimitUpperOilTemp;
            }
            else if (symbol == FS_ITM_PARAM_ID.TYRE_FL_C_TEMP)
            {
                Profile.ShowLimitLowerFLTireTemp = !Profile.ShowLimitLowerFLTireTemp;
            }
            else if (symbol == FS_ITM_PARAM_ID.TYRE_FR_C_TEMP)
            {
                Profile.ShowLimitLowerFRTireTemp = !Profile.ShowLimitLowerFRTireTemp;
            }
            else if (symbol == FS_ITM_PARAM_ID.TYRE_RL_C_TEMP)
            {
                Profile.ShowLimitLowerRLTireTemp = !Profile.ShowLimitLowerRLTireTemp;
            }
            else if (symbol == FS_ITM_PARAM_ID.TYRE_RR_C_TEMP)
            {
                Profile.ShowLimitLowerRRTireTemp = !Profile.ShowLimitLowerRRTireTemp;
            }
            else if (symbol == FS_ITM_PARAM_ID.TYRE_FL_I_TEMP)
            {
                Profile.ShowLimitUpperFLTireTemp = !Profile.ShowLimitUpperFLTireTemp;
            }
            else if (symbol == FS_ITM_PARAM_ID.TYRE_FR_I_TEMP)
            {
                Profile.ShowLimitUpperFRTireTemp = !Profile.ShowLimitUpperFRTireTemp;
            }
            else if (symbol == FS_ITM_PARAM_ID.TYRE_RL_I_TEMP)
            {
                Profile.ShowLimitUpperRLTireTemp = !Profile.ShowLimitUpperRLTireTemp;
            }
            else if (symbol == FS_ITM_PARAM_ID.TYRE_RR_I_TEMP)
            {
                Profile.ShowLimitUpperRRTireTemp = !Profile.ShowLimitUpperRRTireTemp;
            }
            return Profile;
        }

        /// <summary>
        /// The enabled test reads _ITMProfile, not the section passed in. While ITM is disabled no
        /// flag changes, whatever the parameter. Otherwise one change-notification flag is flipped
        /// for the matching id, and ids not listed leave the profile unchanged.
        /// </summary>
        private FeatureControl.ITMBaseProfile PrivateParamValueChanged(FeatureControl.ITMBaseProfile Profile, object value)
        {
            if (_ITMProfile.IsEnabled == false) return Profile;

            FS_ITM_PARAM_ID symbol = (FS_ITM_PARAM_ID)Convert.ToInt32(value);

            if (symbol == FS_ITM_PARAM_ID.LAP)
            {
                Profile.ShowLapChange = !Profile.ShowLapChange;
            }
            else if (symbol == FS_ITM_PARAM_ID.POSITION)
            {
                Profile.ShowPositionChange = !Profile.ShowPositionChange;
            }
            else if (symbol == FS_ITM_PARAM_ID.DRS_ZONE)
            {
                Profile.ShowDRSZoneChange = !Profile.ShowDRSZoneChange;
            }
            else if (symbol == FS_ITM_PARAM_ID.DRS_ACTIVE)
            {
                Profile.ShowDRSActive = !Profile.ShowDRSActive;
            }
            else if (symbol == FS_ITM_PARAM_ID.TC_SETTING)
            {
                Profile.ShowTCSettingChange = !Profile.ShowTCSettingChange;
            }
            else if (symbol == FS_ITM_PARAM_ID.ABS_SETTING)
            {
                Profile.ShowABSSettingChange = !Profile.ShowABSSettingChange;
            }
            else if (symbol == FS_ITM_PARAM_ID.ENGINE_MAPPING)
            {
                Profile.ShowEngineMappingChange = !Profile.ShowEngineMappingChange;
            }
            else if (symbol == FS_ITM_PARAM_ID.BRAKE_BIAS)
            {
                Profile.ShowBrakeBiasChange = !Profile.ShowBrakeBiasChange;
            }
            else if (symbol == FS_ITM_PARAM_ID.BEST_LAP_TIME)
            {
                Profile.ShowBestLapTimeChange = !Profile.ShowBestLapTimeChange;
            }
            return Profile;
        }
    }
}
