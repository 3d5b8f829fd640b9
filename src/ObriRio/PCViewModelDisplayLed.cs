/*
 * Keeps the wheel's LED display settings in sync between a shared profile handler and the LED
 * tab's UI, and carries device, game and unit events into that UI. Every edit is made on a deep
 * copy of the cached DisplayLedProfile and sent to the handler through
 * SetPropertyDisplayLedController. The cached copy and the bound behaviour items are refreshed
 * only by UpdateViewFromSettings, which the constructor registers as the handler's change
 * callback. A flag set while UpdateViewFromSettings fills the bound items makes
 * OnPropertyChangedViewModel ignore the change events that filling raises. Gear commands move a
 * selected gear that picks which shift bracket is shown, and can add or remove gears.
 */
namespace ObriRio
{
  using System;
  using System.Windows.Input;
  using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;
  using FeatureControl;
  using GameTelemetry;

  /// <summary>
  /// Viewmodel LED-Display
  /// </summary>
  public class PCViewModelDisplayLed : System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Singleton LED tab control: its static ViewDisplayLedBehavior and ItemSettingsDisplayLed
    /// collections hold the bound items, and its instance receives the device capability flags.
    /// </summary>
    private PCUiUserControlTabLed m_PCUiUserControlTabLed = PCUiUserControlTabLed.Instance;
    private PCUiUserControlFlyoutSettings _PCUiUserControlFlyoutSettings = PCUiUserControlFlyoutSettings.Instance;
    private PCGameTelemetryDataJsonShared _TelemetryDataJsonShared;
    /// <summary>
    /// Local cache of the last profile applied to the view; edits are made on DeepCopy results and
    /// sent to the handler, so the handler's callback decides what this field holds next.
    /// </summary>
    private DisplayLedProfile _DisplayLedProfile = new DisplayLedProfile();
    private bool _IsGameDetected = false;
    private int _MajorGameId = -1;
    private int _MinorGameId = -1;
    private bool _IsWheelArrived = false;
    private bool _IsSupported = true;
    /// <summary>
    /// True only while UpdateViewFromSettings writes profile values into the bound items, so
    /// OnPropertyChangedViewModel does not send those writes back to the handler as user edits.
    /// </summary>
    private bool m_IsUpdatingView = false;
    private bool _IsDisplayChanged = false;
    private bool _bIsConstantEmpty = false;
    /// <summary>
    /// Makes sure the handlers on the behaviour items are attached once; without it every settings
    /// refresh would add another subscription and each UI edit would be handled several times.
    /// </summary>
    private bool m_FirstTime = true;
    private float _LastShowFuel = 0;
    private IVelvalioProfileHandler _FanlabProfileHandler;

    /// <summary>
    /// Selected gear in the shift-bracket editor: negative values are reverse gears, 0 is neutral.
    /// It is clamped to the profile's gear range on each settings refresh.
    /// </summary>
    private int _CurrentGear = 0;

    /// <summary>
    /// Initializes a new instance of the <see cref="PCViewModelDisplayLed" /> class
    /// </summary>
    /// <param name="profileHandler">Handles the Profile</param>
    public PCViewModelDisplayLed(IVelvalioProfileHandler profileHandler)
    {
      this._FanlabProfileHandler = profileHandler;
      // Registering before the first pull means a change the handler reports during construction
      // still reaches the view; the pull below then fills the view with the current settings.
      this._FanlabProfileHandler.RegisterPropertyChanged(this.UpdateViewFromSettings);
      this.UpdateViewFromSettings(this._FanlabProfileHandler.FeaturePropertyGet());
    }

    /// <summary>
    /// Eventhandling the NotifyPropertyChanged event.
    /// </summary>
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


