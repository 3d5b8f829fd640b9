/*
 * Drives a wheel's three-character LED display from game telemetry and keeps the LED settings tab
 * in step with wheel and game events. Wheel arrival and removal attach or detach the device and
 * gate all output, while game detection and removal reset per-game state and the tab's warning
 * text. Each telemetry-ready event runs four passes, priority 0 first and then 1 to 3, and each
 * pass dispatches the tab's chosen item ids to handlers that write text or numbers to the display
 * at that priority. The handlers share two flags: one recording whether the priority 0 slot is
 * empty, and one recording whether anything was written. That second flag decides whether the
 * display is cleared after the passes.
 */
using System;
using EndorFanatecSdkDll;

namespace ObriRio {
  /// <summary>
  /// PCDeviceWheelLedThreeDigit class declaration
  /// </summary>
  public class PCDeviceWheelLedThreeDigit {
    #region Variables
    /// <summary>
    /// Telemetry source set by Initialize; the telemetry handlers dereference it, so Initialize
    /// must run before telemetry events arrive.
    /// </summary>
    private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;
    /// <summary>
    /// Owns the display output; every write and clear in this class goes through it, and it only
    /// reaches a wheel after DeviceWheelSet has been given one.
    /// </summary>
    private EfsdLedThreeDigit m_DeviceLedThreeDigit = new EfsdLedThreeDigit();
    private PCUiUserControlTabLed m_PCUiUserControlTabLed = PCUiUserControlTabLed.Instance;
    private PCUiUserControlFlyoutSettings m_PCUiUserControlFlyoutSettings = PCUiUserControlFlyoutSettings.Instance;
    /// <summary>
    /// Set and cleared by the game events but not read anywhere in this class.
    /// </summary>
    private bool m_IsGameDetected = false;
    private bool m_IsWheelArrived = false;
    /// <summary>
    /// Set true by any handler that writes to the display. It is not reset at the start of a pass;
    /// only the flag handlers' off branches set it back to false, and while it is false
    /// PrivateLedThreeDigitSet clears the display after its passes.
    /// </summary>
    private bool m_IsDisplayChanged = false;
    /// <summary>
    /// Recomputed by the priority 0 pass, which always runs before passes 1 to 3. True means no
    /// constant item is chosen, and then the flag handlers clear the display when their flag is
    /// off.
    /// </summary>
    private bool bIsConstantEmpty;
    /// <summary>
    /// Last whole fuel value shown at priorities 1 to 3, used to show fuel only when it changes;
    /// reset to 0 on game detection.
    /// </summary>
    private float m_LastShowFuel = 0;
    #endregion Variables

    #region Constructors
    /// <summary>
    /// PCDeviceWheelLedThreeDigit constructor
    /// </summary>
    public PCDeviceWheelLedThreeDigit() {
      // Routes the enable checkbox's command to PrivateLedThreeDigitEnabledChecked, so switching
      // the display off clears it at once instead of waiting for the next telemetry frame.
      PCUiUserControlTabLed.ItemSettingsDisplayLed["DISPLAY_LED_ENABLED"].Command = new PCUiCommandRelay((param) => { PrivateLedThreeDigitEnabledChecked(); });
    }
    #endregion Constructors

    #region Methods public
    /// <summary>
    /// Stores the telemetry source and shows the no-wheel warning; must run before any telemetry
    /// event, since those handlers use the stored object.
    /// </summary>
    public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared) {
      m_PCUiUserControlTabLed.TextblockWarning = "No wheel device detected";
      m_TelemetryDataJsonShared = TelemetryDataJsonShared;
    }

    /// <summary>
    /// Clears every priority before stopping the device output, so nothing stays lit after
    /// shutdown.
    /// </summary>
    public void Uninitialize() {
      m_DeviceLedThreeDigit.Clear(-1);
      m_DeviceLedThreeDigit.Stop();
    }

