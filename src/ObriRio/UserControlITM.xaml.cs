/*
 * Hosts the ITM tab on its shared view model and limits a text box to numeric and control
 * characters.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EndorFanatecSdkDll;

namespace ObriRio
{
    public partial class UserControlTabITM : UserControl
    {
        public UserControlTabITM()
        {
            InitializeComponent();
            DataContext = PCUiUserControlTabITM.Instance;
        }

        private void TextBox_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {
            // Only the first character is checked, and setting Handled blocks it: "7" passes, "x"
            // is dropped.
            Char pressedChar = e.Text.ToCharArray().First();
            e.Handled = !(Char.IsNumber(pressedChar) || Char.IsControl(pressedChar));
        }
    }
}
