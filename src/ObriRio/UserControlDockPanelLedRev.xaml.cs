/*
 * Code-behind for the LED rev dock panel user control. Its constructor only calls
 * InitializeComponent to build the layout from the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Logique d'interaction pour UserControlDockPanelLedRev.xaml
    /// </summary>
    public partial class UserControlDockPanelLedRev : UserControl
    {
        public UserControlDockPanelLedRev()
        {
            this.InitializeComponent();
        }
    }
}
