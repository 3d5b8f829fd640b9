/*
 * WPF user control code-behind; its constructor only loads the control's XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObriRio
{
	public partial class UserControlFlyoutTelemetryFeed : UserControl
	{
		public UserControlFlyoutTelemetryFeed()
		{
			InitializeComponent();
		}
	}
}
