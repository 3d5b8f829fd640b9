/*
 * Builds the dynamic force-feedback settings tab. A static container holds the damper-overlay and
 * reverse-driving settings, which the view model's constructor registers under the element tree
 * DynamicFFB > Damper > DamperOverlay / ReverseDriving. The user control uses the single static
 * view model instance as its DataContext. That instance's properties raise change notifications
 * for device and game-support state, and its default-button command resets groups of settings.
 * SpeedUnitSetAndUpdate rewrites the two speed thresholds so that code reacting to changes in
 * their values runs again.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using EndorFanatecSdkDll;

namespace ObriRio
{
    public partial class UserControlTabDynamicFfbMenu : UserControl
    {
        public UserControlTabDynamicFfbMenu()
        {
            InitializeComponent();
            // Every instance of the tab shares the same static view model, so all copies show and
            // edit the same settings.
            DataContext = PCUiUserControlTabDynamicFfbMenu.Instance;
        }
    }

    public class PCUiUserControlTabDynamicFfbMenu : PCUiModelBase
    {
        /// <summary>
        /// This container is shared by all instances. It is declared before Instance because static
        /// initializers run in textual order, so it already exists when Instance's constructor
        /// fills it.
        /// </summary>
        public static PCControlBindingValueContainer ItemSettings = new PCControlBindingValueContainer("DynamicFFB");
        /// <summary>
        /// Created during type initialization, which runs the constructor below once to register
        /// the settings.
        /// </summary>
        public static PCUiUserControlTabDynamicFfbMenu Instance = new PCUiUserControlTabDynamicFfbMenu();

        public PCUiUserControlTabDynamicFfbMenu()
        {
            // Parent elements are added before the entries that name them: Damper under DynamicFFB
            // here, then DamperOverlay and ReverseDriving under Damper.
            ItemSettings.XmlAddElement("DynamicFFB", "Damper");

            // Post-incremented once per TryAdd call, giving the overlay entries positions 0 to 4
            // and the first reverse-driving entries positions 5 to 7.
            Int32 sortIndex = 0;
            ItemSettings.XmlAddElement("Damper", "DamperOverlay");
            // Each entry passes its default value and type, an element name, the parent element
            // added above, a display label, a display type, a registry key path and value name,
            // and its sort position. The first string is the key the rest of the code uses to
            // index ItemSettings.
            ItemSettings.TryAdd("D_OVERLAY_ENABLED",            new ControlBindingValue(false, typeof(bool), "Enabled",              "DamperOverlay", "Speed Sensitive", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "OscltnDamperEnabled", null, sortIndex++)); // default false
            ItemSettings.TryAdd("D_OVERLAY_SPEEDTHRESHOLD",     new ControlBindingValue(100,   typeof(int),  "SpeedThreshold",      "DamperOverlay", "Speed Threshold", CBVDisplayType.KPH, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "OscltnSpeedThreshold", null, sortIndex++));     // default 100 (unit is kph).
            ItemSettings.TryAdd("D_OVERLAY_SPEEDTHRESHOLD_MAX", new ControlBindingValue(300,   typeof(int),  "SpeedThresholdMax",   "DamperOverlay", "Speed Threshold Max", CBVDisplayType.KPH, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "OscltnSpeedThresholdMax", null, sortIndex++)); // default 300 (unit is kph).
            ItemSettings.TryAdd("D_OVERLAY_WHEELANGLERANGE",    new ControlBindingValue(50,    typeof(int),  "WheelAngleRange",     "DamperOverlay", "Damper Effect Range", CBVDisplayType.ANGLE, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "OscltnWheelAngle", null, sortIndex++));  // default 50
            ItemSettings.TryAdd("D_OVERLAY_DAMPERSTRENGTH",     new ControlBindingValue(50,    typeof(int),  "DamperStrength",      "DamperOverlay", "Damper Effect Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "OscltnDamperStrength", null, sortIndex++));  // default 50

            ItemSettings.XmlAddElement("Damper", "ReverseDriving");
            ItemSettings.TryAdd("REV_DRIVING_ENABLED",          new ControlBindingValue(false, typeof(bool), "Enabled", "ReverseDriving", "Driving Reverse", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "ReverseDamperEnabled", null, sortIndex++));
            ItemSettings.TryAdd("REV_DRIVING_DAMPERSTRENGTH",   new ControlBindingValue(100,   typeof(int), "DamperStrength",  "ReverseDriving", "Damper Effect Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "ReverseDamperStrength", null, sortIndex++));
            ItemSettings.TryAdd("REV_DRIVING_FADEININTENSITY",  new ControlBindingValue(10,    typeof(int), "FadeInIntensity", "ReverseDriving", "Fade-in Intensity", CBVDisplayType.REGULAR, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "ReverseDamperFadeInIntensity", null, sortIndex++));

            ItemSettings.TryAdd("REV_DRIVING_ENABLED",          new ControlBindingValue(false, typeof(bool), "Enabled", "ReverseDriving", "Driving Reverse", CBVDisplayType.TOGGLE, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "ReverseDamperEnabled", null, sortIndex++));
            ItemSettings.TryAdd("REV_DRIVING_DAMPERSTRENGTH",   new ControlBindingValue(100,   typeof(int), "DamperStrength",  "ReverseDriving", "Damper Effect Strength", CBVDisplayType.REGULAR, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "ReverseDamperStrength", null, sortIndex++));
            ItemSettings.TryAdd("REV_DRIVING_FADEININTENSITY",  new ControlBindingValue(10,    typeof(int), "FadeInIntensity", "ReverseDriving", "Fade-in Intensity", CBVDisplayType.REGULAR, "SOFTWARE\\Endor\\PodiumSuite\\DynamicFfb", "ReverseDamperFadeInIntensity", null, sortIndex++));
        }

        private bool m_IsDeviceDetected = false;
        /// <summary>
        /// Each setter stores the value and raises PropertyChanged with the property's own name on
        /// every assignment, even when the value is unchanged. The string must match the property
        /// name for bindings to refresh.
        /// </summary>
        public bool IsDeviceDetected
        {
            get { return m_IsDeviceDetected; }
            set
            {
                m_IsDeviceDetected = value;
                OnPropertyChanged("IsDeviceDetected");
            }
        }

        private bool m_IsTransducerSupported = false;
        public bool IsTransducerSupported
        {
            get { return m_IsTransducerSupported; }
            set
            {
                m_IsTransducerSupported = value;
                OnPropertyChanged("IsTransducerSupported");
            }
        }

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

        private String m_DeviceName = "Not Available";
        public String DeviceName
        {
            get { return m_DeviceName; }
            set
            {
                m_DeviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }

        /// <summary>
        /// Stays -1 until a caller sets a support type.
        /// </summary>
        private Int16 m_GameSupportType = -1;
        public Int16 GameSupportType
        {
            get { return m_GameSupportType; }
            set
            {
                m_GameSupportType = value;
                OnPropertyChanged("GameSupportType");
            }
        }

        private bool m_IsCustomGameProfile = false;
        public Boolean IsCustomGameProfile
        {
            get { return m_IsCustomGameProfile; }
            set
            {
                m_IsCustomGameProfile = value;
                OnPropertyChanged("IsCustomGameProfile");
            }
        }

        /// <summary>
        /// The three support flags start true, so the related settings count as supported until a
        /// caller clears them.
        /// </summary>
        private bool m_IsSuspensionTravelSupported = true;
        public Boolean IsSuspensionTravelSupported
        {
            get { return m_IsSuspensionTravelSupported; }
            set
            {
                m_IsSuspensionTravelSupported = value;
                OnPropertyChanged("IsSuspensionTravelSupported");
            }
        }

        private bool m_IsABSSupported = true;
        public Boolean IsABSSupported
        {
            get { return m_IsABSSupported; }
            set
            {
                m_IsABSSupported = value;
                OnPropertyChanged("IsABSSupported");
            }
        }

        private bool m_IsTractionControlSupported = true;
        public Boolean IsTractionControlSupported
        {
            get { return m_IsTractionControlSupported; }
            set
            {
                m_IsTractionControlSupported = value;
                OnPropertyChanged("IsTractionControlSupported");
            }
        }

        private System.Windows.Input.ICommand m_CommandButtonDefaultClicked;
        public System.Windows.Input.ICommand CommandButtonDefaultClicked
        {
            get
            {
                if (m_CommandButtonDefaultClicked == null)
                {
                    // Created once, on first read. Its canExecute always returns true, and the
                    // button's command parameter is handed to PrivateDefaultSet.
                    m_CommandButtonDefaultClicked = new PCUiCommandRelay(param => { PrivateDefaultSet(param); }, param => true);
                }

                return m_CommandButtonDefaultClicked;
            }
        }


        public void SpeedUnitSetAndUpdate()
        {
            Int32 oldIntValue = 0;

            // Writing 0 and then the saved value leaves each threshold as it was (for example 100,
            // then 0, then 100). It does make IntValue change twice, so a setter that only acts on
            // a differing value still runs.
            oldIntValue = ItemSettings["D_OVERLAY_SPEEDTHRESHOLD_MAX"].IntValue;
            ItemSettings["D_OVERLAY_SPEEDTHRESHOLD_MAX"].IntValue = 0;
            ItemSettings["D_OVERLAY_SPEEDTHRESHOLD_MAX"].IntValue = oldIntValue;

            oldIntValue = ItemSettings["D_OVERLAY_SPEEDTHRESHOLD"].IntValue;
            ItemSettings["D_OVERLAY_SPEEDTHRESHOLD"].IntValue = 0;
            ItemSettings["D_OVERLAY_SPEEDTHRESHOLD"].IntValue = oldIntValue;
        }

        public void PrivateDefaultSet(object param)
        {
            // A null parameter resets every setting in the container.
            if (param == null)
            {
                ItemSettings.DefaultValuesApply();
                return;
            }

            // "D_OVERLAY" resets both groups under Damper, the overlay and the reverse-driving
            // settings, from one button. Any other string, such as "REV_DRIVING", is passed
            // through and resets only that set.
            if ("D_OVERLAY" == param.ToString())
            {
                ItemSettings.DefaultValuesApply("D_OVERLAY");
                ItemSettings.DefaultValuesApply("REV_DRIVING");
            }
            else
            {
                ItemSettings.DefaultValuesApply(param.ToString());
            }
        }
        private System.Windows.Input.ICommand m_CommandButtonABSTestClicked;
        /// <summary>
        /// Unlike the other properties, setting this raises no change notification. A binding
        /// therefore picks up only a value that was assigned before the binding read it.
        /// </summary>
        public System.Windows.Input.ICommand CommandButtonABSTestClicked
        {
            get
            {
                return m_CommandButtonABSTestClicked;
            }
            set
            {
                m_CommandButtonABSTestClicked = value;
            }
        }

        private string m_TextLoadedDeviceWheelSetting;
        public string TextLoadedDeviceWheelSetting
        {
            get
            {
                return m_TextLoadedDeviceWheelSetting;
            }
            set
            {
                m_TextLoadedDeviceWheelSetting = value;
                // Notifies on every set, like the other notifying properties.
                OnPropertyChanged("TextLoadedDeviceWheelSetting");
            }
        }
    }



}
