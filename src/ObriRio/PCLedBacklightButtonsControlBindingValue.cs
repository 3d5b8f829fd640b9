/*
 * Holds the LED backlight settings of a row of wheel buttons, plus the editing-panel state for
 * them, as change-notifying properties that a WPF view binds to. The view invokes lazily created
 * relay commands whose handlers switch the display, rev LED, flag LED and per-LED RGB picker
 * panels so that only one is open at a time. Opening or closing these panels copies the RPM slider
 * minimum and maximum between the static ItemSettingsBacklightButtons and ItemSettingsRevLedRaw
 * dictionaries on PCUiUserControlTabLed, and also sets the shared IsUserEditing flag. Twelve 4-bit
 * LED colour indices are packed into the inherited LongValue, filled from the registry or from
 * DefaultValue. Telemetry handlers copy a chosen telemetry entry's colour and Id into the four
 * per-button settings keyed as "Button{n}_...".
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using XmlDocument = System.Xml.XmlDocument;

namespace ObriRio
{
    /// <summary>
    /// The constructor used decides how an instance behaves. The long-typed constructor with a hint
    /// makes an entry whose LongValue carries the packed colours of all twelve LEDs. The int-typed
    /// constructors make entries that hold a single colour or brightness component in IntValue,
    /// optionally with a telemetry list and an XmlAttribute/XmlAttributeValue pair.
    /// </summary>
    public class PCLedBacklightButtonsControlBindingValue : ControlBindingValue
    {
        #region Declarations
        /// <summary>
        /// Button number passed in by the int-typed constructors. The "Button{n}_..." keys in the
        /// handlers below are built from a command parameter, not from this field.
        /// </summary>
        private int m_Button;
        private int m_RedNormal;
        private int m_GreenNormal;
        private int m_BlueNormal;
        private int m_BrightnessNormal;
        private int m_RedTelemetry1;
        private int m_GreenTelemetry1;
        private int m_BlueTelemetry1;
        private int m_BrightnessTelemetry1;
        private int m_RedPressed;
        private int m_GreenPressed;
        private int m_BluePressed;
        private int m_BrightnessPressed;
        private int m_RedRevLed;
        private int m_GreenRevLed;
        private int m_BlueRevLed;
        private int m_BrightnessRevLed;
        private int m_TelemetryItemId1;
        private int m_TelemetryItemId2;
        private int m_TelemetryItemId3;
        private bool m_IsRedFlagAvailable;
        private bool m_IsYellowFlagAvailable;
        private bool m_IsBlueFlagAvailable;
        private bool m_IsGreenFlagAvailable;
        private bool m_IsWhiteFlagAvailable;
        private bool m_IsOrangeFlagAvailable;
        private string m_Key;
        private int[] m_LedRGBOptionNormal;
        /// <summary>
        /// The twelve index fields each mirror one 4-bit nibble of LongValue. Their setters keep
        /// the two in step, so they should be written through the properties, not directly.
        /// </summary>
        private int m_LedColorIndex1;
        private int m_LedColorIndex2;
        private int m_LedColorIndex3;
        private int m_LedColorIndex4;
        private int m_LedColorIndex5;
        private int m_LedColorIndex6;
        private int m_LedColorIndex7;
        private int m_LedColorIndex8;
        private int m_LedColorIndex9;
        private int m_LedColorIndex10;
        private int m_LedColorIndex11;
        private int m_LedColorIndex12;
        private string m_Hint;
        private bool m_IsDisabled;
        private bool m_IsTelemetryAvailable1;
        private bool m_IsTelemetryAvailable2;
        private bool m_IsTelemetryAvailable3;
        private bool m_IsOnTelemetryList1;
        private bool m_IsOnTelemetryList2;
        private bool m_IsOnTelemetryList3;
        /// <summary>
        /// Backing field for the tab index of the colour editor. The picker handler resets it to 0
        /// each time it opens a button.
        /// </summary>
        private int m_selectedTab;
        private bool m_IsRGBOpenNormal;
        private bool m_IsLiveTelemetry;
        /// <summary>
        /// Zero means no LED is selected in the picker. PrivateOpenRGBPicker sets it to the clicked
        /// LED number (1 to 12), and the panel handlers clear it straight through this field, which
        /// raises no change notification.
        /// </summary>
        private int m_LedNumberActive;
        private string m_ButtonName;
        private ICommand m_LedDisabled;
        private ICommand m_OpenDisplaySettings;
        private bool m_IsDisplaySettingsOpen;
        /// <summary>
        /// The three *WasOpen flags are set when their panel opens and cleared when it closes.
        /// PrivateOpenRGBPicker reads DisplaySettingsWasOpen to decide whether the RPM slider
        /// values still need copying back before the picker takes over.
        /// </summary>
        private bool m_DisplaySettingsWasOpen;
        private ICommand m_CloseDisplaySettings;
        private ICommand m_OpenRevLedSettings;
        private bool m_IsRevLedSettingsOpen;
        private bool m_RevLedSettingsWasOpen;
        private ICommand m_CloseRevLedSettings;
        private ICommand m_OpenFlagLedSettings;
        private bool m_IsFlagLedSettingsOpen;
        private bool m_FlagLedSettingsWasOpen;
        private ICommand m_CloseFlagLedSettings;
        private ICommand m_OpenRGBPicker;
        private ICommand m_OpenConstant;
        private ICommand m_OpenTelemetry1;
        private ICommand m_OpenTelemetry2;
        private ICommand m_OpenTelemetry3;
        private ICommand m_OpenRpm;
        /// <summary>
        /// Master flag for the colour picker panel. It is paired with LedNumberActive to detect a
        /// second click on the same LED, which closes the picker.
        /// </summary>
        private bool m_IsRGBPickerOpen;
        private bool m_ShowRGBSliders;
        private bool m_IsTelemetry1Open;
        private bool m_IsTelemetry2Open;
        private bool m_IsTelemetry3Open;
        private bool m_ShowTelemetry1Color;
        private bool m_ShowTelemetry2Color;
        private bool m_ShowTelemetry3Color;
        private bool m_ShowRevLedColor;
        /// <summary>
        /// One flag per LED position. Every handler that opens a panel or the picker clears all
        /// twelve, and the picker then sets at most one of them.
        /// </summary>
        private bool m_IsRGBPickerOpen1;
        private bool m_IsRGBPickerOpen2;
        private bool m_IsRGBPickerOpen3;
        private bool m_IsRGBPickerOpen4;
        private bool m_IsRGBPickerOpen5;
        private bool m_IsRGBPickerOpen6;
        private bool m_IsRGBPickerOpen7;
        private bool m_IsRGBPickerOpen8;
        private bool m_IsRGBPickerOpen9;
        private bool m_IsRGBPickerOpen10;
        private bool m_IsRGBPickerOpen11;
        private bool m_IsRGBPickerOpen12;
        private ICommand m_CloseRGBPicker;
        private ICommand m_EnableREVLeMode;
        /// <summary>
        /// Toggled by EnableREVLeMode. While it is true, PrivateOpenRGBPicker returns at once, and
        /// the panel open/close handlers hide or show the rev LED settings.
        /// </summary>
        private bool m_IsRevLedModeEnabled;
        private bool m_LedAsRevLed;
        /// <summary>
        /// Starts true so that the constant-colour view is shown before any command has run. The
        /// Show*Color flags below behave as a radio group set by the Open* handlers.
        /// </summary>
        private bool m_ShowNormalColor = true;
        private bool m_ShowRevLedSettings;
        private ICommand m_Telemetry1Changed;
        private ICommand m_Telemetry2Changed;
        private ICommand m_Telemetry3Changed;
        private ICommand m_RevLedChanged;
        private ICommand m_RevLedFlashChanged;
        private ICommand m_ComboBoxChanged;
        /// <summary>
        /// Starts true, matching rev LED mode starting off. PrivateEnableREVLeMode keeps it as the
        /// opposite of IsRevLedModeEnabled.
        /// </summary>
        private bool m_ShowRGBActivation = true;
        #endregion

        #region Properties

        /// <summary>
        /// The new modifier hides the base member of the same name. Code holding this object
        /// through a ControlBindingValue reference reads the base member, not this one.
        /// </summary>
        public new string[] RequiredTelemetry {get; set;}
        /// <summary>
        /// Holds the Requirement array of the telemetry entry chosen for slot 1. It is set in the
        /// strip constructor and refreshed by PrivateComboBoxChanged when the parameter is 1. Slots
        /// 2 and 3 work the same way.
        /// </summary>
        public string[] RequiredTelemetry1 {get; set;}
        public string[] RequiredTelemetry2 {get; set;}
        public string[] RequiredTelemetry3 {get; set;}
        public int Button
        {
            get
            {
                return m_Button;
            }
            set
            {
                m_Button = value;
                OnPropertyChanged("Button");
            }
        }
        /// <summary>
        /// The colour and brightness properties from here on store whatever they are given, with no
        /// range check, and always raise a change notification even when the value is unchanged.
        /// </summary>
        public int RedNormal
        {
            get
            {
                return m_RedNormal;
            }
            set
            {
                m_RedNormal = value;
                OnPropertyChanged("RedNormal");
            }
        }
        public int GreenNormal
        {
            get
            {
                return m_GreenNormal;
            }
            set
            {
                m_GreenNormal = value;
                OnPropertyChanged("GreenNormal");
            }
        }
        public int BlueNormal
        {
            get
            {
                return m_BlueNormal;
            }
            set
            {
                m_BlueNormal = value;
                OnPropertyChanged("BlueNormal");
            }
        }
        public int BrightnessNormal
        {
            get
            {
                return m_BrightnessNormal;
            }
            set
            {
                m_BrightnessNormal = value;
                OnPropertyChanged("BrightnessNormal");
            }
        }
        public int RedTelemetry1
        {
            get
            {
                return m_RedTelemetry1;
            }
            set
            {
                m_RedTelemetry1 = value;
                OnPropertyChanged("RedTelemetry1");
            }
        }
        public int GreenTelemetry1
        {
            get
            {
                return m_GreenTelemetry1;
            }
            set
            {
                m_GreenTelemetry1 = value;
                OnPropertyChanged("GreenTelemetry1");
            }
        }
        public int BlueTelemetry1
        {
            get
            {
                return m_BlueTelemetry1;
            }
            set
            {
                m_BlueTelemetry1 = value;
                OnPropertyChanged("BlueTelemetry1");
            }
        }
        public int BrightnessTelemetry1
        {
            get
            {
                return m_BrightnessTelemetry1;
            }
            set
            {
                m_BrightnessTelemetry1 = value;
                OnPropertyChanged("BrightnessTelemetry1");
            }
        }
        public int RedPressed
        {
            get
            {
                return m_RedPressed;
            }
            set
            {
                m_RedPressed = value;
                OnPropertyChanged("RedPressed");
            }
        }
        public int GreenPressed
        {
            get
            {
                return m_GreenPressed;
            }
            set
            {
                m_GreenPressed = value;
                OnPropertyChanged("GreenPressed");
            }
        }
        public int BluePressed
        {
            get
            {
                return m_BluePressed;
            }
            set
            {
                m_BluePressed = value;
                OnPropertyChanged("BluePressed");
            }
        }
        public int BrightnessPressed
        {
            get
            {
                return m_BrightnessPressed;
            }
            set
            {
                m_BrightnessPressed = value;
                OnPropertyChanged("BrightnessPressed");
            }
        }
        public int RedRevLed
        {
            get
            {
                return m_RedRevLed;
            }
            set
            {
                m_RedRevLed = value;
                OnPropertyChanged("RedRevLed");
            }
        }
        public int GreenRevLed
        {
            get
            {
                return m_GreenRevLed;
            }
            set
            {
                m_GreenRevLed = value;
                OnPropertyChanged("GreenRevLed");
            }
        }
        public int BlueRevLed
        {
            get
            {
                return m_BlueRevLed;
            }
            set
            {
                m_BlueRevLed = value;
                OnPropertyChanged("BlueRevLed");
            }
        }
        public int BrightnessRevLed
        {
            get
            {
                return m_BrightnessRevLed;
            }
            set
            {
                m_BrightnessRevLed = value;
                OnPropertyChanged("BrightnessRevLed");
            }
        }
        /// <summary>
        /// Used as a list index into TelemetryItems by PrivateComboBoxChanged and the strip
        /// constructor. It must lie within the list; with the 23-entry default lists that means 0
        /// to 22.
        /// </summary>
        public int TelemetryItemId1
        {
            get
            {
                return m_TelemetryItemId1;
            }
            set
            {
                m_TelemetryItemId1 = value;
                OnPropertyChanged("TelemetryItemId1");
            }
        }
        public int TelemetryItemId2
        {
            get
            {
                return m_TelemetryItemId2;
            }
            set
            {
                m_TelemetryItemId2 = value;
                OnPropertyChanged("TelemetryItemId2");
            }
        }
        public int TelemetryItemId3
        {
            get
            {
                return m_TelemetryItemId3;
            }
            set
            {
                m_TelemetryItemId3 = value;
                OnPropertyChanged("TelemetryItemId3");
            }
        }
        /// <summary>
        /// The six flag-availability properties are refreshed from TelemetryItems entries 17 to 22
        /// by the constructor and by every telemetry, rev LED and combo box handler.
        /// </summary>
        public bool IsRedFlagAvailable
        {
            get
            {
                return m_IsRedFlagAvailable;
            }
            set
            {
                m_IsRedFlagAvailable = value;
                OnPropertyChanged("IsRedFlagAvailable");
            }
        }
        public bool IsYellowFlagAvailable
        {
            get
            {
                return m_IsYellowFlagAvailable;
            }
            set
            {
                m_IsYellowFlagAvailable = value;
                OnPropertyChanged("IsYellowFlagAvailable");
            }
        }
        public bool IsBlueFlagAvailable
        {
            get
            {
                return m_IsBlueFlagAvailable;
            }
            set
            {
                m_IsBlueFlagAvailable = value;
                OnPropertyChanged("IsBlueFlagAvailable");
            }
        }
        public bool IsGreenFlagAvailable
        {
            get
            {
                return m_IsGreenFlagAvailable;
            }
            set
            {
                m_IsGreenFlagAvailable = value;
                OnPropertyChanged("IsGreenFlagAvailable");
            }
        }
        public bool IsWhiteFlagAvailable
        {
            get
            {
                return m_IsWhiteFlagAvailable;
            }
            set
            {
                m_IsWhiteFlagAvailable = value;
                OnPropertyChanged("IsWhiteFlagAvailable");
            }
        }
        public bool IsOrangeFlagAvailable
        {
            get
            {
                return m_IsOrangeFlagAvailable;
            }
            set
            {
                m_IsOrangeFlagAvailable = value;
                OnPropertyChanged("IsOrangeFlagAvailable");
            }
        }
        /// <summary>
        /// Plain auto-property with no change notification and no registry write, unlike
        /// IsDisabled.
        /// </summary>
        public bool IsDisabledByDefault { get; set; }
        public string Key
        {
            get
            {
                return m_Key;
            }
            set
            {
                m_Key = value;
                OnPropertyChanged("Key");
            }
        }
        /// <summary>
        /// The setter notifies only when the array reference is replaced. Changing elements of the
        /// existing array raises no notification.
        /// </summary>
        public int[] LedRGBOptionNormal
        {
            get
            {
                return m_LedRGBOptionNormal;
            }
            set
            {
                m_LedRGBOptionNormal = value;
                OnPropertyChanged("LedRGBOptionNormal");
            }
        }
        /// <summary>
        /// LedColorIndex1 occupies bits 44 to 47 of LongValue. Each following index sits four bits
        /// lower, down to LedColorIndex12 in bits 0 to 3, giving 48 bits for twelve LEDs.
        /// </summary>
        public int LedColorIndex1
        {
            get
            {
                return m_LedColorIndex1;
            }
            set
            {
                m_LedColorIndex1 = value;
                // Clears this LED's nibble, then ORs in the new index. Example: an index of 5
                // becomes 0x5 << 44 = 0x500000000000, and the other eleven nibbles stay as they
                // were. The value is not masked, so it is expected to fit in 0 to 15.
                this.LongValue = (this.LongValue & ~(0xFL << 44)) | ((long)m_LedColorIndex1 << 44);
                OnPropertyChanged("LedColorIndex1");
            }
        }
        public int LedColorIndex2
        {
            get
            {
                return m_LedColorIndex2;
            }
            set
            {
                m_LedColorIndex2 = value;
                // Same clear-then-set step at bit 40. For example, index 3 contributes
                // 0x30000000000.
                this.LongValue = (this.LongValue & ~(0xFL << 40)) | ((long)m_LedColorIndex2 << 40);
                OnPropertyChanged("LedColorIndex2");
            }
        }
        public int LedColorIndex3
        {
            get
            {
                return m_LedColorIndex3;
            }
            set
            {
                m_LedColorIndex3 = value;
                this.LongValue = (this.LongValue & ~(0xFL << 36)) | ((long)m_LedColorIndex3 << 36);
                OnPropertyChanged("LedColorIndex3");
            }
        }
        public int LedColorIndex4
        {
            get
            {
                return m_LedColorIndex4;
            }
            set
            {
                m_LedColorIndex4 = value;
                this.LongValue = (this.LongValue & ~(0xFL << 32)) | ((long)m_LedColorIndex4 << 32);
                OnPropertyChanged("LedColorIndex4");
            }
        }
        public int LedColorIndex5
        {
            get
            {
                return m_LedColorIndex5;
            }
            set
            {
                m_LedColorIndex5 = value;
                // Nibble at bits 28 to 31. The cast to long comes before the shift, so shifts of
                // 32 and above do not wrap around as an int shift would.
                this.LongValue = (this.LongValue & ~(0xFL << 28)) | ((long)m_LedColorIndex5 << 28);
                OnPropertyChanged("LedColorIndex5");
            }
        }
        public int LedColorIndex6
        {
            get
            {
                return m_LedColorIndex6;
            }
            set
            {
                m_LedColorIndex6 = value;
                this.LongValue = (this.LongValue & ~(0xFL << 24)) | ((long)m_LedColorIndex6 << 24);
                OnPropertyChanged("LedColorIndex6");
            }
        }
        public int LedColorIndex7
        {
            get
            {
                return m_LedColorIndex7;
            }
            set
            {
                m_LedColorIndex7 = value;
                this.LongValue = (this.LongValue & ~(0xFL << 20)) | ((long)m_LedColorIndex7 << 20);
                OnPropertyChanged("LedColorIndex7");
            }
        }
        public int LedColorIndex8
        {
            get
            {
                return m_LedColorIndex8;
            }
            set
            {
                m_LedColorIndex8 = value;
                this.LongValue = (this.LongValue & ~(0xFL << 16)) | ((long)m_LedColorIndex8 << 16);
                OnPropertyChanged("LedColorIndex8");
            }
        }
        public int LedColorIndex9
        {
            get
            {
                return m_LedColorIndex9;
            }
            set
            {
                m_LedColorIndex9 = value;
                // Reads the index back through the property getter rather than the field. The
                // getter returns the field just assigned, so the result is the same.
                this.LongValue = (this.LongValue & ~(0xFL << 12)) | ((long)LedColorIndex9 << 12);
                OnPropertyChanged("LedColorIndex9");
            }
        }
        public int LedColorIndex10
        {
            get
            {
                return m_LedColorIndex10;
            }
            set
            {
                m_LedColorIndex10 = value;
                this.LongValue = (this.LongValue & ~(0xFL << 8)) | ((long)LedColorIndex10 << 8);
                OnPropertyChanged("LedColorIndex10");
            }
        }
        public int LedColorIndex11
        {
            get
            {
                return m_LedColorIndex11;
            }
            set
            {
                m_LedColorIndex11 = value;
                this.LongValue = (this.LongValue & ~(0xFL << 4)) | ((long)LedColorIndex11 << 4);
                OnPropertyChanged("LedColorIndex11");
            }
        }
        public int LedColorIndex12
        {
            get
            {
                return m_LedColorIndex12;
            }
            set
            {
                m_LedColorIndex12 = value;
                // The last LED needs no shift. The int is widened to long implicitly before the
                // OR.
                this.LongValue = (this.LongValue & ~0xFL) | LedColorIndex12;
                OnPropertyChanged("LedColorIndex12");
            }
        }
        public string Hint
        {
            get
            {
                return m_Hint;
            }
            set
            {
                m_Hint = value;
                OnPropertyChanged("Hint");
            }
        }
        /// <summary>
        /// Toggled by the LedDisabled command. Besides notifying, the setter writes the new value
        /// to the current user's registry.
        /// </summary>
        public bool IsDisabled
        {
            get
            {
                return m_IsDisabled;
            }
            set
            {
                m_IsDisabled = value;
                OnPropertyChanged("IsDisabled");
                // The registry is skipped when no subkey is configured, and for clones, so that a
                // copied instance never overwrites the stored setting.
                if (this.RegistrySubkey != "" && false == this.m_IsClone)
                {
                    // The registry value name is the Key with "_IsDisabled" appended. For example,
                    // a Key of "Strip" gives "Strip_IsDisabled".
                    PCUtilRegistry.SetRegistryValueCurrentUser(this.RegistrySubkey, this.Key + "_IsDisabled", m_IsDisabled);
                }
            }
        }
        public bool IsTelemetryAvailable1
        {
            get
            {
                return m_IsTelemetryAvailable1;
            }
            set
            {
                m_IsTelemetryAvailable1 = value;
                OnPropertyChanged("IsTelemetryAvailable1");
            }
        }
        public bool IsTelemetryAvailable2
        {
            get
            {
                return m_IsTelemetryAvailable2;
            }
            set
            {
                m_IsTelemetryAvailable2 = value;
                OnPropertyChanged("IsTelemetryAvailable2");
            }
        }
        public bool IsTelemetryAvailable3
        {
            get
            {
                return m_IsTelemetryAvailable3;
            }
            set
            {
                m_IsTelemetryAvailable3 = value;
                OnPropertyChanged("IsTelemetryAvailable3");
            }
        }
        public bool IsOnTelemetryList1
        {
            get
            {
                return m_IsOnTelemetryList1;
            }
            set
            {
                m_IsOnTelemetryList1 = value;
                OnPropertyChanged("IsOnTelemetryList1");
            }
        }
        public bool IsOnTelemetryList2
        {
            get
            {
                return m_IsOnTelemetryList2;
            }
            set
            {
                m_IsOnTelemetryList2 = value;
                OnPropertyChanged("IsOnTelemetryList2");
            }
        }
        public bool IsOnTelemetryList3
        {
            get
            {
                return m_IsOnTelemetryList3;
            }
            set
            {
                m_IsOnTelemetryList3 = value;
                OnPropertyChanged("IsOnTelemetryList3");
            }
        }
        /// <summary>
        /// Skips the notification when the tab is unchanged, so re-selecting tab 0 on every picker
        /// open does not refresh the binding.
        /// </summary>
        public int SelectedTab
        {
            get { return m_selectedTab; }
            set
            {
                if (value == m_selectedTab)
                {
                    return;
                }
                m_selectedTab = value;
                OnPropertyChanged("SelectedTab");
            }
        }
        public bool IsRGBOpenNormal
        {
            get
            {
                return m_IsRGBOpenNormal;
            }
            set
            {
                m_IsRGBOpenNormal = value;
                OnPropertyChanged("IsRGBOpenNormal");
            }
        }
        public bool IsLiveTelemetry
        {
            get
            {
                return m_IsLiveTelemetry;
            }
            set
            {
                m_IsLiveTelemetry = value;
                OnPropertyChanged("IsLiveTelemetry");
            }
        }
        /// <summary>
        /// Assigning through the property notifies the view. The panel handlers instead write
        /// m_LedNumberActive directly.
        /// </summary>
        public int LedNumberActive
        {
            get
            {
                return m_LedNumberActive;
            }
            set
            {
                m_LedNumberActive = value;
                OnPropertyChanged("LedNumberActive");
            }
        }
        public string ButtonName
        {
            get
            {
                return m_ButtonName;
            }
            set
            {
                m_ButtonName = value;
                OnPropertyChanged("ButtonName");
            }
        }
        /// <summary>
        /// Each command is created on the first get and then cached, so every binding to it
        /// receives the same PCUiCommandRelay instance. The other command properties below follow
        /// the same pattern.
        /// </summary>
        public ICommand LedDisabled
        {
            get
            {
                if (m_LedDisabled == null)
                    m_LedDisabled = new PCUiCommandRelay(param => { PrivateLedDisabled(); });
                return m_LedDisabled;
            }
        }

        public ICommand OpenDisplaySettings
        {
            get
            {
                if (m_OpenDisplaySettings == null)
                    m_OpenDisplaySettings = new PCUiCommandRelay(param => { PrivateOpenDisplaySettings(param); });
                return m_OpenDisplaySettings;
            }
        }

        /// <summary>
        /// Opens the display settings panel. It closes the rev LED, flag LED and RGB picker panels
        /// and switches the colour view to the rev LED colour.
        /// </summary>
        private void PrivateOpenDisplaySettings(object param)
        {
            // In rev LED mode the rev LED settings are hidden while another panel is open. The
            // matching close handler shows them again.
            if (this.IsRevLedModeEnabled)
            {
                ShowRevLedSettings = false;
            }
            IsDisplaySettingsOpen = true;
            DisplaySettingsWasOpen = true;
            // Marks the shared tab as being edited. It is set before the slider values are copied
            // below.
            PCUiUserControlTabLed.Instance.IsUserEditing = true;
            // Takes a snapshot of the tab's live-telemetry state each time a panel opens. It does
            // not track later changes.
            IsLiveTelemetry = PCUiUserControlTabLed.Instance.IsTelemetryLive;
            // Written to the field directly, so no LedNumberActive change notification is raised
            // here.
            m_LedNumberActive = 0;
            // These panels are mutually exclusive. Their setters ignore unchanged values, so
            // closing an already closed panel raises no notification.
            IsRevLedSettingsOpen = false;
            IsFlagLedSettingsOpen = false;
            IsRGBPickerOpen = false;
            IsRGBPickerOpen1 = false;
            IsRGBPickerOpen2 = false;
            IsRGBPickerOpen3 = false;
            IsRGBPickerOpen4 = false;
            IsRGBPickerOpen5 = false;
            IsRGBPickerOpen6 = false;
            IsRGBPickerOpen7 = false;
            IsRGBPickerOpen8 = false;
            IsRGBPickerOpen9 = false;
            IsRGBPickerOpen10 = false;
            IsRGBPickerOpen11 = false;
            IsRGBPickerOpen12 = false;
            ShowNormalColor = false;
            ShowTelemetry1Color = false;
            ShowTelemetry2Color = false;
            ShowTelemetry3Color = false;
            ShowRevLedColor = true;
            PCUiUserControlTabLed.Instance.ShowBracketSettings = true;
            // Loads the raw rev LED sliders from the backlight button settings. On close,
            // PrivateCloseDisplaySettings copies them back the other way, so edits made in the
            // panel reach the button settings only when it closes.
            PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue;
            PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue;
        }

        /// <summary>
        /// Guarded setter: it notifies only on an actual change. The other panel-state properties
        /// use the same guard.
        /// </summary>
        public bool IsDisplaySettingsOpen
        {
            get
            {
                return m_IsDisplaySettingsOpen;
            }
            set
            {
                if (m_IsDisplaySettingsOpen == value)
                {
                    return;
                }
                m_IsDisplaySettingsOpen = value;
                OnPropertyChanged("IsDisplaySettingsOpen");
            }
        }
        /// <summary>
        /// Cleared on close or when the RGB picker opens while it is still set. In both cases the
        /// slider values are copied back to the button settings first.
        /// </summary>
        public bool DisplaySettingsWasOpen
        {
            get
            {
                return m_DisplaySettingsWasOpen;
            }
            set
            {
                if (m_DisplaySettingsWasOpen == value)
                {
                    return;
                }
                m_DisplaySettingsWasOpen = value;
                OnPropertyChanged("DisplaySettingsWasOpen");
            }
        }

        public ICommand CloseDisplaySettings
        {
            get
            {
                if (m_CloseDisplaySettings == null)
                    m_CloseDisplaySettings = new PCUiCommandRelay(param => { PrivateCloseDisplaySettings(param); });
                return m_CloseDisplaySettings;
            }
        }
        /// <summary>
        /// Closes the display settings panel, restores the rev LED settings view in rev LED mode,
        /// and saves the panel's slider values back to the button settings.
        /// </summary>
        private void PrivateCloseDisplaySettings(object param)
        {
            if (this.IsRevLedModeEnabled)
            {
                ShowRevLedSettings = true;
            }
            IsDisplaySettingsOpen = false;
            DisplaySettingsWasOpen = false;
            PCUiUserControlTabLed.Instance.IsUserEditing = true;
            // Saves the raw RPM max and min from the rev LED raw settings into the button
            // settings. This is the reverse of the copy done on open.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue = PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue = PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue;
        }
        public ICommand OpenRevLedSettings
        {
            get
            {
                if (m_OpenRevLedSettings == null)
                    m_OpenRevLedSettings = new PCUiCommandRelay(param => { PrivateOpenRevLedSettings(param); });
                return m_OpenRevLedSettings;
            }
        }
        /// <summary>
        /// Works like PrivateOpenDisplaySettings for the rev LED panel. It closes the display and
        /// flag panels and loads the same RPM slider values, but it leaves ShowBracketSettings
        /// untouched.
        /// </summary>
        private void PrivateOpenRevLedSettings(object param)
        {
            if (this.IsRevLedModeEnabled)
            {
                ShowRevLedSettings = false;
            }
            IsRevLedSettingsOpen = true;
            RevLedSettingsWasOpen = true;
            PCUiUserControlTabLed.Instance.IsUserEditing = true;
            IsLiveTelemetry = PCUiUserControlTabLed.Instance.IsTelemetryLive;
            m_LedNumberActive = 0;
            IsDisplaySettingsOpen = false;
            IsFlagLedSettingsOpen = false;
            IsRGBPickerOpen = false;
            IsRGBPickerOpen1 = false;
            IsRGBPickerOpen2 = false;
            IsRGBPickerOpen3 = false;
            IsRGBPickerOpen4 = false;
            IsRGBPickerOpen5 = false;
            IsRGBPickerOpen6 = false;
            IsRGBPickerOpen7 = false;
            IsRGBPickerOpen8 = false;
            IsRGBPickerOpen9 = false;
            IsRGBPickerOpen10 = false;
            IsRGBPickerOpen11 = false;
            IsRGBPickerOpen12 = false;
            ShowNormalColor = false;
            ShowTelemetry1Color = false;
            ShowTelemetry2Color = false;
            ShowTelemetry3Color = false;
            ShowRevLedColor = true;
            PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue;
            PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue;
        }

        public bool IsRevLedSettingsOpen
        {
            get
            {
                return m_IsRevLedSettingsOpen;
            }
            set
            {
                if (m_IsRevLedSettingsOpen == value)
                {
                    return;
                }
                m_IsRevLedSettingsOpen = value;
                OnPropertyChanged("IsRevLedSettingsOpen");
            }
        }
        public bool RevLedSettingsWasOpen
        {
            get
            {
                return m_RevLedSettingsWasOpen;
            }
            set
            {
                if (m_RevLedSettingsWasOpen == value)
                {
                    return;
                }
                m_RevLedSettingsWasOpen = value;
                OnPropertyChanged("RevLedSettingsWasOpen");
            }
        }
        public ICommand CloseRevLedSettings
        {
            get
            {
                if (m_CloseRevLedSettings == null)
                    m_CloseRevLedSettings = new PCUiCommandRelay(param => { PrivateCloseRevLedSettings(param); });
                return m_CloseRevLedSettings;
            }
        }
        public ICommand OpenFlagLedSettings
        {
            get
            {
                if (m_OpenFlagLedSettings == null)
                    m_OpenFlagLedSettings = new PCUiCommandRelay(param => { PrivateOpenFlagLedSettings(param); });
                return m_OpenFlagLedSettings;
            }
        }

        /// <summary>
        /// Opens the flag LED panel with the same close-others and slider-loading steps as the
        /// other open handlers.
        /// </summary>
        private void PrivateOpenFlagLedSettings(object param)
        {
            if (this.IsRevLedModeEnabled)
            {
                ShowRevLedSettings = false;
            }
            IsFlagLedSettingsOpen = true;
            FlagLedSettingsWasOpen = true;
            PCUiUserControlTabLed.Instance.IsUserEditing = true;
            IsLiveTelemetry = PCUiUserControlTabLed.Instance.IsTelemetryLive;
            m_LedNumberActive = 0;
            IsDisplaySettingsOpen = false;
            IsRevLedSettingsOpen = false;
            IsRGBPickerOpen = false;
            IsRGBPickerOpen1 = false;
            IsRGBPickerOpen2 = false;
            IsRGBPickerOpen3 = false;
            IsRGBPickerOpen4 = false;
            IsRGBPickerOpen5 = false;
            IsRGBPickerOpen6 = false;
            IsRGBPickerOpen7 = false;
            IsRGBPickerOpen8 = false;
            IsRGBPickerOpen9 = false;
            IsRGBPickerOpen10 = false;
            IsRGBPickerOpen11 = false;
            IsRGBPickerOpen12 = false;
            ShowNormalColor = false;
            ShowTelemetry1Color = false;
            ShowTelemetry2Color = false;
            ShowTelemetry3Color = false;
            ShowRevLedColor = true;
            PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue;
            PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue;
        }

        public bool IsFlagLedSettingsOpen
        {
            get
            {
                return m_IsFlagLedSettingsOpen;
            }
            set
            {
                if (m_IsFlagLedSettingsOpen == value)
                {
                    return;
                }
                m_IsFlagLedSettingsOpen = value;
                OnPropertyChanged("IsFlagLedSettingsOpen");
            }
        }
        public bool FlagLedSettingsWasOpen
        {
            get
            {
                return m_FlagLedSettingsWasOpen;
            }
            set
            {
                if (m_FlagLedSettingsWasOpen == value)
                {
                    return;
                }
                m_FlagLedSettingsWasOpen = value;
                OnPropertyChanged("FlagLedSettingsWasOpen");
            }
        }
        public ICommand CloseFlagLedSettings
        {
            get
            {
                if (m_CloseFlagLedSettings == null)
                    m_CloseFlagLedSettings = new PCUiCommandRelay(param => { PrivateCloseFlagLedSettings(param); });
                return m_CloseFlagLedSettings;
            }
        }
        /// <summary>
        /// Closes the rev LED panel and copies the raw RPM slider values back into the button
        /// settings, as the display close handler does.
        /// </summary>
        private void PrivateCloseRevLedSettings(object param)
        {
            if (this.IsRevLedModeEnabled)
            {
                ShowRevLedSettings = true;
            }
            IsRevLedSettingsOpen = false;
            RevLedSettingsWasOpen = false;
            PCUiUserControlTabLed.Instance.IsUserEditing = true;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue = PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue = PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue;
        }
        /// <summary>
        /// Closes the flag LED panel and copies the slider values back the same way.
        /// </summary>
        private void PrivateCloseFlagLedSettings(object param)
        {
            if (this.IsRevLedModeEnabled)
            {
                ShowRevLedSettings = true;
            }
            IsFlagLedSettingsOpen = false;
            FlagLedSettingsWasOpen = false;
            PCUiUserControlTabLed.Instance.IsUserEditing = true;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue = PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue = PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue;
        }
        public ICommand OpenRGBPicker
        {
            get
            {
                if (m_OpenRGBPicker == null)
                    m_OpenRGBPicker = new PCUiCommandRelay(param => { PrivateOpenRGBPicker(param); });
                return m_OpenRGBPicker;
            }
        }

        public ICommand OpenConstant
        {
            get
            {
                if (m_OpenConstant == null)
                    m_OpenConstant = new PCUiCommandRelay(param => { PrivateOpenConstant(); });
                return m_OpenConstant;
            }
        }
        public ICommand OpenTelemetry1
        {
            get
            {
                if (m_OpenTelemetry1 == null)
                    m_OpenTelemetry1 = new PCUiCommandRelay(param => { PrivateOpenTelemetry1(); });
                return m_OpenTelemetry1;
            }
        }
        public ICommand OpenTelemetry2
        {
            get
            {
                if (m_OpenTelemetry2 == null)
                    m_OpenTelemetry2 = new PCUiCommandRelay(param => { PrivateOpenTelemetry2(); });
                return m_OpenTelemetry2;
            }
        }
        public ICommand OpenTelemetry3
        {
            get
            {
                if (m_OpenTelemetry3 == null)
                    m_OpenTelemetry3 = new PCUiCommandRelay(param => { PrivateOpenTelemetry3(); });
                return m_OpenTelemetry3;
            }
        }
        public ICommand OpenRpm
        {
            get
            {
                if (m_OpenRpm == null)
                    m_OpenRpm = new PCUiCommandRelay(param => { PrivateOpenRpm(); });
                return m_OpenRpm;
            }
        }

        /// <summary>
        /// The five Open* view handlers each set exactly one of the five Show*Color flags to true
        /// and the rest to false. Here it is the constant (normal) colour.
        /// </summary>
        private void PrivateOpenConstant()
        {
            ShowNormalColor = true;
            ShowTelemetry1Color = false;
            ShowTelemetry2Color = false;
            ShowTelemetry3Color = false;
            ShowRevLedColor = false;
        }
        private void PrivateOpenTelemetry1()
        {
            ShowNormalColor = false;
            ShowTelemetry1Color = true;
            ShowTelemetry2Color = false;
            ShowTelemetry3Color = false;
            ShowRevLedColor = false;
        }
        private void PrivateOpenTelemetry2()
        {
            ShowNormalColor = false;
            ShowTelemetry1Color = false;
            ShowTelemetry2Color = true;
            ShowTelemetry3Color = false;
            ShowRevLedColor = false;
        }
        private void PrivateOpenTelemetry3()
        {
            ShowNormalColor = false;
            ShowTelemetry1Color = false;
            ShowTelemetry2Color = false;
            ShowTelemetry3Color = true;
            ShowRevLedColor = false;
        }
        /// <summary>
        /// Shows the rev LED (RPM) colour view, the same view the settings panels switch to when
        /// they open.
        /// </summary>
        private void PrivateOpenRpm()
        {
            ShowNormalColor = false;
            ShowTelemetry1Color = false;
            ShowTelemetry2Color = false;
            ShowTelemetry3Color = false;
            ShowRevLedColor = true;
        }
        /// <summary>
        /// Handles a click on an LED. A second click on the LED that is already open closes the
        /// picker. Any other click opens the picker for that LED, names the button according to the
        /// wheel rim model, and selects the matching per-LED flag.
        /// </summary>
        private void PrivateOpenRGBPicker(object param)
        {
            // The picker is not available in rev LED mode; the click is ignored entirely.
            if (IsRevLedModeEnabled) return;
            // The command parameter is the LED number. Convert.ToInt32 turns a null parameter into
            // 0, which opens the picker with no LED flag set.
            int Value = Convert.ToInt32(param);
            IsDisplaySettingsOpen = false;
            IsRevLedSettingsOpen = false;
            IsFlagLedSettingsOpen = false;
            // Toggle case: for example, clicking LED 3 while the picker is open on LED 3 closes it
            // and clears the selection.
            if (IsRGBPickerOpen && LedNumberActive == Value)
            {
                LedNumberActive = 0;
                IsRGBPickerOpen = false;
                PCUiUserControlTabLed.Instance.IsUserEditing = false;
                // On close, the backlight RPM_RAW_ENABLED setting is taken from the rev LED
                // REV_LED_RAW_ENABLED setting.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_RAW_ENABLED"].BoolValue = PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_RAW_ENABLED"].BoolValue;
            }
            else
            {
                // If the display panel was left open, its slider values are saved back here before
                // the picker replaces it, just as PrivateCloseDisplaySettings would do.
                if (DisplaySettingsWasOpen)
                {
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue = PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue;
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue = PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue;
                    DisplaySettingsWasOpen = false;
                }
                LedNumberActive = Value;
                 // Editing is switched off while the flags are reset, and switched back on at the
                 // end of this branch once the picker is open.
                 PCUiUserControlTabLed.Instance.IsUserEditing = false;
                IsLiveTelemetry = PCUiUserControlTabLed.Instance.IsTelemetryLive;
                IsRGBPickerOpen1 = false;
                IsRGBPickerOpen2 = false;
                IsRGBPickerOpen3 = false;
                IsRGBPickerOpen4 = false;
                IsRGBPickerOpen5 = false;
                IsRGBPickerOpen6 = false;
                IsRGBPickerOpen7 = false;
                IsRGBPickerOpen8 = false;
                IsRGBPickerOpen9 = false;
                IsRGBPickerOpen10 = false;
                IsRGBPickerOpen11 = false;
                IsRGBPickerOpen12 = false;
                // Clears any telemetry sub-panel left open from a previous LED.
                IsTelemetry1Open = false;
                IsTelemetry2Open = false;
                IsTelemetry3Open = false;
                // Each rim model has its own mapping from LED numbers to button labels. Numbers
                // with no case leave ButtonName unchanged and set no per-LED flag, but the picker
                // still opens.
                if (PCUiUserControlTabLed.Instance.DeviceWheelRimHasPBMR)
                {
                    // Example: on this rim, LED 1 is labelled "HYB", opens picker 1 on tab 0 and
                    // shows the constant colour view. All twelve cases follow the same pattern.
                    if (Value == 1)
                    {
                        ButtonName = "HYB";
                        IsRGBPickerOpen1 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 2)
                    {
                        ButtonName = "Dial BOOST";
                        IsRGBPickerOpen2 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 3)
                    {
                        ButtonName = "ENG";
                        IsRGBPickerOpen3 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 4)
                    {
                        ButtonName = "PGE";
                        IsRGBPickerOpen4 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 5)
                    {
                        ButtonName = "RIGHT";
                        IsRGBPickerOpen5 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 6)
                    {
                        ButtonName = "STG";
                        IsRGBPickerOpen6 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 7)
                    {
                        ButtonName = "LEFT";
                        IsRGBPickerOpen7 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 8)
                    {
                        ButtonName = "LNC";
                        IsRGBPickerOpen8 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 9)
                    {
                        ButtonName = "Dial ENGINE";
                        IsRGBPickerOpen9 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 10)
                    {
                        ButtonName = "A/D";
                        IsRGBPickerOpen10 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 11)
                    {
                        ButtonName = "STA";
                        IsRGBPickerOpen11 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 12)
                    {
                        ButtonName = "Dial REGEN";
                        IsRGBPickerOpen12 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                }
                else if (PCUiUserControlTabLed.Instance.DeviceWheelRimIsGTSWX)
                {
                    if (Value == 1)
                    {
                        ButtonName = "D-Pad Left Top";
                        IsRGBPickerOpen1 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 2)
                    {
                        ButtonName = "D-Pad Left Bottom";
                        IsRGBPickerOpen2 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 3)
                    {
                        ButtonName = "D-Pad Right Bottom";
                        IsRGBPickerOpen3 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                    if (Value == 4)
                    {
                        ButtonName = "D-Pad Right Top";
                        IsRGBPickerOpen4 = true;
                        SelectedTab = 0;
                        ShowNormalColor = true;
                        ShowTelemetry1Color = false;
                        ShowTelemetry2Color = false;
                        ShowTelemetry3Color = false;
                        ShowRevLedColor = false;
                    }
                }
                else
                {
                    if (Value == 1)
                    {
                        ButtonName = "RAD";
                        IsRGBPickerOpen1 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 2)
                    {
                        ButtonName = "TC";
                        IsRGBPickerOpen2 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 3)
                    {
                        ButtonName = "-";
                        IsRGBPickerOpen3 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 4)
                    {
                        ButtonName = "OK";
                        IsRGBPickerOpen4 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 5)
                    {
                        ButtonName = "FCY";
                        IsRGBPickerOpen5 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 6)
                    {
                        ButtonName = "DRK";
                        IsRGBPickerOpen6 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 7)
                    {
                        IsRGBPickerOpen7 = true;
                        ButtonName = "HI";
                        SelectedTab = 0;
                    }
                    if (Value == 8)
                    {
                        ButtonName = "ALS";
                        IsRGBPickerOpen8 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 9)
                    {
                        ButtonName = "+";
                        IsRGBPickerOpen9 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 10)
                    {
                        ButtonName = "WIP";
                        IsRGBPickerOpen10 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 11)
                    {
                        ButtonName = "PSL";
                        IsRGBPickerOpen11 = true;
                        SelectedTab = 0;
                    }
                    if (Value == 12)
                    {
                        ButtonName = "N";
                        IsRGBPickerOpen12 = true;
                        SelectedTab = 0;
                    }
                }
                // Set last, after the per-LED flag and label, so the view already has the selected
                // LED's state when the picker appears.
                IsRGBPickerOpen = true;
                PCUiUserControlTabLed.Instance.IsUserEditing = true;
            }
        }

        public bool IsRGBPickerOpen
        {
            get
            {
                return m_IsRGBPickerOpen;
            }
            set
            {
                if (m_IsRGBPickerOpen == value)
                {
                    return;
                }
                m_IsRGBPickerOpen = value;
                OnPropertyChanged("IsRGBPickerOpen");
            }
        }
        /// <summary>
        /// Unguarded setter: it notifies on every assignment, even with the same value.
        /// </summary>
        public bool ShowRGBSliders
        {
            get
            {
                return m_ShowRGBSliders;
            }
            set
            {
                m_ShowRGBSliders = value;
                OnPropertyChanged("ShowRGBSliders");
            }
        }
        public bool IsTelemetry1Open
        {
            get
            {
                return m_IsTelemetry1Open;
            }
            set
            {
                if (m_IsTelemetry1Open == value)
                {
                    return;
                }
                m_IsTelemetry1Open = value;
                OnPropertyChanged("IsTelemetry1Open");
            }
        }
        public bool IsTelemetry2Open
        {
            get
            {
                return m_IsTelemetry2Open;
            }
            set
            {
                if (m_IsTelemetry2Open == value)
                {
                    return;
                }
                m_IsTelemetry2Open = value;
                OnPropertyChanged("IsTelemetry2Open");
            }
        }
        public bool IsTelemetry3Open
        {
            get
            {
                return m_IsTelemetry3Open;
            }
            set
            {
                if (m_IsTelemetry3Open == value)
                {
                    return;
                }
                m_IsTelemetry3Open = value;
                OnPropertyChanged("IsTelemetry3Open");
            }
        }
        /// <summary>
        /// Guarded, so the repeated false assignments in the panel handlers raise no notification
        /// when the view is already hidden.
        /// </summary>
        public bool ShowNormalColor
        {
            get
            {
                return m_ShowNormalColor;
            }
            set
            {
                if (m_ShowNormalColor == value)
                {
                    return;
                }
                m_ShowNormalColor = value;
                OnPropertyChanged("ShowNormalColor");
            }
        }
        public bool ShowTelemetry1Color
        {
            get
            {
                return m_ShowTelemetry1Color;
            }
            set
            {
                if (m_ShowTelemetry1Color == value)
                {
                    return;
                }
                m_ShowTelemetry1Color = value;
                OnPropertyChanged("ShowTelemetry1Color");
            }
        }
        public bool ShowTelemetry2Color
        {
            get
            {
                return m_ShowTelemetry2Color;
            }
            set
            {
                if (m_ShowTelemetry2Color == value)
                {
                    return;
                }
                m_ShowTelemetry2Color = value;
                OnPropertyChanged("ShowTelemetry2Color");
            }
        }
        public bool ShowTelemetry3Color
        {
            get
            {
                return m_ShowTelemetry3Color;
            }
            set
            {
                if (m_ShowTelemetry3Color == value)
                {
                    return;
                }
                m_ShowTelemetry3Color = value;
                OnPropertyChanged("ShowTelemetry3Color");
            }
        }
        public bool ShowRevLedColor
        {
            get
            {
                return m_ShowRevLedColor;
            }
            set
            {
                if (m_ShowRevLedColor == value)
                {
                    return;
                }
                m_ShowRevLedColor = value;
                OnPropertyChanged("ShowRevLedColor");
            }
        }
        /// <summary>
        /// Bound per LED. When the picker opens, the handler first clears all twelve flags, and
        /// guarded setters mean only the LEDs that actually change notify.
        /// </summary>
        public bool IsRGBPickerOpen1
        {
            get
            {
                return m_IsRGBPickerOpen1;
            }
            set
            {
                if (m_IsRGBPickerOpen1 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen1 = value;
                OnPropertyChanged("IsRGBPickerOpen1");
            }
        }

        public bool IsRGBPickerOpen2
        {
            get
            {
                return m_IsRGBPickerOpen2;
            }
            set
            {
                if (m_IsRGBPickerOpen2 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen2 = value;
                OnPropertyChanged("IsRGBPickerOpen2");
            }
        }

        public bool IsRGBPickerOpen3
        {
            get
            {
                return m_IsRGBPickerOpen3;
            }
            set
            {
                if (m_IsRGBPickerOpen3 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen3 = value;
                OnPropertyChanged("IsRGBPickerOpen3");
            }
        }

        public bool IsRGBPickerOpen4
        {
            get
            {
                return m_IsRGBPickerOpen4;
            }
            set
            {
                if (m_IsRGBPickerOpen4 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen4 = value;
                OnPropertyChanged("IsRGBPickerOpen4");
            }
        }

        public bool IsRGBPickerOpen5
        {
            get
            {
                return m_IsRGBPickerOpen5;
            }
            set
            {
                if (m_IsRGBPickerOpen5 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen5 = value;
                OnPropertyChanged("IsRGBPickerOpen5");
            }
        }

        public bool IsRGBPickerOpen6
        {
            get
            {
                return m_IsRGBPickerOpen6;
            }
            set
            {
                if (m_IsRGBPickerOpen6 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen6 = value;
                OnPropertyChanged("IsRGBPickerOpen6");
            }
        }

        public bool IsRGBPickerOpen7
        {
            get
            {
                return m_IsRGBPickerOpen7;
            }
            set
            {
                if (m_IsRGBPickerOpen7 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen7 = value;
                OnPropertyChanged("IsRGBPickerOpen7");
            }
        }

        public bool IsRGBPickerOpen8
        {
            get
            {
                return m_IsRGBPickerOpen8;
            }
            set
            {
                if (m_IsRGBPickerOpen8 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen8 = value;
                OnPropertyChanged("IsRGBPickerOpen8");
            }
        }

        public bool IsRGBPickerOpen9
        {
            get
            {
                return m_IsRGBPickerOpen9;
            }
            set
            {
                if (m_IsRGBPickerOpen9 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen9 = value;
                OnPropertyChanged("IsRGBPickerOpen9");
            }
        }

        public bool IsRGBPickerOpen10
        {
            get
            {
                return m_IsRGBPickerOpen10;
            }
            set
            {
                if (m_IsRGBPickerOpen10 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen10 = value;
                OnPropertyChanged("IsRGBPickerOpen10");
            }
        }

        public bool IsRGBPickerOpen11
        {
            get
            {
                return m_IsRGBPickerOpen11;
            }
            set
            {
                if (m_IsRGBPickerOpen11 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen11 = value;
                OnPropertyChanged("IsRGBPickerOpen11");
            }
        }

        public bool IsRGBPickerOpen12
        {
            get
            {
                return m_IsRGBPickerOpen12;
            }
            set
            {
                if (m_IsRGBPickerOpen12 == value)
                {
                    return;
                }
                m_IsRGBPickerOpen12 = value;
                OnPropertyChanged("IsRGBPickerOpen12");
            }
        }

        /// <summary>
        /// Closes the picker through PrivateCloseRGBPicker, with the same lazy creation as the
        /// other commands.
        /// </summary>
        public ICommand CloseRGBPicker
        {
            get
            {
                if (m_CloseRGBPicker == null)
                    m_CloseRGBPicker = new PCUiCommandRelay(param => { PrivateCloseRGBPicker(param); });
                return m_CloseRGBPicker;
            }
        }

        /// <summary>
        /// Closes the picker and every per-LED and telemetry sub-panel, clears the selected LED
        /// through the field, and switches editing off. The parameter must convert to int, or
        /// Convert.ToInt32 throws.
        /// </summary>
        private void PrivateCloseRGBPicker(object param)
        {
            int Value = Convert.ToInt32(param);
            PCUiUserControlTabLed.Instance.IsUserEditing = false;
            IsRGBPickerOpen = false;
            IsRGBPickerOpen1 = false;
            IsRGBPickerOpen2 = false;
            IsRGBPickerOpen3 = false;
            IsRGBPickerOpen4 = false;
            IsRGBPickerOpen5 = false;
            IsRGBPickerOpen6 = false;
            IsRGBPickerOpen7 = false;
            IsRGBPickerOpen8 = false;
            IsRGBPickerOpen9 = false;
            IsRGBPickerOpen10 = false;
            IsRGBPickerOpen11 = false;
            IsRGBPickerOpen12 = false;
            IsTelemetry1Open = false;
            IsTelemetry2Open = false;
            IsTelemetry3Open = false;
            m_LedNumberActive = 0;
            // Unlike the panel close handlers, this copies the button settings into the rev LED
            // raw settings, so the sliders are refreshed from the stored values.
            PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue;
            PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue;
        }

        /// <summary>
        /// Toggles rev LED mode; it takes no parameter.
        /// </summary>
        public ICommand EnableREVLeMode
        {
            get
            {
                if (m_EnableREVLeMode == null)
                    m_EnableREVLeMode = new PCUiCommandRelay(param => { PrivateEnableREVLeMode(); });
                return m_EnableREVLeMode;
            }
        }

        /// <summary>
        /// Flips the mode and keeps the two visibility flags opposite to each other. When the mode
        /// turns on, RGB activation is hidden and the rev LED settings are shown; when it turns
        /// off, the reverse.
        /// </summary>
        private void PrivateEnableREVLeMode()
        {
            IsRevLedModeEnabled = !IsRevLedModeEnabled;
            if (IsRevLedModeEnabled)
            {
                ShowRGBActivation = false;
                ShowRevLedSettings = true;

            }
            else
            {
                ShowRGBActivation = true;
                ShowRevLedSettings = false;
            }
        }
        /// <summary>
        /// Unguarded setter: it notifies even when the value is unchanged. It does not adjust the
        /// visibility flags itself; only PrivateEnableREVLeMode does that.
        /// </summary>
        public bool IsRevLedModeEnabled
        {
            get
            {
                return m_IsRevLedModeEnabled;
            }
            set
            {
                m_IsRevLedModeEnabled = value;
                OnPropertyChanged("IsRevLedModeEnabled");

            }
        }
        public bool LedAsRevLed
        {
            get
            {
                return m_LedAsRevLed;
            }
            set
            {
                m_LedAsRevLed = value;
                OnPropertyChanged("LedAsRevLed");
            }
        }

        public bool ShowRGBActivation
        {
            get
            {
                return m_ShowRGBActivation;
            }
            set
            {
                m_ShowRGBActivation = value;
                OnPropertyChanged("ShowRGBActivation");
            }
        }
        /// <summary>
        /// Hidden by each panel open handler and shown again by the matching close handler, but
        /// only while rev LED mode is on.
        /// </summary>
        public bool ShowRevLedSettings
        {
            get
            {
                return m_ShowRevLedSettings;
            }
            set
            {
                if (m_ShowRevLedSettings == value)
                {
                    return;
                }
                m_ShowRevLedSettings = value;
                OnPropertyChanged("ShowRevLedSettings");
            }
        }
        /// <summary>
        /// The three telemetry commands differ only in the slot number used in the setting keys.
        /// </summary>
        public ICommand Telemetry1Changed
        {
            get
            {
                if (m_Telemetry1Changed == null)
                    m_Telemetry1Changed = new PCUiCommandRelay(param => { PrivateTelemetry1Changed(param); });
                return m_Telemetry1Changed;
            }
        }
        public ICommand Telemetry2Changed
        {
            get
            {
                if (m_Telemetry2Changed == null)
                    m_Telemetry2Changed = new PCUiCommandRelay(param => { PrivateTelemetry2Changed(param); });
                return m_Telemetry2Changed;
            }
        }
        public ICommand Telemetry3Changed
        {
            get
            {
                if (m_Telemetry3Changed == null)
                    m_Telemetry3Changed = new PCUiCommandRelay(param => { PrivateTelemetry3Changed(param); });
                return m_Telemetry3Changed;
            }
        }
        public ICommand RevLedChanged
        {
            get
            {
                if (m_RevLedChanged == null)
                    m_RevLedChanged = new PCUiCommandRelay(param => { PrivateRevLedChanged(param); });
                return m_RevLedChanged;
            }
        }
        public ICommand RevLedFlashChanged
        {
            get
            {
                if (m_RevLedFlashChanged == null)
                    m_RevLedFlashChanged = new PCUiCommandRelay(param => { PrivateRevLedFlashChanged(param); });
                return m_RevLedFlashChanged;
            }
        }
        /// <summary>
        /// Applies the telemetry entry chosen for slot 1 to one button. It reads the entry's colour
        /// and Id from each component setting's own TelemetryItems list and writes them into that
        /// setting's IntValue and XmlAttributeValue.
        /// </summary>
        private void PrivateTelemetry1Changed(object param)
        {
            // The parameter is read by reflection, so any object with properties named Property1
            // (the entry index) and Property2 (the button number) works. If either is missing,
            // GetProperty returns null and the next line throws.
            var IndexMultiColor = param.GetType().GetProperty("Property1");
            var Button = param.GetType().GetProperty("Property2");
            // These are unboxing casts, so both properties must hold int values exactly; any other
            // numeric type throws InvalidCastException.
            int IntIndexMultiColor = (int)IndexMultiColor.GetValue(param, null);
            int IntButton = (int)Button.GetValue(param, null);
            // Builds the four component keys. For example, button 3 gives "Button3_RedTelemetry1"
            // through "Button3_BrightnessTelemetry1", and each key must exist in the dictionary.
            string Key1 = "Button" + IntButton.ToString() + "_RedTelemetry1";
            string Key2 = "Button" + IntButton.ToString() + "_GreenTelemetry1";
            string Key3 = "Button" + IntButton.ToString() + "_BlueTelemetry1";
            string Key4 = "Button" + IntButton.ToString() + "_BrightnessTelemetry1";
            // Each component comes from its own setting's list. For example, choosing index 17
            // with the default lists yields red 15, green 0, blue 0 and brightness 12.
            int Red = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].TelemetryItems[IntIndexMultiColor].Red;
            int Green = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].TelemetryItems[IntIndexMultiColor].Green;
            int Blue = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].TelemetryItems[IntIndexMultiColor].Blue;
            int Brightness = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].TelemetryItems[IntIndexMultiColor].Brightness;
            int ID1 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].TelemetryItems[IntIndexMultiColor].Id;
            int ID2 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].TelemetryItems[IntIndexMultiColor].Id;
            int ID3 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].TelemetryItems[IntIndexMultiColor].Id;
            int ID4 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].TelemetryItems[IntIndexMultiColor].Id;
            // The colour goes into IntValue and the entry Id into XmlAttributeValue, so the
            // selected telemetry source is stored together with the colour.
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].IntValue = Red;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].IntValue = Green;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].IntValue = Blue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].IntValue = Brightness;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].XmlAttributeValue = ID1;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].XmlAttributeValue = ID2;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].XmlAttributeValue = ID3;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].XmlAttributeValue = ID4;
            // Refreshes flag availability from this object's own list entries 17 to 22, not from
            // the dictionary entries used above. The list must have at least 23 entries.
            IsRedFlagAvailable = TelemetryItems[17].IsTelemetryAvailable;
            IsYellowFlagAvailable = TelemetryItems[18].IsTelemetryAvailable;
            IsBlueFlagAvailable = TelemetryItems[19].IsTelemetryAvailable;
            IsGreenFlagAvailable = TelemetryItems[20].IsTelemetryAvailable;
            IsWhiteFlagAvailable = TelemetryItems[21].IsTelemetryAvailable;
            IsOrangeFlagAvailable = TelemetryItems[22].IsTelemetryAvailable;
        }
        /// <summary>
        /// Same steps as the slot 1 handler, applied to the "...Telemetry2" keys.
        /// </summary>
        private void PrivateTelemetry2Changed(object param)
        {
            var IndexMultiColor = param.GetType().GetProperty("Property1");
            var Button = param.GetType().GetProperty("Property2");
            int IntIndexMultiColor = (int)IndexMultiColor.GetValue(param, null);
            int IntButton = (int)Button.GetValue(param, null);
            string Key1 = "Button" + IntButton.ToString() + "_RedTelemetry2";
            string Key2 = "Button" + IntButton.ToString() + "_GreenTelemetry2";
            string Key3 = "Button" + IntButton.ToString() + "_BlueTelemetry2";
            string Key4 = "Button" + IntButton.ToString() + "_BrightnessTelemetry2";
            int Red = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].TelemetryItems[IntIndexMultiColor].Red;
            int Green = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].TelemetryItems[IntIndexMultiColor].Green;
            int Blue = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].TelemetryItems[IntIndexMultiColor].Blue;
            int Brightness = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].TelemetryItems[IntIndexMultiColor].Brightness;
            int ID1 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].TelemetryItems[IntIndexMultiColor].Id;
            int ID2 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].TelemetryItems[IntIndexMultiColor].Id;
            int ID3 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].TelemetryItems[IntIndexMultiColor].Id;
            int ID4 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].TelemetryItems[IntIndexMultiColor].Id;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].IntValue = Red;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].IntValue = Green;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].IntValue = Blue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].IntValue = Brightness;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].XmlAttributeValue = ID1;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].XmlAttributeValue = ID2;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].XmlAttributeValue = ID3;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].XmlAttributeValue = ID4;
            IsRedFlagAvailable = TelemetryItems[17].IsTelemetryAvailable;
            IsYellowFlagAvailable = TelemetryItems[18].IsTelemetryAvailable;
            IsBlueFlagAvailable = TelemetryItems[19].IsTelemetryAvailable;
            IsGreenFlagAvailable = TelemetryItems[20].IsTelemetryAvailable;
            IsWhiteFlagAvailable = TelemetryItems[21].IsTelemetryAvailable;
            IsOrangeFlagAvailable = TelemetryItems[22].IsTelemetryAvailable;
        }
        /// <summary>
        /// Same steps as the slot 1 handler, applied to the "...Telemetry3" keys.
        /// </summary>
        private void PrivateTelemetry3Changed(object param)
        {
            var IndexMultiColor = param.GetType().GetProperty("Property1");
            var Button = param.GetType().GetProperty("Property2");
            int IntIndexMultiColor = (int)IndexMultiColor.GetValue(param, null);
            int IntButton = (int)Button.GetValue(param, null);
            string Key1 = "Button" + IntButton.ToString() + "_RedTelemetry3";
            string Key2 = "Button" + IntButton.ToString() + "_GreenTelemetry3";
            string Key3 = "Button" + IntButton.ToString() + "_BlueTelemetry3";
            string Key4 = "Button" + IntButton.ToString() + "_BrightnessTelemetry3";
            int Red = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].TelemetryItems[IntIndexMultiColor].Red;
            int Green = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].TelemetryItems[IntIndexMultiColor].Green;
            int Blue = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].TelemetryItems[IntIndexMultiColor].Blue;
            int Brightness = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].TelemetryItems[IntIndexMultiColor].Brightness;
            int ID1 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].TelemetryItems[IntIndexMultiColor].Id;
            int ID2 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].TelemetryItems[IntIndexMultiColor].Id;
            int ID3 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].TelemetryItems[IntIndexMultiColor].Id;
            int ID4 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].TelemetryItems[IntIndexMultiColor].Id;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].IntValue = Red;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].IntValue = Green;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].IntValue = Blue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].IntValue = Brightness;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].XmlAttributeValue = ID1;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].XmlAttributeValue = ID2;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].XmlAttributeValue = ID3;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].XmlAttributeValue = ID4;
            IsRedFlagAvailable = TelemetryItems[17].IsTelemetryAvailable;
            IsYellowFlagAvailable = TelemetryItems[18].IsTelemetryAvailable;
            IsBlueFlagAvailable = TelemetryItems[19].IsTelemetryAvailable;
            IsGreenFlagAvailable = TelemetryItems[20].IsTelemetryAvailable;
            IsWhiteFlagAvailable = TelemetryItems[21].IsTelemetryAvailable;
            IsOrangeFlagAvailable = TelemetryItems[22].IsTelemetryAvailable;
        }
        /// <summary>
        /// Reads the four rev LED components and their attribute values for the button given in
        /// Property2 and writes the same values back to the same settings. It then refreshes flag
        /// availability. The reflection and unboxing rules of the telemetry handlers apply here
        /// too.
        /// </summary>
        private void PrivateRevLedChanged(object param)
        {
            var ComboBox = param.GetType().GetProperty("Property1");
            var Button = param.GetType().GetProperty("Property2");
            int IntComboBox = (int)ComboBox.GetValue(param, null);
            int IntButton = (int)Button.GetValue(param, null);
            string Key1 = "Button" + IntButton.ToString() + "_RedRevLed";
            string Key2 = "Button" + IntButton.ToString() + "_GreenRevLed";
            string Key3 = "Button" + IntButton.ToString() + "_BlueRevLed";
            string Key4 = "Button" + IntButton.ToString() + "_BrightnessRevLed";
            int Red = ((PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].IntValue));
            int Green =  ((PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].IntValue));
            int Blue = ((PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].IntValue));
            int Brightness =  ((PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].IntValue));
            int ID1 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].XmlAttributeValue;
            int ID2 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].XmlAttributeValue;
            int ID3 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].XmlAttributeValue;
            int ID4 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].XmlAttributeValue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].IntValue = Red;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].IntValue = Green;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].IntValue = Blue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].IntValue = Brightness;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].XmlAttributeValue = ID1;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].XmlAttributeValue = ID2;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].XmlAttributeValue = ID3;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].XmlAttributeValue = ID4;
            // Same refresh of the six flag flags from list entries 17 to 22 as in the telemetry
            // handlers.
            IsRedFlagAvailable = TelemetryItems[17].IsTelemetryAvailable;
            IsYellowFlagAvailable = TelemetryItems[18].IsTelemetryAvailable;
            IsBlueFlagAvailable = TelemetryItems[19].IsTelemetryAvailable;
            IsGreenFlagAvailable = TelemetryItems[20].IsTelemetryAvailable;
            IsWhiteFlagAvailable = TelemetryItems[21].IsTelemetryAvailable;
            IsOrangeFlagAvailable = TelemetryItems[22].IsTelemetryAvailable;
        }
        /// <summary>
        /// Same read-and-write-back pattern as PrivateRevLedChanged, on the "...RevLedFlash" keys.
        /// </summary>
        private void PrivateRevLedFlashChanged(object param)
        {
            var ComboBox = param.GetType().GetProperty("Property1");
            var Button = param.GetType().GetProperty("Property2");
            int IntComboBox = (int)ComboBox.GetValue(param, null);
            int IntButton = (int)Button.GetValue(param, null);
            string Key1 = "Button" + IntButton.ToString() + "_RedRevLedFlash";
            string Key2 = "Button" + IntButton.ToString() + "_GreenRevLedFlash";
            string Key3 = "Button" + IntButton.ToString() + "_BlueRevLedFlash";
            string Key4 = "Button" + IntButton.ToString() + "_BrightnessRevLedFlash";
            int Red = ((PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].IntValue));
            int Green = ((PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].IntValue));
            int Blue = ((PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].IntValue));
            int Brightness = ((PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].IntValue));
            int ID1 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].XmlAttributeValue;
            int ID2 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].XmlAttributeValue;
            int ID3 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].XmlAttributeValue;
            int ID4 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].XmlAttributeValue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].IntValue = Red;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].IntValue = Green;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].IntValue = Blue;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].IntValue = Brightness;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key1].XmlAttributeValue = ID1;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key2].XmlAttributeValue = ID2;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key3].XmlAttributeValue = ID3;
            PCUiUserControlTabLed.ItemSettingsBacklightButtons[Key4].XmlAttributeValue = ID4;
            IsRedFlagAvailable = TelemetryItems[17].IsTelemetryAvailable;
            IsYellowFlagAvailable = TelemetryItems[18].IsTelemetryAvailable;
            IsBlueFlagAvailable = TelemetryItems[19].IsTelemetryAvailable;
            IsGreenFlagAvailable = TelemetryItems[20].IsTelemetryAvailable;
            IsWhiteFlagAvailable = TelemetryItems[21].IsTelemetryAvailable;
            IsOrangeFlagAvailable = TelemetryItems[22].IsTelemetryAvailable;
        }
        public ICommand ComboBoxChanged
        {
            get
            {
                if (m_ComboBoxChanged == null)
                    m_ComboBoxChanged = new PCUiCommandRelay(param => { PrivateComboBoxChanged(param); });
                return m_ComboBoxChanged;
            }
        }

        /// <summary>
        /// Refreshes flag availability, then the requirement and availability fields of the
        /// telemetry slot named by the parameter. Values other than 1, 2 or 3 refresh only the
        /// flags.
        /// </summary>
        private void PrivateComboBoxChanged(object Param)
        {
            int Value = Convert.ToInt32(Param);
            IsRedFlagAvailable = TelemetryItems[17].IsTelemetryAvailable;
            IsYellowFlagAvailable = TelemetryItems[18].IsTelemetryAvailable;
            IsBlueFlagAvailable = TelemetryItems[19].IsTelemetryAvailable;
            IsGreenFlagAvailable = TelemetryItems[20].IsTelemetryAvailable;
            IsWhiteFlagAvailable = TelemetryItems[21].IsTelemetryAvailable;
            IsOrangeFlagAvailable = TelemetryItems[22].IsTelemetryAvailable;
            // For example, a parameter of 1 with TelemetryItemId1 = 14 reads list entry 14, whose
            // default Requirement is {"IsDirectionLightsLeft"}.
            if (Value == 1)
            {
                // Indexes the list by Id. This matches the entry because the constructors add
                // items in Id order 0 to 22.
                RequiredTelemetry1 = TelemetryItems[TelemetryItemId1].Requirement;
                IsOnTelemetryList1 = TelemetryItems[TelemetryItemId1].IsOnTelemetryList;
                IsTelemetryAvailable1 = TelemetryItems[TelemetryItemId1].IsTelemetryAvailable;
            }
            if (Value == 2)
            {
                RequiredTelemetry2 = TelemetryItems[TelemetryItemId2].Requirement;
                IsOnTelemetryList2 = TelemetryItems[TelemetryItemId2].IsOnTelemetryList;
                IsTelemetryAvailable2 = TelemetryItems[TelemetryItemId2].IsTelemetryAvailable;
            }
            if (Value == 3)
            {
                RequiredTelemetry3 = TelemetryItems[TelemetryItemId3].Requirement;
                IsOnTelemetryList3 = TelemetryItems[TelemetryItemId3].IsOnTelemetryList;
                IsTelemetryAvailable3 = TelemetryItems[TelemetryItemId3].IsTelemetryAvailable;
            }
        }
        /// <summary>
        /// Flips IsDisabled through its setter, which also stores the new state in the registry
        /// unless this is a clone or no subkey is set.
        /// </summary>
        private void PrivateLedDisabled()
        {
            IsDisabled = !IsDisabled;
        }

        #endregion Properties


        #region ClassInitialization
        /// <summary>
        /// Leaves every field at its default, with no telemetry list. The handlers that index
        /// TelemetryItems need a list with at least 23 entries.
        /// </summary>
        public PCLedBacklightButtonsControlBindingValue()
        {
        }
        /// <summary>
        /// Copy constructor used by Clone. The base copy runs first; then this type's key, button,
        /// colour and telemetry values are assigned through their setters.
        /// </summary>
        public PCLedBacklightButtonsControlBindingValue(PCLedBacklightButtonsControlBindingValue Copy) : base(Copy)
        {
            // Set before any property is assigned, so any setter that checks it, such as
            // IsDisabled, already treats this object as a clone.
            m_IsClone = true;
            this.RequiredTelemetry = Copy.RequiredTelemetry;
            this.Key = Copy.Key;
            this.Button = Copy.Button;
            this.RedNormal = Copy.RedNormal;
            this.GreenNormal = Copy.GreenNormal;
            this.BlueNormal = Copy.BlueNormal;
            this.BrightnessNormal = Copy.BrightnessNormal;
            this.RedTelemetry1 = Copy.RedTelemetry1;
            this.GreenTelemetry1 = Copy.GreenTelemetry1;
            this.BlueTelemetry1 = Copy.BlueTelemetry1;
            this.BrightnessTelemetry1 = Copy.BrightnessTelemetry1;
            this.RedRevLed = Copy.RedRevLed;
            this.GreenRevLed = Copy.GreenRevLed;
            this.BlueRevLed = Copy.BlueRevLed;
            this.BrightnessRevLed = Copy.BrightnessRevLed;
            this.XmlAttribute = Copy.XmlAttribute;
            this.XmlAttributeValue = Copy.XmlAttributeValue;
            // Assigned last, after the colour values, through the inherited TelemetryItems
            // property.
            this.TelemetryItems = Copy.TelemetryItems;
        }
        /// <summary>
        /// Builds a single int component with an int default. The base receives empty XML and
        /// registry names, and the XML and registry fields are then set to empty strings here as
        /// well.
        /// </summary>
        public PCLedBacklightButtonsControlBindingValue(object value, Type type, int valueDefault, string xmlKey, string xmlParentNode, string label, short displayType, string registrySubkey, string registryName, int button, PCUiCommandRelay command = null, int order = 0) : base(-1, typeof(int), "", "", label, CBVDisplayType.LED_REVANDFLAG, "", "", command, order)
        {
            this.Type = type;
            this.Label = label;
            this.Button = button;
            this.DefaultValue = valueDefault;
            // Convert.ToInt32 accepts any convertible value, including numeric strings. A null
            // value becomes 0, and a value that cannot be converted throws.
            this.IntValue = Convert.ToInt32(value);
            this.XmlKey = "";
            this.XmlParentNodeName = "";
            this.RegistrySubkey = "";
            this.RegistryName = "";
            this.DisplayType = displayType;
            this.Command = command;
            this.Order = order;
        }
        /// <summary>
        /// Variant for rev LED components. It keeps the registry subkey and name, stores the revLed
        /// name in XmlAttribute and stores revLedValue in RevLedValue.
        /// </summary>
        public PCLedBacklightButtonsControlBindingValue(object value, Type type, string xmlKey, string xmlParentNode, string revLed, float revLedValue, string label, Int16 displayType, string registrySubkey, string registryName, int button, PCUiCommandRelay command = null, int order = 0) : base(-1, typeof(int), "", "", label, CBVDisplayType.LED_REVANDFLAG, registrySubkey, registryName, command, order)
        {
            this.Type = type;
            this.Label = label;
            this.Button = button;
            this.DefaultValue = value;
            this.IntValue = Convert.ToInt32(value);
            this.XmlKey = "";
            this.XmlParentNodeName = "";
            this.XmlAttribute = revLed;
            this.RevLedValue = revLedValue;
            this.RegistrySubkey = registrySubkey;
            this.RegistryName = registryName;
            this.DisplayType = displayType;
            this.Command = command;
            this.Order = order;

        }
        /// <summary>
        /// Variant for telemetry-driven components. It rebuilds TelemetryItems with the fixed
        /// 23-entry table, then applies the given XmlAttribute and XmlAttributeValue.
        /// </summary>
        public PCLedBacklightButtonsControlBindingValue(object value, Type type, ObservableCollection<TelemetryItem> telemetryItems, string xmlAttribute, int xmlAttributeValue, string xmlKey, string xmlParentNode, string label,
                        short displayType, string registrySubkey, string registryName, int button, PCUiCommandRelay command = null, int order = 0) : base(-1, typeof(int), telemetryItems, xmlAttribute, xmlAttributeValue, "", "", label, CBVDisplayType.LED_REVANDFLAG, "", "", command, order)
        {
            this.Type = type;
            this.Label = label;
            this.Button = button;
            this.DefaultValue = value;
            this.IntValue = Convert.ToInt32(value);
            // A fresh list per instance, so each component setting owns its own entries and the
            // handlers read colours from each one separately.
            this.TelemetryItems = new ObservableCollection<TelemetryItem>();
            // Entry 0 is the disabled choice: all colours and brightness 0, with the requirement
            // "None".
            this.TelemetryItems.Add(new TelemetryItem { Id = 0, Name = "-- Disabled --", Requirement = new string[] { "None" }, Editable = false, Red = 0, Green = 0, Blue = 0, Brightness = 0, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 1, Name = "Wheel Spin", Requirement = new string[] { "WheelAngularSpeed" }, Editable = true, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 2, Name = "Wheel Lock", Requirement = new string[] { "WheelAngularSpeed" }, Editable = true, Red = 0, Green = 0, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 3, Name = "Pitlane", Requirement = new string[] { "IsInPit" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 4, Name = "Pit Limiter", Requirement = new string[] { "IsPitLimiterOn" }, Editable = true, Red = 15, Green = 0, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 5, Name = "Anti-Lock Brakes", Requirement = new string[] { "IsAbsInAction" }, Editable = true, Red = 0, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 6, Name = "Traction Control", Requirement = new string[] { "IsTcInAction" }, Editable = true, Red = 15, Green = 0, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 7, Name = "DRS Allowed", Requirement = new string[] { "IsDrsAllowed" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 8, Name = "DRS Active", Requirement = new string[] { "IsDrsInAction" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 9, Name = "P2P Available", Requirement = new string[] { "IsP2PAvailable" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 10, Name = "P2P Active", Requirement = new string[] { "IsP2PActive" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 11, Name = "Lights On", Requirement = new string[] { "IsLightsOn" }, Editable = true, Red = 0, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 12, Name = "Rain Lights", Requirement = new string[] { "IsRainLights" }, Editable = true, Red = 15, Green = 9, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 13, Name = "Flashing Lights", Requirement = new string[] { "IsFlashinglights" }, Editable = true, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 14, Name = "Indicator Left", Requirement = new string[] { "IsDirectionLightsLeft" }, Editable = true, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 15, Name = "Indicator Right", Requirement = new string[] { "IsDirectionLightsRight" }, Editable = true, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            // Entry 16 is the only multi-colour entry and groups all flags. Entries 17 to 22 are
            // the individual flags read by the availability refreshes.
            this.TelemetryItems.Add(new TelemetryItem { Id = 16, Name = "-- All Flags --", Requirement = new string[] { "Flags" }, Editable = false, Red = 0, Green = 0, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = true });
            // The individual flag entries are not editable and carry fixed colours, for example
            // red 15, green 0, blue 0 for entry 17.
            this.TelemetryItems.Add(new TelemetryItem { Id = 17, Name = "Red Flag", Requirement = new string[] { "IsFlagRed" }, Editable = false, Red = 15, Green = 0, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 18, Name = "Yellow Flag", Requirement = new string[] { "IsFlagYellow" }, Editable = false, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 19, Name = "Blue Flag", Requirement = new string[] { "IsFlagBlue" }, Editable = false, Red = 0, Green = 0, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 20, Name = "Green Flag", Requirement = new string[] { "IsFlagGreen" }, Editable = false, Red = 0, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 21, Name = "White Flag", Requirement = new string[] { "IsFlagWhite" }, Editable = false, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 22, Name = "Orange Flag", Requirement = new string[] { "IsFlagOrange" }, Editable = false, Red = 15, Green = 6, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.XmlAttribute = xmlAttribute;
            this.XmlAttributeValue = xmlAttributeValue;
            this.XmlKey = "";
            this.XmlParentNodeName = "";
            this.RegistrySubkey = registrySubkey;
            this.RegistryName = registryName;
            this.DisplayType = displayType;
            this.Command = command;
            this.Order = order;
        }
        /// <summary>
        /// Builds the whole-strip entry: a long-typed value displayed as LED_BACKLIGHTBUTTONS,
        /// whose LongValue holds all twelve colour indices. It builds the same 23-entry telemetry
        /// table and then initialises the slot and flag fields from it.
        /// </summary>
        public PCLedBacklightButtonsControlBindingValue(string key, string label, string xmlParentNode, string hint, string registrySubkey, int order) : base(-1, typeof(long), key, "", label, CBVDisplayType.LED_BACKLIGHTBUTTONS, "", key, null, 0)
        {
            this.Key = "";
            this.Order = order;
            this.Label = label;
            this.Hint = hint;
            this.TelemetryItems = new ObservableCollection<TelemetryItem>();
            this.TelemetryItems.Add(new TelemetryItem { Id = 0, Name = "-- Disabled --", Requirement = new string[] { "None" }, Editable = false, Red = 0, Green = 0, Blue = 0, Brightness = 0, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 1, Name = "Wheel Spin", Requirement = new string[] { "WheelAngularSpeed" }, Editable = true, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 2, Name = "Wheel Lock", Requirement = new string[] { "WheelAngularSpeed" }, Editable = true, Red = 0, Green = 0, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 3, Name = "Pitlane", Requirement = new string[] { "IsInPit" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 4, Name = "Pit Limiter", Requirement = new string[] { "IsPitLimiterOn" }, Editable = true, Red = 15, Green = 0, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 5, Name = "Anti-Lock Brakes", Requirement = new string[] { "IsAbsInAction" }, Editable = true, Red = 0, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 6, Name = "Traction Control", Requirement = new string[] { "IsTcInAction" }, Editable = true, Red = 15, Green = 0, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 7, Name = "DRS Allowed", Requirement = new string[] { "IsDrsAllowed" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 8, Name = "DRS Active", Requirement = new string[] { "IsDrsInAction" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 9, Name = "P2P Available", Requirement = new string[] { "IsP2PAvailable" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 10, Name = "P2P Active", Requirement = new string[] { "IsP2PActive" }, Editable = true, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 11, Name = "Lights On", Requirement = new string[] { "IsLightsOn" }, Editable = true, Red = 0, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 12, Name = "Rain Lights", Requirement = new string[] { "IsRainLights" }, Editable = true, Red = 15, Green = 9, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 13, Name = "Flashing Lights", Requirement = new string[] { "IsFlashinglights" }, Editable = true, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 14, Name = "Indicator Left", Requirement = new string[] { "IsDirectionLightsLeft" }, Editable = true, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 15, Name = "Indicator Right", Requirement = new string[] { "IsDirectionLightsRight" }, Editable = true, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = false, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 16, Name = "-- All Flags --", Requirement = new string[] { "Flags" }, Editable = false, Red = 0, Green = 0, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = true });
            this.TelemetryItems.Add(new TelemetryItem { Id = 17, Name = "Red Flag", Requirement = new string[] { "IsFlagRed" }, Editable = false, Red = 15, Green = 0, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 18, Name = "Yellow Flag", Requirement = new string[] { "IsFlagYellow" }, Editable = false, Red = 15, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 19, Name = "Blue Flag", Requirement = new string[] { "IsFlagBlue" }, Editable = false, Red = 0, Green = 0, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 20, Name = "Green Flag", Requirement = new string[] { "IsFlagGreen" }, Editable = false, Red = 0, Green = 15, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 21, Name = "White Flag", Requirement = new string[] { "IsFlagWhite" }, Editable = false, Red = 15, Green = 15, Blue = 15, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            this.TelemetryItems.Add(new TelemetryItem { Id = 22, Name = "Orange Flag", Requirement = new string[] { "IsFlagOrange" }, Editable = false, Red = 15, Green = 6, Blue = 0, Brightness = 12, IsOnTelemetryList = true, IsTelemetryAvailable = true, IsFlag = true, IsMultiColor = false });
            // The TelemetryItemId fields are still 0 here, so every slot starts from entry 0, with
            // the requirement {"None"} and availability true.
            this.RequiredTelemetry1 = TelemetryItems[TelemetryItemId1].Requirement;
            this.RequiredTelemetry2 = TelemetryItems[TelemetryItemId2].Requirement;
            this.RequiredTelemetry3 = TelemetryItems[TelemetryItemId3].Requirement;
            this.IsTelemetryAvailable1 = TelemetryItems[TelemetryItemId1].IsTelemetryAvailable;
            this.IsTelemetryAvailable2 = TelemetryItems[TelemetryItemId2].IsTelemetryAvailable;
            this.IsTelemetryAvailable3 = TelemetryItems[TelemetryItemId3].IsTelemetryAvailable;
            this.IsOnTelemetryList1 = TelemetryItems[TelemetryItemId1].IsOnTelemetryList;
            this.IsOnTelemetryList2 = TelemetryItems[TelemetryItemId1].IsOnTelemetryList;
            this.IsOnTelemetryList3 = TelemetryItems[TelemetryItemId1].IsOnTelemetryList;
            // With the fresh table, all six flags start as available, because each entry is
            // created with IsTelemetryAvailable = true.
            this.IsRedFlagAvailable = TelemetryItems[17].IsTelemetryAvailable;
            this.IsYellowFlagAvailable = TelemetryItems[18].IsTelemetryAvailable;
            this.IsBlueFlagAvailable = TelemetryItems[19].IsTelemetryAvailable;
            this.IsGreenFlagAvailable = TelemetryItems[20].IsTelemetryAvailable;
            this.IsWhiteFlagAvailable = TelemetryItems[21].IsTelemetryAvailable;
            this.IsOrangeFlagAvailable = TelemetryItems[22].IsTelemetryAvailable;
        }
        #endregion ClassInitialization

        #region Methods

        /// <summary>
        /// Unpacks a 48-bit value into the twelve indices, highest nibble first. Each setter also
        /// writes its nibble back into LongValue, so LongValue ends up holding these 48 bits, and
        /// bits above 47 keep their earlier value.
        /// </summary>
        public void LedColorSet(long CombinedLedColor)
        {
            // Example: 0x123456789ABC sets index 1 to 1, index 2 to 2, and so on up to index 12 =
            // 0xC = 12.
            LedColorIndex1 = (int)(CombinedLedColor >> 44 & (long)0xF);
            LedColorIndex2 = (int)(CombinedLedColor >> 40 & (long)0xF);
            LedColorIndex3 = (int)(CombinedLedColor >> 36 & (long)0xF);
            LedColorIndex4 = (int)(CombinedLedColor >> 32 & 0xF);
            LedColorIndex5 = (int)(CombinedLedColor >> 28 & 0xF);
            LedColorIndex6 = (int)(CombinedLedColor >> 24 & 0xF);
            LedColorIndex7 = (int)(CombinedLedColor >> 20 & 0xF);
            LedColorIndex8 = (int)(CombinedLedColor >> 16 & 0xF);
            LedColorIndex9 = (int)(CombinedLedColor >> 12 & 0xF);
            LedColorIndex10 = (int)(CombinedLedColor >> 8 & 0xF);
            LedColorIndex11 = (int)(CombinedLedColor >> 4 & 0xF);
            LedColorIndex12 = (int)(CombinedLedColor >> 0 & 0xF);

        }
        /// <summary>
        /// Resets buttons 1 to 12 in the shared dictionary to their default normal colours. It also
        /// resets a button's telemetry slot 1 to entry 0 and its default colours when that entry's
        /// XmlAttribute mentions Telemetry1.
        /// </summary>
        public void LedDefaultColorApply()
        {
            // The bound of 13 gives button numbers 1 to 12, matching the "Button1_..." to
            // "Button12_..." keys; every one of these keys must exist.
            for (int j = 1; j < 13; j++)
            {
                string key1 = "Button" + j.ToString() + "_RedNormal";
                string key2 = "Button" + j.ToString() + "_GreenNormal";
                string key3 = "Button" + j.ToString() + "_BlueNormal";
                string key4 = "Button" + j.ToString() + "_BrightnessNormal";
                string key5 = "Button" + j.ToString() + "_RedTelemetry1";
                string key6 = "Button" + j.ToString() + "_GreenTelemetry1";
                string key7 = "Button" + j.ToString() + "_BlueTelemetry1";
                string key8 = "Button" + j.ToString() + "_BrightnessTelemetry1";
                // Only the red entry's attribute is checked, but when it matches, all four
                // components are reset together.
                if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[key5].XmlAttribute.Contains("Telemetry1") == true)
                {
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons[key5].XmlAttributeValue = 0;
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons[key6].XmlAttributeValue = 0;
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons[key7].XmlAttributeValue = 0;
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons[key8].XmlAttributeValue = 0;
                    // The (int) cast unboxes DefaultValue, so it must hold a boxed int. The
                    // int-default constructor guarantees that; the others store whatever value was
                    // passed.
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons[key5].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[key5].DefaultValue;
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons[key6].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[key6].DefaultValue;
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons[key7].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[key7].DefaultValue;
                    PCUiUserControlTabLed.ItemSettingsBacklightButtons[key8].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[key8].DefaultValue;
                }
                // The normal colour is reset for every button, whether or not the telemetry reset
                // above ran.
                PCUiUserControlTabLed.ItemSettingsBacklightButtons[key1].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[key1].DefaultValue;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons[key2].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[key2].DefaultValue;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons[key3].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[key3].DefaultValue;
                PCUiUserControlTabLed.ItemSettingsBacklightButtons[key4].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[key4].DefaultValue;
            }
        }
        #endregion Methods

        #region ObjectStaticMethods
        /// <summary>
        /// Returns a new instance built by the copy constructor, which marks it as a clone so it
        /// does not write IsDisabled to the registry.
        /// </summary>
        public override object Clone()
        {
            return new PCLedBacklightButtonsControlBindingValue(this);
        }
        /// <summary>
        /// Linear search for the first entry whose Key equals Id, using ordinal string equality.
        /// Returns null when nothing matches.
        /// </summary>
        public static PCLedBacklightButtonsControlBindingValue Find(string Id, PCControlBindingValueContainer Collection)
        {
            // The foreach casts every value to this type, so a container holding any other kind of
            // binding value throws InvalidCastException before or when it is reached.
            foreach (PCLedBacklightButtonsControlBindingValue CBV in Collection.Values)
            {
                if (Id == CBV.Key)
                {
                    return CBV;
                }
            }
            return null;
        }
        #endregion

        #region Class Methods

        /// <summary>
        /// Loads the strip's packed colours from the registry value named by Key, falling back to
        /// DefaultValue, and spreads them over the twelve LEDs through LedColorSet.
        /// </summary>
        public void LedBacklightButtonsColorSetUsingDefaultOrRegistry()
        {
            long Value  = -1;
            // Value starts at -1 and is used as a sentinel. A missing registry value, or a stored
            // value of -1, both fall through to the default.
            if ((this.PrivateRegistryPropertyGet(this.RegistrySubkey, this.Key, ref Value)) && (Value != -1))
            {
                LedColorSet(Value);
            }
            else
            {
                // Convert.ToInt64 accepts any numeric or numeric-string default; a null default
                // gives 0, which clears all twelve indices.
                LedColorSet((long)Convert.ToInt64(this.DefaultValue));
            }
        }
        /// <summary>
        /// Reads a single registry value by name. It returns the stored value cast to int, or the
        /// caller's value when the entry is missing or is -1.
        /// </summary>
        public int LedBacklightButtonsColorSetUsingDefaultOrRegistry(string key, int value)
        {
            long Value = -1;
            if ((this.PrivateRegistryPropertyGet(this.RegistrySubkey, key, ref Value)) && (Value != -1))
            {
                // The cast keeps only the low 32 bits of the stored long.
                value = (int)Value;
                return value;
            }
            return value;
        }
        /// <summary>
        /// Returns true when the value exists. When it does not, it creates the value first with
        /// whatever Value holds, which is -1 for both callers, and then returns false.
        /// </summary>
        private bool PrivateRegistryPropertyGet(string LedSubkey, string Property, ref long Value)
        {
            if (false == PCUtilRegistry.GetRegistryValueCurrentUser(LedSubkey, Property, ref Value))
            {
                // Creating the missing value with the sentinel means the next read finds -1 and
                // again falls back to the default.
                PCUtilRegistry.CreateRegistryValueCurrentUser(LedSubkey, Property, Value);
                return false;
            }
            return true;
        }
        #endregion
    }
}
