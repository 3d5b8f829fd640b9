/*
 * Code-behind for the vibration tab. It binds the view to the shared
 * PCUiUserControlTabVibration.Instance and then copies three saved expander states from
 * application settings into that view model.
 */
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlTabVibration.xaml
    /// </summary>
    public partial class UserControlTabVibration : UserControl
    {
        public UserControlTabVibration()
        {
            InitializeComponent();
            this.DataContext = PCUiUserControlTabVibration.Instance;

            SetExpanders();
        }
        /// <summary>
        /// This runs after DataContext is set, so the bound expanders pick up the restored states
        /// through the view model's properties.
        /// </summary>
        private void SetExpanders()
        {
            PCUiUserControlTabVibration.Instance.VibrationSteeringWheelIsExpanded = Properties.Settings.Default.VibrationSteeringWheelIsExpanded;
            PCUiUserControlTabVibration.Instance.VibrationPedalBrakeIsExpanded = Properties.Settings.Default.VibrationPedalBrakeIsExpanded;
            PCUiUserControlTabVibration.Instance.VibrationPedalThrottleIsExpanded = Properties.Settings.Default.VibrationPedalThrottleIsExpanded;
        }
    }
}