    /// <summary>
    /// Device Arrived event handler.
    /// </summary>
    /// <param name="DeviceWheel">Provides access to a wheelbase</param>
    public void EventWheelArrived(EfsdDeviceWheel DeviceWheel) {

      // Copies the wheel's capabilities into the LED tab, attaches the wheel to the display and
      // only then marks it arrived. A steering wheel counts as present unless its type is
      // UNINITIALIZED or UNKNOWN.
      m_PCUiUserControlTabLed.DeviceSteeringWheelPresent = (DeviceWheel.Properties.SteeringWheelType != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED &&
        DeviceWheel.Properties.SteeringWheelType != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN);
      m_PCUiUserControlTabLed.DeviceSteeringWheelSupportsRevLed = DeviceWheel.Properties.IsRevLedSupported;
      m_PCUiUserControlTabLed.DeviceSteeringWheelOrWheelBaseSupportsRevLed = DeviceWheel.Properties.IsRevLedSupported || DeviceWheel.Properties.IsRevLedBaseSupported;
      m_PCUiUserControlTabLed.DeviceWheelRimRevLedRGB = DeviceWheel.Properties.IsRevLedRgbCapable;
      m_PCUiUserControlTabLed.DeviceWheelRimSupportsBacklightButtons = DeviceWheel.Properties.IsLedButtonCapable;
      m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds = DeviceWheel.Properties.IsBaseRGBCapable;
      m_PCUiUserControlTabLed.DeviceSteeringWheelSupportsLedDisplay = DeviceWheel.Properties.IsLedDisplaySupported;
      m_PCUiUserControlTabLed.DeviceWheelRimHasPBME = DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected;
      m_PCUiUserControlTabLed.DeviceWheelLedBrightnessSupported = DeviceWheel.Properties.IsTuningMenuSupported;

      // The ternary only turns the helper's result into the same bool.
      m_PCUiUserControlTabLed.DeviceWheelHasRevLeds = PCUtilDevice.IsRevLedSteeringWheelSupported(
        DeviceWheel.Properties.SteeringWheelType, DeviceWheel.Properties.WheelModuleType) ? true : false;
      // Base rev LEDs are reported only for the CSLE and CSLEPS4 base types.
      m_PCUiUserControlTabLed.DeviceWheelBaseHasRevLeds = 
        DeviceWheel.Properties.WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSLE ||
        DeviceWheel.Properties.WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSLEPS4;
      m_PCUiUserControlTabLed.DeviceWheelHasBacklightButtons = PCUtilDevice.IsWheelRimButtonLedSupported(DeviceWheel.Properties.SteeringWheelType, DeviceWheel.Properties.WheelModuleType);



      m_PCUiUserControlTabLed.TextblockWarning = "Wheel device detected";

      // Must happen before m_IsWheelArrived is set, because the telemetry handlers write to the
      // display as soon as that flag is true.
      m_DeviceLedThreeDigit.DeviceWheelSet(DeviceWheel);

      // True only for the DD10, DD20 and DD10_PS4 base types; any other type gives false.
      m_PCUiUserControlTabLed.DevicePodiumDDPresent = IsDevicePodiumDDPresent(DeviceWheel);

      // Runs after the capability flags above are set, since the tab refreshes that option's
      // visibility at this point.
      PCUiUserControlTabLed.Instance.LedThreeDigitShiftPointBracketOptionVisibilityUpdate();

      m_IsWheelArrived = true;
    }

    bool IsDevicePodiumDDPresent(EfsdDeviceWheel DeviceWheel) {
      if (DeviceWheel.Properties.WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD10 ||
           DeviceWheel.Properties.WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD20 ||
           DeviceWheel.Properties.WheelType == EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD10_PS4) {
        return true;
      } else { return false; }
    }

    /// <summary>
    /// Device Removed event handler
    /// </summary>
    public void EventWheelRemoved() {
      // Dropping the flag first stops the telemetry handlers from writing to the display.
      m_IsWheelArrived = false;
      // Clearing happens before the device is detached, so the clear still reaches the wheel that
      // is leaving.
      m_DeviceLedThreeDigit.Clear(-1);
      m_DeviceLedThreeDigit.DeviceWheelSet(null);

      m_PCUiUserControlTabLed.DeviceSteeringWheelPresent = false;
      m_PCUiUserControlTabLed.DeviceWheelRimHasPBME = false;
      m_PCUiUserControlTabLed.TextblockWarning = "No wheel device detected";
    }

    /// <summary>
    /// Game detected event handler
    /// </summary>
    public void EventGameDetected(int MajorId, int MinorId, Int16 GameSupportType) {
      // Rebuilds the tab's panels for the detected game ids and sets the unsupported warning when
      // the support type is 0.
      m_IsGameDetected = true;

      m_PCUiUserControlTabLed.RefreshDockPanels(MajorId, MinorId);

      // Resets the fuel memory so the first whole fuel value in the new game is shown at
      // priorities 1 to 3 unless it is 0.
      m_LastShowFuel = 0;

      m_PCUiUserControlTabLed.GameSupportType = GameSupportType;
      if (GameSupportType == 0) {
        m_PCUiUserControlTabLed.TextblockWarning = "Game is not yet supported";
      }
    }

