/*
 * WPF view whose data context is the shared PCUiUserControlTabSaveLoadPreview instance, assigned
 * before its XAML content loads.
 */
using System.Windows.Controls;

namespace ObriRio
{
    public partial class UserControlTabSaveLoadPreview : UserControl
    {
        public UserControlTabSaveLoadPreview()
        {
            this.DataContext = PCUiUserControlTabSaveLoadPreview.Instance;
            InitializeComponent();
        }
    }
}
