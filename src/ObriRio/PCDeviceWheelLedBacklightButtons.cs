/*
 * Drives the backlit wheel-rim buttons, numbered 1 to 12, through an EfsdLedButton device object.
 * Each button's colour comes from settings in the static
 * PCUiUserControlTabLed.ItemSettingsBacklightButtons table. UI relay commands bound in the
 * constructor push single-slot edits to the device and store the unscaled setting values under a
 * current-user registry key. PrivateDataSet instead pushes all twelve normal colours at once and
 * saves them on the device. Wheel and game events set m_IsWheelArrived, m_SkipTelemetry and
 * m_IsGameDetected, which gate the writes. On each telemetry frame, PrivatePrioSet walks three
 * per-button priority lists of COMMAND_ID values and lights each button with the first active
 * state, else a rev-LED threshold colour, else its normal colour.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace ObriRio
{
  /// <summary>
  /// Settings keys follow the pattern
  /// Button{n}_{Red|Green|Blue|Brightness}{Normal|Telemetry1|Telemetry2|Telemetry3|RevLed|RevLedFlash},
  /// with n from 1 to 12. The device calls take the zero-based index n−1. Initialize must run
  /// before any telemetry event, because the telemetry path dereferences the shared telemetry
  /// object that Initialize stores.
  /// </summary>
  public class PCDeviceWheelLedBacklightButtons
  {
    //
    // private enums
    //
    private enum COMMAND_ID
    {
      /// <summary>
      /// Members are numbered implicitly, from 0 for UNINITIALIZED to 14 for FLAGWHITE. Those
      /// integers are what the telemetry slots store in XmlAttributeValue, what the three priority
      /// lists hold, and the index used into TelemetryItems. Inserting a member anywhere but before
      /// MAXLEVEL shifts the number, and so the meaning, of every stored value after it.
      /// </summary>
      UNINITIALIZED,
      WHEELSPIN,
      WHEELLOCK,
      ISINPIT,
      ISPITLIMITERON,
      ISABSINACTION,
      ISTCINACTION,
      ISDRSALLOWED,
      ISDRSACTIVE,
      /// <summary>
      /// FLAGSALL matches whichever flag is active. PrivatePrioSet tests red, yellow, blue, green
      /// and white in that order, so red wins when several flags are shown at once.
      /// </summary>
      FLAGSALL,
      FLAGRED,
      FLAGYELLOW,
      FLAGBLUE,
      FLAGGREEN,
      FLAGWHITE,
      // ADD BEFORE HERE !
      MAXLEVEL
    };

    private enum RPM_COMMAND_ID
    {
      /// <summary>
      /// These values are explicit rather than counted, so MAXLEVEL here is 131072 and not a member
      /// count.
      /// </summary>
      UNINITIALIZED = 0,
      REV_LED_0 = 1,
      REV_LED_1 = 2,
      REV_LED_2 = 8,
      REV_LED_3 = 16,
      REV_LED_4 = 32,
      REV_LED_5 = 128,
      REV_LED_6 = 256,
      REV_LED_7 = 512,
      REV_LED_8 = 2048,
      REV_LED_9 = 4096,
      REV_LED_10 = 8192,
      REV_LED_11 = 32768,
      MAX_RPM = 65536,
      // ADD BEFORE HERE !
      MAXLEVEL = 131072
    };

    //
    // private fields
    //
    // STRINGS
    private const string REGISTRY_PATH_LED_BACKLIGHT_BUTTONS = "SOFTWARE\\ExampleVendor\\PodiumSuite\\Led\\BacklightButtons";

    // CLASSES
    private EndorFanatecSdkDll.EfsdLedButton m_DeviceLedBacklightButtons = new EndorFanatecSdkDll.EfsdLedButton();
    /// <summary>
    /// Bound to the wheel in EventWheelArrived, together with the m_IsRevLedSteeringWheel flag.
    /// </summary>
    private EndorFanatecSdkDll.EfsdLedRev m_DeviceRevLed = new EndorFanatecSdkDll.EfsdLedRev();

    /// <summary>
    /// Stays null until Initialize stores it. EventTelemetryDataReady and PrivatePrioSet call into
    /// it, so a telemetry frame arriving before Initialize would fail.
    /// </summary>
    private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;
    /// <summary>
    /// The instance members of the LED tab hold the wheel capability flags, IsTelemetryLive,
    /// IsUserEditing and the three priority lists. The per-key settings table is reached statically
    /// through the class instead.
    /// </summary>
    private PCUiUserControlTabLed m_PCUiUserControlTabLed = PCUiUserControlTabLed.Instance;

    // BOOLEANS
    private bool m_IsGameDetected;
    /// <summary>
    /// Set only at the end of EventWheelArrived and cleared in EventWheelRemoved. PrivateDataSet,
    /// the relay handlers and the telemetry path check it before writing. The public per-slot
    /// methods do not check it.
    /// </summary>
    private bool m_IsWheelArrived;
    /// <summary>
    /// Passed to m_DeviceRevLed.DeviceWheelSet. Nothing here changes it from true.
    /// </summary>
    private bool m_IsRevLedSteeringWheel = true;
    /// <summary>
    /// Set when EventWheelArrived receives null and cleared on a real arrival. While it is set,
    /// telemetry frames leave the buttons untouched.
    /// </summary>
    private bool m_SkipTelemetry;
    /// <summary>
    /// Raised for the duration of PrivateLedBacklightButtonsRGBDefault. The per-slot relay handlers
    /// return immediately while it is set.
    /// </summary>
    private bool ResetColors;

    /// <summary>
    /// Position 0 holds OFF and positions 1 to 7 hold the SDK colour constants in the order listed.
    /// </summary>
    private int[] m_ColorArray = new int[8]
    {
      EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.OFF,
      EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.RED,
      EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.GREEN,
      EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.BLUE,
      EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.YELLOW,
      EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.CYAN,
      EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.MAGENTA,
      EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.FS_LED_COLOR.WHITE
    };

    //
    // constructor
    //
    public PCDeviceWheelLedBacklightButtons()
    {
      // Each relay is assigned onto the shared "Button" entry of the static settings table, so
      // constructing another instance replaces these bindings with its own. ColorChanged ignores
      // its parameter and rewrites every normal colour through PrivateDataSet.
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].ColorChanged = new PCUiCommandRelay((param) => PrivateDataSet());
      // The remaining colour relays pass their parameter on as a one-based button number. The
      // handlers convert it with Convert.ToInt32, and the per-slot methods drop anything outside 1
      // to 12.
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].ConstantColorChanged = new PCUiCommandRelay((param) => PrivateDataSetConstant(param));
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].Telemetry1ColorChanged = new PCUiCommandRelay((param) => PrivateDataSetTelemetry1(param)) ;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].Telemetry2ColorChanged = new PCUiCommandRelay((param) => PrivateDataSetTelemetry2(param));
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].Telemetry3ColorChanged = new PCUiCommandRelay((param) => PrivateDataSetTelemetry3(param));
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].RevLedColorChanged = new PCUiCommandRelay((param) => PrivateDataSetRevLed(param));
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].RevLedFlashColorChanged = new PCUiCommandRelay((param) => PrivateDataSetRevLedFlash(param));
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button"].RGBDefault = new PCUiCommandRelay((param) => PrivateLedBacklightButtonsRGBDefault());

      // The handler for the enable toggle only reads the flag. The flag takes effect when
      // PrivateLedBacklightButtonsSet reads it on each telemetry frame.
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_BUTTONS_ENABLED"].Command = new PCUiCommandRelay((param) => PrivateLedBacklightButtonsEnabledChecked());
      // Copies the raw-RPM switch into the rev-LED tab's REV_LED_RAW_ENABLED setting, so both tabs
      // hold the same value.
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_RAW_ENABLED"].Command = new PCUiCommandRelay((param) => PrivateRPMRawEnabledChecked());
    }

    //
    // public methods
    //
    public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
    {
      // Stored first because later telemetry events read from this object.
      m_TelemetryDataJsonShared = TelemetryDataJsonShared;

      // Copies the device's rev-LED mode into the UI setting before the mode is switched off
      // below. The error is logged only when the device object is null.
      if (!PrivateRevLedModeGet())
        LOGGER.Trace(LOG_LEVEL.ERROR, $"{MethodBase.GetCurrentMethod().ReflectedType.Name}::{MethodBase.GetCurrentMethod().Name} | {nameof(PrivateRevLedModeGet)}() Failed!");

      // PrivateDataSet switches rev-LED mode off again before each full write, so this call only
      // covers the time before the first one.
      PrivateLedBacklightButtonsRevLedModeDisable();
    }

    /// <summary>
    /// Returns false only when the device object is null. Otherwise it mirrors IsRevLedModeEnabled
    /// into LED_BACKLIGHT_REVLEDMODE_ENABLED and returns true.
    /// </summary>
    public bool PrivateRevLedModeGet()
    {
      if(m_DeviceLedBacklightButtons == null)
        return false;

      PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_REVLEDMODE_ENABLED"].BoolValue = m_DeviceLedBacklightButtons.IsRevLedModeEnabled();

      return true;
    }
    public void Uninitialize()
    {
      // Restores the normal colours only when a game was detected. PrivateDataSet still returns
      // early when no wheel is connected.
      if (!m_IsGameDetected)
        return;

      PrivateDataSet();
    }

    public void EventWheelArrived(EndorFanatecSdkDll.EfsdDeviceWheel DeviceWheel)
    {
      // A null wheel only sets m_SkipTelemetry. m_IsWheelArrived and the device bindings keep
      // their previous state.
      if (DeviceWheel == null)
      {
        m_SkipTelemetry = true;
        return;
      }

      // The LED tab keeps these capability flags. PrivateDataSet and the per-slot methods later
      // read DeviceWheelBaseSupportsRGBLeds to decide whether ClampRGBAValues runs.
      m_PCUiUserControlTabLed.DeviceWheelRimSupportsBacklightButtons = DeviceWheel.Properties.IsLedButtonCapable;
      m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds = DeviceWheel.Properties.IsBaseRGBCapable;

      m_DeviceLedBacklightButtons.DeviceWheelSet(DeviceWheel);

      PCUiUserControlTabLed.ItemSettingsBacklightButtons["BASE_RGB_CAPABLE"].BoolValue = m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds;
      // The UI records the rev-LED mode as found on the newly bound wheel, before the next lines
      // switch it off.
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_REVLEDMODE_ENABLED"].BoolValue = m_DeviceLedBacklightButtons.IsRevLedModeEnabled();

      var revLedInterface = DeviceWheel.LedButtonInterface;

      if (m_DeviceLedBacklightButtons.IsRevLedModeEnabled())
        m_DeviceLedBacklightButtons.RevLedModeDisable();

      // The rev-LED object is bound after the button object's mode has been handled, using the
      // steering-wheel flag held in the field.
      m_DeviceRevLed.DeviceWheelSet(DeviceWheel, m_IsRevLedSteeringWheel);

      // Clearing the skip flag and setting m_IsWheelArrived come last. No relay or telemetry write
      // can pass its wheel check until the bindings above are in place.
      m_SkipTelemetry = false;
      m_IsWheelArrived = true;
    }

    public void EventWheelRemoved()
    {
      // Cleared first, so the PrivateDataSet reached through Uninitialize returns without writing
      // to the now unbound device.
      m_IsWheelArrived = false;

      // Unbinding and clearing the rim capability flag let the UI hide backlight features. The
      // base RGB flag is left as it was.
      m_DeviceLedBacklightButtons.DeviceWheelSet(null);
      m_PCUiUserControlTabLed.DeviceWheelRimSupportsBacklightButtons = false;

      Uninitialize();
    }


    //
    // private methods
    //
    private void PrivateLedBacklightButtonsEnabledChecked()
    {
      bool enabled = PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_BUTTONS_ENABLED"].BoolValue;
    }

    private void PrivateRPMRawEnabledChecked()
    {
      // The backlight value is copied across as a bool, with no device write here. The rev-LED
      // path in PrivatePrioSet reads RPM_RAW_ENABLED directly.
      bool enabled = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_RAW_ENABLED"].BoolValue;
      PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_RAW_ENABLED"].BoolValue = enabled;
    }

    private void PrivateRPMEnabledChecked()
    {
      bool enabled = PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_ENABLED"].BoolValue;
    }

    private void PrivateLedBacklightButtonsRGBDefault()
    {
      // While this is true, any relay handler invoked as the defaults are written returns at once.
      // The single PrivateDataSet call at the end then pushes the restored values.
      ResetColors = true;

      // i runs from 1 to 12 to match the one-based key names. The device index is not used in this
      // loop.
      for (int i = 1; i < 13; i++)
      {
        string strR = $"Button{i}_RedNormal";
        string strG = $"Button{i}_GreenNormal";
        string strB = $"Button{i}_BlueNormal";
        string strA = $"Button{i}_BrightnessNormal";

        string strR1 = $"Button{i}_RedTelemetry1";
        string strG1 = $"Button{i}_GreenTelemetry1";
        string strB1 = $"Button{i}_BlueTelemetry1";
        string strA1 = $"Button{i}_BrightnessTelemetry1";

        string strR2 = $"Button{i}_RedTelemetry2";
        string strG2 = $"Button{i}_GreenTelemetry2";
        string strB2 = $"Button{i}_BlueTelemetry2";
        string strA2 = $"Button{i}_BrightnessTelemetry2";

        string strR3 = $"Button{i}_RedTelemetry3";
        string strG3 = $"Button{i}_GreenTelemetry3";
        string strB3 = $"Button{i}_BlueTelemetry3";
        string strA3 = $"Button{i}_BrightnessTelemetry3";

        string strR4 = $"Button{i}_RedRevLed";
        string strG4 = $"Button{i}_GreenRevLed";
        string strB4 = $"Button{i}_BlueRevLed";
        string strA4 = $"Button{i}_BrightnessRevLed";

        string strR5 = $"Button{i}_RedRevLedFlash";
        string strG5 = $"Button{i}_GreenRevLedFlash";
        string strB5 = $"Button{i}_BlueRevLedFlash";
        string strA5 = $"Button{i}_BrightnessRevLedFlash";

        // A telemetry slot is reset only when its red item's XmlAttribute names that slot. Its
        // XmlAttributeValue, the COMMAND_ID the slot reacts to, becomes 0 (UNINITIALIZED), which
        // no handler matches. Each of its channels also returns to its DefaultValue.
        if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR1].XmlAttribute.Contains("Telemetry1"))
        {
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR1].XmlAttributeValue = 0; 
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG1].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB1].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA1].XmlAttributeValue = 0;

          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR1].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR1].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG1].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG1].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB1].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB1].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA1].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA1].DefaultValue;
        }

        if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR2].XmlAttribute.Contains("Telemetry2"))
        {
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR2].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG2].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB2].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA2].XmlAttributeValue = 0;

          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR2].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR2].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG2].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG2].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB2].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB2].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA2].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA2].DefaultValue;
        }

        if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR3].XmlAttribute.Contains("Telemetry3"))
        {
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR3].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG3].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB3].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA3].XmlAttributeValue = 0;

          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR3].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR3].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG3].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG3].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB3].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB3].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA3].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA3].DefaultValue;
        }

        // For the rev-LED slot, the blue item's XmlAttributeValue is the on/off switch that
        // PrivateDataSetRevLed and PrivatePrioSet compare with 1. Writing 0 turns off the rev-LED
        // colour for this button.
        if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR4].XmlAttribute.Contains("RPMRaw"))
        {
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR4].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG4].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB4].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA4].XmlAttributeValue = 0;

          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR4].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR4].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG4].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG4].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB4].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB4].DefaultValue;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA4].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA4].DefaultValue;
          
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG4].XmlAttributeValue = 0;
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB4].XmlAttributeValue = 0;
        }

        // Normal colours are reset for every button, whatever their XmlAttribute holds.
        PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strR].DefaultValue;
        PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strG].DefaultValue;
        PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strB].DefaultValue;
        PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons[strA].DefaultValue;
      }

      // These raw thresholds are compared with the RPM telemetry value by PrivateRevLedRawTurnOn.
      // Both groups of six get the same ladder, so at 6100 buttons 1, 2, 7 and 8 reach their
      // threshold and the rest do not.
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button1_RedRevLed"].RevLedValue = 5600;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button2_RedRevLed"].RevLedValue = 6000;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button3_RedRevLed"].RevLedValue = 6200;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button4_RedRevLed"].RevLedValue = 6400;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button5_RedRevLed"].RevLedValue = 6600;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button6_RedRevLed"].RevLedValue = 6800;

      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button7_RedRevLed"].RevLedValue = 5600;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button8_RedRevLed"].RevLedValue = 6000;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button9_RedRevLed"].RevLedValue = 6200;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button10_RedRevLed"].RevLedValue = 6400;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button11_RedRevLed"].RevLedValue = 6600;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["Button12_RedRevLed"].RevLedValue = 6800;

      // The slider limits and the two RPM switches also return to their DefaultValue. Their casts
      // assume int and bool defaults respectively.
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MAX"].DefaultValue;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_RPM_MIN"].DefaultValue;

      PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_FLASH"].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_FLASH"].DefaultValue;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_FLASH"].IntValue = (int)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_SLIDER_RAW_FLASH"].DefaultValue;

      PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_ENABLED"].BoolValue = (bool)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_ENABLED"].DefaultValue;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_RAW_ENABLED"].BoolValue = (bool)PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_RAW_ENABLED"].DefaultValue;


      // One full write pushes the restored normal colours to the device. ResetColors is cleared
      // only after that write, so relay events fired by it are ignored too.
      PrivateDataSet();

      ResetColors = false;
    }

    private void PrivateLedBacklightButtonsRevLedModeDisable()
    {
      m_DeviceLedBacklightButtons.RevLedModeDisable();
    }

    //
    // public methods
    //
    public void PrivateDataSet()
    {
      // Returns without any effect, including on the UI flags below, until a wheel has arrived.
      if (!m_IsWheelArrived)
        return;

      // Rev-LED mode is switched off before the colours are written. The UI flag is then refreshed
      // from the device, so it reflects the result of that switch.
      PrivateLedBacklightButtonsRevLedModeDisable();

      PCUiUserControlTabLed.ItemSettingsBacklightButtons["BASE_RGB_CAPABLE"].BoolValue = m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds;
      bool revLedMode = m_DeviceLedBacklightButtons.IsRevLedModeEnabled();
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_REVLEDMODE_ENABLED"].BoolValue = revLedMode;

      // i is the zero-based device index, and the setting keys use i+1.
      for (int i = 0; i < 12; i++)
      {
        var buttonPrefix = $"Button{(i+1).ToString()}_";
        var strRedNormal = $"{buttonPrefix}RedNormal";
        var strGreenNormal = $"{buttonPrefix}GreenNormal";
        var strBlueNormal = $"{buttonPrefix}BlueNormal";
        var strBrightnessNormal = $"{buttonPrefix}BrightnessNormal";

        // Without an RGB base, ClampRGBAValues snaps the stored settings in place before they are
        // read, so the UI shows the snapped values as well.
        if (!m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds)
          ClampRGBAValues(strRedNormal, strGreenNormal, strBlueNormal, strBrightnessNormal);

        // Channels are scaled by 6.67 and brightness by 8.34, then truncated by the int casts
        // below. A channel of 15 gives 100.05, sent as 100. A brightness of 6 gives 50.04, sent as
        // 50. A brightness of 12 gives 100.08, capped to 100 on the next line.
        var red = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strRedNormal].IntValue * 6.67f;
        var green = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strGreenNormal].IntValue * 6.67f;
        var blue = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].IntValue * 6.67f;
        var bright = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue * 8.34f;
        if (bright > 100)
          bright = 100;

        // The return values are ignored here, and unlike the per-slot methods this path writes
        // nothing to the registry.
        m_DeviceLedBacklightButtons.SetColor1(i, (int)red, (int)green, (int)blue); 
        m_DeviceLedBacklightButtons.SetBrightness(i, (int)bright);
      }

      // SaveColor and SaveBrightness run once, after all twelve buttons have been set.
      m_DeviceLedBacklightButtons.SaveColor();
      m_DeviceLedBacklightButtons.SaveBrightness();
    }

    private void PrivateDataSetConstant(object param)
    {
      // Ignored while no wheel is present and while the defaults are being restored.
      if (!m_IsWheelArrived || ResetColors)
        return;

      int buttonNr = 999;

      // Convert.ToInt32 returns 0 for null, and the range check in PrivateDataSetNormal rejects
      // that. A non-numeric string throws instead.
      buttonNr = Convert.ToInt32(param);
      PrivateDataSetNormal(buttonNr);
    }

    private void PrivateDataSetTelemetry1(object param)
    {
      if (!m_IsWheelArrived || ResetColors)
        return;

      int buttonNr = 999;

      buttonNr = Convert.ToInt32(param);
      // The literal passed as prio selects the Telemetry1 keys, and the next two handlers pass 2
      // and 3.
      PrivateDataSetTelemetry(buttonNr, 1);
    }

    private void PrivateDataSetTelemetry2(object param)
    {
      if (!m_IsWheelArrived || ResetColors)
        return;

      int buttonNr = 999;

      buttonNr = Convert.ToInt32(param);
      // Same path as the handler above, for the Telemetry2 slot.
      PrivateDataSetTelemetry(buttonNr, 2);
    }

    private void PrivateDataSetTelemetry3(object param)
    {
      if (!m_IsWheelArrived || ResetColors)
        return;

      int buttonNr = 999;

      buttonNr = Convert.ToInt32(param);
      // Same path as the handlers above, for the Telemetry3 slot.
      PrivateDataSetTelemetry(buttonNr, 3);
    }

    private void PrivateDataSetRevLed(object param)
    {
      if (!m_IsWheelArrived || ResetColors)
        return;

      int buttonNr = 999;

      buttonNr = Convert.ToInt32(param);
      // Routes to the int overload, which applies the button's rev-LED on/off switch.
      PrivateDataSetRevLed(buttonNr);
    }

    private void PrivateDataSetRevLedFlash(object param)
    {
      if (!m_IsWheelArrived || ResetColors)
        return;

      int buttonNr = 999;

      buttonNr = Convert.ToInt32(param);
      // Routes to the flash variant, which has its own blue-item switch.
      PrivateDataSetRevLedFlash(buttonNr);
    }

    public void PrivateDataSetNormal(int buttonNr)
    {
      // Button numbers are one-based. 0, negative values and anything above 12 return without
      // writing.
      if (buttonNr < 1 || buttonNr > 12)
        return;

      // The UI mirrors are refreshed on every call, so they stay current even when only one slot
      // changes.
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["BASE_RGB_CAPABLE"].BoolValue = m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_REVLEDMODE_ENABLED"].BoolValue = m_DeviceLedBacklightButtons.IsRevLedModeEnabled();

      var strButton = $"Button{buttonNr.ToString()}_";
      var strRedNormal = $"{strButton}RedNormal";
      var strGreenNormal = $"{strButton}GreenNormal";
      var strBlueNormal = $"{strButton}BlueNormal";
      var strBrightnessNormal = $"{strButton}BrightnessNormal";

      if(!m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds)
        ClampRGBAValues(strRedNormal, strGreenNormal, strBlueNormal, strBrightnessNormal);

      var red = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strRedNormal].IntValue * 6.67f;
      var green = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strGreenNormal].IntValue * 6.67f;
      var blue = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].IntValue * 6.67f;
      var bright = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue * 8.34f;
      if (bright > 100)
        bright = 100;

      // Registry values are written only when the device accepts the colour. They are the unscaled
      // settings, for example 15 rather than the 100 sent.
      if (m_DeviceLedBacklightButtons.SetColor1(buttonNr-1, (int)red, (int)green, (int)blue))
      {
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strRedNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strRedNormal].IntValue);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strGreenNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strGreenNormal].IntValue);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBlueNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].IntValue);
      }

      // Brightness is accepted or rejected separately from colour, so the two can persist
      // independently.
      if (m_DeviceLedBacklightButtons.SetBrightness(buttonNr-1, (int)bright))
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBrightnessNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue);
    }

    public void PrivateDataSetTelemetry(int buttonNr, int prio)
    {
      // Same flow as PrivateDataSetNormal, with the keys ending in Telemetry{prio}. prio 2 for
      // button 3 gives Button3_RedTelemetry2.
      if (buttonNr < 1 || buttonNr > 12)
        return;

      PCUiUserControlTabLed.ItemSettingsBacklightButtons["BASE_RGB_CAPABLE"].BoolValue = m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_REVLEDMODE_ENABLED"].BoolValue = m_DeviceLedBacklightButtons.IsRevLedModeEnabled();

      var strButton = $"Button{buttonNr.ToString()}_";
      var strRedNormal = $"{strButton}RedTelemetry{prio.ToString()}";
      var strGreenNormal = $"{strButton}GreenTelemetry{prio.ToString()}";
      var strBlueNormal = $"{strButton}BlueTelemetry{prio.ToString()}";
      var strBrightnessNormal = $"{strButton}BrightnessTelemetry{prio.ToString()}";

      if (!m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds)
        ClampRGBAValues(strRedNormal, strGreenNormal, strBlueNormal, strBrightnessNormal);

      // Scaling and the brightness cap follow PrivateDataSet: 15 becomes 100 and a brightness of
      // 12 is capped to 100.
      var red = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strRedNormal].IntValue * 6.67f;
      var green = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strGreenNormal].IntValue * 6.67f;
      var blue = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].IntValue * 6.67f;
      var bright = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue * 8.34f;
      if (bright > 100)
        bright = 100;

      // As in the normal path, the registry receives the unscaled slot values only after the
      // device accepts them.
      if (m_DeviceLedBacklightButtons.SetColor1(buttonNr-1, (int)red, (int)green, (int)blue))
      {
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strRedNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strRedNormal].IntValue);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strGreenNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strGreenNormal].IntValue);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBlueNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].IntValue);
      }

      if (m_DeviceLedBacklightButtons.SetBrightness(buttonNr-1, (int)bright))
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBrightnessNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue);
    }

    public void PrivateDataSetRevLed(int buttonNr)
    {
      if (buttonNr < 1 || buttonNr > 12)
        return;

      PCUiUserControlTabLed.ItemSettingsBacklightButtons["BASE_RGB_CAPABLE"].BoolValue = m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_REVLEDMODE_ENABLED"].BoolValue = m_DeviceLedBacklightButtons.IsRevLedModeEnabled();

      var strButton = $"Button{buttonNr.ToString()}_";
      var strRedNormal = $"{strButton}RedRevLed";
      var strGreenNormal = $"{strButton}GreenRevLed";
      var strBlueNormal = $"{strButton}BlueRevLed";
      var strBrightnessNormal = $"{strButton}BrightnessRevLed";

      // All values start at zero, so a button whose rev-LED switch is off is written black at zero
      // brightness. The stored settings are still persisted when the device accepts that write.
      var red = 0f; var green = 0f; var blue = 0f; var bright = 0f;

      if(!m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds)
        ClampRGBAValues(strRedNormal, strGreenNormal, strBlueNormal, strBrightnessNormal);

      // The blue item's XmlAttributeValue serves as the rev-LED on/off switch. Only the value 1
      // uses the configured channels.
      if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].XmlAttributeValue == 1)
      {
        red = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strRedNormal].IntValue * 6.67f;
        green = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strGreenNormal].IntValue * 6.67f;
        blue = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].IntValue * 6.67f;
        bright = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue * 8.34f;
      }

      if (bright > 100)
        bright = 100;

      // Device values are zero when the switch is off, but the registry still receives the
      // configured channels.
      if (m_DeviceLedBacklightButtons.SetColor1(buttonNr-1, (int)red, (int)green, (int)blue))
      {
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strRedNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strRedNormal].IntValue);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strGreenNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strGreenNormal].IntValue);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBlueNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].IntValue);
      }

      if (m_DeviceLedBacklightButtons.SetBrightness(buttonNr-1, (int)bright))
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBrightnessNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue);
    }

    /// <summary>
    /// Same as PrivateDataSetRevLed but with the RevLedFlash keys, including their own blue-item
    /// switch.
    /// </summary>
    public void PrivateDataSetRevLedFlash(int buttonNr)
    {
      if (buttonNr < 1 || buttonNr > 12)
        return;

      PCUiUserControlTabLed.ItemSettingsBacklightButtons["BASE_RGB_CAPABLE"].BoolValue = m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_REVLEDMODE_ENABLED"].BoolValue = m_DeviceLedBacklightButtons.IsRevLedModeEnabled();

      var strButton = $"Button{buttonNr.ToString()}_";
      var strRedNormal = $"{strButton}RedRevLedFlash";
      var strGreenNormal = $"{strButton}GreenRevLedFlash";
      var strBlueNormal = $"{strButton}BlueRevLedFlash";
      var strBrightnessNormal = $"{strButton}BrightnessRevLedFlash";

      var red = 0f; var green = 0f; var blue = 0f; var bright = 0f;

      if(!m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds)
        ClampRGBAValues(strRedNormal, strGreenNormal, strBlueNormal, strBrightnessNormal);

      // Compared with 1 exactly as the rev-LED slot is. Any other value sends black.
      if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].XmlAttributeValue == 1)
      {
        red = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strRedNormal].IntValue * 6.67f;
        green = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strGreenNormal].IntValue * 6.67f;
        blue = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].IntValue * 6.67f;
        bright = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue * 8.34f;
      }

      if (bright > 100)
        bright = 100;

      if (m_DeviceLedBacklightButtons.SetColor1(buttonNr-1, (int)red, (int)green, (int)blue))
      {
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strRedNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strRedNormal].IntValue);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strGreenNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strGreenNormal].IntValue);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBlueNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBlueNormal].IntValue);
      }

      if (m_DeviceLedBacklightButtons.SetBrightness(buttonNr-1, (int)bright))
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBrightnessNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue);
    }

    public void PrivateDataSetTelemetryFlag(int buttonNr, int prio, int flag)
    {
      // Unlike the other per-slot methods there is no button-range check. The flag handlers pass
      // the one-based button from PrivatePrioSet.
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["BASE_RGB_CAPABLE"].BoolValue = m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds;
      PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_REVLEDMODE_ENABLED"].BoolValue = m_DeviceLedBacklightButtons.IsRevLedModeEnabled();

      // The keys still name the Telemetry{prio} slot, so the brightness setting and the registry
      // entries belong to that slot.
      var strButton = $"Button{buttonNr.ToString()}_";
      var strRedNormal = $"{strButton}RedTelemetry{prio.ToString()}";
      var strGreenNormal = $"{strButton}GreenTelemetry{prio.ToString()}";
      var strBlueNormal = $"{strButton}BlueTelemetry{prio.ToString()}";
      var strBrightnessNormal = $"{strButton}BrightnessTelemetry{prio.ToString()}";

      // Brightness comes from the slot setting and is overridden below when the base lacks RGB.
      var bright = PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue * 8.34f;

      // Without an RGB base the brightness sent is fixed at 12 (full scale after ×8.34), whatever
      // the setting holds.
      if (!m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds)
        bright = 12 * 8.34f;

      // The int channels keep 0 or 15 for the registry. The float copies are the device values,
      // and 15 × 6.67 = 100.05 is sent as 100.
      var red = 0; var green = 0; var blue = 0;
      var redF = 0f; var greenF = 0f; var blueF = 0f;
      // A flag value other than the five listed leaves every channel at zero, so the button is
      // written dark.
      if (flag == (int)COMMAND_ID.FLAGRED)
      {
        red = 15;
        redF = red * 6.67f;
        greenF = 0f;
        blueF = 0f;
      }
      // Yellow is red and green both at full, with blue off.
      if (flag == (int)COMMAND_ID.FLAGYELLOW)
      {
        red = 15;
        green = 15;
        redF = red * 6.67f; ;
        greenF = green * 6.67f;
        blueF = 0f;
      }
      if (flag == (int)COMMAND_ID.FLAGBLUE)
      {
        blue = 15;
        redF = 0f;
        greenF = 0f;
        blueF = blue * 6.67f;
      }
      if (flag == (int)COMMAND_ID.FLAGGREEN)
      {
        green = 15;
        redF = 0f;
        greenF = green * 6.67f;
        blueF = 0f;
      }
      // White sets all three channels to full.
      if (flag == (int)COMMAND_ID.FLAGWHITE)
      {
        red = 15;
        green = 15;
        blue = 15;
        redF = red * 6.67f;
        greenF = green * 6.67f;
        blueF = blue * 6.67f;
      }

      // Caps the slot brightness. The fixed 12 × 8.34 = 100.08 also lands here and becomes 100.
      if (bright > 100)
        bright = 100;

      // The registry receives the flag's 0/15 channel values, not the slot's configured colour.
      // Brightness is stored from the setting even when a fixed full brightness was sent.
      if (m_DeviceLedBacklightButtons.SetColor1(buttonNr-1, (int)redF, (int)greenF, (int)blueF))
      {
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strRedNormal, red);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strGreenNormal, green);
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBlueNormal, blue);
      }

      // Brightness persistence depends only on whether the device accepted it, not on the colour
      // write.
      if (m_DeviceLedBacklightButtons.SetBrightness(buttonNr-1, (int)bright))
        PCUtilRegistry.SetRegistryValueCurrentUser(REGISTRY_PATH_LED_BACKLIGHT_BUTTONS, strBrightnessNormal, PCUiUserControlTabLed.ItemSettingsBacklightButtons[strBrightnessNormal].IntValue);
    }

    private void ClampRGBAValues(string red, string green, string blue, string brightness)
    {
      // Any exception, such as a key missing from the table, stops the snapping where it occurred
      // and is not reported.
      try
      {
        // Each channel snaps in place: 1 to 7 becomes 0 and 8 to 14 becomes 15, while 0 and
        // anything from 15 up are left alone. For example, 9 becomes 15 and is then sent as 100.
        if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[red].IntValue > 0 && PCUiUserControlTabLed.ItemSettingsBacklightButtons[red].IntValue <= 7)
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[red].IntValue = 0;
        else if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[red].IntValue > 7 && PCUiUserControlTabLed.ItemSettingsBacklightButtons[red].IntValue < 15)
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[red].IntValue = 15;

        if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[green].IntValue > 0 && PCUiUserControlTabLed.ItemSettingsBacklightButtons[green].IntValue <= 7)
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[green].IntValue = 0;
        else if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[green].IntValue > 7 && PCUiUserControlTabLed.ItemSettingsBacklightButtons[green].IntValue < 15)
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[green].IntValue = 15;

        if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[blue].IntValue > 0 && PCUiUserControlTabLed.ItemSettingsBacklightButtons[blue].IntValue <= 7)
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[blue].IntValue = 0;
        else if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[blue].IntValue > 7 && PCUiUserControlTabLed.ItemSettingsBacklightButtons[blue].IntValue < 15)
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[blue].IntValue = 15;

        // Brightness from 1 to 11 is raised to 12, which is sent as 100. 0 stays off, and values
        // of 12 and above are left as they are.
        if (PCUiUserControlTabLed.ItemSettingsBacklightButtons[brightness].IntValue > 0 && PCUiUserControlTabLed.ItemSettingsBacklightButtons[brightness].IntValue < 12)
          PCUiUserControlTabLed.ItemSettingsBacklightButtons[brightness].IntValue = 12;
      }
      catch
      {

      }
    }

    //
    // telemetry events
    //
    public void EventGameDetected()
    {
      // Marks the game so that Uninitialize will later restore the normal colours, and tells the
      // LED tab that telemetry is live.
      m_IsGameDetected = true;
      m_PCUiUserControlTabLed.IsTelemetryLive = true;
    }

    public void EventGameRemoved()
    {
      // Uninitialize runs before m_IsGameDetected is cleared, because it returns early when the
      // flag is false.
      Uninitialize();
      m_IsGameDetected = false;
      m_PCUiUserControlTabLed.IsTelemetryLive = false;
    }

    public void EventTelemetryDataReady()
    {
      // With no settings loaded, the frame is dropped before any key lookup.
      if (PCUiUserControlTabLed.ItemSettingsBacklightButtons.Count == 0)
        return;

      if (m_IsWheelArrived && !m_SkipTelemetry)
      {
        var isInGame = false;
        // IsInGame stays false when no decoded data exists, which sends the frame to the
        // normal-colour path.
        if (m_TelemetryDataJsonShared.DataDecoded != null)
          m_TelemetryDataJsonShared.DataGet("IsInGame", out isInGame);

        // While the user is editing on the LED tab, telemetry frames write nothing to the buttons.
        if(!m_PCUiUserControlTabLed.IsUserEditing)
          PrivateLedBacklightButtonsSet(isInGame);
      }
    }

    public void EventTelemetryDataStopped()
    {
      // When telemetry stops with a wheel attached, every button returns to its normal colour.
      if (m_IsWheelArrived)
        PrivateDataSet();
    }

    //
    // private methods
    //
    private void PrivateLedBacklightButtonsSet(bool IsInGame)
    {
      // Repeats the wheel and skip checks, so this method is also correct if called from
      // elsewhere.
      if (!m_IsWheelArrived || m_SkipTelemetry)
        return;

      // Telemetry colours need both the enable switch and IsInGame. Every other frame rewrites all
      // normal colours and saves them on the device.
      if (PCUiUserControlTabLed.ItemSettingsBacklightButtons["LED_BACKLIGHT_BUTTONS_ENABLED"].BoolValue)
        if (IsInGame)
        {
          PrivatePrioSet();
          return;
        }

      PrivateDataSet();
    }

    private bool GetWheelLock(dynamic wheelAngularSpeed, Single brake, Single speed)
    {
      try
      {
        // Entries 0 to 3 are read in order. Any indexing or cast failure is caught and reported as
        // no lock.
        double wheelAngularSpeedRear0 = (float)wheelAngularSpeed[0];
        double wheelAngularSpeedRear1 = (float)wheelAngularSpeed[1];
        double wheelAngularSpeedFront0 = (float)wheelAngularSpeed[2];
        double wheelAngularSpeedFront1 = (float)wheelAngularSpeed[3];

        // A wheel turning at under 0.74 of the speed value counts as locking; speed 30 with a
        // wheel at 20 gives 0.67. With speed 0 the ratio is infinite or NaN and fails the test.
        // Brake above 0 and speed above 10 must also hold.
        if ((Math.Abs(wheelAngularSpeedRear0 / speed) < 0.74) ||
            (Math.Abs(wheelAngularSpeedRear1 / speed) < 0.74) ||
            (Math.Abs(wheelAngularSpeedFront0 / speed) < 0.74) ||
            (Math.Abs(wheelAngularSpeedFront1 / speed) < 0.74))
        {
          if (brake > 0.0f && speed > 10.0f)
            return true;
        }
        return false;
      }
      catch
      {
        return false;
      }
    }

    private bool GetWheelSpin(dynamic wheelAngularSpeed, double wheelSpinThreshold, Single speed)
    {
      try
      {
        double wheelAngularSpeedRear0 = (float)wheelAngularSpeed[0];
        double wheelAngularSpeedRear1 = (float)wheelAngularSpeed[1];
        double wheelAngularSpeedFront0 = (float)wheelAngularSpeed[2];
        double wheelAngularSpeedFront1 = (float)wheelAngularSpeed[3];

        // Each wheel value is rounded to two decimals and made positive before it is compared with
        // the speed.
        wheelAngularSpeedRear0 = Math.Abs(Math.Round(wheelAngularSpeedRear0, 2));
        wheelAngularSpeedRear1 = Math.Abs(Math.Round(wheelAngularSpeedRear1, 2));
        wheelAngularSpeedFront0 = Math.Abs(Math.Round(wheelAngularSpeedFront0, 2));
        wheelAngularSpeedFront1 = Math.Abs(Math.Round(wheelAngularSpeedFront1, 2));
        
        // Spin is reported when any wheel exceeds the speed by more than the threshold. Speed 20,
        // threshold 3 and a wheel at 24.5 gives 4.5, which is spin. Speed must also be above 5.
        if ((wheelAngularSpeedRear0 - speed) > wheelSpinThreshold ||
            (wheelAngularSpeedRear1 - speed) > wheelSpinThreshold ||
            (wheelAngularSpeedFront0 - speed) > wheelSpinThreshold ||
            (wheelAngularSpeedFront1 - speed) > wheelSpinThreshold)
        {
          if (speed > 5.0f)
            return true;
        }
        return false;
      }
      catch
      {
        return false;
      }
    }

    private bool GetWheelSpin(dynamic WheelSlip, double wheelSpinThreshold)
    {
      try
      {
        // Entries 0 and 1 are read but not compared. A collection with fewer than four entries
        // still ends in the catch and returns false.
        float wheelAngularSpeedRear0 = (float)WheelSlip[0];
        float wheelAngularSpeedRear1 = (float)WheelSlip[1];
        float wheelAngularSpeedFront0 = (float)WheelSlip[2];
        float wheelAngularSpeedFront1 = (float)WheelSlip[3];

        // Only entries 2 and 3 decide. Spin is reported when slip × threshold exceeds 1, for
        // example 0.25 × 5 = 1.25.
        if ((wheelAngularSpeedFront0 * wheelSpinThreshold) > 1.0f ||
            (wheelAngularSpeedFront1 * wheelSpinThreshold) > 1.0f)
          return true;

        return false;
      }
      catch
      {
        return false;
      }
    }

    private bool GetWheelLock(dynamic WheelSlip, double WheelLockThreshold)
    {
      try
      {
        float wheelAngularSpeedRear0 = (float)WheelSlip[0];
        float wheelAngularSpeedRear1 = (float)WheelSlip[1];
        float wheelAngularSpeedFront0 = (float)WheelSlip[2];
        float wheelAngularSpeedFront1 = (float)WheelSlip[3];

        // The slip-based lock test uses entries 0 and 1 only. Slip 0.3 with a threshold of 4 gives
        // 1.2, which reports a lock.
        if (((wheelAngularSpeedRear0 * WheelLockThreshold) > 1.0f) ||
            (wheelAngularSpeedRear1 * WheelLockThreshold) > 1.0f)
        {
          return true;
        }
        return false;
      }
      catch
      {
        return false;
      }
    }

    private void PrivatePrioSet()
    {
      // exitLoop is the zero-based button index. Each pass over the prio-1 list increments it
      // exactly once, whichever branch runs, so list position i drives button i+1.
      var exitLoop = 0;
      // The prio-2 and prio-3 lists are indexed at the same position, so they need at least as
      // many entries as the prio-1 list.
      List<int> buttonSettingsPriolist = m_PCUiUserControlTabLed.BacklightButtonsTelemetryItemIdListPrio1;
      List<int> buttonSettingsPriolist2 = m_PCUiUserControlTabLed.BacklightButtonsTelemetryItemIdListPrio2;
      List<int> buttonSettingsPriolist3 = m_PCUiUserControlTabLed.BacklightButtonsTelemetryItemIdListPrio3;

      dynamic wheelAngularSpeed = 0.0;
      // Every telemetry value is read once per frame, before the loop, so all buttons see the same
      // snapshot.
      m_TelemetryDataJsonShared.DataGet("WheelAngularSpeed", out wheelAngularSpeed);

      dynamic WheelSlip = null;
      m_TelemetryDataJsonShared.DataGet("WheelSlip", out WheelSlip);

      double wheelSpinThreshold = 0.0f;
      m_TelemetryDataJsonShared.DataGet("WheelSpinThreshold", out wheelSpinThreshold);

      Single speed = 0.0f;
      m_TelemetryDataJsonShared.DataGet("Speed", out speed);

      bool isWheelSpin = false;
      // When WheelSlip is present, the slip-based overloads are used for both spin and lock.
      // Otherwise the angular-speed overloads use Speed and Brake.
      if (WheelSlip != null)
        isWheelSpin = GetWheelSpin(WheelSlip, wheelSpinThreshold);
      else
        isWheelSpin = GetWheelSpin(wheelAngularSpeed, wheelSpinThreshold, speed);

      Single brake = 0.0f;
      m_TelemetryDataJsonShared.DataGet("Brake", out brake);

      float WheelLockThreshold = 0.0f;
      m_TelemetryDataJsonShared.DataGet("WheelLockThreshold", out WheelLockThreshold);

      bool isWheelLock = false;
      if (WheelSlip != null)
        isWheelLock = GetWheelLock(WheelSlip, WheelLockThreshold);
      else
        isWheelLock = GetWheelLock(wheelAngularSpeed, brake, speed);

      
      Boolean IsPitLimiterOn = false;
      m_TelemetryDataJsonShared.DataGet("IsPitLimiterOn", out IsPitLimiterOn);
      Boolean IsInPit = false;
      m_TelemetryDataJsonShared.DataGet("IsInPit", out IsInPit);
      Boolean IsAbsInAction = false;
      m_TelemetryDataJsonShared.DataGet("IsAbsInAction", out IsAbsInAction);
      Boolean IsTcInAction = false;
      m_TelemetryDataJsonShared.DataGet("IsTcInAction", out IsTcInAction);
      Boolean IsDrsAllowed = false;
      m_TelemetryDataJsonShared.DataGet("IsDrsAllowed", out IsDrsAllowed);
      Boolean IsDrsActive = false;
      // The DRS active state is read under the key IsDrsInAction.
      m_TelemetryDataJsonShared.DataGet("IsDrsInAction", out IsDrsActive);
      Boolean IsFlagRed = false;
      m_TelemetryDataJsonShared.DataGet("IsFlagRed", out IsFlagRed);
      Boolean IsFlagYellow = false;
      m_TelemetryDataJsonShared.DataGet("IsFlagYellow", out IsFlagYellow);
      Boolean IsFlagBlue = false;
      m_TelemetryDataJsonShared.DataGet("IsFlagBlue", out IsFlagBlue);
      Boolean IsFlagGreen = false;
      m_TelemetryDataJsonShared.DataGet("IsFlagGreen", out IsFlagGreen);
      Boolean IsFlagWhite = false;
      m_TelemetryDataJsonShared.DataGet("IsFlagWhite", out IsFlagWhite);
      Single MaxRPM = 0.0f;
      m_TelemetryDataJsonShared.DataGet("MaxRPM", out MaxRPM);
      Single RPM = 0.0f;
      m_TelemetryDataJsonShared.DataGet("RPM", out RPM);

      // Prio 1 is tried first for each button. Prio 2 is tried only when that state is inactive,
      // then prio 3. A button with nothing active falls through to the rev-LED and normal-colour
      // handling.
      foreach (int id in buttonSettingsPriolist)
      {
        var setDefault = false;
        var priolvl = 1;
        var commandId = (COMMAND_ID)id;
        var commandid2 = (COMMAND_ID)buttonSettingsPriolist2[exitLoop];
        var commandid3 = (COMMAND_ID)buttonSettingsPriolist3[exitLoop];

        // A branch fires only when the list's command matches and its state is true. The handler
        // then also checks the button's stored slot command and writes nothing if they differ.
        if (commandId == COMMAND_ID.ISPITLIMITERON && IsPitLimiterOn == true)
        {
          PrivateIsPitLimiterOn(exitLoop, priolvl);
          exitLoop++;
        }
        else if (commandId == COMMAND_ID.ISINPIT && IsInPit == true)
        {
          PrivateIsInPit(exitLoop, priolvl);
          exitLoop++;
        }
        else if (commandId == COMMAND_ID.WHEELSPIN && isWheelSpin == true)
        {
          PrivateWheelSpin(exitLoop, priolvl);
          exitLoop++;
        }
        else if (commandId == COMMAND_ID.WHEELLOCK && isWheelLock == true)
        {
          PrivateWheelLock(exitLoop, priolvl);
          exitLoop++;
        }
        else if (commandId == COMMAND_ID.ISABSINACTION && IsAbsInAction == true)
        {
          PrivateIsAbsInAction(exitLoop, priolvl);
          exitLoop++;
        }
        else if (commandId == COMMAND_ID.ISTCINACTION && IsTcInAction == true)
        {
          PrivateIsTcInAction(exitLoop, priolvl);
          exitLoop++;
        }
        else if (commandId == COMMAND_ID.ISDRSALLOWED && IsDrsAllowed == true)
        {
          PrivateIsDrsAllowed(exitLoop, priolvl);
          exitLoop++;
        }
        else if (commandId == COMMAND_ID.ISDRSACTIVE && IsDrsActive == true)
        {
          PrivateIsDrsActive(exitLoop, priolvl);
          exitLoop++;
        }
        else if ((commandId == COMMAND_ID.FLAGSALL || commandId == COMMAND_ID.FLAGRED) && IsFlagRed == true)
        {
          PrivateIsFlagRed(exitLoop, priolvl);
          exitLoop++;
        }
        else if ((commandId == COMMAND_ID.FLAGSALL || commandId == COMMAND_ID.FLAGYELLOW) && IsFlagYellow == true)
        {
          PrivateIsFlagYellow(exitLoop, priolvl);
          exitLoop++;
        }
        else if ((commandId == COMMAND_ID.FLAGSALL || commandId == COMMAND_ID.FLAGBLUE) && IsFlagBlue == true)
        {
          PrivateIsFlagBlue(exitLoop, priolvl);
          exitLoop++;
        }
        else if ((commandId == COMMAND_ID.FLAGSALL || commandId == COMMAND_ID.FLAGGREEN) && IsFlagGreen == true)
        {
          PrivateIsFlagGreen(exitLoop, priolvl);
          exitLoop++;
        }
        else if ((commandId == COMMAND_ID.FLAGSALL || commandId == COMMAND_ID.FLAGWHITE) && IsFlagWhite == true)
        {
          PrivateIsFlagWhite(exitLoop, priolvl);
          exitLoop++;
        }

        else
        {
          // Prio 2
          priolvl = 2;
          // Reached only when the prio-1 command's state is inactive. The same branch order
          // applies, now driven by the prio-2 list.
          if (commandid2 == COMMAND_ID.ISPITLIMITERON && IsPitLimiterOn == true)
          {
            PrivateIsPitLimiterOn(exitLoop, priolvl);
            exitLoop++;
          }
          else if (commandid2 == COMMAND_ID.ISINPIT && IsInPit == true)
          {
            PrivateIsInPit(exitLoop, priolvl);
            exitLoop++;
          }
          else if (commandid2 == COMMAND_ID.WHEELSPIN && isWheelSpin == true)
          {
            PrivateWheelSpin(exitLoop, priolvl);
            exitLoop++;
          }
          else if (commandid2 == COMMAND_ID.WHEELLOCK && isWheelLock == true)
          {
            PrivateWheelLock(exitLoop, priolvl);
            exitLoop++;
          }
          else if (commandid2 == COMMAND_ID.ISABSINACTION && IsAbsInAction == true)
          {
            PrivateIsAbsInAction(exitLoop, priolvl);
            exitLoop++;
          }
          else if (commandid2 == COMMAND_ID.ISTCINACTION && IsTcInAction == true)
          {
            PrivateIsTcInAction(exitLoop, priolvl);
            exitLoop++;
          }
          else if (commandid2 == COMMAND_ID.ISDRSALLOWED && IsDrsAllowed == true)
          {
            PrivateIsDrsAllowed(exitLoop, priolvl);
            exitLoop++;
          }
          else if (commandid2 == COMMAND_ID.ISDRSACTIVE && IsDrsActive == true)
          {
            PrivateIsDrsActive(exitLoop, priolvl);
            exitLoop++;
          }
          else if ((commandid2 == COMMAND_ID.FLAGSALL || commandid2 == COMMAND_ID.FLAGRED) && IsFlagRed == true)
          {
            PrivateIsFlagRed(exitLoop, priolvl);
            exitLoop++;
          }
          else if ((commandid2 == COMMAND_ID.FLAGSALL || commandid2 == COMMAND_ID.FLAGYELLOW) && IsFlagYellow == true)
          {
            PrivateIsFlagYellow(exitLoop, priolvl);
            exitLoop++;
          }
          else if ((commandid2 == COMMAND_ID.FLAGSALL || commandid2 == COMMAND_ID.FLAGBLUE) && IsFlagBlue == true)
          {
            PrivateIsFlagBlue(exitLoop, priolvl);
            exitLoop++;
          }
          else if ((commandid2 == COMMAND_ID.FLAGSALL || commandid2 == COMMAND_ID.FLAGGREEN) && IsFlagGreen == true)
          {
            PrivateIsFlagGreen(exitLoop, priolvl);
            exitLoop++;
          }
          else if ((commandid2 == COMMAND_ID.FLAGSALL || commandid2 == COMMAND_ID.FLAGWHITE) && IsFlagWhite == true)
          {
            PrivateIsFlagWhite(exitLoop, priolvl);
            exitLoop++;
          }

          else
          {
            // Prio 3
            priolvl = 3;
            // Prio 3 follows the same order. If its state is also inactive, the button falls
            // through to the fallback below.
            if (commandid3 == COMMAND_ID.ISPITLIMITERON && IsPitLimiterOn == true)
            {
              PrivateIsPitLimiterOn(exitLoop, priolvl);
              exitLoop++;
            }
            else if (commandid3 == COMMAND_ID.ISINPIT && IsInPit == true)
            {
              PrivateIsInPit(exitLoop, priolvl);
              exitLoop++;
            }
            else if (commandid3 == COMMAND_ID.WHEELSPIN && isWheelSpin == true)
            {
              PrivateWheelSpin(exitLoop, priolvl);
              exitLoop++;
            }
            else if (commandid3 == COMMAND_ID.WHEELLOCK && isWheelLock == true)
            {
              PrivateWheelLock(exitLoop, priolvl);
              exitLoop++;
            }
            else if (commandid3 == COMMAND_ID.ISABSINACTION && IsAbsInAction == true)
            {
              PrivateIsAbsInAction(exitLoop, priolvl);
              exitLoop++;
            }
            else if (commandid3 == COMMAND_ID.ISTCINACTION && IsTcInAction == true)
            {
              PrivateIsTcInAction(exitLoop, priolvl);
              exitLoop++;
            }
            else if (commandid3 == COMMAND_ID.ISDRSALLOWED && IsDrsAllowed == true)
            {
              PrivateIsDrsAllowed(exitLoop, priolvl);
              exitLoop++;
            }
            else if (commandid3 == COMMAND_ID.ISDRSACTIVE && IsDrsActive == true)
            {
              PrivateIsDrsActive(exitLoop, priolvl);
              exitLoop++;
            }
            else if ((commandid3 == COMMAND_ID.FLAGSALL || commandid3 == COMMAND_ID.FLAGRED) && IsFlagRed == true)
            {
              PrivateIsFlagRed(exitLoop, priolvl);
              exitLoop++;
            }
            else if ((commandid3 == COMMAND_ID.FLAGSALL || commandid3 == COMMAND_ID.FLAGYELLOW) && IsFlagYellow == true)
            {
              PrivateIsFlagYellow(exitLoop, priolvl);
              exitLoop++;
            }
            else if ((commandid3 == COMMAND_ID.FLAGSALL || commandid3 == COMMAND_ID.FLAGBLUE) && IsFlagBlue == true)
            {
              PrivateIsFlagBlue(exitLoop, priolvl);
              exitLoop++;
            }
            else if ((commandid3 == COMMAND_ID.FLAGSALL || commandid3 == COMMAND_ID.FLAGGREEN) && IsFlagGreen == true)
            {
              PrivateIsFlagGreen(exitLoop, priolvl);
              exitLoop++;
            }
            else if ((commandid3 == COMMAND_ID.FLAGSALL || commandid3 == COMMAND_ID.FLAGWHITE) && IsFlagWhite == true)
            {
              PrivateIsFlagWhite(exitLoop, priolvl);
              exitLoop++;
            }
            else
            {
              // With no state active, the button returns to its normal colour when any listed
              // state has just turned off according to IsDataChanged. Only the first such state
              // triggers the write.
              if (IsPitLimiterOn == false && m_TelemetryDataJsonShared.IsDataChanged("IsPitLimiterOn"))
              { 
                PrivateDataSetNormal(exitLoop+1);
              }
              else if (IsInPit == false && m_TelemetryDataJsonShared.IsDataChanged("IsInPit"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }
              else if (IsAbsInAction == false && m_TelemetryDataJsonShared.IsDataChanged("IsAbsInAction"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }
              else if (IsTcInAction == false && m_TelemetryDataJsonShared.IsDataChanged("IsTcInAction"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }
              else if (IsDrsAllowed == false && m_TelemetryDataJsonShared.IsDataChanged("IsDrsAllowed"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }
              else if (IsDrsActive == false && m_TelemetryDataJsonShared.IsDataChanged("IsDrsActive"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }
              else if (IsFlagRed == false && m_TelemetryDataJsonShared.IsDataChanged("IsFlagRed"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }
              else if (IsFlagYellow == false && m_TelemetryDataJsonShared.IsDataChanged("IsFlagYellow"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }
              else if (IsFlagBlue == false && m_TelemetryDataJsonShared.IsDataChanged("IsFlagBlue"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }
              else if (IsFlagGreen == false && m_TelemetryDataJsonShared.IsDataChanged("IsFlagGreen"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }
              else if (IsFlagWhite == false && m_TelemetryDataJsonShared.IsDataChanged("IsFlagWhite"))
              {
                PrivateDataSetNormal(exitLoop + 1);
              }



              // A value of 1 on Button{n}_BlueRevLed's XmlAttributeValue turns on threshold
              // colours for this button.
              var colorBlue = PCUiUserControlTabLed.ItemSettingsBacklightButtons[$"Button{(exitLoop + 1).ToString()}_BlueRevLed"];
              var colorBlueChecked = colorBlue.XmlAttributeValue;

              bool revLedMode = m_DeviceLedBacklightButtons.IsRevLedModeEnabled();
              if (colorBlueChecked == 1)
              {
                // Rev-LED mode on the wheel is switched off before a threshold colour is written.
                // The local flag is updated to match.
                if (revLedMode)
                {
                  m_DeviceLedBacklightButtons.RevLedModeDisable();
                  revLedMode = false;
                }

                // RPM_RAW_ENABLED chooses absolute thresholds over percentages of MaxRPM.
                // setDefault becomes true only when a rev-LED colour was written.
                if (PCUiUserControlTabLed.ItemSettingsBacklightButtons["RPM_RAW_ENABLED"].BoolValue)
                  setDefault = PrivateRevLedRawTurnOn(exitLoop, RPM);
                else
                  setDefault = PrivateRevLedPercentageTurnOn(exitLoop, RPM, MaxRPM);
              }
              // With no spin, no lock and no rev-LED colour lit, the normal colour is written,
              // once by each of the two checks.
              if (isWheelSpin == false && setDefault == false)
                PrivateDataSetNormal(exitLoop + 1);
              if (isWheelLock == false && setDefault == false)
                PrivateDataSetNormal(exitLoop + 1);

              // The increment is shared by every fallback outcome, so the next list entry moves on
              // to the next button.
              exitLoop++;
            }
          }
        }
      }
    }

    private bool PrivateRevLedRawTurnOn(int button, float rpm)
    {
      var buttonNr = button+1;

      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedRevLed";
      // The threshold is Button{n}_RedRevLed.RevLedValue. A value of 0 disables it and returns
      // false without writing anything.
      var rpmCalc = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameR].RevLedValue;

      if (rpmCalc == 0)
        return false;

      // At or above the threshold, the rev-LED colour is written and true is returned. Below it,
      // the normal colour is written and false is returned.
      if (rpm >= rpmCalc)
      {
        PrivateDataSetRevLed(buttonNr);
        return true;
      }

      PrivateDataSetNormal(buttonNr);
      return false;
    }

    private bool PrivateRevLedPercentageTurnOn(int button, float rpm, float rpmMax)
    {
      var buttonNr = button + 1;

      var buttonSettingsNameG = $"Button{buttonNr.ToString()}_GreenRevLed";
      // The percentage is Button{n}_GreenRevLed.RevLedValue. A value of 0 disables it without
      // writing.
      var rpm1 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameG].RevLedValue;

      if (rpm1 == 0)
        return false;

      // 90 with a MaxRPM of 8000 lights the button from 7200 upward. With MaxRPM at 0, any
      // non-negative rpm meets the threshold.
      if (rpm >= (rpmMax * (rpm1 / 100f)))
      {
        PrivateDataSetRevLed(buttonNr);
        return true;
      }

      PrivateDataSetNormal(buttonNr);
      return false;
    }

    private void PrivateWheelSpin(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      // Availability is always read from the Telemetry1 item's TelemetryItems, indexed by
      // COMMAND_ID, whatever the prio.
      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.WHEELSPIN].IsTelemetryAvailable)
        return;

      // The slot's stored command for this prio must equal WHEELSPIN. A prio outside 1 to 3 leaves
      // commandId at 0, so nothing is written.
      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      if (commandId == (int)COMMAND_ID.WHEELSPIN)
      {
        PrivateDataSetTelemetry(buttonNr, prio);
        return;
      }
    }

    private void PrivateWheelLock(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      // Same pattern for WHEELLOCK: availability comes from the Telemetry1 item, then the
      // prio-selected slot must hold this command.
      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.WHEELLOCK].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      if (commandId == (int)COMMAND_ID.WHEELLOCK)
      {
        PrivateDataSetTelemetry(buttonNr, prio);
        return;
      }
    }

    private void PrivateIsInPit(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      // The slot selected by prio must hold ISINPIT before its configured telemetry colour is
      // written.
      if(!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.ISINPIT].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      if (commandId == (int)COMMAND_ID.ISINPIT)
      {
        PrivateDataSetTelemetry(buttonNr, prio);
        return;
      }
    }

    private void PrivateIsPitLimiterOn(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      // The slot selected by prio must hold ISPITLIMITERON before its configured telemetry colour
      // is written.
      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.ISPITLIMITERON].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      if (commandId == (int)COMMAND_ID.ISPITLIMITERON)
      {
        PrivateDataSetTelemetry(buttonNr, prio);
        return;
      }
    }

    private void PrivateIsAbsInAction(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      // The slot selected by prio must hold ISABSINACTION before its configured telemetry colour
      // is written.
      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.ISABSINACTION].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      if (commandId == (int)COMMAND_ID.ISABSINACTION)
      {
        PrivateDataSetTelemetry(buttonNr, prio);
        return;
      }
    }

    private void PrivateIsTcInAction(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      var isTelemetryAvailable = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.ISTCINACTION].IsTelemetryAvailable;
      var commandId1 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      var commandId2 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      var commandId3 = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      // Only the prio-selected slot command is compared with ISTCINACTION.
      if (!isTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      if (commandId == (int)COMMAND_ID.ISTCINACTION)
        PrivateDataSetTelemetry(buttonNr, prio);
    }

    private void PrivateIsDrsAllowed(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      // The slot selected by prio must hold ISDRSALLOWED before its configured telemetry colour is
      // written.
      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.ISDRSALLOWED].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      if (commandId == (int)COMMAND_ID.ISDRSALLOWED)
      {
        PrivateDataSetTelemetry(buttonNr, prio);
        return;
      }
    }

    private void PrivateIsDrsActive(int button, int prio)
    {
      var buttonNr = button+1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      // The slot selected by prio must hold ISDRSACTIVE before its configured telemetry colour is
      // written.
      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.ISDRSACTIVE].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      if (commandId == (int)COMMAND_ID.ISDRSACTIVE)
      {
        PrivateDataSetTelemetry(buttonNr, prio);
        return;
      }
    }

    private void PrivateIsFlagRed(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.FLAGRED].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      // A slot set to either FLAGRED or FLAGSALL is accepted. The fixed red colour is written
      // instead of the slot's configured channels.
      if (commandId == (int)COMMAND_ID.FLAGRED || commandId == (int)COMMAND_ID.FLAGSALL)
      {
        PrivateDataSetTelemetryFlag(buttonNr, prio, (int)COMMAND_ID.FLAGRED);
        return;
      }
    }

    private void PrivateIsFlagYellow(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.FLAGYELLOW].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      // FLAGYELLOW or FLAGSALL is accepted, and the fixed red-plus-green colour is written.
      if (commandId == (int)COMMAND_ID.FLAGYELLOW || commandId == (int)COMMAND_ID.FLAGSALL)
      {
        PrivateDataSetTelemetryFlag(buttonNr, prio, (int)COMMAND_ID.FLAGYELLOW);
        return;
      }
    }

    private void PrivateIsFlagBlue(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.FLAGBLUE].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      // FLAGBLUE or FLAGSALL is accepted, and full blue is written.
      if (commandId == (int)COMMAND_ID.FLAGBLUE || commandId == (int)COMMAND_ID.FLAGSALL)
      {
        PrivateDataSetTelemetryFlag(buttonNr, prio, (int)COMMAND_ID.FLAGBLUE);
        return;
      }
    }

    private void PrivateIsFlagGreen(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.FLAGGREEN].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      // FLAGGREEN or FLAGSALL is accepted, and full green is written.
      if (commandId == (int)COMMAND_ID.FLAGGREEN || commandId == (int)COMMAND_ID.FLAGSALL)
      {
        PrivateDataSetTelemetryFlag(buttonNr, prio, (int)COMMAND_ID.FLAGGREEN);
        return;
      }
    }

    private void PrivateIsFlagWhite(int button, int prio)
    {
      var buttonNr = button + 1;
      var commandId = 0;
      var buttonSettingsNameR = $"Button{buttonNr.ToString()}_RedTelemetry";
      var buttonSettingsNameRp1 = $"{buttonSettingsNameR}1";
      var buttonSettingsNameRp2 = $"{buttonSettingsNameR}2";
      var buttonSettingsNameRp3 = $"{buttonSettingsNameR}3";

      if (!PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].TelemetryItems[(int)COMMAND_ID.FLAGWHITE].IsTelemetryAvailable)
        return;

      if (prio == 1)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp1].XmlAttributeValue;
      else if (prio == 2)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp2].XmlAttributeValue;
      else if (prio == 3)
        commandId = PCUiUserControlTabLed.ItemSettingsBacklightButtons[buttonSettingsNameRp3].XmlAttributeValue;

      // FLAGWHITE or FLAGSALL is accepted, and all three channels are written at full.
      if (commandId == (int)COMMAND_ID.FLAGWHITE || commandId == (int)COMMAND_ID.FLAGSALL)
      {
        PrivateDataSetTelemetryFlag(buttonNr, prio, (int)COMMAND_ID.FLAGWHITE);
        return;
      }
    }
  }
}
