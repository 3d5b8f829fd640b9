using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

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

        /// <summary>
        /// A row's text box wrote its value: runs that row's command with it. Rows the view model
        /// gives no command send the whole menu through SEN's, which builds it from every row.
        /// </summary>
        private void ItemSettings_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            ControlBindingValue Row = (ControlBindingValue)((FrameworkElement)e.TargetObject).DataContext;
            (Row.Command ?? PCUiUserControlTabTuningMenu.ItemSettings["SEN"].Command)?.Execute(Row.IntValue);
        }
    }
}