    /// <summary>
    /// Clears the display and resets the game state; -1 in RefreshDockPanels and GameSupportType
    /// stands for no game, and the warning falls back to the wheel state.
    /// </summary>
    public void EventGameRemoved() {
      m_DeviceLedThreeDigit.Clear(-1);

      m_IsGameDetected = false;

      m_PCUiUserControlTabLed.RefreshDockPanels(-1, -1);

      m_PCUiUserControlTabLed.GameSupportType = -1;
      m_PCUiUserControlTabLed.TextblockWarning = m_IsWheelArrived ? "Wheel device detected" : "No wheel device detected";
    }

    /// <summary>
    /// Telemetry data ready event handler.
    /// </summary>
    public void EventTelemetryDataReady() {
      // Does nothing until a wheel has arrived. With no decoded data, isInGame stays false and
      // PrivateLedThreeDigitSet clears the display.
      if (m_IsWheelArrived) {
        bool isInGame = false;

        if (m_TelemetryDataJsonShared.DataDecoded != null) {
          m_TelemetryDataJsonShared.DataGet("IsInGame", ref isInGame);
        }

        PrivateLedThreeDigitSet(isInGame);
      }
    }

    /// <summary>
    /// Blanks the display when telemetry stops, but only while a wheel is attached.
    /// </summary>
    public void EventTelemetryDataStopped() {
      if (m_IsWheelArrived) {
        m_DeviceLedThreeDigit.Clear(-1);
      }
    }
    #endregion Methods public

    #region Methods private
    /// <summary>
    /// Runs priorities 0 to 3 in order while in game with the display enabled, and clears it
    /// otherwise. The later check then also clears it when no handler left m_IsDisplayChanged true.
    /// </summary>
    private void PrivateLedThreeDigitSet(bool IsInGame) {
      if ((IsInGame == true) && (PCUiUserControlTabLed.ItemSettingsDisplayLed["DISPLAY_LED_ENABLED"].BoolValue == true)) {
        PrivatePrio0to3Set(0);
        PrivatePrio0to3Set(1);
        PrivatePrio0to3Set(2);
        PrivatePrio0to3Set(3);
      } else {
        m_DeviceLedThreeDigit.Clear(-1);
      }
      // Runs after either branch, so a pass that leaves the flag false ends with a blank display.
      if (m_IsDisplayChanged == false) {
        m_DeviceLedThreeDigit.Clear(-1);
      }
    }

