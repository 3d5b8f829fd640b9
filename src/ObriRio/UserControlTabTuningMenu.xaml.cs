using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlTabTuningMenu.xaml
    /// </summary>
    public partial class UserControlTabTuningMenu : UserControl
    {
        public UserControlTabTuningMenu()
        {
            InitializeComponent();
            this.DataContext = PCUiUserControlTabTuningMenu.Instance;

            // Each setter writes the restored value back to user settings and calls Save, so
            // restoring the three panels saves settings three times.
            SetExpanders();
        }
        private void SetExpanders()
        {
            PCUiUserControlTabTuningMenu.Instance.WheelBaseIsExpanded = Properties.Settings.Default.WheelBaseIsExpanded;
            PCUiUserControlTabTuningMenu.Instance.SteeringWheelIsExpanded = Properties.Settings.Default.SteeringWheelIsExpanded;
            PCUiUserControlTabTuningMenu.Instance.PedalIsExpanded = Properties.Settings.Default.PedalIsExpanded;
        }
    }
}
