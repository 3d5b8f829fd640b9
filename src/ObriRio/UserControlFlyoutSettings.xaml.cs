using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlFlyoutSettings.xaml
    /// </summary>
    public partial class UserControlFlyoutSettings : UserControl
    {
        /// <summary>
        /// Only loads the XAML. No DataContext is assigned here.
        /// </summary>
        public UserControlFlyoutSettings()
        {
            InitializeComponent();
        }
    }
}