    /// <summary>
    /// Picks the item ids for one priority and sends each to its handler. Priority 0 uses the
    /// single constant item, or an empty list when none is set; priority 1 reads the Prio3 list, 2
    /// reads Prio2 and 3 reads Prio1.
    /// </summary>
    private void PrivatePrio0to3Set(int PrioLevel) {
      System.Collections.Generic.List<string> localTelemetryItemIdList = null;

      // Priority 0 sets bIsConstantEmpty, and the flag handlers at priorities 1 to 3 read it.
      if (PrioLevel == 0) {
        if (m_PCUiUserControlTabLed.TelemetryItemIdPrio0 != null) {
          localTelemetryItemIdList = new System.Collections.Generic.List<string> { m_PCUiUserControlTabLed.TelemetryItemIdPrio0 };
          bIsConstantEmpty = false;
        }
        else {
          localTelemetryItemIdList = new System.Collections.Generic.List<string> { };
          bIsConstantEmpty = true;

        }
      } else if (PrioLevel == 1) {
        localTelemetryItemIdList = m_PCUiUserControlTabLed.TelemetryItemIdListPrio3;
      } else if (PrioLevel == 2) {
        localTelemetryItemIdList = m_PCUiUserControlTabLed.TelemetryItemIdListPrio2;
      } else if (PrioLevel == 3) {
        localTelemetryItemIdList = m_PCUiUserControlTabLed.TelemetryItemIdListPrio1;
      }

      // Ids that match no branch are skipped. A null list for priorities 1 to 3 would throw here.
      foreach (string TelemetryItemId in localTelemetryItemIdList) {

        if (TelemetryItemId == "Speed") {
          // Speed takes no priority; PrivateSpeed always writes at priority 0.
          PrivateSpeed();

        } else if (TelemetryItemId == "Gear") {
          PrivateGear(PrioLevel);

        } else if (TelemetryItemId == "ABSGraphics") {
          PrivateABS(PrioLevel);

        } else if (TelemetryItemId == "TCGraphics") {
          PrivateTC(PrioLevel);

        } else if (TelemetryItemId == "EngineMap") {
          PrivateEngineMap(PrioLevel);

        } else if (TelemetryItemId == "iRPM") {
          PrivateRpm(PrioLevel);

        } else if (TelemetryItemId == "Fuel_I") {
          PrivateFuel(PrioLevel);

        } else if (TelemetryItemId == "IsAbsInAction") {
          PrivateIsAbsInAction(PrioLevel);

        } else if (TelemetryItemId == "IsDrsInAction") {

        } else if (TelemetryItemId == "IsDrsAllowed") {
          PrivateIsDrsAllowed(PrioLevel);

        } else if (TelemetryItemId == "IsPitLimiterOn") {
          PrivateIsPitLimiterOn(PrioLevel);

        } else if (TelemetryItemId == "IsInPitLedDisplay") {
          PrivateIsInPitLedDisplay(PrioLevel);

        } else if (TelemetryItemId == "IsTcInAction") {
          PrivateIsTcInAction(PrioLevel);

        } else if (TelemetryItemId == "LapNumber") {
          PrivateLapNumber(PrioLevel);

        } else if (TelemetryItemId == "LapTime") {
          // LapTime is sent to the same handler as LapNumber.
          PrivateLapNumber(PrioLevel);

        } else if (TelemetryItemId == "Position") {
          PrivatePosition(PrioLevel);

        } else if (TelemetryItemId == "Sector") {
          PrivateSector(PrioLevel);

        } else if (TelemetryItemId == "iERS") {
          PrivateERS(PrioLevel);

        } else if (TelemetryItemId == "iBrakeBias") {
          PrivateBrakeBias(PrioLevel);
        }
      }
    }

    /// <summary>
    /// Writes "[A]" at this priority only when the flag has just changed to true. When it changes
    /// to false with no constant item chosen, it resets m_IsDisplayChanged and clears all
    /// priorities.
    /// </summary>
    private void PrivateIsAbsInAction(int PrioLevel) {
      if (m_TelemetryDataJsonShared.IsDataChanged("IsAbsInAction")) {
        bool isAbsInAction = false;
        m_TelemetryDataJsonShared.DataGet("IsAbsInAction", ref isAbsInAction);

        if (isAbsInAction == true) {
          m_DeviceLedThreeDigit.AlphaSet('[', 'A', ']', false, 500, PrioLevel);
          m_IsDisplayChanged = true;
        } else {
          if (bIsConstantEmpty) {
            m_IsDisplayChanged = false;
            m_DeviceLedThreeDigit.Clear(-1);
          }

        }
      }
    }

    /// <summary>
    /// Writes "DRS" when the DRS-active flag has changed to true, with uint.MaxValue as the numeric
    /// argument; it has no off branch.
    /// </summary>
    private void PrivateIsDrsInAction(int PrioLevel) {
      if (m_TelemetryDataJsonShared.IsDataChanged("IsDrsInAction")) {
        bool isDrsInAction = false;
        m_TelemetryDataJsonShared.DataGet("IsDrsInAction", ref isDrsInAction);

        if (isDrsInAction == true) {
          m_DeviceLedThreeDigit.AlphaSet('D', 'R', 'S', false, uint.MaxValue, PrioLevel);
          m_IsDisplayChanged = true;
        }
      }
    }

    /// <summary>
    /// Returns at once when DataGet reports failure. Unlike the change-gated flag handlers, it
    /// rewrites "DRS" on every pass while the flag is true.
    /// </summary>
    private void PrivateIsDrsAllowed(int PrioLevel) {

      bool tempVar = false;
      if (m_TelemetryDataJsonShared.DataGet("IsDrsAllowed", ref tempVar) == false) {
        return;
      }
      if (tempVar == true) {

        m_DeviceLedThreeDigit.AlphaSet('D', 'R', 'S', false, 1000, PrioLevel);
        m_IsDisplayChanged = true;

      } else {
        if (bIsConstantEmpty) {
          m_IsDisplayChanged = false;
          m_DeviceLedThreeDigit.Clear(-1);
        }
      }

    }

