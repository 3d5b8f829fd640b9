/*
 * Code-behind for a backlight buttons dock panel whose constructor just loads its XAML content.
 */
using System.Windows.Controls;

namespace ObriRio
{
  public partial class UserControlDockPanelBacklightButtons : UserControl
  {
    public UserControlDockPanelBacklightButtons()
    {
      InitializeComponent();
    }
  }
}
