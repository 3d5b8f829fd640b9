using System.Windows;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Logique d'interaction pour UserControlListboxGames.xaml
    /// </summary>
    public partial class UserControlListboxGames : UserControl
    {
        public UserControlListboxGames()
		{
			InitializeComponent();
        }

        /// <summary>
        /// Runs on every resize; e.g. ActualWidth 500 gives (500 - 40) / 2 = 230. Widths under 40
        /// give a negative value.
        /// </summary>
        void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {	
			// Width of scrollbar + padding + text box 
			int totalScrollbarExtraSize = 40;

			// 2 columns as a result
			int divider = 2; 

			// Calcute the final width
			PCUiUserControlListboxGames.Instance.ListboxGamesHeight = (ScrollViewerGameList.ActualWidth - totalScrollbarExtraSize) / divider;
        }        
    }
}
