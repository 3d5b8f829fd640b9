/*
 * Builds the XAML-defined control and points its data bindings at the object from
 * PCUiUserControlTabLed.Instance.
 */
#region

using System.Windows.Controls;

#endregion

namespace ObriRio
{
	/// <summary>
	///     Logique d'interaction pour UserControlTabLed.xaml
	/// </summary>
	public partial class UserControlTabLed : UserControl
	{
		public UserControlTabLed()
		{
			InitializeComponent();
			// Bindings declared in the XAML resolve against this object.
			DataContext = PCUiUserControlTabLed.Instance;
		}
	}
}
