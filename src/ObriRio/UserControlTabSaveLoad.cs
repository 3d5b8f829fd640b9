/*
 * Code-behind for the save/load tab. It makes the shared PCUiUserControlTabSaveLoad instance its
 * DataContext and hands that instance the dialogs defined in the control's resources. It then
 * forwards list selections and key presses to that instance's commands. The profile-name box shows
 * "New Profile" as a placeholder, which is cleared on focus and put back when the box is left
 * empty.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlTabSaveLoad.xaml
    /// </summary>
    public partial class UserControlTabSaveLoad : UserControl
    {
        
        public UserControlTabSaveLoad()
        {

            // Must run before the lookups below, because the dialogs come from the resources that
            // the XAML loads.
            InitializeComponent();

            this.DataContext             = PCUiUserControlTabSaveLoad.Instance;

            PCUiUserControlTabSaveLoad.Instance.CustomDialogDeviceMismatch       = (MahApps.Metro.Controls.Dialogs.CustomDialog)this.Resources["DialogDeviceMismatchWarning"];
            PCUiUserControlTabSaveLoad.Instance.CustomDialogProfileAlreadyExists = (MahApps.Metro.Controls.Dialogs.CustomDialog)this.Resources["DialogProfileAlreadyExists"];
            PCUiUserControlTabSaveLoad.Instance.CustomDialogCarProfileRelation   = (MahApps.Metro.Controls.Dialogs.CustomDialog)this.Resources["DialogCarProfileRelation"];
            PCUiUserControlTabSaveLoad.Instance.CustomDialogProfileInUse         = (MahApps.Metro.Controls.Dialogs.CustomDialog)this.Resources["DialogProfileInUse"];
            PCUiUserControlTabSaveLoad.Instance.CustomDialogProfileAddCustom     = (MahApps.Metro.Controls.Dialogs.CustomDialog)this.Resources["DialogProfileAddCustom"];


            return;

        }


        /// <summary>
        /// Only the exact placeholder text is cleared, so a name the user has typed stays when the
        /// box gets focus again.
        /// </summary>
        private void TextBoxDefaultProfileName_GotFocus(object sender, RoutedEventArgs e)
        {
            if (true == string.Equals(TextBoxDefaultProfileName.Text, "New Profile"))
            {
                TextBoxDefaultProfileName.Text = string.Empty;
            }
        }

        /// <summary>
        /// Only a fully empty box gets the placeholder back. A box holding only spaces keeps its
        /// text.
        /// </summary>
        private void TextBoxDefaultProfileName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (true == string.Equals(TextBoxDefaultProfileName.Text, ""))
            {
                TextBoxDefaultProfileName.Text = "New Profile";
            }
        }

        /// <summary>
        /// Enter saves from the name box. The null check skips the save when the command has not
        /// been set.
        /// </summary>
        private void TextBoxDefaultProfileName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
            
                if (null != PCUiUserControlTabSaveLoad.Instance.CommandSave)
                {
                    PCUiUserControlTabSaveLoad.Instance.CommandSave.Execute(null);
                }
            }
        }

        /// <summary>
        /// A rebuilt game list drops the selection, and separators carry no game ids, so the game
        /// commands run only when a game row is selected.
        /// </summary>
        private void ListBoxGames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PCUiUserControlListboxGames.GameListItem Game = ListBoxGames.SelectedItem as PCUiUserControlListboxGames.GameListItem;
            if (Game == null || Game.IsSeparator || Game.IsAddGameButton)
                return;
            PCUiUserControlTabSaveLoad.Instance.CommandGameSelectionChanged.Execute(null);
            // The window selects its first game before PCViewModelSaveLoad.Initialize has handed
            // the telemetry data over, so only a shown page tells the telemetry part.
            if (IsLoaded)
            {
                PCUiUserControlTabSaveLoad.Instance.CommandGameSelectionChangedTelemetry.Execute(null);
            }
        }

        /// <summary>
        /// The profile and car commands read the whole selection as an IList.
        /// </summary>
        private void ListBoxProfiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PCUiUserControlTabSaveLoad.Instance.CommandProfileSelectionChanged.Execute(ListBoxProfiles.SelectedItems);
        }

        private void ListBoxCar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PCUiUserControlTabSaveLoad.Instance.CommandCarsSelectionChanged.Execute(ListBoxCar.SelectedItems);
        }

        /// <summary>
        /// Delete in a list runs the delete command with a null parameter, so this handler passes
        /// it no items.
        /// </summary>
        private void ListBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (null != PCUiUserControlTabSaveLoad.Instance.CommandDelete)
                {
                    PCUiUserControlTabSaveLoad.Instance.CommandDelete.Execute(null);
                }
            }
        }
        
    }
}
