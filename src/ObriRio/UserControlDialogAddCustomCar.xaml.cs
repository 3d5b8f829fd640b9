/*
 * Code-behind for a XAML resource dictionary that only loads its markup, together with a view
 * model holding a car id, a filtered id and a car name. Each setter stores its value and raises a
 * change notification with the property's name, and all three values start as empty strings.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace ObriRio
{
	public partial class UserControlDialogAddCustomCar : ResourceDictionary
	{
		public UserControlDialogAddCustomCar()
		{
			this.InitializeComponent();
		}
	}

	public class PCUserControlDialogAddCustomCar : PCUiModelBase
	{
		private PCUserControlDialogAddCustomCar()
		{
			CarId = "";
			CarIdFiltered = "";
			CarName = "";
		}

		/// <summary>
		/// Because the constructor is private, this shared instance is the only one, and it is
		/// created when the type is first initialised.
		/// </summary>
		public static PCUserControlDialogAddCustomCar Instance = new PCUserControlDialogAddCustomCar();

		//Property UI
		private string m_CarId;
		private string m_CarIdFiltered;
		private string m_CarName;

		public string CarId 
		{
			get { return m_CarId; }
			set { m_CarId = value; OnPropertyChanged("CarId"); }
		}

		public string CarIdFiltered
		{
			get { return m_CarIdFiltered; }
			set { m_CarIdFiltered = value; OnPropertyChanged("CarIdFiltered"); }
		}

		public string CarName
		{
			get { return m_CarName; }
			set { m_CarName = value; OnPropertyChanged("CarName"); }
		}
	}
}