    /// <summary>
    /// Method to invoke the PropertyChanged event
    /// </summary>
    /// <param name="propertyName">Name of the property which is changed</param>
    private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
    {
      // The null check skips raising the event when nothing is subscribed; CallerMemberName fills
      // propertyName with the calling member, and callers pass null to mean all properties.
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
      }
    }

    
    /// <summary>
    /// Initialize eventhandling
    /// </summary>
    /// <param name="TelemetryDataJsonShared">Pointer to shared memory segment</param>
    public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
    {
      // The flyout is a shared Instance, so this subscription keeps the view model reachable until
      // Uninitialize removes it; calling Initialize twice would attach the handler twice.
      this._PCUiUserControlFlyoutSettings.UnitChanged += this.PrivateLedDisplayUnitSet;
      this.DisplayTelemetryDataListIsExpanded();
    }

    /// <summary>
    /// Uninitialize eventhandling
    /// </summary>
    public void Uninitialize()
    {
      this._PCUiUserControlFlyoutSettings.UnitChanged -= this.PrivateLedDisplayUnitSet;
    }

    private void SetPropertyDisplayLedController(DisplayLedProfile NewProperty)
    {
      if(NewProperty != null)
      {
        // Only the display LED slot is filled; the other six constructor slots stay null, so the
        // handler gets a display LED change and nothing else from here.
        var FeatureProperty = new FeatureControl.FeaturePropertyAggregation(null, null, null, null, null, null, null);
        FeatureProperty.DisplayLedCopySet = NewProperty;
        this._FanlabProfileHandler.FeaturePropertySet(FeatureProperty);
      }
    }

    private void PrivateVolumeLabelUpdate()
    {
      // Unit value 1 selects gallons and any other value litres; the entry is looked up by the key
      // "Fuel_I", so the dictionary must contain it.
      PCUiUserControlTabLed.ViewDisplayLedBehavior["Fuel_I"].Label = (this._PCUiUserControlFlyoutSettings.UnitVolume == 1 ? "Fuel (G)" : "Fuel (L)");
    }

    private void PrivateSpeedLabelUpdate()
    {
      PCUiUserControlTabLed.ViewDisplayLedBehavior["Speed"].Label = (this._PCUiUserControlFlyoutSettings.UnitSpeed == 1 ? "Speed (MPH)" : "Speed (KPH)");
    }

    /// <summary>
    /// Refreshes both unit labels, then maps each flyout unit value (1 is imperial, anything else
    /// metric) to the SDK enums and passes all three to the service together.
    /// </summary>
    private void PrivateLedDisplayUnitSet()
    {
      this.PrivateSpeedLabelUpdate();
      this.PrivateVolumeLabelUpdate();
      var SpeedUnit = (_PCUiUserControlFlyoutSettings.UnitSpeed == 1 ? SPEED_UNIT.SPEED_UNIT_MPH : SPEED_UNIT.SPEED_UNIT_KPH);
      var TemperatureUnit = (_PCUiUserControlFlyoutSettings.UnitTemperature == 1 ? TEMPERATURE_UNIT.TEMPERATURE_UNIT_FAHRENHEIT : TEMPERATURE_UNIT.TEMPERATURE_UNIT_CELSIUS);
      var VolumeUnit = (_PCUiUserControlFlyoutSettings.UnitVolume == 1 ? VOLUME_UNIT.VOLUME_UNIT_GALLON : VOLUME_UNIT.VOLUME_UNIT_LITER);

      PCThreadDeviceWheelMain.FanalabService.SettingsUnitSet(SpeedUnit, VolumeUnit, TemperatureUnit);
    }

    /// <summary>
    /// Wraps a bare profile in an aggregation so the gear, game and wheel paths go through the same
    /// refresh as the handler's callback; a null profile leaves the view untouched.
    /// </summary>
    private void UpdateViewFromSettings(DisplayLedProfile DisplayLedPropertys)
    {
      if(DisplayLedPropertys == null)
      {
        return;
      }
      var FeatureAggregation = new FeatureControl.FeaturePropertyAggregation(null, null, null, null, null, null, null);
      FeatureAggregation.DisplayLedCopySet = DisplayLedPropertys;
      this.UpdateViewFromSettings(FeatureAggregation);
    }

    private void UpdateViewFromSettings(FeatureControl.FeaturePropertyAggregation profile)
    {
      // Aggregations without a display LED part belong to other features and are ignored.
      if(profile.HasDisplayLed == false)
      {
        return;
      }
      this._IsSupported = true;
      this._DisplayLedProfile = profile.DisplayLedCopyGet;
      // The gear is clamped before the converter runs because the converter selects the per-gear
      // bracket shown in the UI by this value.
      this._CurrentGear = ClampGearToBorder(this._DisplayLedProfile);
      this.m_IsUpdatingView = true;
      var ProfileViewModelBehavior = PCUiUserControlTabLed.ViewDisplayLedBehavior;
      // The converter writes the profile into the bound items, which raises their PropertyChanged
      // events; the flag set just above makes OnPropertyChangedViewModel drop them.
      PCViewModelDisplayLEDModelConverter.GetControBindingContainer2(ProfileViewModelBehavior, this._DisplayLedProfile, this._CurrentGear, "ThreeDigitLed");
      this.m_IsUpdatingView = false;
      if(this.m_FirstTime == true)
        {
          foreach(var Item in ProfileViewModelBehavior)
          {
            Item.Value.PropertyChanged += this.OnPropertyChangedViewModel;
          }
          this.m_FirstTime = false;
        }
      this._CurrentGear = ClampGearToBorder(this._DisplayLedProfile);
      // The gear strings have plain auto-properties with no notification of their own, so they
      // must be set before the blanket NotifyPropertyChanged(null) below to reach the UI.
      this.UpdateGearStrings();
      this.NotifyPropertyChanged(null);
    }

    /// <summary>
    /// Rebuilds display priorities from the UI items: for each known key, a priority is copied only
    /// when both the stored and UI values are zero or PRIO_OFF (see SetPrioOnOff). Keys not listed
    /// in the switch are ignored.
    /// </summary>
    public void ChangePrioUI()
    {
      // UpdateRPMRange returns the stored profile itself when no range widening is needed, so the
      // priority writes below then land on _DisplayLedProfile directly instead of on a copy.
      var tempDisplayLedProfile = UpdateRPMRange(this._DisplayLedProfile, this._CurrentGear);
      foreach(ControlBindingValue Item in PCUiUserControlTabLed.ItemSettingsDisplayLed.Values)
      {
        var Item2 = Item as PCLedDisplayControlBindingValue;
        if(Item2 != null)
        {
          // The bound item keeps the priority as an int and it is cast straight to the enum, so
          // the item's IntValue must hold a valid LED_PRIORITY_LEVEL value.
          var ItemPrio = (LED_PRIORITY_LEVEL)(Item2.IntValue);
          switch(Item2.Key)
          {
            case "IsInPitLedDisplay":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.IsInPitLedDisplay.Prio, ItemPrio);
                break;
              }
            case "IsPitLimiterOn":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.IsPitLimiterOn.Prio, ItemPrio);
                break;
              }
            case "Speed":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.Speed.Prio, ItemPrio);
                break;
              }  
            case "iRPM":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.iRPM.Prio, ItemPrio);
                break;
              }        
            case "Gear":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.Gear.Prio, ItemPrio);
                break;
              }
            case "Position":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.Position.Prio, ItemPrio);
                break;
              }
            case "LapNumber":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.LapNumber.Prio, ItemPrio);
                break;
              }
            case "Sector":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.Sector.Prio, ItemPrio);
                break;
              }
            case "Fuel_I":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.Fuel_I.Prio, ItemPrio);
                break;
              }
            case "TCGraphics":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.TCGraphics.Prio, ItemPrio);
                break;
              }
            case "IsTcInAction":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.IsTcInAction.Prio, ItemPrio);
                break;
              }
            case "ABSGraphics":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.ABSGraphics.Prio, ItemPrio);
                break;
              }
            case "IsAbsInAction":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.IsAbsInAction.Prio, ItemPrio);
                break;
              }
            case "EngineMap":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.EngineMap.Prio, ItemPrio);
                break;
              }
            case "iBrakeBias":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.iBrakeBias.Prio, ItemPrio);
                break;
              }
            case "iERS":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.iERS.Prio, ItemPrio);
                break;
              }
            case "IsDrsAllowed":
              {
                this.SetPrioOnOff(ref tempDisplayLedProfile.IsDrsAllowed.Prio, ItemPrio);
                break;
              }
            default:
              break;
          }
        }
      }
      // The result goes to the handler; the view changes only when UpdateViewFromSettings runs
      // again.
      this.SetPropertyDisplayLedController(tempDisplayLedProfile);
    }

    /// <summary>
    /// Writes the fixed default priorities, Speed PRIO_0, Gear PRIO_1 and all other listed keys
    /// PRIO_OFF, to the profile for each key present in the UI items, then sends the profile to the
    /// handler.
    /// </summary>
    public void SetDefaultUI()
    {
      // As in ChangePrioUI, the returned object may be the stored profile itself when no RPM
      // widening was needed.
      var tempDisplayLedProfile = UpdateRPMRange(this._DisplayLedProfile, this._CurrentGear);
      foreach(ControlBindingValue Item in PCUiUserControlTabLed.ItemSettingsDisplayLed.Values)
      {
        var Item2 = Item as PCLedDisplayControlBindingValue;
        if(Item2 != null)
        {
          var Intvalue = Item2.IntValue;
          switch(Item2.Key)
          {
            case "IsInPitLedDisplay":
              {
                this.SetPrio(ref tempDisplayLedProfile.IsInPitLedDisplay.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "IsPitLimiterOn":
              {
                this.SetPrio(ref tempDisplayLedProfile.IsPitLimiterOn.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "Speed":
              {
                this.SetPrio(ref tempDisplayLedProfile.Speed.Prio, LED_PRIORITY_LEVEL.PRIO_0);
                break;
              }  
            case "iRPM":
              {
                this.SetPrio(ref tempDisplayLedProfile.iRPM.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }        
            case "Gear":
              {
                this.SetPrio(ref tempDisplayLedProfile.Gear.Prio, LED_PRIORITY_LEVEL.PRIO_1); 
                break;
              }
            case "Position":
              {
                this.SetPrio(ref tempDisplayLedProfile.Position.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "LapNumber":
              {
                this.SetPrio(ref tempDisplayLedProfile.LapNumber.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "Sector":
              {
                this.SetPrio(ref tempDisplayLedProfile.Sector.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "Fuel_I":
              {
                this.SetPrio(ref tempDisplayLedProfile.Fuel_I.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "TCGraphics":
              {
                this.SetPrio(ref tempDisplayLedProfile.TCGraphics.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "IsTcInAction":
              {
                this.SetPrio(ref tempDisplayLedProfile.IsTcInAction.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "ABSGraphics":
              {
                this.SetPrio(ref tempDisplayLedProfile.ABSGraphics.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "IsAbsInAction":
              {
                this.SetPrio(ref tempDisplayLedProfile.IsAbsInAction.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "EngineMap":
              {
                this.SetPrio(ref tempDisplayLedProfile.EngineMap.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "iBrakeBias":
              {
                this.SetPrio(ref tempDisplayLedProfile.iBrakeBias.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "iERS":
              {
                this.SetPrio(ref tempDisplayLedProfile.iERS.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            case "IsDrsAllowed":
              {
                this.SetPrio(ref tempDisplayLedProfile.IsDrsAllowed.Prio, LED_PRIORITY_LEVEL.PRIO_OFF);
                break;
              }
            default:
              break;
          }
        }
      }
      this.SetPropertyDisplayLedController(tempDisplayLedProfile);
    }

    private void SetPrioOnOff(ref LED_PRIORITY_LEVEL prio, LED_PRIORITY_LEVEL itemPrio)
    {
        // If At least one gear and one other led is selected and user  changes something we get in trouble here.
        // because every led change contains the fuel led which leads to blocking some of the new settings
        // after this condition
        if ((prio == 0 || prio == LED_PRIORITY_LEVEL.PRIO_OFF)
        && (itemPrio == 0 || itemPrio == LED_PRIORITY_LEVEL.PRIO_OFF))
        {
          // Only a change between zero and PRIO_OFF goes through; for example stored PRIO_OFF with
          // UI value 0 becomes 0, while any pair involving a ranked priority keeps the stored
          // value.
          prio = itemPrio;
        }
    }
    private void SetPrio(ref LED_PRIORITY_LEVEL prio, LED_PRIORITY_LEVEL itemPrio)
    {
      // Unconditional counterpart of SetPrioOnOff, used for the fixed defaults.
      prio = itemPrio;
    }


    /// <summary>
    /// Makes sure the UI RPM range of the shift brackets covers the flash RPM of the shown bracket,
    /// with a 250 RPM margin. Example: flash 7000, MinRPMUI 7200 and MaxRPMUI 6800 give a copy with
    /// MinRPMUI 6750 and MaxRPMUI 7250; a range already covering 7000 returns the same object.
    /// </summary>
    private DisplayLedProfile UpdateRPMRange(DisplayLedProfile CurrentProperty, int Gear)
    {
      // SHIFT BRACKETS
      var GearProperty = CurrentProperty.ShiftBracketsItem.GearDefault;
      if(CurrentProperty.ShiftBracketsItem.IsPerGearMode == true)
      {
        // In per-gear mode the bracket is taken for the field _CurrentGear, falling back to the
        // default bracket; otherwise the shared GearDefault bracket is used.
        GearProperty = CurrentProperty.ShiftBracketsItem.GetGearOrDefaultProperty(this._CurrentGear);
      }

      // Both bounds come from the single flash RPM value; fractions are dropped by the int cast.
      var MinRPM = (int)GearProperty.FlashRaw;
      var MaxRPM = (int)GearProperty.FlashRaw;

      DisplayLedProfile Return = null;

      if(CurrentProperty.ShiftBracketsItem.MinRPMUI > MinRPM)
      {
        // Clone object
        Return = CurrentProperty.DeepCopy();
        // The margin is only subtracted above 250 so the uint cast never wraps; for example flash
        // 200 with MinRPMUI 300 sets MinRPMUI to 0.
        if (MinRPM > 250)
        {
          Return.ShiftBracketsItem.MinRPMUI = (uint)(MinRPM - 250);
        }
        else
        {
          Return.ShiftBracketsItem.MinRPMUI = 0;
        }
      }

      if(CurrentProperty.ShiftBracketsItem.MaxRPMUI < MaxRPM)
      {
        if(Return == null)
        {
          // The copy is made at most once, so a profile that needs both bounds widened is copied
          // once and both changes go onto that copy.
          Return = CurrentProperty.DeepCopy();
        }
        Return.ShiftBracketsItem.MaxRPMUI = (uint)(MaxRPM + 250);
      }

      // A copy is returned only when something was widened; PrivateSetGearProperty tells whether
      // anything changed by checking whether the returned reference differs from its input.
      if(Return != null)
      {
        return Return;
      }
      return CurrentProperty;
    }

    /// <summary>
    /// Calls eventhandler UpdateViewFromSettings if something changed in ViewModelBehavior
    /// </summary>
    /// <param name="sender">The sender of the event</param>
    /// <param name="e">The eventargs</param>
    private void OnPropertyChangedViewModel(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Snapshot of the priorities before this edit, used by CheckPrios to detect a priority
      // change.
      var TempDisplayLedProfile = this._DisplayLedProfile.DeepCopy();
      if(this.m_IsUpdatingView == false)
      {
        var NewDisplayLedProfile = this._DisplayLedProfile.DeepCopy();
        var ProfileViewModelBehavior = PCUiUserControlTabLed.ViewDisplayLedBehavior;
        // Reads the whole UI state back into a fresh copy, using the current gear to pick which
        // per-gear bracket receives the edited values.
        PCViewModelDisplayLEDModelConverter.GetDisplayLedProfile(ProfileViewModelBehavior, ref NewDisplayLedProfile, this._CurrentGear);
        this.SetPropertyDisplayLedController(NewDisplayLedProfile);

        // A change to any display priority makes ChangePrioUI rebuild the profile's priorities
        // from the UI after the edited profile has been sent.
        CheckPrios(TempDisplayLedProfile, NewDisplayLedProfile);
      }
    }

    /// <summary>
    /// Compares the listed priorities in order and calls ChangePrioUI once at the first difference;
    /// further differences do not trigger more calls, so the order of checks does not change the
    /// result.
    /// </summary>
    private void CheckPrios(DisplayLedProfile tempProperty, DisplayLedProfile NewProperty)
    {
      if(tempProperty.IsInPitLedDisplay.Prio != NewProperty.IsInPitLedDisplay.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.IsPitLimiterOn.Prio != NewProperty.IsPitLimiterOn.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.Speed.Prio != NewProperty.Speed.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.iRPM.Prio != NewProperty.iRPM.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.Gear.Prio != NewProperty.Gear.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.Position.Prio != NewProperty.Position.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.LapNumber.Prio != NewProperty.LapNumber.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.Sector.Prio != NewProperty.Sector.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.Fuel_I.Prio != NewProperty.Fuel_I.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.TCGraphics.Prio != NewProperty.TCGraphics.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.IsTcInAction.Prio != NewProperty.IsTcInAction.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.ABSGraphics.Prio != NewProperty.ABSGraphics.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.IsAbsInAction.Prio != NewProperty.IsAbsInAction.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.EngineMap.Prio != NewProperty.EngineMap.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.iBrakeBias.Prio != NewProperty.iBrakeBias.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.iERS.Prio != NewProperty.iERS.Prio)
      {
        this.ChangePrioUI();
        return;
      }
      if(tempProperty.IsDrsAllowed.Prio != NewProperty.IsDrsAllowed.Prio)
      {
        this.ChangePrioUI();
        return;
      }
    }
    
    private int ClampGearToBorder(DisplayLedProfile DisplayLedProperty)
    {
      // Only the argument's gear range is used; the gear value is always the _CurrentGear field.
      return DisplayLedProperty.ShiftBracketsItem.ClampGear(this._CurrentGear);
    }

    /// <summary>
    /// Formats a gear for display: -1 gives "R", -2 gives "R2", 0 gives "N" and 3 gives "3".
    /// </summary>
    private string Gear2String(int Gear)
    {
      if(Gear < 0)
      {
        return "R" + (Gear < -1 ? Math.Abs(Gear).ToString() : "");
      }
      if(Gear == 0)
      {
        return "N";
      }
      return Gear.ToString();
    }

    private void UpdateGearStrings()
    {
      this.GearString = this.Gear2String(this._CurrentGear);
      // The lowest gear is minus the reverse count and the highest is the forward count minus one,
      // since gear 0 counts as a forward entry; for example 2 reverse and 7 forward entries give
      // "R2" and "6".
      this.MinGearString = this.Gear2String(this._DisplayLedProfile.ShiftBracketsItem.BackwardGearsCount() * -1);
      this.MaxGearString = this.Gear2String(this._DisplayLedProfile.ShiftBracketsItem.ForwardGearsCount() - 1);
    }

    public string GearString { get; set; }
    public string MinGearString { get; set; }
    public string MaxGearString { get; set; }

    private System.Windows.Input.ICommand m_ButtonLedThreeDigitDefaultClicked;
    public System.Windows.Input.ICommand CommanButtonLedThreeDigitDefaultClicked
    {
      get
      {
        if(this.m_ButtonLedThreeDigitDefaultClicked == null)
        {
          // Created on first read and cached so bindings get the same command instance each time;
          // the can-execute delegate always returns true.
          this.m_ButtonLedThreeDigitDefaultClicked = new PCUiCommandRelay(
              param => this.PrivateLedThreeDigitTelemetrySelectionDefaultSettingsSet(),
              param => true);
        }
        return this.m_ButtonLedThreeDigitDefaultClicked;
      }
    }

    private System.Windows.Input.ICommand m_ButtonLedThreeDigitSynWithRevLed;
    public System.Windows.Input.ICommand CommandButtonLedThreeDigitSynWithRevLed
    {
      get
      {
        if (this.m_ButtonLedThreeDigitSynWithRevLed == null)
        {
          this.m_ButtonLedThreeDigitSynWithRevLed = new PCUiCommandRelay(
              param => this.PrivateLedThreeDigitSyncWithRevLeds(),
              param => true);
        }
        return this.m_ButtonLedThreeDigitSynWithRevLed;
      }
    }

    #region Gears
    private System.Windows.Input.ICommand m_ButtonLedThreeDigitGearUpClicked;
    public System.Windows.Input.ICommand ButtonLedThreeDigitGearUpClicked
    {
      get
      {
        if (this.m_ButtonLedThreeDigitGearUpClicked == null)
        {
          this.m_ButtonLedThreeDigitGearUpClicked = new PCUiCommandRelay(
              param => this.PrivateLedThreeDigitGearUpClicked(),
              param => true);
        }
        return this.m_ButtonLedThreeDigitGearUpClicked;
      }
    }

    private System.Windows.Input.ICommand m_ButtonLedThreeDigitGearDownClicked;
    public System.Windows.Input.ICommand ButtonLedThreeDigitGearDownClicked
    {
      get
      {
        if (this.m_ButtonLedThreeDigitGearDownClicked == null)
        {
          this.m_ButtonLedThreeDigitGearDownClicked = new PCUiCommandRelay(
              param => this.PrivateLedThreeDigitGearDownClicked(),
              param => true);
        }
        return this.m_ButtonLedThreeDigitGearDownClicked;
      }
    }

    private void PrivateLedThreeDigitGearDownClicked()
    {
      // The gear is moved before it is checked, so a step past the last reverse gear goes into
      // PrivateSetGearProperty's branch that adds a gear.
      this._CurrentGear--;
      PrivateSetGearProperty(this._CurrentGear);
    }

    /// <summary>
    /// Handles a gear step: for an existing gear it widens the RPM range and sends the profile or
    /// only refreshes the view; for a missing gear it adds one on the side given by the gear's
    /// sign, bounds the gear list and sends the result.
    /// </summary>
    private void PrivateSetGearProperty(int Gear)
    {
      DisplayLedProfile NewProperty;
      if(this._DisplayLedProfile.ShiftBracketsItem.IsGearAvaiable(Gear) == true)
      {
        NewProperty = UpdateRPMRange(this._DisplayLedProfile, Gear);
        if(NewProperty != this._DisplayLedProfile) // If deep copy was made reference is nonequal, so we can use this comparation
        {                                          // to not reset same values again
          this.SetPropertyDisplayLedController(NewProperty);
        }
        else
        {
          // Nothing in the profile changed, so it is not sent; the view is refreshed directly so
          // the bracket of the new gear is shown.
          this.UpdateViewFromSettings(NewProperty);
        }
      }
      else
      {
        NewProperty = this._DisplayLedProfile.DeepCopy();
        if(Gear < 0)
        {
          NewProperty.ShiftBracketsItem.AddBackwardGearProperty();
        }
        else
        {
          NewProperty.ShiftBracketsItem.AddForwardGearProperty();
        }
        // Calls GearList2Border with the fixed arguments 9 and 1 after a gear has been added.
        NewProperty.ShiftBracketsItem.GearList2Border(9, 1);
        // The widening runs on the copy that already has the new gear, so the new bracket's flash
        // RPM is taken into account.
        NewProperty = UpdateRPMRange(NewProperty, Gear);
        this.SetPropertyDisplayLedController(NewProperty);
      }
    }

    private System.Windows.Input.ICommand m_ButtonLedThreeDigitGearUpDeleteClicked;
    public System.Windows.Input.ICommand ButtonLedThreeDigitGearUpDeleteClicked
    {
      get
      {
        if (this.m_ButtonLedThreeDigitGearUpDeleteClicked == null)
        {
          this.m_ButtonLedThreeDigitGearUpDeleteClicked = new PCUiCommandRelay(
              param => this.PrivateLedThreeDigitLedGearUpDeleteClicked(),
              param => true);
        }
        return this.m_ButtonLedThreeDigitGearUpDeleteClicked;
      }
    }

    private System.Windows.Input.ICommand m_ButtonLedThreeDigitGearDownDeleteClicked;
    public System.Windows.Input.ICommand ButtonLedThreeDigitGearDownDeleteClicked
    {
      get
      {
        if (this.m_ButtonLedThreeDigitGearDownDeleteClicked == null)
        {
          this.m_ButtonLedThreeDigitGearDownDeleteClicked = new PCUiCommandRelay(
              param => this.PrivateLedThreeDigitGearDownDeleteClicked(),
              param => true);
        }
        return this.m_ButtonLedThreeDigitGearDownDeleteClicked;
      }
    }

    private void PrivateLedThreeDigitLedGearUpDeleteClicked()
    {
      // The change is made on a copy and sent; _CurrentGear is not changed here and is clamped to
      // the smaller range on the next settings refresh.
      var NewProperty = this._DisplayLedProfile.DeepCopy();
      NewProperty.ShiftBracketsItem.GearForwardRemoveLast();
      this.SetPropertyDisplayLedController(NewProperty);
    }

    private void PrivateLedThreeDigitGearDownDeleteClicked()
    {
      var NewProperty = this._DisplayLedProfile.DeepCopy();
      NewProperty.ShiftBracketsItem.GearBackwardRemoveLast();
      this.SetPropertyDisplayLedController(NewProperty);
    }

    private void PrivateLedThreeDigitGearUpClicked()
    {
      this._CurrentGear++;
      PrivateSetGearProperty(this._CurrentGear);
    }
    #endregion

    /// <summary>
    /// Sends a new profile with display enabled, Speed at PRIO_0 and Gear at PRIO_1, then runs
    /// SetDefaultUI, which builds from _DisplayLedProfile and sends again, and expands the
    /// telemetry list.
    /// </summary>
    private void PrivateLedThreeDigitTelemetrySelectionDefaultSettingsSet()
    {
      var NewProperty = new DisplayLedProfile();
      NewProperty.IsEnabled = true;
      NewProperty.Speed.Prio = LED_PRIORITY_LEVEL.PRIO_0;
      NewProperty.Gear.Prio = LED_PRIORITY_LEVEL.PRIO_1;

      this.SetPropertyDisplayLedController(NewProperty);
      this.SetDefaultUI();
      this.m_PCUiUserControlTabLed.DisplayTelemetryDataListIsExpanded = true;
    }

    private void DisplayTelemetryDataListIsExpanded()
    { 
      // Copies the saved application setting into the tab control, so the list's expanded state
      // follows that stored value.
      this.m_PCUiUserControlTabLed.DisplayTelemetryDataListIsExpanded = ObriRio.Properties.Settings.Default.DisplayTelemetryDataListIsExpanded;
      return;
    }

    private void PrivateLedThreeDigitSyncWithRevLeds()
    {
      // The rev LED profile is taken from the handler's current settings, so the sync uses what is
      // stored there, not what the rev LED tab may show.
      var RevProperty = this._FanlabProfileHandler.FeaturePropertyGet().RevLedWheelCopyGet;

      var DisplayLedProfile = this._DisplayLedProfile.DeepCopy();
      DisplayLedProfile = PCViewModelRevLEDModelConverter.SyncWithRevLedPropertys(DisplayLedProfile, RevProperty);
      this.SetPropertyDisplayLedController(DisplayLedProfile);
    }

    /// <summary>
    /// Event handler for wheel arrived
    /// </summary>
    /// <param name="DeviceWheel">Pointer to Device</param>
    public void EventWheelArrived(EndorFanatecSdkDll.EfsdDeviceWheel DeviceWheel)
    {
      // A steering wheel counts as present only when its type is a real value, not UNINITIALIZED,
      // UNKNOWN or the MAX enum bound.
      this.m_PCUiUserControlTabLed.DeviceSteeringWheelPresent = ((DeviceWheel.Properties.SteeringWheelType != EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED)
                                                                 && (DeviceWheel.Properties.SteeringWheelType != EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN)
                                                                 && (DeviceWheel.Properties.SteeringWheelType != EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.MAX));

      this.m_PCUiUserControlTabLed.DeviceSteeringWheelSupportsRevLed = ((DeviceWheel.Properties.IsRevLedSupported == true));
      // True when either the rim or the base reports rev LED support.
      this.m_PCUiUserControlTabLed.DeviceSteeringWheelOrWheelBaseSupportsRevLed = ((DeviceWheel.Properties.IsRevLedSupported == true) || (DeviceWheel.Properties.IsRevLedBaseSupported == true));   
      this.m_PCUiUserControlTabLed.DeviceWheelRimRevLedRGB = ((DeviceWheel.Properties.IsRevLedRgbCapable == true));
      this.m_PCUiUserControlTabLed.DeviceWheelRimSupportsBacklightButtons = ((DeviceWheel.Properties.IsLedButtonCapable == true));
      this.m_PCUiUserControlTabLed.DeviceWheelBaseSupportsRGBLeds = ((DeviceWheel.Properties.IsBaseRGBCapable == true));
      this.m_PCUiUserControlTabLed.DeviceSteeringWheelSupportsLedDisplay = ((DeviceWheel.Properties.IsLedDisplaySupported == true));
      
      this.m_PCUiUserControlTabLed.DeviceWheelRimHasPBME = ((DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected == true));
      this.m_PCUiUserControlTabLed.DeviceWheelRimHasPBMR = ((DeviceWheel.Properties.IsWheelRimButtonModuleRallyConnected == true));
      this.m_PCUiUserControlTabLed.DeviceWheelLedBrightnessSupported = ((DeviceWheel.Properties.IsTuningMenuSupported == true));
  
      this.m_PCUiUserControlTabLed.DeviceWheelHasRevLeds = ((PCUtilDevice.IsRevLedSteeringWheelSupported(DeviceWheel.Properties.SteeringWheelType, DeviceWheel.Properties.WheelModuleType) == true));
      // Base rev LEDs are derived from the base type alone, CSLE or CSLEPS4, not from a capability
      // flag.
      this.m_PCUiUserControlTabLed.DeviceWheelBaseHasRevLeds = ((DeviceWheel.Properties.WheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSLE) ||
                                                          (DeviceWheel.Properties.WheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.CSLEPS4));
      this.m_PCUiUserControlTabLed.DeviceWheelHasBacklightButtons = ((PCUtilDevice.IsWheelRimButtonLedSupported(DeviceWheel.Properties.SteeringWheelType, DeviceWheel.Properties.WheelModuleType) == true));
      this.m_PCUiUserControlTabLed.DevicePodiumDDPresent = IsDevicePodiumDDPresent(DeviceWheel);

      // Runs after all capability flags are set, since the visibility update and unit push depend
      // on the device state set above.
      PCUiUserControlTabLed.Instance.LedThreeDigitShiftPointBracketOptionVisibilityUpdate();
      this.DisplayTelemetryDataListIsExpanded();
      // Sends the current unit selection to the device service for the wheel that has just
      // arrived.
      this.PrivateLedDisplayUnitSet();
      this._IsWheelArrived = true;
    }

    private bool IsDevicePodiumDDPresent(EndorFanatecSdkDll.EfsdDeviceWheel DeviceWheel)
    {
      // Only the three listed DD wheel types count as present.
      if(DeviceWheel.Properties.WheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD10 || 
         DeviceWheel.Properties.WheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD20 ||
         DeviceWheel.Properties.WheelType == EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor.WHEEL_TYPE.DD10_PS4)
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// Event handler for wheel removed
    /// </summary>
    public void EventWheelRemoved()
    {
      // Wheel removed
      this._IsWheelArrived = false;
      // Only these four flags are cleared; the other capability flags set in EventWheelArrived
      // keep their values until the next arrival.
      this.m_PCUiUserControlTabLed.DeviceSteeringWheelPresent = false;
      this.m_PCUiUserControlTabLed.DeviceWheelRimHasPBME = false;
      this.m_PCUiUserControlTabLed.DeviceWheelRimHasPBMR = false;
      this.m_PCUiUserControlTabLed.DeviceSteeringWheelSupportsLedDisplay = false;
    }

    /// <summary>
    /// Event handler for game detected
    /// </summary>
    /// <param name="MajorId">Unique id for the game</param>
    /// <param name="MinorId">Unique id for the version of the game</param>
    /// <param name="GameSupportType">Support type of the detected game</param>
    public void EventGameDetected(int MajorId, int MinorId, short GameSupportType)
    {
      this._IsGameDetected = true;
      this._MajorGameId = MajorId;
      this._MinorGameId = MinorId;
      // IsSupportedByGame also writes IsEnabled and IsSupported into the cached profile, so it
      // must run before the game id is set and the view is refreshed from that profile.
      this._IsSupported = IsSupportedByGame();
      this._DisplayLedProfile.SetGameId(MajorId, MinorId);
      this.UpdateViewFromSettings(this._DisplayLedProfile);
      this.m_PCUiUserControlTabLed.RefreshDockPanels(MajorId, MinorId);
      // The stored fuel value is reset to 0 when a game is detected.
      this._LastShowFuel = 0f;

      this.m_PCUiUserControlTabLed.GameSupportType = GameSupportType;
    }

    private bool IsSupportedByGame()
    {
      // The id pairs 16/0 and 17/0 turn the display off; all other pairs switch it on and mark it
      // supported.
      if((this._MajorGameId == 16) &&(this._MinorGameId == 0))
      {
        this._DisplayLedProfile.IsEnabled = false;
        this._DisplayLedProfile.IsSupported = false;
        this._IsSupported = false;
        return false;
      }

      if ((this._MajorGameId == 17) &&(this._MinorGameId == 0))
      {
        this._DisplayLedProfile.IsEnabled = false;
        this._DisplayLedProfile.IsSupported = false;
        this._IsSupported = false;
        return false;
      }

      this._DisplayLedProfile.IsEnabled = true;
      this._DisplayLedProfile.IsSupported = true;
      this._IsSupported = true;
      return true;
    }


    /// <summary>
    /// Event handler for game removed
    /// </summary>
    public void EventGameRemoved()
    {
      // The last game ids are kept and written back into the profile, while the dock panels and
      // support type are reset with -1.
      this._IsGameDetected = false;
      if(this._DisplayLedProfile.IsSupported == true)
      {
        this._DisplayLedProfile.IsEnabled = true;
        this._DisplayLedProfile.IsSupported = true;
      }
      this._DisplayLedProfile.SetGameId(this._MajorGameId, this._MinorGameId);
      this.UpdateViewFromSettings(this._DisplayLedProfile);
      this.m_PCUiUserControlTabLed.RefreshDockPanels(-1, -1);
      this.m_PCUiUserControlTabLed.GameSupportType = -1;
    }
  } // end class PCViewModelDisplayLed
} // end namespace ObriRio