    /// <summary>
    /// Reads the limiter flag on every pass, without a change check, and writes "[P]" while it is
    /// on. When it is off and no constant item is chosen, it clears the display.
    /// </summary>
    private void PrivateIsPitLimiterOn(int PrioLevel) {
      bool isPitLimiterOn = false;
      m_TelemetryDataJsonShared.DataGet("IsPitLimiterOn", ref isPitLimiterOn);

      if (isPitLimiterOn == true) {
        m_DeviceLedThreeDigit.AlphaSet('[', 'P', ']', false, 100, PrioLevel);
        m_IsDisplayChanged = true;

      } else {
        if (bIsConstantEmpty) {
          m_IsDisplayChanged = false;
          m_DeviceLedThreeDigit.Clear(-1);
        }
      }
    }

    /// <summary>
    /// Writes "PIT" while the in-pit flag is set; it has no off branch.
    /// </summary>
    private void PrivateIsInPit(int PrioLevel) {
      bool isInPit = false;
      m_TelemetryDataJsonShared.DataGet("IsInPit", ref isInPit);

      if (isInPit == true) {
        m_DeviceLedThreeDigit.AlphaSet('P', 'I', 'T', false, 1000, PrioLevel);
        m_IsDisplayChanged = true;

      }
    }

    /// <summary>
    /// Shows "]P[" only while in the pit with the limiter off, so it never overlaps the "[P]" that
    /// PrivateIsPitLimiterOn shows when the limiter is on.
    /// </summary>
    private void PrivateIsInPitLedDisplay(int PrioLevel) {
      bool isInPit = false;
      m_TelemetryDataJsonShared.DataGet("IsInPitLedDisplay", ref isInPit);

      bool isPitLimiterOn = false;
      m_TelemetryDataJsonShared.DataGet("IsPitLimiterOn", ref isPitLimiterOn);

      if ((isInPit == true) && (isPitLimiterOn == false)) {
        m_DeviceLedThreeDigit.AlphaSet(']', 'P', '[', false, 1000, PrioLevel);
        m_IsDisplayChanged = true;

      } else {
        if (bIsConstantEmpty) {
          m_IsDisplayChanged = false;
          m_DeviceLedThreeDigit.Clear(-1);
        }
      }
    }

    /// <summary>
    /// Works like PrivateIsAbsInAction, but uses the traction-control flag and "[T]".
    /// </summary>
    private void PrivateIsTcInAction(int PrioLevel) {
      if (m_TelemetryDataJsonShared.IsDataChanged("IsTcInAction")) {
        bool isTcInAction = false;
        m_TelemetryDataJsonShared.DataGet("IsTcInAction", ref isTcInAction);

        if (isTcInAction == true) {
          m_DeviceLedThreeDigit.AlphaSet('[', 'T', ']', false, 500, PrioLevel);
          m_IsDisplayChanged = true;
        } else {
          if (bIsConstantEmpty) {
            m_IsDisplayChanged = false;
            m_DeviceLedThreeDigit.Clear(-1);
          }
        }
      }
    }

