/*
 * Keeps the ITM display of a wheel base, and of a steering-wheel rim where supported, in step with
 * the tab's bound settings and with game telemetry, all through the m_ITM adaptor. The owner calls
 * Initialize, then the public Event* methods as wheels, profiles, games and telemetry frames come
 * and go; the constructor binds the tab's commands to the private page, favorite and trigger
 * handlers. Page changes reported by the device return through PCThreadSdkEventHandler events and
 * page-set callbacks, where one-shot flags and a start-up counter decide which reports are copied
 * back into the UI. Device calls share one cached list of subscribed parameters.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Threading;
using MahApps.Metro.Controls;
using System.Windows.Media.Effects;
using System.Runtime.Remoting;
using System.Web.Helpers;
using ObriRio.Ui;
using EndorFanatecSdkDll;

namespace ObriRio
{
    /// <summary>
    /// Holds its state in instance fields, but binds commands on the static ItemSettings and
    /// RimItemSettings containers of PCUiUserControlTabITM. Every constructed instance therefore
    /// rebinds the same shared commands to itself.
    /// </summary>
    public class PCDeviceWheelITM
    {
        /// <summary>
        /// Adaptor for the ITM device; every page, unit and parameter call goes through it. It only
        /// receives a wheel in EventWheelArrived, and a full removal hands it nulls again.
        /// </summary>
        private EfsdITM m_ITM = new EfsdITM();
        /// <summary>
        /// The callback delegates are created in EventWheelArrived and stored in fields. They stay
        /// referenced for as long as this instance lives, not only during the
        /// DeviceWheelAndCallbacksSet call that receives them.
        /// </summary>
        private EndorFanatecSdkLibAdaptor.CallbackItmPageChanged m_CallbackItmPageChanged = null;
        private EndorFanatecSdkLibAdaptor.CallbackAnalysisPageChanged m_CallbackAnalysisPageChanged = null;
        /// <summary>
        /// Page-set completion callbacks for the wheel base and the rim. They route to
        /// PrivateCbItmWbPageSetDone and PrivateCbItmSwPageSetDone.
        /// </summary>
        private EndorFanatecSdkLibAdaptor.CallbackItmPageSet m_CallbackItmWbPageSet = null;
        private EndorFanatecSdkLibAdaptor.CallbackItmPageSet m_CallbackItmSwPageSet = null;
        /// <summary>
        /// Event thread supplied by EventWheelArrived. Its UpdateUiItm and UpdateUiAnalysisPage
        /// events are hooked there and unhooked in PrivateItmEventThreadExit. It stays null until a
        /// wheel with ITM support arrives.
        /// </summary>
        private PCThreadSdkEventHandler m_ThreadSdkEventHandler = null;
        /// <summary>
        /// Shared UI singletons. The ITM tab takes the warning text, names and visibility; the
        /// settings flyout supplies the temperature and speed units read throughout this class.
        /// </summary>
        private PCUiUserControlTabITM m_PCUiUserControlTabITM = PCUiUserControlTabITM.Instance;
        private PCUiUserControlFlyoutSettings m_PCUiUserControlFlyoutSettings = PCUiUserControlFlyoutSettings.Instance;
        /// <summary>
        /// Set by Initialize. EventTelemetryDataReady and the data helpers dereference it, so
        /// Initialize must run before telemetry events reach them.
        /// </summary>
        private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared = null;
        /// <summary>
        /// True between a supported wheel's arrival and its removal. It gates telemetry handling
        /// and chooses the warning text when a game goes away.
        /// </summary>
        private bool m_IsWheelArrived = false;
        /// <summary>
        /// True from EventGameDetected until EventGameRemoved, unsupported games included. It
        /// decides whether a handled ITM update pushes data or clears the display.
        /// </summary>
        private bool m_IsGameDetected = false;
        /// <summary>
        /// One-shot flags raised when a page is chosen from this side. Each is cleared by the first
        /// update handler that sees it, so exactly one following device report is not written back
        /// into the UI.
        /// </summary>
        private bool m_ItmWbRadioButtonClicked = false;
        private bool m_ItmSwRadioButtonClicked = false;
        private bool m_AnalysisRadioButtonClicked = false;
        /// <summary>
        /// Armed when the analysis event reports FORCE_FEEDBACK_AND_MOTOR. It makes the next
        /// wheel-base ITM update return early, and each analysis event clears it first.
        /// </summary>
        private bool m_AnalysisIdx1IsSetFromEvent = false;
        /// <summary>
        /// Armed by the page-set callbacks when the device confirms a favorite page. The next
        /// update for that device consumes it and returns early.
        /// </summary>
        private bool m_FavoriteIdxWbWasSet = false;
        private bool m_FavoriteIdxSwWasSet = false;
        /// <summary>
        /// Cached list of subscribed parameters. SubscribedParamsGet refills it in
        /// PrivateItmActivePageGet, PrivateItmParamSet and PrivateDisplayClear, while
        /// PrivateItmUnitSet reads it without refilling. The loops index 16 slots of ParamInfo and
        /// only guard against ParamInfo being null.
        /// </summary>
        private EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA m_listParamSubscribed = new EndorFanatecSdkLibAdaptor.ITM_SUBSCRIBED_DATA();
        /// <summary>
        /// Decided on arrival from the rim type and the button-module flag. When false, the rim
        /// parts of the enable and radio-button logic return early, and rim update events are
        /// ignored.
        /// </summary>
        private bool m_IsItmSteeringWheelSupported = false;
        /// <summary>
        /// Number of ITM update events to swallow after arrival: 2 with rim support, 1 without.
        /// PrivateUiItmUpdate decrements it and returns false until it reaches 0.
        /// </summary>
        private int m_IsItmInitializing = 0;
        /// <summary>
        /// Binds each bound setting's command to its handler; base and rim entries share helpers
        /// that take the container as argument. The ITM_DISPLAY_DURATION command resets the whole
        /// container to defaults rather than applying a duration. PAGEIDX commands are also run
        /// from code, in PrivateItmDefaultSet and in the telemetry page-switch checks.
        /// </summary>
        public PCDeviceWheelITM()
        {            
            // The warning text starts in the no-wheel state until EventWheelArrived replaces it.
            m_PCUiUserControlTabITM.TextblockWarning = "No wheel device detected";
            PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].Command = new PCUiCommandRelay((param) => { this.PrivateItmEnabledChecked(); });
            // The analysis and rim-page commands pass IsClicked true, so those handlers raise
            // their click flags. PrivateBasePageSet raises its flag on every call.
            PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].Command = new PCUiCommandRelay((param) => { this.PrivatePageAnalysisSet(param, true); });
            PCUiUserControlTabITM.ItemSettings["PAGEIDX"].Command = new PCUiCommandRelay((param) => { this.PrivateBasePageSet(param); });
            PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].Command = new PCUiCommandRelay((param) => { this.PrivateFavoriteBasePageSet(param); });
            PCUiUserControlTabITM.ItemSettings["ITM_DISPLAY_DURATION"].Command = new PCUiCommandRelay((param) => { this.PrivateItmBaseDefaultSet(); });
            PCUiUserControlTabITM.ItemSettings["COMMAND_ITM_PARAM_VAL_CHANGED"].Command = new PCUiCommandRelay((param) => { this.PrivateParamBaseValueChanged(param); });
            PCUiUserControlTabITM.ItemSettings["COMMAND_ITM_PARAM_THRESHOLD_CHANGED"].Command = new PCUiCommandRelay((param) => { this.PrivateParamBaseThresholdChanged(param); });
            PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].Command = new PCUiCommandRelay((param) => { this.PrivateRimPageSet(param, true); });
            PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].Command = new PCUiCommandRelay((param) => { this.PrivateFavoriteRimPageSet(param); });
            PCUiUserControlTabITM.RimItemSettings["ITM_DISPLAY_DURATION"].Command = new PCUiCommandRelay((param) => { this.PrivateItmRimDefaultSet(); });
            PCUiUserControlTabITM.RimItemSettings["COMMAND_ITM_PARAM_VAL_CHANGED"].Command = new PCUiCommandRelay((param) => { this.PrivateParamRimValueChanged(param); });
            PCUiUserControlTabITM.RimItemSettings["COMMAND_ITM_PARAM_THRESHOLD_CHANGED"].Command = new PCUiCommandRelay((param) => { this.PrivateParamRimThresholdChanged(param); });
        }
        /// <summary>
        /// Must run before any telemetry event. The unit-change subscription made here is removed
        /// by PrivateItmEventThreadExit, which both Uninitialize and EventWheelRemoved call.
        /// </summary>
        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
            m_PCUiUserControlFlyoutSettings.UnitChanged += this.PrivateItmUnitSet;
        }
        /// <summary>
        /// Detaches the handlers first, then selects analysis page 1 as a non-click, and disables
        /// the device last. Selecting page 1 can restart the base favorite after a 70 ms wait when
        /// ITM is still switched on and a favorite exists.
        /// </summary>
        public void Uninitialize()
        {
            PrivateItmEventThreadExit();
            PrivatePageAnalysisSet(1, false);
            m_ITM.Enable(false);
        }
        /// <summary>
        /// A custom game profile forces ITM off in both the bound switch and the device, and stops
        /// both pages. Other profiles change nothing here.
        /// </summary>
        public void EventProfileChanged(bool IsCustomGameProfile)
        {
            if (IsCustomGameProfile)
            {
                PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue = false;
                m_ITM.Enable(false);
                // An analysis index of 0 means a base page is the selection, which cannot stay
                // active with ITM off, so analysis page 1 is selected on the device and in the UI.
                if (PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue == 0)
                {
                    m_ITM.PageAnalysisSet(1);
                    PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = 1;
                }
                m_ITM.PageSetStop((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.STEERING_WHEEL);
                m_ITM.PageSetStop((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE);
            }
        }
        /// <summary>
        /// When the wheel lacks ITM display support, only IsITMAvailable is cleared, and
        /// EventWheelRemoved then returns early as well. Otherwise this hooks the event thread,
        /// starts it if needed, and hands the wheel and four callbacks to m_ITM. It then sets
        /// visibility, labels, the enable state and the radio selections in that order before
        /// filling in the names.
        /// </summary>
        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel, PCThreadSdkEventHandler ThreadSdkEventHandler)
        {
            m_PCUiUserControlTabITM.IsITMAvailable = DeviceWheel.Properties.IsItmDisplaySupported;
            if (m_PCUiUserControlTabITM.IsITMAvailable == false)
            {
                return;
            }
            m_IsWheelArrived = true;
            m_ThreadSdkEventHandler = ThreadSdkEventHandler;
            m_CallbackItmWbPageSet = new EndorFanatecSdkLibAdaptor.CallbackItmPageSet(this.PrivateCbItmWbPageSetDone);
            m_CallbackItmSwPageSet = new EndorFanatecSdkLibAdaptor.CallbackItmPageSet(this.PrivateCbItmSwPageSetDone);
            // The handlers are added on every supported arrival and removed only in
            // PrivateItmEventThreadExit.
            m_ThreadSdkEventHandler.UpdateUiItm += PrivateUiItmUpdate;
            m_ThreadSdkEventHandler.UpdateUiAnalysisPage += PrivateUiAnalysisPageUpdate;
            // The thread is started only when it is not already running; an already running
            // handler is reused as is.
            if (m_ThreadSdkEventHandler.IsRunning() == false)
            {
                m_ThreadSdkEventHandler.Start();                
            }
            // The page-change callbacks are bound to the event thread's methods, not to this
            // class. This class reacts to those changes through the UpdateUiItm and
            // UpdateUiAnalysisPage events hooked above.
            m_CallbackItmPageChanged = new EndorFanatecSdkLibAdaptor.CallbackItmPageChanged(m_ThreadSdkEventHandler.SdkEventItmPageChanged);
            m_CallbackAnalysisPageChanged = new EndorFanatecSdkLibAdaptor.CallbackAnalysisPageChanged(m_ThreadSdkEventHandler.SdkEventAnalysisPageChanged);
            m_ITM.DeviceWheelAndCallbacksSet(DeviceWheel, m_CallbackItmWbPageSet, m_CallbackItmSwPageSet, m_CallbackItmPageChanged, m_CallbackAnalysisPageChanged);
            var IsItmWheelBaseSupported = PCUtilDevice.IsItmWheelBaseSupported(DeviceWheel.Properties.BaseType);
            // Rim support depends on both the steering wheel type and the button-module flag. It
            // also sets how many early update events m_IsItmInitializing will swallow.
            m_IsItmSteeringWheelSupported = PCUtilDevice.IsItmWheelRimSupported(DeviceWheel.Properties.SteeringWheelType, DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected);
            m_IsItmInitializing = (m_IsItmSteeringWheelSupported) ? 2 : 1; 
            // The rim section's visibility follows IsWheelRimButtonModuleEnduranceConnected
            // directly, while the base section uses the base-type check.
            PrivateItmVisibilityUpdate(true, IsItmWheelBaseSupported, DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected);
            PrivateTemperatureLabelUpdate();
            // Reapplies the saved enabled switch to the device, which may start the favorite page.
            // The radio initialization that follows can start it again and then clear the display
            // after 90 ms.
            PrivateItmEnabledChecked();
            PrivateUiItmAndAnalysisRadioButtonsInitialize();
            m_PCUiUserControlTabITM.TextblockWheelBaseName = PCUtilDevice.WheelBaseNameGet(DeviceWheel.Properties.BaseType, DeviceWheel.Properties.WheelType);
            // The rim name is looked up through an alternative type derived from the same
            // button-module flag.
            var WheelRimAlternativeType = PCUtilDevice.WheelRimAlternativeTypeGet(DeviceWheel.Properties.SteeringWheelType, DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected);
            m_PCUiUserControlTabITM.TextblockSteeringWheelName = PCUtilDevice.WheelRimNameGet(DeviceWheel.Properties.SteeringWheelType, WheelRimAlternativeType);
            m_PCUiUserControlTabITM.TextblockWarning = "Wheel device detected";
        }
        /// <summary>
        /// RimChangeOnly stops only the rim page and keeps the wheel registered in m_ITM; a full
        /// removal hands m_ITM nulls for the wheel and all callbacks. Both paths hide the sections,
        /// disable ITM, detach the handlers (including the unit-change subscription) and mark ITM
        /// unavailable.
        /// </summary>
        public void EventWheelRemoved(bool RimChangeOnly)
        {
            if (m_PCUiUserControlTabITM.IsITMAvailable == false)
            {
                return;
            }
            PrivateItmVisibilityUpdate(false, false, false);
            // ITM is disabled before the pages are stopped or the device is cleared.
            m_ITM.Enable(false);
            m_IsWheelArrived = false;            
            if (RimChangeOnly)
            {
                m_ITM.PageSetStop((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.STEERING_WHEEL);
            }
            else
            {
                m_ITM.DeviceWheelAndCallbacksSet(null, null, null, null, null);
            }
            PrivateItmEventThreadExit();
            m_PCUiUserControlTabITM.TextblockWarning = "No wheel device detected";
            m_PCUiUserControlTabITM.IsITMAvailable = false;
        }

        /// <summary>
        /// Applies ITM_ENABLED to the device and then repairs the page selections around it. When
        /// off, both pages stop, and if a base page was the selection (analysis index 0), analysis
        /// page 1 is selected instead. When on, a stored base favorite is started. The rim part
        /// runs only with rim support.
        /// </summary>
        private void PrivateItmEnabledChecked()
        {
            m_ITM.Enable(PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue);
            if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue == false)
            {
                m_ITM.PageSetStop((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE);
                m_ITM.PageSetStop((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.STEERING_WHEEL);
            }
            if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue == false && PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue == 0)
            {
                PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = 1;
                PrivatePageAnalysisSet(1, false);
            }
            else if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue == true && PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue != 0)
            {
                // PrivateBasePageSet raises the base click flag and clears the analysis index, so
                // the next wheel-base update event is skipped.
                PrivateBasePageSet(PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue);
            }
            if (m_IsItmSteeringWheelSupported == false)
            {
                return;
            }
            // With ITM off, the rim page is cleared to 0 in the UI only. With ITM on, a rim
            // favorite is started as a non-click, so the rim report that follows is still read.
            if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue == false)
            {
                PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].IntValue = 0;
            }
            else if (PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].IntValue != 0)
            {
                PrivateRimPageSet(PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].IntValue, false);
            }
        }
        /// <summary>
        /// Works without a thread handler; in that case only the UnitChanged unsubscription runs.
        /// It unsubscribes through PCUiUserControlFlyoutSettings.Instance, the same singleton held
        /// in m_PCUiUserControlFlyoutSettings.
        /// </summary>
        private void PrivateItmEventThreadExit()
        {
            if (m_ThreadSdkEventHandler != null)
            {
                m_ThreadSdkEventHandler.UpdateUiItm -= PrivateUiItmUpdate;
                m_ThreadSdkEventHandler.UpdateUiAnalysisPage -= PrivateUiAnalysisPageUpdate;
            }
            PCUiUserControlFlyoutSettings.Instance.UnitChanged -= this.PrivateItmUnitSet;
        }
        /// <summary>
        /// Both ITM_DISPLAY_DURATION commands end here and reset the whole container to defaults.
        /// </summary>
        private void PrivateItmBaseDefaultSet() { this.PrivateItmDefaultSet(PCUiUserControlTabITM.ItemSettings); }
        private void PrivateItmRimDefaultSet() { this.PrivateItmDefaultSet(PCUiUserControlTabITM.RimItemSettings); }
        /// <summary>
        /// On arrival, shows the ITM entry in the main window and each section according to its
        /// flag. On removal, hides all three sections.
        /// </summary>
        private void PrivateItmVisibilityUpdate(bool IsWheelArrived, bool IsVisibleItmWheelBase, bool IsVisibleItmRim)
        {            
            if (IsWheelArrived)
            {
                UiWindowMain.Instance.ItmVisibility = Visibility.Visible;
                m_PCUiUserControlTabITM.VisibilityItmWheelBase = (IsVisibleItmWheelBase) ? Visibility.Visible : Visibility.Collapsed;                
                m_PCUiUserControlTabITM.VisibilityItmRim = (IsVisibleItmRim) ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                m_PCUiUserControlTabITM.VisibilityItmWheelBase = Visibility.Collapsed;
                m_PCUiUserControlTabITM.VisibilityItmRim = Visibility.Collapsed;
                UiWindowMain.Instance.ItmVisibility = Visibility.Collapsed;
                // If the main window is on the ITM index when the sections are hidden, it is moved
                // to the MAIN index, so the hidden entry does not stay selected.
                if ((int)EItmCateory.ITM == UiWindowMain.Instance.Index)
                {
                    UiWindowMain.Instance.Index = (int)EMainCategory.MAIN;
                }
            }
        }
        /// <summary>
        /// Resets the favorite to none (0), the duration to 10, and every value and threshold
        /// trigger to off. The numeric threshold limits (the _VALUE_ entries) keep their values.
        /// </summary>
        private void PrivateItmDefaultSet(PCControlBindingValueContainer ValueContainer)
        {
            ValueContainer["PAGEIDX_FAV"].IntValue = 0;
            ValueContainer["ITM_DISPLAY_DURATION"].IntValue = 10;
            ValueContainer["ITM_PARAM_VAL_CHANGED_LAP"].BoolValue = false;
            ValueContainer["ITM_PARAM_VAL_CHANGED_POSITION"].BoolValue = false;
            ValueContainer["ITM_PARAM_VAL_CHANGED_DRS_ZONE"].BoolValue = false;
            ValueContainer["ITM_PARAM_VAL_CHANGED_DRS_ACTIVE"].BoolValue = false;
            ValueContainer["ITM_PARAM_VAL_CHANGED_TC_SETTING"].BoolValue = false;
            ValueContainer["ITM_PARAM_VAL_CHANGED_ABS_SETTING"].BoolValue = false;
            ValueContainer["ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING"].BoolValue = false;
            ValueContainer["ITM_PARAM_VAL_CHANGED_BRAKE_BIAS"].BoolValue = false;
            ValueContainer["ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP"].BoolValue = false;
            ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP"].BoolValue = false;
            // Runs the container's PAGEIDX command with APPS_INFO. As bound in the constructor,
            // that goes to PrivateBasePageSet or to PrivateRimPageSet with IsClicked true, so the
            // page change also raises that device's click flag.
            if (ValueContainer["PAGEIDX"].Command != null)
            {
                ValueContainer["PAGEIDX"].Command.Execute((int)EItmDisplayDataIndex.APPS_INFO);
            }
        }
        /// <summary>
        /// Toggles the base favorite, then starts the page if a favorite remains set after the
        /// toggle. Example: with favorite 3, clicking 3 gives 0 and starts nothing, while clicking
        /// 2 gives 2 and starts page 2.
        /// </summary>
        private void PrivateFavoriteBasePageSet(object value)
        {
            PrivateFavoritePageSet(PCUiUserControlTabITM.ItemSettings, value);
            if (PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue != 0)
            {
                PrivateBasePageSet(Convert.ToInt32(value));
            }
        }
        /// <summary>
        /// Rim counterpart of the favorite toggle; the page start passes IsClicked true, so the
        /// next rim report is skipped.
        /// </summary>
        private void PrivateFavoriteRimPageSet(object value)
        {
            PrivateFavoritePageSet(PCUiUserControlTabITM.RimItemSettings, value);
            if (PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].IntValue != 0)
            {
                PrivateRimPageSet(Convert.ToInt32(value), true);
            }
        }
        /// <summary>
        /// Toggle rule shared by base and rim. Nothing happens when the base ITM_ENABLED switch is
        /// off or value is null. Choosing the current favorite clears it to 0, and any other index
        /// replaces it. The base switch gates the rim container as well.
        /// </summary>
        private void PrivateFavoritePageSet(PCControlBindingValueContainer ValueContainer, object value)
        {
            if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue == false || value == null)
            {
                return;
            }
            // Convert.ToInt32 throws for an object it cannot convert; there is no catch here.
            var Index = Convert.ToInt32(value);
            if (Index == ValueContainer["PAGEIDX_FAV"].IntValue)
            {
                ValueContainer["PAGEIDX_FAV"].IntValue = 0;
            }
            else
            {
                ValueContainer["PAGEIDX_FAV"].IntValue = Index;
            }
        }
        /// <summary>
        /// Base and rim wrappers differ only in the container they pass.
        /// </summary>
        private void PrivateParamBaseValueChanged(object value)
        {
            this.PrivateParamValueChanged(PCUiUserControlTabITM.ItemSettings, value);
        }
        private void PrivateParamRimValueChanged(object value)
        {
            this.PrivateParamValueChanged(PCUiUserControlTabITM.RimItemSettings, value);
        }
        /// <summary>
        /// Flips the trigger flag that matches the parameter id; ids without a flag here change
        /// nothing. The base ITM_ENABLED switch gates both containers. PrivateItmPageValueChanged
        /// reads these flags on each telemetry frame.
        /// </summary>
        private void PrivateParamValueChanged(PCControlBindingValueContainer ValueContainer, object value)
        {
            if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue == false || value == null)
            {
                return;
            }
            // The cast to the enum accepts any integer; unmatched ids fall through every branch.
            var ParamId = (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID)Convert.ToInt32(value);
            if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP)
            { 
                ValueContainer["ITM_PARAM_VAL_CHANGED_LAP"].BoolValue = !ValueContainer["ITM_PARAM_VAL_CHANGED_LAP"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.POSITION)
            {
                ValueContainer["ITM_PARAM_VAL_CHANGED_POSITION"].BoolValue = !ValueContainer["ITM_PARAM_VAL_CHANGED_POSITION"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ZONE)
            {
                ValueContainer["ITM_PARAM_VAL_CHANGED_DRS_ZONE"].BoolValue = !ValueContainer["ITM_PARAM_VAL_CHANGED_DRS_ZONE"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ACTIVE)
            {
                ValueContainer["ITM_PARAM_VAL_CHANGED_DRS_ACTIVE"].BoolValue = !ValueContainer["ITM_PARAM_VAL_CHANGED_DRS_ACTIVE"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TC_SETTING)
            {
                ValueContainer["ITM_PARAM_VAL_CHANGED_TC_SETTING"].BoolValue = !ValueContainer["ITM_PARAM_VAL_CHANGED_TC_SETTING"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ABS_SETTING)
            {
                ValueContainer["ITM_PARAM_VAL_CHANGED_ABS_SETTING"].BoolValue = !ValueContainer["ITM_PARAM_VAL_CHANGED_ABS_SETTING"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ENGINE_MAPPING)
            {
                ValueContainer["ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING"].BoolValue = !ValueContainer["ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BRAKE_BIAS)
            {
                ValueContainer["ITM_PARAM_VAL_CHANGED_BRAKE_BIAS"].BoolValue = !ValueContainer["ITM_PARAM_VAL_CHANGED_BRAKE_BIAS"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BEST_LAP_TIME)
            {
                ValueContainer["ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME"].BoolValue = !ValueContainer["ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME"].BoolValue;
            }
        }
        private void PrivateParamBaseThresholdChanged(object value)
        {
            this.PrivateParamThresholdChanged(PCUiUserControlTabITM.ItemSettings, value);
        }
        private void PrivateParamRimThresholdChanged(object value)
        {
            this.PrivateParamThresholdChanged(PCUiUserControlTabITM.RimItemSettings, value);
        }
        /// <summary>
        /// Flips a threshold trigger. OIL_TEMP maps to its UP flag, while FUEL, ERS_LEVEL and the
        /// four TYRE_*_C_TEMP ids map to DOWN flags. The four TYRE_*_I_TEMP ids map to the
        /// UP_TYRE_*_C_TEMP flags. PrivateItmPageThresholdChanged reads these flags together with
        /// the matching _VALUE_ limits.
        /// </summary>
        private void PrivateParamThresholdChanged(PCControlBindingValueContainer ValueContainer, object value)
        {
            if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue == false || value == null)
            {
                return;
            }
            var ParamId = (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID)Convert.ToInt32(value);
            if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ERS_LEVEL)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_I_TEMP)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_I_TEMP)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_I_TEMP)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP"].BoolValue;
            }
            else if (ParamId == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_I_TEMP)
            {
                ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP"].BoolValue = !ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP"].BoolValue;
            }
        }
        /// <summary>
        /// Selects a base page from this side. It raises the click flag so the next wheel-base
        /// report is skipped, stores the page, and sets the analysis index to 0; base page and
        /// analysis page are kept exclusive this way. Page 0 only updates the settings. Any other
        /// index is started on the device with 0 as the last argument, where the favorite restarts
        /// pass the duration times 1000.
        /// </summary>
        private void PrivateBasePageSet(object Index)
        {
            m_ItmWbRadioButtonClicked = true;
            // Index arrives boxed from a command parameter or as an int from code, and
            // Convert.ToInt32 handles both.
            var PageIndex = Convert.ToInt32(Index);
            PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue = Convert.ToInt32(PageIndex);
            PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = 0;
            if (PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue != 0)
            {
                m_ITM.PageSetStart((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE, PageIndex,  0);
            }            
        }
        /// <summary>
        /// Unlike the base path, this always starts the page, index 0 included, and leaves the
        /// analysis index alone. IsClicked false is used when code restores a favorite, so the rim
        /// report that follows is still processed.
        /// </summary>
        private void PrivateRimPageSet(object Index, bool IsClicked)
        {
            if (IsClicked)
            {
                m_ItmSwRadioButtonClicked = true;
            }
            var PageIndex = Convert.ToInt32(Index);
            PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].IntValue = Convert.ToInt32(PageIndex);
            m_ITM.PageSetStart((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.STEERING_WHEEL, PageIndex, 0);
        }
        /// <summary>
        /// Stores the analysis index. A non-zero index clears the base page selection and is sent
        /// to the device; index 0 is stored but not sent.
        /// </summary>
        private void PrivatePageAnalysisSet(object page, bool IsClicked)
        {
            if (IsClicked)
            {
                m_AnalysisRadioButtonClicked = true;
            }
            var Page = Convert.ToInt32(page);
            PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = Page;
            if (PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue != 0)
            {
                PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue = 0;                
                m_ITM.PageAnalysisSet(Convert.ToInt32(Page));
            }
            // With ITM on and a base favorite stored, waits 70 ms and restarts the favorite with
            // the duration setting times 1000; the default 10 gives 10000. The sleep blocks the
            // calling thread.
            if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue && PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue != 0)
            {            
                System.Threading.Thread.Sleep(70);
                m_ITM.PageSetStart((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE, PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue, PCUiUserControlTabITM.ItemSettings["ITM_DISPLAY_DURATION"].IntValue * 1000);
            }
        }
        /// <summary>
        /// Both containers get the same label: °F only for the Farenheit setting, and °C for any
        /// other value.
        /// </summary>
        private void PrivateTemperatureLabelUpdate()
        {
            PCUiUserControlTabITM.ItemSettings["UI_ITM_UNIT_TEMPERATURE"].Label = (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit) ? "°F" : "°C";
            PCUiUserControlTabITM.RimItemSettings["UI_ITM_UNIT_TEMPERATURE"].Label = (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit) ? "°F" : "°C";
        }
        /// <summary>
        /// Runs on UnitChanged and after each handled ITM update. The labels always refresh, but
        /// device units change only once the cached list has been fetched. The list is not
        /// refreshed here, so it reflects the last SubscribedParamsGet made elsewhere.
        /// </summary>
        private void PrivateItmUnitSet()
        {
            PrivateTemperatureLabelUpdate();
            if (m_listParamSubscribed.ParamInfo == null)
            {
                return;
            }
            // Slots with id 0 are empty, and ids above 1008 are skipped. Unlike
            // PrivateItmActivePageGet, this loop does not stop at the first empty slot.
            for (Int32 i = 0; i < 16; i++)
            {
                if ((int)m_listParamSubscribed.ParamInfo[i].IdParam != 0 &&
                    (int)m_listParamSubscribed.ParamInfo[i].IdParam <= 1008)
                {
                    // Oil and the four tyre C_TEMP ids get Fahrenheit or Celsius according to the
                    // flyout setting; other ids get no unit call here.
                    var UiUnit = (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit) ? (int)EItmDisplayDataUnit.Fahrenheit : (int)EItmDisplayDataUnit.Celsius;                    
                    if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP)
                    {
                        m_ITM.UnitSet((int)EItmDisplayDataId.OIL, UiUnit, 0, false);
                    }
                    else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP)
                    {
                        m_ITM.UnitSet((int)EItmDisplayDataId.TYRE_FL_C_TEMP, UiUnit, 0, false);
                    }
                    else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP)
                    {
                        m_ITM.UnitSet((int)EItmDisplayDataId.TYRE_FR_C_TEMP, UiUnit, 0, false);
                    }
                    else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP)
                    {
                        m_ITM.UnitSet((int)EItmDisplayDataId.TYRE_RL_C_TEMP, UiUnit, 0, false);
                    }
                    else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP)
                    {
                        m_ITM.UnitSet((int)EItmDisplayDataId.TYRE_RR_C_TEMP, UiUnit, 0, false);
                    }                    
                }
            }            
            // UnitSubmitAll runs once after the loop, so all unit changes go out together.
            m_ITM.UnitSubmitAll();
        }
        /// <summary>
        /// Restores the radio selections after arrival. For the base, with ITM on and a favorite,
        /// the favorite is started (raising the base click flag) and the display is cleared after
        /// 90 ms. Otherwise analysis page 1 is selected and the base page is set to 0, in the UI
        /// only.
        /// </summary>
        private void PrivateUiItmAndAnalysisRadioButtonsInitialize()
        {
            bool IsEnabled = PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue;
            int FavoriteIndex = PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue;
            if (IsEnabled && FavoriteIndex != 0)
            {
                this.PrivateBasePageSet(FavoriteIndex);
                this.PrivateDisplayClear(90);
            }
            else if (IsEnabled == false || FavoriteIndex == 0)
            {
                PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = 1;
                PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue = 0;
            }
            if (m_IsItmSteeringWheelSupported == false)
            {
                return;
            }
            // For the rim, with support only: ITM off gives page 0. ITM on with a rim favorite
            // starts it as a non-click and clears the display again. ITM on without a favorite
            // shows APPS_INFO in the UI with no device call.
            int FavoriteIndexSw = PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].IntValue;
            if (IsEnabled == false)
            {
                PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].IntValue = 0;
            }
            else if (IsEnabled && FavoriteIndexSw != 0)
            {
                PrivateRimPageSet(FavoriteIndexSw, false);
                this.PrivateDisplayClear(90);
            }
            else if (IsEnabled && FavoriteIndexSw == 0)
            {
                PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].IntValue = (int)EItmDisplayDataIndex.APPS_INFO;
            }
        }        
        /// <summary>
        /// Handler for the thread's UpdateUiItm event; DeviceId names the display that changed. It
        /// returns false when the event is dropped: ITM off, a pending analysis click (consumed
        /// here), or one of the start-up events counted by m_IsItmInitializing. Otherwise it syncs
        /// that device's page, reapplies units, then pushes telemetry or clears the display, and
        /// returns true. Example: with rim support, the first two events after arrival are dropped.
        /// </summary>
        bool PrivateUiItmUpdate(ushort DeviceId)
        {
            if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue == false)
            {
                return false;
            }
            if (m_AnalysisRadioButtonClicked)
            {
                m_AnalysisRadioButtonClicked = false;
                return false;
            }
            if (m_IsItmInitializing > 0)
            {
                m_IsItmInitializing -= 1;
                return false;
            }
            // A rim event is ignored without rim support, but units and data are still refreshed
            // below.
            if ((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE == DeviceId)
            {
                this.PrivateUiItmWbUpdate();
            }
            else if ((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.STEERING_WHEEL == DeviceId && m_IsItmSteeringWheelSupported)
            {
                this.PrivateUiItmSwUpdate();
            }
            this.PrivateItmUnitSet();
            // With no game, the display is blanked after PrivateDisplayClear's 90 ms default wait
            // instead of receiving values.
            if (m_IsGameDetected)
            {
                this.PrivateItmDataSet();
            }
            else
            {
                PrivateDisplayClear(0);
            }
            return true;
        }
        /// <summary>
        /// Copies a page change made on the wheel-base device back into the UI. Three one-shot
        /// flags cut it short, checked in this order: a local base click, an analysis event that
        /// reported FORCE_FEEDBACK_AND_MOTOR, and a favorite confirmed by the page-set callback,
        /// which also clears the analysis index. Only the first raised flag is consumed per call.
        /// </summary>
        private void PrivateUiItmWbUpdate()
        {
            if (m_ItmWbRadioButtonClicked)
            {
                m_ItmWbRadioButtonClicked = false;
                return;
            }
            else if (m_AnalysisIdx1IsSetFromEvent)
            {
                m_AnalysisIdx1IsSetFromEvent = false;
                return;
            }
            else if (m_FavoriteIdxWbWasSet)
            {
                PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = 0;
                m_FavoriteIdxWbWasSet = false;
                return;
            }
            // The active page is inferred from the subscribed parameters; if it already matches
            // the UI, nothing more happens. An exception from the lookup is logged, and the event
            // is dropped.
            int ActiveIndex = 0;
            try
            {
                ActiveIndex = (int)PrivateItmActivePageGet((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE);
                if (PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue == ActiveIndex)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelITM::PrivateUiItmWbUpdate failed! " + ex.ToString());
                return;
            }
            // After the device's page is shown: a different stored favorite is started again with
            // the duration (10 gives 10000). A device page equal to the favorite stops the page
            // and clears the favorite flag. With favorite 0 and a non-zero active page, neither
            // branch runs.
            PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue = ActiveIndex;
            int FavoriteIndex = PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue;
            if (FavoriteIndex != 0 && FavoriteIndex != ActiveIndex)
            {
                m_ITM.PageSetStart((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE, FavoriteIndex, PCUiUserControlTabITM.ItemSettings["ITM_DISPLAY_DURATION"].IntValue * 1000);
            }
            else if (FavoriteIndex == ActiveIndex)
            {
                m_ITM.PageSetStop((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE);
                m_FavoriteIdxWbWasSet = false;
            }
        }
        /// <summary>
        /// Rim counterpart of PrivateUiItmWbUpdate. Only the click and favorite flags cut it short,
        /// and the duration comes from the rim settings; the analysis flags do not apply to the
        /// rim.
        /// </summary>
        private void PrivateUiItmSwUpdate()
        {
            if (m_ItmSwRadioButtonClicked)
            {
                m_ItmSwRadioButtonClicked = false;
                return;
            }
            else if (m_FavoriteIdxSwWasSet)
            {
                m_FavoriteIdxSwWasSet = false;
                return;
            }
            int ActiveIndex = 0;
            try
            {
                ActiveIndex = (int)this.PrivateItmActivePageGet((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.STEERING_WHEEL);
                if (PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].IntValue == ActiveIndex)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelITM::PrivateUiItmSwUpdate failed! " + ex.ToString());
                return;
            }
            PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].IntValue = ActiveIndex;
            int FavoriteIndex = PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].IntValue;
            if (FavoriteIndex != 0 && FavoriteIndex != ActiveIndex)
            {
                m_ITM.PageSetStart((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.STEERING_WHEEL, FavoriteIndex, PCUiUserControlTabITM.RimItemSettings["ITM_DISPLAY_DURATION"].IntValue * 1000);
            }
            else if (FavoriteIndex == ActiveIndex)
            {
                m_ITM.PageSetStop((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.STEERING_WHEEL);
                m_FavoriteIdxSwWasSet = false;
            }            
        }
        /// <summary>
        /// Handler for the thread's UpdateUiAnalysisPage event; it returns false when skipped and
        /// true otherwise. The FORCE_FEEDBACK_AND_MOTOR flag is cleared first and set again at the
        /// end only if that page is reported. A pending analysis click is consumed here unless a
        /// favorite was just confirmed, and a pending base click is consumed as well.
        /// </summary>
        private bool PrivateUiAnalysisPageUpdate()
        {
            m_AnalysisIdx1IsSetFromEvent = false;
            if (m_AnalysisRadioButtonClicked && !m_FavoriteIdxWbWasSet)
            {
                m_AnalysisRadioButtonClicked = false;
                return false;
            }
            if (m_ItmWbRadioButtonClicked)
            {
                m_ItmWbRadioButtonClicked = false;
                return false;
            }
            // A report of WHEEL_BASE is mapped to the base group: analysis 0 and APPS_INFO in the
            // UI, and with a favorite stored, the favorite is restarted after 70 ms. Any other
            // non-zero page becomes the analysis selection, and the favorite is restarted only if
            // ITM is on.
            int ActivePageAnalysis = m_ITM.PageAnalysisGet();
            if ((int)EPageAnalysis.WHEEL_BASE == ActivePageAnalysis)
            {
                PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = 0;
                PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue = (int)EItmDisplayDataIndex.APPS_INFO;
                if (PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue != 0)
                {
                    System.Threading.Thread.Sleep(70);
                    m_ITM.PageSetStart((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE, PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue, PCUiUserControlTabITM.ItemSettings["ITM_DISPLAY_DURATION"].IntValue * 1000);
                }
            }
            else if (ActivePageAnalysis != 0)
            {
                PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = ActivePageAnalysis;
                PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue = 0;
                if (PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue != 0 && PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue)
                {
                    System.Threading.Thread.Sleep(70);
                    m_ITM.PageSetStart((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE, PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue, PCUiUserControlTabITM.ItemSettings["ITM_DISPLAY_DURATION"].IntValue * 1000);
                }
            }
            else if (ActivePageAnalysis == 0 
                     && m_AnalysisRadioButtonClicked && m_FavoriteIdxWbWasSet)
            {
                PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = 0;
                PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue = (int)this.PrivateItmActivePageGet((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE);
            }
            // Checked after the branches, so a FORCE_FEEDBACK_AND_MOTOR report arms the flag that
            // makes the next wheel-base ITM update return early.
            if ((int)EPageAnalysis.FORCE_FEEDBACK_AND_MOTOR == ActivePageAnalysis)
            {
                m_AnalysisIdx1IsSetFromEvent = true;
            }
            return true;
        }
        /// <summary>
        /// Page-set completion for the wheel base. A favorite confirmation shows that page, clears
        /// the analysis index, and arms m_FavoriteIdxWbWasSet so the next wheel-base update returns
        /// early. Any other completion restarts the stored favorite when one exists and differs
        /// from the current page. Example: favorite 3, page 1 completes, duration 10, so page 3 is
        /// started with 10000.
        /// </summary>
        private void PrivateCbItmWbPageSetDone(int FavoritePageIdx, bool IsFavorite)
        {
            if (IsFavorite)
            {
                PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue = FavoritePageIdx;
                PCUiUserControlTabITM.ItemSettings["PAGE_ANALYSIS_IDX"].IntValue = 0;
                m_FavoriteIdxWbWasSet = true;
                return;
            }            
            if (PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue != 0 && PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue != PCUiUserControlTabITM.ItemSettings["PAGEIDX"].IntValue)
            {
                m_ITM.PageSetStart((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.WHEEL_BASE, PCUiUserControlTabITM.ItemSettings["PAGEIDX_FAV"].IntValue, PCUiUserControlTabITM.ItemSettings["ITM_DISPLAY_DURATION"].IntValue * 1000);
            }
        }
        /// <summary>
        /// Rim counterpart; it leaves the analysis index alone, since that index only concerns the
        /// base.
        /// </summary>
        private void PrivateCbItmSwPageSetDone(int FavoritePageIdx, bool IsFavorite)
        {
            if (IsFavorite)
            {
                PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].IntValue = FavoritePageIdx;
                m_FavoriteIdxSwWasSet = true;
                return;
            }
            if (PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].IntValue != 0 && PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].IntValue != PCUiUserControlTabITM.RimItemSettings["PAGEIDX"].IntValue)
            {
                m_ITM.PageSetStart((int)EndorFanatecSdkLibAdaptor.FS_DISPLAY_DEVICE_ID.STEERING_WHEEL, PCUiUserControlTabITM.RimItemSettings["PAGEIDX_FAV"].IntValue, PCUiUserControlTabITM.RimItemSettings["ITM_DISPLAY_DURATION"].IntValue * 1000);
            }
        }
        /// <summary>
        /// Any detection marks a game present, even an unsupported one, so later ITM updates push
        /// telemetry instead of clearing. Each detection also clears the display after 90 ms; the
        /// support type is stored in the tab for the UI.
        /// </summary>
        public void EventGameDetected(short GameSupportType)
        {            
            m_PCUiUserControlTabITM.GameSupportType = GameSupportType;
            if (GameSupportType == (short)EGameSupportType.UNSUPPORTED_GAME)
            {                
                m_PCUiUserControlTabITM.TextblockWarning = "Game is not yet supported";
            }
            m_IsGameDetected = true;
            this.PrivateDisplayClear(0);
        }
        /// <summary>
        /// Uses -1 as the no-game support type, clears the display after 90 ms, and restores the
        /// warning text that matches the wheel state.
        /// </summary>
        public void EventGameRemoved()
        {
            m_PCUiUserControlTabITM.GameSupportType = -1;
            m_IsGameDetected = false;
            this.PrivateDisplayClear(0);
            m_PCUiUserControlTabITM.TextblockWarning = (m_IsWheelArrived) ? "Wheel device detected" : "No wheel device detected";
        }
        /// <summary>
        /// Per-frame entry point. It needs ITM on, a wheel and a game; when IsInGame reads false,
        /// the display is cleared instead, which waits 90 ms on every such frame. Otherwise page
        /// switching runs for base and rim, value triggers before threshold triggers, and then
        /// current values are pushed.
        /// </summary>
        public void EventTelemetryDataReady()
        {            
            if (PCUiUserControlTabITM.ItemSettings["ITM_ENABLED"].BoolValue == false || m_IsWheelArrived == false || m_IsGameDetected == false)
            {
                return;
            }
            bool IsInGame = false;
            m_TelemetryDataJsonShared.DataGet("IsInGame", ref IsInGame);
            if (IsInGame == false)
            {
                PrivateDisplayClear(0);
                return;
            }
            this.PrivateItmPageValueChanged(PCUiUserControlTabITM.ItemSettings);
            this.PrivateItmPageValueChanged(PCUiUserControlTabITM.RimItemSettings);
            // The threshold step compares against PAGEIDX, so it does not rerun a page the value
            // step just selected in this frame.
            this.PrivateItmPageThresholdChanged(PCUiUserControlTabITM.ItemSettings);
            this.PrivateItmPageThresholdChanged(PCUiUserControlTabITM.RimItemSettings);
            this.PrivateItmDataSet();
        }
        public void EventTelemetryDataStopped()
        {
            this.PrivateDisplayClear(0);
        }
        /// <summary>
        /// Infers the page on one display from what it subscribes to. It refreshes the cached list
        /// and scans the slots in order, stopping at the first slot on that device whose id is LAP,
        /// ERS_LEVEL, OIL_TEMP, CAR_AHEAD or TYRE_FL_C_TEMP. A null list or no match gives
        /// APPS_INFO. Example: GEAR, SPEED, ERS_LEVEL on the wheel base gives ENGINE_INFO.
        /// </summary>
        private EItmDisplayDataIndex PrivateItmActivePageGet(int IdDisplayDevice)
        {
            m_ITM.SubscribedParamsGet(ref m_listParamSubscribed);
            var ActivePageIdx = EItmDisplayDataIndex.APPS_INFO;
            if (m_listParamSubscribed.ParamInfo == null)
            {
                return ActivePageIdx;
            }
            var IsParamLap = false;
            var IsParamErs = false;
            var IsParamTemp = false;
            var IsParamCarAhead = false;
            var IsParamTyreTemp = false;
            // The loop condition ends the scan at the first slot with id 0 or less, so slots after
            // an empty one are never read. The slots of both devices are mixed in this list, and
            // the device test below filters them.
            for (int i = 0; i < 16 && (int)m_listParamSubscribed.ParamInfo[i].IdParam > 0; i++)
            {
                if (IdDisplayDevice == m_listParamSubscribed.ParamInfo[i].IdDisplayDevice)
                {
                    if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP == m_listParamSubscribed.ParamInfo[i].IdParam)
                    {
                        IsParamLap = true;
                        break;
                    }
                    else if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ERS_LEVEL == m_listParamSubscribed.ParamInfo[i].IdParam)
                    {
                        IsParamErs = true;
                        break;
                    }
                    else if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP == m_listParamSubscribed.ParamInfo[i].IdParam)
                    {
                        IsParamTemp = true;
                        break;
                    }
                    else if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.CAR_AHEAD == m_listParamSubscribed.ParamInfo[i].IdParam)
                    {
                        IsParamCarAhead = true;
                        break;
                    }
                    else if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP == m_listParamSubscribed.ParamInfo[i].IdParam)
                    {
                        IsParamTyreTemp = true;
                        break;
                    }
                }
            }
            // Only one flag can be true, because the loop breaks on the first match, so the
            // else-if order does not rank them.
            if (IsParamLap)
            {
                ActivePageIdx = EItmDisplayDataIndex.BASIC_INFO;
            }            
            else if (IsParamErs)
            {
                ActivePageIdx = EItmDisplayDataIndex.ENGINE_INFO;
            }
            else if (IsParamTemp)
            {
                ActivePageIdx = EItmDisplayDataIndex.INFO;
            }
            else if (IsParamCarAhead)
            {
                ActivePageIdx = EItmDisplayDataIndex.CAR_INFO;
            }
            else if (IsParamTyreTemp)
            {
                ActivePageIdx = EItmDisplayDataIndex.TYRE_INFO;
            }
            return ActivePageIdx;
        }
        /// <summary>
        /// Switches to the page that shows a watched value when that value changes. Each enabled
        /// trigger group is tested with IsDataChanged on its telemetry keys, and later matches
        /// overwrite earlier ones, so the ranking is BASIC_INFO, ENGINE_INFO, INFO, CAR_INFO from
        /// lowest to highest. Example: lap and best lap both change with both triggers on, giving
        /// CAR_INFO.
        /// </summary>
        private void PrivateItmPageValueChanged(PCControlBindingValueContainer ValueContainer)
        {            
            var Index = EItmDisplayDataIndex.NONE;
            if (ValueContainer["ITM_PARAM_VAL_CHANGED_LAP"].BoolValue || ValueContainer["ITM_PARAM_VAL_CHANGED_POSITION"].BoolValue)
            {
                if (m_TelemetryDataJsonShared.IsDataChanged("LapNumber") || m_TelemetryDataJsonShared.IsDataChanged("Position"))
                {
                    Index = EItmDisplayDataIndex.BASIC_INFO;
                }
            }
            if (ValueContainer["ITM_PARAM_VAL_CHANGED_DRS_ZONE"].BoolValue || ValueContainer["ITM_PARAM_VAL_CHANGED_DRS_ACTIVE"].BoolValue)
            {
                if (m_TelemetryDataJsonShared.IsDataChanged("IsDrsAllowed") || m_TelemetryDataJsonShared.IsDataChanged("IsDrsInAction"))
                {
                    Index = EItmDisplayDataIndex.ENGINE_INFO;
                }
            }
            if (ValueContainer["ITM_PARAM_VAL_CHANGED_TC_SETTING"].BoolValue || ValueContainer["ITM_PARAM_VAL_CHANGED_ABS_SETTING"].BoolValue
                || ValueContainer["ITM_PARAM_VAL_CHANGED_ENGINE_MAPPING"].BoolValue || ValueContainer["ITM_PARAM_VAL_CHANGED_BRAKE_BIAS"].BoolValue)
            {
                if (m_TelemetryDataJsonShared.IsDataChanged("TCGraphics") || m_TelemetryDataJsonShared.IsDataChanged("ABSGraphics")
                       || m_TelemetryDataJsonShared.IsDataChanged("EngineMap") || m_TelemetryDataJsonShared.IsDataChanged("BrakeBias"))
                {
                    Index = EItmDisplayDataIndex.INFO;
                }
            }
            if (ValueContainer["ITM_PARAM_VAL_CHANGED_BEST_LAP_TIME"].BoolValue)
            {
                if (m_TelemetryDataJsonShared.IsDataChanged("TimeLapBest"))
                {
                    Index = EItmDisplayDataIndex.CAR_INFO;
                }
            }
            // The page command runs even when that page is already shown. PAGEIDX is written
            // before Execute, and the command handler writes it again and raises the container's
            // click flag, so the device's report of the change is skipped.
            if (Index != EItmDisplayDataIndex.NONE)
            {                
                if (ValueContainer["PAGEIDX"].Command != null)
                {
                    ValueContainer["PAGEIDX"].IntValue = (int)Index;
                    ValueContainer["PAGEIDX"].Command.Execute((int)Index);
                }
            }
        }
        /// <summary>
        /// Switches to a page when a watched reading crosses a user limit. A limit of 0 or a
        /// reading of 0 disables that test, and a crossing only counts on a frame where the key
        /// changed. Later matches win. Fuel or ERS below its limit gives ENGINE_INFO, oil above its
        /// limit gives INFO, and any tyre past its UP or DOWN limit gives TYRE_INFO.
        /// </summary>
        private void PrivateItmPageThresholdChanged(PCControlBindingValueContainer ValueContainer)
        {
            int Value = 0;
            var Index = EItmDisplayDataIndex.NONE;
            // Once either the fuel or the ERS trigger is on, both readings are tested, each
            // against its own limit. Example: fuel limit 10 and Fuel_I 8 on a changed frame gives
            // ENGINE_INFO.
            if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_FUEL"].BoolValue || ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_ERS_LEVEL"].BoolValue)
            {
                if (m_TelemetryDataJsonShared.DataGet("Fuel_I", ref Value) && Value != 0)
                {
                    if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_FUEL"].IntValue != 0
                        && Value < ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_FUEL"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("Fuel_I"))
                    {
                        Index = EItmDisplayDataIndex.ENGINE_INFO;
                    }
                }
                if (m_TelemetryDataJsonShared.DataGet("ErsPowerLevel", ref Value) && Value != 0)
                {
                    if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_ERS_LEVEL"].IntValue != 0
                        && Value < ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_ERS_LEVEL"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("ErsPowerLevel"))
                    {
                        Index = EItmDisplayDataIndex.ENGINE_INFO;
                    }
                }
            }
            if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_OIL_TEMP"].BoolValue)
            {
                if (m_TelemetryDataJsonShared.DataGet("OilTemp", ref Value) && Value != 0)
                {
                    // In Fahrenheit mode the reading passes through ConvertCelsiusToFahrenheit
                    // before comparing, so the limit is checked against the converted value.
                    if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                    {
                        Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                    }
                    if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_OIL_TEMP"].IntValue != 0
                        && Value > ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_OIL_TEMP"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("OilTemp"))
                    {
                        Index = EItmDisplayDataIndex.INFO;
                    }
                }
            }
            // Tyre readings are fetched and converted whatever the flags are; each flag then gates
            // only its own comparison. Example, in Celsius mode: UP limit 100 and a changed
            // reading of 105 gives TYRE_INFO.
            if (m_TelemetryDataJsonShared.DataGet("Tyre_FL_Temp", ref Value) && Value != 0)
            {
                if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                {
                    Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                }
                if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FL_C_TEMP"].BoolValue && ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FL_C_TEMP"].IntValue != 0
                    && Value > ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FL_C_TEMP"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("Tyre_FL_Temp"))
                {
                    Index = EItmDisplayDataIndex.TYRE_INFO;
                }
                // UP uses a strict greater-than and DOWN a strict less-than, so a reading equal to
                // the limit never switches the page.
                if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FL_C_TEMP"].BoolValue && ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FL_C_TEMP"].IntValue != 0
                    && Value < ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FL_C_TEMP"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("Tyre_FL_Temp"))
                {
                    Index = EItmDisplayDataIndex.TYRE_INFO;
                }
            }
            if (m_TelemetryDataJsonShared.DataGet("Tyre_FR_Temp", ref Value) && Value != 0)
            {
                if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                {
                    Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                }
                if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_FR_C_TEMP"].BoolValue && ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FR_C_TEMP"].IntValue != 0
                    && Value > ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_FR_C_TEMP"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("Tyre_FR_Temp"))
                {
                    Index = EItmDisplayDataIndex.TYRE_INFO;
                }
                if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_FR_C_TEMP"].BoolValue && ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FR_C_TEMP"].IntValue != 0
                    && Value < ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_FR_C_TEMP"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("Tyre_FR_Temp"))
                {
                    Index = EItmDisplayDataIndex.TYRE_INFO;
                }
            }
            if (m_TelemetryDataJsonShared.DataGet("Tyre_RL_Temp", ref Value) && Value != 0)
            {
                if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                {
                    Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                }
                if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RL_C_TEMP"].BoolValue && ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RL_C_TEMP"].IntValue != 0
                    && Value > ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RL_C_TEMP"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("Tyre_RL_Temp"))
                {
                    Index = EItmDisplayDataIndex.TYRE_INFO;
                }
                if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RL_C_TEMP"].BoolValue && ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RL_C_TEMP"].IntValue != 0
                    && Value < ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RL_C_TEMP"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("Tyre_RL_Temp"))
                {
                    Index = EItmDisplayDataIndex.TYRE_INFO;
                }
            }
            if (m_TelemetryDataJsonShared.DataGet("Tyre_RR_Temp", ref Value) && Value != 0)
            {
                if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                {
                    Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                }
                if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_TYRE_RR_C_TEMP"].BoolValue && ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RR_C_TEMP"].IntValue != 0
                    && Value > ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_UP_VALUE_TYRE_RR_C_TEMP"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("Tyre_RR_Temp"))
                {
                    Index = EItmDisplayDataIndex.TYRE_INFO;
                }
                if (ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_TYRE_RR_C_TEMP"].BoolValue && ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RR_C_TEMP"].IntValue != 0
                    && Value < ValueContainer["ITM_PARAM_THRESHOLD_CHANGED_DOWN_VALUE_TYRE_RR_C_TEMP"].IntValue && m_TelemetryDataJsonShared.IsDataChanged("Tyre_RR_Temp"))
                {
                    Index = EItmDisplayDataIndex.TYRE_INFO;
                }
            }
            // The page command runs only when the result differs from the currently selected page;
            // otherwise nothing is sent.
            if (Index != EItmDisplayDataIndex.NONE && Index != (EItmDisplayDataIndex)ValueContainer["PAGEIDX"].IntValue)
            {
                if (ValueContainer["PAGEIDX"].Command != null)
                {
                    ValueContainer["PAGEIDX"].IntValue = (int)Index;
                    ValueContainer["PAGEIDX"].Command.Execute((int)Index);
                }
            }
        }
        /// <summary>
        /// Needs decoded telemetry. It stages all parameters, submits the parameters before the
        /// units, and logs any exception instead of passing it to the caller.
        /// </summary>
        private void PrivateItmDataSet()
        {
            if (m_TelemetryDataJsonShared.DataDecoded == null)
            {
                return;
            }
            try
            {                                
                this.PrivateItmParamSet();
                m_ITM.ParameterSubmitAll();
                m_ITM.UnitSubmitAll();
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCDeviceWheelITM::PrivateItmDataSet failed! " + ex.ToString());
            }
        }
        /// <summary>
        /// Refreshes the cached subscription list, then, for every slot with an id from 1 to 1008,
        /// reads the matching telemetry key and stages it with ParameterSet or UnitSet. The branch
        /// depends on whether DataGet could read IsNew, not on its value. When it is readable,
        /// unit-specific keys such as iSpeedMpH and the _F temperatures are used as they are.
        /// Otherwise km/h and Celsius keys are converted here, and several times are rounded.
        /// </summary>
        private void PrivateItmParamSet()
        {
            m_ITM.SubscribedParamsGet(ref m_listParamSubscribed);
            if (m_listParamSubscribed.ParamInfo == null)
            {
                return;
            }
            var IsNew = false;
            if (m_TelemetryDataJsonShared.DataGet("IsNew", ref IsNew))
            {
                for (Int32 i = 0; i < 16; i++)
                {
                    if ((int)m_listParamSubscribed.ParamInfo[i].IdParam != 0 &&
                        (int)m_listParamSubscribed.ParamInfo[i].IdParam <= 1008)
                    {
                        int Value = 0;
                        float ValueF = 0.0f;
                        if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.GEAR)
                        {
                            // Gear accepts -1 as well as 0 and up. The other integer readings here
                            // need 0 or more, except EngineMap, which has no range test.
                            if (m_TelemetryDataJsonShared.DataGet("iGear", ref Value) && Value >= -1)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.GEAR, Value, DateTime.Now, 40.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.SPEED)
                        {
                            // Speed picks its key by the unit setting, so no conversion happens in
                            // this branch.
                            if (m_PCUiUserControlFlyoutSettings.UnitSpeed == (int)EUnitSpeed.Mph)
                            {
                                if (m_TelemetryDataJsonShared.DataGet("iSpeedMpH", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.SPEED, Value, DateTime.Now, 40.0);
                                }
                            }
                            else
                            {
                                if (m_TelemetryDataJsonShared.DataGet("iSpeed", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.SPEED, Value, DateTime.Now, 40.0);
                                }
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP)
                        {
                            // LapTotal is staged as the Format4 unit argument and LapNumber as the
                            // value, with the unit call first.
                            if (m_TelemetryDataJsonShared.DataGet("LapTotal", ref Value) && Value >= 0)
                            {
                                m_ITM.UnitSet((int)EItmDisplayDataId.LAP, (int)EItmDisplayDataUnit.Format4, Value);
                            }
                            if (m_TelemetryDataJsonShared.DataGet("LapNumber", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.LAP, Value, DateTime.MaxValue, 0.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.POSITION)
                        {
                            // CountCar goes with the FormatPosition unit, and Position is sent as
                            // the value.
                            if (m_TelemetryDataJsonShared.DataGet("CountCar", ref Value) && Value >= 0)
                            {
                                m_ITM.UnitSet((int)EItmDisplayDataId.POSITION, (int)EItmDisplayDataUnit.FormatPosition, (Value < 0) ? 0 : Value);
                            }
                            if (m_TelemetryDataJsonShared.DataGet("Position", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.POSITION, Value, DateTime.MaxValue, 0.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP_TIME)
                        {
                            // A negative lap time is sent as 0; this branch does not round it.
                            if (m_TelemetryDataJsonShared.DataGet("TimeLapCurrent", ref ValueF))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.LAP_TIME, (ValueF < 0.0f) ? 0.0f : ValueF, DateTime.MaxValue, 30.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAST_LAP_TIME)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TimeLapLast", ref ValueF))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.LAST_LAP_TIME, (ValueF < 0.0f) ? 0.0f : ValueF, DateTime.MaxValue, 0.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL)
                        {
                            // Fuel_F is the value. FuelMax_I, when readable and not negative, goes
                            // with IntegerPercent; otherwise the Format4 unit is staged with
                            // whatever Value holds at that point.
                            if (m_TelemetryDataJsonShared.DataGet("Fuel_F", ref ValueF) && ValueF >= 0.0f)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.FUEL, ValueF, DateTime.Now, 100.0);
                            }
                            if (m_TelemetryDataJsonShared.DataGet("FuelMax_I", ref Value) && Value >= 0)
                            {
                                m_ITM.UnitSet((int)EItmDisplayDataId.FUEL, (int)EItmDisplayDataUnit.IntegerPercent, Value);
                            }
                            else
                            {
                                m_ITM.UnitSet((int)EItmDisplayDataId.FUEL, (int)EItmDisplayDataUnit.Format4, Value);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ERS_LEVEL)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("ErsPowerLevel", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.ERS_POWER_LEVEL, Value, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ZONE)
                        {                            
                            // The DRS flags are sent as 1 or 0.
                            bool IsDrsAllowed = false;
                            if (m_TelemetryDataJsonShared.DataGet("IsDrsAllowed", ref IsDrsAllowed))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.DRS_AVAILABILITY, (IsDrsAllowed) ? 1 : 0, DateTime.Now, 50.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ACTIVE)
                        {
                            bool IsDrsInAction = false;
                            if (m_TelemetryDataJsonShared.DataGet("IsDrsInAction", ref IsDrsInAction))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.DRS_ACTIVITY, (IsDrsInAction) ? 1 : 0, DateTime.Now, 50.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DELTA_OWN_BEST)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("Delta", ref ValueF))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.DELTA_OWN_BEST, ValueF, DateTime.Now, 100.0);
                            }
                        }                        
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP)
                        {
                            // Oil uses OilTemp_F or OilTemp according to the flyout setting.
                            if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                            {
                                if (m_TelemetryDataJsonShared.DataGet("OilTemp_F", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.OIL, Value, DateTime.Now, 100.0);
                                }
                            }
                            else
                            {
                                if (m_TelemetryDataJsonShared.DataGet("OilTemp", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.OIL, Value, DateTime.Now, 100.0);
                                }
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TC_SETTING)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TCGraphics", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.TC_SETTING, Value, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ABS_SETTING)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("ABSGraphics", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.ABS_SETTING, Value, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ENGINE_MAPPING)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("EngineMap", ref Value))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.ENGINE_MAPPING, Value, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BRAKE_BIAS)
                        {
                            // BrakeBias only gates this step; the value sent is rebuilt as
                            // BrakeBiasWhole plus BrakeBiasDecimal tenths. If the float sum leaves
                            // a remainder below the tenths digit, 0.01 is added. Example: 56 and 5
                            // give exactly 56.5, so 56.5 is sent. A tenth that float cannot hold
                            // exactly can leave a remainder and gain 0.01.
                            if (m_TelemetryDataJsonShared.DataGet("BrakeBias", ref ValueF) && ValueF >= 0.0f)
                            {
                                int Whole = 0;
                                int Decimal = 0;
                                m_TelemetryDataJsonShared.DataGet("BrakeBiasWhole", ref Whole);
                                m_TelemetryDataJsonShared.DataGet("BrakeBiasDecimal", ref Decimal);
                                float TwoDecimalValue = Whole + Decimal / 10.0f;
                                if ((TwoDecimalValue - (int)TwoDecimalValue) * 10.0f - (int)((TwoDecimalValue - (int)TwoDecimalValue) * 10.0f) > 0.0f)
                                {
                                    TwoDecimalValue += 0.01f;
                                }
                                m_ITM.ParameterSet((int)EItmDisplayDataId.BRAKE_BIAS, TwoDecimalValue, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BEST_LAP_TIME)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TimeLapBest", ref ValueF))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.BEST_LAP_TIME, (ValueF < 0.0f) ? 0.0f : ValueF, DateTime.MaxValue, 0.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.CAR_AHEAD)
                        {
                            // In this branch the gaps to the cars ahead and behind are sent
                            // without clamping or rounding.
                            if (m_TelemetryDataJsonShared.DataGet("TimeCarAhead", ref ValueF))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.GAP_TO_CAR_AHEAD, ValueF, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.CAR_BEHIND)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TimeCarBehind", ref ValueF))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.GAP_TO_CAR_BEHIND, ValueF, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP)
                        {
                            // Tyre temperatures take the _F key in Fahrenheit mode and the plain
                            // key otherwise.
                            if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                            {
                                if (m_TelemetryDataJsonShared.DataGet("Tyre_FL_Temp_F", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_FL_C_TEMP, Value, DateTime.Now, 50.0);
                                }
                            }
                            else
                            {
                                if (m_TelemetryDataJsonShared.DataGet("Tyre_FL_Temp", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_FL_C_TEMP, Value, DateTime.Now, 50.0);
                                }
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP)
                        {
                            if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                            {
                                if (m_TelemetryDataJsonShared.DataGet("Tyre_FR_Temp_F", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_FR_C_TEMP, Value, DateTime.Now, 50.0);
                                }
                            }
                            else
                            {
                                if (m_TelemetryDataJsonShared.DataGet("Tyre_FR_Temp", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_FR_C_TEMP, Value, DateTime.Now, 50.0);
                                }
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP)
                        {
                            if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                            {
                                if (m_TelemetryDataJsonShared.DataGet("Tyre_RL_Temp_F", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_RL_C_TEMP, Value, DateTime.Now, 50.0);
                                }
                            }
                            else
                            {
                                if (m_TelemetryDataJsonShared.DataGet("Tyre_RL_Temp", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_RL_C_TEMP, Value, DateTime.Now, 50.0);
                                }
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP)
                        {
                            if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                            {
                                if (m_TelemetryDataJsonShared.DataGet("Tyre_RR_Temp_F", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_RR_C_TEMP, Value, DateTime.Now, 50.0);
                                }
                            }
                            else
                            {
                                if (m_TelemetryDataJsonShared.DataGet("Tyre_RR_Temp", ref Value) && Value >= 0)
                                {
                                    m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_RR_C_TEMP, Value, DateTime.Now, 50.0);
                                }
                            }
                        }                        
                    }
                }
            }
            else
            {
                // Used when IsNew cannot be read. The parameter set is the same, but unit
                // conversions and rounding are done here.
                for (Int32 i = 0; i < 16; i++)
                {
                    if ((int)m_listParamSubscribed.ParamInfo[i].IdParam != 0 &&
                        (int)m_listParamSubscribed.ParamInfo[i].IdParam <= 1008)
                    {
                        int Value = 0;
                        float ValueF = 0.0f;
                        if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.GEAR)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("iGear", ref Value) && Value >= -1)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.GEAR, Value, DateTime.Now, 40.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.SPEED)
                        {
                            // Speed is always read from iSpeed. In Mph mode it is scaled by the
                            // kilometre-to-mile factor and truncated, so 100 becomes 62.
                            if (m_TelemetryDataJsonShared.DataGet("iSpeed", ref Value) && Value >= 0)
                            {
                                if (m_PCUiUserControlFlyoutSettings.UnitSpeed == (int)EUnitSpeed.Mph)
                                {
                                    Value = (int)(Value * 0.6213711922);
                                }
                                m_ITM.ParameterSet((int)EItmDisplayDataId.SPEED, Value, DateTime.Now, 40.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("LapTotal", ref Value) && Value >= 0)
                            {
                                m_ITM.UnitSet((int)EItmDisplayDataId.LAP, (int)EItmDisplayDataUnit.Format4, Value);
                            }
                            if (m_TelemetryDataJsonShared.DataGet("LapNumber", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.LAP, Value, DateTime.MaxValue, 0.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.POSITION)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("CountCar", ref Value) && Value >= 0)
                            {
                                m_ITM.UnitSet((int)EItmDisplayDataId.POSITION, (int)EItmDisplayDataUnit.FormatPosition, (Value < 0) ? 0 : Value);
                            }
                            if (m_TelemetryDataJsonShared.DataGet("Position", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.POSITION, Value, DateTime.MaxValue, 0.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP_TIME)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TimeLapCurrent", ref ValueF))
                            {
                                // The current lap time is rounded with TwoDecimalFloatRound here,
                                // while a negative time still becomes 0.
                                m_ITM.ParameterSet((int)EItmDisplayDataId.LAP_TIME, (ValueF < 0.0f) ? 0.0f : PCUtilMath.TwoDecimalFloatRound(ValueF), DateTime.MaxValue, 30.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAST_LAP_TIME)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TimeLapLast", ref ValueF))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.LAST_LAP_TIME, (ValueF < 0.0f) ? 0.0f : ValueF, DateTime.MaxValue, 0.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("Fuel_F", ref ValueF) && ValueF >= 0.0f)
                            {
                                // Fuel goes through TwoDecimalFloat, not the rounding helper used
                                // for the times.
                                m_ITM.ParameterSet((int)EItmDisplayDataId.FUEL, PCUtilMath.TwoDecimalFloat(ValueF), DateTime.Now, 100.0);
                            }
                            if (m_TelemetryDataJsonShared.DataGet("FuelMax_I", ref Value) && Value >= 0)
                            {
                                m_ITM.UnitSet((int)EItmDisplayDataId.FUEL, (int)EItmDisplayDataUnit.IntegerPercent, Value);
                            }
                            else
                            {
                                m_ITM.UnitSet((int)EItmDisplayDataId.FUEL, (int)EItmDisplayDataUnit.Format4, Value);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ERS_LEVEL)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("ErsPowerLevel", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.ERS_POWER_LEVEL, Value, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ZONE)
                        {
                            bool IsDrsAllowed = false;
                            if (m_TelemetryDataJsonShared.DataGet("IsDrsAllowed", ref IsDrsAllowed))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.DRS_AVAILABILITY, (IsDrsAllowed) ? 1 : 0, DateTime.Now, 50.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DRS_ACTIVE)
                        {
                            bool IsDrsInAction = false;
                            if (m_TelemetryDataJsonShared.DataGet("IsDrsInAction", ref IsDrsInAction))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.DRS_ACTIVITY, (IsDrsInAction) ? 1 : 0, DateTime.Now, 50.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.DELTA_OWN_BEST)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("Delta", ref ValueF))
                            {
                                // Delta is rounded with TwoDecimalFloatRound and may stay
                                // negative, since it has no clamp.
                                m_ITM.ParameterSet((int)EItmDisplayDataId.DELTA_OWN_BEST, PCUtilMath.TwoDecimalFloatRound(ValueF), DateTime.Now, 100.0);
                            }
                        }                       
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.OIL_TEMP)
                        {
                            // Oil is read in Celsius and, in Fahrenheit mode, converted with
                            // ConvertCelsiusToFahrenheit and truncated to int.
                            if (m_TelemetryDataJsonShared.DataGet("OilTemp", ref Value) && Value >= 0)
                            {
                                if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                                {
                                    Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                                }
                                m_ITM.ParameterSet((int)EItmDisplayDataId.OIL, Value, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TC_SETTING)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TCGraphics", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.TC_SETTING, Value, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ABS_SETTING)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("ABSGraphics", ref Value) && Value >= 0)
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.ABS_SETTING, Value, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.ENGINE_MAPPING)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("EngineMap", ref Value))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.ENGINE_MAPPING, Value, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BRAKE_BIAS)
                        {
                            // Same brake bias rebuild as in the IsNew branch, with the same 0.01
                            // adjustment.
                            if (m_TelemetryDataJsonShared.DataGet("BrakeBias", ref ValueF) && ValueF >= 0.0f)
                            {
                                int Whole = 0;
                                int Decimal = 0;
                                m_TelemetryDataJsonShared.DataGet("BrakeBiasWhole", ref Whole);
                                m_TelemetryDataJsonShared.DataGet("BrakeBiasDecimal", ref Decimal);
                                float TwoDecimalValue = Whole + Decimal / 10.0f;
                                if ((TwoDecimalValue - (int)TwoDecimalValue) * 10.0f - (int)((TwoDecimalValue - (int)TwoDecimalValue) * 10.0f) > 0.0f)
                                {
                                    TwoDecimalValue += 0.01f;
                                }
                                m_ITM.ParameterSet((int)EItmDisplayDataId.BRAKE_BIAS, TwoDecimalValue, DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.BEST_LAP_TIME)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TimeLapBest", ref ValueF))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.BEST_LAP_TIME, (ValueF < 0.0f) ? 0.0f : ValueF, DateTime.MaxValue, 0.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.CAR_AHEAD)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TimeCarAhead", ref ValueF))
                            {
                                // The gaps are clamped at 0 and rounded to two decimals here.
                                m_ITM.ParameterSet((int)EItmDisplayDataId.GAP_TO_CAR_AHEAD, (ValueF < 0.0f) ? 0.0f : PCUtilMath.TwoDecimalFloatRound(ValueF), DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.CAR_BEHIND)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("TimeCarBehind", ref ValueF))
                            {
                                m_ITM.ParameterSet((int)EItmDisplayDataId.GAP_TO_CAR_BEHIND, (ValueF < 0.0f) ? 0.0f : PCUtilMath.TwoDecimalFloatRound(ValueF), DateTime.Now, 100.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FL_C_TEMP)
                        {
                            // Tyre temperatures follow the oil pattern: Celsius key, converted and
                            // truncated in Fahrenheit mode.
                            if (m_TelemetryDataJsonShared.DataGet("Tyre_FL_Temp", ref Value) && Value >= 0)
                            {
                                if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                                {
                                    Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                                }
                                m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_FL_C_TEMP, Value, DateTime.Now, 50.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_FR_C_TEMP)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("Tyre_FR_Temp", ref Value) && Value >= 0)
                            {
                                if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                                {
                                    Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                                }
                                m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_FR_C_TEMP, Value, DateTime.Now, 50.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RL_C_TEMP)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("Tyre_RL_Temp", ref Value) && Value >= 0)
                            {
                                if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                                {
                                    Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                                }
                                m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_RL_C_TEMP, Value, DateTime.Now, 50.0);
                            }
                        }
                        else if (m_listParamSubscribed.ParamInfo[i].IdParam == EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.TYRE_RR_C_TEMP)
                        {
                            if (m_TelemetryDataJsonShared.DataGet("Tyre_RR_Temp", ref Value) && Value >= 0)
                            {
                                if (m_PCUiUserControlFlyoutSettings.UnitTemperature == (int)EUnitTemperature.Farenheit)
                                {
                                    Value = (int)PCUtilMath.ConvertCelsiusToFahrenheit(Value);
                                }
                                m_ITM.ParameterSet((int)EItmDisplayDataId.TYRE_RR_C_TEMP, Value, DateTime.Now, 50.0);
                            }
                        }                        
                    }
                }
            }
        }
        /// <summary>
        /// Blanks every subscribed parameter. A Delay of 0, which is also the default, waits 90 ms,
        /// and any other value waits that many ms, blocking the calling thread. It then refreshes
        /// the subscription list, zeroes each valid slot, resets the LAP, POSITION and FUEL units
        /// with 0, and submits parameters and then units. Any exception is swallowed.
        /// </summary>
        private void PrivateDisplayClear(int Delay = 0)
        {            
            try
            {                
                if (Delay == 0)
                {
                    System.Threading.Thread.Sleep(90);
                }
                else
                {
                    System.Threading.Thread.Sleep(Delay);
                }                
                m_ITM.SubscribedParamsGet(ref m_listParamSubscribed);
                if (m_listParamSubscribed.ParamInfo == null)
                {
                    return;
                }
                for (Int32 i = 0; i < 16; i++)
                {
                    if ((int)m_listParamSubscribed.ParamInfo[i].IdParam != 0 &&
                        (int)m_listParamSubscribed.ParamInfo[i].IdParam <= 1008)
                    {
                        // Here the subscribed param id itself is passed as the parameter id, where
                        // PrivateItmParamSet maps ids to EItmDisplayDataId values.
                        // DateTime.MaxValue and 0.0 go with every zero.
                        m_ITM.ParameterSet((int)m_listParamSubscribed.ParamInfo[i].IdParam, 0.0f, DateTime.MaxValue, 0.0);
                        if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.LAP == m_listParamSubscribed.ParamInfo[i].IdParam)
                        {
                            m_ITM.UnitSet((int)EItmDisplayDataId.LAP, (int)EItmDisplayDataUnit.Format4, 0);
                        }
                        else if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.POSITION == m_listParamSubscribed.ParamInfo[i].IdParam)
                        {
                            m_ITM.UnitSet((int)EItmDisplayDataId.POSITION, (int)EItmDisplayDataUnit.FormatPosition, 0);
                        }
                        else if (EndorFanatecSdkLibAdaptor.FS_ITM_PARAM_ID.FUEL == m_listParamSubscribed.ParamInfo[i].IdParam)
                        {
                            m_ITM.UnitSet((int)EItmDisplayDataId.FUEL, (int)EItmDisplayDataUnit.Format4, 0);
                        }
                    }
                }
                // Parameters are submitted before units, in the same order as PrivateItmDataSet.
                m_ITM.ParameterSubmitAll();
                m_ITM.UnitSubmitAll();
            }
            catch (Exception)
            {                
            }
        }
    }
    
}
