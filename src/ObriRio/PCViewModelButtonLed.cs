/*
 * Keeps the backlit wheel buttons' colour settings in step between three places: the binding
 * container of the LED tab, the feature profile held by the profile handler, and the button LED
 * worker that drives the hardware. Edits in the container are converted into a full profile and
 * saved through SetPropertys, and profile change notifications are written back into the container
 * under the _IsUpdatingView guard so the two directions do not feed each other. UI commands
 * registered in the constructor route colour changes, copy actions and the defaults reset to
 * private handlers; most of them read the current profile, change it, save it and then send
 * colours with SetLedState. Wheel and game events set m_IsWheelArrived and m_IsGameDetected, which
 * gate several handlers and decide whether constant colours are restored when a game or wheel goes
 * away. ResetColors and m_Copied briefly suppress per-button updates during a reset or right after
 * a copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GameTelemetryLib;
using EndorFanatecSdkDll;

namespace ObriRio
{
    /// <summary>
    /// Keeps only a few flags of its own: the profile lives behind _ProfileHandler, the UI values
    /// live in the container reached through the PCUiUserControlTabLed type, and hardware output
    /// goes through _ButtonLedWorker. A change to any handler should keep the pattern of reading
    /// the profile, modifying it, saving it with SetPropertys and only then pushing colours,
    /// because the push methods read the profile back from the handler instead of taking it as an
    /// argument. Skipping the save would send colours from the old profile.
    /// </summary>
    public class PCViewModelButtonLed
    {
        /// <summary>
        /// Set by EventGameDetected and cleared by EventGameRemoved. Uninitialize reads it to
        /// decide whether the constant colours must be sent again, so EventGameRemoved has to call
        /// Uninitialize before it clears this flag.
        /// </summary>
        private bool m_IsGameDetected = false;
        /// <summary>
        /// True only after EventWheelArrived has seen a non-zero LedButtonInterface, and false
        /// again after EventWheelRemoved. The object-parameter handlers for constant, telemetry and
        /// rev LED colours return early while it is false; PrivateDataSet, the copy handlers and
        /// the defaults reset do not look at it, so they still save and send without a wheel.
        /// </summary>
        private bool m_IsWheelArrived = false;
        /// <summary>
        /// Instance captured once at construction. The device capability flags and IsTelemetryLive
        /// are written through this instance, while the binding containers are reached through the
        /// type name; both refer to UI state that the LED tab reads as well.
        /// </summary>
        PCUiUserControlTabLed m_PCUiUserControlTabLed = PCUiUserControlTabLed.Instance;

        /// <summary>
        /// Only route to the hardware in this class. SetLedState receives a FeatureCommandButtonLed
        /// wrapper from PrivateDataSet and PrivateDataSetNormal, and the bare colour list from
        /// PrivateDataSetTelemetry and PrivateDataSetRevLed(int).
        /// </summary>
        private FeatureWorkerButtonLed _ButtonLedWorker;
        /// <summary>
        /// Raised only for the duration of PrivateLedBacklightButtonsRGBDefault. While it is true,
        /// the guarded per-button handlers return without sending anything, so the many value
        /// changes made during a reset cause no button-by-button output; the single
        /// PrivateDataSetNormal call at the end of the reset sends the final result.
        /// </summary>
        private bool ResetColors = false;
        private bool m_SkipTelemetry = false;
        private bool m_IsRevLedSteeringWheel = true;

        int[]  m_ColorArray = { EndorFanatecSdkLibAdaptor.FS_LED_COLOR.OFF, EndorFanatecSdkLibAdaptor.FS_LED_COLOR.RED,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.GREEN, EndorFanatecSdkLibAdaptor.FS_LED_COLOR.BLUE, EndorFanatecSdkLibAdaptor.FS_LED_COLOR.YELLOW,
            EndorFanatecSdkLibAdaptor.FS_LED_COLOR.CYAN, EndorFanatecSdkLibAdaptor.FS_LED_COLOR.MAGENTA, EndorFanatecSdkLibAdaptor.FS_LED_COLOR.WHITE };

        // Copied Flag is needed to bypass the Color Set when setting the RGB Button in have a ligther color
        private bool m_Copied = false;
        
        /// <summary>
        /// 
        /// The explicit constructor is used to registeder for FeaturePropertyChange Event and for
        /// Event for FeatureWorker <>
        /// </summary>
        /// <param name="profileHandler"></param>
        public PCViewModelButtonLed(FeatureControl.IVelvalioProfileHandler profileHandler, FeatureWorkerButtonLed featureWorkerButtonLed )
        {
            // Both dependencies are stored before any subscription is made, so any callback that
            // reaches this object from the registrations below can already use the profile handler
            // and the worker.
            _ProfileHandler = profileHandler;
            _ButtonLedWorker = featureWorkerButtonLed;
            // Profile-to-view direction: whenever the handler reports a change,
            // PropertyChangedHandler writes the button LED part of the profile into the UI
            // container through UpdateViewFromSettings.
            _ProfileHandler.RegisterPropertyChanged(this.PropertyChangedHandler);

            // View-to-profile direction: every binding in the container now calls
            // OnPropertyChangedViewModel when it changes. With the subscription above this forms a
            // loop between container and profile, which _IsUpdatingView breaks while the container
            // is being filled from the profile.
            RegisterForUIChanges();

            //register the Events
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].ColorChanged = 
                new PCUiCommandRelay(delegate (Object param)
                {
                    // ColorChanged ignores its parameter and resends the constant colour of every
                    // button. It is the only colour relay here that has no wheel, ResetColors or
                    // m_Copied check, so it sends even before a wheel has arrived and even during
                    // a reset.
                    PrivateDataSet();
                });

            // The relays from here on pass the command parameter through unchanged. For the
            // per-button colour relays it is the one-based button number, which the handlers turn
            // into an int with Convert.ToInt32, so a boxed int or a numeric string both work,
            // while text that is not a number throws FormatException.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].ConstantColorChanged =
               new PCUiCommandRelay(delegate (Object param)
               {
                   // Passes the wheel and reset guard, then refreshes all constant colours; the
                   // button number reaches PrivateDataSetNormal but is not used there, so editing
                   // one button's constant colour rewrites all of them.
                   PrivateDataSetConstant(param);
               });

            // The three telemetry relays differ only in the priority number they finally hand to
            // PrivateDataSetTelemetry: 1 here, 2 and 3 in the next two.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].Telemetry1ColorChanged =
                new PCUiCommandRelay(delegate (Object param)
                {
                    // Goes through the combined guard that also consumes m_Copied, so directly
                    // after a brightness or rev LED copy this first telemetry colour change shows
                    // nothing.
                    PrivateDataSetTelemetry1(param);
                });

            // Second telemetry relay; ends in PrivateDataSetTelemetry with priority 2.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].Telemetry2ColorChanged =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateDataSetTelemetry2(param);
                });

            // Third telemetry relay; ends in PrivateDataSetTelemetry with priority 3.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].Telemetry3ColorChanged =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateDataSetTelemetry3(param);
                });

            // A rev LED colour edit shows the chosen button's RPM colour in place of its constant
            // colour, while all other buttons keep their constant colours.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].RevLedColorChanged =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateDataSetRevLed(param);
                });

            // The flash relay ends in the same PrivateDataSetRevLed(int) as the plain rev LED
            // relay, so both display the button's RPM colour. Only the checks before it differ:
            // the flash path neither tests nor clears m_Copied.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].RevLedFlashColorChanged =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateDataSetRevLedFlash(param);
                });




            // Resets every button to the preset chosen by the rim flags, saves the result and
            // sends the constant colours; all of this happens inside
            // PrivateLedBacklightButtonsRGBDefault under ResetColors.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].RGBDefault =
            new PCUiCommandRelay(delegate (Object param)
            {
                PrivateLedBacklightButtonsRGBDefault();

            });

            // Unlike the other relays, the parameter here is unboxed straight to int inside the
            // handler, so it has to arrive as a boxed int; any other boxed type, including a
            // numeric string or a double, throws InvalidCastException.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyBrightnessToAll =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyBrightnessToAll(param);
                });

            // Twelve CopyColor relays follow, one per source button. The source number is fixed by
            // the handler each relay calls, and the parameter names the destination button. These
            // copies touch only the constant colour. Example: CopyColor1 with parameter 4 makes
            // button 4's constant colour equal to button 1's.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    // Source 1 is fixed inside PrivateLedBacklightButtonsCopyColor1; only the
                    // destination comes from the command.
                    PrivateLedBacklightButtonsCopyColor1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor4 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor4(param);
                });

            // Source 5; on a profile with fewer than five button entries this copy is rejected by
            // the count check and only logs an error.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor5 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor5(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor6 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor6(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor7 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor7(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor8 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor8(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor9 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor9(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor10 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor10(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor11 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor11(param);
                });

            // Last constant-colour relay; source 12 is the final entry of a twelve-button profile.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor12 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor12(param);
                });

            // The Telemetry1 copy relays use the same source/destination scheme and hand telemetry
            // number 1 to PrivateLedBacklightButtonsCopyTelemetry, which then replaces one
            // telemetry priority entry of the destination.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor1Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    // None of the telemetry copy paths sets m_Copied, so a telemetry colour
                    // handler call after this copy is not suppressed.
                    PrivateLedBacklightButtonsCopyColor1Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor2Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor2Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor3Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor3Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor4Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor4Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor5Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor5Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor6Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor6Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor7Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor7Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor8Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor8Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor9Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor9Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor10Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor10Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor11Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor11Telemetry1(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor12Telemetry1 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor12Telemetry1(param);
                });

            // Telemetry2 copies: same scheme with telemetry number 2 passed to
            // PrivateLedBacklightButtonsCopyTelemetry.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor1Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor1Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor2Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor2Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor3Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor3Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor4Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor4Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor5Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor5Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor6Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor6Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor7Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor7Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor8Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor8Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor9Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor9Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor10Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor10Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor11Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor11Telemetry2(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor12Telemetry2 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor12Telemetry2(param);
                });

            // Telemetry3 copies: same scheme with telemetry number 3 passed to
            // PrivateLedBacklightButtonsCopyTelemetry.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor1Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor1Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor2Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor2Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor3Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor3Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor4Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor4Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor5Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor5Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor6Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor6Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor7Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor7Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor8Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor8Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor9Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor9Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor10Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor10Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor11Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor11Telemetry3(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor12Telemetry3 =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor12Telemetry3(param);
                });

            // RevLEDs copies: the RPM colour is copied together with both thresholds and the
            // enable flag, and m_Copied is set afterwards, so the next rev LED or telemetry colour
            // handler call is swallowed.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor1RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    // Source 1 is fixed in PrivateLedBacklightButtonsCopyColor1RevLEDs; the
                    // parameter is the destination.
                    PrivateLedBacklightButtonsCopyColor1RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor2RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor2RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor3RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor3RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor4RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor4RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor5RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor5RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor6RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor6RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor7RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor7RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor8RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor8RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor9RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor9RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor10RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor10RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor11RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor11RevLEDs(param);
                });

            // Last rev LED copy relay; source 12, destination from the parameter.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].CopyColor12RevLEDs =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsCopyColor12RevLEDs(param);
                });

            PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_BUTTONS_ENABLED"].Command =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateLedBacklightButtonsEnabledChecked();
                });

            // Keeps the raw-RPM switch of this tab and the one on the rev LED tab in step. The
            // copy runs one way only, from this tab to the rev LED tab.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_RAW_ENABLED"].Command =
                new PCUiCommandRelay(delegate (Object param)
                {
                    PrivateRPMRawEnabledChecked();
                });
        }

       
        /// <summary>
        /// Receives the PropertyChanged Event for FeatureProperties
        /// </summary>
        /// <param name="Propertys"></param>
        public void PropertyChangedHandler(FeatureControl.FeaturePropertyAggregation Propertys)
        {
            // Notifications for other features are ignored; only an aggregation that carries a
            // button LED profile is written into the view.
            if (Propertys.HasButtonLed)
            {
                // UpdateViewFromSettings holds _IsUpdatingView up for the whole write, so the
                // container changes made here are not turned back into profile saves by
                // OnPropertyChangedViewModel.
                UpdateViewFromSettings(Propertys.ButtonLedProfileCopyGet);
            }
            
        }

 

        /// <summary>
        /// Source of the current profile for every method. Each handler calls FeaturePropertyGet
        /// again instead of keeping its own profile, so the last saved state is always the starting
        /// point of a change.
        /// </summary>
        private FeatureControl.IVelvalioProfileHandler _ProfileHandler;
        /// <summary>
        /// Re-entrancy guard shared by UpdateViewFromSettings and OnPropertyChangedViewModel; true
        /// only while the converter fills the container from a profile.
        /// </summary>
        bool _IsUpdatingView;
        /// <summary>
        /// Invokes the Event PropertChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnPropertyChangedViewModel(object sender, PropertyChangedEventArgs e)
        {

            // While the view is being filled from the profile, binding changes are not turned back
            // into profile writes. Without this check every binding written by the converter could
            // save a profile built from a half-updated container, overwriting values that had not
            // been written yet.
            if (!_IsUpdatingView)
            {
                // Starts from the saved profile, so profile fields that have no binding in the
                // container keep their saved values; only the fields the converter knows are
                // replaced through the ref parameter.
                FPButtonLedProfile profile = _ProfileHandler.FeaturePropertyGet().ButtonLedProfileCopyGet;

                // The converter reads the whole container, not just the binding that changed, so
                // one edit rebuilds every button's settings from the UI. The sender and event
                // arguments are not used for anything.
                PCViewModelButtonLedConverter.GetButtonLedProfileFromContainer(PCUiUserControlTabLed.ItemSettingsBacklightButtons,
                    ref profile);

                // The rebuilt profile is saved as a whole, which means each binding change costs
                // one full conversion and one save.
                SetPropertys(profile);
            }
        }

        /// <summary>
        /// Registers OnPropertyChangedViewModel to all controls that are Property
        /// </summary>
        private void RegisterForUIChanges()
        {
            // Covers every entry of the container, including non-colour keys such as
            // RPM_RAW_ENABLED and BASE_RGB_CAPABLE, so changes to those also trigger a full
            // profile rebuild. It is called once from the constructor; a second call would
            // subscribe each binding twice and save every change twice.
            foreach (KeyValuePair<string, ControlBindingValue> controlItem in PCUiUserControlTabLed.ItemSettingsBacklightButtons)
            {
                controlItem.Value.PropertyChanged += OnPropertyChangedViewModel;
            }
        }

        /// <summary>
        /// Public save path used by every method here that changes the profile. The profile is
        /// wrapped in a fresh aggregation whose only assigned part is the button LED profile, and
        /// that aggregation is handed to the profile handler.
        /// </summary>
        public void SetPropertys(FPButtonLedProfile Profile)
        {
            FeatureControl.FeaturePropertyAggregation targetProperty = new FeatureControl.FeaturePropertyAggregation();

            targetProperty.ButtonLedProfileCopySet = Profile;

            _ProfileHandler.FeaturePropertySet(targetProperty);
        }

        /// <summary>
        /// Writes a profile into the UI container. It is reached from PropertyChangedHandler; any
        /// value that the converter writes here stays local to the view because of the guard.
        /// </summary>
        private void UpdateViewFromSettings(FPButtonLedProfile Profile)
        {
            // Set before the container is touched, so that PropertyChanged events raised by the
            // writes are ignored by OnPropertyChangedViewModel.
            _IsUpdatingView = true;

            // The empty catch below ensures the method always reaches the reset of
            // _IsUpdatingView. If the flag stayed true, later UI edits would no longer be saved
            // into the profile.
            try
            {
                PCViewModelButtonLedConverter.SetButtonLedProfileToContainer(
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons,
                    Profile);
            }
            catch (System.Exception)
            {

            }
            // Cleared on both the normal and the exception path, which re-enables view-to-profile
            // writes.
            _IsUpdatingView = false;
        }

        #region set-button-colors


        /// <summary>
        /// This functions is called to Revised the Button LEDs for RevLedFlash. So a Flash Color is on all the time
        /// The other color is switched on and off depending on the RPM
        /// </summary>
        /// <param name="param"></param>
        private void PrivateDataSetRevLedFlash(object param)
        {
            // The bitwise | evaluates both operands but gives the same result as ||: nothing
            // happens until a wheel with a button LED interface has arrived, or while a defaults
            // reset is running.
            if (!m_IsWheelArrived | ResetColors)
                return;

            int ButtonNr = 999;
            // Overwrites the 999 start value. Convert.ToInt32 accepts a boxed int or a numeric
            // string and throws for text that is not a number.
            ButtonNr = Convert.ToInt32(param);

            // ButtonNr has the static type int, so overload resolution picks
            // PrivateDataSetRevLed(int) rather than the object overload, and the flash path
            // therefore skips the m_Copied check entirely.
            PrivateDataSetRevLed(ButtonNr);
        }

        /// <summary>
        ///  RevLed Mode is On 
        /// The ButtonLeds need to redisplay the RevLed State
        /// Be carefull -> ViewModel must be child of Model 
        /// </summary>
        /// <param name="param"></param>
        private void PrivateDataSetRevLed(object param)
        {
            // Operator precedence makes this (!m_IsWheelArrived | ResetColors) || m_Copied, and
            // m_Copied is cleared on every early return, whether the reason was a missing wheel, a
            // running reset or a pending copy. After a copy the first call is swallowed and the
            // next one sends.
            if (!m_IsWheelArrived | ResetColors || m_Copied)
            {
                m_Copied = false;
                return;
            }


            int ButtonNr = 999;
            ButtonNr = Convert.ToInt32(param);

            // Calls the int overload below, not this method again: the argument is an int, which
            // is the better match, so there is no recursion here.
            PrivateDataSetRevLed(ButtonNr);
        }


        /// <summary>
        /// This Function does Set the Led in the NormalMode when a Game is Active and the
        /// Steering wheel is present
        /// </summary>
        public void PrivateDataSet()
        {
            // Reads the saved profile each time, so callers have to save their changes with
            // SetPropertys first, as the copy handlers and EventWheelArrived do.
            FeatureControl.FeaturePropertyAggregation props = _ProfileHandler.FeaturePropertyGet();

            // Without a button LED profile nothing is sent and no error is logged.
            if (props.HasButtonLed)
            {
                // One entry per button in profile order. The list is sent as it is, so every
                // button shows its constant colour regardless of its telemetry or rev LED
                // settings.
                List<FPButtonLedColor> arrayConstColors = props.ButtonLedProfileCopyGet.GetConstantColor();
                 
                // Sent through the FeatureCommandButtonLed wrapper with true as the second
                // argument, whereas the telemetry and rev LED paths pass the bare list to a
                // different SetLedState overload.
                _ButtonLedWorker.SetLedState(new FeatureCommandButtonLed(arrayConstColors,true));

            }
        }


        /// <summary>
        /// Sets the Colors of the ButtonLeds when the constant colors are selected
        /// </summary>
        /// <param name="param"></param>
        private void PrivateDataSetConstant(object param)
        {

            // Same wheel and reset guard as the other per-button handlers, but m_Copied is neither
            // checked nor cleared here.
            if (!m_IsWheelArrived | ResetColors)
                return;

            int ButtonNr = 999;
            ButtonNr = Convert.ToInt32(param);

            // The number is handed on, but PrivateDataSetNormal does not use it; a constant-colour
            // change on one button resends the constant colours of all buttons.
            PrivateDataSetNormal(ButtonNr);
        }

        private int ReindexPmbr(int LedIndex)
        {
           
            if (0 == LedIndex)
                LedIndex = 9;
            else if (1 == LedIndex)
                LedIndex = 5;
            else if (2 == LedIndex)
                LedIndex = 7;
            else if (3 == LedIndex)
                LedIndex = 6;
            else if (4 == LedIndex)
                LedIndex = 10;
            else if (5 == LedIndex)
                LedIndex = 4;
            else if (6 == LedIndex)
                LedIndex = 2;
            else if (7 == LedIndex)
                LedIndex = 3;
            else if (8 == LedIndex)
                LedIndex = 0;
            else if (9 == LedIndex)
                LedIndex = 8;
            else if (10 == LedIndex)
                LedIndex = 11;
            else if (11 == LedIndex)
                LedIndex = 1;

            return LedIndex;
        }
        /// <summary>
        /// Ignores ButtonNr and does the same as PrivateDataSet: reads the saved profile and sends
        /// all constant colours. The defaults reset relies on this when it passes 0.
        /// </summary>
        private void PrivateDataSetNormal(int ButtonNr)
        {
            FeatureControl.FeaturePropertyAggregation props = _ProfileHandler.FeaturePropertyGet();

            if (props.HasButtonLed)
            {
                List<FPButtonLedColor> arrayConstColors = props.ButtonLedProfileCopyGet.GetConstantColor();

                _ButtonLedWorker.SetLedState(new FeatureCommandButtonLed(arrayConstColors, true)); 

            }
        }

        /// <summary>
        /// Sets the Colors of the ButtonLeds when the Telemetry 1 Colors are selected
        /// </summary>
        /// <param name="param"></param>
        private void PrivateDataSetTelemetry1(object param)
        {
            // Same combined guard as PrivateDataSetRevLed(object): m_Copied is cleared on every
            // early return, so at most one telemetry or rev LED call is swallowed after a copy.
            if (!m_IsWheelArrived | ResetColors || m_Copied)
            {
                m_Copied = false;
                return;
            }


            int ButtonNr = 999;
            ButtonNr = Convert.ToInt32(param);

            // Priority 1 makes PrivateDataSetTelemetry show this button's LowPrio colour.
            PrivateDataSetTelemetry(ButtonNr, 1);
        }

        /// <summary>
        /// Sets the Colors of the ButtonLeds when the Telemetry 2 Colors are selected
        /// </summary>
        /// <param name="param"></param>
        private void PrivateDataSetTelemetry2(object param)
        {
            if (!m_IsWheelArrived | ResetColors || m_Copied)
            {
                m_Copied = false;
                return;
            }


            int ButtonNr = 999;
            ButtonNr = Convert.ToInt32(param);

            // Priority 2 makes PrivateDataSetTelemetry show this button's MedPrio colour.
            PrivateDataSetTelemetry(ButtonNr, 2);
        }

        /// <summary>
        /// Sets the Colors of the ButtonLeds when the Telemetry 3 Colors are selected
        /// </summary>
        /// <param name="param"></param>
        private void PrivateDataSetTelemetry3(object param)
        {
            if (!m_IsWheelArrived | ResetColors || m_Copied)
            {
                m_Copied = false;
                return;
            }


            int ButtonNr = 999;
            ButtonNr = Convert.ToInt32(param);

            // Priority 3 makes PrivateDataSetTelemetry show this button's HighPrio colour.
            PrivateDataSetTelemetry(ButtonNr, 3);
        }

        /// <summary>
        /// Public. Previews one telemetry priority colour on one button while all others keep their
        /// constant colours. The button number is one-based and the priority is expected to be 1, 2
        /// or 3.
        /// </summary>
        public void PrivateDataSetTelemetry(int buttonNr, int prio)
        {
            FeatureControl.FeaturePropertyAggregation props = _ProfileHandler.FeaturePropertyGet();

            if (props.HasButtonLed)
            {
                FPButtonLedProfile profile = props.ButtonLedProfileCopyGet;

                // Bounds the one-based number from above: with 12 button entries, button 12 passes
                // (index 11), while button 13 is logged as a mismatch and nothing is sent.
                if (profile.GetCurrentButtonLeds().Count < buttonNr)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "Model ViewModel mismatch in Set Telemetry Failed to reflect Changes in the UI");
                    return;
                }

                // Turns the one-based button number into the list index; button 1 is entry 0.
                FPButtonLed buttonLed = profile.GetCurrentButtonLeds()[buttonNr - 1];
                // Starts from every button's constant colour so that only the one slot below
                // differs from the normal display.
                List<FPButtonLedColor> arrayConstColors = profile.GetConstantColor();

                // The priority picks the entry: 1 LowPrio, 2 MedPrio, 3 HighPrio. Any other value
                // matches none of the tests and the unchanged constant colours are sent. Example:
                // button 3 with priority 2 replaces entry 2 with that button's MedPrio colour and
                // leaves the other entries as they are.
                if (prio == 1)
                    arrayConstColors[buttonNr - 1] = buttonLed.Telemetry.LowPrio.LedColor;

                if (prio == 2)
                    arrayConstColors[buttonNr - 1] = buttonLed.Telemetry.MedPrio.LedColor;

                if (prio == 3)
                    arrayConstColors[buttonNr - 1] = buttonLed.Telemetry.HighPrio.LedColor;


                // Sends the whole list, not just the changed entry, so every button is rewritten
                // in the same call.
                _ButtonLedWorker.SetLedState(arrayConstColors);
            }
        }


        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            PrivateLedBacklightButtonsRevLedModeDisable();
        }

        /// <summary>
        /// Called from EventGameRemoved and EventWheelRemoved. It does not check m_IsWheelArrived,
        /// so after a wheel removal it still sends the constant colours to the worker if a game is
        /// running.
        /// </summary>
        public void Uninitialize()
        {
            // Restores constant colours only while a game is detected; with no game the hardware
            // is left as it is.
            if (m_IsGameDetected)
            {
                PrivateDataSet();
            }
        }

        #endregion



        /// <summary>
        /// The Steering Wheel is Arrived Part 2
        /// This Function does Set the Led in the NormalMode when a Game is Active
        /// and the wheel is now arrived
        /// </summary>      
        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel)
        {
            // A null device only sets m_SkipTelemetry; m_IsWheelArrived and the capability flags
            // keep their previous values.
            if (DeviceWheel == null)
            {
                m_SkipTelemetry = true;
                return;
            }

            // Wheels without a button LED interface leave every flag untouched, so the guarded
            // per-button handlers stay disabled for them.
            if (IntPtr.Zero != DeviceWheel.LedButtonInterface)
            {
                // The capability flags go to the shared LED tab instance. DeviceWheelRimHasPBMR is
                // read again below to choose the profile tag and in
                // PrivateLedBacklightButtonsRGBDefault to choose the preset.
                m_PCUiUserControlTabLed.DeviceWheelRimSupportsBacklightButtons = DeviceWheel.Properties.IsLedButtonCapable;
                m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds = DeviceWheel.Properties.IsBaseRGBCapable;
                m_PCUiUserControlTabLed.DeviceWheelRimHasPBMR = DeviceWheel.Properties.IsWheelRimButtonModuleRallyConnected;
                m_PCUiUserControlTabLed.DeviceWheelRimHasPBME = DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected;
                // Mirrors the base RGB capability into a binding of the container, which also
                // makes this value part of what OnPropertyChangedViewModel converts on the next UI
                // change.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["BASE_RGB_CAPABLE"].BoolValue = m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds;
                // Set before the profile work below so that the guarded handlers are already
                // enabled when the defaults reset or the colour push runs.
                m_IsWheelArrived = true;

                //Foceably write the User Profile

                if (!_ProfileHandler.FeaturePropertyGet().HasButtonLed)
                {
                    // A profile without button LED settings gets the rim's default preset instead
                    // of a tag and push; the reset method saves the profile and sends the colours
                    // itself, so returning here skips nothing it needs.
                    PrivateLedBacklightButtonsRGBDefault();
                    return;
                }

                // Tag choice is a fixed priority: the rally button module flag wins, then the
                // steering wheel type, and any other wheel falls through to the third tag. The
                // chosen value is stored in LastUsed of the profile.
                FPButtonLedProfile profile = _ProfileHandler.FeaturePropertyGet().ButtonLedProfileCopyGet;

                if (m_PCUiUserControlTabLed.DeviceWheelRimHasPBMR)
                {
                    profile.LastUsed = "BMR";
                }
                else
                    if (DeviceWheel.Properties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW)
                {
                    profile.LastUsed = "BMW";
                }
                else
                {
                    profile.LastUsed = "GTSWX";
                }


                // Saved before PrivateDataSet because that method reads the profile back from the
                // handler; swapping the two calls would send colours from a profile without the
                // new tag.
                SetPropertys(profile);

                PrivateDataSet();
            }
        }

        public void EventWheelRemoved()
        {
            // Cleared first so that the guarded handlers stop sending while the wheel is gone.
            // Only the backlight-button capability flag is reset; the other capability flags keep
            // their last values until the next arrival.
            m_IsWheelArrived = false;
            m_PCUiUserControlTabLed.DeviceWheelRimSupportsBacklightButtons = false;
            // Restores constant colours only if a game is running; see Uninitialize.
            Uninitialize();

        }
        






        private void PrivateLedBacklightButtonsEnabledChecked()
        {
            _ = PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_BUTTONS_ENABLED"].BoolValue;
        }

        /// <summary>
        /// Public. Shows one button's RPM colour while the others keep their constant colours. The
        /// number is one-based; the object handlers call this after their guards, while other
        /// callers reach it without them.
        /// </summary>
        public void PrivateDataSetRevLed(int buttonNr)
        {
            FeatureControl.FeaturePropertyAggregation props = _ProfileHandler.FeaturePropertyGet();

            if (props.HasButtonLed)
            {
                FPButtonLedProfile profile = props.ButtonLedProfileCopyGet;

                List<FPButtonLedColor> arrayConstColors = profile.GetConstantColor();

                // Same upper bound as in PrivateDataSetTelemetry, written the other way round:
                // with 12 entries, button 12 passes and button 13 is logged and ignored.
                if (buttonNr > profile.GetCurrentButtonLeds().Count)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "In PrivateDataSetRevLed ButtonLeds mismatch in Viewmodel/Model");
                    return;
                }
                // Only the RPM colour is used here; the thresholds stored next to it in RPM are
                // not compared against anything in this method.
                arrayConstColors[buttonNr - 1] = profile.GetCurrentButtonLeds()[buttonNr - 1].RPM.Color;

                // Bare list again, as in PrivateDataSetTelemetry, so all buttons are rewritten
                // together.
                _ButtonLedWorker.SetLedState(arrayConstColors);

            }
        }

        private void PrivateRPMRawEnabledChecked()
        {
            // The cast assumes BoolValue yields a bool. The same value is then written into the
            // rev LED tab's container.
            bool Checked = (bool)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_RAW_ENABLED"].BoolValue;

            PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_RAW_ENABLED"].BoolValue = Checked;
        }

        /// <summary>
        /// Writes only DefaultValue entries of the live container. The values are applied later by
        /// the shared part of PrivateLedBacklightButtonsRGBDefault, which copies each DefaultValue
        /// into the cloned container, so this method must run before that part.
        /// </summary>
        private void PrivateLedBacklightButtonsRGBDefaultBMWM4GT3()
        {
            // The clone serves only to read XmlAttribute in the loop below; all writes in this
            // method go to the live container's DefaultValue.
            PCLedControlBindingValueContainer myClone = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsBacklightButtons.Clone();

            // Two colour tables are kept: one when the main menu's mode flag is false and one when
            // it is true. Brightness defaults are 12 for every button in both tables; only the
            // colour channels differ.
            if (PCUiUserControlTabMainMenu.Instance.MomoMode == false)
            {

                // Buttons 1 to 12. For each button, the attribute tests below decide which
                // telemetry and rev LED defaults are set to zero.
                for (int index = 1; index < 13; index++)
                {
#pragma warning disable CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedNormalBindingName = "Button" + index.ToString() + "_RedNormal";
#pragma warning restore CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenNormalBindingName = "Button" + index.ToString() + "_GreenNormal";
#pragma warning restore CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueNormalBindingName = "Button" + index.ToString() + "_BlueNormal";
#pragma warning restore CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessNormalBindingName = "Button" + index.ToString() + "_BrightnessNormal";
#pragma warning restore CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry1BindingName = "Button" + index.ToString() + "_RedTelemetry1";
                    string GreenTelemetry1BindingName = "Button" + index.ToString() + "_GreenTelemetry1";
                    string BlueTelemetry1BindingName = "Button" + index.ToString() + "_BlueTelemetry1";
#pragma warning disable CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessTelemetry1BindingName = "Button" + index.ToString() + "_BrightnessTelemetry1";
#pragma warning restore CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry2BindingName = "Button" + index.ToString() + "_RedTelemetry2";
                    string GreenTelemetry2BindingName = "Button" + index.ToString() + "_GreenTelemetry2";
                    string BlueTelemetry2BindingName = "Button" + index.ToString() + "_BlueTelemetry2";
                    string BrightnessTelemetry2BindingName = "Button" + index.ToString() + "_BrightnessTelemetry2";
                    string RedTelemetry3BindingName = "Button" + index.ToString() + "_RedTelemetry3";
                    string GreenTelemetry3BindingName = "Button" + index.ToString() + "_GreenTelemetry3";
                    string BlueTelemetry3BindingName = "Button" + index.ToString() + "_BlueTelemetry3";
                    string BrightnessTelemetry3BindingName = "Button" + index.ToString() + "_BrightnessTelemetry3";
                    string RedRevLedBindingName = "Button" + index.ToString() + "_RedRevLed";
                    string GreenRevLedBindingName = "Button" + index.ToString() + "_GreenRevLed";
                    string BlueRevLedBindingName = "Button" + index.ToString() + "_BlueRevLed";
                    string BrightnessRevLedBindingName = "Button" + index.ToString() + "_BrightnessRevLed";
#pragma warning disable CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string RedRevLedFlashBindingName = "Button" + index.ToString() + "_RedRevLedFlash";
#pragma warning restore CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenRevLedFlashBindingName = "Button" + index.ToString() + "_GreenRevLedFlash";
#pragma warning restore CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueRevLedFlashBindingName = "Button" + index.ToString() + "_BlueRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessRevLedFlashBindingName = "Button" + index.ToString() + "_BrightnessRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.

                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry1"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry2"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry3"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry3BindingName].DefaultValue = 0;
                    }
                    // The rev LED test reads the attribute of the button's own red rev LED binding
                    // and zeroes all four rev LED defaults when it contains RPMRaw.
                    if (myClone[RedRevLedBindingName].XmlAttribute.Contains("RPMRaw"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessRevLedBindingName].DefaultValue = 0;
                    }

                }

                // Normal defaults for all twelve buttons follow; these become the constant colours
                // that the reset sends at the end.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_RedNormal"].DefaultValue = 11;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_GreenNormal"].DefaultValue = 11;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_RedNormal"].DefaultValue = 4;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_GreenNormal"].DefaultValue = 4;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BlueNormal"].DefaultValue = 4;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BrightnessNormal"].DefaultValue = 12;

            }
            else
            {

                // Same attribute pass as above, taken when the mode flag is true; only the Normal
                // table after it differs.
                for (int index = 1; index < 13; index++)
                {
#pragma warning disable CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedNormalBindingName = "Button" + index.ToString() + "_RedNormal";
#pragma warning restore CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenNormalBindingName = "Button" + index.ToString() + "_GreenNormal";
#pragma warning restore CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueNormalBindingName = "Button" + index.ToString() + "_BlueNormal";
#pragma warning restore CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessNormalBindingName = "Button" + index.ToString() + "_BrightnessNormal";
#pragma warning restore CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry1BindingName = "Button" + index.ToString() + "_RedTelemetry1";
                    string GreenTelemetry1BindingName = "Button" + index.ToString() + "_GreenTelemetry1";
                    string BlueTelemetry1BindingName = "Button" + index.ToString() + "_BlueTelemetry1";
#pragma warning disable CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessTelemetry1BindingName = "Button" + index.ToString() + "_BrightnessTelemetry1";
#pragma warning restore CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry2BindingName = "Button" + index.ToString() + "_RedTelemetry2";
                    string GreenTelemetry2BindingName = "Button" + index.ToString() + "_GreenTelemetry2";
                    string BlueTelemetry2BindingName = "Button" + index.ToString() + "_BlueTelemetry2";
                    string BrightnessTelemetry2BindingName = "Button" + index.ToString() + "_BrightnessTelemetry2";
                    string RedTelemetry3BindingName = "Button" + index.ToString() + "_RedTelemetry3";
                    string GreenTelemetry3BindingName = "Button" + index.ToString() + "_GreenTelemetry3";
                    string BlueTelemetry3BindingName = "Button" + index.ToString() + "_BlueTelemetry3";
                    string BrightnessTelemetry3BindingName = "Button" + index.ToString() + "_BrightnessTelemetry3";
                    string RedRevLedBindingName = "Button" + index.ToString() + "_RedRevLed";
                    string GreenRevLedBindingName = "Button" + index.ToString() + "_GreenRevLed";
                    string BlueRevLedBindingName = "Button" + index.ToString() + "_BlueRevLed";
                    string BrightnessRevLedBindingName = "Button" + index.ToString() + "_BrightnessRevLed";
#pragma warning disable CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string RedRevLedFlashBindingName = "Button" + index.ToString() + "_RedRevLedFlash";
#pragma warning restore CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenRevLedFlashBindingName = "Button" + index.ToString() + "_GreenRevLedFlash";
#pragma warning restore CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueRevLedFlashBindingName = "Button" + index.ToString() + "_BlueRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessRevLedFlashBindingName = "Button" + index.ToString() + "_BrightnessRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.

                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry1"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry2"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry3"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry3BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedRevLedBindingName].XmlAttribute.Contains("RPMRaw"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessRevLedBindingName].DefaultValue = 0;
                    }

                }

                // Alternate Normal table for the true mode flag; brightness is again 12 on every
                // button.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_RedNormal"].DefaultValue = 8;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_GreenNormal"].DefaultValue = 11;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_GreenNormal"].DefaultValue = 4;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_GreenNormal"].DefaultValue = 2;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_GreenNormal"].DefaultValue = 8;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_RedNormal"].DefaultValue = 5;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_RedNormal"].DefaultValue = 13;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BlueNormal"].DefaultValue = 5;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BrightnessNormal"].DefaultValue = 12;

            }
        }

        /// <summary>
        /// Same structure as the preset above: the clone is used for reading, telemetry and rev LED
        /// defaults are zeroed by attribute for buttons 1 to 12, and then a Normal table is written
        /// for each value of the mode flag.
        /// </summary>
        private void PrivateLedBacklightButtonsRGBDefaultBMR()
        {
             PCLedControlBindingValueContainer myClone = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsBacklightButtons.Clone();

            if (PCUiUserControlTabMainMenu.Instance.MomoMode == false)
            {

                // Twelve buttons, as in the first preset.
                for (int index = 1; index < 13; index++)
                {
#pragma warning disable CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedNormalBindingName = "Button" + index.ToString() + "_RedNormal";
#pragma warning restore CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenNormalBindingName = "Button" + index.ToString() + "_GreenNormal";
#pragma warning restore CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueNormalBindingName = "Button" + index.ToString() + "_BlueNormal";
#pragma warning restore CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessNormalBindingName = "Button" + index.ToString() + "_BrightnessNormal";
#pragma warning restore CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry1BindingName = "Button" + index.ToString() + "_RedTelemetry1";
                    string GreenTelemetry1BindingName = "Button" + index.ToString() + "_GreenTelemetry1";
                    string BlueTelemetry1BindingName = "Button" + index.ToString() + "_BlueTelemetry1";
#pragma warning disable CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessTelemetry1BindingName = "Button" + index.ToString() + "_BrightnessTelemetry1";
#pragma warning restore CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry2BindingName = "Button" + index.ToString() + "_RedTelemetry2";
                    string GreenTelemetry2BindingName = "Button" + index.ToString() + "_GreenTelemetry2";
                    string BlueTelemetry2BindingName = "Button" + index.ToString() + "_BlueTelemetry2";
                    string BrightnessTelemetry2BindingName = "Button" + index.ToString() + "_BrightnessTelemetry2";
                    string RedTelemetry3BindingName = "Button" + index.ToString() + "_RedTelemetry3";
                    string GreenTelemetry3BindingName = "Button" + index.ToString() + "_GreenTelemetry3";
                    string BlueTelemetry3BindingName = "Button" + index.ToString() + "_BlueTelemetry3";
                    string BrightnessTelemetry3BindingName = "Button" + index.ToString() + "_BrightnessTelemetry3";
                    string RedRevLedBindingName = "Button" + index.ToString() + "_RedRevLed";
                    string GreenRevLedBindingName = "Button" + index.ToString() + "_GreenRevLed";
                    string BlueRevLedBindingName = "Button" + index.ToString() + "_BlueRevLed";
                    string BrightnessRevLedBindingName = "Button" + index.ToString() + "_BrightnessRevLed";
#pragma warning disable CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string RedRevLedFlashBindingName = "Button" + index.ToString() + "_RedRevLedFlash";
#pragma warning restore CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenRevLedFlashBindingName = "Button" + index.ToString() + "_GreenRevLedFlash";
#pragma warning restore CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueRevLedFlashBindingName = "Button" + index.ToString() + "_BlueRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessRevLedFlashBindingName = "Button" + index.ToString() + "_BrightnessRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.

                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry1"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry2"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry3"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry3BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedRevLedBindingName].XmlAttribute.Contains("RPMRaw"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessRevLedBindingName].DefaultValue = 0;
                    }
                }

                // Normal table used when the mode flag is false; every button gets brightness 12.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BrightnessNormal"].DefaultValue = 12;

            }
            else
            {

                // Attribute pass for the true mode flag; identical to the one above.
                for (int index = 1; index < 13; index++)
                {
#pragma warning disable CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedNormalBindingName = "Button" + index.ToString() + "_RedNormal";
#pragma warning restore CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenNormalBindingName = "Button" + index.ToString() + "_GreenNormal";
#pragma warning restore CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueNormalBindingName = "Button" + index.ToString() + "_BlueNormal";
#pragma warning restore CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessNormalBindingName = "Button" + index.ToString() + "_BrightnessNormal";
#pragma warning restore CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry1BindingName = "Button" + index.ToString() + "_RedTelemetry1";
                    string GreenTelemetry1BindingName = "Button" + index.ToString() + "_GreenTelemetry1";
                    string BlueTelemetry1BindingName = "Button" + index.ToString() + "_BlueTelemetry1";
#pragma warning disable CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessTelemetry1BindingName = "Button" + index.ToString() + "_BrightnessTelemetry1";
#pragma warning restore CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry2BindingName = "Button" + index.ToString() + "_RedTelemetry2";
                    string GreenTelemetry2BindingName = "Button" + index.ToString() + "_GreenTelemetry2";
                    string BlueTelemetry2BindingName = "Button" + index.ToString() + "_BlueTelemetry2";
                    string BrightnessTelemetry2BindingName = "Button" + index.ToString() + "_BrightnessTelemetry2";
                    string RedTelemetry3BindingName = "Button" + index.ToString() + "_RedTelemetry3";
                    string GreenTelemetry3BindingName = "Button" + index.ToString() + "_GreenTelemetry3";
                    string BlueTelemetry3BindingName = "Button" + index.ToString() + "_BlueTelemetry3";
                    string BrightnessTelemetry3BindingName = "Button" + index.ToString() + "_BrightnessTelemetry3";
                    string RedRevLedBindingName = "Button" + index.ToString() + "_RedRevLed";
                    string GreenRevLedBindingName = "Button" + index.ToString() + "_GreenRevLed";
                    string BlueRevLedBindingName = "Button" + index.ToString() + "_BlueRevLed";
                    string BrightnessRevLedBindingName = "Button" + index.ToString() + "_BrightnessRevLed";
#pragma warning disable CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string RedRevLedFlashBindingName = "Button" + index.ToString() + "_RedRevLedFlash";
#pragma warning restore CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenRevLedFlashBindingName = "Button" + index.ToString() + "_GreenRevLedFlash";
#pragma warning restore CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueRevLedFlashBindingName = "Button" + index.ToString() + "_BlueRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessRevLedFlashBindingName = "Button" + index.ToString() + "_BrightnessRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.

                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry1"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry2"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry3"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry3BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedRevLedBindingName].XmlAttribute.Contains("RPMRaw"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessRevLedBindingName].DefaultValue = 0;
                    }

                }

                // Normal table used when the mode flag is true; brightness again 12 throughout.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_GreenNormal"].DefaultValue = 7;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_RedNormal"].DefaultValue = 5;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BlueNormal"].DefaultValue = 9;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_RedNormal"].DefaultValue = 9;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_GreenNormal"].DefaultValue = 4;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_GreenNormal"].DefaultValue = 3;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_GreenNormal"].DefaultValue = 5;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_GreenNormal"].DefaultValue = 7;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BrightnessNormal"].DefaultValue = 12;

            }
        }

        /// <summary>
        /// Preset for the rim flagged by DeviceWheelRimIsGTSWX. Its attribute pass covers only
        /// buttons 1 to 4, and buttons 5 to 12 get zero for every Normal channel and brightness, so
        /// with this preset only the first four buttons light.
        /// </summary>
        private void PrivateLedBacklightButtonsRGBDefaultGTSWX()
        {
             PCLedControlBindingValueContainer myClone = (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsBacklightButtons.Clone();
            if (PCUiUserControlTabMainMenu.Instance.MomoMode == false)
            {
                // index < 5 limits the zeroing of telemetry and rev LED defaults to buttons 1 to
                // 4; the defaults of buttons 5 to 12 keep their previous values.
                for (int index = 1; index < 5; index++)
                {
#pragma warning disable CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedNormalBindingName = "Button" + index.ToString() + "_RedNormal";
#pragma warning restore CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenNormalBindingName = "Button" + index.ToString() + "_GreenNormal";
#pragma warning restore CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueNormalBindingName = "Button" + index.ToString() + "_BlueNormal";
#pragma warning restore CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessNormalBindingName = "Button" + index.ToString() + "_BrightnessNormal";
#pragma warning restore CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry1BindingName = "Button" + index.ToString() + "_RedTelemetry1";
                    string GreenTelemetry1BindingName = "Button" + index.ToString() + "_GreenTelemetry1";
                    string BlueTelemetry1BindingName = "Button" + index.ToString() + "_BlueTelemetry1";
#pragma warning disable CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessTelemetry1BindingName = "Button" + index.ToString() + "_BrightnessTelemetry1";
#pragma warning restore CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry2BindingName = "Button" + index.ToString() + "_RedTelemetry2";
                    string GreenTelemetry2BindingName = "Button" + index.ToString() + "_GreenTelemetry2";
                    string BlueTelemetry2BindingName = "Button" + index.ToString() + "_BlueTelemetry2";
                    string BrightnessTelemetry2BindingName = "Button" + index.ToString() + "_BrightnessTelemetry2";
                    string RedTelemetry3BindingName = "Button" + index.ToString() + "_RedTelemetry3";
                    string GreenTelemetry3BindingName = "Button" + index.ToString() + "_GreenTelemetry3";
                    string BlueTelemetry3BindingName = "Button" + index.ToString() + "_BlueTelemetry3";
                    string BrightnessTelemetry3BindingName = "Button" + index.ToString() + "_BrightnessTelemetry3";
                    string RedRevLedBindingName = "Button" + index.ToString() + "_RedRevLed";
                    string GreenRevLedBindingName = "Button" + index.ToString() + "_GreenRevLed";
                    string BlueRevLedBindingName = "Button" + index.ToString() + "_BlueRevLed";
                    string BrightnessRevLedBindingName = "Button" + index.ToString() + "_BrightnessRevLed";
#pragma warning disable CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string RedRevLedFlashBindingName = "Button" + index.ToString() + "_RedRevLedFlash";
#pragma warning restore CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenRevLedFlashBindingName = "Button" + index.ToString() + "_GreenRevLedFlash";
#pragma warning restore CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueRevLedFlashBindingName = "Button" + index.ToString() + "_BlueRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessRevLedFlashBindingName = "Button" + index.ToString() + "_BrightnessRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.

                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry1"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry2"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry3"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry3BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedRevLedBindingName].XmlAttribute.Contains("RPMRaw"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessRevLedBindingName].DefaultValue = 0;
                    }
                }

                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BrightnessNormal"].DefaultValue = 12;
                // From button 5 on, colour and brightness defaults are all zero.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BrightnessNormal"].DefaultValue = 0;

            }
            else
            {
                // Same four-button limit for the true mode flag.
                for (int index = 1; index < 5; index++)
                {
#pragma warning disable CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedNormalBindingName = "Button" + index.ToString() + "_RedNormal";
#pragma warning restore CS0168 // Die Variable "RedNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenNormalBindingName = "Button" + index.ToString() + "_GreenNormal";
#pragma warning restore CS0168 // Die Variable "GreenNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueNormalBindingName = "Button" + index.ToString() + "_BlueNormal";
#pragma warning restore CS0168 // Die Variable "BlueNormalBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessNormalBindingName = "Button" + index.ToString() + "_BrightnessNormal";
#pragma warning restore CS0168 // Die Variable "BrightnessNormalBindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry1BindingName = "Button" + index.ToString() + "_RedTelemetry1";
                    string GreenTelemetry1BindingName = "Button" + index.ToString() + "_GreenTelemetry1";
                    string BlueTelemetry1BindingName = "Button" + index.ToString() + "_BlueTelemetry1";
#pragma warning disable CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessTelemetry1BindingName = "Button" + index.ToString() + "_BrightnessTelemetry1";
#pragma warning restore CS0168 // Die Variable "BrightnessTelemetry1BindingName" ist deklariert, wird aber nie verwendet.
                    string RedTelemetry2BindingName = "Button" + index.ToString() + "_RedTelemetry2";
                    string GreenTelemetry2BindingName = "Button" + index.ToString() + "_GreenTelemetry2";
                    string BlueTelemetry2BindingName = "Button" + index.ToString() + "_BlueTelemetry2";
                    string BrightnessTelemetry2BindingName = "Button" + index.ToString() + "_BrightnessTelemetry2";
                    string RedTelemetry3BindingName = "Button" + index.ToString() + "_RedTelemetry3";
                    string GreenTelemetry3BindingName = "Button" + index.ToString() + "_GreenTelemetry3";
                    string BlueTelemetry3BindingName = "Button" + index.ToString() + "_BlueTelemetry3";
                    string BrightnessTelemetry3BindingName = "Button" + index.ToString() + "_BrightnessTelemetry3";
                    string RedRevLedBindingName = "Button" + index.ToString() + "_RedRevLed";
                    string GreenRevLedBindingName = "Button" + index.ToString() + "_GreenRevLed";
                    string BlueRevLedBindingName = "Button" + index.ToString() + "_BlueRevLed";
                    string BrightnessRevLedBindingName = "Button" + index.ToString() + "_BrightnessRevLed";
#pragma warning disable CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string RedRevLedFlashBindingName = "Button" + index.ToString() + "_RedRevLedFlash";
#pragma warning restore CS0168 // Die Variable "RedRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string GreenRevLedFlashBindingName = "Button" + index.ToString() + "_GreenRevLedFlash";
#pragma warning restore CS0168 // Die Variable "GreenRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BlueRevLedFlashBindingName = "Button" + index.ToString() + "_BlueRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BlueRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
#pragma warning disable CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.
                    string BrightnessRevLedFlashBindingName = "Button" + index.ToString() + "_BrightnessRevLedFlash";
#pragma warning restore CS0168 // Die Variable "BrightnessRevLedFlashBindingName" ist deklariert, wird aber nie verwendet.

                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry1"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry1BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry2"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry2BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry3"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry3BindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry3BindingName].DefaultValue = 0;
                    }
                    if (myClone[RedRevLedBindingName].XmlAttribute.Contains("RPMRaw"))
                    {
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueRevLedBindingName].DefaultValue = 0;
                        PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessRevLedBindingName].DefaultValue = 0;
                    }
                }

                // Four lit buttons with brightness 12; the rest follow with zeros.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_GreenNormal"].DefaultValue = 5;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_RedNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_RedNormal"].DefaultValue = 5;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BlueNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_BrightnessNormal"].DefaultValue = 12;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_GreenNormal"].DefaultValue = 15;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BlueNormal"].DefaultValue = 5;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_BrightnessNormal"].DefaultValue = 12;
                // Buttons 5 to 12 are dark in this table as well.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_BrightnessNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_RedNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_GreenNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BlueNormal"].DefaultValue = 0;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_BrightnessNormal"].DefaultValue = 0;

            }
        }

        /// <summary>
        /// Resets all button LED settings in three steps: a rim-specific method fills DefaultValue
        /// entries, the loop below copies those defaults into a clone of the container, and the
        /// clone is converted into the profile, saved and sent.
        /// </summary>
        private void PrivateLedBacklightButtonsRGBDefault()
        {
            // Preset choice by priority. If none of the three rim flags is set, no preset runs and
            // the DefaultValue entries already in the container are used unchanged.
            if (m_PCUiUserControlTabLed.DeviceWheelRimIsBMWM4GT3)
            {
                PrivateLedBacklightButtonsRGBDefaultBMWM4GT3();
            }
            else if (m_PCUiUserControlTabLed.DeviceWheelRimHasPBMR)
            {
                PrivateLedBacklightButtonsRGBDefaultBMR();
            }
            else if (m_PCUiUserControlTabLed.DeviceWheelRimIsGTSWX)
            {
                PrivateLedBacklightButtonsRGBDefaultGTSWX();
            }

            // From here to the end of the method the guarded per-button handlers return at once,
            // so changes caused by the reset are not sent button by button.
            ResetColors = true;

            // Writes go to this clone, not to the live container; the live container only changes
            // through the saved profile.
            PCLedControlBindingValueContainer myClone =
                 (PCLedControlBindingValueContainer)PCUiUserControlTabLed.ItemSettingsBacklightButtons.Clone();

            // Always twelve buttons, also after the preset that lights only four; buttons 5 to 12
            // then take the zero defaults that preset set.
            for (int index = 1; index < 13; index++)
            {
                string RedNormalBindingName = "Button" + index.ToString() + "_RedNormal";
                string GreenNormalBindingName = "Button" + index.ToString() + "_GreenNormal";
                string BlueNormalBindingName = "Button" + index.ToString() + "_BlueNormal";
                string BrightnessNormalBindingName = "Button" + index.ToString() + "_BrightnessNormal";
                string RedTelemetry1BindingName = "Button" + index.ToString() + "_RedTelemetry1";
                string GreenTelemetry1BindingName = "Button" + index.ToString() + "_GreenTelemetry1";
                string BlueTelemetry1BindingName = "Button" + index.ToString() + "_BlueTelemetry1";
                string BrightnessTelemetry1BindingName = "Button" + index.ToString() + "_BrightnessTelemetry1";
                string RedTelemetry2BindingName = "Button" + index.ToString() + "_RedTelemetry2";
                string GreenTelemetry2BindingName = "Button" + index.ToString() + "_GreenTelemetry2";
                string BlueTelemetry2BindingName = "Button" + index.ToString() + "_BlueTelemetry2";
                string BrightnessTelemetry2BindingName = "Button" + index.ToString() + "_BrightnessTelemetry2";
                string RedTelemetry3BindingName = "Button" + index.ToString() + "_RedTelemetry3";
                string GreenTelemetry3BindingName = "Button" + index.ToString() + "_GreenTelemetry3";
                string BlueTelemetry3BindingName = "Button" + index.ToString() + "_BlueTelemetry3";
                string BrightnessTelemetry3BindingName = "Button" + index.ToString() + "_BrightnessTelemetry3";
                string RedRevLedBindingName = "Button" + index.ToString() + "_RedRevLed";
                string GreenRevLedBindingName = "Button" + index.ToString() + "_GreenRevLed";
                string BlueRevLedBindingName = "Button" + index.ToString() + "_BlueRevLed";
                string BrightnessRevLedBindingName = "Button" + index.ToString() + "_BrightnessRevLed";
                string RedRevLedFlashBindingName = "Button" + index.ToString() + "_RedRevLedFlash";
                string GreenRevLedFlashBindingName = "Button" + index.ToString() + "_GreenRevLedFlash";
                string BlueRevLedFlashBindingName = "Button" + index.ToString() + "_BlueRevLedFlash";
                string BrightnessRevLedFlashBindingName = "Button" + index.ToString() + "_BrightnessRevLedFlash";

                // Telemetry and rev LED values are reset only where the binding's attribute names
                // the group; for those, XmlAttributeValue is zeroed and IntValue takes the
                // default. The (int) casts assume every DefaultValue is a boxed int and throw
                // InvalidCastException otherwise.
                if (myClone[RedTelemetry1BindingName].XmlAttribute.Contains("Telemetry1"))
                {
                    myClone[RedTelemetry1BindingName].XmlAttributeValue = 0;
                    myClone[GreenTelemetry1BindingName].XmlAttributeValue = 0;
                    myClone[BlueTelemetry1BindingName].XmlAttributeValue = 0;
                    myClone[BrightnessTelemetry1BindingName].XmlAttributeValue = 0;
                    myClone[RedTelemetry1BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry1BindingName].DefaultValue;
                    myClone[GreenTelemetry1BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry1BindingName].DefaultValue;
                    myClone[BlueTelemetry1BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry1BindingName].DefaultValue;
                    myClone[BrightnessTelemetry1BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry1BindingName].DefaultValue;
                }

                // Same reset for the Telemetry2 group, tested on its own red binding.
                if (myClone[RedTelemetry2BindingName].XmlAttribute.Contains("Telemetry2"))
                {
                    myClone[RedTelemetry2BindingName].XmlAttributeValue = 0;
                    myClone[GreenTelemetry2BindingName].XmlAttributeValue = 0;
                    myClone[BlueTelemetry2BindingName].XmlAttributeValue = 0;
                    myClone[BrightnessTelemetry2BindingName].XmlAttributeValue = 0;
                    myClone[RedTelemetry2BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry2BindingName].DefaultValue;
                    myClone[GreenTelemetry2BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry2BindingName].DefaultValue;
                    myClone[BlueTelemetry2BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry2BindingName].DefaultValue;
                    myClone[BrightnessTelemetry2BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry2BindingName].DefaultValue;
                }

                // Same reset for the Telemetry3 group, tested on its own red binding.
                if (myClone[RedTelemetry3BindingName].XmlAttribute.Contains("Telemetry3"))
                {
                    myClone[RedTelemetry3BindingName].XmlAttributeValue = 0;
                    myClone[GreenTelemetry3BindingName].XmlAttributeValue = 0;
                    myClone[BlueTelemetry3BindingName].XmlAttributeValue = 0;
                    myClone[BrightnessTelemetry3BindingName].XmlAttributeValue = 0;
                    myClone[RedTelemetry3BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedTelemetry3BindingName].DefaultValue;
                    myClone[GreenTelemetry3BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenTelemetry3BindingName].DefaultValue;
                    myClone[BlueTelemetry3BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueTelemetry3BindingName].DefaultValue;
                    myClone[BrightnessTelemetry3BindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessTelemetry3BindingName].DefaultValue;
                }
                // Rev LED values are reset only for buttons whose red rev LED binding's attribute
                // contains RPMRaw.
                if (myClone[RedRevLedBindingName].XmlAttribute.Contains("RPMRaw"))
                {
                    myClone[RedRevLedBindingName].XmlAttributeValue = 0;
                    myClone[GreenRevLedBindingName].XmlAttributeValue = 0;
                    myClone[BlueRevLedBindingName].XmlAttributeValue = 0;
                    myClone[BrightnessRevLedBindingName].XmlAttributeValue = 0;
                    myClone[RedRevLedBindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedRevLedBindingName].DefaultValue;
                    myClone[GreenRevLedBindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenRevLedBindingName].DefaultValue;
                    myClone[BlueRevLedBindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueRevLedBindingName].DefaultValue;
                    myClone[BrightnessRevLedBindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessRevLedBindingName].DefaultValue;
                    myClone[GreenRevLedBindingName].XmlAttributeValue = 0;
                    myClone[BlueRevLedBindingName].XmlAttributeValue = 0;
                }

                // Normal channels are taken from the defaults for every button without any
                // attribute test; they become the constant colours sent at the end.
                myClone[RedNormalBindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[RedNormalBindingName].DefaultValue;
                myClone[GreenNormalBindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[GreenNormalBindingName].DefaultValue;
                myClone[BlueNormalBindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BlueNormalBindingName].DefaultValue;
                myClone[BrightnessNormalBindingName].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[BrightnessNormalBindingName].DefaultValue;
            }

            // Default thresholds on each button's red rev LED binding: buttons 1 to 6 get 5600,
            // 6000, 6200, 6400, 6600 and 6800, and buttons 7 to 12 repeat the same sequence.
            myClone["Button1_RedRevLed"].RevLedValue = 5600.0f;
            myClone["Button2_RedRevLed"].RevLedValue = 6000.0f;
            myClone["Button3_RedRevLed"].RevLedValue = 6200.0f;
            myClone["Button4_RedRevLed"].RevLedValue = 6400.0f;
            myClone["Button5_RedRevLed"].RevLedValue = 6600.0f;
            myClone["Button6_RedRevLed"].RevLedValue = 6800.0f;
            myClone["Button7_RedRevLed"].RevLedValue = 5600.0f;
            myClone["Button8_RedRevLed"].RevLedValue = 6000.0f;
            myClone["Button9_RedRevLed"].RevLedValue = 6200.0f;
            myClone["Button10_RedRevLed"].RevLedValue = 6400.0f;
            myClone["Button11_RedRevLed"].RevLedValue = 6600.0f;
            myClone["Button12_RedRevLed"].RevLedValue = 6800.0f;
            // Slider and enable bindings return to their defaults; the int and bool casts assume
            // boxed values of exactly those types.
            myClone["RPM_SLIDER_RAW_RPM_MAX"].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].DefaultValue;
            myClone["RPM_SLIDER_RAW_RPM_MIN"].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].DefaultValue;
            myClone["RPM_SLIDER_FLASH"].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_FLASH"].DefaultValue;
            myClone["RPM_SLIDER_RAW_FLASH"].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_FLASH"].DefaultValue;
            myClone["RPM_ENABLED"].BoolValue = (bool)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_ENABLED"].DefaultValue;
            myClone["RPM_RAW_ENABLED"].BoolValue = (bool)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_RAW_ENABLED"].DefaultValue;

            // Starts from the saved profile and overlays every value the converter reads from the
            // clone.
            FPButtonLedProfile profile = _ProfileHandler.FeaturePropertyGet().ButtonLedProfileCopyGet;
            PCViewModelButtonLedConverter.GetButtonLedProfileFromContainer(myClone, ref profile);

            // Saved before the push so that PrivateDataSetNormal reads the reset profile.
            SetPropertys(profile);

            // The 0 is not used and all constant colours are sent. This call has no ResetColors
            // check, so it sends while the flag is still set.
            PrivateDataSetNormal(0);

            // Re-enables the guarded handlers only after both the save and the push have finished.
            ResetColors = false;

        }

        /// <summary>
        /// Sets one brightness on all five colours of every button: the three telemetry priorities,
        /// the constant colour and the RPM colour. The profile is saved, but nothing is sent to the
        /// hardware here; the next colour push carries the new brightness.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyBrightnessToAll(Object param)
        {
            // Direct unboxing: the parameter must be a boxed int. A boxed double, long or string
            // throws InvalidCastException before anything is changed.
            int brightness = (int)param;

            FeatureControl.FeaturePropertyAggregation props = _ProfileHandler.FeaturePropertyGet();

            if (props.HasButtonLed)
            {
                FPButtonLedProfile profile = props.ButtonLedProfileCopyGet;

                // Iterates over every entry GetCurrentButtonLeds returns, so the button count
                // comes from the profile and not from the twelve bindings of the container.
                for (int index = 0; index < profile.GetCurrentButtonLeds().Count; index++)
                {
                    FPButtonLed buttonLed = profile.GetCurrentButtonLeds()[index];
                    buttonLed.Telemetry.LowPrio.LedColor.Brigthness   = (uint)brightness;
                    buttonLed.Telemetry.MedPrio.LedColor.Brigthness   = (uint)brightness;
                    buttonLed.Telemetry.HighPrio.LedColor.Brigthness  = (uint)brightness;
                    buttonLed.ConstantColor.Brigthness = (uint)brightness;
                    buttonLed.RPM.Color.Brigthness = (uint)brightness;
                }

                // Saving is the only effect here; no SetLedState call follows, unlike the copy
                // methods.
                SetPropertys(profile);
            }


            // Set even when the profile has no button LED settings, so the next rev LED or
            // telemetry handler call is skipped either way.
            m_Copied = true;


        }
     
        /// <summary>
        /// Source button 1; the parameter gives the destination. Both numbers are one-based and are
        /// checked against the profile's button count in PrivateLedBacklightButtonsCopy.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyColor1(Object param)
        {
            int sourceButton = 1;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor2(Object param)
        {
            int sourceButton = 2;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor3(Object param)
        {
            int sourceButton = 3;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor4(Object param)
        {
            int sourceButton = 4;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        /// <summary>
        /// If the profile holds only four button entries, source 5 fails the count check, an error
        /// is logged and the profile stays as it is.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyColor5(Object param)
        {
            int sourceButton = 5;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor6(Object param)
        {
            int sourceButton = 6;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor7(Object param)
        {
            int sourceButton = 7;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor8(Object param)
        {
            int sourceButton = 8;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor9(Object param)
        {
            int sourceButton = 9;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor10(Object param)
        {
            int sourceButton = 10;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor11(Object param)
        {
            int sourceButton = 11;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        /// <summary>
        /// Source 12 is the last entry of a twelve-button profile; with 12 entries index 11 passes
        /// the check.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyColor12(Object param)
        {
            int sourceButton = 12;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopy(sourceButton, destButton);
        }
        /// <summary>
        /// Telemetry copies: source 1, destination from the parameter, telemetry number 1.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyColor1Telemetry1(Object param)
        {
            int sourceButton = 1;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor2Telemetry1(Object param)
        {
            int sourceButton = 2;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor3Telemetry1(Object param)
        {
            int sourceButton = 3;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor4Telemetry1(Object param)
        {
            int sourceButton = 4;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor5Telemetry1(Object param)
        {
            int sourceButton = 5;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor6Telemetry1(Object param)
        {
            int sourceButton = 6;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor7Telemetry1(Object param)
        {
            int sourceButton = 7;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor8Telemetry1(Object param)
        {
            int sourceButton = 8;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor9Telemetry1(Object param)
        {
            int sourceButton = 9;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor10Telemetry1(Object param)
        {
            int sourceButton = 10;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor11Telemetry1(Object param)
        {
            int sourceButton = 11;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        private void PrivateLedBacklightButtonsCopyColor12Telemetry1(Object param)
        {
            int sourceButton = 12;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 1);
        }
        /// <summary>
        /// Same scheme with telemetry number 2.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyColor1Telemetry2(Object param)
        {
            int sourceButton = 1;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor2Telemetry2(Object param)
        {
            int sourceButton = 2;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor3Telemetry2(Object param)
        {
            int sourceButton = 3;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor4Telemetry2(Object param)
        {
            int sourceButton = 4;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor5Telemetry2(Object param)
        {
            int sourceButton = 5;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor6Telemetry2(Object param)
        {
            int sourceButton = 6;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor7Telemetry2(Object param)
        {
            int sourceButton = 7;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor8Telemetry2(Object param)
        {
            int sourceButton = 8;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor9Telemetry2(Object param)
        {
            int sourceButton = 9;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor10Telemetry2(Object param)
        {
            int sourceButton = 10;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor11Telemetry2(Object param)
        {
            int sourceButton = 11;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        private void PrivateLedBacklightButtonsCopyColor12Telemetry2(Object param)
        {
            int sourceButton = 12;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 2);
        }
        /// <summary>
        /// Same scheme with telemetry number 3.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyColor1Telemetry3(Object param)
        {
            int sourceButton = 1;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor2Telemetry3(Object param)
        {
            int sourceButton = 2;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor3Telemetry3(Object param)
        {
            int sourceButton = 3;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor4Telemetry3(Object param)
        {
            int sourceButton = 4;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor5Telemetry3(Object param)
        {
            int sourceButton = 5;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor6Telemetry3(Object param)
        {
            int sourceButton = 6;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor7Telemetry3(Object param)
        {
            int sourceButton = 7;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor8Telemetry3(Object param)
        {
            int sourceButton = 8;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor9Telemetry3(Object param)
        {
            int sourceButton = 9;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor10Telemetry3(Object param)
        {
            int sourceButton = 10;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor11Telemetry3(Object param)
        {
            int sourceButton = 11;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        private void PrivateLedBacklightButtonsCopyColor12Telemetry3(Object param)
        {
            int sourceButton = 12;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyTelemetry(sourceButton, destButton, 3);
        }
        /// <summary>
        /// Rev LED copies: source 1, destination from the parameter. Unlike the colour and
        /// telemetry copies, the callee sets m_Copied when it finishes.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyColor1RevLEDs(Object param)
        {
            int sourceButton = 1;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor2RevLEDs(Object param)
        {
            int sourceButton = 2;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor3RevLEDs(Object param)
        {
            int sourceButton = 3;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor4RevLEDs(Object param)
        {
            int sourceButton = 4;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor5RevLEDs(Object param)
        {
            int sourceButton = 5;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor6RevLEDs(Object param)
        {
            int sourceButton = 6;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor7RevLEDs(Object param)
        {
            int sourceButton = 7;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor8RevLEDs(Object param)
        {
            int sourceButton = 8;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor9RevLEDs(Object param)
        {
            int sourceButton = 9;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor10RevLEDs(Object param)
        {
            int sourceButton = 10;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor11RevLEDs(Object param)
        {
            int sourceButton = 11;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        private void PrivateLedBacklightButtonsCopyColor12RevLEDs(Object param)
        {
            int sourceButton = 12;
            int destButton = Convert.ToInt32(param);
            PrivateLedBacklightButtonsCopyRevLEDs(sourceButton, destButton);
        }
        /// <summary>
        /// Copies one button's constant colour onto another, saves the profile and resends the
        /// constant colours of all buttons.
        /// </summary>
        private void PrivateLedBacklightButtonsCopy(int source, int destination)
        {
            FeatureControl.FeaturePropertyAggregation props = _ProfileHandler.FeaturePropertyGet();

            if (props.HasButtonLed)
            {
                FPButtonLedProfile profile = props.ButtonLedProfileCopyGet;

                // Rejects numbers past the end: with 12 entries, a source or destination of 12
                // means index 11 and passes, while 13 means index 12 and is logged and ignored.
                if (profile.GetCurrentButtonLeds().Count <= source - 1 ||
                     profile.GetCurrentButtonLeds().Count <= destination - 1 )
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "Model ViewModel mismatch in Backlight Buttons Failed to Copy ButtonLed");
                    return;
                }

                FPButtonLed buttonLedS = profile.GetCurrentButtonLeds()[source - 1];
                List<FPButtonLedColor> arrayConstColors = profile.GetConstantColor();
               
                // Only ConstantColor of the destination is replaced, with the DeepCopy result of
                // the source's colour; the destination's telemetry and RPM settings stay as they
                // were. Copying a button onto itself just rewrites the same colour.
                profile.GetCurrentButtonLeds()[destination - 1].ConstantColor = buttonLedS.ConstantColor.DeepCopy();
          
                // Saved first because PrivateDataSet reads the profile back from the handler.
                SetPropertys(profile);
                PrivateDataSet();
            }
        }
        /// <summary>
        /// Copies one telemetry priority entry, selected by the telemetry number, from source to
        /// destination; only the destination's entry for that number is replaced. m_Copied is not
        /// set here.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyTelemetry(int source, int destination, int telemetry)
        {
            FeatureControl.FeaturePropertyAggregation props = _ProfileHandler.FeaturePropertyGet();

            if (props.HasButtonLed)
            {
                FPButtonLedProfile profile = props.ButtonLedProfileCopyGet;

                if (profile.GetCurrentButtonLeds().Count <= source - 1 ||
                     profile.GetCurrentButtonLeds().Count <= destination - 1)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "Model ViewModel mismatch in Backlight Buttons Failed to Copy ButtonLed");
                    return;
                }

                FPButtonLed buttonLedS = profile.GetCurrentButtonLeds()[source - 1];
                List<FPButtonLedColor> arrayConstColors = profile.GetConstantColor();

                // Any number other than 1, 2 or 3 matches no branch; the unchanged profile is
                // still saved and the constant colours are still sent.
                if (telemetry == 3)
                    profile.GetCurrentButtonLeds()[destination - 1].Telemetry.LowPrio = buttonLedS.Telemetry.LowPrio.DeepCopy();
                else if (telemetry == 2)
                    profile.GetCurrentButtonLeds()[destination - 1].Telemetry.MedPrio = buttonLedS.Telemetry.MedPrio.DeepCopy();
                else if (telemetry == 1)
                    profile.GetCurrentButtonLeds()[destination - 1].Telemetry.HighPrio = buttonLedS.Telemetry.HighPrio.DeepCopy();

                // Save, then push constant colours, in the same order as the other copy methods.
                SetPropertys(profile);
                PrivateDataSet();

            }
        }
        /// <summary>
        /// Copies the whole rev LED setup of one button: the RPM colour plus both thresholds and
        /// the enable flag, so the destination switches at the same point as the source.
        /// </summary>
        private void PrivateLedBacklightButtonsCopyRevLEDs(int source, int destination)
        {
            FeatureControl.FeaturePropertyAggregation props = _ProfileHandler.FeaturePropertyGet();

            if (props.HasButtonLed)
            {
                FPButtonLedProfile profile = props.ButtonLedProfileCopyGet;


                if (profile.GetCurrentButtonLeds().Count <= source - 1 ||
                     profile.GetCurrentButtonLeds().Count <= destination - 1)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "Model ViewModel mismatch in Backlight Buttons Failed to Copy ButtonLed");
                    return;
                }

                FPButtonLed buttonLedS = profile.GetCurrentButtonLeds()[source - 1];
                List<FPButtonLedColor> arrayConstColors = profile.GetConstantColor();

                // The colour goes through DeepCopy; the thresholds and the flag are assigned
                // directly.
                profile.GetCurrentButtonLeds()[destination - 1].RPM.Color = buttonLedS.RPM.Color.DeepCopy();            
                profile.GetCurrentButtonLeds()[destination - 1].RPM.RawThreshhold = buttonLedS.RPM.RawThreshhold;
                profile.GetCurrentButtonLeds()[destination - 1].RPM.PrecentageThreshhold = buttonLedS.RPM.PrecentageThreshhold;
                profile.GetCurrentButtonLeds()[destination - 1].RPM.RevLedModeEnabled = buttonLedS.RPM.RevLedModeEnabled;

                // Saved before the push so that PrivateDataSet reads the copied settings; the push
                // itself sends constant colours only.
                SetPropertys(profile);

                PrivateDataSet();
            }


            // Reached after a successful copy and also when the profile has no button LED
            // settings, but not after a failed count check, because that path returns first.
            m_Copied = true;
        }

        private void PrivateLedBacklightButtonsRevLedModeDisable()
        {
        }
  
        #region telemetry-events



        /// <summary>
        /// Event Game Detected
        /// </summary>
        public void EventGameDetected()
        {
            // Marks a running game for Uninitialize and tells the LED tab that telemetry is live.
            m_IsGameDetected = true;
            m_PCUiUserControlTabLed.IsTelemetryLive = true;
        }

        /// <summary>
        /// Event Game Removed
        /// </summary>
        public void EventGameRemoved()
        {
            // Uninitialize runs while m_IsGameDetected is still true, which is what lets it
            // restore the constant colours before the flag is cleared; swapping these lines would
            // skip the restore.
            Uninitialize();
            m_IsGameDetected = false;
            m_PCUiUserControlTabLed.IsTelemetryLive = false;
        }
        /// <summary>
        /// Game Telemetry Provider Is Ready
        /// </summary>
        public void EventTelemetryDataReady()
        {
        }

        /// <summary>
        /// Telemetry does not Receive Any Data In a Specific Time Window
        /// </summary>
        public void EventTelemetryDataStopped()
        {

        }
        #endregion

    }
}
