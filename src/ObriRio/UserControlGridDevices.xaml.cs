using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using MahApps.Metro.Controls;

namespace ObriRio
{
    public partial class UserControlGridDevices : UserControl
    {
        public UserControlGridDevices()
        {
            InitializeComponent();
            // Every instance of this control binds to the same singleton. Each tab's
            // Content="{Binding}" passes it into that tab's DataTemplate.
            DataContext = PCUiUserControlGridDevices.Instance;
            PCUiUserControlGridDevices.Instance.PropertyChanged += GridDevices_PropertyChanged;
        }

        /// <summary>
        /// The alternate rim and pedal choices rename items of the same list and raise its name.
        /// The items raise no change of their own, so the tab headers and the selected tab's names
        /// are read again here; the selection is left as it is.
        /// </summary>
        private void GridDevices_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DependencyObject Tabs = e.PropertyName == "DeviceWheelBaseAndComponentList" ? TabControlWheelDevices :
                                    e.PropertyName == "DevicePedalList" ? TabControlPedalDevices : null;
            if (Tabs != null)
                Dispatcher.BeginInvoke(new Action(() => TextBindingsUpdate(Tabs)));
        }

        private static void TextBindingsUpdate(DependencyObject Parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(Parent); i++)
            {
                DependencyObject Child = VisualTreeHelper.GetChild(Parent, i);
                BindingOperations.GetBindingExpression(Child, TextBlock.TextProperty)?.UpdateTarget();
                TextBindingsUpdate(Child);
            }
        }

        /// <summary>
        /// Runs the selection command only when the user moves from one device tab to another.
        /// Adding, removing or replacing a device also moves the selection, from or to nothing;
        /// the device thread sets the active device itself then.
        /// </summary>
        private void Tab_Control_Wheel_Devices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0 && e.AddedItems.Count > 0)
                PCUiUserControlGridDevices.Instance.CommandTabSelectionChangedWheel.Execute(null);
        }

        private void Tab_Control_Pedal_Devices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0 && e.AddedItems.Count > 0)
                PCUiUserControlGridDevices.Instance.CommandTabSelectionChangedPedal.Execute(null);
        }

        /// <summary>
        /// The XAML wires these handlers by name from Click attributes inside the tab templates, so
        /// renaming one here breaks the XAML.
        /// </summary>
        private void Button_Click_Pedal_Select(object sender, RoutedEventArgs e)
        {
            PCUiUserControlGridDevices.Instance.WheelPedalShowDialogSelection();
        }

        private void USB_Pedal_Select_Click(object sender, RoutedEventArgs e)
        {
            PCUiUserControlGridDevices.Instance.UsbPedalShowDialogSelection();
        }

        /// <summary>
        /// Each wheel tab calls its own dialog method, so a new rim needs both a tab and a handler.
        /// </summary>
        private void Button_Click_RFormulaV2_Picture_Select(object sender, RoutedEventArgs e)
        {
            PCUiUserControlGridDevices.Instance.WheelRimFormV2ShowDialogSelection();
        }

        private void Button_Click_RFormulaV1_Picture_Select(object sender, RoutedEventArgs e)
        {
            PCUiUserControlGridDevices.Instance.WheelRimFormV1ShowDialogSelection();
        }

        private void Button_Click_CSLRP1X_Picture_Select(object sender, RoutedEventArgs e)
        {
            PCUiUserControlGridDevices.Instance.WheelRimCSLP1XShowDialogSelection();
        }

        private void Button_Click_CSLRP1PS4_Picture_Select(object sender, RoutedEventArgs e)
        {
            PCUiUserControlGridDevices.Instance.WheelRimCSLP1PS4ShowDialogSelection();
        }

        private void Button_Click_CSUHV2_Picture_Select(object sender, RoutedEventArgs e)
        {
            PCUiUserControlGridDevices.Instance.WheelRimCSUHV2ShowDialogSelection();
        }

        private void Button_Click_CSLUHUBX_Picture_Select(object sender, RoutedEventArgs e)
        {
            PCUiUserControlGridDevices.Instance.WheelRimCSLUHUBXShowDialogSelection();
        }
    }
}
