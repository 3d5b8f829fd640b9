/*
 * Code-behind for the LED flags dock panel user control. The constructor only calls
 * InitializeComponent, which builds the layout defined in the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Logique d'interaction pour UserControlDockPanelLedFlags.xaml
    /// </summary>
    public partial class UserControlDockPanelLedFlags : UserControl
    {
        public UserControlDockPanelLedFlags()
        {
            this.InitializeComponent();
        }

        
    }
}
