/*
 * WPF user control whose XAML bindings resolve against the static PCUiUserControlTabLed.Instance.
 */
using System.Windows.Controls;

namespace ObriRio
{
    public partial class UserControlTabLed : UserControl
    {
        public UserControlTabLed()
        {
            InitializeComponent();
            this.DataContext = PCUiUserControlTabLed.Instance;
        }
    }
}
