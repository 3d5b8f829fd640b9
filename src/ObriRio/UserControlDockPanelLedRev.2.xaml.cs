/*
 * Code-behind for a WPF user control; the constructor just runs InitializeComponent, building the
 * elements declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Timers;

namespace ObriRio
{
    public partial class UserControlDockPanelLedRev : System.Windows.Controls.UserControl
    {

        public UserControlDockPanelLedRev()
        {
            InitializeComponent();
        }


    }

}
