/*
 * Presents one rev LED profile, either the wheel base's or the rim's as chosen by the constructor
 * flag, as bindable values for the LED settings tab, and turns user edits back into profiles.
 * Incoming settings pass through UpdateViewFromSettings, which fills the binding objects from the
 * profile and from the gear profile picked by m_Gear, while _IsViewModelUpdating keeps the
 * write-back handlers quiet. User edits deep-copy the held profile, change the copy and hand it to
 * the profile handler through SetProfile. Device and game events push capability flags and
 * expander states into the shared LED tab singleton.
 */
using EndorFanatecSdkDll;
using FeatureControl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace ObriRio
{
    /// <summary>
    /// Many public members dereference _RevLedProfile or _RevLedGearProfile, so they need a
    /// completed UpdateViewFromSettings first; the base view model gets one in its constructor, the
    /// rim view model only when the handler calls back.
    /// </summary>
    public class PCViewModelRevLed : INotifyPropertyChanged
    {
        /// <summary>
        /// Both the source of incoming profile aggregates (FeaturePropertyGet) and the sink for
        /// edited ones (FeaturePropertySet); it is set once in the constructor.
        /// </summary>
        private IVelvalioProfileHandler _VelvalioProfileHandler = null;
        /// <summary>
        /// Last rev LED profile taken from an aggregate; edit paths deep-copy it before changing
        /// anything, while IsSupportedByGame and EventGameRemoved change it directly.
        /// </summary>
        private RevLedProfile _RevLedProfile = null;
        /// <summary>
        /// Gear profile shown for m_Gear, or the profile's RevLedGearDefault when no gear profile
        /// exists; the slider setters change this object in place before storing it.
        /// </summary>
        private RevLedGearProfile _RevLedGearProfile = null;

        /// <summary>
        /// True only between the start and end of UpdateViewFromSettings, so the PropertyChanged
        /// handlers of the binding objects do not store a profile while the view is filled from
        /// settings.
        /// </summary>
        bool _IsViewModelUpdating = false;
        /// <summary>
        /// Chooses whether SetProfile and UpdateViewFromSettings use the base slot or the wheel
        /// slot of the aggregate.
        /// </summary>
        private bool IsBase;
        /// <summary>
        /// Game ids stay -1 until EventGameDetected stores them; EventGameRemoved reuses the last
        /// stored pair.
        /// </summary>
        private int _MajorGameId = -1;
        private int _MinorGameId = -1;
        private bool _IsSupported = true;
        private bool _IsBrightnessSupported = true;

        /// <summary>
        /// Same singleton that the device event handlers fetch again through
        /// PCUiUserControlTabLed.Instance.
        /// </summary>
        PCUiUserControlTabLed _PCUiUserControlTabLed = PCUiUserControlTabLed.Instance;

        /// <summary>
        /// Holds exactly three entries after CreateTelemetryList: index 0 pit lane, 1 pit limiter,
        /// 2 RPM flash. UpdateTelemetryListFromSettings writes by index, and
        /// PrivateCreateModelFromViewModel maps back by label text, so the labels set there must
        /// keep matching.
        /// </summary>
        private ObservableCollection<PCLedRevAndFlagControlBindingValue> m_TelemetryDataList = new ObservableCollection<PCLedRevAndFlagControlBindingValue>();

        /// <summary>
        /// Selected gear: 0 shows as neutral, negative values as reverse gears, positive values as
        /// forward gears; it is forced to 0 whenever per-gear mode is off.
        /// </summary>
        private int m_Gear = 0;
        public int m_MinGear = 0;

        public string m_GearString = "";

        public string m_MinGearString = "N";

        public string m_MaxGearString = "N";

        /// <summary>
        /// Colour strip and thresholds for percentage mode; PrivateGearPropertyViewNotify stores
        /// its strip into the current gear profile.
        /// </summary>
        private PCLedRevAndFlagControlBindingValue m_RevLedPercentageControlBindingValue = new PCLedRevAndFlagControlBindingValue();

        /// <summary>
        /// Colour strip for raw RPM mode; it is loaded with the same strip as the percentage
        /// binding, and edits go to ColorRaw only when the profile is in raw mode.
        /// </summary>
        private PCLedRevAndFlagControlBindingValue m_RevLedRawControlBindingValue = new PCLedRevAndFlagControlBindingValue();

        /// <summary>
        /// The toggle bindings get their commands in CreateTelemetryList; those commands flip the
        /// stored flag instead of reading BoolValue.
        /// </summary>
        private ControlBindingValue m_RevLedRawEnableControlBindingValue = new ControlBindingValue();

        private ControlBindingValue m_RevLedEnableControlBindingValue = new ControlBindingValue();
        private ControlBindingValue m_RevLedBrightnessControlBindingValue = new ControlBindingValue();
        private ControlBindingValue m_RevLedSupportedControlBindingValue = new ControlBindingValue();
        private ControlBindingValue m_RevLedPerGearEnableControlBindingValue = new ControlBindingValue();

        /// <summary>
        /// Set from the wheel type in EventWheelArrived and reset to true in EventWheelRemoved.
        /// </summary>
        public bool IsBrightnessSupported { get { return _IsBrightnessSupported; } set { _IsBrightnessSupported = value;} }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property name; a null name, as passed after bulk
        /// updates, tells WPF bindings that every property may have changed.
        /// </summary>
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }    

        /// <summary>
        /// Sends only one rev LED slot: the aggregate is built with every part null and then only
        /// the base or wheel rev LED copy is filled, following IsBase.
        /// </summary>
        void SetProfile(RevLedProfile Profile)
        {
            FeaturePropertyAggregation Props = new FeaturePropertyAggregation(null, null, null, null, null, null, null);
            if (IsBase)
            {
                Props.RevLedBaseCopySet = Profile;
            }
            else
            {
                Props.RevLedWheelCopySet = Profile;
            }
            _VelvalioProfileHandler.FeaturePropertySet(Props);
        }

        /// <summary>
        /// Returns without touching anything when the aggregate has no rev LED profile for this
        /// side, so an aggregate carrying other features leaves the view as it is. The registered
        /// handler callback and the game events also land here.
        /// </summary>
        public void UpdateViewFromSettings(FeaturePropertyAggregation Profiles)
        {
            if(IsBase)
            {
                if (Profiles.HasRevLedBase == false) { return; }
                _RevLedProfile = Profiles.RevLedBaseCopyGet;
            }
            else
            {
                if (Profiles.HasRevLedWheel == false) { return; }
                _RevLedProfile = Profiles.RevLedWheelCopyGet;
            }

            // Raised before any binding object is written, since writing BoolValue, IntValue or
            // strips can fire the PropertyChanged handlers that would otherwise store a profile.
            _IsViewModelUpdating = true;
            
            // Cleared game support is restored here; the per-game check runs only from
            // EventGameDetected.
            _IsSupported = true;

            m_RevLedEnableControlBindingValue.BoolValue = _RevLedProfile.IsEnabled;

            m_RevLedSupportedControlBindingValue.BoolValue = _RevLedProfile.IsSupported;

            m_RevLedBrightnessControlBindingValue.IntValue = _RevLedProfile.Brightness;

            // The gear is clamped before the gear profile lookup, because the lookup may also
            // reset m_Gear to 0 through its ref argument when no profile exists.
            m_Gear = FitGear2Range(_RevLedProfile, m_Gear);

            _RevLedGearProfile = GetGearProfileOrDefault(_RevLedProfile, ref m_Gear);

            // Step order matters: the RPM view needs _RevLedGearProfile from the lookup above, and
            // the gear string uses the final m_Gear.
            UpdateRawEnableFromSetting(_RevLedProfile);

            UpdateGearEnableFromSetting(_RevLedProfile);

            UpdateRPMViewFromSetting(_RevLedProfile, _RevLedGearProfile);

            UpdateTelemetryListFromSettings(_RevLedProfile);

            UpdateGearStringsFromSettings(_RevLedProfile);

            // One notification with a null name refreshes every binding, including the slider
            // properties that read the new _RevLedGearProfile.
            NotifyPropertyChanged(null);
            _IsViewModelUpdating = false;
        }

        /// <summary>
        /// Restores the telemetry list expander state saved in the application settings.
        /// </summary>
        private void RevLedsTelemetryDataListIsExpanded()
        {
            _PCUiUserControlTabLed.RevLedsTelemetryDataListIsExpanded = Properties.Settings.Default.RevLedsTelemetryDataListIsExpanded;
        }

        /// <summary>
        /// Restores the RPM section expander state saved in the application settings.
        /// </summary>
        private void RevLedsIsExpanded()
        {
            _PCUiUserControlTabLed.RevLedsIsExpanded = Properties.Settings.Default.RevLedsIsExpanded;
        }

        /// <summary>
        /// Outside per-gear mode the gear is always 0. With 2 backward gears, -3 becomes -2; with 6
        /// forward gears, 7 becomes 5, while values inside the range pass unchanged.
        /// </summary>
        private int FitGear2Range(RevLedProfile Profile, int CurrentGear)
        {
            if (Profile.IsPerGearMode == false) { return 0; }
            if ((CurrentGear < 0) && (CurrentGear < -Profile.BackwardGearsCount)) { return -Profile.BackwardGearsCount; }
            if ((CurrentGear > 0) && (CurrentGear > Profile.ForwardGearsCount)) { return Profile.ForwardGearsCount-1; }
            return CurrentGear;
        }

        /// <summary>
        /// The second argument passes true when per-gear mode is off, asking for the shared
        /// profile. When the lookup gives null, the profile's RevLedGearDefault is used and
        /// CurrentGear is reset to 0 for the caller.
        /// </summary>
        private RevLedGearProfile GetGearProfileOrDefault(RevLedProfile Profile, ref int CurrentGear)
        {
            RevLedGearProfile Return = Profile.RPMGearProfileGet(CurrentGear, !Profile.IsPerGearMode);
                
            if(Return == null)
            {
                Return = Profile.RevLedGearDefault;
                CurrentGear = 0;
            }

            return Return;
        }

        /// <summary>
        /// Both branches set the same label; only BoolValue follows IsInRawMode.
        /// </summary>
        private void UpdateRawEnableFromSetting(RevLedProfile Profile)
        {
            if (Profile.IsInRawMode)
            {
                m_RevLedRawEnableControlBindingValue.BoolValue = true;
                m_RevLedRawEnableControlBindingValue.Label = "LED Value Mode";
            }
            else
            {
                m_RevLedRawEnableControlBindingValue.BoolValue = false;
                m_RevLedRawEnableControlBindingValue.Label = "LED Value Mode";
            }
        }

        /// <summary>
        /// Raw mode shows the ColorRaw strip, percentage mode the ColorPerecentage strip; both
        /// bindings get the chosen strip, so switching modes keeps them in step.
        /// </summary>
        private void UpdateRPMViewFromSetting(RevLedProfile Profile, RevLedGearProfile GearProfile)
        {
            LedColorStrip ColorStrip = null;
            if (Profile.IsInRawMode)
            {
                ColorStrip = GearProfile.ColorRaw;
            }
            else
            {
                ColorStrip = GearProfile.ColorPerecentage;
            }
            m_RevLedPercentageControlBindingValue.ColorStripSet(ColorStrip);
            RevLedRawControlBindingValue.ColorStripSet(ColorStrip);
        }

        /// <summary>
        /// Relies on CreateTelemetryList having made the three entries; an empty list would throw
        /// on the first index. IsDisabled is the inverse of the profile's enable flag.
        /// </summary>
        private void UpdateTelemetryListFromSettings(RevLedProfile Profile)
        {
            PCLedRevAndFlagControlBindingValue Elem = m_TelemetryDataList[0];
            Elem.ColorStripSet(Profile.PitLaneColorStrip);
            Elem.IsDisabled = ! Profile.IsPitLaneEnabled;
            Elem.IsOnTelemetryList = true;
            Elem.IsTelemetryAvailable = true;
            // Pit lane and pit limiter show an interval editor; the RPM flash entry sets
            // HasRevLedInterval false and keeps no interval.
            Elem.HasRevLedInterval = true;
            Elem.Interval = Profile.PitLaneInterval;
            Elem.Label = "Pitlane";

            Elem = m_TelemetryDataList[1];
            Elem.ColorStripSet(Profile.PitLimiterColorStrip);
            Elem.IsDisabled = !Profile.IsPitLimiterEnabled;
            Elem.IsOnTelemetryList = true;
            Elem.IsTelemetryAvailable = true;
            Elem.HasRevLedInterval = true;
            Elem.Interval = Profile.PitLimiterInterval;
            Elem.Label = "Pit Limiter";

            Elem = m_TelemetryDataList[2];
            Elem.ColorStripSet(Profile.FlashColorStrip);
            Elem.IsDisabled = ! Profile.IsFlashEnabled;
            Elem.IsOnTelemetryList = true;
            Elem.IsTelemetryAvailable = true;
            Elem.HasRevLedInterval = false;
            Elem.Label = "RPM Flash";
        }
        /// <summary>
        /// MinGearString comes from the backward gear count, MaxGearString from the forward gear
        /// count, GearString from m_Gear.
        /// </summary>
        private void UpdateGearStringsFromSettings(RevLedProfile Profile)
        {
            PrivateUpdateMinGearString(Profile.BackwardGearsCount);
            PrivateUpdateMaxGearString(Profile.ForwardGearsCount);
            PrivateUpdateGearString(Profile);
        }
        /// <summary>
        /// Both branches set the same label; only BoolValue follows IsPerGearMode.
        /// </summary>
        private void UpdateGearEnableFromSetting(RevLedProfile profile)
        {
            if (profile.IsPerGearMode)
            {
                m_RevLedPerGearEnableControlBindingValue.BoolValue = true;
                m_RevLedPerGearEnableControlBindingValue.Label = "Gear Mode";
            }
            else
            {
                m_RevLedPerGearEnableControlBindingValue.BoolValue = false;
                m_RevLedPerGearEnableControlBindingValue.Label = "Gear Mode";
            }
        }

        /// <summary>
        /// Widens the stored raw RPM slider range so it covers the gear profile's raw thresholds;
        /// percentage mode and a missing gear profile leave it alone. The profile is copied at most
        /// once and stored only if a bound moved.
        /// </summary>
        private void UpdateRPMSliderRange(RevLedProfile Profile, RevLedGearProfile GearProfile)
        {
            if(GearProfile == null) { return; }
            if(Profile.IsInRawMode == false) { return; }

            int MinRMP = GearProfile.MinRPMRawThreshold();
            int MaxRMP = GearProfile.MaxRPMRawThreshold();

            RevLedProfile WorkProfile = null;

            // Example: lowest raw threshold 6500 and MinRPMUI 7000 give a new MinRPMUI of 6250; a
            // lowest threshold of 200 gives 0, which also keeps the uint cast from wrapping.
            if(Profile.MinRPMUI > MinRMP)
            {
                WorkProfile = Profile.DeepCopy();

                // 250 ist die Sprunggröße. 0 ist auch durch 250 teilbar
                // fängt MinRPMUI also ein Tic zu hoch ab wird es aufgefüllt
                if (MinRMP <= 250)
                {
                    WorkProfile.MinRPMUI = 0;
                }
                else
                {
                    WorkProfile.MinRPMUI = (uint)(MinRMP - 250);
                }                
            }

            // Example: highest raw threshold 8200 and MaxRPMUI 8000 give a new MaxRPMUI of 8450.
            if (Profile.MaxRPMUI < MaxRMP)
            {
                if(WorkProfile == null)
                {
                    WorkProfile = Profile.DeepCopy();
                }

                WorkProfile.MaxRPMUI = (uint)(MaxRMP + 250);
            }


            if (WorkProfile != null)
            {
                SetProfile(WorkProfile);

            }
        }

        /// <summary>
        /// Outside per-gear mode the text is "Default". Otherwise 0 shows "N", -1 shows "R", -2
        /// shows "R2" and 3 shows "3"; GetGearFromGearString parses these texts back.
        /// </summary>
        private void PrivateUpdateGearString(RevLedProfile Profile)
        {
            if (Profile.IsPerGearMode == false)
            {
                GearString = "Default";
                return;
            }

            if (m_Gear == 0)
            {
                GearString = "N";
            }
            else if (m_Gear < 0)
            {
                GearString = "R" + ((m_Gear < -1) ? Math.Abs(m_Gear).ToString() : "");
            }
            else
            {
                GearString = Math.Abs(m_Gear).ToString();
            }
        }

        /// <summary>
        /// Takes the backward gear count: 0 gives "N", 1 gives "R", 2 gives "R2".
        /// </summary>
        private void PrivateUpdateMinGearString(int MinGear)
        {
            if (MinGear == 0)
            {
                MinGearString = "N";
            }
            else
            {
                MinGearString = "R" + ((MinGear > 1) ? Math.Abs(MinGear).ToString() : "");
            }
        }

        /// <summary>
        /// Takes the forward gear count and shows one less: a count of 1 gives "N", a count of 7
        /// gives "6".
        /// </summary>
        private void PrivateUpdateMaxGearString(int MaxGear)
        {
            int Gear = MaxGear - 1;
            if (Gear == 0)
            {
                MaxGearString = "N";
            }
            else
            {
                MaxGearString = Math.Abs(Gear).ToString();
            }
        }

        /// <summary>
        /// The setter swaps the collection without rewiring handlers; entries added that way get
        /// none of the subscriptions made in CreateTelemetryList.
        /// </summary>
        public ObservableCollection<PCLedRevAndFlagControlBindingValue> TelemetryData
        {
            get
            {
                return m_TelemetryDataList;
            }
            set { m_TelemetryDataList = value; }
        }

        /// <summary>
        /// Command for the raw-mode toggle: flips IsInRawMode on a copy rather than reading the
        /// binding's BoolValue.
        /// </summary>
        private void PrivateRevLedBaseRawEnabledCheckedCommand()
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();
            Profile.IsInRawMode = !Profile.IsInRawMode;
            SetProfile(Profile);
        }
        /// <summary>
        /// Command for the enable toggle: flips IsEnabled on a copy.
        /// </summary>
        private void PrivateRevLedEnableCheckedCommand()
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();
            Profile.IsEnabled = !Profile.IsEnabled;
            SetProfile(Profile);
        }
        /// <summary>
        /// Command for the gear-mode toggle: flips IsPerGearMode and, when the copy has no forward
        /// gears, adds the result of CreateDefaultGearProfile before storing.
        /// </summary>
        private void PrivateRevLedPerGearEnableCheckedCommand()
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();
            Profile.IsPerGearMode = !Profile.IsPerGearMode;
            if (Profile.ForwardGearsCount == 0)
            {
                Profile.RevLedGearsForward.Add(CreateDefaultGearProfile());
            }

            SetProfile(Profile);
        }

        /// <summary>
        /// Handler for any property change on the percentage or raw strip bindings. Outside an
        /// update it reads the strip for the active mode into the current gear profile, places that
        /// profile at m_Gear in a deep copy and stores the copy.
        /// </summary>
        private void PrivateGearPropertyViewNotify(object sender, PropertyChangedEventArgs e)
        {
            if (_IsViewModelUpdating == false)
            {
                RevLedProfile Profile = _RevLedProfile.DeepCopy();

                if (Profile.IsInRawMode)
                {
                    LedColorStrip ColorStrip = m_RevLedRawControlBindingValue.ColorStripGet2();
                    _RevLedGearProfile.ColorRaw = ColorStrip;
                }
                else
                {
                    LedColorStrip ColorStrip = m_RevLedPercentageControlBindingValue.ColorStripGet2();
                    _RevLedGearProfile.ColorPerecentage = ColorStrip;
                }
                // The third argument is true when per-gear mode is off, so the shared profile slot
                // is written instead of a per-gear one.
                Profile.RPMGearProfileSetOrAppend(_RevLedGearProfile, m_Gear, !_RevLedProfile.IsPerGearMode);

                SetProfile(Profile);
            }
        }

        /// <summary>
        /// Brightness handler: copies the binding's IntValue into a deep copy and stores it, except
        /// while the view is being filled.
        /// </summary>
        private void PrivateBrightnessPropertyViewNotivy(object sender, PropertyChangedEventArgs e)
        {
            if (_IsViewModelUpdating == false)
            {
                RevLedProfile Profile = _RevLedProfile.DeepCopy();
                Profile.Brightness = m_RevLedBrightnessControlBindingValue.IntValue;
                SetProfile(Profile);
            }
        }

        /// <summary>
        /// Resets pit lane and pit limiter colours, intervals and enable flags plus the overall
        /// brightness to 100; RPM flash settings stay as they are. The telemetry list expander is
        /// opened afterwards so the reset entries are visible.
        /// </summary>
        private void PrivateCommandRevLedDefault(object param)
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();

            Profile.PitLaneColorStrip = WheelIsInPitRevLedDefault();
            Profile.IsPitLimiterEnabled = true;
            Profile.PitLimiterInterval = 0;
            Profile.PitLimiterColorStrip = WheelIsPitLimiterOnDefault();
            Profile.IsPitLaneEnabled = true;
            Profile.PitLaneInterval = 0;
            Profile.Brightness = 100;

            SetProfile(Profile);

            _PCUiUserControlTabLed.RevLedsTelemetryDataListIsExpanded = true;
        }

        /// <summary>
        /// Shared store step for the slider setters: the changed gear profile is set or appended at
        /// m_Gear in a deep copy of the profile.
        /// </summary>
        private void PrivateSetPropertiesGear(RevLedGearProfile revLedGearProperty)
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();
            Profile.RPMGearProfileSetOrAppend(revLedGearProperty, m_Gear, !_RevLedProfile.IsPerGearMode);
            
            SetProfile(Profile);
        }

        /// <summary>
        /// Sets m_Gear first in both branches. When the gear has no profile yet, the view shows
        /// RevLedGearDefault and a copy with that default placed at the new gear is stored, so
        /// later slider edits have a slot. Callers update GearString and raise notifications
        /// themselves.
        /// </summary>
        private void PrivateChangeGear(int Gear)
        {
            RevLedGearProfile GearProfile = _RevLedProfile.RPMGearProfileGet(Gear, !_RevLedProfile.IsPerGearMode);

            m_Gear = Gear;

            if(GearProfile ==  null)
            {
                RevLedProfile Work = _RevLedProfile.DeepCopy();
                _RevLedGearProfile = _RevLedProfile.RevLedGearDefault;
                UpdateRPMViewFromSetting(_RevLedProfile, _RevLedGearProfile);

                Work.RPMGearProfileSetOrAppend(_RevLedProfile.RevLedGearDefault, Gear, !_RevLedProfile.IsPerGearMode);
                SetProfile(Work);

                
            }
            else
            {                
                _RevLedGearProfile = GearProfile;
                UpdateRPMViewFromSetting(_RevLedProfile, _RevLedGearProfile);
            }
        }

        /// <summary>
        /// Applies PCBehaviorRPMDefault to a copy, which replaces all gear profiles and leaves one
        /// forward gear, then stores it and opens the RPM expander.
        /// </summary>
        private void PrivateCommandRPMDefault(object param)
        {
            RevLedProfile   Profile = _RevLedProfile.DeepCopy();
            PCBehaviorRPMDefault(Profile);

            SetProfile(Profile);

            _PCUiUserControlTabLed.RevLedsIsExpanded = true;
        }

        /// <summary>
        /// Gear up stays possible while m_Gear is below 8: from 7 it goes to 8, from 8 it stops.
        /// </summary>
        public bool IsHigherAvaiable
        {
            get
            {
                // 0 = 1 Gehen wir von N (0) aus so müssen wir N + 8 Gänge Fahren bis erreichen
                return (8 > m_Gear);
            }
        }

        /// <summary>
        /// Holds only for m_Gear 0 or above: from 0 the gear can go down to -1, from -1 -(-1) is 1,
        /// which is not below 1, so it stops.
        /// </summary>
        public bool IsLowerAvaiable
        {
            get
            {
                // -0 = -1 der R-Gang hat immer einen Index von -1
                return ((- m_Gear) < 1);
            }
        }

        /// <summary>
        /// Delete is refused only when exactly one forward gear remains.
        /// </summary>
        public bool IsHigherDeleteAvaiable => (_RevLedProfile.ForwardGearsCount == 1) ? false : true;
        /// <summary>
        /// Delete is refused only when exactly one backward gear remains.
        /// </summary>
        public bool IsLowerDeleteAvaiable => (_RevLedProfile.BackwardGearsCount == 1) ? false : true;

        /// <summary>
        /// Writes the held binding's BoolValue into a copy; the property setter below calls this
        /// without copying the incoming value first.
        /// </summary>
        private void ChangeSettingsRawEnable()
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();
            Profile.IsInRawMode = m_RevLedRawEnableControlBindingValue.BoolValue;
            SetProfile(Profile);
        }

        private void ChangeSettingsRevLedEnable()
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();
            Profile.IsEnabled = m_RevLedEnableControlBindingValue.BoolValue;
            SetProfile(Profile);
        }

        private void ChangeSettingsBrightness()
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();
            Profile.Brightness = m_RevLedBrightnessControlBindingValue.IntValue;
            SetProfile(Profile);
        }

        private void ChangeSettingsGearEnable()
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();
            Profile.IsPerGearMode = m_RevLedPerGearEnableControlBindingValue.BoolValue;
            SetProfile(Profile);
        }

        /// <summary>
        /// GearString is filled by PrivateUpdateGearString; MinGear and MaxGear read the profile's
        /// backward and forward gear counts directly.
        /// </summary>
        public string    GearString          { get => m_GearString;      set => m_GearString = value; }
        public int       MinGear             => _RevLedProfile.BackwardGearsCount;
        public int       MaxGear             => _RevLedProfile.ForwardGearsCount;
        public string    MinGearString       { get => m_MinGearString; set => m_MinGearString = value; }
        public string    MaxGearString       { get => m_MaxGearString; set => m_MaxGearString = value; }

        /// <summary>
        /// Commands are created on first access and reused; their can-execute test always returns
        /// true, so button enabling depends on other bindings.
        /// </summary>
        ICommand m_ButtonGearUpClicked = null;public ICommand  CommanButtonGearUpClicked => m_ButtonGearUpClicked ?? (m_ButtonGearUpClicked = new PCUiCommandRelay(param => PrivateCommandButtonGearUpClicked(param), param =>{return true;}));
        ICommand m_ButtonGearDownClicked = null;public ICommand  CommanButtonGearDownClicked => m_ButtonGearDownClicked ?? (m_ButtonGearDownClicked = new PCUiCommandRelay(param => PrivateCommandButtonGearDownClicked(param), param => { return true; }));
        ICommand m_ButtonHighestGearDeletetClicked = null;
        public ICommand CommandButtonHighestGearDeleteClicked => m_ButtonHighestGearDeletetClicked  ?? (m_ButtonHighestGearDeletetClicked  = new PCUiCommandRelay(param => PrivateCommandButtonHighestGearDeleteClicked(param), 
                                param => {return true;}));

        ICommand m_ButtonLowestGearDeletetClicked = null;
        public ICommand CommandButtonLowestGearDeleteClicked => m_ButtonLowestGearDeletetClicked  ?? (m_ButtonLowestGearDeletetClicked   = new PCUiCommandRelay(param => PrivateCommandButtonLowestGearDeleteClicked(param),
                                param => {return true; }));
        /// <summary>
        /// Removes the last forward gear from a copy. If the selected gear is not a reverse one and
        /// its number equals the new forward count, the selection moves to count minus one through
        /// PrivateChangeGear, which may store a profile of its own; the trimmed copy is stored
        /// last.
        /// </summary>
        private void PrivateCommandButtonHighestGearDeleteClicked(object param)
        {
            if (MaxGear == 1) { return; }
            RevLedProfile InternalProfile = _RevLedProfile.DeepCopy();
            InternalProfile.GearForwardRemoveLast();

            // Example: 7 forward gears with "6" selected; after removal the count is 6, so gear 5
            // is selected.
            if (IsLowerAvaiable && (GetGearFromGearString() == InternalProfile.ForwardGearsCount))
            {
                int gear = InternalProfile.ForwardGearsCount - 1;
                PrivateChangeGear(gear);
                PrivateUpdateGearString(_RevLedProfile);
            }
            SetProfile(InternalProfile);
            NotifyPropertyChanged(null);
        }

        /// <summary>
        /// Removes the last backward gear from a copy; when m_Gear is below 8 and the parsed gear
        /// number equals the new backward count, PrivateChangeGear moves to that count. The trimmed
        /// copy is stored last and all bindings are refreshed.
        /// </summary>
        private void PrivateCommandButtonLowestGearDeleteClicked(object param)
        {
            if (MinGear == 0) { return; }
            RevLedProfile InternalProfile = _RevLedProfile.DeepCopy();
            InternalProfile.GearBackwardRemoveLast();

            if (IsHigherAvaiable && (GetGearFromGearString() == InternalProfile.BackwardGearsCount))
            {
                int gear = InternalProfile.BackwardGearsCount;
                PrivateChangeGear(gear);
                PrivateUpdateGearString(_RevLedProfile);
            }
            SetProfile(InternalProfile);
            NotifyPropertyChanged(null);
        }

        /// <summary>
        /// Parses GearString back into a number: "N" gives 0, "R" gives 1, "R2" gives 2, "3" gives
        /// 3. Reverse gears come back as positive numbers, and "Default" fails TryParse and gives
        /// 0.
        /// </summary>
        private int GetGearFromGearString()
        {
            int Ret = 0;
            if (GearString.Contains("N"))
            {
                
            }
            else if (GearString.Contains("R"))
            {
                if (GearString.Length == 1) { Ret = 1; }
                else
                {
                    // Convert.ToInt32 throws a FormatException if the text after "R" is not a
                    // number.
                    Ret = Convert.ToInt32(GearString.Substring(1));
                }
            }
            else
            {
                int.TryParse(GearString, out Ret);
            }

            return Ret;
        }

        /// <summary>
        /// Moves one gear down only when IsLowerAvaiable holds, then rebuilds the gear text and
        /// refreshes every binding so the sliders read the new gear profile.
        /// </summary>
        private void PrivateCommandButtonGearDownClicked(object param)
        {
            if (IsLowerAvaiable)
            {
                int Gear = m_Gear - 1;
                PrivateChangeGear(Gear);
                PrivateUpdateGearString(_RevLedProfile);

                NotifyPropertyChanged(null);
            }
        }

        /// <summary>
        /// Moves one gear up while IsHigherAvaiable holds; the same refresh order applies as for
        /// gear down.
        /// </summary>
        private void PrivateCommandButtonGearUpClicked(object param)
        {
            if (IsHigherAvaiable)
            {
                int Gear = m_Gear + 1;
                PrivateChangeGear(Gear);

                PrivateUpdateGearString(_RevLedProfile);

                NotifyPropertyChanged(null);
            }
        }

        public PCLedRevAndFlagControlBindingValue RevLedPercentageControlBindingValue { get => m_RevLedPercentageControlBindingValue; set { m_RevLedPercentageControlBindingValue = value; ;} }
        /// <summary>
        /// The nine percentage sliders map to indices 0 to 8 of RPMPercentageThreshold of the
        /// current gear profile. Setters skip equal values, so a binding that writes back an
        /// unchanged value stores nothing.
        /// </summary>
        public double SliderValuePrecentage1
        {
            get
            {
                return _RevLedGearProfile.RPMPercentageThreshold[0];
            } 
            set
            {
                if(value != _RevLedGearProfile.RPMPercentageThreshold[0])
                {
                    _RevLedGearProfile.RPMPercentageThreshold[0] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public double SliderValuePrecentage2
        { 
            get
            {
                return _RevLedGearProfile.RPMPercentageThreshold[1];
            } 
            set
            {
                if (value != _RevLedGearProfile.RPMPercentageThreshold[1])
                {
                    _RevLedGearProfile.RPMPercentageThreshold[1] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public double SliderValuePrecentage3
        { 
            get
            {
                return _RevLedGearProfile.RPMPercentageThreshold[2];
            } 
            set
            {
                if (value != _RevLedGearProfile.RPMPercentageThreshold[2])
                {
                    _RevLedGearProfile.RPMPercentageThreshold[2] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public double SliderValuePrecentage4
        { 
            get
            {
                return _RevLedGearProfile.RPMPercentageThreshold[3];
            } 
            set
            {
                if (value != _RevLedGearProfile.RPMPercentageThreshold[3])
                {
                    _RevLedGearProfile.RPMPercentageThreshold[3] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public double SliderValuePrecentage5
        { 
            get
            {
                return _RevLedGearProfile.RPMPercentageThreshold[4];
            } 
            set
            {
                if (value != _RevLedGearProfile.RPMPercentageThreshold[4])
                {
                    _RevLedGearProfile.RPMPercentageThreshold[4] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public double SliderValuePrecentage6
        { 
            get
            {
                return _RevLedGearProfile.RPMPercentageThreshold[5];
            } 
            set
            {
                if (value != _RevLedGearProfile.RPMPercentageThreshold[5])
                {
                    _RevLedGearProfile.RPMPercentageThreshold[5] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public double SliderValuePrecentage7
        { 
            get
            {
                return _RevLedGearProfile.RPMPercentageThreshold[6];
            } 
            set
            {
                if (value != _RevLedGearProfile.RPMPercentageThreshold[6])
                {
                    _RevLedGearProfile.RPMPercentageThreshold[6] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public double SliderValuePrecentage8
        { 
            get
            {
                return _RevLedGearProfile.RPMPercentageThreshold[7];
            } 
            set
            {
                if (value != _RevLedGearProfile.RPMPercentageThreshold[7])
                {
                    _RevLedGearProfile.RPMPercentageThreshold[7] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public double SliderValuePrecentage9 
        { 
            get
            {
                return _RevLedGearProfile.RPMPercentageThreshold[8];
            } 
            set
            {
                if (value != _RevLedGearProfile.RPMPercentageThreshold[8])
                {
                    _RevLedGearProfile.RPMPercentageThreshold[8] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        /// <summary>
        /// Flash threshold in percent for the current gear profile; stored the same way as the step
        /// sliders.
        /// </summary>
        public double SliderValuePrecentageFlash
        { 
            get
            {
                return _RevLedGearProfile.RPMFlashPercentageThreshold;
            } 
            set
            {
                if (value != _RevLedGearProfile.RPMFlashPercentageThreshold)
                {
                    _RevLedGearProfile.RPMFlashPercentageThreshold = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }

        public PCLedRevAndFlagControlBindingValue RevLedRawControlBindingValue { get => m_RevLedRawControlBindingValue; set { m_RevLedRawControlBindingValue = value; ; } }
        
        /// <summary>
        /// Shows the profile's MinRPMUI as an int. The setter stores a copy only when the value
        /// differs; the value is cast to uint.
        /// </summary>
        public int RevLedRawMin
        {
            get
            {
                return (int)_RevLedProfile.MinRPMUI;
            }
            set
            {
                _RevLedGearProfile.MinRPMRawThreshold(); // == assignedMinValue

                if (_RevLedProfile.MinRPMUI != value)
                {
                    RevLedProfile Profile = _RevLedProfile.DeepCopy();
                    Profile.MinRPMUI = (uint)value;

                    SetProfile(Profile);
                }
            }
        }
        /// <summary>
        /// Same pattern for MaxRPMUI; UpdateRPMSliderRange may widen this bound on the next mouse
        /// press.
        /// </summary>
        public int RevLedRawMax
        {
            get
            {
                return (int)_RevLedProfile.MaxRPMUI;
            }
            set
            {
                _RevLedGearProfile.MaxRPMRawThreshold();

                if (_RevLedProfile.MaxRPMUI != value)
                {
                    RevLedProfile Profile = _RevLedProfile.DeepCopy();
                    Profile.MaxRPMUI = (uint)value;
                    SetProfile(Profile);
                }
            }
        }

        /// <summary>
        /// The nine raw sliders map to indices 0 to 8 of RPMRawThreshold; GearProfileDefault fills
        /// ten raw entries, so index 9 has no slider here.
        /// </summary>
        public int SliderValueRaw1 
        { 
            get
            {
                return _RevLedGearProfile.RPMRawThreshold[0];
            } 
            set
            {
                if (_RevLedGearProfile.RPMRawThreshold[0] != value)
                {
                    _RevLedGearProfile.RPMRawThreshold[0] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public int SliderValueRaw2
        {
            get
            {
                return _RevLedGearProfile.RPMRawThreshold[1];
            } 
            set
            {
                if (_RevLedGearProfile.RPMRawThreshold[1] != value)
                {
                    _RevLedGearProfile.RPMRawThreshold[1] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public int SliderValueRaw3
        {
            get
            {
                return _RevLedGearProfile.RPMRawThreshold[2];
            } 
            set
            {
                if (_RevLedGearProfile.RPMRawThreshold[2] != value)
                {
                    _RevLedGearProfile.RPMRawThreshold[2] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public int SliderValueRaw4
        {
            get
            {
                return _RevLedGearProfile.RPMRawThreshold[3];
            } 
            set
            {
                if (_RevLedGearProfile.RPMRawThreshold[3] != value)
                {
                    _RevLedGearProfile.RPMRawThreshold[3] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public int SliderValueRaw5
        {
            get
            {
                return _RevLedGearProfile.RPMRawThreshold[4];
            } 
            set
            {
                if (_RevLedGearProfile.RPMRawThreshold[4] != value)
                {
                    _RevLedGearProfile.RPMRawThreshold[4] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public int SliderValueRaw6
        {
            get
            {
                return _RevLedGearProfile.RPMRawThreshold[5];

            } 
            set
            {
                if (_RevLedGearProfile.RPMRawThreshold[5] != value)
                {
                    _RevLedGearProfile.RPMRawThreshold[5] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public int SliderValueRaw7
        {
            get
            {
                return _RevLedGearProfile.RPMRawThreshold[6];
            } 
            set
            {
                if (_RevLedGearProfile.RPMRawThreshold[6] != value)
                {
                    _RevLedGearProfile.RPMRawThreshold[6] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public int SliderValueRaw8 
        { 
            get
            {
                return _RevLedGearProfile.RPMRawThreshold[7];
            } 
            set
            {
                if (_RevLedGearProfile.RPMRawThreshold[7] != value)
                {
                    _RevLedGearProfile.RPMRawThreshold[7] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public int SliderValueRaw9
        {
            get
            {
                return _RevLedGearProfile.RPMRawThreshold[8];
            } 
            set
            {
                if (_RevLedGearProfile.RPMRawThreshold[8] != value)
                {
                    _RevLedGearProfile.RPMRawThreshold[8] = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public int SliderValueFlash 
        { 
            get
            {
                return _RevLedGearProfile.RPMFlashRawThreshold;
            } 
            set
            {
                if (_RevLedGearProfile.RPMFlashRawThreshold != value)
                {
                    _RevLedGearProfile.RPMFlashRawThreshold = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        /// <summary>
        /// Flash period for raw mode, kept per gear profile; PeriodFlashPercentage below is the
        /// percentage-mode counterpart.
        /// </summary>
        public uint SliderValueFlashPeriodRaw
        { 
            get
            {
                return _RevLedGearProfile.PeriodFlashRaw;
            } 
            set
            {
                if (_RevLedGearProfile.PeriodFlashRaw != value)
                {
                    _RevLedGearProfile.PeriodFlashRaw = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }
        public uint SliderValueFlashPeriodPercentage
        { 
            get
            {
                return _RevLedGearProfile.PeriodFlashPercentage;
            } 
            set
            {
                if (_RevLedGearProfile.PeriodFlashPercentage != value)
                {
                    _RevLedGearProfile.PeriodFlashPercentage = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }

        /// <summary>
        /// Brightness of the current gear profile, separate from the profile-level Brightness that
        /// the brightness binding and the default commands write.
        /// </summary>
        public int SliderValueBrightness 
        { 
            get
            {
                return _RevLedGearProfile.Brightness;
            } 
            set
            {
                if (_RevLedGearProfile.Brightness != value)
                {
                    _RevLedGearProfile.Brightness = value;

                    PrivateSetPropertiesGear(_RevLedGearProfile);
                }
            }
        }

        /// <summary>
        /// Bound to the telemetry list reset; runs PrivateCommandRevLedDefault.
        /// </summary>
        ICommand m_CommandTelemetryListDefault = null;
        public ICommand CommandTelemetryListDefault => m_CommandTelemetryListDefault ?? (m_CommandTelemetryListDefault = new PCUiCommandRelay(param => PrivateCommandRevLedDefault(param), param => {return true;}));

        ICommand m_CommandRPMDefault = null;
        public ICommand CommandRPMDefault => m_CommandRPMDefault ?? (m_CommandRPMDefault = new PCUiCommandRelay(param => PrivateCommandRPMDefault(param), param => { return true; }));

        /// <summary>
        /// When the rim's LED interface handle is non-zero, the rim type and module flags go to the
        /// tab singleton and brightness support is recomputed. Otherwise, with a non-zero base LED
        /// handle, only the base rev LED flag is updated. Both cases end by restoring the expander
        /// states.
        /// </summary>
        public void EventWheelArrived(EfsdDeviceWheel DeviceWheel, bool IsRevLedSteeringWheel)
        {
            if (System.IntPtr.Zero != DeviceWheel.LedRevsInterface)
            {
                var s = PCUiUserControlTabLed.Instance;

                // A rim counts as present unless its type is UNINITIALIZED, UNKNOWN or MAX.
                s.DeviceSteeringWheelPresent = (DeviceWheel.Properties.SteeringWheelType != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNINITIALIZED)
                                               && (DeviceWheel.Properties.SteeringWheelType != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.UNKNOWN)
                                               && (DeviceWheel.Properties.SteeringWheelType != EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.MAX);
                s.SteeringWheelType = DeviceWheel.Properties.SteeringWheelType;
                s.DeviceWheelRimRevLedSingle = PCUtilDevice.IsSteeringWheelRevLedSingle(DeviceWheel.Properties.SteeringWheelType);
                s.DeviceWheelRimRevLedThree = DeviceWheel.Properties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.DDRGT;
                s.DeviceWheelRimSupportsBacklightButtons = DeviceWheel.Properties.IsLedButtonCapable;
                s.DeviceWheelRimIsRForm = DeviceWheel.Properties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2;
                s.DeviceWheelRimIsESports = DeviceWheel.Properties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM;
                s.DeviceWheelRimIsESportsV2 = DeviceWheel.Properties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSSWF1ESV2;
                s.DeviceWheelRimIsBentley = DeviceWheel.Properties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.BENTLEY;
                s.DeviceWheelRimIsGTSWX = DeviceWheel.Properties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.GTSWX;
                s.DeviceWheelRimIsBMWM4GT3 = DeviceWheel.Properties.SteeringWheelType == EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.PSWBMW;
                s.DeviceWheelRimHasPBME = DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected;
                s.DeviceWheelRimHasPBMR = DeviceWheel.Properties.IsWheelRimButtonModuleRallyConnected;
                s.DeviceWheelHasRevLeds = DeviceWheel.Properties.IsRevLedSupported;
                s.DeviceWheelBaseHasRevLeds = DeviceWheel.Properties.IsRevLedBaseSupported;


                _IsBrightnessSupported = GetIsBrightnessSupported(DeviceWheel);

            }
            else if(System.IntPtr.Zero != DeviceWheel.LedRevsBaseInterface)
            {
                 // Only the base flag is touched here; rim flags and brightness support keep their
                 // earlier values.
                 var s = PCUiUserControlTabLed.Instance;

                 s.DeviceWheelBaseHasRevLeds = DeviceWheel.Properties.IsRevLedBaseSupported;

            }
            RevLedsTelemetryDataListIsExpanded();
            RevLedsIsExpanded();
        }

        /// <summary>
        /// Clears the rim and base flags on the tab singleton and puts brightness support back to
        /// its initial true.
        /// </summary>
        public void EventWheelRemoved()
        {
            var s = PCUiUserControlTabLed.Instance;
            s.DeviceSteeringWheelPresent = false;
            s.DeviceSteeringWheelOrWheelBaseSupportsRevLed = false;
            s.DeviceWheelRimRevLedSingle = false;
            s.DeviceWheelRimHasPBME = false;
            s.DeviceWheelRimHasPBMR = false;
            s.DeviceWheelRimIsRForm = false;
            s.DeviceWheelRimIsESports = false;
            s.DeviceWheelRimIsESportsV2 = false;
            s.DeviceWheelRimIsBentley = false;
            s.DeviceWheelHasRevLeds = false;
            s.DeviceWheelBaseHasRevLeds = false;
            s.DeviceWheelRimIsGTSWX = false;
            _IsBrightnessSupported = true;
        }

        /// <summary>
        /// Ids are stored before IsSupportedByGame runs, because that check reads them. The profile
        /// then gets the ids and the view is reloaded from the handler, so any profile stored by
        /// the check is shown, and finally the tab's dock panels are refreshed for the game.
        /// </summary>
        public void EventGameDetected(int MajorId, int MinorId, short GameSupportType)
        {
            _MajorGameId = MajorId;
            _MinorGameId = MinorId;
            _IsSupported = IsSupportedByGame();

            _RevLedProfile.SetGameId(MajorId, MinorId);
            UpdateViewFromSettings(_VelvalioProfileHandler.FeaturePropertyGet());

            _PCUiUserControlTabLed.RefreshDockPanels(MajorId, MinorId);
            _PCUiUserControlTabLed.GameSupportType = GameSupportType;
        }

        /// <summary>
        /// Changes the held profile in place, not a copy, then stores it. Major id 16 or 17 with
        /// minor id 0 disables rev LEDs, marks them unsupported, records the ids and returns false;
        /// any other pair enables them and returns true.
        /// </summary>
        bool IsSupportedByGame()
        {
            if ((_MajorGameId == 16) && (_MinorGameId == 0))
            {
                _RevLedProfile.IsEnabled                = false;
                _RevLedProfile.IsSupported              = false;
                _RevLedProfile.GameMajorId              = _MajorGameId;
                _RevLedProfile.GameMinorId              = _MinorGameId;
                RevLedSupportedControlBindingValue.BoolValue = false;
                RevLedEnableControlBindingValue.BoolValue = false;
                SetProfile(_RevLedProfile);
                return false;
            }

            if ((_MajorGameId == 17) && (_MinorGameId == 0))
            {
                _RevLedProfile.IsEnabled                = false;
                _RevLedProfile.IsSupported              = false;
                _RevLedProfile.GameMajorId              = _MajorGameId;
                _RevLedProfile.GameMinorId              = _MinorGameId;
                RevLedSupportedControlBindingValue.BoolValue = false;
                RevLedEnableControlBindingValue.BoolValue = false;
                SetProfile(_RevLedProfile);
                return false;
            }
            else
            {
                _RevLedProfile.IsEnabled                = true;
                _RevLedProfile.IsSupported              = true;
                RevLedSupportedControlBindingValue.BoolValue = false;
                RevLedEnableControlBindingValue.BoolValue = false;
                SetProfile(_RevLedProfile);
                _IsSupported = true;
                return true;
            }
        }

        /// <summary>
        /// A connected endurance button module always allows brightness. Otherwise the numeric
        /// wheel type decides: types 2 to 9, 11 to 18, 20, 23, 24 and 902 give false, every other
        /// type gives true.
        /// </summary>
        bool GetIsBrightnessSupported(EfsdDeviceWheel DeviceWheel)
        {

            if( DeviceWheel.Properties.IsWheelRimButtonModuleEnduranceConnected)
            {
                return true;
            }

            int WheelType = (int)DeviceWheel.Properties.SteeringWheelType;

            if (((WheelType >= 2) && (WheelType <= 9)) ||
                 ((WheelType >= 11) && (WheelType <= 18)) ||
                    (WheelType == 20) ||
                        (WheelType == 24) ||
                            (WheelType == 23) ||
                                (WheelType == 902))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Re-enables rev LEDs only when the profile is still marked supported; the profile is
        /// stored either way, then gets the last game ids and the view is reloaded from the
        /// handler.
        /// </summary>
        public void EventGameRemoved()
        {
            if (_RevLedProfile.IsSupported)
            {
                _RevLedProfile.IsEnabled = true;
                _RevLedProfile.IsSupported = true;
                RevLedSupportedControlBindingValue.BoolValue = true;
                RevLedEnableControlBindingValue.BoolValue = true;
            }
            SetProfile(_RevLedProfile);

            _RevLedProfile.SetGameId(_MajorGameId, _MinorGameId);
            UpdateViewFromSettings(_VelvalioProfileHandler.FeaturePropertyGet());

        }

        /// <summary>
        /// Handler for the three telemetry entries: outside an update, rebuilds a full profile from
        /// the view and stores it.
        /// </summary>
        private void PrivateRevLedPropViewHasChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_IsViewModelUpdating == false)
            {
                RevLedProfile Model = PrivateCreateModelFromViewModel();

                SetProfile(Model);
            }
        }

        /// <summary>
        /// Starts from a deep copy and overwrites pit lane, pit limiter and flash settings from the
        /// entry whose label matches; an entry with another label is ignored. The RPM flash entry
        /// carries no interval.
        /// </summary>
        private RevLedProfile PrivateCreateModelFromViewModel()
        {
            RevLedProfile Profile = _RevLedProfile.DeepCopy();

            foreach (PCLedRevAndFlagControlBindingValue TelemetryListColor in m_TelemetryDataList)
            {
                LedColorStrip ColorStrip = TelemetryListColor.ColorStripGet2();
                bool Enable = !TelemetryListColor.IsDisabled;

                if (TelemetryListColor.Label == "Pitlane")
                {
                    Profile.PitLaneColorStrip = ColorStrip;
                    Profile.IsPitLaneEnabled = Enable;
                    Profile.PitLaneInterval = TelemetryListColor.Interval;
                }
                if (TelemetryListColor.Label == "Pit Limiter")
                {
                    Profile.PitLimiterColorStrip = ColorStrip;
                    Profile.IsPitLimiterEnabled = Enable;
                    Profile.PitLimiterInterval = TelemetryListColor.Interval;
                }
                if (TelemetryListColor.Label == "RPM Flash")
                {
                    Profile.FlashColorStrip = ColorStrip;
                    Profile.IsFlashEnabled = Enable;
                }
            }

            // The current gear's strip is also taken from the view for the active mode and written
            // into _RevLedGearProfile in place, then set or appended at m_Gear in the copy.
            if (Profile.IsInRawMode)
            {
                LedColorStrip ColorStrip = m_RevLedRawControlBindingValue.ColorStripGet2();
                _RevLedGearProfile.ColorRaw = ColorStrip;
            }
            else
            {
                LedColorStrip ColorStrip = m_RevLedPercentageControlBindingValue.ColorStripGet2();
                _RevLedGearProfile.ColorPerecentage = ColorStrip;
            }

            Profile.RPMGearProfileSetOrAppend(_RevLedGearProfile, m_Gear, !_RevLedProfile.IsPerGearMode);

            return Profile;
        }

        /// <summary>
        /// On a mouse press the colour palettes of both strip bindings are closed first, then the
        /// raw slider range is widened if the thresholds fall outside it.
        /// </summary>
        public void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            PrivateClosePalletes();

            UpdateRPMSliderRange(_RevLedProfile, _RevLedGearProfile);
        }

        /// <summary>
        /// Closes all twelve step palettes and twelve flash palettes on both the percentage and the
        /// raw binding.
        /// </summary>
        private void PrivateClosePalletes()
        {
            RevLedPercentageControlBindingValue.IsPaletteOpen0 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen1 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen2 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen3 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen4 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen5 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen6 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen7 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen8 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen9 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen10 = false;
            RevLedPercentageControlBindingValue.IsPaletteOpen11 = false;

            RevLedRawControlBindingValue.IsPaletteOpen0 = false;
            RevLedRawControlBindingValue.IsPaletteOpen1 = false;
            RevLedRawControlBindingValue.IsPaletteOpen2 = false;
            RevLedRawControlBindingValue.IsPaletteOpen3 = false;
            RevLedRawControlBindingValue.IsPaletteOpen4 = false;
            RevLedRawControlBindingValue.IsPaletteOpen5 = false;
            RevLedRawControlBindingValue.IsPaletteOpen6 = false;
            RevLedRawControlBindingValue.IsPaletteOpen7 = false;
            RevLedRawControlBindingValue.IsPaletteOpen8 = false;
            RevLedRawControlBindingValue.IsPaletteOpen9 = false;
            RevLedRawControlBindingValue.IsPaletteOpen10 = false;
            RevLedRawControlBindingValue.IsPaletteOpen11 = false;

            RevLedPercentageControlBindingValue.IsPaletteFlashOpen0 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen1 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen2 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen3 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen4 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen5 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen6 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen7 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen8 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen9 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen10 = false;
            RevLedPercentageControlBindingValue.IsPaletteFlashOpen11 = false;

            RevLedRawControlBindingValue.IsPaletteFlashOpen0 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen1 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen2 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen3 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen4 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen5 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen6 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen7 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen8 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen9 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen10 = false;
            RevLedRawControlBindingValue.IsPaletteFlashOpen11 = false;

        }

        /// <summary>
        /// The setter never replaces the held binding object; when the incoming BoolValue differs,
        /// ChangeSettingsRawEnable stores the held object's value.
        /// </summary>
        public ControlBindingValue RevLedRawEnableControlBindingValue
        {
            get { return m_RevLedRawEnableControlBindingValue; }
            set
            {
                if (value.BoolValue != m_RevLedRawEnableControlBindingValue.BoolValue)
                {
                    ChangeSettingsRawEnable();
                }
            }
        }
        /// <summary>
        /// Same pattern for the enable flag: a differing incoming value triggers
        /// ChangeSettingsRevLedEnable.
        /// </summary>
        public ControlBindingValue RevLedEnableControlBindingValue
        {
            get { return m_RevLedEnableControlBindingValue; }
            set
            {
                if (value.BoolValue != m_RevLedEnableControlBindingValue.BoolValue)
                {
                    ChangeSettingsRevLedEnable();
                }
            }
        }
        /// <summary>
        /// A differing IntValue triggers ChangeSettingsBrightness, which reads the held binding's
        /// IntValue.
        /// </summary>
        public ControlBindingValue RevLedBrightnessControlBindingValue
        {
            get { return m_RevLedBrightnessControlBindingValue; }
            set
            {
                if (value.IntValue != m_RevLedBrightnessControlBindingValue.IntValue)
                {
                    ChangeSettingsBrightness();
                }
            }
        }
        /// <summary>
        /// A differing supported flag also runs ChangeSettingsRevLedEnable, which writes IsEnabled
        /// from the enable binding.
        /// </summary>
        public ControlBindingValue RevLedSupportedControlBindingValue
        {
            get { return m_RevLedSupportedControlBindingValue; }
            set
            {
                if (value.BoolValue != m_RevLedSupportedControlBindingValue.BoolValue)
                {
                    ChangeSettingsRevLedEnable();
                }
            }
        }
        /// <summary>
        /// A differing value triggers ChangeSettingsGearEnable, which writes IsPerGearMode from the
        /// held binding.
        /// </summary>
        public ControlBindingValue RevLedPerGearEnableControlBindingValue
        {
            get { return m_RevLedPerGearEnableControlBindingValue; }
            set
            {
                if (value.BoolValue != m_RevLedPerGearEnableControlBindingValue.BoolValue)
                {
                    ChangeSettingsGearEnable();
                }
            }
        }

        /// <summary>
        /// The handler callback is registered before anything else so later profile changes reach
        /// UpdateViewFromSettings.
        /// </summary>
        public PCViewModelRevLed(IVelvalioProfileHandler profileHandler, bool _IsBase)
        {
            IsBase = _IsBase;
            _VelvalioProfileHandler = profileHandler;
            _VelvalioProfileHandler.RegisterPropertyChanged(UpdateViewFromSettings);

            // The telemetry entries and handlers must exist before any update, since
            // UpdateTelemetryListFromSettings indexes the three entries.
            CreateTelemetryList();

            // Only the base view model loads settings at construction; the rim view model waits
            // for the handler callback or a game event.
            if (IsBase)
            {
                UpdateViewFromSettings(_VelvalioProfileHandler.FeaturePropertyGet());
            }

        }

        /// <summary>
        /// Returns early when three entries already exist, so handlers are not attached twice by
        /// this path. Otherwise it makes three disabled entries and attaches the telemetry, strip
        /// and brightness handlers plus the toggle commands.
        /// </summary>
        void CreateTelemetryList()
        {
            if (m_TelemetryDataList.Count == 3) { return; }

            m_TelemetryDataList.Clear();

            foreach (var v in Enumerable.Range(0, 3))
            {
                var Entry = new PCLedRevAndFlagControlBindingValue();
                Entry.IsDisabled = true;
                m_TelemetryDataList.Add(Entry);
            }

            // Every entry reports changes to PrivateRevLedPropViewHasChanged, and SetCommand
            // prepares the entry's own commands.
            foreach (var v in m_TelemetryDataList)
            {
                v.PropertyChanged += PrivateRevLedPropViewHasChanged;
                v.SetCommand();
            }

            // Both strip bindings share PrivateGearPropertyViewNotify, which picks the strip for
            // the active mode when storing.
            m_RevLedPercentageControlBindingValue.PropertyChanged += PrivateGearPropertyViewNotify;
            m_RevLedPercentageControlBindingValue.SetCommand();
            m_RevLedRawControlBindingValue.PropertyChanged += PrivateGearPropertyViewNotify;
            m_RevLedRawControlBindingValue.SetCommand();
            m_RevLedBrightnessControlBindingValue.PropertyChanged += PrivateBrightnessPropertyViewNotivy;

            // Toggle commands are attached once here; they flip the stored profile flags.
            m_RevLedRawEnableControlBindingValue.Command = new PCUiCommandRelay(param => PrivateRevLedBaseRawEnabledCheckedCommand());
            m_RevLedEnableControlBindingValue.Command = new PCUiCommandRelay(param => PrivateRevLedEnableCheckedCommand());
            m_RevLedPerGearEnableControlBindingValue.Command = new PCUiCommandRelay(param => PrivateRevLedPerGearEnableCheckedCommand());
            m_RevLedBrightnessControlBindingValue.PropertyChanged += PrivateBrightnessPropertyViewNotivy;
        }

        public RevLedGearProfile CreateDefaultGearProfile()
        {
            return null;
        }

        /// <summary>
        /// Nine-entry strip using the colour codes named by the locals: lit at both ends, off in
        /// the middle.
        /// </summary>
        public static LedColorStrip WheelIsInPitRevLedDefault()
        {
            int led = 1;
            int off = 0;
            return LedColorStrip.Create(new int[] { led, led, off, off, off, off, off, led, led });
        }

        /// <summary>
        /// Nine-entry strip with every LED set to the same code, used as the default flash strip.
        /// </summary>
        public static LedColorStrip WheelRevLedFlashSetting()
        {
            int led = 1;
            return LedColorStrip.Create(new int[] { led, led, led, led, led, led, led, led, led });
        }

        /// <summary>
        /// Same end-lit layout as the pit lane default, with the code named orange.
        /// </summary>
        public static LedColorStrip WheelIsPitLimiterOnDefault()
        {
            int orange = 3;
            int off = 0;
            return LedColorStrip.Create(new int[] { orange, orange, off, off, off, off, off, orange, orange});
        }

        /// <summary>
        /// Nine-entry RPM strip: three LEDs each of the codes named red, green and orange, in that
        /// order.
        /// </summary>
        public static LedColorStrip WheelRpmRangeSetting()
        {
            int green = 1;
            int orange = 3;
            int red = 4;

            return LedColorStrip.Create(new int[] { red, red, red, green, green, green, orange, orange, orange });
        }

        /// <summary>
        /// Percentage steps run from 80 to 96 in steps of 2, nine values; raw steps run from 6500
        /// to 8100 in steps of 200 and then 8200, ten values. Each call builds new lists and
        /// strips, so profiles never share them.
        /// </summary>
        public static RevLedGearProfile GearProfileDefault()
        {
            return new RevLedGearProfile
            {
                ColorRaw = WheelRpmRangeSetting(),
                ColorPerecentage = WheelRpmRangeSetting(),
                RPMPercentageThreshold = new List<double>
                {
                    80, 82, 84, 86, 88, 90, 92, 94, 96
                }, 
                RPMRawThreshold = new List<int> 
                { 
                    6500, 6700, 6900, 7100, 7300, 7500, 7700, 7900, 8100, 8200                
                },
                RPMFlashRawThreshold = 8200, // Maximum RPM threshold to start flashing (RPM)
                RPMFlashPercentageThreshold = 99,  // Maximum RPM threshold to start flashing (%)
                PeriodFlashPercentage = 200,  // frequency of the flashing if it happens by percentage
                PeriodFlashRaw = 200,   
                Brightness = 100
            };          
        }

        /// <summary>
        /// Resets the RPM part: new default gear profile, exactly one forward gear, no backward
        /// gears, percentage mode, gear mode off, UI range 1000 to 20000 RPM, flash strip enabled,
        /// brightness 100.
        /// </summary>
        public static void PCBehaviorRPMDefault(RevLedProfile Profile)
        {
            // Standard LED RPM Profile
            Profile.RevLedGearDefault = GearProfileDefault();
            Profile.RevLedGearsForward = new List<RevLedGearProfile> { GearProfileDefault() };
            Profile.RevLedGearsBackward = new List<RevLedGearProfile>();
            Profile.IsInRawMode = false;
            Profile.IsPerGearMode = false;
            Profile.MaxRPMUI = 20000;
            Profile.MinRPMUI = 1000;
            Profile.FlashColorStrip = WheelRevLedFlashSetting();
            Profile.IsFlashEnabled = true;
            Profile.Brightness = 100;
        }

        /// <summary>
        /// Resets the telemetry part: pit lane and pit limiter enabled with interval 0 and their
        /// default strips, percentage mode and brightness 100.
        /// </summary>
        public static void TelmetryListDefault(RevLedProfile Profile)
        {
            // Standard Telemetry list profile
            Profile.IsInRawMode = false;
            Profile.IsPitLaneEnabled = true;
            Profile.IsPitLimiterEnabled = true;
            Profile.PitLaneInterval = 0;
            Profile.PitLimiterInterval = 0;
            Profile.PitLaneColorStrip = WheelIsInPitRevLedDefault();
            Profile.PitLimiterColorStrip = WheelIsPitLimiterOnDefault();
            Profile.Brightness = 100;
        }

        /// <summary>
        /// A fresh enabled profile with RPM and telemetry defaults; both helpers set brightness 100
        /// and percentage mode, so their order does not change the result.
        /// </summary>
        public static RevLedProfile DefaultProfil()
        {
            var Profile = new RevLedProfile();

            Profile.IsEnabled = true;
            PCBehaviorRPMDefault(Profile);
            TelmetryListDefault(Profile);

            return Profile;
        }

    }
}
