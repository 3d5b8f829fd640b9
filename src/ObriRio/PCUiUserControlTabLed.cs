/*
 * Builds and maintains the settings behind an LED configuration tab. Static keyed containers hold
 * binding values for a three-digit display, for rim and base rev LEDs in percentage and raw-RPM
 * forms, for flag LEDs and for per-button backlight colors. Construction resolves a game id,
 * falling back to the active profile's, fills every container in a fixed order, then applies
 * factory defaults once, tracked by a registry flag. RefreshDockPanels later compares each entry's
 * required telemetry names with the game's list and sets availability flags. Reset commands
 * restore defaults, and OnPreviewMouseDown closes palettes and widens stored RPM bounds around the
 * slider values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Runtime;
using System.Threading;
using MahApps.Metro.Controls;
using System.Windows.Controls;
using MahApps.Metro.Controls.Dialogs;
using EndorFanatecSdkDll;
namespace ObriRio
{
    /// <summary>
    /// View model for the LED tab, deriving from PCUiModelBase, which supplies OnPropertyChanged.
    /// Most settings live in static containers, so every instance reads and writes the same data.
    /// The constructor repopulates those containers each time it runs. Static property setters
    /// cannot use this, so they notify through the static Instance field instead.
    /// </summary>
    public class PCUiUserControlTabLed :
        PCUiModelBase
    {
        //------------------------------------------------------------------------------------------
        //                        TAB BacklightButtons BUTTONS
        //------------------------------------------------------------------------------------------
        private ICommand m_CheckBoxLedBacklightButtonsEnabled;
        /// <summary>
        /// Holds every backlight-button setting under string keys. These are the aggregate "Button"
        /// entry, twenty per-button entries named like "Button7_GreenTelemetry2" (four channels for
        /// each of the Normal, Telemetry1-3 and RevLed groups), and toggle and RPM entries such as
        /// "RPM_SLIDER_RAW_RPM_MAX". C# runs static initializers in textual order, so this
        /// container exists before Instance, near the middle of the class, is constructed.
        /// </summary>
        public static PCLedControlBindingValueContainer ItemSettingsBacklightButtons = new PCLedControlBindingValueContainer("LedBacklightButtons");

        /// <summary>
        /// Filled lazily by the getter of CommandButtonLedBacklightButtonsDefaultClicked and reused
        /// afterwards, so repeated reads by bindings return one relay object.
        /// </summary>
        private ICommand m_ButtonLedBacklightButtonsDefaultClicked;
        /// <summary>
        /// Plain storage with no change notification. Whatever assigns it must do so before the
        /// view binds, or the binding will not pick up the new command.
        /// </summary>
        public ICommand CheckBoxLedBacklightButtonsEnabled
        {
            get { return m_CheckBoxLedBacklightButtonsEnabled; }
            set { m_CheckBoxLedBacklightButtonsEnabled = value; }
        }
        /// <summary>
        /// Returns a relay that reapplies default colors to every backlight-button entry. Its
        /// can-execute predicate always returns true, so this command never disables its button.
        /// </summary>
        public ICommand CommandButtonLedBacklightButtonsDefaultClicked
        {
            get
            {
                // The null check makes creation happen once. The lambda captures this, so the
                // relay acts on the instance whose property was first read.
                if (m_ButtonLedBacklightButtonsDefaultClicked == null)
                {
                    m_ButtonLedBacklightButtonsDefaultClicked = new PCUiCommandRelay(param => this.PrivateLedBacklightButtonsTelemetrySelectionDefaultSettingsSet(), param => true);
                }
                return m_ButtonLedBacklightButtonsDefaultClicked;
            }
        }
        private ICommand m_CheckBoxREVLedModeEnabled;
        /// <summary>
        /// Same pattern as CheckBoxLedBacklightButtonsEnabled: assigned from outside, read by
        /// bindings, with no notification on change.
        /// </summary>
        public ICommand CheckBoxREVLedModeEnabled
        {
            get { return m_CheckBoxREVLedModeEnabled; }
            set { m_CheckBoxREVLedModeEnabled = value; }
        }
        private bool m_DeviceWheelHasBacklightButtons;
        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged, unlike
        /// IsAnyRGBPickerOpen further down, which returns early.
        /// </summary>
        public bool DeviceWheelHasBacklightButtons
        {
            get { return m_DeviceWheelHasBacklightButtons; }
            set
            {
                m_DeviceWheelHasBacklightButtons = value;
                OnPropertyChanged("DeviceWheelHasBacklightButtons");
            }
        }
        /// <summary>
        /// Fills ItemSettingsBacklightButtons: first the per-button color and RPM entries, then
        /// nine toggle and numeric entries. InitializeDockPanels calls it last, after the display,
        /// rev and flag groups. That order matters because the per-channel entries take their Order
        /// numbers from the class-level Order field, which the raw rev slider initialization leaves
        /// at 13.
        /// </summary>
        private void PrivateLedBacklightButtonsInitialize(int MajorId, int MinorId)
        {
            ResourceDictionary Hints = Application.Current.Resources.MergedDictionaries[Application.Current.Resources.MergedDictionaries.Count - 1];
            TelemetryItem telemetryItem = new TelemetryItem();

            // Must run before anything reads keys like "Button1_RedRevLed".
            // GetMinRpmFromSlidersBacklightButtons and GetMaxRpmFromSlidersBacklightButtons index
            // those keys directly for all twelve buttons.
            PrivateInitializeItemSettingsBacklightButtons();

            // Defaults: the feature toggle is on, while rev-LED mode and base RGB capability are
            // off. Further down, RPM_RAW_ENABLED defaults to true while RPM_ENABLED defaults to
            // false.
            ItemSettingsBacklightButtons.TryAdd("LED_BACKLIGHT_BUTTONS_ENABLED", new ControlBindingValue(true, typeof(bool), "Enabled", "LedBacklightButtons", "Enable   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", "IsLedBacklightButtonsChecked"));
            ItemSettingsBacklightButtons.TryAdd("LED_BACKLIGHT_REVLEDMODE_ENABLED", new ControlBindingValue(false, typeof(bool), "RevLedModeEnabled", "LedBacklightButtons", "Enable   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", "IsLedBacklightButtonsRevLedChecked"));
            ItemSettingsBacklightButtons.TryAdd("BASE_RGB_CAPABLE", new ControlBindingValue(false, typeof(bool), "BaseRGBCapable", "LedBacklightButtons", "Enable   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", "IsBaseRGBCapable"));
            // Gives a default raw RPM window of 5000 to 10000. Suppose the per-button RevLed
            // values are the defaults passed at construction, 5600 to 6800. Then
            // OnPreviewMouseDown computes bounds of 7050 and 5350, both inside this window, so
            // neither stored value changes.
            ItemSettingsBacklightButtons.TryAdd("RPM_SLIDER_RAW_RPM_MAX", new ControlBindingValue(10000, typeof(int), "RpmSliderRawRpmMax", "LedBacklightButtons", "RPM Max   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", "RawRpmMax"));
            ItemSettingsBacklightButtons.TryAdd("RPM_SLIDER_RAW_RPM_MIN", new ControlBindingValue(5000, typeof(int), "RpmSliderRawRpmMin", "LedBacklightButtons", "RPM Min   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", "RawRpmMin"));
            // Both flash values start at 0 and are typed int. The per-button RPM values passed to
            // the RevLed helper are floats.
            ItemSettingsBacklightButtons.TryAdd("RPM_SLIDER_FLASH", new ControlBindingValue(0, typeof(int), "RpmSliderFlash", "LedBacklightButtons", "Rpm Slider Flash   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", "RpmFlash"));
            ItemSettingsBacklightButtons.TryAdd("RPM_SLIDER_RAW_FLASH", new ControlBindingValue(0, typeof(int), "RpmSliderRawFlash", "LedBacklightButtons", "Rpm Slider Raw Flash   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", "RawRpmFlash"));
            ItemSettingsBacklightButtons.TryAdd("RPM_ENABLED", new ControlBindingValue(false, typeof(bool), "RPMEnabled", "LedBacklightButtons", "RPM Enabled   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", "RpmEnabled"));
            ItemSettingsBacklightButtons.TryAdd("RPM_RAW_ENABLED", new ControlBindingValue(true, typeof(bool), "RPMRawEnabled", "LedBacklightButtons", "RPM Raw Enabled   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", "RawRpmEnabled"));
        }
        /// <summary>
        /// Creates the aggregate "Button" entry and the twenty-entry sets for buttons 1 to 12. The
        /// *SettingsAdd helpers read each four-element array as red, green, blue and brightness.
        /// Index 3 holds 12 in every preset except the all-zero Normal one.
        /// </summary>
        private void PrivateInitializeItemSettingsBacklightButtons()
        {
            ResourceDictionary Hints = Application.Current.Resources.MergedDictionaries[Application.Current.Resources.MergedDictionaries.Count - 1];
            // This local Order numbers only the aggregate entry and the twelve button calls. The
            // per-channel entries inside the helpers use the class field of the same name, because
            // the parameter is not passed further down.
            int Order = 0;
            PCLedBacklightButtonsControlBindingValue stPCLedBacklightButtonsControlBindingValue = new PCLedBacklightButtonsControlBindingValue();
            string[] TelemeteryIndexXmlEntryList;

            // All zeros. Every button passes this array for its three telemetry slots, so those
            // slots start at 0 in all four channels until a telemetry item supplies colors.
            int[] LedRGBNormalDefaultColorIndexList = new int[4] { 0, 0, 0, 0 };
            int[] LedRGBTelemetry1DefaultColorIndexList = new int[4] { 15, 0, 0, 12 };
            int[] LedRGBTelemetry2DefaultColorIndexList = new int[4] { 0, 15, 0, 12 };
            _ = new int[4] { 7, 15, 0, 12 };
            int[] LedRGBTelemetry3DefaultColorIndexList = new int[4] { 0, 0, 15, 12 };
            int[] LedRGBRevLedDefaultColorIndexList = new int[4] { 15, 15, 0, 12 };
            int[] LEDRGBRevLedFlashDefaultColorIndexList = new int[4] { 0, 15, 15, 12 };
            int[] LedRGBPressedDefaultColorIndexList = new int[4] { 15, 0, 15, 12 };
            int[] LedRGBAbsInActionDefaultColorIndexList = new int[4] { 15, 15, 15, 12 };
            int[] LedRGBStartupDefaultColorIndexList = new int[4] { 4, 4, 4, 12 };
            int[] LedRGBPBMDefaultColorIndexList = new int[4] { 15, 11, 0, 12 };
            int[] LEDRGBGTSWXSegmentDefaultColorIndexList = new int[4] { 11, 15, 0, 12 };

            TelemeteryIndexXmlEntryList = new string[] {
                "Button"};

            //Create settings entries for Battons and Telemetry information .
            stPCLedBacklightButtonsControlBindingValue = PrivateLedBacklightButtonsNewButtonSettingsCreate2("Button", "Button", Hints["Button"].ToString(), Order++);
            // Stored through the indexer rather than TryAdd, so each run of this method places the
            // freshly created aggregate object under "Button".
            if (stPCLedBacklightButtonsControlBindingValue != null)
            {
                ItemSettingsBacklightButtons["Button"] = stPCLedBacklightButtonsControlBindingValue;
            }
            // Loads the aggregate's colors from its defaults or the registry. This happens before
            // any per-button entry exists, and the same object is then passed to every button's
            // helpers.
            stPCLedBacklightButtonsControlBindingValue.LedBacklightButtonsColorSetUsingDefaultOrRegistry();
            // Set backlightButtons LED button color configuration
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button1", "Button1", "LedBacklightButtons", LedRGBAbsInActionDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBTelemetry2DefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 1, false, 5600, 6800, stPCLedBacklightButtonsControlBindingValue);
            // Argument position, not the array's name, decides the role: the fifth argument
            // becomes Normal, the next three Telemetry1-3, and the ninth RevLed. For Button2 that
            // gives Normal {11,15,0,12}, Telemetry1-3 all zero, and RevLed {0,15,0,12}.
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button2", "Button2", "LedBacklightButtons", LEDRGBGTSWXSegmentDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBTelemetry2DefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 2, false, 6000, 6800, stPCLedBacklightButtonsControlBindingValue);
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button3", "Button3", "LedBacklightButtons", LedRGBTelemetry1DefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBRevLedDefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 3, false, 6200, 6800, stPCLedBacklightButtonsControlBindingValue);
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button4", "Button4", "LedBacklightButtons", LedRGBTelemetry2DefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBRevLedDefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 4, false, 6400, 6800, stPCLedBacklightButtonsControlBindingValue);
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button5", "Button5", "LedBacklightButtons", LedRGBPBMDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBTelemetry1DefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 5, false, 6600, 6800, stPCLedBacklightButtonsControlBindingValue);
            // RPM defaults for buttons 1 to 6 are 5600, 6000, 6200, 6400, 6600 and 6800. Buttons 7
            // to 12 repeat the same sequence, and the flash default is 6800 for every button.
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button6", "Button6", "LedBacklightButtons", LEDRGBRevLedFlashDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 6, false, 6800, 6800, stPCLedBacklightButtonsControlBindingValue);
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button7", "Button7", "LedBacklightButtons", LedRGBTelemetry3DefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBTelemetry2DefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 7, false, 5600, 6800, stPCLedBacklightButtonsControlBindingValue);
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button8", "Button8", "LedBacklightButtons", LedRGBAbsInActionDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBTelemetry2DefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 8, false, 6000, 6800, stPCLedBacklightButtonsControlBindingValue);
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button9", "Button9", "LedBacklightButtons", LedRGBTelemetry2DefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBRevLedDefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 9, false, 6200, 6800, stPCLedBacklightButtonsControlBindingValue);
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button10", "Button10", "LedBacklightButtons", LedRGBStartupDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBRevLedDefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 10, false, 6400, 6800, stPCLedBacklightButtonsControlBindingValue);
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button11", "Button11", "LedBacklightButtons", LedRGBPressedDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBTelemetry1DefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 11, false, 6600, 6800, stPCLedBacklightButtonsControlBindingValue);
            // Button12 is built last, so after this call the class-level TelemetryItems refers to
            // the Telemetry3 list created for Button12.
            PrivateLedBacklightButtonsNewButtonSettingsAdd(ItemSettingsBacklightButtons, "Button12", "Button12", "LedBacklightButtons", LedRGBAbsInActionDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBNormalDefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, LedRGBTelemetry3DefaultColorIndexList, Hints["Button"].ToString(), Order++, 12, false, 6800, 6800, stPCLedBacklightButtonsControlBindingValue);
        }
        /// <summary>
        /// Public entry for the backlight default command. It delegates to
        /// PrivateBacklightButtonsTelemetrySelectionDefaultSettingsSet, which
        /// PrivateLedDefaultSettingsSet also calls directly on first run.
        /// </summary>
        public void PrivateLedBacklightButtonsTelemetrySelectionDefaultSettingsSet()
        {

            //Set Telemetry items to default color.
            PrivateBacklightButtonsTelemetrySelectionDefaultSettingsSet();
        }
        /// <summary>
        /// Adds the twenty entries for one button by calling the Normal, Telemetry1, Telemetry2,
        /// Telemetry3 and RevLed helpers in that order. Each helper adds four keys shaped Key + "_"
        /// + channel + group, e.g. "Button4_BlueTelemetry1". Calling this twice with the same Key
        /// therefore repeats TryAdd on keys that already exist.
        /// </summary>
        private void PrivateLedBacklightButtonsNewButtonSettingsAdd(PCLedControlBindingValueContainer Container, string Key, string Label, string xmlParentNode, int[] RGBColorNormal, int[] RGBColorTelemetry1, int[] RGBColorTelemetry2, int[] RGBColorTelemetry3, int[] RGBColorRevLed, int[] RGBColorRevLedFlash, string Hint, int Order, int Button, bool IsRevLedModeEnabled, float RpmDefault, float RpmFlashDefault, PCLedBacklightButtonsControlBindingValue NewLedBacklightButtonSetting)
        {

            //Set default LED colors
            PrivateLedBacklightButtonsNormalSettingsAdd(Container, Key, RGBColorNormal, xmlParentNode, Button, NewLedBacklightButtonSetting);
            // Each telemetry helper overwrites the class-level TelemetryItems, so after the three
            // calls it refers to this button's Telemetry3 list.
            PrivateLedBacklightButtonsTelemetry1SettingsAdd(Container, Key, RGBColorTelemetry1, xmlParentNode, Button, NewLedBacklightButtonSetting);
            PrivateLedBacklightButtonsTelemetry2SettingsAdd(Container, Key, RGBColorTelemetry2, xmlParentNode, Button, NewLedBacklightButtonSetting);
            PrivateLedBacklightButtonsTelemetry3SettingsAdd(Container, Key, RGBColorTelemetry3, xmlParentNode, Button, NewLedBacklightButtonSetting);

            // Of the RPM values, only RpmDefault is passed on here. It ends up on the button's red
            // RevLed entry as the value tied to the "RPMRaw" attribute.
            PrivateLedBacklightButtonsRevLedSettingsAdd(Container, Key, RGBColorRevLed, xmlParentNode, Button, RpmDefault, NewLedBacklightButtonSetting);

        }
        /// <summary>
        /// Adds the four Normal-group entries for one button. The color value and the LED index
        /// given to each constructor come from the same array element. For {15,0,15,12}, the red
        /// entry receives 15 in both positions and the brightness entry 12 in both. Order++ here
        /// increments the class field, not any caller's Order.
        /// </summary>
        private void PrivateLedBacklightButtonsNormalSettingsAdd(PCLedControlBindingValueContainer Container, string Key, int[] RGBColorNormal, string xmlParentNode, int button, PCLedBacklightButtonsControlBindingValue NewLedBacklightButtonSetting)
        {
            // Keys are built by suffixing rather than nesting, so "Button11" yields
            // "Button11_RedNormal". The same string is the dictionary key and is also passed twice
            // to the constructor.
            string KeyRGB = Key + "_RedNormal";
            string KeyRGBGreen = Key + "_GreenNormal";
            string KeyRGBBlue = Key + "_BlueNormal";
            string KeyRGBBrightness = Key + "_BrightnessNormal";

            // Indices 0 to 3 are read directly, so every array handed in needs at least four
            // elements.
            int RGBColorValueRed = RGBColorNormal[0];
            int RGBColorValueGreen = RGBColorNormal[1];
            int RGBColorValueBlue = RGBColorNormal[2];
            int RGBColorValueBrightness = RGBColorNormal[3];

            int LedIndexValueRed = RGBColorNormal[0];
            int LedIndexValueGreen = RGBColorNormal[1];
            int LedIndexValueBlue = RGBColorNormal[2];
            int LedIndexValueBrightness = RGBColorNormal[3];

            // Red LED color value
            _ = Container.TryAdd(KeyRGB, new PCLedBacklightButtonsControlBindingValue(LedIndexValueRed, typeof(int), RGBColorValueRed, KeyRGB, xmlParentNode, "Normal Red Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGB, button, null, Order++));

            // Green LED color value
            _ = Container.TryAdd(KeyRGBGreen, new PCLedBacklightButtonsControlBindingValue(LedIndexValueGreen, typeof(int), RGBColorValueGreen, KeyRGBGreen, xmlParentNode, "Normal Green Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBGreen, button, null, Order++));

            // Blue LED color value
            _ = Container.TryAdd(KeyRGBBlue, new PCLedBacklightButtonsControlBindingValue(LedIndexValueBlue, typeof(int), RGBColorValueBlue, KeyRGBBlue, xmlParentNode, "Normal Blue Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBlue, button, null, Order++));

            // Brightness LED color value
            _ = Container.TryAdd(KeyRGBBrightness, new PCLedBacklightButtonsControlBindingValue(LedIndexValueBrightness, typeof(int), RGBColorValueBrightness, KeyRGBBrightness, xmlParentNode, "Normal Brightness Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBrightness, button, null, Order++));
        }
        /// <summary>
        /// Adds the four RevLed-group entries for one button. Each also carries an XML attribute
        /// name and a float: red carries "RPMRaw" with the button's RPM default, green
        /// "RPMPercentage" with 0, blue "RevLedEnabled" with 0, and brightness a null name with 0.
        /// The RPM bound helpers near the end of the class read RevLedValue from the "_RedRevLed"
        /// and "_BlueRevLed" keys built here.
        /// </summary>
        private void PrivateLedBacklightButtonsRevLedSettingsAdd(PCLedControlBindingValueContainer Container, string Key, int[] RGBColorRevLed, string xmlParentNode, int button, float rpmDefault, PCLedBacklightButtonsControlBindingValue NewLedBacklightButtonSetting)
        {
            string KeyRGB = Key + "_RedRevLed";
            string KeyRGBGreen = Key + "_GreenRevLed";
            string KeyRGBBlue = Key + "_BlueRevLed";
            string KeyRGBBrightness = Key + "_BrightnessRevLed";

            int RGBColorValueRed = RGBColorRevLed[0];
            int RGBColorValueGreen = RGBColorRevLed[1];
            int RGBColorValueBlue = RGBColorRevLed[2];
            int RGBColorValueBrightness = RGBColorRevLed[3];

            // The green and brightness entries both take rpmValueGreen, so both start at 0.
            float rpmValueGreen = 0;
            int rpmValueBlue = 0;

            string xmlRPMRaw = "RPMRaw";
            string xmlRPMPercentage = "RPMPercentage";
            string xmlRevLedEnabled = "RevLedEnabled";

            // Red LED color value
            _ = Container.TryAdd(KeyRGB, new PCLedBacklightButtonsControlBindingValue(RGBColorValueRed, typeof(int), KeyRGB, xmlParentNode, xmlRPMRaw, rpmDefault, "REVLed Red Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGB, button, null, Order++));

            // Green LED color value
            _ = Container.TryAdd(KeyRGBGreen, new PCLedBacklightButtonsControlBindingValue(RGBColorValueGreen, typeof(int), KeyRGBGreen, xmlParentNode, xmlRPMPercentage, rpmValueGreen, "REVLed Green Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBGreen, button, null, Order++));

            // Blue LED color value
            _ = Container.TryAdd(KeyRGBBlue, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBlue, typeof(int), KeyRGBBlue, xmlParentNode, xmlRevLedEnabled, rpmValueBlue, "REVLed Blue Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBlue, button, null, Order++));

            // Brightness LED color value
            _ = Container.TryAdd(KeyRGBBrightness, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBrightness, typeof(int), KeyRGBBrightness, xmlParentNode, null, rpmValueGreen, "REVLed Brightness Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBrightness, button, null, Order++));
        }
        /// <summary>
        /// Builds the same four-key shape as the RevLed helper, but with the "RevLedFlash" suffix
        /// and flash attribute names. The red entry carries the flash RPM default, and the
        /// brightness entry carries "RevLedFlashIntervall" with 500.
        /// </summary>
        private void PrivateLedBacklightButtonsRevLedFlashSettingsAdd(PCLedControlBindingValueContainer Container, string Key, int[] RGBColorRevLedFlash, string xmlParentNode, int button, float rpmFlashDefault, PCLedBacklightButtonsControlBindingValue NewLedBacklightButtonSetting)
        {
            string KeyRGB = Key + "_RedRevLedFlash";
            string KeyRGBGreen = Key + "_GreenRevLedFlash";
            string KeyRGBBlue = Key + "_BlueRevLedFlash";
            string KeyRGBBrightness = Key + "_BrightnessRevLedFlash";

            int RGBColorValueRed = RGBColorRevLedFlash[0];
            int RGBColorValueGreen = RGBColorRevLedFlash[1];
            int RGBColorValueBlue = RGBColorRevLedFlash[2];
            int RGBColorValueBrightness = RGBColorRevLedFlash[3];

            float rpmValueGreen = 0;
            float rpmValueFlashIntervall = 500;
            int rpmValueBlue = 0;

            // Attribute names for the flash group pair with the float values above: raw flash RPM,
            // flash percentage, an enable flag and the interval.
            string xmlRPMRawFlash = "RPMRawFlash";
            string xmlRPMPercentageFlash = "RPMPercentageFlash";
            string xmlRevLedFlashEnabled = "RevLedFlashEnabled";
            string xmlRevLedFlashIntervall = "RevLedFlashIntervall";

            // Red LED color value
            _ = Container.TryAdd(KeyRGB, new PCLedBacklightButtonsControlBindingValue(RGBColorValueRed, typeof(int), KeyRGB, xmlParentNode, xmlRPMRawFlash, rpmFlashDefault, "REVLed Flash Red Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGB, button, null, Order++));

            // Green LED color value
            _ = Container.TryAdd(KeyRGBGreen, new PCLedBacklightButtonsControlBindingValue(RGBColorValueGreen, typeof(int), KeyRGBGreen, xmlParentNode, xmlRPMPercentageFlash, rpmValueGreen, "REVLed Flash Green Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBGreen, button, null, Order++));

            // Blue LED color value
            _ = Container.TryAdd(KeyRGBBlue, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBlue, typeof(int), KeyRGBBlue, xmlParentNode, xmlRevLedFlashEnabled, rpmValueBlue, "REVLed Flash Blue Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBlue, button, null, Order++));

            // Brightness LED color value
            _ = Container.TryAdd(KeyRGBBrightness, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBrightness, typeof(int), KeyRGBBrightness, xmlParentNode, xmlRevLedFlashIntervall, rpmValueFlashIntervall, "REVLed Flash Brightness Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBrightness, button, null, Order++));
        }
        /// <summary>
        /// Creates a fresh 23-item selection list, ids 0 to 22, for this button's first telemetry
        /// slot, and adds four entries that all reference it. Item 0 is the non-editable "--
        /// Disabled --" placeholder with zero brightness. Items 1 to 15 are editable conditions,
        /// each naming in Requirement the telemetry field it needs. Items 16 to 22 are flags, and
        /// 16 is the only multi-color one.
        /// </summary>
        private void PrivateLedBacklightButtonsTelemetry1SettingsAdd(PCLedControlBindingValueContainer Container, string Key, int[] RGBColorTelemetry1, string xmlParentNode, int button, PCLedBacklightButtonsControlBindingValue NewLedBacklightButtonSetting)
        {
            // A new collection per call gives each button and slot its own TelemetryItem objects.
            // Changing availability on one list leaves the others untouched.
            ObservableCollection<TelemetryItem> telemetryItems = new ObservableCollection<TelemetryItem>
            {
              new TelemetryItem
              {
                  // An item's position in the collection equals its Id.
                  // LedBacklightButtonsTelemetrySupportUpdate relies on this when it treats
                  // position 0 as the disabled entry and position 16 as the all-flags entry.
                  Id = 0,
                  Name = "-- Disabled --",
                  Requirement = new[] { "None" },
                  Editable = false,
                  Red = 0,
                  Green = 0,
                  Blue = 0,
                  Brightness = 0,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 1,
                  Name = "Wheel Spin",
                  Requirement = new[] { "WheelAngularSpeed" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 2,
                  Name = "Wheel Lock",
                  Requirement = new[] { "WheelAngularSpeed" },
                  Editable = true,
                  Red = 0,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 3,
                  Name = "Pitlane",
                  Requirement = new[] { "IsInPit" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 4,
                  Name = "Pit Limiter",
                  Requirement = new[] { "IsPitLimiterOn" },
                  Editable = true,
                  Red = 15,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 5,
                  Name = "Anti-Lock Brakes",
                  Requirement = new[] { "IsAbsInAction" },
                  Editable = true,
                  Red = 0,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 6,
                  Name = "Traction Control",
                  Requirement = new[] { "IsTcInAction" },
                  Editable = true,
                  Red = 15,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 7,
                  Name = "DRS Allowed",
                  Requirement = new[] { "IsDrsAllowed" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 8,
                  Name = "DRS Active",
                  Requirement = new[] { "IsDrsInAction" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 9,
                  Name = "P2P Available",
                  Requirement = new[] { "IsP2PAvailable" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 10,
                  Name = "P2P Active",
                  Requirement = new[] { "IsP2PActive" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 11,
                  Name = "Lights On",
                  Requirement = new[] { "IsLightsOn" },
                  Editable = true,
                  Red = 0,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 12,
                  Name = "Rain Lights",
                  Requirement = new[] { "IsRainLights" },
                  Editable = true,
                  Red = 15,
                  Green = 9,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 13,
                  Name = "Flashing Lights",
                  Requirement = new[] { "IsFlashinglights" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 14,
                  Name = "Indicator Left",
                  Requirement = new[] { "IsDirectionLightsLeft" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 15,
                  Name = "Indicator Right",
                  Requirement = new[] { "IsDirectionLightsRight" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 16,
                  Name = "-- All Flags --",
                  Requirement = new[] { "Flags" },
                  Editable = false,
                  Red = 0,
                  Green = 0,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = true
              },
              new TelemetryItem
              {
                  Id = 17,
                  Name = "Red Flag",
                  Requirement = new[] { "IsFlagRed" },
                  Editable = false,
                  Red = 15,
                  Green = 0,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 18,
                  Name = "Yellow Flag",
                  Requirement = new[] { "IsFlagYellow" },
                  Editable = false,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 19,
                  Name = "Blue Flag",
                  Requirement = new[] { "IsFlagBlue" },
                  Editable = false,
                  Red = 0,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 20,
                  Name = "Green Flag",
                  Requirement = new[] { "IsFlagGreen" },
                  Editable = false,
                  Red = 0,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 21,
                  Name = "White Flag",
                  Requirement = new[] { "IsFlagWhite" },
                  Editable = false,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 22,
                  Name = "Orange Flag",
                  Requirement = new[] { "IsFlagOrange" },
                  Editable = false,
                  Red = 15,
                  Green = 06,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              }
            };
            // The class-level property is overwritten on every call, so only the most recent
            // helper's list stays reachable through it. The four entries below receive this same
            // list through the property.
            TelemetryItems = telemetryItems;

            string KeyRGB = Key + "_RedTelemetry1";
            string KeyRGBGreen = Key + "_GreenTelemetry1";
            string KeyRGBBlue = Key + "_BlueTelemetry1";
            string KeyRGBBrightness = Key + "_BrightnessTelemetry1";

            // Display names embed the key, e.g. "Telemetry Button5 Red Value". They are identical
            // across a button's three telemetry slots.
            string valueRedName = "Telemetry " + Key + " Red Value";
            string valueGreenName = "Telemetry " + Key + " Green Value";
            string valueBlueName = "Telemetry " + Key + " Blue Value";
            string valueBrightnessName = "Telemetry " + Key + " Brightness Value";
            // Selection index 0 points at the "-- Disabled --" item, so every slot starts with
            // nothing selected.
            int telemetryIndexDefaultValue = 0;
            // Only the red entry receives this XML entry name. Green, blue and brightness pass
            // null in that position.
            string telemetryIndexXmlEntry = "Telemetry1";

            int RGBColorValueRed = RGBColorTelemetry1[0];
            int RGBColorValueGreen = RGBColorTelemetry1[1];
            int RGBColorValueBlue = RGBColorTelemetry1[2];
            int RGBColorValueBrightness = RGBColorTelemetry1[3];


            // Red LED color value
            _ = Container.TryAdd(KeyRGB, new PCLedBacklightButtonsControlBindingValue(RGBColorValueRed, typeof(int), TelemetryItems, telemetryIndexXmlEntry, telemetryIndexDefaultValue, KeyRGB, xmlParentNode, valueRedName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGB, button, null, Order++));

            // Green LED color value
            _ = Container.TryAdd(KeyRGBGreen, new PCLedBacklightButtonsControlBindingValue(RGBColorValueGreen, typeof(int), TelemetryItems, null, telemetryIndexDefaultValue, KeyRGBGreen, xmlParentNode, valueGreenName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBGreen, button, null, Order++));

            // Blue LED color value
            _ = Container.TryAdd(KeyRGBBlue, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBlue, typeof(int), TelemetryItems, null, telemetryIndexDefaultValue, KeyRGBBlue, xmlParentNode, valueBlueName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBlue, button, null, Order++));

            // Brightness LED color value
            _ = Container.TryAdd(KeyRGBBrightness, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBrightness, typeof(int), TelemetryItems, null, telemetryIndexDefaultValue, KeyRGBBrightness, xmlParentNode, valueBrightnessName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBrightness, button, null, Order++));

        }
        /// <summary>
        /// Same construction as the Telemetry1 helper, with "Telemetry2" suffixes and XML entry
        /// name. It builds its own 23-item list, so the items are distinct objects with identical
        /// starting values.
        /// </summary>
        private void PrivateLedBacklightButtonsTelemetry2SettingsAdd(PCLedControlBindingValueContainer Container, string Key, int[] RGBColorTelemetry2, string xmlParentNode, int button, PCLedBacklightButtonsControlBindingValue NewLedBacklightButtonSetting)
        {
            // Any change to this item table has to be repeated in all three telemetry helpers.
            // Each declares its own copy, and LedBacklightButtonsTelemetrySupportUpdate reads
            // positions 0 to 22 of whichever list an entry holds.
            ObservableCollection<TelemetryItem> telemetryItems = new ObservableCollection<TelemetryItem>
            {
              new TelemetryItem
              {
                  Id = 0,
                  Name = "-- Disabled --",
                  Requirement = new[] { "None" },
                  Editable = false,
                  Red = 0,
                  Green = 0,
                  Blue = 0,
                  Brightness = 0,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 1,
                  Name = "Wheel Spin",
                  Requirement = new[] { "WheelAngularSpeed" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 2,
                  Name = "Wheel Lock",
                  Requirement = new[] { "WheelAngularSpeed" },
                  Editable = true,
                  Red = 0,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 3,
                  Name = "Pitlane",
                  Requirement = new[] { "IsInPit" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 4,
                  Name = "Pit Limiter",
                  Requirement = new[] { "IsPitLimiterOn" },
                  Editable = true,
                  Red = 15,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 5,
                  Name = "Anti-Lock Brakes",
                  Requirement = new[] { "IsAbsInAction" },
                  Editable = true,
                  Red = 0,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 6,
                  Name = "Traction Control",
                  Requirement = new[] { "IsTcInAction" },
                  Editable = true,
                  Red = 15,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 7,
                  Name = "DRS Allowed",
                  Requirement = new[] { "IsDrsAllowed" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 8,
                  Name = "DRS Active",
                  Requirement = new[] { "IsDrsInAction" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 9,
                  Name = "P2P Available",
                  Requirement = new[] { "IsP2PAvailable" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 10,
                  Name = "P2P Active",
                  Requirement = new[] { "IsP2PActive" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 11,
                  Name = "Lights On",
                  Requirement = new[] { "IsLightsOn" },
                  Editable = true,
                  Red = 0,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 12,
                  Name = "Rain Lights",
                  Requirement = new[] { "IsRainLights" },
                  Editable = true,
                  Red = 15,
                  Green = 9,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 13,
                  Name = "Flashing Lights",
                  Requirement = new[] { "IsFlashinglights" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 14,
                  Name = "Indicator Left",
                  Requirement = new[] { "IsDirectionLightsLeft" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 15,
                  Name = "Indicator Right",
                  Requirement = new[] { "IsDirectionLightsRight" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 16,
                  Name = "-- All Flags --",
                  Requirement = new[] { "Flags" },
                  Editable = false,
                  Red = 0,
                  Green = 0,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = true
              },
              new TelemetryItem
              {
                  Id = 17,
                  Name = "Red Flag",
                  Requirement = new[] { "IsFlagRed" },
                  Editable = false,
                  Red = 15,
                  Green = 0,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 18,
                  Name = "Yellow Flag",
                  Requirement = new[] { "IsFlagYellow" },
                  Editable = false,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 19,
                  Name = "Blue Flag",
                  Requirement = new[] { "IsFlagBlue" },
                  Editable = false,
                  Red = 0,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 20,
                  Name = "Green Flag",
                  Requirement = new[] { "IsFlagGreen" },
                  Editable = false,
                  Red = 0,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 21,
                  Name = "White Flag",
                  Requirement = new[] { "IsFlagWhite" },
                  Editable = false,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 22,
                  Name = "Orange Flag",
                  Requirement = new[] { "IsFlagOrange" },
                  Editable = false,
                  Red = 15,
                  Green = 06,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              }
            };
            // As in the Telemetry1 helper, this replaces the class-level TelemetryItems with this
            // slot's new list.
            TelemetryItems = telemetryItems;

            string KeyRGB = Key + "_RedTelemetry2";
            string KeyRGBGreen = Key + "_GreenTelemetry2";
            string KeyRGBBlue = Key + "_BlueTelemetry2";
            string KeyRGBBrightness = Key + "_BrightnessTelemetry2";

            string valueRedName = "Telemetry " + Key + " Red Value";
            string valueGreenName = "Telemetry " + Key + " Green Value";
            string valueBlueName = "Telemetry " + Key + " Blue Value";
            string valueBrightnessName = "Telemetry " + Key + " Brightness Value";
            int telemetryIndexDefaultValue = 0;
            string telemetryIndexXmlEntry = "Telemetry2";

            int RGBColorValueRed = RGBColorTelemetry2[0];
            int RGBColorValueGreen = RGBColorTelemetry2[1];
            int RGBColorValueBlue = RGBColorTelemetry2[2];
            int RGBColorValueBrightness = RGBColorTelemetry2[3];

            // Red LED color value
            _ = Container.TryAdd(KeyRGB, new PCLedBacklightButtonsControlBindingValue(RGBColorValueRed, typeof(int), TelemetryItems, telemetryIndexXmlEntry, telemetryIndexDefaultValue, KeyRGB, xmlParentNode, valueRedName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGB, button, null, Order++));

            // Green LED color value
            _ = Container.TryAdd(KeyRGBGreen, new PCLedBacklightButtonsControlBindingValue(RGBColorValueGreen, typeof(int), TelemetryItems, null, telemetryIndexDefaultValue, KeyRGBGreen, xmlParentNode, valueGreenName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBGreen, button, null, Order++));

            // Blue LED color value
            _ = Container.TryAdd(KeyRGBBlue, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBlue, typeof(int), TelemetryItems, null, telemetryIndexDefaultValue, KeyRGBBlue, xmlParentNode, valueBlueName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBlue, button, null, Order++));

            // Brightness LED color value
            _ = Container.TryAdd(KeyRGBBrightness, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBrightness, typeof(int), TelemetryItems, null, telemetryIndexDefaultValue, KeyRGBBrightness, xmlParentNode, valueBrightnessName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBrightness, button, null, Order++));
        }
        /// <summary>
        /// Third telemetry slot, identical to the other two apart from the "Telemetry3" suffixes
        /// and XML entry name.
        /// </summary>
        private void PrivateLedBacklightButtonsTelemetry3SettingsAdd(PCLedControlBindingValueContainer Container, string Key, int[] RGBColorTelemetry3, string xmlParentNode, int button, PCLedBacklightButtonsControlBindingValue NewLedBacklightButtonSetting)
        {
            ObservableCollection<TelemetryItem> telemetryItems = new ObservableCollection<TelemetryItem>
            {
              new TelemetryItem
              {
                  Id = 0,
                  Name = "-- Disabled --",
                  Requirement = new[] { "None" },
                  Editable = false,
                  Red = 0,
                  Green = 0,
                  Blue = 0,
                  Brightness = 0,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 1,
                  Name = "Wheel Spin",
                  Requirement = new[] { "WheelAngularSpeed" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 2,
                  Name = "Wheel Lock",
                  Requirement = new[] { "WheelAngularSpeed" },
                  Editable = true,
                  Red = 0,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 3,
                  Name = "Pitlane",
                  Requirement = new[] { "IsInPit" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 4,
                  Name = "Pit Limiter",
                  Requirement = new[] { "IsPitLimiterOn" },
                  Editable = true,
                  Red = 15,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 5,
                  Name = "Anti-Lock Brakes",
                  Requirement = new[] { "IsAbsInAction" },
                  Editable = true,
                  Red = 0,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 6,
                  Name = "Traction Control",
                  Requirement = new[] { "IsTcInAction" },
                  Editable = true,
                  Red = 15,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 7,
                  Name = "DRS Allowed",
                  Requirement = new[] { "IsDrsAllowed" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 8,
                  Name = "DRS Active",
                  Requirement = new[] { "IsDrsInAction" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 9,
                  Name = "P2P Available",
                  Requirement = new[] { "IsP2PAvailable" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 10,
                  Name = "P2P Active",
                  Requirement = new[] { "IsP2PActive" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 11,
                  Name = "Lights On",
                  Requirement = new[] { "IsLightsOn" },
                  Editable = true,
                  Red = 0,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 12,
                  Name = "Rain Lights",
                  Requirement = new[] { "IsRainLights" },
                  Editable = true,
                  Red = 15,
                  Green = 9,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 13,
                  Name = "Flashing Lights",
                  Requirement = new[] { "IsFlashinglights" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 14,
                  Name = "Indicator Left",
                  Requirement = new[] { "IsDirectionLightsLeft" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 15,
                  Name = "Indicator Right",
                  Requirement = new[] { "IsDirectionLightsRight" },
                  Editable = true,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = false,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 16,
                  Name = "-- All Flags --",
                  Requirement = new[] { "Flags" },
                  Editable = false,
                  Red = 0,
                  Green = 0,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = true
              },
              new TelemetryItem
              {
                  Id = 17,
                  Name = "Red Flag",
                  Requirement = new[] { "IsFlagRed" },
                  Editable = false,
                  Red = 15,
                  Green = 0,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 18,
                  Name = "Yellow Flag",
                  Requirement = new[] { "IsFlagYellow" },
                  Editable = false,
                  Red = 15,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 19,
                  Name = "Blue Flag",
                  Requirement = new[] { "IsFlagBlue" },
                  Editable = false,
                  Red = 0,
                  Green = 0,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 20,
                  Name = "Green Flag",
                  Requirement = new[] { "IsFlagGreen" },
                  Editable = false,
                  Red = 0,
                  Green = 15,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 21,
                  Name = "White Flag",
                  Requirement = new[] { "IsFlagWhite" },
                  Editable = false,
                  Red = 15,
                  Green = 15,
                  Blue = 15,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              },
              new TelemetryItem
              {
                  Id = 22,
                  Name = "Orange Flag",
                  Requirement = new[] { "IsFlagOrange" },
                  Editable = false,
                  Red = 15,
                  Green = 06,
                  Blue = 0,
                  Brightness = 12,
                  IsOnTelemetryList = true,
                  IsTelemetryAvailable = true,
                  IsFlag = true,
                  IsMultiColor = false
              }
            };
            // Button12's Telemetry3 call is the last one made during initialization. This
            // assignment therefore decides which list LedBacklightButtonsTelemetrySupportUpdate
            // later writes through TelemetryItems.
            TelemetryItems = telemetryItems;

            string KeyRGB = Key + "_RedTelemetry3";
            string KeyRGBGreen = Key + "_GreenTelemetry3";
            string KeyRGBBlue = Key + "_BlueTelemetry3";
            string KeyRGBBrightness = Key + "_BrightnessTelemetry3";

            string valueRedName = "Telemetry " + Key + " Red Value";
            string valueGreenName = "Telemetry " + Key + " Green Value";
            string valueBlueName = "Telemetry " + Key + " Blue Value";
            string valueBrightnessName = "Telemetry " + Key + " Brightness Value";
            int telemetryIndexDefaultValue = 0;
            string telemetryIndexXmlEntry = "Telemetry3";

            int RGBColorValueRed = RGBColorTelemetry3[0];
            int RGBColorValueGreen = RGBColorTelemetry3[1];
            int RGBColorValueBlue = RGBColorTelemetry3[2];
            int RGBColorValueBrightness = RGBColorTelemetry3[3];


            // Red LED color value
            _ = Container.TryAdd(KeyRGB, new PCLedBacklightButtonsControlBindingValue(RGBColorValueRed, typeof(int), TelemetryItems, telemetryIndexXmlEntry, telemetryIndexDefaultValue, KeyRGB, xmlParentNode, valueRedName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGB, button, null, Order++));

            // Green LED color value
            _ = Container.TryAdd(KeyRGBGreen, new PCLedBacklightButtonsControlBindingValue(RGBColorValueGreen, typeof(int), TelemetryItems, null, telemetryIndexDefaultValue, KeyRGBGreen, xmlParentNode, valueGreenName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBGreen, button, null, Order++));

            // Blue LED color value
            _ = Container.TryAdd(KeyRGBBlue, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBlue, typeof(int), TelemetryItems, null, telemetryIndexDefaultValue, KeyRGBBlue, xmlParentNode, valueBlueName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBlue, button, null, Order++));

            // Brightness LED color value
            _ = Container.TryAdd(KeyRGBBrightness, new PCLedBacklightButtonsControlBindingValue(RGBColorValueBrightness, typeof(int), TelemetryItems, null, telemetryIndexDefaultValue, KeyRGBBrightness, xmlParentNode, valueBrightnessName, CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBrightness, button, null, Order++));
        }
        /// <summary>
        /// Builds a Pressed group of four entries as plain ControlBindingValue objects rather than
        /// the backlight-button subtype. Loops here that filter with "as
        /// PCLedBacklightButtonsControlBindingValue" or an "is" test pass over such entries.
        /// Order++ again uses the class field.
        /// </summary>
        private void PrivateLedBacklightButtonsPressedSettingsAdd(PCLedControlBindingValueContainer Container, string Key, int[] RGBColorPressed, string xmlParentNode, int button, PCLedBacklightButtonsControlBindingValue NewLedBacklightButtonSetting)
        {
            string KeyRGB = Key + "_RedPressed";
            string KeyRGBGreen = Key + "_GreenPressed";
            string KeyRGBBlue = Key + "_BluePressed";
            string KeyRGBBrightness = Key + "_BrightnessPressed";

            int[] LedRGBPressedColorValue;

            LedRGBPressedColorValue = RGBColorPressed;

            int RGBColorValueRed = LedRGBPressedColorValue[0];
            int RGBColorValueGreen = LedRGBPressedColorValue[1];
            int RGBColorValueBlue = LedRGBPressedColorValue[2];
            int RGBColorValueBrightness = LedRGBPressedColorValue[3];

            // Red LED color value
            _ = Container.TryAdd(KeyRGB, new ControlBindingValue(RGBColorValueRed, typeof(int), KeyRGB, xmlParentNode, "Pressed Red Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGB, null, Order++));

            // Green LED color value
            _ = Container.TryAdd(KeyRGBGreen, new ControlBindingValue(RGBColorValueGreen, typeof(int), KeyRGBGreen, xmlParentNode, "Pressed Green Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBGreen, null, Order++));

            // Blue LED color value
            _ = Container.TryAdd(KeyRGBBlue, new ControlBindingValue(RGBColorValueBlue, typeof(int), KeyRGBBlue, xmlParentNode, "Pressed Blue Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBlue, null, Order++));

            // Brightness LED color value
            _ = Container.TryAdd(KeyRGBBrightness, new ControlBindingValue(RGBColorValueBrightness, typeof(int), KeyRGBBrightness, xmlParentNode, "Pressed Brightness Value", CBVDisplayType.LED_BACKLIGHTBUTTONS, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", KeyRGBBrightness, null, Order++));
        }
        /// <summary>
        /// Creates the aggregate entry for the whole button set under XML parent
        /// "LedBacklightSettings". The per-channel entries use a different parent,
        /// "LedBacklightButtons".
        /// </summary>
        private PCLedBacklightButtonsControlBindingValue PrivateLedBacklightButtonsNewButtonSettingsCreate2(string Key, string Label, string Hint, int Order)
        {
            return new PCLedBacklightButtonsControlBindingValue(Key, Label, "LedBacklightSettings", Hint, "SOFTWARE\\Endor\\PodiumSuite\\Led\\BacklightButtons", Order);
        }
        /// <summary>
        /// Class-level item list exposed for binding. Each telemetry helper assigns it, and
        /// LedBacklightButtonsTelemetrySupportUpdate reads it by position.
        /// </summary>
        public ObservableCollection<TelemetryItem> TelemetryItems { get; set; }
        /// <summary>
        /// Applies each backlight-button entry's default colors. The toggle and RPM entries keep
        /// their values, because they are not of the backlight-button subtype.
        /// </summary>
        public void PrivateBacklightButtonsTelemetrySelectionDefaultSettingsSet()
        {
            foreach (var telemetryItem in ItemSettingsBacklightButtons)
            {
                // The cast to ControlBindingValue followed by "as" yields null for the plain
                // toggle and RPM entries, so only backlight-button entries reach
                // LedDefaultColorApply.
                PCLedBacklightButtonsControlBindingValue backlightButtonsControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedBacklightButtonsControlBindingValue;
                if (backlightButtonsControlBindingValue != null)
                {
                    backlightButtonsControlBindingValue.LedDefaultColorApply();
                }
            }
        }
        //------------------------------------------------------------------------------------------
        //                        TAB BacklightButtons END
        //------------------------------------------------------------------------------------------
        public int BacklightButtonsTelemetryItemIdPrio0
        {
            // Scans entries in the container's enumeration order. It returns the XmlAttributeValue
            // of the first entry whose XmlAttribute is "Telemetry1", or 0 when no entry matches.
            get
            {
                int id = 0;
                foreach (var telemetryItem in ItemSettingsBacklightButtons)
                {
                    if (telemetryItem.Value is PCLedBacklightButtonsControlBindingValue backlightButtonsControlBindingValue)
                    {
                        if (backlightButtonsControlBindingValue.XmlAttribute == "Telemetry1")
                        {
                            return backlightButtonsControlBindingValue.XmlAttributeValue;
                        }
                    }
                }
                return id;
            }

            // The setter discards the assigned value and only raises a change notification, which
            // makes bindings read the computed getter again.
            set
            {
                OnPropertyChanged("BacklightButtonsTelemetryItemIdPrio0");
            }
        }
        /// <summary>
        /// Builds a twelve-slot list, one slot per button. Each slot takes the XmlAttributeValue of
        /// the entry whose XmlAttribute is "Telemetry1" and whose XmlKey contains "RedTelemetry1".
        /// Slots for buttons with no match stay 0. The list is rebuilt on every read.
        /// </summary>
        public List<int> BacklightButtonsTelemetryItemIdListPrio1
        {
            get
            {
                // new int[12] supplies twelve zeros, so the list has Count 12 from the start and
                // can be written by index.
                var backlightButtonsTelemetryItemIdListPrio1 = new List<int>(new int[12]);

                foreach (var telemetryItem in ItemSettingsBacklightButtons)
                {
                    if (telemetryItem.Value is PCLedBacklightButtonsControlBindingValue backlightButtonsControlBindingValue)
                    {
                        if (backlightButtonsControlBindingValue.XmlAttribute == "Telemetry1")
                        {
                            if (backlightButtonsControlBindingValue.XmlKey.Contains("RedTelemetry1"))
                            {
                                // Button numbers 1 to 12 map to slots 0 to 11. An entry with
                                // Button 3 and XmlAttributeValue 5 sets slot 2 to 5.
                                int x = backlightButtonsControlBindingValue.Button - 1;
                                int y = backlightButtonsControlBindingValue.XmlAttributeValue;
                                backlightButtonsTelemetryItemIdListPrio1[x] = y;
                            }
                        }
                    }
                }
                return backlightButtonsTelemetryItemIdListPrio1;
            }
        }
        /// <summary>
        /// Same as the Prio1 list, but matches XmlAttribute "Telemetry2" and keys containing
        /// "RedTelemetry2".
        /// </summary>
        public List<int> BacklightButtonsTelemetryItemIdListPrio2
        {
            get
            {
                var backlightButtonsTelemetryItemIdListPrio2 = new List<int>(new int[12]);

                foreach (var telemetryItem in ItemSettingsBacklightButtons)
                {
                    if (telemetryItem.Value is PCLedBacklightButtonsControlBindingValue backlightButtonsControlBindingValue)
                    {
                        if (backlightButtonsControlBindingValue.XmlAttribute == "Telemetry2")
                        {
                            if (backlightButtonsControlBindingValue.XmlKey.Contains("RedTelemetry2"))
                            {
                                int x = backlightButtonsControlBindingValue.Button - 1;
                                int y = backlightButtonsControlBindingValue.XmlAttributeValue;
                                backlightButtonsTelemetryItemIdListPrio2[x] = y;
                            }
                        }
                    }
                }

                return backlightButtonsTelemetryItemIdListPrio2;
            }
        }
        /// <summary>
        /// Same as the Prio1 list, but matches XmlAttribute "Telemetry3" and keys containing
        /// "RedTelemetry3".
        /// </summary>
        public List<int> BacklightButtonsTelemetryItemIdListPrio3
        {
            get
            {
                var backlightButtonsTelemetryItemIdListPrio3 = new List<int>(new int[12]);

                foreach (var telemetryItem in ItemSettingsBacklightButtons)
                {
                    if (telemetryItem.Value is PCLedBacklightButtonsControlBindingValue backlightButtonsControlBindingValue)
                    {
                        if (backlightButtonsControlBindingValue.XmlAttribute == "Telemetry3")
                        {
                            if (backlightButtonsControlBindingValue.XmlKey.Contains("RedTelemetry3"))
                            {
                                int x = backlightButtonsControlBindingValue.Button - 1;
                                int y = backlightButtonsControlBindingValue.XmlAttributeValue;
                                backlightButtonsTelemetryItemIdListPrio3[x] = y;
                            }
                        }
                    }
                }
                return backlightButtonsTelemetryItemIdListPrio3;
            }
        }
        /// <summary>
        /// Marks which of the 23 selectable telemetry items each backlight entry can use for the
        /// given game. With a negative MajorId, or a game the config does not know, liGameTelemetry
        /// stays null. The inner check then skips every item and leaves earlier availability as it
        /// was.
        /// </summary>
        public void LedBacklightButtonsTelemetrySupportUpdate(int MajorId, int MinorId)
        {
            List<string> liGameTelemetry = null;

            if (MajorId >= 0)
            {
                liGameTelemetry = PrivateGetGameTelemetryList(MajorId, MinorId);
            }

            foreach (var telemetryItem in ItemSettingsBacklightButtons)
            {
                bool available = true;
                string key = telemetryItem.Key;
                // Matches the aggregate "Button" entry and every per-button key such as
                // "Button3_RedNormal". The toggle and RPM keys are upper case, and String.Contains
                // is case-sensitive, so "LED_BACKLIGHT_BUTTONS_ENABLED" does not match.
                if (key.Contains("Button"))
                {
                    PCLedBacklightButtonsControlBindingValue stPCLedBacklightButtonsControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedBacklightButtonsControlBindingValue;
                    // The bound 23 matches the 23 items each telemetry helper puts in its list,
                    // ids 0 to 22, and the value of the TelemtryListMax field.
                    for (int i = 0; i < 23; i++)
                    {
                        // When either the entry's list or the game list is missing, this item is
                        // left as it was.
                        if (stPCLedBacklightButtonsControlBindingValue.TelemetryItems != null && liGameTelemetry != null)
                        {
                            // Reset for each item so that a missing requirement found for one item
                            // does not carry over to the next.
                            available = true;
                            // An item is available only if every string in its Requirement appears
                            // in the game's list, compared with OrdinalIgnoreCase; "Wheel Spin",
                            // for example, needs "WheelAngularSpeed". Unlike the flag and rev
                            // updates, this loop does not stop at the first miss.
                            foreach (string RequireTelemetry in stPCLedBacklightButtonsControlBindingValue.TelemetryItems[i].Requirement)
                            {
                                // An exception thrown during the lookup is swallowed and leaves
                                // available as it stood before that requirement.
                                try
                                {
                                    if (liGameTelemetry.FindIndex(x => x.Equals(RequireTelemetry, StringComparison.OrdinalIgnoreCase)) == -1)
                                    {
                                        available = false;

                                        // Item 0 ("-- Disabled --", Requirement "None") is forced
                                        // back to available whenever its requirement is not found,
                                        // so the user can always choose no telemetry.
                                        if (i == 0) //Always display the first item in the list ("Disable")
                                        {
                                            available = true;
                                        }
                                        // The "all flags" item is hidden for games without flag telemetry:
                                        if (i == 16)
                                        {
                                            // For item 16 ("-- All Flags --", Requirement
                                            // "Flags"), a missing requirement does not decide
                                            // alone. The item is hidden for the nine listed
                                            // MajorId/MinorId pairs, such as 0/0 or 14/0, and
                                            // stays available for every other game. If the game
                                            // list contains "Flags", this branch is never reached
                                            // and the item stays available.
                                            if (
                                                MajorId == 0 && MinorId == 0 ||
                                                (MajorId == 1 && MinorId == 0) ||
                                                (MajorId == 2 && MinorId == 1) ||
                                                (MajorId == 6 && MinorId == 0) ||
                                                (MajorId == 11 && MinorId == 0) ||
                                                (MajorId == 14 && MinorId == 0) ||
                                                (MajorId == 15 && MinorId == 0) ||
                                                (MajorId == 16 && MinorId == 0) ||
                                                (MajorId == 17 && MinorId == 0)
                                                )
                                            {
                                                available = false;
                                            }
                                            else
                                            {
                                                available = true;
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                            // Availability is written to the entry's own list, to the same entry
                            // fetched again by key, and to the class-level TelemetryItems at the
                            // same index. Only the class-level list also has IsOnTelemetryList
                            // set, so that flag changes on that list alone.
                            stPCLedBacklightButtonsControlBindingValue.TelemetryItems[i].IsTelemetryAvailable = available;
                            ItemSettingsBacklightButtons[key].TelemetryItems[i].IsTelemetryAvailable = available;
                            TelemetryItems[i].IsTelemetryAvailable = available;
                            TelemetryItems[i].IsOnTelemetryList = available;
                        }
                    }
                }
            }
        }
        //------------------------------------------------------------------------------------------
        //                        TAB FLAG LEDS BUTTONS
        //------------------------------------------------------------------------------------------
        public static PCLedControlBindingValueContainer ItemSettingsLedFlags = new PCLedControlBindingValueContainer("LedFlags");

        /// <summary>
        /// Separate static container for the flag-LED behavior view. The ViewFlagLedsBehavior
        /// setter replaces it and notifies through Instance.
        /// </summary>
        private static PCControlBindingValueContainer m_ViewFlagLedsBehavior = new PCControlBindingValueContainer("FlagLeds");
        public static PCControlBindingValueContainer ViewFlagLedsBehavior
        {
            get { return m_ViewFlagLedsBehavior; }
            set
            {
                m_ViewFlagLedsBehavior = value;
                // A static property has no this, so notification goes through Instance. Instance
                // is declared further down and stays null until static initialization reaches it,
                // so this setter must not run during static initialization.
                Instance.OnPropertyChanged("ViewFlagLedsBehavior");
            }
        }


        private ICommand m_CheckBoxLedFlagsEnabled;
        public ICommand CheckBoxLedFlagsEnabled
        {
            get { return m_CheckBoxLedFlagsEnabled; }
            set { m_CheckBoxLedFlagsEnabled = value; }
        }


        private ICommand m_ButtonLedFlagsDefaultClicked;
        /// <summary>
        /// Lazily creates a relay that reapplies default colors to every flag entry. Its
        /// can-execute predicate always returns true.
        /// </summary>
        public ICommand CommanButtonLedFlagsDefaultClicked
        {
            get
            {
                if (m_ButtonLedFlagsDefaultClicked == null)
                {
                    m_ButtonLedFlagsDefaultClicked = new PCUiCommandRelay(param => this.PrivateLedFlagsTelemetrySelectionDefaultSettingsSet(), param => true);
                }
                return m_ButtonLedFlagsDefaultClicked;
            }
        }

        /// <summary>
        /// Populates ItemSettingsLedFlags with sixteen rev-and-flag entries, numbered 0 to 15
        /// through iOrder, followed by an enable toggle and a brightness percentage. Each entry
        /// gets nine default LED color indices, a hint looked up by key, and the telemetry names it
        /// requires.
        /// </summary>
        private void PrivateLedFlagsInitialize(int MajorId, int MinorId)
        {
            // Hints come from the last merged dictionary of the application resources. A missing
            // key makes the indexer return null and the following ToString throw, so every hint
            // key used below must exist there.
            ResourceDictionary Hints = Application.Current.Resources.MergedDictionaries[Application.Current.Resources.MergedDictionaries.Count - 1];
            // iOrder is local, so flag entries are numbered independently of the class-level Order
            // field that the rev and backlight code shares.
            int iOrder = 0;
            PCLedRevAndFlagControlBindingValue stPCLedRevAndFlagControlBindingValue;

            // Requirement arrays list the telemetry names a game must provide.
            // LedFlagTelemetryTelemetrySupportUpdate marks the entry unavailable when any of them
            // is missing.
            string[] liTelemeteryItemIndexRequired = new[] { "IsInPit" };
            // After the label come nine color indices, one per LED, then the hint, an availability
            // flag, the order, a disabled-by-default flag and the requirement list. Pitlane uses 1
            // on LEDs 1, 2, 4 and 5 and 0 on the rest.
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsInPit", "Pitlane", 1, 1, 0, 1, 1, 0, 0, 0, 0, Hints["HintPitLane2"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsInPit"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsPitLimiterOn" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsPitLimiterOn", "Pit Limiter", 3, 3, 0, 3, 3, 0, 0, 0, 0, Hints["HintPitLimiter1"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsPitLimiterOn"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "WheelAngularSpeed" };
            // Wheel Spin and Wheel Lock both require "WheelAngularSpeed", so one game capability
            // makes both available or both unavailable.
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("WheelSpin", "Wheel Spin", 7, 7, 7, 7, 7, 7, 0, 0, 0, Hints["HintWheelSpin1"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["WheelSpin"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "WheelAngularSpeed" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("WheelLock", "Wheel Lock", 6, 6, 6, 6, 6, 6, 0, 0, 0, Hints["HintWheelLock1"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["WheelLock"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsTcInAction" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsTcInAction", "Traction Control", 3, 3, 0, 3, 3, 0, 0, 0, 0, Hints["HintLedFlagsTC"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsTcInAction"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsAbsInAction" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsAbsInAction", "Anti-Lock Brakes", 3, 3, 0, 3, 3, 0, 0, 0, 0, Hints["HintLedFlagsABS"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsAbsInAction"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsDrsAllowed" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsDrsAllowed", "DRS Allowed", 3, 3, 0, 3, 3, 0, 0, 0, 0, Hints["HintLedFlagsDRSAllowed"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsDrsAllowed"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsDrsInAction" };
            // The key "IsDrsActive" differs from its required telemetry name "IsDrsInAction".
            // Availability follows the requirement array, while lookups by key must use
            // "IsDrsActive".
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsDrsActive", "DRS Active", 3, 3, 0, 3, 3, 0, 0, 0, 0, Hints["HintLedFlagsDRSActive"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsDrsActive"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsP2PActive" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsP2PActive", "P2P Active", 0, 5, 5, 0, 5, 5, 0, 0, 0, Hints["HintLedFlagsP2PActive"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsP2PActive"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "P2PAvailable" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("P2PAvailable", "P2P Available", 0, 5, 0, 0, 5, 0, 0, 0, 0, Hints["HintLedFlagsDRSActive"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["P2PAvailable"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsFlagGreen" };
            // Flag entries pass two more arguments: IsOnTelemetryList true, and a single color
            // index equal to their LED color, here 2. The non-flag entries above leave the single
            // color at its default 0.
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsFlagGreen", "Green Flag", 2, 2, 2, 2, 2, 2, 0, 0, 0, Hints["HintLedFlagsGreen"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired, true, 2);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsFlagGreen"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsFlagYellow" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsFlagYellow", "Yellow Flag", 4, 4, 4, 4, 4, 4, 0, 0, 0, Hints["HintLedFlagsYellow"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired, true, 4);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsFlagYellow"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsFlagRed" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsFlagRed", "Red Flag", 1, 1, 1, 1, 1, 1, 0, 0, 0, Hints["HintLedFlagsRed"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired, true, 1);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsFlagRed"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsFlagBlue" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsFlagBlue", "Blue Flag", 3, 3, 3, 3, 3, 3, 0, 0, 0, Hints["HintLedFlagsBlue"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired, true, 3);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsFlagBlue"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsFlagWhite" };
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsFlagWhite", "White Flag", 7, 7, 7, 7, 7, 7, 0, 0, 0, Hints["HintLedFlagsWhite"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired, true, 7);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsFlagWhite"] = stPCLedRevAndFlagControlBindingValue;
            }

            liTelemeteryItemIndexRequired = new[] { "IsFlagOrange" };
            // Orange uses index 13 on LEDs 2 and 5 only, and passes 13 as its single color.
            stPCLedRevAndFlagControlBindingValue = PrivateLedFlagsNewSettingsCreate("IsFlagOrange", "Orange Flag", 0, 13, 0, 0, 13, 0, 0, 0, 0, Hints["HintLedFlagsOrange"].ToString(), true, iOrder++, false, liTelemeteryItemIndexRequired, true, 13);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                ItemSettingsLedFlags["IsFlagOrange"] = stPCLedRevAndFlagControlBindingValue;
            }

            // The enable toggle and the brightness setting go in after the flag entries.
            // Brightness defaults to 100 and uses the percentage display type.
            ItemSettingsLedFlags.TryAdd("LED_FLAGS_ENABLED", new ControlBindingValue(true, typeof(bool), "Enabled", "LedFlags", "Enable   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\Flags", "IsLedRevsChecked"));
            ItemSettingsLedFlags.TryAdd("LED_FLAGS_BRIGHTNESS", new ControlBindingValue(100, typeof(int), "Brightness", "LedFlags", "Brightness   ", CBVDisplayType.PERCENTAGE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\Flags", "LedFlagsBrightness"));
        }
        /// <summary>
        /// Reapplies the stored default colors of every flag entry. The toggle and brightness
        /// entries fail the subtype cast and keep their values. PrivateLedDefaultSettingsSet also
        /// calls this on first run.
        /// </summary>
        public void PrivateLedFlagsTelemetrySelectionDefaultSettingsSet()
        {

            foreach (var telemetryItem in ItemSettingsLedFlags)
            {
                PCLedRevAndFlagControlBindingValue basePCLedRevAndFlagControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedRevAndFlagControlBindingValue;
                if (basePCLedRevAndFlagControlBindingValue != null)
                {
                    basePCLedRevAndFlagControlBindingValue.LedDefaultColorApply();
                }
            }
        }
        /// <summary>
        /// Closes all nine color palettes on every flag entry. OnPreviewMouseDown calls it together
        /// with the rev palette closers.
        /// </summary>
        public void LedFlagPaletteCloseAll()
        {
            foreach (var telemetryItem in ItemSettingsLedFlags)
            {
                PCLedRevAndFlagControlBindingValue basePCLedRevAndFlagControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedRevAndFlagControlBindingValue;
                if (basePCLedRevAndFlagControlBindingValue != null)
                {
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen0 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen1 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen2 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen3 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen4 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen5 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen6 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen7 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen8 = false;
                }
            }
        }
        /// <summary>
        /// Builds one flag entry, records its nine default color indices, then loads its working
        /// colors. The defaults are set before LedColorSetUsingDefaultOrRegistry runs, so that call
        /// sees the values passed in here.
        /// </summary>
        private PCLedRevAndFlagControlBindingValue PrivateLedFlagsNewSettingsCreate(string Key, string Label, int ColorLed1, int ColorLed2, int ColorLed3, int ColorLed4, int ColorLed5, int ColorLed6, int ColorLed7, int ColorLed8, int ColorLed9, string Hint, bool IsTelemetryAvailalbe, int Order, bool IsDisabledDefault, string[] RequiredTelemetry, bool IsOnTelemetryList = true, int iSingleColor = 0)
        {
            // The XML parent is always "LedFlags" and the registry location is always the flags
            // subkey; neither is a parameter.
            PCLedRevAndFlagControlBindingValue NewSetting = new PCLedRevAndFlagControlBindingValue(Key, Label, "LedFlags", Hint, IsTelemetryAvailalbe, "SOFTWARE\\Endor\\PodiumSuite\\Led\\Flags", Order, IsDisabledDefault, RequiredTelemetry, iSingleColor, IsOnTelemetryList);
            NewSetting.LedDefaultColorSet(ColorLed1, ColorLed2, ColorLed3, ColorLed4, ColorLed5, ColorLed6, ColorLed7, ColorLed8, ColorLed9);
            NewSetting.LedColorSetUsingDefaultOrRegistry();
            return NewSetting;
        }
        /// <summary>
        /// Sets IsTelemetryAvailable on every flag entry for the given game. A null list, from a
        /// negative MajorId or a game missing from the config, makes every entry available.
        /// Otherwise an entry is available only if all its required names occur in the game's list,
        /// ignoring case, and checking stops at the first miss.
        /// </summary>
        public void LedFlagTelemetryTelemetrySupportUpdate(int MajorId, int MinorId)
        {
            List<string> liGameTelemetry = null;

            if (MajorId >= 0)
            {
                liGameTelemetry = PrivateGetGameTelemetryList(MajorId, MinorId);
            }

            foreach (var telemetryItem in ItemSettingsLedFlags)
            {
                bool available = true;
                PCLedRevAndFlagControlBindingValue basePCLedRevAndFlagControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedRevAndFlagControlBindingValue;
                if (basePCLedRevAndFlagControlBindingValue != null)
                {
                    if (liGameTelemetry == null)
                    {
                        basePCLedRevAndFlagControlBindingValue.IsTelemetryAvailable = true;
                    }
                    else
                    {
                        // Example: the "IsDrsActive" entry requires "IsDrsInAction". A game list
                        // holding "isdrsinaction" counts as a match, while a list lacking it marks
                        // the entry unavailable.
                        foreach (string RequireTelemetry in basePCLedRevAndFlagControlBindingValue.RequiredTelemetry)
                        {
                            if (liGameTelemetry.FindIndex(x => x.Equals(RequireTelemetry, StringComparison.OrdinalIgnoreCase)) == -1)
                            {
                                available = false;
                                break;
                            }
                        }
                        basePCLedRevAndFlagControlBindingValue.IsTelemetryAvailable = available;
                    }
                }
            }
        }

        //------------------------------------------------------------------------------------------
        //                        TAB FLAG LEDS BUTTONS END
        //------------------------------------------------------------------------------------------


        //------------------------------------------------------------------------------------------
        //                        TAB REV LEDS BUTTONS
        //------------------------------------------------------------------------------------------
        public short SteeringWheelType { get; set; }


        /// <summary>
        /// Percentage-mode rev settings for the wheel rim and the wheel base. Each holds toggles,
        /// an "Rpm" color entry, RpmSlider1-9, RpmSliderFlash, RpmSliderFlashIntervall, and the
        /// IsInPit, IsPitLimiterOn and RevLedFlash color entries.
        /// </summary>
        public static PCLedControlBindingValueContainer ItemSettingsRevLed = new PCLedControlBindingValueContainer("RevLed");
        public static PCLedControlBindingValueContainer ItemSettingsRevLedBase = new PCLedControlBindingValueContainer("RevLedBase");

        /// <summary>
        /// Raw-RPM counterparts. After PrivateLedRevInitialize each holds an "Rpm" color entry plus
        /// RpmSliderRaw1-9, RpmSliderRawFlash, RpmSliderRawFlashIntervall, RpmSliderRawRpmMax and
        /// RpmSliderRawRpmMin.
        /// </summary>
        public static PCLedControlBindingValueContainer ItemSettingsRevLedRaw = new PCLedControlBindingValueContainer("RevLedRaw");
        public static PCLedControlBindingValueContainer ItemSettingsRevLedRawBase = new PCLedControlBindingValueContainer("RevLedRawBase");

        /// <summary>
        /// Assigned from outside this class. OnPreviewMouseDown forwards the event to both rev view
        /// models without a check, so both must be set before the first mouse-down.
        /// </summary>
        public static PCViewModelRevLed m_PCDeviceWheelLedRev = null;
        public static PCViewModelRevLed PCDeviceWheelLedRev
        {
            get { return m_PCDeviceWheelLedRev; }
            set { m_PCDeviceWheelLedRev = value; }
        }
        public static PCViewModelRevLed m_PCDeviceBaseLedRev = null;
        public static PCViewModelRevLed PCDeviceBaseLedRev
        {
            get { return m_PCDeviceBaseLedRev; }
            set { m_PCDeviceBaseLedRev = value; }
        }
        private static PCViewModelDisplayLed m_ViewModelThreeDigit = null;
        public static PCViewModelDisplayLed ViewModelThreeDigit
        {
            get { return m_ViewModelThreeDigit; }
            set { m_ViewModelThreeDigit = value; }
        }
        private static PCViewModelFlagLed m_ViewModelFlagLeds = null;
        public static PCViewModelFlagLed ViewModelFlagLeds
        {
            get { return m_ViewModelFlagLeds; }
            set { m_ViewModelFlagLeds = value; }
        }
        private static PCViewModelITM m_ViewModelITM = null;
        public static PCViewModelITM ViewModelITM
        {
            get { return m_ViewModelITM; }
            set { m_ViewModelITM = value; }
        }


        private ICommand m_ButtonLedRevSlidersDefaultClicked;
        public ICommand CommanButtonLedRevSlidersDefaultClicked
        {
            get
            {
                if (m_ButtonLedRevSlidersDefaultClicked == null)
                {
                    // The command parameter is passed through unchanged.
                    // PrivateLedRevTelemetryRpmDefaultSettingsSet acts only on the strings
                    // "WheelRim" and "WheelBase".
                    m_ButtonLedRevSlidersDefaultClicked = new PCUiCommandRelay(param => this.PrivateLedRevTelemetryRpmDefaultSettingsSet(param), param => true);
                }
                return m_ButtonLedRevSlidersDefaultClicked;
            }
        }
        private ICommand m_ButtonLedRevDefaultClicked;
        public ICommand CommanButtonLedRevDefaultClicked
        {
            get
            {
                if (m_ButtonLedRevDefaultClicked == null)
                {
                    // For this selection reset, any parameter other than "WheelRim", including
                    // null, resets the base container.
                    m_ButtonLedRevDefaultClicked = new PCUiCommandRelay(param => this.PrivateLedRevTelemetrySelectionDefaultSettingsSet(param), param => true);
                }
                return m_ButtonLedRevDefaultClicked;
            }
        }
        private ICommand m_ButtonLedRawRevSlidersDefaultClicked;

        public ICommand CommanButtonLedRawRevSlidersDefaultClicked
        {
            get
            {
                if (m_ButtonLedRawRevSlidersDefaultClicked == null)
                {
                    // Raw threshold reset: "WheelRim" resets ItemSettingsRevLedRaw, and anything
                    // else resets ItemSettingsRevLedRawBase.
                    m_ButtonLedRawRevSlidersDefaultClicked = new PCUiCommandRelay(param => this.PrivateLedRawRevTelemetryRpmDefaultSettingsSet(param), param => true);
                }
                return m_ButtonLedRawRevSlidersDefaultClicked;
            }
        }
        /// <summary>
        /// RpmMax notifies on every set. The two properties below hold separate maxima taken from
        /// telemetry and from the sliders.
        /// </summary>
        private int m_RpmMax;
        public int RpmMax
        {
            get
            {
                return m_RpmMax;

            }
            set
            {
                m_RpmMax = value;
                OnPropertyChanged("RpmMax");
            }
        }
        private int m_RpmMaxFromTelemetry;
        public int RmpMaxFromTelemetry
        {
            get
            {
                return m_RpmMaxFromTelemetry;

            }
            set
            {
                m_RpmMaxFromTelemetry = value;
                OnPropertyChanged("m_RpmMaxFromTelemetry");
            }
        }
        private int m_RpmMaxFromSliders;
        public int RmpMaxFromSliders
        {
            get
            {
                return m_RpmMaxFromSliders;

            }
            set
            {
                m_RpmMaxFromSliders = value;
                OnPropertyChanged("GetMaxRpmFromSliders");
            }
        }
        /// <summary>
        /// Instance-wide ordering counter shared by the rev initializers and the backlight
        /// per-channel helpers. Each slider initializer resets it to 0. After
        /// PrivateLedRawRevRpmSlidersInitialize adds its thirteen entries it stands at 13, which is
        /// where Button1's Normal red entry starts when the constructor runs.
        /// </summary>
        private int Order;
        /// <summary>
        /// Creates the rim and base toggles, then an "Rpm" entry and sliders for each of the four
        /// rev containers. Only the two percentage containers also get the three
        /// telemetry-triggered color entries. The eight toggles take Order 0 to 7 from the class
        /// field before the first slider initializer restarts it.
        /// </summary>
        private void PrivateLedRevInitialize(int MajorId, int MinorId)
        {
            ResourceDictionary Hints = Application.Current.Resources.MergedDictionaries[Application.Current.Resources.MergedDictionaries.Count - 1];

            // Wheel Rim Led Supported
            ItemSettingsRevLed.TryAdd("REV_LED_ENABLED", new ControlBindingValue(true, typeof(bool), "Enabled", "RevLed", "Enable   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\Rev", "IsLedRevsChecked", null, Order++));
            ItemSettingsRevLed.TryAdd("REV_LED_SUPPORTED", new ControlBindingValue(true, typeof(bool), "Supported", "RevLed", "Supported   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\Rev", "IsRevLedSupported", null, Order++));
            ItemSettingsRevLed.TryAdd("REV_LED_MIRROR_ENABLED", new ControlBindingValue(false, typeof(bool), "MirrorEnabled", "RevLed", "Mirror Base Enable   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\Rev", "IsLedRevsMirrorChecked", null, Order++));
            ItemSettingsRevLed.TryAdd("REV_LED_BRIGHTNESS", new ControlBindingValue(100, typeof(int), "Brightness", "RevLed", "Brightness   ", CBVDisplayType.PERCENTAGE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\Rev", "LedRevBrightness", null, Order++));
            // REV_LED_RAW_ENABLED defaults to true. The rim's threshold reset therefore targets
            // the raw container unless the stored toggle is false.
            ItemSettingsRevLed.TryAdd("REV_LED_RAW_ENABLED", new ControlBindingValue(true, typeof(bool), "RpmMode", "RevLed", "LED Value Mode   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\Rev", "IsLedRevsRawChecked", null, Order++));

            // Wheel Base Led Supported
            ItemSettingsRevLedBase.TryAdd("REV_LED_ENABLED", new ControlBindingValue(false, typeof(bool), "Enabled", "RevLedBase", "Enable   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevBase", "IsLedRevsChecked", null, Order++));
            ItemSettingsRevLedBase.TryAdd("REV_LED_RAW_ENABLED", new ControlBindingValue(true, typeof(bool), "RpmMode", "RevLedBase", "LED Value Mode   ", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevBase", "IsLedRevsRawChecked", null, Order++));
            ItemSettingsRevLedBase.TryAdd("REV_LED_BRIGHTNESS", new ControlBindingValue(100, typeof(int), "Brightness", "RevLedBase", "Brightness   ", CBVDisplayType.PERCENTAGE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevBase", "LedRevBrightness", null, Order++));

            // Create Rpm entry for the Revled Setting
            PrivateLedRevRpmInitialize(ItemSettingsRevLed, "RevLed", "SOFTWARE\\Endor\\PodiumSuite\\Led\\Rev", MajorId, MinorId, Hints);
            // Create RpmThreshholds entries for the Revled setting
            PrivateLedRevRpmSlidersInitialize(ItemSettingsRevLed, "RevLed", "SOFTWARE\\Endor\\PodiumSuite\\Led\\Rev", MajorId, MinorId);
            // Create and initialize telemetry based led handling.
            PrivateLedRevTelemetrySelectionInitialize(ItemSettingsRevLed, "RevLed", "SOFTWARE\\Endor\\PodiumSuite\\Led\\Rev", MajorId, MinorId, Hints, false);

            // Create Rpm entry for the REvLedBase setting
            PrivateLedRevRpmInitialize(ItemSettingsRevLedBase, "RevLedBase", "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevBase", MajorId, MinorId, Hints);
            //Create RpmThreshholds entrie for the RevLedBase setting
            PrivateLedRevRpmSlidersInitialize(ItemSettingsRevLedBase, "RevLedBase", "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevBase", MajorId, MinorId);
            //Create and initialize telemetry based led handling.
            PrivateLedRevTelemetrySelectionInitialize(ItemSettingsRevLedBase, "RevLedBase", "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevBase", MajorId, MinorId, Hints, true);




            // Create Rpm entry for the Revled Setting
            PrivateLedRevRpmInitialize(ItemSettingsRevLedRaw, "RevLedRaw", "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevRaw", MajorId, MinorId, Hints);

            // Create Raw RpmThreshholds entries for the Revled setting
            PrivateLedRawRevRpmSlidersInitialize(ItemSettingsRevLedRaw, "RevLedRaw", "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevRaw", MajorId, MinorId);



            // Create Rpm entry for the  RevLedBase
            PrivateLedRevRpmInitialize(ItemSettingsRevLedRawBase, "RevLedRawBase", "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevBaseRaw", MajorId, MinorId, Hints);

            // Create Raw RpmThreshholds entries for the Revled setting
            PrivateLedRawRevRpmSlidersInitialize(ItemSettingsRevLedRawBase, "RevLedRawBase", "SOFTWARE\\Endor\\PodiumSuite\\Led\\RevBaseRaw", MajorId, MinorId);



        }
        /// <summary>
        /// Places the "Rpm" color entry in a container through the indexer, replacing any earlier
        /// one. It requires "RPM" telemetry, has order 0, and passes false in the position where
        /// the flag helper passes IsOnTelemetryList. Default colors: LEDs 1-3 use the index named
        /// disabled (4), LEDs 4-6 red (1), and LEDs 7-9 yellow (3).
        /// </summary>
        private void PrivateLedRevRpmInitialize(PCLedControlBindingValueContainer Container, string XmlParentNode, string RegistrySubkey, int MajorId, int MinorId, ResourceDictionary Hints)
        {
            int RPMLedColorDisabled = 4;
            int RPMLedColorRed = 1;
            int RPMLedColorYellow = 3;
            PCLedRevAndFlagControlBindingValue stPCLedRevAndFlagControlBindingValue;
            string[] liTelemeteryItemIndex = new[] { "RPM" };
            stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("Rpm", "RPM", XmlParentNode, Hints["HintPitLane1"].ToString(), true, RegistrySubkey, 0, false, liTelemeteryItemIndex, 0, false);
            if (stPCLedRevAndFlagControlBindingValue != null)
            {
                Container["Rpm"] = stPCLedRevAndFlagControlBindingValue;
                PrivateLedRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, RPMLedColorDisabled, RPMLedColorDisabled, RPMLedColorDisabled, RPMLedColorRed, RPMLedColorRed, RPMLedColorRed, RPMLedColorYellow, RPMLedColorYellow, RPMLedColorYellow);
            }
        }
        /// <summary>
        /// Adds percentage thresholds for nine LEDs, the flash point and the flash interval.
        /// Defaults rise from 85.0 to 99.0, and the interval is 200. Float literals are passed with
        /// typeof(double), leaving any conversion to ControlBindingValue.
        /// </summary>
        private void PrivateLedRevRpmSlidersInitialize(PCLedControlBindingValueContainer Container, string XmlParentNode, string RegistrySubkey, int MajorId, int MinorId)
        {
            // Reset here so slider order starts at 0 within each container, independent of the
            // entries added before it.
            Order = 0;
            Container.TryAdd("RpmSlider1", new ControlBindingValue(85.0f, typeof(double), "RpmSlider1", XmlParentNode, "LED1", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderLed1", null, Order++));
            Container.TryAdd("RpmSlider2", new ControlBindingValue(86.5f, typeof(double), "RpmSlider2", XmlParentNode, "LED2", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderLed2", null, Order++));
            Container.TryAdd("RpmSlider3", new ControlBindingValue(89.5f, typeof(double), "RpmSlider3", XmlParentNode, "LED3", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderLed3", null, Order++));
            Container.TryAdd("RpmSlider4", new ControlBindingValue(91.0f, typeof(double), "RpmSlider4", XmlParentNode, "LED4", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderLed4", null, Order++));
            Container.TryAdd("RpmSlider5", new ControlBindingValue(92.5f, typeof(double), "RpmSlider5", XmlParentNode, "LED5", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderLed5", null, Order++));
            Container.TryAdd("RpmSlider6", new ControlBindingValue(94.0f, typeof(double), "RpmSlider6", XmlParentNode, "LED6", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderLed6", null, Order++));
            Container.TryAdd("RpmSlider7", new ControlBindingValue(95.5f, typeof(double), "RpmSlider7", XmlParentNode, "LED7", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderLed7", null, Order++));
            // LED8, LED9 and the flash slider all default to 99.0, so the last two LEDs and the
            // flash point start at the same threshold.
            Container.TryAdd("RpmSlider8", new ControlBindingValue(99.0f, typeof(double), "RpmSlider8", XmlParentNode, "LED8", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderLed8", null, Order++));
            Container.TryAdd("RpmSlider9", new ControlBindingValue(99.0f, typeof(double), "RpmSlider9", XmlParentNode, "LED9", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderLed9", null, Order++));
            Container.TryAdd("RpmSliderFlash", new ControlBindingValue(99.0f, typeof(double), "RpmSliderFlash", XmlParentNode, "Flash", CBVDisplayType.RPM_PERCENTAGE, RegistrySubkey, "SliderFlash", null, Order++));
            // The interval is the int 200 with the interval display type, unlike the percentage
            // sliders above it.
            Container.TryAdd("RpmSliderFlashIntervall", new ControlBindingValue(200, typeof(int), "RpmSliderFlashIntervall", XmlParentNode, "Interval", CBVDisplayType.RPM_INTERVAL, RegistrySubkey, "SliderFlashIntervall", null, Order++));
        }
        /// <summary>
        /// Adds the Pitlane, Pit Limiter and RPM Flash color entries. IsBase only chooses the
        /// default color indices: the rim uses red (1), yellow (3) and green (0) patterns, while
        /// the base mixes light blue (4) into all three.
        /// </summary>
        private void PrivateLedRevTelemetrySelectionInitialize(PCLedControlBindingValueContainer Container, string XmlParentNode, string RegistrySubkey, int MajorId, int MinorId, ResourceDictionary Hints, bool IsBase)
        {
            int iLedColorRed = 1;
            int iLedColorYellow = 3;
            int iLedColorGreen = 0;
            int iLedColorLightBlue = 4;
            // Starts at 1, so these three entries take orders 1 to 3 after the "Rpm" entry's 0.
            int iOrder = 1;
            PCLedRevAndFlagControlBindingValue stPCLedRevAndFlagControlBindingValue;
            string[] liTelemeteryItemIndex;
            if (IsBase == false)
            {
                liTelemeteryItemIndex = new[] { "IsInPit" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("IsInPit", "Pitlane", XmlParentNode, Hints["HintPitLane1"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["IsInPit"] = stPCLedRevAndFlagControlBindingValue;
                    // Rim Pitlane default is red on LEDs 1, 2, 8 and 9 and green on LEDs 3 to 7.
                    // Pit Limiter below follows the same layout in yellow.
                    PrivateLedRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorRed, iLedColorRed, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorRed, iLedColorRed);
                }

                liTelemeteryItemIndex = new[] { "IsPitLimiterOn" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("IsPitLimiterOn", "Pit Limiter", XmlParentNode, Hints["HintPitLimiter"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["IsPitLimiterOn"] = stPCLedRevAndFlagControlBindingValue;
                    PrivateLedRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorYellow, iLedColorYellow, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorYellow, iLedColorYellow);
                }

                liTelemeteryItemIndex = new[] { "RPM" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("RevLedFlash", "RPM Flash", XmlParentNode, Hints["HintRevLedFlash"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["RevLedFlash"] = stPCLedRevAndFlagControlBindingValue;
                    // On the rim, RPM Flash defaults to red on all nine LEDs. On the base it is
                    // light blue, red and yellow in groups of three.
                    PrivateLedRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorRed, iLedColorRed, iLedColorRed, iLedColorRed, iLedColorRed, iLedColorRed, iLedColorRed, iLedColorRed, iLedColorRed);
                }
            }
            else
            {
                liTelemeteryItemIndex = new[] { "IsInPit" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("IsInPit", "Pitlane", XmlParentNode, Hints["HintPitLane1"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["IsInPit"] = stPCLedRevAndFlagControlBindingValue;
                    // Base Pitlane and Pit Limiter share one pattern: light blue on LEDs 1-2,
                    // green on 3-7 and yellow on 8-9.
                    PrivateLedRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorLightBlue, iLedColorLightBlue, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorYellow, iLedColorYellow);
                }

                liTelemeteryItemIndex = new[] { "IsPitLimiterOn" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("IsPitLimiterOn", "Pit Limiter", XmlParentNode, Hints["HintPitLimiter"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["IsPitLimiterOn"] = stPCLedRevAndFlagControlBindingValue;
                    PrivateLedRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorLightBlue, iLedColorLightBlue, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorGreen, iLedColorYellow, iLedColorYellow);
                }

                liTelemeteryItemIndex = new[] { "RPM" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("RevLedFlash", "RPM Flash", XmlParentNode, Hints["HintRevLedFlash"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["RevLedFlash"] = stPCLedRevAndFlagControlBindingValue;
                    PrivateLedRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorLightBlue, iLedColorLightBlue, iLedColorLightBlue, iLedColorRed, iLedColorRed, iLedColorRed, iLedColorYellow, iLedColorYellow, iLedColorYellow);
                }
            }
        }
        /// <summary>
        /// Records the nine default indices, then loads the working colors. Default first, then
        /// load, the same sequence as PrivateLedFlagsNewSettingsCreate.
        /// </summary>
        private void PrivateLedRevNewSettingsLedDefaultColorSet(PCLedRevAndFlagControlBindingValue NewLedRevSetting, int ledColorIndex1, int ledColorIndex2, int ledColorIndex3, int ledColorIndex4, int ledColorIndex5, int ledColorIndex6, int ledColorIndex7, int ledColorIndex8, int ledColorIndex9)
        {
            NewLedRevSetting.LedDefaultColorSet(ledColorIndex1, ledColorIndex2, ledColorIndex3, ledColorIndex4, ledColorIndex5, ledColorIndex6, ledColorIndex7, ledColorIndex8, ledColorIndex9);
            NewLedRevSetting.LedColorSetUsingDefaultOrRegistry();
        }
        /// <summary>
        /// Updates availability for the rim and base percentage containers only.
        /// LedRevRawTelemetrySupportUpdate handles the raw containers.
        /// </summary>
        public void LedRevTelemetrySupportUpdate(int MajorId, int MinorId)
        {
            PrivateLedRevTelemetrySupportUpdate(ItemSettingsRevLed, MajorId, MinorId);
            PrivateLedRevTelemetrySupportUpdate(ItemSettingsRevLedBase, MajorId, MinorId);
        }
        /// <summary>
        /// Same availability rule as the flag update: a null game list makes every entry available,
        /// otherwise every required name must appear, ignoring case. Each call loads the game
        /// configuration again through PrivateGetGameTelemetryList.
        /// </summary>
        private void PrivateLedRevTelemetrySupportUpdate(PCLedControlBindingValueContainer Container, int MajorId, int MinorId)
        {
            List<string> liGameTelemetry = null;

            if (MajorId >= 0)
            {
                liGameTelemetry = PrivateGetGameTelemetryList(MajorId, MinorId);
            }

            foreach (var telemetryItem in Container)
            {
                bool available = true;
                PCLedRevAndFlagControlBindingValue basePCLedRevAndFlagControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedRevAndFlagControlBindingValue;
                if (basePCLedRevAndFlagControlBindingValue != null)
                {
                    if (liGameTelemetry == null)
                    {
                        basePCLedRevAndFlagControlBindingValue.IsTelemetryAvailable = true;
                    }
                    else
                    {
                        foreach (string RequireTelemetry in basePCLedRevAndFlagControlBindingValue.RequiredTelemetry)
                        {
                            if (liGameTelemetry.FindIndex(x => x.Equals(RequireTelemetry, StringComparison.OrdinalIgnoreCase)) == -1)
                            {
                                available = false;
                                break;
                            }
                        }
                        basePCLedRevAndFlagControlBindingValue.IsTelemetryAvailable = available;
                    }
                }
            }
        }
        /// <summary>
        /// Resets colors of the rim container for "WheelRim" and of the base container for any
        /// other value. Convert.ToString turns null into an empty string, which falls to the base
        /// branch.
        /// </summary>
        public void PrivateLedRevTelemetrySelectionDefaultSettingsSet(object LedRevType)
        {
            // WheelRim
            if ("WheelRim" == Convert.ToString(LedRevType))
                PrivateLedRevTelemetrySelectionDefaultSettingsSet(ItemSettingsRevLed);
            else
                PrivateLedRevTelemetrySelectionDefaultSettingsSet(ItemSettingsRevLedBase);
        }
        /// <summary>
        /// Applies default colors to every rev entry except "Rpm", whose colors the threshold reset
        /// handles instead. For one steering wheel type, the Pitlane and Pit Limiter entries are
        /// then also marked disabled.
        /// </summary>
        private void PrivateLedRevTelemetrySelectionDefaultSettingsSet(PCLedControlBindingValueContainer Container)
        {

            foreach (var telemetryItem in Container)
            {

                PCLedRevAndFlagControlBindingValue basePCLedRevAndFlagControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedRevAndFlagControlBindingValue;

                if (basePCLedRevAndFlagControlBindingValue != null)
                {
                    if (basePCLedRevAndFlagControlBindingValue.Key != "Rpm")
                    {
                        basePCLedRevAndFlagControlBindingValue.LedDefaultColorApply();

                        // SteeringWheelType is a plain auto-property and must be set before this
                        // reset for the check to see the current wheel. During construction it is
                        // still 0.
                        if (SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.DDRGT)
                        {
                            if (basePCLedRevAndFlagControlBindingValue.Key == "IsInPit" || basePCLedRevAndFlagControlBindingValue.Key == "IsPitLimiterOn")
                            {
                                basePCLedRevAndFlagControlBindingValue.IsDisabled = true;

                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Resets thresholds for the rim or the base, choosing the percentage or raw container from
        /// that side's REV_LED_RAW_ENABLED toggle. The raw branch passes true so the raw key names
        /// are used. Any value other than "WheelRim" or "WheelBase" does nothing.
        /// </summary>
        public void PrivateLedRevTelemetryRpmDefaultSettingsSet(object LedRevType)
        {
            // WheelRim
            if ("WheelRim" == Convert.ToString(LedRevType))
            {
                // The toggle is read from the percentage container even when the raw one is reset,
                // because the toggle exists only there.
                if (ItemSettingsRevLed["REV_LED_RAW_ENABLED"].BoolValue == false)
                    PrivateLedRevTelemetryRpmDefaultSettingsSet(ItemSettingsRevLed, false);
                else if (ItemSettingsRevLed["REV_LED_RAW_ENABLED"].BoolValue == true)
                    PrivateLedRevTelemetryRpmDefaultSettingsSet(ItemSettingsRevLedRaw, true);
            }
            else if ("WheelBase" == Convert.ToString(LedRevType))
            {
                if (ItemSettingsRevLedBase["REV_LED_RAW_ENABLED"].BoolValue == false)
                    PrivateLedRevTelemetryRpmDefaultSettingsSet(ItemSettingsRevLedBase, false);
                else if (ItemSettingsRevLedBase["REV_LED_RAW_ENABLED"].BoolValue == true)
                    PrivateLedRevTelemetryRpmDefaultSettingsSet(ItemSettingsRevLedRawBase, true);
            }

        }
        /// <summary>
        /// Resets the "Rpm" colors and each slider's default. Keys are assembled as "RpmSlider" +
        /// "Raw" + suffix: with IsRawValue true, "1" gives "RpmSliderRaw1" and "RpmMax" gives
        /// "RpmSliderRawRpmMax", the names PrivateLedRawRevRpmSlidersInitialize uses. The container
        /// passed must match IsRawValue, or these keys will not be in it.
        /// </summary>
        private void PrivateLedRevTelemetryRpmDefaultSettingsSet(PCLedControlBindingValueContainer Container, bool IsRawValue)
        {
            string key1 = IsRawValue ? "Raw" : "";

            // "Rpm" is placed in all four rev containers by PrivateLedRevRpmInitialize, so both
            // raw and percentage containers provide it.
            PCLedRevAndFlagControlBindingValue LedRevSettings = (ControlBindingValue)Container["Rpm"] as PCLedRevAndFlagControlBindingValue;
            LedRevSettings.LedDefaultColorApply();

            Container["RpmSlider" + key1 + "1"].DefaultValueApply();
            Container["RpmSlider" + key1 + "2"].DefaultValueApply();
            Container["RpmSlider" + key1 + "3"].DefaultValueApply();
            Container["RpmSlider" + key1 + "4"].DefaultValueApply();
            Container["RpmSlider" + key1 + "5"].DefaultValueApply();
            Container["RpmSlider" + key1 + "6"].DefaultValueApply();
            Container["RpmSlider" + key1 + "7"].DefaultValueApply();
            Container["RpmSlider" + key1 + "8"].DefaultValueApply();
            Container["RpmSlider" + key1 + "9"].DefaultValueApply();
            Container["RpmSlider" + key1 + "Flash"].DefaultValueApply();
            Container["RpmSlider" + key1 + "FlashIntervall"].DefaultValueApply();
            // Only the raw containers hold RPM max and min entries.
            if (IsRawValue)
            {
                Container["RpmSlider" + key1 + "RpmMax"].DefaultValueApply();
                Container["RpmSlider" + key1 + "RpmMin"].DefaultValueApply();
            }
        }
        /// <summary>
        /// Closes the nine color palettes and the nine flash palettes on every rev entry in the rim
        /// and base percentage containers.
        /// </summary>
        public void LedRevPaletteCloseAll()
        {
            PrivateLedRevPaletteCloseAll(ItemSettingsRevLed);
            PrivateLedRevPaletteCloseAll(ItemSettingsRevLedBase);
        }
        private void PrivateLedRevPaletteCloseAll(PCLedControlBindingValueContainer Container)
        {
            foreach (var telemetryItem in Container)
            {
                PCLedRevAndFlagControlBindingValue basePCLedRevAndFlagControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedRevAndFlagControlBindingValue;
                if (basePCLedRevAndFlagControlBindingValue != null)
                {
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen0 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen1 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen2 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen3 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen4 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen5 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen6 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen7 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen8 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen0 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen1 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen2 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen3 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen4 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen5 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen6 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen7 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen8 = false;
                }
            }
        }
        /// <summary>
        /// Raw thresholds in RPM. LEDs 1-9 default to 6500 through 8100 in steps of 200, flash to
        /// 8200 and the interval to 200, with bounds RpmMax 20000 and RpmMin 1000.
        /// GetMaxRpmFromSliders and GetMinRpmFromSliders read these keys.
        /// </summary>
        private void PrivateLedRawRevRpmSlidersInitialize(PCLedControlBindingValueContainer Container, string XmlParentNode, string RegistrySubkey, int MajorId, int MinorId)
        {
            Order = 0;
            Container.TryAdd("RpmSliderRaw1", new ControlBindingValue(6500, typeof(int), "RpmSliderRaw1", XmlParentNode, "LED1", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderLedRaw1", null, Order++));
            Container.TryAdd("RpmSliderRaw2", new ControlBindingValue(6700, typeof(int), "RpmSliderRaw2", XmlParentNode, "LED2", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderLedRaw2", null, Order++));
            Container.TryAdd("RpmSliderRaw3", new ControlBindingValue(6900, typeof(int), "RpmSliderRaw3", XmlParentNode, "LED3", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderLedRaw3", null, Order++));
            Container.TryAdd("RpmSliderRaw4", new ControlBindingValue(7100, typeof(int), "RpmSliderRaw4", XmlParentNode, "LED4", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderLedRaw4", null, Order++));
            Container.TryAdd("RpmSliderRaw5", new ControlBindingValue(7300, typeof(int), "RpmSliderRaw5", XmlParentNode, "LED5", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderLedRaw5", null, Order++));
            Container.TryAdd("RpmSliderRaw6", new ControlBindingValue(7500, typeof(int), "RpmSliderRaw6", XmlParentNode, "LED6", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderLedRaw6", null, Order++));
            Container.TryAdd("RpmSliderRaw7", new ControlBindingValue(7700, typeof(int), "RpmSliderRaw7", XmlParentNode, "LED7", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderLedRaw7", null, Order++));
            Container.TryAdd("RpmSliderRaw8", new ControlBindingValue(7900, typeof(int), "RpmSliderRaw8", XmlParentNode, "LED8", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderLedRaw8", null, Order++));
            Container.TryAdd("RpmSliderRaw9", new ControlBindingValue(8100, typeof(int), "RpmSliderRaw9", XmlParentNode, "LED9", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderLedRaw9", null, Order++));
            Container.TryAdd("RpmSliderRawFlash", new ControlBindingValue(8200, typeof(int), "RpmSliderRawFlash", XmlParentNode, "Flash", CBVDisplayType.RPM_VALUE, RegistrySubkey, "SliderRawFlash", null, Order++));
            Container.TryAdd("RpmSliderRawFlashIntervall", new ControlBindingValue(200, typeof(int), "RpmSliderRawFlashIntervall", XmlParentNode, "Interval", CBVDisplayType.RPM_INTERVAL, RegistrySubkey, "SliderRawFlashIntervall", null, Order++));
            Container.TryAdd("RpmSliderRawRpmMax", new ControlBindingValue(20000, typeof(int), "RpmSliderRawRpmMax", XmlParentNode, "RPM Max", CBVDisplayType.RPM_VALUE, RegistrySubkey, "RpmMax", null, Order++));
            Container.TryAdd("RpmSliderRawRpmMin", new ControlBindingValue(1000, typeof(int), "RpmSliderRawRpmMin", XmlParentNode, "RPM Min", CBVDisplayType.RPM_VALUE, RegistrySubkey, "RpmMin", null, Order++));
        }
        /// <summary>
        /// Raw-container form of the telemetry color setup, with its own default patterns and
        /// ordering starting at 1.
        /// </summary>
        private void PrivateLedRawRevTelemetrySelectionInitialize(PCLedControlBindingValueContainer Container, string XmlParentNode, string RegistrySubkey, int MajorId, int MinorId, ResourceDictionary Hints, bool IsBase)
        {
            int iLedColorRedRaw = 1;
            int iLedColorYellowRaw = 3;
            int iLedColorGreenRaw = 0;
            int iLedColorLightBlueRaw = 4;
            int iOrder = 1;
            PCLedRevAndFlagControlBindingValue stPCLedRevAndFlagControlBindingValue;
            string[] liTelemeteryItemIndex;
            if (IsBase == false)
            {
                liTelemeteryItemIndex = new[] { "IsInPit" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("IsInPit", "Pitlane", XmlParentNode, Hints["HintPitLane1"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["IsInPit"] = stPCLedRevAndFlagControlBindingValue;
                    PrivateLedRawRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorRedRaw, iLedColorRedRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorRedRaw, iLedColorRedRaw);
                }

                liTelemeteryItemIndex = new[] { "IsPitLimiterOn" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("IsPitLimiterOn", "Pit Limiter", XmlParentNode, Hints["HintPitLimiter"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["IsPitLimiterOn"] = stPCLedRevAndFlagControlBindingValue;
                    PrivateLedRawRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorYellowRaw, iLedColorYellowRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorYellowRaw, iLedColorYellowRaw);
                }

                liTelemeteryItemIndex = new[] { "RPM" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("RevLedFlash", "RPM Flash", XmlParentNode, Hints["HintRevLedFlash"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["RevLedFlash"] = stPCLedRevAndFlagControlBindingValue;
                    // Raw rim RPM Flash defaults to light blue on LED1 and red on LEDs 2 to 9.
                    PrivateLedRawRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorLightBlueRaw, iLedColorRedRaw, iLedColorRedRaw, iLedColorRedRaw, iLedColorRedRaw, iLedColorRedRaw, iLedColorRedRaw, iLedColorRedRaw, iLedColorRedRaw);
                }
            }
            else
            {
                liTelemeteryItemIndex = new[] { "IsInPit" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("IsInPit", "Pitlane", XmlParentNode, Hints["HintPitLane1"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["IsInPit"] = stPCLedRevAndFlagControlBindingValue;
                    PrivateLedRawBaseRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorLightBlueRaw, iLedColorLightBlueRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorYellowRaw, iLedColorYellowRaw);
                }

                liTelemeteryItemIndex = new[] { "IsPitLimiterOn" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("IsPitLimiterOn", "Pit Limiter", XmlParentNode, Hints["HintPitLimiter"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["IsPitLimiterOn"] = stPCLedRevAndFlagControlBindingValue;
                    PrivateLedRawBaseRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorLightBlueRaw, iLedColorLightBlueRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorGreenRaw, iLedColorYellowRaw, iLedColorYellowRaw);
                }

                liTelemeteryItemIndex = new[] { "RPM" };
                stPCLedRevAndFlagControlBindingValue = new PCLedRevAndFlagControlBindingValue("RevLedFlash", "RPM Flash", XmlParentNode, Hints["HintRevLedFlash"].ToString(), true, RegistrySubkey, iOrder++, false, liTelemeteryItemIndex, 0, true);
                if (stPCLedRevAndFlagControlBindingValue != null)
                {
                    Container["RevLedFlash"] = stPCLedRevAndFlagControlBindingValue;
                    PrivateLedRawBaseRevNewSettingsLedDefaultColorSet(stPCLedRevAndFlagControlBindingValue, iLedColorLightBlueRaw, iLedColorLightBlueRaw, iLedColorLightBlueRaw, iLedColorRedRaw, iLedColorRedRaw, iLedColorRedRaw, iLedColorYellowRaw, iLedColorYellowRaw, iLedColorYellowRaw);
                }
            }
        }
        /// <summary>
        /// Records the nine defaults, then loads the working colors, for a raw rim entry.
        /// </summary>
        private void PrivateLedRawRevNewSettingsLedDefaultColorSet(PCLedRevAndFlagControlBindingValue NewLedRawRevSetting, int ledColorIndex1, int ledColorIndex2, int ledColorIndex3, int ledColorIndex4, int ledColorIndex5, int ledColorIndex6, int ledColorIndex7, int ledColorIndex8, int ledColorIndex9)
        {
            NewLedRawRevSetting.LedDefaultColorSet(ledColorIndex1, ledColorIndex2, ledColorIndex3, ledColorIndex4, ledColorIndex5, ledColorIndex6, ledColorIndex7, ledColorIndex8, ledColorIndex9);
            NewLedRawRevSetting.LedColorSetUsingDefaultOrRegistry();
        }
        /// <summary>
        /// Same two steps for a raw base entry.
        /// </summary>
        private void PrivateLedRawBaseRevNewSettingsLedDefaultColorSet(PCLedRevAndFlagControlBindingValue NewLedRawBaseRevSetting, int ledColorIndex1, int ledColorIndex2, int ledColorIndex3, int ledColorIndex4, int ledColorIndex5, int ledColorIndex6, int ledColorIndex7, int ledColorIndex8, int ledColorIndex9)
        {
            NewLedRawBaseRevSetting.LedDefaultColorSet(ledColorIndex1, ledColorIndex2, ledColorIndex3, ledColorIndex4, ledColorIndex5, ledColorIndex6, ledColorIndex7, ledColorIndex8, ledColorIndex9);
            NewLedRawBaseRevSetting.LedColorSetUsingDefaultOrRegistry();
        }
        /// <summary>
        /// Availability update for the two raw containers, using the same rule as the percentage
        /// update. It affects only entries of the rev-and-flag subtype, such as "Rpm".
        /// </summary>
        public void LedRevRawTelemetrySupportUpdate(int MajorId, int MinorId)
        {
            PrivateLedRevRawTelemetrySupportUpdate(ItemSettingsRevLedRaw, MajorId, MinorId);
            PrivateLedRevRawTelemetrySupportUpdate(ItemSettingsRevLedRawBase, MajorId, MinorId);
        }
        private void PrivateLedRevRawTelemetrySupportUpdate(PCLedControlBindingValueContainer Container, int MajorId, int MinorId)
        {
            List<string> liGameTelemetry = null;

            if (MajorId >= 0)
            {
                liGameTelemetry = PrivateGetGameTelemetryList(MajorId, MinorId);
            }

            foreach (var telemetryItem in Container)
            {
                bool available = true;
                PCLedRevAndFlagControlBindingValue basePCLedRevAndFlagControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedRevAndFlagControlBindingValue;
                if (basePCLedRevAndFlagControlBindingValue != null)
                {
                    if (liGameTelemetry == null)
                    {
                        basePCLedRevAndFlagControlBindingValue.IsTelemetryAvailable = true;
                    }
                    else
                    {
                        foreach (string RequireTelemetry in basePCLedRevAndFlagControlBindingValue.RequiredTelemetry)
                        {
                            if (liGameTelemetry.FindIndex(x => x.Equals(RequireTelemetry, StringComparison.OrdinalIgnoreCase)) == -1)
                            {
                                available = false;
                                break;
                            }
                        }
                        basePCLedRevAndFlagControlBindingValue.IsTelemetryAvailable = available;
                    }
                }
            }
        }
        /// <summary>
        /// Resets colors in the raw rim container for "WheelRim", otherwise in the raw base
        /// container. "Rpm" is left to the threshold reset.
        /// </summary>
        public void PrivateLedRawRevTelemetrySelectionDefaultSettingsSet(object LedRawRevType)
        {
            // WheelRim
            if ("WheelRim" == Convert.ToString(LedRawRevType))
                PrivateLedRawRevTelemetrySelectionDefaultSettingsSet(ItemSettingsRevLedRaw);
            else
                PrivateLedRawRevTelemetrySelectionDefaultSettingsSet(ItemSettingsRevLedRawBase);
        }
        private void PrivateLedRawRevTelemetrySelectionDefaultSettingsSet(PCLedControlBindingValueContainer Container)
        {

            foreach (var telemetryItem in Container)
            {

                PCLedRevAndFlagControlBindingValue basePCLedRevAndFlagControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedRevAndFlagControlBindingValue;

                if (basePCLedRevAndFlagControlBindingValue != null)
                {
                    if (basePCLedRevAndFlagControlBindingValue.Key != "Rpm")
                    {
                        basePCLedRevAndFlagControlBindingValue.LedDefaultColorApply();
                    }
                }
            }
        }
        /// <summary>
        /// Raw threshold reset by side. Unlike PrivateLedRevTelemetryRpmDefaultSettingsSet, it does
        /// not consult the raw toggle.
        /// </summary>
        public void PrivateLedRawRevTelemetryRpmDefaultSettingsSet(object LedRevType)
        {
            // WheelRim
            if ("WheelRim" == Convert.ToString(LedRevType))
                PrivateLedRawRevTelemetryRpmDefaultSettingsSet(ItemSettingsRevLedRaw);
            else
                PrivateLedRawRevTelemetryRpmDefaultSettingsSet(ItemSettingsRevLedRawBase);

        }
        /// <summary>
        /// Resets the "Rpm" colors and all thirteen raw slider entries, including RpmMax and
        /// RpmMin. The key list matches PrivateLedRawRevRpmSlidersInitialize one for one.
        /// </summary>
        private void PrivateLedRawRevTelemetryRpmDefaultSettingsSet(PCLedControlBindingValueContainer Container)
        {

            PCLedRevAndFlagControlBindingValue LedRevSettings = (ControlBindingValue)Container["Rpm"] as PCLedRevAndFlagControlBindingValue;
            LedRevSettings.LedDefaultColorApply();

            Container["RpmSliderRaw1"].DefaultValueApply();
            Container["RpmSliderRaw2"].DefaultValueApply();
            Container["RpmSliderRaw3"].DefaultValueApply();
            Container["RpmSliderRaw4"].DefaultValueApply();
            Container["RpmSliderRaw5"].DefaultValueApply();
            Container["RpmSliderRaw6"].DefaultValueApply();
            Container["RpmSliderRaw7"].DefaultValueApply();
            Container["RpmSliderRaw8"].DefaultValueApply();
            Container["RpmSliderRaw9"].DefaultValueApply();
            Container["RpmSliderRawFlash"].DefaultValueApply();
            Container["RpmSliderRawRpmMax"].DefaultValueApply();
            Container["RpmSliderRawRpmMin"].DefaultValueApply();
            Container["RpmSliderRawFlashIntervall"].DefaultValueApply();
        }
        /// <summary>
        /// Closes both palette sets on the raw rim and raw base containers, as
        /// LedRevPaletteCloseAll does for the percentage ones.
        /// </summary>
        public void LedRawRevPaletteCloseAll()
        {
            PrivateLedRawRevPaletteCloseAll(ItemSettingsRevLedRaw);
            PrivateLedRawRevPaletteCloseAll(ItemSettingsRevLedRawBase);
        }
        private void PrivateLedRawRevPaletteCloseAll(PCLedControlBindingValueContainer Container)
        {
            foreach (var telemetryItem in Container)
            {
                PCLedRevAndFlagControlBindingValue basePCLedRevAndFlagControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedRevAndFlagControlBindingValue;
                if (basePCLedRevAndFlagControlBindingValue != null)
                {
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen0 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen1 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen2 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen3 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen4 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen5 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen6 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen7 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteOpen8 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen0 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen1 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen2 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen3 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen4 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen5 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen6 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen7 = false;
                    basePCLedRevAndFlagControlBindingValue.IsPaletteFlashOpen8 = false;
                }
            }
        }
        //------------------------------------------------------------------------------------------
        //                        TAB REV LEDS BUTTONS END
        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        //                        TAB DISPLAY LEDS BUTTONS
        //------------------------------------------------------------------------------------------
        public static PCControlBindingValueContainer ItemSettingsDisplayLed = new PCControlBindingValueContainer("ThreeDigitLed");
        /// <summary>
        /// Backing field for ViewDisplayLedBehavior. It is a separate container object from
        /// ItemSettingsDisplayLed, although both are created with the name "ThreeDigitLed".
        /// </summary>
        public static PCControlBindingValueContainer m_ViewDisplayLedBehavior = new PCControlBindingValueContainer("ThreeDigitLed");
        public static PCControlBindingValueContainer ViewDisplayLedBehavior
        {
            get { return m_ViewDisplayLedBehavior; }
            set
            {
                m_ViewDisplayLedBehavior = value;
                // Notifies through Instance because the property is static.
                Instance.OnPropertyChanged("ViewDisplayLedBehavior");
            }
        }


        /// <summary>
        /// Static instance used by static setters for notification. C# runs static field
        /// initializers in textual order, so this runs after every static container declared above
        /// it. Moving it above them would make its constructor see null containers.
        /// </summary>
        public static PCUiUserControlTabLed Instance = new PCUiUserControlTabLed();


        private ICommand m_ButtonLedThreeDigitDefaultClicked;
        /// <summary>
        /// Lazily created relay that resets every display entry to its default value. It is always
        /// executable.
        /// </summary>
        public ICommand CommanButtonLedThreeDigitDefaultClicked
        {
            get
            {
                if (m_ButtonLedThreeDigitDefaultClicked == null)
                {
                    m_ButtonLedThreeDigitDefaultClicked = new PCUiCommandRelay(param => this.PrivateLedThreeDigitTelemetrySelectionDefaultSettingsSet(), param => true);
                }
                return m_ButtonLedThreeDigitDefaultClicked;
            }
        }
        /// <summary>
        /// Set by LedThreeDigitShiftPointBracketOptionVisibilityUpdate; notifies on every set.
        /// </summary>
        private bool m_ShowBracketSettings;
        public bool ShowBracketSettings
        {
            get { return m_ShowBracketSettings; }
            set
            {
                m_ShowBracketSettings = value;
                OnPropertyChanged("ShowBracketSettings");
            }
        }

        /// <summary>
        /// Returns the key of the first display entry, in the container's enumeration order, whose
        /// IntValue is 0, or null if there is none. The setter ignores its value and only notifies.
        /// </summary>
        public string TelemetryItemIdPrio0
        {
            get
            {
                string id = null;

                foreach (var telemetryItem in ItemSettingsDisplayLed)
                {
                    if (telemetryItem.Value is PCLedDisplayControlBindingValue displayControlBindingValue)
                    {
                        if (displayControlBindingValue.IntValue == 0)
                        {
                            return displayControlBindingValue.Key;
                        }
                    }
                }
                return id;
            }

            set
            {
                OnPropertyChanged("TelemetryItemIdPrio0");
            }
        }
        /// <summary>
        /// Collects, on every read, the keys of all display entries whose IntValue is 1; Prio2 and
        /// Prio3 do the same for 2 and 3. Since each entry has one IntValue, a key appears in at
        /// most one of these lists.
        /// </summary>
        public List<string> TelemetryItemIdListPrio1
        {
            get
            {
                var telemetryItemIdListPrio1 = new List<string>();

                foreach (var telemetryItem in ItemSettingsDisplayLed)
                {
                    if (telemetryItem.Value is PCLedDisplayControlBindingValue displayControlBindingValue)
                    {
                        if (1 == displayControlBindingValue.IntValue)
                        {
                            telemetryItemIdListPrio1.Add(displayControlBindingValue.Key);
                        }
                    }
                }
                return telemetryItemIdListPrio1;
            }
        }
        public List<string> TelemetryItemIdListPrio2
        {
            get
            {
                var telemetryItemIdListPrio2 = new List<string>();

                foreach (var telemetryItem in ItemSettingsDisplayLed)
                {
                    if (telemetryItem.Value is PCLedDisplayControlBindingValue displayControlBindingValue)
                    {
                        if (2 == displayControlBindingValue.IntValue)
                        {
                            telemetryItemIdListPrio2.Add(displayControlBindingValue.Key);
                        }
                    }
                }
                return telemetryItemIdListPrio2;
            }
        }
        public List<string> TelemetryItemIdListPrio3
        {
            get
            {
                var telemetryItemIdListPrio3 = new List<string>();

                foreach (var telemetryItem in ItemSettingsDisplayLed)
                {
                    if (telemetryItem.Value is PCLedDisplayControlBindingValue displayControlBindingValue)
                    {
                        if (3 == displayControlBindingValue.IntValue)
                        {
                            telemetryItemIdListPrio3.Add(displayControlBindingValue.Key);
                        }
                    }
                }
                return telemetryItemIdListPrio3;
            }
        }
        /// <summary>
        /// Adds an enable toggle and eighteen display telemetry entries in a fixed order. Each call
        /// passes a default priority level, key, label, hint and the IsPrio0Enabled to
        /// IsPrio3Enabled flags. Speed starts at PRIO_0, Gear at PRIO_1, and all others at
        /// PRIO_OFF.
        /// </summary>
        private void PrivateLedThreeDigitInitialize(int MajorId, int MinorId)
        {
            ResourceDictionary Hints = Application.Current.Resources.MergedDictionaries[Application.Current.Resources.MergedDictionaries.Count - 1];
            int iOrder = 0;
            // The toggle takes order 0 and the eighteen telemetry entries take 1 to 18.
            ItemSettingsDisplayLed.TryAdd("DISPLAY_LED_ENABLED", new ControlBindingValue(true, typeof(bool), "Enabled", "ThreeDigitLed", "Enable", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\Led\\ThreeDigit", "IsLedThreeDigitChecked", null, iOrder++));
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_0, "Speed", "Speed", Hints["HintSpeed"].ToString(), MajorId, MinorId, true, false, false, false, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "iRPM", "RPM", Hints["HintRpm"].ToString(), MajorId, MinorId, true, false, false, false, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "Fuel_I", "Fuel Liter", Hints["HintFuelLiter"].ToString(), MajorId, MinorId, true, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_1, "Gear", "Gear", Hints["HintGear"].ToString(), MajorId, MinorId, true, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "TCGraphics", "Traction Control Setting", Hints["HintTCSetting"].ToString(), MajorId, MinorId, true, true, true, true, iOrder++);
            // Entries such as the operating indicators pass false for IsPrio0Enabled and true for
            // levels 1 to 3.
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "IsTcInAction", "Traction Control Operating", Hints["HintTC"].ToString(), MajorId, MinorId, false, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "ABSGraphics", "Anti-Lock Brakes Setting", Hints["HintABSSetting"].ToString(), MajorId, MinorId, true, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "IsAbsInAction", "Anti-Lock Brakes Operating", Hints["HintABS2"].ToString(), MajorId, MinorId, false, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "EngineMap", "Engine Map Setting", Hints["HintEngineMap"].ToString(), MajorId, MinorId, true, true, true, true, iOrder++);
            // DRS Allowed passes true only for IsPrio1Enabled, while Speed and RPM above pass true
            // only for IsPrio0Enabled.
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "IsDrsAllowed", "DRS Allowed", Hints["HintDRSAllowed"].ToString(), MajorId, MinorId, false, true, false, false, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "IsPitLimiterOn", "Pit Limiter Warning", Hints["Hint3DigitPitLimiter"].ToString(), MajorId, MinorId, false, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "IsInPitLedDisplay", "Pitlane Warning", Hints["HintPitLane"].ToString(), MajorId, MinorId, false, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "IsTcInAction", "Traction Control", Hints["HintTC"].ToString(), MajorId, MinorId, false, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "LapNumber", "Lap Number", Hints["HintLapNumber"].ToString(), MajorId, MinorId, true, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "Position", "Position", Hints["HintPosition"].ToString(), MajorId, MinorId, true, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "Sector", "Sector", Hints["HintSector"].ToString(), MajorId, MinorId, false, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "iERS", "ERS", Hints["HintERS"].ToString(), MajorId, MinorId, true, true, true, true, iOrder++);
            PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL.PRIO_OFF, "iBrakeBias", "Brake Bias", Hints["HintBBal"].ToString(), MajorId, MinorId, false, true, true, true, iOrder++);
        }
        /// <summary>
        /// Checks the key against the game's telemetry list and adds a display entry whose required
        /// telemetry is the key alone. With a negative MajorId, the entry is created as available
        /// without consulting the config.
        /// </summary>
        private void PrivateLedThreeDigitTelemetrySelectionInitialize(LED_PRIORITY_LEVEL DefaultPrioLevel, string Key, string Label, string Hint, int MajorId, int MinorId, bool IsPrio0Enabled, bool IsPrio1Enabled, bool IsPrio2Enabled, bool IsPrio3Enabled, int Order)
        {
            bool available = true;

            if (MajorId >= 0)
            {
                PCXmlFileGameConfig objPCXmlFileGameConfig = new PCXmlFileGameConfig();
                // A new configuration object is built and initialized for each of the eighteen
                // calls.
                objPCXmlFileGameConfig.Initialize();

                int GameIndex = objPCXmlFileGameConfig.GameIndexGet(MajorId, MinorId);

                // For an unknown game, this logs an error and returns before the entry is created.
                // That key is then absent from ItemSettingsDisplayLed, and the priority getters
                // and resets do not see it.
                if (GameIndex < 0)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlTabLed::PrivateLedThreeDigitTelemetrySelectionInitialize failed! GameIndex < 0");
                    return;
                }
                // Uses List<string>.Contains, an exact case-sensitive match.
                // LedThreeDigitTelemetrySupportUpdate compares ignoring case.
                if (objPCXmlFileGameConfig.TelemetryListList[GameIndex].Contains(Key) == false)
                {
                    available = false;
                }
            }

            PCLedDisplayControlBindingValue NewLEDDisplaySetting = new PCLedDisplayControlBindingValue(DefaultPrioLevel, Key, Label, Hint, available, IsPrio0Enabled, IsPrio1Enabled, IsPrio2Enabled, IsPrio3Enabled, new[] { Key }, Order);
            ItemSettingsDisplayLed.TryAdd(Key, NewLEDDisplaySetting);
        }
        /// <summary>
        /// Refreshes the availability of every display entry with the same rule as the rev and flag
        /// updates. A null game list marks all display entries available.
        /// </summary>
        public void LedThreeDigitTelemetrySupportUpdate(int MajorId, int MinorId)
        {
            List<string> liGameTelemetry = null;

            if (MajorId >= 0)
            {
                liGameTelemetry = PrivateGetGameTelemetryList(MajorId, MinorId);
            }

            foreach (var telemetryItem in ItemSettingsDisplayLed)
            {
                bool available = true;
                PCLedDisplayControlBindingValue displayControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedDisplayControlBindingValue;
                if (displayControlBindingValue != null)
                {
                    if (liGameTelemetry == null)
                    {
                        displayControlBindingValue.IsTelemetryAvailable = true;
                    }
                    else
                    {
                        // RequiredTelemetry was set to new[] { Key } at creation, so this loop
                        // checks a single name: the entry is available exactly when the game lists
                        // its key, ignoring case.
                        foreach (string RequireTelemetry in displayControlBindingValue.RequiredTelemetry)
                        {
                            if (liGameTelemetry.FindIndex(x => x.Equals(RequireTelemetry, StringComparison.OrdinalIgnoreCase)) == -1)
                            {
                                available = false;
                                break;
                            }
                        }


                        displayControlBindingValue.IsTelemetryAvailable = available;
                    }
                }
            }
        }
        /// <summary>
        /// Shows the shift-point bracket options when the wheel supports rev LEDs, when the rim
        /// supports backlight buttons, or when the rim rev toggle is on, tested in that order.
        /// Otherwise it hides them.
        /// </summary>
        public void LedThreeDigitShiftPointBracketOptionVisibilityUpdate()
        {
            if (DeviceSteeringWheelSupportsRevLed == true)
            {
                ShowBracketSettings = true;
            }
            else if (DeviceWheelRimSupportsBacklightButtons == true)
            {
                ShowBracketSettings = true;
            }
            else if (ItemSettingsRevLed["REV_LED_ENABLED"].BoolValue == true)
            {
                ShowBracketSettings = true;
            }
            else
            {
                ShowBracketSettings = false;
            }
        }
        /// <summary>
        /// Calls DefaultValueApply on each display entry. The enable toggle is a plain
        /// ControlBindingValue and is skipped.
        /// </summary>
        private void PrivateLedThreeDigitTelemetrySelectionDefaultSettingsSet()
        {

            foreach (var telemetryItem in ItemSettingsDisplayLed)
            {
                PCLedDisplayControlBindingValue displayControlBindingValue = (ControlBindingValue)telemetryItem.Value as PCLedDisplayControlBindingValue;
                if (displayControlBindingValue != null)
                {
                    displayControlBindingValue.DefaultValueApply();
                }
            }
        }
        //------------------------------------------------------------------------------------------
        //                        TAB DISPLAY LEDS BUTTONS END
        //------------------------------------------------------------------------------------------

        //------------------------------------------------------------------------------------------
        //                        HELPER FUNCTIONS
        //------------------------------------------------------------------------------------------
        private int TelemtryListMax = 23;

        /// <summary>
        /// Builds every LED container for the active profile's game, or for no game, then applies
        /// first-run defaults. Initialization must come first, because the default pass indexes
        /// entries such as "DISPLAY_LED_ENABLED" and "RpmSliderRawRpmMax" that exist only
        /// afterwards.
        /// </summary>
        public PCUiUserControlTabLed()
        {
            // Passing -1 lets InitializeDockPanels fall back to the active profile's game.
            InitializeDockPanels(-1, -1);
            PrivateLedDefaultSettingsSet();
        }
        /// <summary>
        /// A MajorId of -1 means none was given, so the active profile's ids replace it unless
        /// those are -1 too. In that case the initializers run with -1 and treat every telemetry
        /// item as available. An explicit MajorId is kept as passed, together with MinorId.
        /// </summary>
        public void InitializeDockPanels(int MajorId = -1, int MinorId = -1)
        {
            // Reads the active profile ids from PCUiUserControlTabSaveLoad.Instance, which must
            // already exist when this runs.
            int ActiveMajorId = PCUiUserControlTabSaveLoad.Instance.ActiveProfileGameMajorId;
            int ActiveMinorId = PCUiUserControlTabSaveLoad.Instance.ActiveProfileGameMinorId;

            if (-1 == MajorId && -1 != ActiveMajorId)
            {
                MajorId = ActiveMajorId;
                MinorId = ActiveMinorId;
            }

            // Order matters: the rev initializers leave the shared Order field at 13, and the
            // backlight helpers then continue numbering from it.
            PrivateLedThreeDigitInitialize(MajorId, MinorId);
            PrivateLedRevInitialize(MajorId, MinorId);
            PrivateLedFlagsInitialize(MajorId, MinorId);
            PrivateLedBacklightButtonsInitialize(MajorId, MinorId);

            // Assigns the backing fields directly, so no change notifications are raised here.
            m_VelvalioVersion = APP.APP_VERSION;
            m_IconTelemetryWarningVisibility = Visibility.Hidden;
        }
        /// <summary>
        /// Re-evaluates telemetry availability for all five groups without rebuilding any entry,
        /// using the same -1 fallback to the active profile as InitializeDockPanels.
        /// </summary>
        public void RefreshDockPanels(int MajorId = -1, int MinorId = -1)
        {
            int ActiveMajorId = PCUiUserControlTabSaveLoad.Instance.ActiveProfileGameMajorId;
            int ActiveMinorId = PCUiUserControlTabSaveLoad.Instance.ActiveProfileGameMinorId;

            if (-1 == MajorId && -1 != ActiveMajorId)
            {
                MajorId = ActiveMajorId;
                MinorId = ActiveMinorId;
            }

            // With a non-negative MajorId, one refresh loads the game configuration seven times.
            // That is once each for the display, flag and backlight groups, and twice each for the
            // rev and raw rev updates, one per container.
            LedThreeDigitTelemetrySupportUpdate(MajorId, MinorId);
            LedRevTelemetrySupportUpdate(MajorId, MinorId);
            LedRevRawTelemetrySupportUpdate(MajorId, MinorId);
            LedFlagTelemetryTelemetrySupportUpdate(MajorId, MinorId);
            LedBacklightButtonsTelemetrySupportUpdate(MajorId, MinorId);
        }
        /// <summary>
        /// Applies factory defaults once per current-user registry, recorded by a boolean
        /// "DefaultSettings" value under the LED key.
        /// </summary>
        private void PrivateLedDefaultSettingsSet()
        {
            bool IsDefaultSettingsApplied = false;

            // If the value cannot be read, it is created holding the local's value after the
            // failed read, which starts false, and the defaults below are applied.
            if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Led", "DefaultSettings", ref IsDefaultSettingsApplied) == false)
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Led", "DefaultSettings", IsDefaultSettingsApplied);
            }

            // Once the flag reads true, later constructions keep the loaded settings instead of
            // resetting them.
            if (IsDefaultSettingsApplied)
            {
                return;
            }

            // Turns on the display, rim rev and flag groups before resetting their entries.
            ItemSettingsDisplayLed["DISPLAY_LED_ENABLED"].BoolValue = true;
            ItemSettingsRevLed["REV_LED_ENABLED"].BoolValue = true;
            ItemSettingsLedFlags["LED_FLAGS_ENABLED"].BoolValue = true;

            // Resets every group for both rim and base. This covers display priorities, rev
            // colors, rev thresholds in percentage or raw form according to each side's raw
            // toggle, raw colors and thresholds, flag colors and backlight colors.
            PrivateLedThreeDigitTelemetrySelectionDefaultSettingsSet();
            PrivateLedRevTelemetrySelectionDefaultSettingsSet("WheelRim");
            PrivateLedRevTelemetrySelectionDefaultSettingsSet("WheelBase");
            PrivateLedRevTelemetryRpmDefaultSettingsSet("WheelRim");
            PrivateLedRevTelemetryRpmDefaultSettingsSet("WheelBase");
            PrivateLedRawRevTelemetrySelectionDefaultSettingsSet("WheelRim");
            PrivateLedRawRevTelemetrySelectionDefaultSettingsSet("WheelBase");
            PrivateLedRawRevTelemetryRpmDefaultSettingsSet("WheelRim");
            PrivateLedRawRevTelemetryRpmDefaultSettingsSet("WheelBase");
            PrivateLedFlagsTelemetrySelectionDefaultSettingsSet();
            PrivateBacklightButtonsTelemetrySelectionDefaultSettingsSet();

            // Written only after every reset has returned. An exception in any reset leaves the
            // flag unset, so the defaults are attempted again next time.
            IsDefaultSettingsApplied = true;
            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Led", "DefaultSettings", IsDefaultSettingsApplied);
        }
        /// <summary>
        /// Loads the game configuration, looks up the game's index from MajorId and MinorId, and
        /// returns that game's telemetry name list, or null when the game is not found. The flag,
        /// rev and display updates treat null as everything available, while the backlight update
        /// leaves its items unchanged.
        /// </summary>
        private List<string> PrivateGetGameTelemetryList(int MajorId, int MinorId)
        {
            // A new configuration object is built and initialized on every call.
            PCXmlFileGameConfig objPCXmlFileGameConfig = new PCXmlFileGameConfig();
            objPCXmlFileGameConfig.Initialize();

            int GameIndex = objPCXmlFileGameConfig.GameIndexGet(MajorId, MinorId);

            if (GameIndex < 0)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlTabLed::LedRevTelemetryTelemetrySupportUpdate failed! GameIndex < 0");
                return null;
            }
            return objPCXmlFileGameConfig.TelemetryListList[GameIndex];
        }

        private bool m_DisplayTelemetryDataListIsExpanded;
        /// <summary>
        /// Each set writes the value into the application settings and saves them immediately. The
        /// getter reads only the field.
        /// </summary>
        public bool DisplayTelemetryDataListIsExpanded
        {
            get { return m_DisplayTelemetryDataListIsExpanded; }
            set
            {
                m_DisplayTelemetryDataListIsExpanded = value;
                Properties.Settings.Default.DisplayTelemetryDataListIsExpanded = m_DisplayTelemetryDataListIsExpanded;
                Properties.Settings.Default.Save();
                OnPropertyChanged("DisplayTelemetryDataListIsExpanded");
            }
        }
        private bool m_RevLedsTelemetryDataListIsExpanded;
        public bool RevLedsTelemetryDataListIsExpanded
        {
            get { return m_RevLedsTelemetryDataListIsExpanded; }
            set
            {
                m_RevLedsTelemetryDataListIsExpanded = value;
                Properties.Settings.Default.RevLedsTelemetryDataListIsExpanded = m_RevLedsTelemetryDataListIsExpanded;
                Properties.Settings.Default.Save();
                OnPropertyChanged("RevLedsTelemetryDataListIsExpanded");
            }
        }
        private bool m_FlagLedsTelemetryDataListIsExpanded;
        public bool FlagLedsTelemetryDataListIsExpanded
        {
            get { return m_FlagLedsTelemetryDataListIsExpanded; }
            set
            {
                m_FlagLedsTelemetryDataListIsExpanded = value;
                Properties.Settings.Default.FlagLedsTelemetryDataListIsExpanded = m_FlagLedsTelemetryDataListIsExpanded;
                Properties.Settings.Default.Save();
                OnPropertyChanged("FlagLedsTelemetryDataListIsExpanded");
            }
        }
        private bool m_RevLedsIsExpanded;
        public bool RevLedsIsExpanded
        {
            get { return m_RevLedsIsExpanded; }
            set
            {
                m_RevLedsIsExpanded = value;
                Properties.Settings.Default.RevLedsIsExpanded = m_RevLedsIsExpanded;
                Properties.Settings.Default.Save();
                OnPropertyChanged("RevLedsIsExpanded");
            }
        }
        /// <summary>
        /// Plain notifying property, kept separately from the REV_LED_BRIGHTNESS and
        /// LED_FLAGS_BRIGHTNESS container entries.
        /// </summary>
        private int m_RevLedBrightness;
        public int RevLedBrightness
        {
            get { return m_RevLedBrightness; }
            set
            {
                m_RevLedBrightness = value;
                OnPropertyChanged("RevLedBrightness");
            }
        }
        private int m_FlagLedBrightness;
        public int FlagLedBrightness
        {
            get { return m_FlagLedBrightness; }
            set
            {
                m_FlagLedBrightness = value;
                OnPropertyChanged("FlagLedBrightness");
            }
        }

        /// <summary>
        /// InitializeDockPanels assigns APP.APP_VERSION to this field directly, without
        /// notification.
        /// </summary>
        private String m_VelvalioVersion = "";
        public String VelvalioVersion
        {
            get { return m_VelvalioVersion; }
            set
            {
                m_VelvalioVersion = value;
                OnPropertyChanged("VelvalioVersion");
            }
        }

        /// <summary>
        /// Starts hidden, and InitializeDockPanels resets it to hidden.
        /// </summary>
        private Visibility m_IconTelemetryWarningVisibility = Visibility.Hidden;
        public Visibility IconTelemetryWarningVisibility
        {
            get { return m_IconTelemetryWarningVisibility; }
            set
            {
                m_IconTelemetryWarningVisibility = value;
                OnPropertyChanged("IconTelemetryWarningVisibility");

            }
        }


        private Visibility m_TelemetryWarningVisibility = Visibility.Hidden;
        public Visibility TelemetryWarningVisibility
        {
            get { return m_TelemetryWarningVisibility; }
            set
            {
                m_TelemetryWarningVisibility = value;
                OnPropertyChanged("TelemetryWarningVisibility");
            }
        }


        private bool m_DeviceSteeringWheelPresent;
        public bool DeviceSteeringWheelPresent
        {
            get { return m_DeviceSteeringWheelPresent; }

            set
            {
                m_DeviceSteeringWheelPresent = value;
                OnPropertyChanged("DeviceSteeringWheelPresent");
            }
        }
        private bool m_DevicePodiumDDPresent;
        public bool DevicePodiumDDPresent
        {
            get { return m_DevicePodiumDDPresent; }

            set
            {
                m_DevicePodiumDDPresent = value;
                OnPropertyChanged("DevicePodiumDDPresent");
            }
        }
        /// <summary>
        /// Starts true, while the other device capability flags here start false.
        /// </summary>
        private bool m_DeviceSteeringWheelSupportsLedDisplay = true;
        public bool DeviceSteeringWheelSupportsLedDisplay
        {
            get { return m_DeviceSteeringWheelSupportsLedDisplay; }

            set
            {
                m_DeviceSteeringWheelSupportsLedDisplay = value;
                OnPropertyChanged("DeviceSteeringWheelSupportsLedDisplay");
            }
        }
        private bool m_DeviceWheelRimSupportsBacklightButtons;
        public bool DeviceWheelRimSupportsBacklightButtons
        {
            get { return m_DeviceWheelRimSupportsBacklightButtons; }
            set
            {
                m_DeviceWheelRimSupportsBacklightButtons = value;
                OnPropertyChanged("DeviceWheelRimSupportsBacklightButtons");
            }
        }
        private bool m_IsAnyRGBPickerOpen;

        public bool IsAnyRGBPickerOpen
        {
            get
            {
                return m_IsAnyRGBPickerOpen;
            }
            set
            {
                // Returns early when the value is unchanged, so setting the same value raises no
                // notification.
                if (m_IsAnyRGBPickerOpen == value)
                {
                    return;
                }
                m_IsAnyRGBPickerOpen = value;
                OnPropertyChanged("IsAnyRGBPickerOpen");
            }
        }
        private bool m_DeviceSteeringWheelSupportsFlagLed;
        public bool DeviceSteeringWheelSupportsFlagLed
        {
            get { return m_DeviceSteeringWheelSupportsFlagLed; }
            set
            {
                m_DeviceSteeringWheelSupportsFlagLed = value;
                OnPropertyChanged("DeviceSteeringWheelSupportsFlagLed");
            }
        }
        private bool m_DeviceSteeringWheelSupportsRevLed;
        public bool DeviceSteeringWheelSupportsRevLed
        {
            get { return m_DeviceSteeringWheelSupportsRevLed; }
            set
            {
                m_DeviceSteeringWheelSupportsRevLed = value;
                OnPropertyChanged("DeviceSteeringWheelSupportsRevLed");
            }
        }
        private bool m_DeviceSteeringWheelOrWheelBaseSupportsRevLed;
        public bool DeviceSteeringWheelOrWheelBaseSupportsRevLed
        {
            get { return m_DeviceSteeringWheelOrWheelBaseSupportsRevLed; }
            set
            {
                m_DeviceSteeringWheelOrWheelBaseSupportsRevLed = value;
                OnPropertyChanged("DeviceSteeringWheelOrWheelBaseSupportsRevLed");
            }
        }
        private bool m_DeviceWheelBaseSupportsRGBLeds;
        public bool DeviceWheelBaseSupportsRGBLeds
        {
            get { return m_DeviceWheelBaseSupportsRGBLeds; }
            set
            {
                m_DeviceWheelBaseSupportsRGBLeds = value;
                OnPropertyChanged("DeviceWheelBaseSupportsRGBLeds ");
            }
        }
        private bool m_PreviousDeviceWheelRimRevLedRGB;
        private bool m_DeviceWheelRimRevLedRGB;
        public bool DeviceWheelRimRevLedRGB
        {
            get { return m_DeviceWheelRimRevLedRGB; }
            set
            {
                // Keeps the value from before the latest set in m_PreviousDeviceWheelRimRevLedRGB,
                // so old and new rim RGB state can be compared.
                m_PreviousDeviceWheelRimRevLedRGB = m_DeviceWheelRimRevLedRGB;
                m_DeviceWheelRimRevLedRGB = value;
                OnPropertyChanged("DeviceWheelRimRevLedRGB");
            }
        }
        private bool m_DeviceWheelRimRevLedSingle;
        public bool DeviceWheelRimRevLedSingle
        {
            get { return m_DeviceWheelRimRevLedSingle; }
            set
            {
                m_DeviceWheelRimRevLedSingle = value;
                OnPropertyChanged("DeviceWheelRimRevLedSingle");
            }
        }
        private bool m_DeviceWheelRimRevLedThree;
        public bool DeviceWheelRimRevLedThree
        {
            get { return m_DeviceWheelRimRevLedThree; }
            set
            {
                m_DeviceWheelRimRevLedThree = value;
                OnPropertyChanged("DeviceWheelRimRevLedThree");
            }
        }
        private bool m_DeviceWheelRimHasPBME;
        public bool DeviceWheelRimHasPBME
        {
            get { return m_DeviceWheelRimHasPBME; }
            set
            {
                m_DeviceWheelRimHasPBME = value;
                OnPropertyChanged("DeviceWheelRimHasPBME");
            }
        }
        private bool m_DeviceWheelRimHasPBMR;
        public bool DeviceWheelRimHasPBMR
        {
            get { return m_DeviceWheelRimHasPBMR; }
            set
            {
                m_DeviceWheelRimHasPBMR = value;
                OnPropertyChanged("DeviceWheelRimHasBMR");
            }
        }
        private bool m_DeviceWheelRimIsBMWM4GT3;
        public bool DeviceWheelRimIsBMWM4GT3
        {
            get { return m_DeviceWheelRimIsBMWM4GT3; }
            set
            {
                m_DeviceWheelRimIsBMWM4GT3 = value;
                OnPropertyChanged("DeviceWheelRimIsBMWM4GT3");
            }
        }
        private bool m_DeviceWheelRimIsGTSWX;
        public bool DeviceWheelRimIsGTSWX
        {
            get { return m_DeviceWheelRimIsGTSWX; }
            set
            {
                m_DeviceWheelRimIsGTSWX = value;
                OnPropertyChanged("DeviceWheelRimIsGTSWX");
            }
        }
        private bool m_DeviceWheelRimIsPVGT;
        public bool DeviceWheelRimIsPVGT
        {
            get { return m_DeviceWheelRimIsPVGT; }
            set
            {
                m_DeviceWheelRimIsPVGT = value;
                OnPropertyChanged("DeviceWheelRimIsPVGT");
            }
        }
        private bool m_DeviceWheelRimIsBentley;
        public bool DeviceWheelRimIsBentley
        {
            get { return m_DeviceWheelRimIsBentley; }
            set
            {
                m_DeviceWheelRimIsBentley = value;
                OnPropertyChanged("DeviceWheelRimIsBentley");
            }
        }
        private bool m_DeviceWheelRimIsRForm;
        public bool DeviceWheelRimIsRForm
        {
            get { return m_DeviceWheelRimIsRForm; }
            set
            {
                m_DeviceWheelRimIsRForm = value;
                OnPropertyChanged("DeviceWheelRimIsRForm");
            }
        }


        private bool m_DeviceWheelRimIsESports;
        public bool DeviceWheelRimIsESports
        {
            get { return m_DeviceWheelRimIsESports; }
            set
            {
                m_DeviceWheelRimIsESports = value;
                OnPropertyChanged("DeviceWheelRimIsESports");
            }
        }
        private bool m_DeviceWheelRimIsESportsV2;
        public bool DeviceWheelRimIsESportsV2
        {
            get { return m_DeviceWheelRimIsESportsV2; }
            set
            {
                m_DeviceWheelRimIsESportsV2 = value;
                OnPropertyChanged("DeviceWheelRimIsESportsV2");
            }
        }

        private bool m_DeviceWheelLedBrightnessSupported;
        public bool DeviceWheelLedBrightnessSupported
        {
            get { return m_DeviceWheelLedBrightnessSupported; }
            set
            {
                m_DeviceWheelLedBrightnessSupported = value;
                OnPropertyChanged("DeviceWheelLedBrightnessSupported");
            }
        }
        private bool m_DeviceWheelBaseHasRevLeds;
        public bool DeviceWheelBaseHasRevLeds
        {
            get { return m_DeviceWheelBaseHasRevLeds; }
            set
            {
                m_DeviceWheelBaseHasRevLeds = value;
                OnPropertyChanged("DeviceWheelBaseHasRevLeds");
            }
        }
        private bool m_DeviceWheelHasRevLeds;
        public bool DeviceWheelHasRevLeds
        {
            get { return m_DeviceWheelHasRevLeds; }
            set
            {
                m_DeviceWheelHasRevLeds = value;
                OnPropertyChanged("DeviceWheelHasRevLeds");
            }
        }

        /// <summary>
        /// Stays -1 until a game support type is assigned.
        /// </summary>
        private short m_GameSupportType = -1;
        public short GameSupportType
        {
            get { return m_GameSupportType; }
            set
            {
                m_GameSupportType = value;
                OnPropertyChanged("GameSupportType");
            }
        }

        private bool m_IsCustomGameProfile;
        public bool IsCustomGameProfile
        {
            get { return m_IsCustomGameProfile; }
            set
            {
                m_IsCustomGameProfile = value;
                OnPropertyChanged("IsCustomGameProfile");
            }
        }

        private string m_TextblockWarning = "";
        public string TextblockWarning
        {
            get { return m_TextblockWarning; }
            set
            {
                m_TextblockWarning = value;
                OnPropertyChanged("TextblockWarning");
            }
        }
        private string m_TextLoadedDeviceWheelSetting;
        public string TextLoadedDeviceWheelSetting
        {
            get { return m_TextLoadedDeviceWheelSetting; }
            set
            {
                m_TextLoadedDeviceWheelSetting = value;
                OnPropertyChanged("TextLoadedDeviceWheelSetting");
            }
        }
        private bool m_IsRpmRaw = false;
        public bool IsRpmRaw
        {
            get { return m_IsRpmRaw; }
            set
            {
                m_IsRpmRaw = value;
                OnPropertyChanged("IsRpmRaw");
            }
        }
        private bool m_IsUserEditing;
        public bool IsUserEditing
        {
            get
            {
                return m_IsUserEditing;
            }
            set
            {
                // Same early return as IsAnyRGBPickerOpen: an unchanged value raises no
                // notification.
                if (m_IsUserEditing == value)
                {
                    return;
                }
                m_IsUserEditing = value;
                OnPropertyChanged("IsUserEditing");
            }
        }
        /// <summary>
        /// Also returns early when the value is unchanged.
        /// </summary>
        private bool m_IsTelemetryLive;
        public bool IsTelemetryLive
        {
            get
            {
                return m_IsTelemetryLive;
            }
            set
            {
                if (m_IsTelemetryLive == value)
                {
                    return;
                }
                m_IsTelemetryLive = value;
                OnPropertyChanged("m_IsTelemetryLive");
            }
        }
        /// <summary>
        /// Handles a preview mouse-down. It forwards the event to the rim and base rev view models
        /// and closes every open palette. Then it widens stored RPM bounds so that each max is at
        /// least, and each min at most, the value the matching slider helper computes. Bounds are
        /// only pushed outward here.
        /// </summary>
        public void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            PCDeviceWheelLedRev.OnPreviewMouseDown(sender, e);
            PCDeviceBaseLedRev.OnPreviewMouseDown(sender, e);
            LedRevPaletteCloseAll();
            LedRawRevPaletteCloseAll();
            LedFlagPaletteCloseAll();

            // Example: take the raw rim defaults (sliders 6500-8100, flash 8200) and a
            // TelemetryValue converting to at most 8200. GetMaxRpmFromSliders then returns 8450
            // and GetMinRpmFromSliders 6250, so the default bounds 20000 and 1000 stay as they
            // are.
            if (ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue < GetMaxRpmFromSliders(false))
            {
                ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].IntValue = GetMaxRpmFromSliders(false);
            }
            // A stored min of 7000 with the lowest slider at 6500 is lowered to 6250.
            if (ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue > GetMinRpmFromSliders(false))
            {
                ItemSettingsRevLedRaw["RpmSliderRawRpmMin"].IntValue = GetMinRpmFromSliders(false);
            }
            if (ItemSettingsRevLedRawBase["RpmSliderRawRpmMax"].IntValue < GetMaxRpmFromSliders(true))
            {
                ItemSettingsRevLedRawBase["RpmSliderRawRpmMax"].IntValue = GetMaxRpmFromSliders(true);
            }
            if (ItemSettingsRevLedRawBase["RpmSliderRawRpmMin"].IntValue > GetMinRpmFromSliders(true))
            {
                ItemSettingsRevLedRawBase["RpmSliderRawRpmMin"].IntValue = GetMinRpmFromSliders(true);
            }
            // BacklightButtons Max and Min section
            if (ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue < GetMaxRpmFromSlidersBacklightButtons())
            {
                // Backlight bounds follow the same rule, using the per-button RevLed values.
                ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue = GetMaxRpmFromSlidersBacklightButtons();
            }
            if (ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue > GetMinRpmFromSlidersBacklightButtons())
            {
                ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue = GetMinRpmFromSlidersBacklightButtons();
            }
        }

        /// <summary>
        /// Returns the display entry "RpmSliderRawFlash" plus a 250 margin when the value is below
        /// 20000, and unchanged otherwise. For example, 8200 gives 8450 and 20000 gives 20000.
        /// </summary>
        public int GetMaxFromDisplaySlider()
        {
            int? result;
            result = null;

            int raw_flash = ItemSettingsDisplayLed["RpmSliderRawFlash"].IntValue;
            // result starts null, so this comparison always takes raw_flash.
            if (result == null || raw_flash > result)
            {
                result = raw_flash;
            }
            if (result < 20000)
            {
                return 250 + result.Value;
            }
            else
            {
                return result.Value;
            }
           
        }

        /// <summary>
        /// Mirror of GetMaxFromDisplaySlider: it subtracts 250 when the value is positive, so 8200
        /// gives 7950, while 0 or a negative value is returned as is.
        /// </summary>
        public int GetMinFromDisplaySlider()
        {
            int? result;
            result = null;

            int raw_flash = ItemSettingsDisplayLed["RpmSliderRawFlash"].IntValue;


            if (result == null || raw_flash < result)
            {
                result = raw_flash;
            }
            if (result > 0)
            {
                return result.Value - 250;
            }
            else
            {
                return result.Value;
            }
        }
        /// <summary>
        /// Returns the highest raw rev threshold plus a 250 margin. It considers the nine LED
        /// sliders, the flash slider, and as an eleventh value the RpmMax entry's TelemetryValue
        /// converted with Convert.ToInt32. Below 20000 the margin is added, so 19900 yields 20150,
        /// while 20100 is returned as 20100.
        /// </summary>
        public int GetMaxRpmFromSliders(bool IsBase) // true = Base RevLed / false = Rev LED.
        {
            int? result;
            result = null;
            int[] sliderValues = new int[11];


            if (IsBase)
            {
                // Sliders (without Flash - slider)
                for (int i = 0; i < 9; i++)
                {
                    // Keys are "RpmSliderRaw" followed by 1 to 9, matching
                    // PrivateLedRawRevRpmSlidersInitialize.
                    sliderValues[i] = ItemSettingsRevLedRawBase["RpmSliderRaw" + (i + 1).ToString()].IntValue;
                }
                // Flash Slider
                sliderValues[9] = ItemSettingsRevLedRawBase["RpmSliderRawFlash"].IntValue;
                sliderValues[10] = Convert.ToInt32(ItemSettingsRevLedRawBase["RpmSliderRawRpmMax"].TelemetryValue);

            }
            else
            {
                // Sliders (without Flash - slider)
                for (int i = 0; i < 9; i++)
                {
                    sliderValues[i] = ItemSettingsRevLedRaw["RpmSliderRaw" + (i + 1).ToString()].IntValue;
                }
                // Flash Slider
                sliderValues[9] = ItemSettingsRevLedRaw["RpmSliderRawFlash"].IntValue;
                sliderValues[10] = Convert.ToInt32(ItemSettingsRevLedRaw["RpmSliderRawRpmMax"].TelemetryValue);
            }

            // result starts null, so the first value always seeds it, and any larger value
            // replaces it afterwards.
            for (int i = 0; i < sliderValues.Length; i++)
            {
                if (result == null || sliderValues[i] > result)
                {
                    result = sliderValues[i];
                }
            }
            if (result < 20000)
            {
                return 250 + result.Value;
            }
            else
            {
                return result.Value;
            }

        }
        /// <summary>
        /// Returns the lowest of the nine raw LED sliders and the flash slider, minus a 250 margin,
        /// or the lowest value unchanged if it is 0 or below. With defaults the lowest is 6500,
        /// giving 6250. A lowest of 100 gives -150, since only non-positive values skip the
        /// subtraction.
        /// </summary>
        public int GetMinRpmFromSliders(bool IsBase) // true = Base RevLed / false = Rev LED.
        {
            int? result;
            result = null;
            // Ten values only: the RpmMax entry that GetMaxRpmFromSliders includes has no
            // counterpart here, so only the sliders and the flash slider decide the minimum.
            int[] sliderValues = new int[10];

            if (IsBase)
            {
                // Sliders (without Flash - slider)
                for (int i = 0; i < 9; i++)
                {
                    sliderValues[i] = ItemSettingsRevLedRawBase["RpmSliderRaw" + (i + 1).ToString()].IntValue;
                }
                // Flash Slider
                sliderValues[9] = ItemSettingsRevLedRawBase["RpmSliderRawFlash"].IntValue;
            }
            else
            {
                // Sliders (without Flash - slider)
                for (int i = 0; i < 9; i++)
                {
                    sliderValues[i] = ItemSettingsRevLedRaw["RpmSliderRaw" + (i + 1).ToString()].IntValue;
                }
                // Flash Slider
                sliderValues[9] = ItemSettingsRevLedRaw["RpmSliderRawFlash"].IntValue;
            }

            for (int i = 0; i < sliderValues.Length; i++)
            {
                if (result == null || sliderValues[i] < result)
                {
                    result = sliderValues[i];
                }
            }
            if (result > 0)
            {
                return result.Value - 250;
            } 
            else
            {
                return result.Value;
            }
        }
        /// <summary>
        /// Computes the lowest per-button RevLed value from the "_RedRevLed" entries of buttons 1
        /// to 12, minus a 250 margin, with a floor of 0. If those values are the construction
        /// defaults, 5600 to 6800, the lowest is 5600 and the result is 5350.
        /// </summary>
        public int GetMinRpmFromSlidersBacklightButtons()
        {
            float? result;
            result = null;


            float[] sliderValues = new float[13];

            // Sliders (without Flash - slider)
            for (int i = 1; i < 13; i++)
            {
                string Key = "Button" + i.ToString() + "_RedRevLed";
                string KeyRGBGreen = "Button" + i.ToString() + "_GreenRevLed";
                string KeyRGBBlue = "Button" + i.ToString() + "_BlueRevLed";
                string KeyRGBBrightness = "Button" + i.ToString() + "_BrightnessRevLed";

                // Button i fills slot i-1. Slot 12 is overwritten on every pass and ends holding
                // Button12's value a second time.
                sliderValues[i-1] = ItemSettingsBacklightButtons[Key].RevLedValue;
                sliderValues[12] = ItemSettingsBacklightButtons[Key].RevLedValue;
            }
            for (int i = 0; i < sliderValues.Length; i++)
            {
                // The first slot seeds result unconditionally, and afterwards only values above 0
                // and below the current result replace it. A 0 from Button1 therefore stays the
                // minimum, while zeros from later buttons are passed over.
                if (result == null || (sliderValues[i] < result && sliderValues[i] > 0))
                {
                    result = sliderValues[i];
                }
            }

            // Values above 250 lose the margin, e.g. 5600 becomes 5350. A value of 250 or less
            // returns 0, so the result is never negative.
            if ((int)result > 250)
            {
                return (int)result - 250;
            }
            else if ((int)result <= 250)
            {
                return 0;
            }
            else
            {
                return (int)result;
            }
        }
        /// <summary>
        /// Finds the highest of the twelve "_RedRevLed" values and, in slot 12, Button12's
        /// "_BlueRevLed" value, since each pass overwrites that slot. Below 20000 a 250 margin is
        /// added, and above 20000 the result is capped at 20000. So 6800 gives 7050, 19900 gives
        /// 20150, and 25000 gives 20000.
        /// </summary>
        public int GetMaxRpmFromSlidersBacklightButtons()
        {
            float? result;
            result = null;
            float[] sliderValues = new float[13];

            // Sliders (without Flash - slider)
            for (int i = 1; i < 13; i++)
            {
                string KeyRGB = "Button" + i.ToString() + "_RedRevLed";
                string KeyRGBGreen = "Button" + i.ToString() + "_GreenRevLed";
                string KeyRGBBlue = "Button" + i.ToString() + "_BlueRevLed";
                string KeyRGBBrightness = "Button" + i.ToString() + "_BrightnessRevLed";

                sliderValues[i-1] = ItemSettingsBacklightButtons[KeyRGB].RevLedValue;
                sliderValues[12] = ItemSettingsBacklightButtons[KeyRGBBlue].RevLedValue;
            }
            for (int i = 0; i < sliderValues.Length; i++)
            {
                if (result == null || sliderValues[i] > result)
                {
                    result = sliderValues[i];
                }
            }

            // The cast to int truncates toward zero before comparing, so 19999.9 counts as 19999
            // and returns 20249.
            if ((int)result < 20000)
            {
                return 250 + (int)result;
            }
            else if ((int)result > 20000)
            {
                return 20000;
            }
            else
            {
                return (int)result;
            }
        }

        /// <summary>
        /// Copies the four LED color entries "Rpm", "IsPitLimiterOn", "IsInPit" and "RevLedFlash"
        /// between the percentage and raw rim containers, leaving slider entries untouched. UnitRpm
        /// 0 copies from percentage to raw, and any other value copies from raw to percentage. The
        /// base containers are not involved.
        /// </summary>
        public void CopyLedsColors()
        {
            if (PCUiUserControlFlyoutSettings.Instance.UnitRpm == 0) //rpm
            {
                // Copy existing ItemSettingsRevLed to ItemSettingsRevLedRaw table but keep the current Raw-Settings
                PCLedRevAndFlagControlBindingValue RpmLedItemSettingsRevLed = (ControlBindingValue)ItemSettingsRevLed["Rpm"] as PCLedRevAndFlagControlBindingValue;
                // Assigns through the indexer, so each target key is set to the object read from
                // the source container under the same key.
                ItemSettingsRevLedRaw["Rpm"] = RpmLedItemSettingsRevLed;

                PCLedRevAndFlagControlBindingValue IsPitLimiterOnLedItemSettingsRevLed = (ControlBindingValue)ItemSettingsRevLed["IsPitLimiterOn"] as PCLedRevAndFlagControlBindingValue;
                ItemSettingsRevLedRaw["IsPitLimiterOn"] = IsPitLimiterOnLedItemSettingsRevLed;

                PCLedRevAndFlagControlBindingValue IsInPitLedItemSettingsRevLed = (ControlBindingValue)ItemSettingsRevLed["IsInPit"] as PCLedRevAndFlagControlBindingValue;
                ItemSettingsRevLedRaw["IsInPit"] = IsInPitLedItemSettingsRevLed;

                PCLedRevAndFlagControlBindingValue RevLedFlashItemSettingsRevLed = (ControlBindingValue)ItemSettingsRevLed["RevLedFlash"] as PCLedRevAndFlagControlBindingValue;
                ItemSettingsRevLedRaw["RevLedFlash"] = RevLedFlashItemSettingsRevLed;

            }
            else // Percentage
            {
                // Copy existing ItemSettingsRevLedRaw to ItemSettingsRevLed table but keep the current Normal-Settings
                PCLedRevAndFlagControlBindingValue RpmLedItemSettingsRevLed = (ControlBindingValue)ItemSettingsRevLedRaw["Rpm"] as PCLedRevAndFlagControlBindingValue;
                // Within this class, the raw rim container receives "IsPitLimiterOn", "IsInPit"
                // and "RevLedFlash" only from the branch above. Its initializers add just "Rpm"
                // and the sliders.
                ItemSettingsRevLed["Rpm"] = RpmLedItemSettingsRevLed;

                PCLedRevAndFlagControlBindingValue IsPitLimiterOnLedItemSettingsRevLed = (ControlBindingValue)ItemSettingsRevLedRaw["IsPitLimiterOn"] as PCLedRevAndFlagControlBindingValue;
                ItemSettingsRevLed["IsPitLimiterOn"] = IsPitLimiterOnLedItemSettingsRevLed;
                PCLedRevAndFlagControlBindingValue IsInPitLedItemSettingsRevLed = (ControlBindingValue)ItemSettingsRevLedRaw["IsInPit"] as PCLedRevAndFlagControlBindingValue;
                ItemSettingsRevLed["IsInPit"] = IsInPitLedItemSettingsRevLed;
                PCLedRevAndFlagControlBindingValue RevLedFlashItemSettingsRevLed = (ControlBindingValue)ItemSettingsRevLedRaw["RevLedFlash"] as PCLedRevAndFlagControlBindingValue;
                ItemSettingsRevLed["RevLedFlash"] = RevLedFlashItemSettingsRevLed;
            }
        }
        //------------------------------------------------------------------------------------------
        //                        HELPER FUNCTIONS END
        //------------------------------------------------------------------------------------------
    }
}
