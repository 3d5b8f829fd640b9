/*
 * Builds the view model for the dynamic force-feedback tab: a shared static container of bindable
 * setting items grouped under damper sections, plus notifying properties for device, game-support
 * and warning state. The view sets its DataContext to the single static Instance and then copies
 * the saved expander state into it, so bindings are attached before that value changes. Settings
 * are reset through PrivateDefaultSet, and SpeedUnitSetAndUpdate rewrites the two speed thresholds
 * so their displays refresh. The expander property writes through to application settings on every
 * change.
 */
using System;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlTabDynamicFfbMenu.xaml
    /// </summary>
    public partial class UserControlTabDynamicFfbMenu : UserControl
    {
        public UserControlTabDynamicFfbMenu()
        {
            InitializeComponent();
            // The view binds to the shared static Instance, so every tab created shows the same
            // model and the same values.
            DataContext = PCUiUserControlTabDynamicFfbMenu.Instance;

            // Runs after DataContext is set, so the restored expander state reaches the bound view
            // through the property's change notification.
            SetExpanders();
        }

        private void SetExpanders()
        {
            // Assigning through the setter also triggers a settings save of the value just read,
            // so each view creation causes one save.
            PCUiUserControlTabDynamicFfbMenu.Instance.DampingOverlayIsExpanded = Properties.Settings.Default.DampingOverlayIsExpanded;
        }
    }

    public class PCUiUserControlTabDynamicFfbMenu : PCUiModelBase
    {
        /// <summary>
        /// Declared before Instance: static field initializers run in text order, so this container
        /// already exists when the Instance constructor fills it.
        /// </summary>
        public static PCControlBindingValueContainer ItemSettings = new PCControlBindingValueContainer("DynamicFFB");

        public PCUiUserControlTabDynamicFfbMenu()
        {
            // Builds the element tree DynamicFFB > Damper, with DamperOverlay and ReverseDriving
            // below Damper; each TryAdd registers one keyed item with its starting value, type,
            // label, display kind and sort position.
            ItemSettings.XmlAddElement("DynamicFFB", "Damper");

            // Counts up across all items to give each its display position: the overlay toggle
            // gets 0, the speed threshold 1, the threshold max 2, and so on.
            int iSortOrder = 0;
            ItemSettings.XmlAddElement("Damper", "DamperOverlay");
            // The key prefixes D_OVERLAY and REV_DRIVING match the strings PrivateDefaultSet uses
            // for its section reset.
            ItemSettings.TryAdd("D_OVERLAY_ENABLED",              new ControlBindingValue(false, typeof(bool), "", "",                   "Speed Sensitive",      CBVDisplayType.TOGGLE, "", "", null, iSortOrder++));
            ItemSettings.TryAdd("D_OVERLAY_SPEEDTHRESHOLD",       new ControlBindingValue(100, typeof(int),  "", "",                     "Speed Threshold",      CBVDisplayType.KPH, "", "", null, iSortOrder++));
            ItemSettings.TryAdd("D_OVERLAY_SPEEDTHRESHOLD_MAX",   new ControlBindingValue(300, typeof(int),  "", "",                     "Speed Threshold Max",  CBVDisplayType.KPH, "", "", null, iSortOrder++));
            ItemSettings.TryAdd("D_OVERLAY_WHEELANGLERANGE",      new ControlBindingValue(50,  typeof(int),  "", "",                     "Damper Effect Range",  CBVDisplayType.ANGLE, "", "", null, iSortOrder++));
            ItemSettings.TryAdd("D_OVERLAY_DAMPERSTRENGTH",       new ControlBindingValue(50, typeof(int),  "", "Damperverlay",          "Damper Effect Strength",  CBVDisplayType.REGULAR, "", "", null, iSortOrder++));

            ItemSettings.XmlAddElement("Damper", "ReverseDriving");
            ItemSettings.TryAdd("REV_DRIVING_ENABLED", new ControlBindingValue(false, typeof(bool), "", "", "Driving Reverse", CBVDisplayType.TOGGLE, "", "", null, iSortOrder++));
            ItemSettings.TryAdd("REV_DRIVING_DAMPERSTRENGTH", new ControlBindingValue(100, typeof(int), "", "", "Damper Effect Strength", CBVDisplayType.REGULAR, "", "", null, iSortOrder++));
            ItemSettings.TryAdd("REV_DRIVING_FADEININTENSITY", new ControlBindingValue(10, typeof(int), "", "", "Fade-in Intensity", CBVDisplayType.REGULAR, "", "", null, iSortOrder++));

            ItemSettings.TryAdd("REV_DRIVING_ENABLED",         new ControlBindingValue(false, typeof(bool), "", "", "Driving Reverse", CBVDisplayType.TOGGLE, "", "", null, iSortOrder++));
            ItemSettings.TryAdd("REV_DRIVING_DAMPERSTRENGTH",  new ControlBindingValue(100,  typeof(int),  "", "ReverseDriving",    "Damper Effect Strength", CBVDisplayType.REGULAR, "", "", null, iSortOrder++));
            ItemSettings.TryAdd("REV_DRIVING_FADEININTENSITY", new ControlBindingValue(10,  typeof(int),  "", "",                 "Fade-in Intensity", CBVDisplayType.REGULAR, "", "", null, iSortOrder++));

            // Seeds the version text from the application version; VelvalioVersion exposes and
            // notifies it.
            m_FanalabVersion = APP.APP_VERSION;

            // The field initializer already sets the same value, so this only restates the
            // starting state.
            m_IconTelemetryWarningVisibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Created once during type initialization; the views bind to this object.
        /// </summary>
        public static PCUiUserControlTabDynamicFfbMenu Instance = new PCUiUserControlTabDynamicFfbMenu();

        private string m_FanalabVersion;
        public string VelvalioVersion { 
            get { return m_FanalabVersion; }
            set
            {
                m_FanalabVersion = value;
                OnPropertyChanged("VelvalioVersion");
            }
        }

        private System.Windows.Visibility m_IconTelemetryWarningVisibility = System.Windows.Visibility.Hidden;
        public System.Windows.Visibility IconTelemetryWarningVisibility
        {
            get { return m_IconTelemetryWarningVisibility; }
            set
            {
                m_IconTelemetryWarningVisibility = value;
                OnPropertyChanged("IconTelemetryWarningVisibility");
            }
        }

        private System.Windows.Visibility m_TelemetryWarningVisibility = System.Windows.Visibility.Hidden;
        public System.Windows.Visibility TelemetryWarningVisibility
        {
            get { return m_TelemetryWarningVisibility; }
            set
            {
                m_TelemetryWarningVisibility = value;
                OnPropertyChanged("TelemetryWarningVisibility");
            }
        }

        /// <summary>
        /// Default text until other code assigns a different warning.
        /// </summary>
        private string m_TextblockWarning = "No wheel device detected";
        public string TextblockWarning
        {
            get { return m_TextblockWarning; }
            set
            {
                m_TextblockWarning = value;
                OnPropertyChanged("TextblockWarning");
            }
        }

        private bool m_IsDeviceDetected = false;
        public bool IsDeviceDetected
        {
            get => m_IsDeviceDetected;
            set
            {
                m_IsDeviceDetected = value;
                OnPropertyChanged("IsDeviceDetected");
            }
        }

        private bool m_DampingOverlayIsExpanded = false;
        /// <summary>
        /// Every assignment, even of the same value, saves application settings and notifies the
        /// view, so the expander state survives restarts.
        /// </summary>
        public bool DampingOverlayIsExpanded
        {
            get => m_DampingOverlayIsExpanded;
            set
            {
                m_DampingOverlayIsExpanded = value;

                Properties.Settings.Default.DampingOverlayIsExpanded = m_DampingOverlayIsExpanded;
                // Saving here rather than at exit keeps the state even if the application does not
                // close normally.
                Properties.Settings.Default.Save();

                OnPropertyChanged("DampingOverlayIsExpanded");
            }
        }

        private string m_DeviceName = "Not Available";
        public string DeviceName
        {
            get => m_DeviceName;
            set
            {
                m_DeviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }

        private bool m_IsTransducerSupported = false;
        public bool IsTransducerSupported
        {
            get => m_IsTransducerSupported;
            set
            {
                m_IsTransducerSupported = value;
                OnPropertyChanged("IsTransducerSupported");
            }
        }

        /// <summary>
        /// Starts at -1 until other code assigns a game support type.
        /// </summary>
        private short m_GameSupportType = -1;
        public short GameSupportType
        {
            get => m_GameSupportType;
            set
            {
                m_GameSupportType = value;
                OnPropertyChanged("GameSupportType");
            }
        }

        private bool m_IsCustomGameProfile = false;
        public bool IsCustomGameProfile
        {
            get => m_IsCustomGameProfile;
            set
            {
                m_IsCustomGameProfile = value;
                OnPropertyChanged("IsCustomGameProfile");
            }
        }

        /// <summary>
        /// The three support flags start true and stay so until other code reports otherwise.
        /// </summary>
        private bool m_IsSuspensionTravelSupported = true;
        public bool IsSuspensionTravelSupported
        {
            get => m_IsSuspensionTravelSupported;
            set
            {
                m_IsSuspensionTravelSupported = value;
                OnPropertyChanged("IsSuspensionTravelSupported");
            }
        }

        private bool m_IsABSSupported = true;
        public bool IsABSSupported
        {
            get => m_IsABSSupported;
            set
            {
                m_IsABSSupported = value;
                OnPropertyChanged("IsABSSupported");
            }
        }

        private bool m_IsTractionControlSupported = true;
        public bool IsTractionControlSupported
        {
            get => m_IsTractionControlSupported;
            set
            {
                m_IsTractionControlSupported = value;
                OnPropertyChanged("IsTractionControlSupported");
            }
        }

        private System.Windows.Input.ICommand m_CommandButtonDefaultClicked;
        /// <summary>
        /// The setter raises no change notification, so a command must be assigned before the view
        /// binds or the binding keeps the old value.
        /// </summary>
        public System.Windows.Input.ICommand CommandButtonDefaultClicked
        {
            get { return m_CommandButtonDefaultClicked; }
            set { m_CommandButtonDefaultClicked = value; }
        }

        /// <summary>
        /// Writing zero and then the saved value makes each threshold change twice, so anything
        /// reacting only to a changed value refreshes, for example after the speed unit changes,
        /// while the final value stays the same.
        /// </summary>
        public void SpeedUnitSetAndUpdate()
        {
            int iTmp = 0;
            // With a max of 300 the item goes 300, then 0, then 300; the threshold below follows
            // the same pattern, e.g. 100, 0, 100.
            iTmp = ItemSettings["D_OVERLAY_SPEEDTHRESHOLD_MAX"].IntValue;
            ItemSettings["D_OVERLAY_SPEEDTHRESHOLD_MAX"].IntValue = 0;
            ItemSettings["D_OVERLAY_SPEEDTHRESHOLD_MAX"].IntValue = iTmp;
            iTmp = ItemSettings["D_OVERLAY_SPEEDTHRESHOLD"].IntValue;
            ItemSettings["D_OVERLAY_SPEEDTHRESHOLD"].IntValue = 0;
            ItemSettings["D_OVERLAY_SPEEDTHRESHOLD"].IntValue = iTmp;
        }

        /// <summary>
        /// A null parameter resets every item, "D_OVERLAY" resets the whole damper section, and any
        /// other value resets by its string form.
        /// </summary>
        public void PrivateDefaultSet(Object param)
        {
            // App default
            if (param == null)
            {
                ItemSettings.DefaultValuesApply();
            }
            // Section default
            else if ("D_OVERLAY" == param.ToString())
            {
                // The section reset covers both the overlay and the reverse-driving groups, since
                // both sit under the Damper element.
                ItemSettings.DefaultValuesApply("D_OVERLAY");
                ItemSettings.DefaultValuesApply("REV_DRIVING");
            }
            // Item default
            else
            {
                // The string form is passed on as is, e.g. "D_OVERLAY_WHEELANGLERANGE" for a
                // single item.
                ItemSettings.DefaultValuesApply(param.ToString());
            }

            // Opens the expander after any reset so the changed values are visible; through the
            // setter this also saves the expanded state.
            DampingOverlayIsExpanded = true;
        }


        private System.Windows.Input.ICommand m_CommandButtonABSTestClicked;
        /// <summary>
        /// Like the default-button command, this raises no change notification when set.
        /// </summary>
        public System.Windows.Input.ICommand CommandButtonABSTestClicked
        {
            get { return m_CommandButtonABSTestClicked; }
            set { m_CommandButtonABSTestClicked = value; }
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
    }
}