    /// <summary>
    /// At priority 0 it writes the integer fuel on every pass. At other priorities it writes only
    /// when the float fuel is a whole number that differs from the last shown value by at least
    /// 0.01. For example, with 12 last shown, 11.0 gives "F11" and 11.5 writes nothing.
    /// </summary>
    private void PrivateFuel(int PrioLevel) {
      bool constPrio0 = PrioLevel == 0 ? true : false;

      bool showFuelIntChange = false;
      float localFuelFloat = 0;
      int localFuelInt = 0;

      if (constPrio0 == false) {
        m_TelemetryDataJsonShared.DataGet("Fuel_F", ref localFuelFloat);
        // A fractional reading never passes the whole-number test, so those priorities show fuel
        // only as it crosses whole values.
        bool diff = Math.Abs(localFuelFloat - m_LastShowFuel) >= 0.01f;
        bool isLocalFuelInt = localFuelFloat - (int)localFuelFloat == 0;
        if (diff && isLocalFuelInt) {
          localFuelInt = (int)Math.Round(localFuelFloat);

          showFuelIntChange = true;
        }
      } else { 
        //Always show fuel on priority 0
        m_TelemetryDataJsonShared.DataGet("Fuel_I", ref localFuelInt); 
      }

      // Records the shown value even at priority 0, which affects the change test at the other
      // priorities.
      if (showFuelIntChange || constPrio0) {
        m_LastShowFuel = localFuelInt;
        string localFuel = localFuelInt.ToString();
        // One digit is zero-padded, so 7 gives "F07". Longer values keep only their first two
        // characters, so 123 gives "F12".
        switch (localFuel.Length) {
          case 1: m_DeviceLedThreeDigit.AlphaSet('F', '0',        localFuel[0], false, 1500, PrioLevel); m_IsDisplayChanged = true; break;
          default: m_DeviceLedThreeDigit.AlphaSet('F', localFuel[0], localFuel[1], false, 1500, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Runs when the gear changes, and on every pass at priority 0. It shows all three gear
    /// characters at or above the flash threshold, and below it only the middle one between blanks.
    /// The gear string must have at least three characters.
    /// </summary>
    private void PrivateGear(int PrioLevel) {
      if (m_TelemetryDataJsonShared.IsDataChanged("Gear") || PrioLevel == 0) {
        string gear = "";
        m_TelemetryDataJsonShared.DataGet("Gear", ref gear);

        float maxrpm = 0;
        m_TelemetryDataJsonShared.DataGet("MaxRPM", ref maxrpm);

        float rpm = 0;
        m_TelemetryDataJsonShared.DataGet("RPM", ref rpm);

        double rpmFlash = PCUiUserControlTabLed.ItemSettingsRevLed["RpmSliderFlash"].DoubleValue;

        int localRpmSliderRawFlash = PCUiUserControlTabLed.ItemSettingsRevLedRaw["RpmSliderRawFlash"].IntValue;

        // Raw mode compares the RPM with the raw slider value directly.
        if (PCUiUserControlTabLed.ItemSettingsRevLed["REV_LED_RAW_ENABLED"].BoolValue == true) {
          if (rpm >= localRpmSliderRawFlash) {
            m_DeviceLedThreeDigit.AlphaSet(gear[0], gear[1], gear[2], false, 1200, PrioLevel);
          } else {
            m_DeviceLedThreeDigit.AlphaSet(' ', gear[1], ' ', false, 1200, PrioLevel);
          }
        } else {
          // Otherwise the threshold is a percentage of the maximum RPM. For example, a max of 8000
          // with the slider at 95 gives 7600, so 7700 shows all three characters.
          if (rpm >= maxrpm * (rpmFlash / 100)) {
            m_DeviceLedThreeDigit.AlphaSet(gear[0], gear[1], gear[2], false, 1200, PrioLevel);
          } else {
            m_DeviceLedThreeDigit.AlphaSet(' ', gear[1], ' ', false, 1200, PrioLevel);
          }
        }

        m_IsDisplayChanged = true;
      }
    }

    /// <summary>
    /// Returns when DataGet reports failure, then writes "T" plus two digits on change or at
    /// priority 0: 4 gives "T04" and 12 gives "T12". A third digit is dropped.
    /// </summary>
    private void PrivateTC(int PrioLevel) {
      int localTc = 0;
      if (m_TelemetryDataJsonShared.DataGet("TCGraphics", ref localTc) == false) return;

      if (m_TelemetryDataJsonShared.IsDataChanged("TCGraphics") || PrioLevel == 0) {
        m_TelemetryDataJsonShared.DataGet("TCGraphics", ref localTc);
        string tempVar = localTc.ToString();
        switch (tempVar.Length) {
          case 1: m_DeviceLedThreeDigit.AlphaSet('T', '0', localTc.ToString()[0], false, 3000, PrioLevel); m_IsDisplayChanged = true; break;
          default: m_DeviceLedThreeDigit.AlphaSet('T', localTc.ToString()[0], localTc.ToString()[1], false, 3000, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Same scheme as PrivateTC with the prefix "A": 3 gives "A03".
    /// </summary>
    private void PrivateABS(int PrioLevel) {
      int localAbs = 0;
      if (m_TelemetryDataJsonShared.DataGet("ABSGraphics", ref localAbs) == false) return;

      if (m_TelemetryDataJsonShared.IsDataChanged("ABSGraphics") || PrioLevel == 0) {
        m_TelemetryDataJsonShared.DataGet("ABSGraphics", ref localAbs);
        string tempVar = localAbs.ToString();
        switch (tempVar.Length) {
          case 1: m_DeviceLedThreeDigit.AlphaSet('A', '0', localAbs.ToString()[0], false, 3000, PrioLevel); m_IsDisplayChanged = true; break;
          default: m_DeviceLedThreeDigit.AlphaSet('A', localAbs.ToString()[0], localAbs.ToString()[1], false, 3000, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Same scheme as PrivateTC with the prefix "E": 2 gives "E02".
    /// </summary>
    private void PrivateEngineMap(int PrioLevel) {
      int localEngineMap = 0;
      if (m_TelemetryDataJsonShared.DataGet("EngineMap", ref localEngineMap) == false) return;

      if (m_TelemetryDataJsonShared.IsDataChanged("EngineMap") || PrioLevel == 0) {
        m_TelemetryDataJsonShared.DataGet("EngineMap", ref localEngineMap);
        string tempVar = localEngineMap.ToString();
        switch (tempVar.Length) {
          case 1: m_DeviceLedThreeDigit.AlphaSet('E', '0', localEngineMap.ToString()[0], false, 3000, PrioLevel); m_IsDisplayChanged = true; break;
          default: m_DeviceLedThreeDigit.AlphaSet('E', localEngineMap.ToString()[0], localEngineMap.ToString()[1], false, 3000, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Writes "L" plus two digits on change or at priority 0: lap 5 gives "L05", and lap 123 gives
    /// "L12".
    /// </summary>
    private void PrivateLapNumber(int PrioLevel) {
      if (m_TelemetryDataJsonShared.IsDataChanged("LapNumber") || PrioLevel == 0) {
        int localLapNumber = 0;
        m_TelemetryDataJsonShared.DataGet("LapNumber", ref localLapNumber);
        string tempVar = localLapNumber.ToString();
        switch (tempVar.Length) {
          case 1: m_DeviceLedThreeDigit.AlphaSet('L', '0', localLapNumber.ToString()[0], false, 3000, PrioLevel); m_IsDisplayChanged = true; break;
          default: m_DeviceLedThreeDigit.AlphaSet('L', localLapNumber.ToString()[0], localLapNumber.ToString()[1], false, 3000, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Like PrivateLapNumber, but it writes only when the lap number changes and passes 1400 as the
    /// numeric argument.
    /// </summary>
    private void PrivateLapTime(int PrioLevel) {
      if (m_TelemetryDataJsonShared.IsDataChanged("LapNumber")) {
        int localLapNumber = 0;
        m_TelemetryDataJsonShared.DataGet("LapNumber", ref localLapNumber);
        string tempVar = localLapNumber.ToString();
        switch (tempVar.Length) {
          case 1: m_DeviceLedThreeDigit.AlphaSet('L', '0', localLapNumber.ToString()[0], false, 1400, PrioLevel); m_IsDisplayChanged = true; break;
          default: m_DeviceLedThreeDigit.AlphaSet('L', localLapNumber.ToString()[0], localLapNumber.ToString()[1], false, 1400, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Writes "P" plus two digits on change or at priority 0: position 3 gives "P03".
    /// </summary>
    private void PrivatePosition(int PrioLevel) {
      if (m_TelemetryDataJsonShared.IsDataChanged("Position") || PrioLevel == 0) {
        int localPosition = 0;
        m_TelemetryDataJsonShared.DataGet("Position", ref localPosition);
        string tempVar = localPosition.ToString();
        switch (tempVar.Length) {
          case 1: m_DeviceLedThreeDigit.AlphaSet('P', '0', localPosition.ToString()[0], false, 1400, PrioLevel); m_IsDisplayChanged = true; break;
          default: m_DeviceLedThreeDigit.AlphaSet('P', localPosition.ToString()[0], localPosition.ToString()[1], false, 1400, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Passes the integer RPM to NumberSet on change or at priority 0.
    /// </summary>
    private void PrivateRpm(int PrioLevel) {
      if (m_TelemetryDataJsonShared.IsDataChanged("iRPM") || PrioLevel == 0) {
        int localRpm = 0;
        m_TelemetryDataJsonShared.DataGet("iRPM", ref localRpm);
        m_DeviceLedThreeDigit.NumberSet(localRpm, 0, PrioLevel); m_IsDisplayChanged = true;
      }
    }

    /// <summary>
    /// Reads the integer speed on every pass and always writes it at priority 0, whatever priority
    /// list the id came from.
    /// </summary>
    private void PrivateSpeed() {
      int localSpeed = 0;
      m_TelemetryDataJsonShared.DataGet("iSpeed", ref localSpeed);

      int unitSpeed = m_PCUiUserControlFlyoutSettings.UnitSpeed;
      // When the speed unit setting is 1, it converts the value and truncates it to int.
      if (unitSpeed == 1) {
        localSpeed = (int)(localSpeed * UNIT_CONVERT.KPH_TO_MPH);
      }
      m_DeviceLedThreeDigit.NumberSet(localSpeed, 0, 0); m_IsDisplayChanged = true;
    }

    /// <summary>
    /// Writes only when the sector changes, even at priority 0: sector 2 gives "S02".
    /// </summary>
    private void PrivateSector(int PrioLevel) {
      if (m_TelemetryDataJsonShared.IsDataChanged("Sector")) {
        int localSector = 0;
        m_TelemetryDataJsonShared.DataGet("Sector", ref localSector);
        string tempVar = localSector.ToString();
        switch (tempVar.Length) {
          case 1: m_DeviceLedThreeDigit.AlphaSet('S', '0', localSector.ToString()[0], false, 1400, PrioLevel); m_IsDisplayChanged = true; break;
          default: m_DeviceLedThreeDigit.AlphaSet('S', localSector.ToString()[0], localSector.ToString()[1], false, 1400, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Returns when DataGet reports failure. It pads one digit, keeps two, and for three or more
    /// digits keeps the second and third: 7 gives "E07", 45 gives "E45" and 100 gives "E00". It
    /// passes true as the fourth argument.
    /// </summary>
    private void PrivateERS(int PrioLevel) {
      int localPower = 0;
      if (m_TelemetryDataJsonShared.DataGet("ErsPowerLevel", ref localPower) == false) return;

      if (m_TelemetryDataJsonShared.IsDataChanged("ErsPowerLevel") || PrioLevel == 0) {
        string tempVar = localPower.ToString();
        switch (tempVar.Length) {
          default: m_DeviceLedThreeDigit.AlphaSet('E', localPower.ToString()[1], localPower.ToString()[2], true, 1500, PrioLevel); m_IsDisplayChanged = true; break;
          case 2: m_DeviceLedThreeDigit.AlphaSet('E', localPower.ToString()[0], localPower.ToString()[1], true, 1500, PrioLevel); m_IsDisplayChanged = true; break;
          case 1: m_DeviceLedThreeDigit.AlphaSet('E', '0', localPower.ToString()[0], true, 1500, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Same digit scheme and true fourth argument as PrivateERS, with the prefix "B": 56 gives
    /// "B56" and 100 gives "B00".
    /// </summary>
    private void PrivateBrakeBias(int PrioLevel) {
      int localBias = 0;
      if (m_TelemetryDataJsonShared.DataGet("iBrakeBias", ref localBias) == false) return;

      if (m_TelemetryDataJsonShared.IsDataChanged("iBrakeBias") || PrioLevel == 0) {
        string tempVar = localBias.ToString();
        switch (tempVar.Length) {
          default: m_DeviceLedThreeDigit.AlphaSet('B', localBias.ToString()[1], localBias.ToString()[2], true, 1500, PrioLevel); m_IsDisplayChanged = true; break;
          case 2: m_DeviceLedThreeDigit.AlphaSet('B', localBias.ToString()[0], localBias.ToString()[1], true, 1500, PrioLevel); m_IsDisplayChanged = true; break;
          case 1: m_DeviceLedThreeDigit.AlphaSet('B', '0', localBias.ToString()[0], true, 1500, PrioLevel); m_IsDisplayChanged = true; break;
        }
      }
    }

    /// <summary>
    /// Runs from the enable checkbox's command. Turning the display off clears it while a wheel is
    /// attached; turning it on does nothing until the next telemetry pass.
    /// </summary>
    public void PrivateLedThreeDigitEnabledChecked() {
      // DISPLAY_LED_ENABLED
      if (PCUiUserControlTabLed.ItemSettingsDisplayLed["DISPLAY_LED_ENABLED"].BoolValue == false) {
        if (m_IsWheelArrived) {
          m_DeviceLedThreeDigit.Clear(-1);
        }
      }
    }
    #endregion Methods private
  }
}
