/*
 * WPF user control whose constructor only calls InitializeComponent, creating the elements its
 * XAML declares; it adds no logic or state.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Timers;

namespace ObriRio
{
    public partial class UserControlDockPanelLedThreeDigit : System.Windows.Controls.UserControl
    {
        public UserControlDockPanelLedThreeDigit()
        {
            InitializeComponent();
        }
    }
}
