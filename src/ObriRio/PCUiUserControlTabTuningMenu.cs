/*
 * A single shared view model for the tuning-menu tab. Its ItemSettings container holds one
 * ControlBindingValue row per tuning setting, and its notifying properties carry device facts,
 * visibility flags and texts that the view binds to. The static Instance is built when the type is
 * first used, and its constructor fills ItemSettings, so the rows exist once anything reads
 * Instance. Other code writes the device properties, and each setter stores the value and then
 * calls OnPropertyChanged with the property's own name. The three expander properties also write
 * their value into Settings.Default and save it, so expander states carry over between runs.
 */
using ObriRio.Properties;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace ObriRio
{
    public class PCUiUserControlTabTuningMenu : PCUiModelBase
    {
        /// <summary>
        /// This container is static, so it is shared by every instance and by the tab's
        /// code-behind, which looks rows up by key, for example ItemSettings["SEN"]. It must stay
        /// declared before Instance. Static field initializers run in textual order, so this
        /// container already exists when Instance's constructor adds rows to it. If the two were
        /// swapped, the constructor would see null.
        /// </summary>
        public static PCControlBindingValueContainer ItemSettings =
        new PCControlBindingValueContainer("TuningMenu");

        /// <summary>
        /// This object is created during type initialization, right after ItemSettings. The tuning
        /// tab's code-behind sets its DataContext to this object.
        /// </summary>
        public static PCUiUserControlTabTuningMenu Instance =
        new PCUiUserControlTabTuningMenu();

        /// <summary>
        /// This field backs the VelvalioVersion property, so the field name and the notified
        /// property name differ.
        /// </summary>
        private String m_FanalabVersion;

        /// <summary>
        /// The constructor also sets this field to Hidden, so the warning icon starts hidden either
        /// way.
        /// </summary>
        private Visibility m_IconTelemetryWarningVisibility = Visibility.Hidden;
        private Visibility m_TelemetryWarningVisibility = Visibility.Hidden;
        /// <summary>
        /// This placeholder text is shown until something assigns DeviceName.
        /// </summary>
        private String m_DeviceName = "Not Available";
        private short m_BaseType;
        private bool m_DeviceSupported;
        private bool m_IsPDDBase;
        private bool m_IsCSDDBase;
        private bool m_IsGTSWX;
        private bool m_WheelBaseIsExpanded;
        private bool m_SteeringWheelIsExpanded;
        private bool m_PedalIsExpanded;
        private bool m_IsInStandardMode;
        private bool m_SHOSettingEnabled;
        private bool m_hasBIL;
        private bool m_hasROT;
        private bool m_HasRotaryApm;
        private bool m_HasNoRotaryApm;
        /// <summary>
        /// This flag starts true, while every other bool field here starts false.
        /// </summary>
        private bool m_IsOnHighTorqueMode = true;
        private short m_SteeringWheelRotationMax;
        private short m_SteeringWheelRotationMin;
        /// <summary>
        /// This field starts at 10 and is read and written through SENTickFrequency. The SEN
        /// slider's other tick source is SENStandardSliderTick.
        /// </summary>
        private short m_SENTickFrequency = 10;
        private int m_SliderBRFTickFrequency;
        private bool m_hasMultiPositionSwitch;
        private bool m_hasOldMultiPositionSwitch;
        private bool m_hasAdvancePaddleModule;
        private bool m_IsAutoSetupAvailable;
        private bool m_IsPedalSupported;
        private bool m_IsBLIAvailable;
        private bool m_HasSteeringWheel;

        private ICommand m_ButtonReset;
        private String m_TextblockWarning;
        private String m_TextLoadedDeviceWheelSetting;

        /// <summary>
        /// The constructor fills the shared ItemSettings with 24 rows. Each row gets a default
        /// value (0, or false for InStandardMode), its value type, a name, the group "TuningMenu",
        /// a label and a display type. MaxTorqueOutput is the only row typed as double.
        /// </summary>
        public PCUiUserControlTabTuningMenu()
        {
            // tmpIndex is pre-incremented for each row, so the last argument runs 1 for
            // MaxTorqueOutput, 2 for InStandardMode, 3 for SETUPIDX and so on up to 24 for ROT.
            // Inserting or removing a row shifts the number of every row after it.
            int tmpIndex = 0;
            ItemSettings.TryAdd("MaxTorqueOutput",
                new ControlBindingValue(0, typeof(double),
                    "MaxTorqueOutput",
                    "TuningMenu", "Max Torque Output:",
                    CBVDisplayType.Nm, ++tmpIndex));
            ItemSettings.TryAdd("InStandardMode",
               new ControlBindingValue(false, typeof(bool),
                    "InStandardMode",
                   "TuningMenu", "Mode",
                   CBVDisplayType.REGULAR,
                   ++tmpIndex));
            ItemSettings.TryAdd("SETUPIDX",
                new ControlBindingValue(0, typeof(int),
                    "SETUPIDX",
                    "TuningMenu", "Setup Index",
                    CBVDisplayType.SETUPIDX, ++tmpIndex));
            // The tuning view's code-behind sends rows that have no command of their own through
            // the command of the row stored under the key "SEN". Renaming this key would break
            // that fallback.
            ItemSettings.TryAdd("SEN",
                new ControlBindingValue(0, typeof(int),
                    "SEN", "TuningMenu",
                    "[SEN] Sensitivity",
                    CBVDisplayType.TM_SEN, ++tmpIndex));
            ItemSettings.TryAdd("FF",
                new ControlBindingValue(0, typeof(int),
                    "FF", "TuningMenu",
                    "[FFB] Force Feedback Strength",
                    CBVDisplayType.TM_FF, ++tmpIndex));
            ItemSettings.TryAdd("FUL",
                new ControlBindingValue(0, typeof(int),
                    "FUL", "TuningMenu",
                    "[FUL] FullForce",
                    CBVDisplayType.TM_FUL, ++tmpIndex));
            ItemSettings.TryAdd("DRI",
               new ControlBindingValue(0, typeof(int),
                   "DRI", "TuningMenu",
                   "[DRI] Drift Mode",
                   CBVDisplayType.TM_DRI, ++tmpIndex));
            ItemSettings.TryAdd("FFS",
                new ControlBindingValue(0, typeof(int),
                    "FFS", "TuningMenu",
                    "[FFS] Force Feedback Scale",
                    CBVDisplayType.TM_FFS, ++tmpIndex));
            // NDP, NFR and NIN reuse the TM_FF display type that FF uses, instead of having types
            // of their own.
            ItemSettings.TryAdd("NDP",
                new ControlBindingValue(0, typeof(int),
                    "NDP", "TuningMenu",
                    "[NDP] Natural Damper",
                    CBVDisplayType.TM_FF, ++tmpIndex));
            ItemSettings.TryAdd("NFR",
                new ControlBindingValue(0, typeof(int),
                    "NFR", "TuningMenu",
                    "[NFR] Natural Friction",
                    CBVDisplayType.TM_FF, ++tmpIndex));
            ItemSettings.TryAdd("NIN",
                new ControlBindingValue(0, typeof(int),
                    "NIN", "TuningMenu",
                    "[NIN] Natural Inertia",
                    CBVDisplayType.TM_FF, ++tmpIndex));
            ItemSettings.TryAdd("INT",
                new ControlBindingValue(0, typeof(int),
                    "INT", "TuningMenu",
                    "[INT] FFB Interpolation Filter",
                    CBVDisplayType.TM_INT, ++tmpIndex));
            ItemSettings.TryAdd("FEI",
                new ControlBindingValue(0, typeof(int),
                    "FEI", "TuningMenu",
                    "[FEI] Force Effect Intensity",
                    CBVDisplayType.REGULAR, ++tmpIndex));
            ItemSettings.TryAdd("FOR",
                new ControlBindingValue(0, typeof(int),
                    "FOR", "TuningMenu",
                    "[FOR] Game Force Effect Strength",
                    CBVDisplayType.TM_FOR, ++tmpIndex));
            ItemSettings.TryAdd("SPR",
                new ControlBindingValue(0, typeof(int),
                    "SPR", "TuningMenu",
                    "[SPR] Game Spring Effect Strength",
                    CBVDisplayType.TM_SPR, ++tmpIndex));
            ItemSettings.TryAdd("DPR",
                new ControlBindingValue(0, typeof(int),
                    "DPR", "TuningMenu",
                    "[DPR] Game Damper Effect Strength",
                    CBVDisplayType.TM_DPR, ++tmpIndex));
            ItemSettings.TryAdd("BLI",
                new ControlBindingValue(0, typeof(int),
                    "ABS", "TuningMenu",
                    "[BLI] Brake Level Indicator",
                    CBVDisplayType.TM_BLI, ++tmpIndex));
            ItemSettings.TryAdd("SHO",
                new ControlBindingValue(0, typeof(int),
                    "SHO", "TuningMenu",
                    "[SHO] Wheel Vibration Motor",
                    CBVDisplayType.TM_SHO, ++tmpIndex));
            ItemSettings.TryAdd("MPS",
                new ControlBindingValue(0, typeof(int),
                    "MPS", "TuningMenu",
                    "[MPS] Multi-Position Switches",
                    CBVDisplayType.TM_MPS, ++tmpIndex));
            ItemSettings.TryAdd("APM",
                new ControlBindingValue(0, typeof(int),
                    "APM", "TuningMenu",
                    "[ACP] Analogue Clutch Paddles",
                    CBVDisplayType.TM_AP, ++tmpIndex));
            ItemSettings.TryAdd("BRF",
                new ControlBindingValue(0, typeof(int),
                    "BRF", "TuningMenu",
                    "[BRF] Brake Force",
                    CBVDisplayType.TM_BRF, ++tmpIndex));
            ItemSettings.TryAdd("CBP",
                new ControlBindingValue(0, typeof(int),
                    "CBP", "TuningMenu",
                    "[CBP] Clutch Bite Point",
                    CBVDisplayType.REGULAR, ++tmpIndex));
            ItemSettings.TryAdd("BIL",
                new ControlBindingValue(0, typeof(int),
                    "BIL", "TuningMenu",
                    "[BIL] Button Illumination",
                    CBVDisplayType.TM_BIL, ++tmpIndex));
            ItemSettings.TryAdd("ROT",
                new ControlBindingValue(0, typeof(int),
                    "ROT", "TuningMenu",
                    "[ROT] Display Rotation",
                    CBVDisplayType.TM_ROT, ++tmpIndex));

            // This assigns the fields directly, so no change notification is raised. No view can
            // be bound yet, because this runs while Instance is still being constructed.
            m_FanalabVersion = APP.APP_VERSION;
            m_IconTelemetryWarningVisibility = Visibility.Hidden;
        }
        /// <summary>
        /// Bindings must use the name VelvalioVersion, which is the string passed to
        /// OnPropertyChanged, even though the value lives in m_FanalabVersion.
        /// </summary>
        public String VelvalioVersion
        {
            get { return m_FanalabVersion; }
            set
            {
                m_FanalabVersion = value;
                OnPropertyChanged("VelvalioVersion");
            }
        }
        /// <summary>
        /// Like the other notifying properties here, this setter stores the value and notifies
        /// without comparing it to the old one, so assigning the same value still raises a change.
        /// </summary>
        public Visibility IconTelemetryWarningVisibility
        {
            get { return m_IconTelemetryWarningVisibility; }
            set
            {
                m_IconTelemetryWarningVisibility = value;
                OnPropertyChanged("IconTelemetryWarningVisibility");
            }
        }
        public Visibility TelemetryWarningVisibility
        {
            get { return m_TelemetryWarningVisibility; }
            set
            {
                m_TelemetryWarningVisibility = value;
                OnPropertyChanged("TelemetryWarningVisibility");
            }
        }
        public short BaseType
        {
            get { return m_BaseType; }
            set
            {
                m_BaseType = value;
                OnPropertyChanged("BaseType");
            }
        }
        public bool DeviceSupported
        {
            get { return m_DeviceSupported; }
            set
            {
                m_DeviceSupported = value;
                OnPropertyChanged("DeviceSupported");
            }
        }

        public bool IsPDDBase
        {
            get { return m_IsPDDBase; }
            set
            {
                m_IsPDDBase = value;
                OnPropertyChanged("IsPDDBase");
            }
        }
        public bool IsCSDDBase
        {
            get { return m_IsCSDDBase; }
            set
            {
                m_IsCSDDBase = value;
                OnPropertyChanged("IsCSDDBase");
            }
        }
        public bool IsGTSWX
        {
            get { return m_IsGTSWX; }
            set
            {
                m_IsGTSWX = value;
                OnPropertyChanged("IsGTSWX");
            }
        }

        /// <summary>
        /// Each assignment writes the value into Settings.Default and saves the settings before it
        /// notifies. The tab's code-behind assigns this property from that same saved setting when
        /// the view is created, so an unchanged value is saved back at that point.
        /// </summary>
        public bool WheelBaseIsExpanded
        {
            get { return m_WheelBaseIsExpanded; }
            set
            {
                m_WheelBaseIsExpanded = value;

                Settings.Default.WheelBaseIsExpanded = m_WheelBaseIsExpanded;
                Settings.Default.Save();
                OnPropertyChanged("WheelBaseIsExpanded");
            }
        }
        /// <summary>
        /// This follows the same store, save, then notify steps as WheelBaseIsExpanded, using its
        /// own saved setting.
        /// </summary>
        public bool SteeringWheelIsExpanded
        {
            get { return m_SteeringWheelIsExpanded; }
            set
            {
                m_SteeringWheelIsExpanded = value;

                Settings.Default.SteeringWheelIsExpanded = m_SteeringWheelIsExpanded;
                Settings.Default.Save();
                OnPropertyChanged("SteeringWheelIsExpanded");
            }
        }
        /// <summary>
        /// This follows the same store, save, then notify steps as WheelBaseIsExpanded, using its
        /// own saved setting.
        /// </summary>
        public bool PedalIsExpanded
        {
            get { return m_PedalIsExpanded; }
            set
            {
                m_PedalIsExpanded = value;

                Settings.Default.PedalIsExpanded = m_PedalIsExpanded;
                Settings.Default.Save();
                OnPropertyChanged("PedalIsExpanded");
            }
        }
        public String DeviceName
        {
            get { return m_DeviceName; }
            set
            {
                m_DeviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }
        public bool IsInStandardMode
        {
            get { return m_IsInStandardMode; }
            set
            {
                m_IsInStandardMode = value;
                OnPropertyChanged("IsInStandardMode");
            }
        }
        public bool SHOSettingEnabled
        {
            get { return m_SHOSettingEnabled; }
            set
            {
                m_SHOSettingEnabled = value;
                OnPropertyChanged("SHOSettingEnabled");
            }
        }
        /// <summary>
        /// The property name starts with a lowercase letter, and the notification string matches it
        /// exactly, so bindings must use that casing.
        /// </summary>
        public bool hasBIL
        {
            get { return m_hasBIL; }
            set
            {
                m_hasBIL = value;
                OnPropertyChanged("hasBIL");
            }
        }
        public bool hasROT
        {
            get { return m_hasROT; }
            set
            {
                m_hasROT = value;
                OnPropertyChanged("hasROT");
            }
        }
        /// <summary>
        /// This setter also raises a change for HasNoRotaryApm. However, HasNoRotaryApm reads its
        /// own separate field, so its value only changes when its own setter is assigned.
        /// </summary>
        public bool HasRotaryApm
        {
            get { return m_HasRotaryApm; }
            set
            {
                m_HasRotaryApm = value;
                OnPropertyChanged("HasRotaryApm");
                OnPropertyChanged("HasNoRotaryApm");
            }
        }
        public bool HasNoRotaryApm
        {
            get { return m_HasNoRotaryApm; }
            set
            {
                m_HasNoRotaryApm = value;
                OnPropertyChanged("HasNoRotaryApm");
            }
        }
        public bool IsOnHighTorqueMode
        {
            get { return m_IsOnHighTorqueMode; }
            set
            {
                m_IsOnHighTorqueMode = value;
                OnPropertyChanged("IsOnHighTorqueMode");
            }
        }
        public short SteeringWheelRotationMax
        {
            get { return m_SteeringWheelRotationMax; }
            set
            {
                m_SteeringWheelRotationMax = value;
                OnPropertyChanged("SteeringWheelRotationMax");
            }
        }
        public short SteeringWheelRotationMin
        {
            get { return m_SteeringWheelRotationMin; }
            set
            {
                m_SteeringWheelRotationMin = value;
                OnPropertyChanged("SteeringWheelRotationMin");
            }
        }
        public short SENTickFrequency
        {
            get { return m_SENTickFrequency; }
            set
            {
                m_SENTickFrequency = value;
                OnPropertyChanged("SENTickFrequency");
            }
        }
        public int SliderBRFTickFrequency
        {
            get { return m_SliderBRFTickFrequency; }
            set
            {
                m_SliderBRFTickFrequency = value;
                OnPropertyChanged("SliderBRFTickFrequency");
            }
        }

        /// <summary>
        /// A new DoubleCollection is built on every read. The loop from 180 to 1080 in steps of 10
        /// gives 91 ticks, and 2530 is appended as a 92nd tick. The property has no setter and
        /// nothing raises a change for it.
        /// </summary>
        public DoubleCollection SENStandardSliderTick
        {
            get
            {
                DoubleCollection tmp = new DoubleCollection();

                for (int i = 180; i <= 1080; i = i + 10)
                {
                    tmp.Add(i);
                }
                tmp.Add(2530);

                return tmp;
            }
        }
        public bool hasMultiPositionSwitch
        {
            get { return m_hasMultiPositionSwitch; }
            set
            {
                m_hasMultiPositionSwitch = value;
                OnPropertyChanged("hasMultiPositionSwitch");
            }
        }
        /// <summary>
        /// The getter returns the inverse of the stored value. Assigning true reads back as false,
        /// and a fresh object reads true because the field starts false.
        /// </summary>
        public bool hasOldMultiPositionSwitch
        {
            get { return !m_hasOldMultiPositionSwitch; }
            set
            {
                m_hasOldMultiPositionSwitch = value;
                OnPropertyChanged("hasOldMultiPositionSwitch");
            }
        }
        public bool hasAdvancePaddleModule
        {
            get { return m_hasAdvancePaddleModule; }
            set
            {
                m_hasAdvancePaddleModule = value;
                OnPropertyChanged("hasAdvancePaddleModule");
            }
        }
        public bool IsAutoSetupAvailable
        {
            get { return m_IsAutoSetupAvailable; }
            set
            {
                m_IsAutoSetupAvailable = value;
                OnPropertyChanged("IsAutoSetupAvailable");
            }
        }
        public bool IsPedalSupported
        {
            get { return m_IsPedalSupported; }
            set
            {
                m_IsPedalSupported = value;
                OnPropertyChanged("IsPedalSupported");
            }
        }
        public bool IsBLIAvailable
        {
            get { return m_IsBLIAvailable; }
            set
            {
                m_IsBLIAvailable = value;
                OnPropertyChanged("IsBLIAvailable");
            }
        }
        public bool HasSteeringWheel
        {
            get { return m_HasSteeringWheel; }
            set
            {
                m_HasSteeringWheel = value;
                OnPropertyChanged("HasSteeringWheel");
            }
        }

        /// <summary>
        /// The setter raises no change notification. A binding therefore sees only the command that
        /// is present when it reads this property.
        /// </summary>
        public ICommand CommandButtonReset
        {
            get { return m_ButtonReset; }
            set { m_ButtonReset = value; }
        }
        public String TextblockWarning
        {
            get { return m_TextblockWarning; }
            set
            {
                m_TextblockWarning = value;
                OnPropertyChanged("TextblockWarning");
            }
        }
        /// <summary>
        /// This property follows the same store-then-notify pattern as the other text properties
        /// and has no other side effects.
        /// </summary>
        public String TextLoadedDeviceWheelSetting
        {
            get { return m_TextLoadedDeviceWheelSetting; }
            set
            {
                m_TextLoadedDeviceWheelSetting = value;
                OnPropertyChanged("TextLoadedDeviceWheelSetting");
            }
        }
    }
}
