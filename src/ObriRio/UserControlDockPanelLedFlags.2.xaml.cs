/*
 * WPF user control code-behind whose constructor only calls InitializeComponent to load the
 * XAML-declared layout; nothing else is added.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Timers;

namespace ObriRio
{
    public partial class UserControlDockPanelLedFlags : System.Windows.Controls.UserControl
    {

        public UserControlDockPanelLedFlags()
        {
            InitializeComponent();
        }
    }
}
