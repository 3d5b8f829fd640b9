/*
 * Code-behind for a tab that binds to a shared static model and filters typed text so only digits
 * and control characters reach its text boxes.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;


namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlTabITM.xaml
    /// </summary>
    public partial class UserControlTabITM : UserControl
    {
        public UserControlTabITM()
        {
            InitializeComponent();
            DataContext = PCUiUserControlTabITM.Instance;
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var text = Convert.ToChar(e.Text.ToCharArray().First());
            // Only the first character is checked, and Char.IsNumber also accepts other Unicode
            // numerals such as fraction signs.
            e.Handled = !Char.IsNumber(text) && !Char.IsControl(text);
        }
    }
}
