/*
 * Code-behind for a WPF user control. Its bindings resolve against a shared singleton view model,
 * it restores the sizes of two grid rows from application settings, and it applies a stored mode
 * flag that appends a suffix to the version text on seven tab view models. Dragging the splitter
 * saves the current row heights. Clicking the button flips the mode, rewrites all seven version
 * strings and saves the new flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ObriRio
{
    /// <summary>
    /// Logique d'interaction pour UserControlTabMainMenu.xaml
    /// </summary>
    public partial class UserControlTabMainMenu : UserControl
    {
        private bool MoMoMode = false;

        public UserControlTabMainMenu()
        {
            // This must run first, because SetGridSplitter reads GameBanner, which is created from
            // the XAML here.
            InitializeComponent();
            // The DataContext is the shared singleton instance, so the values SetMomoMode and
            // Button_Click write to it appear through this control's bindings.
            DataContext = PCUiUserControlTabMainMenu.Instance;
            SetGridSplitter();
            SetMomoMode();
        }

        /*** Private Functions ***/
        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Save Height
            Properties.Settings.Default.GameBannerHeight = GameBanner.RowDefinitions[0].ActualHeight;
            // Only rows 0 and 2 are stored. The row between them is left at whatever the XAML
            // gives it.
            Properties.Settings.Default.ActiveDevicesHeight = GameBanner.RowDefinitions[2].ActualHeight;
            // This flag tells SetGridSplitter on a later start that the stored heights are real
            // and not default values.
            Properties.Settings.Default.SeparatorHeightSet = true;
            // Without Save the values last only for the current session.
            Properties.Settings.Default.Save();
        }

        private void SetGridSplitter()
        {
            // If program was already launch before
            if (Properties.Settings.Default.SeparatorHeightSet)
            {
                var converter = new GridLengthConverter();
                var gameBannerHeight = Properties.Settings.Default.GameBannerHeight;
                var _activedevicesHeight = Properties.Settings.Default.ActiveDevicesHeight;
                // Saved pixel heights come back as star weights, so the rows keep their proportion
                // rather than their exact size. For example, stored heights of 300 and 100 give
                // rows 0 and 2 a 3:1 share of the space, even in a window of a different size.
                GameBanner.RowDefinitions[0].Height = new GridLength(gameBannerHeight, GridUnitType.Star);
                GameBanner.RowDefinitions[2].Height = new GridLength(_activedevicesHeight, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Reads the persisted flag and pushes the matching state into the view models. The suffix
        /// text here must match the text in Button_Click, or the label changes after the first
        /// toggle.
        /// </summary>
        private void SetMomoMode()
        {
            // Check if momomode is active
            if (Properties.Settings.Default.MomoMode)
            {
                PCUiUserControlTabMainMenu.Instance.MomoMode = true;
                PCUiUserControlTabMainMenu.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabTuningMenu.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabDynamicFfbMenu.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabVibration.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabLed.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabITM.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabSaveLoad.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
            }
            else
            {
                // The false branch also writes every value, so the singletons match the setting
                // even if they were changed before this control was built.
                PCUiUserControlTabMainMenu.Instance.MomoMode = false;
                PCUiUserControlTabMainMenu.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabTuningMenu.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabDynamicFfbMenu.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabVibration.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabLed.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabITM.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabSaveLoad.Instance.VelvalioVersion = APP.APP_VERSION;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The flag flips before the test below, so the branches act on the new value. For
            // example, false becomes true, the else branch appends the suffix and saves true.
            PCUiUserControlTabMainMenu.Instance.MomoMode = !PCUiUserControlTabMainMenu.Instance.MomoMode;

            if(PCUiUserControlTabMainMenu.Instance.MomoMode == false)
            {
                PCUiUserControlTabMainMenu.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabTuningMenu.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabDynamicFfbMenu.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabVibration.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabLed.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabITM.Instance.VelvalioVersion = APP.APP_VERSION;
                PCUiUserControlTabSaveLoad.Instance.VelvalioVersion = APP.APP_VERSION;

                // Set settings
                Properties.Settings.Default.MomoMode = false;
                // Saving here lets the next constructor call, through SetMomoMode, restore the
                // same mode.
                Properties.Settings.Default.Save();
            }
            else
            {
                PCUiUserControlTabMainMenu.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabTuningMenu.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabDynamicFfbMenu.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabVibration.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabLed.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabITM.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";
                PCUiUserControlTabSaveLoad.Instance.VelvalioVersion = APP.APP_VERSION + " - Momo Mode";

                // Set settings
                Properties.Settings.Default.MomoMode = true;
                Properties.Settings.Default.Save();
            }
        }
    }
}
