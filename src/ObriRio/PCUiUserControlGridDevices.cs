using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using static EndorFanatecSdkDll.EndorFanatecSdkLibAdaptor;

namespace ObriRio
{
    public class PCUiUserControlGridDevices : PCUiModelBase
    {
        public MahApps.Metro.Controls.MetroAnimatedTabControl tabControl1;

        private ObservableCollection<DeviceWheelBaseAndComponentItem> m_DeviceWheelBaseAndComponentList;
        private ObservableCollection<DeviceAccessoryItem> m_DevicePedalList;
        private ObservableCollection<DeviceAccessoryItem> m_DeviceShifterList;
        private ObservableCollection<DeviceAccessoryItem> m_DeviceHandbrakeList;
        public static PCUiUserControlGridDevices Instance = new PCUiUserControlGridDevices();
        private DeviceAccessoryItem m_TabSelectedItemPedal;
        private DeviceAccessoryItem m_TabSelectedItemShifter;
        private DeviceAccessoryItem m_TabSelectedItemHandbrake;
        private DeviceWheelBaseAndComponentItem m_TabSelectedItemWheel;
        private ICommand m_TabSelectionChangedWheel;
        private ICommand m_TabSelectionChangedPedal;
        private ICommand m_OpenControlPanel;
        private Visibility m_IsDeviceArrowVisible = Visibility.Collapsed;

        private ICommand m_WheelPedalSelected;
        private ICommand m_UsbPedalSelected;

        private Visibility m_RadioButtonWheelPedalVisibility;
        private Visibility m_RadioButtonUsbPedalVisibility;
        private bool m_RadioButtonWheelPedalSelected;
        private bool m_RadioButtonUsbPedalSelected;

        private bool m_DeviceWheelBaseFound;
        private bool m_DevicePedalsFound;
        private bool m_DeviceUsbPedalsFound;
        private bool m_DeviceNotFoundVisible = true;

        private PCUiUserControlGridDevices()
        {
            DeviceWheelBaseAndComponentList = new ObservableCollection<DeviceWheelBaseAndComponentItem>();
            DevicePedalList = new ObservableCollection<DeviceAccessoryItem>();
            DeviceShifterList = new ObservableCollection<DeviceAccessoryItem>();
            DeviceHandbrakeList = new ObservableCollection<DeviceAccessoryItem>();
        }

        public ObservableCollection<DeviceWheelBaseAndComponentItem> DeviceWheelBaseAndComponentList
        {
            get { return m_DeviceWheelBaseAndComponentList; }
            set
            {
                m_DeviceWheelBaseAndComponentList = value;
                OnPropertyChanged("DeviceWheelBaseAndComponentList");
            }
        }

        public ObservableCollection<DeviceAccessoryItem> DevicePedalList
        {
            get { return m_DevicePedalList; }
            set
            {
                m_DevicePedalList = value;
                OnPropertyChanged("DevicePedalList");
            }
        }

        public ObservableCollection<DeviceAccessoryItem> DeviceShifterList
        {
            get { return m_DeviceShifterList; }
            set
            {
                m_DeviceShifterList = value;
                OnPropertyChanged("DeviceShifterList");
            }
        }

        public ObservableCollection<DeviceAccessoryItem> DeviceHandbrakeList
        {
            get { return m_DeviceHandbrakeList; }
            set
            {
                m_DeviceHandbrakeList = value;
                OnPropertyChanged("DeviceHandbrakeList");
            }
        }

        public DeviceAccessoryItem TabSelectedItemPedal
        {
            get { return m_TabSelectedItemPedal; }
            set
            {
                m_TabSelectedItemPedal = value;
                OnPropertyChanged("TabSelectedItemPedal");
            }
        }

        public DeviceAccessoryItem TabSelectedItemShifter
        {
            get { return m_TabSelectedItemShifter; }
            set
            {
                m_TabSelectedItemShifter = value;
                OnPropertyChanged("TabSelectedItemShifter");
            }
        }

        public DeviceAccessoryItem TabSelectedItemHanbrake
        {
            get { return m_TabSelectedItemHandbrake; }
            set
            {
                m_TabSelectedItemHandbrake = value;
                OnPropertyChanged("TabSelectedItemHanbrake");
            }
        }

        public DeviceWheelBaseAndComponentItem TabSelectedItemWheel
        {
            get { return m_TabSelectedItemWheel; }
            set
            {
                m_TabSelectedItemWheel = value;
                OnPropertyChanged("TabSelectedItemWheel");
            }
        }

        public ICommand CommandTabSelectionChangedWheel
        {
            get
            {
                return m_TabSelectionChangedWheel;
            }

            set
            {
                m_TabSelectionChangedWheel = value;
            }
        }

        public ICommand CommandTabSelectionChangedPedal
        {
            get
            {
                return m_TabSelectionChangedPedal;
            }

            set
            {
                m_TabSelectionChangedPedal = value;
            }
        }

        public ICommand OpenControlPanel
        {
            get
            {
                if (m_OpenControlPanel == null)
                    m_OpenControlPanel = new PCUiCommandRelay(param => this.PrivateOpenControlPanel(param),
                        param => { return true; });

                return m_OpenControlPanel;
            }
        }

        public Visibility IsDeviceArrowVisible
        {
            get { return m_IsDeviceArrowVisible; }
            set
            {
                m_IsDeviceArrowVisible = value;
                OnPropertyChanged("IsDeviceArrowVisible");
            }
        }

        public int TabSelectedIndexWheel { get; set; }

        public int TabSelectedIndexPedal { get; set; }
        
        public int TabSelectedIndexShifter { get; set; }
     
        public int TabSelectedIndexHandbrake { get; set; }


        public ICommand CommandRadioButtonWheelPedalSelected
        {
            get
            {
                return m_WheelPedalSelected;
            }

            set
            {
                m_WheelPedalSelected = value;
            }
        }

        public ICommand CommandRadioButtonUsbPedalSelected
        {
            get
            {
                return m_UsbPedalSelected;
            }

            set
            {
                m_UsbPedalSelected = value;
            }
        }

        public Visibility RadioButtonWheelPedalVisibility
        {
            get { return m_RadioButtonWheelPedalVisibility; }
            set
            {
                m_RadioButtonWheelPedalVisibility = value;
                OnPropertyChanged("RadioButtonWheelPedalVisibility");
            }
        }

        public Visibility RadioButtonUsbPedalVisibility
        {
            get { return m_RadioButtonUsbPedalVisibility; }
            set
            {
                m_RadioButtonUsbPedalVisibility = value;
                OnPropertyChanged("RadioButtonUsbPedalVisibility");
            }
        }

        public bool RadioButtonWheelPedalSelected
        {
            get { return m_RadioButtonWheelPedalSelected; }
            set
            {
                m_RadioButtonWheelPedalSelected = value;
                OnPropertyChanged("RadioButtonWheelPedalSelected");
            }
        }

        public bool RadioButtonUsbPedalSelected
        {
            get { return m_RadioButtonUsbPedalSelected; }
            set
            {
                m_RadioButtonUsbPedalSelected = value;
                OnPropertyChanged("RadioButtonUsbPedalSelected");
            }
        }

        public bool DeviceNotFoundVisible
        {
            get { return m_DeviceNotFoundVisible; }
            set
            {
                m_DeviceNotFoundVisible = value;
                OnPropertyChanged("DeviceNotFoundVisible");
            }
        }

        public bool DeviceWheelBaseFound
        {
            get { return m_DeviceWheelBaseFound; }
            set
            {
                m_DeviceWheelBaseFound = value;
                OnPropertyChanged("DeviceWheelBaseFound");
            }
        }

        public bool DevicePedalsFound
        {
            get { return m_DevicePedalsFound; }
            set
            {
                m_DevicePedalsFound = value;
                OnPropertyChanged("DevicePedalsFound");
            }
        }

        public bool DeviceUsbPedalsFound
        {
            get { return m_DeviceUsbPedalsFound; }
            set
            {
                m_DeviceUsbPedalsFound = value;
                OnPropertyChanged("DeviceUsbPedalsFound");
            }
        }

        private void PrivateOpenControlPanel(object Param)
        {
            Process FanaLabApp = new Process();
            FanaLabApp.StartInfo.FileName = @"C:\Program Files\Fanatec\Fanatec Wheel\UI\FanatecControlPanel.exe";
            try
            {
                FanaLabApp.Start();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // The control panel is not installed at this path.
            }
        }

        public void WheelBaseAndComponentsReplace(int Index, string DeviceName, EndorFanatecSdkDll.EfsdDeviceWheelProperties Properties)
        {
            DeviceWheelBaseAndComponentItem DeviceWheel = PrivateWheelBaseAndComponentCreate(DeviceName, Properties);

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (DeviceWheelBaseAndComponentList.Count > 0)
                {
                    int ReplaceIndex = (Index < 0) ? 0 : Index;
                    
                    DeviceWheelBaseAndComponentList[ReplaceIndex] = DeviceWheel;

                    OnPropertyChanged("DeviceWheelBaseAndComponentList");
                }
            }));
        }

        public void WheelBaseAndComponentsAdd(string DeviceName, EndorFanatecSdkDll.EfsdDeviceWheelProperties Properties)
        {
            DeviceWheelBaseAndComponentItem DeviceWheel = PrivateWheelBaseAndComponentCreate(DeviceName, Properties);

            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                DeviceWheelBaseAndComponentList.Add(DeviceWheel);

                OnPropertyChanged("DeviceWheelBaseAndComponentList");

                IsDeviceArrowVisible = (DeviceWheelBaseAndComponentList.Count > 1) ? Visibility.Visible : Visibility.Collapsed;
            }));

            DeviceWheelBaseFound = true;
            DeviceNotFoundVisible = false;
        }

        public void WheelBaseAndComponentsRemove(string DeviceName)
        {
            foreach (var DeviceWheelItem in DeviceWheelBaseAndComponentList)
            {
                if (DeviceName == DeviceWheelItem.DeviceName)
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                    {
                        DeviceWheelBaseAndComponentList.Remove(DeviceWheelItem);

                        IsDeviceArrowVisible = (DeviceWheelBaseAndComponentList.Count > 1) ? Visibility.Visible : Visibility.Collapsed;
                    }));

                    break;
                }
            }

            DeviceWheelBaseFound = false;

            if (DeviceWheelBaseFound == false && DeviceUsbPedalsFound == false)
            {
                DeviceNotFoundVisible = true;
            }
        }

        public void UsbPedalAdd(string DeviceName, short PedalType)
        {
            short AlternatePedalType = PCUtilDevice.WheelPedalAlternativeTypeGet(PedalType);

            DeviceAccessoryItem DeviceAccessory = new DeviceAccessoryItem();
            DeviceAccessory.DeviceName = DeviceName;
          
            if (AlternatePedalType != 0)
                PedalType = AlternatePedalType;

            DeviceAccessory.DeviceAccessoryName = PCUtilDevice.PedalsNameGet(PedalType) + " (via USB)";
            DeviceAccessory.DeviceAccessoryImage = PCUtilDevice.PedalsImageGet(PedalType);

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                DevicePedalList.Add(DeviceAccessory);
                OnPropertyChanged("DevicePedalList");
            }));

            DeviceUsbPedalsFound = true;
            DeviceNotFoundVisible = false;
        }

        public void UsbPedalRemove(string DeviceName)
        {
            foreach (var DeviceAccessory in DevicePedalList)
            {
                if (DeviceName == DeviceAccessory.DeviceName)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        DevicePedalList.Remove(DeviceAccessory);
                        OnPropertyChanged("DevicePedalList");
                    }));

                    break;
                }
            }

            DeviceUsbPedalsFound = false;

            if (DeviceWheelBaseFound == false && DeviceUsbPedalsFound == false)
            {
                DeviceNotFoundVisible = true;
            }
        }

        public void UsbShifterAdd(string DeviceName)
        {
            DeviceAccessoryItem DeviceAccessory = new DeviceAccessoryItem();
            DeviceAccessory.DeviceName = DeviceName;
            DeviceAccessory.DeviceAccessoryName = "ClubSport Shifter SQ";
            DeviceAccessory.DeviceAccessoryImage = "image\\WheelDevice\\Shifter\\CSSHIFTER.png";

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                DeviceShifterList.Add(DeviceAccessory);
                OnPropertyChanged("DeviceShifterList");
            }));
        }

        public void UsbShifterRemove(string DeviceName)
        {
            foreach (var DeviceAccessory in DeviceShifterList)
            {
                if (DeviceName == DeviceAccessory.DeviceName)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        DeviceShifterList.Remove(DeviceAccessory);
                        OnPropertyChanged("DeviceShifterList");
                    }));

                    break;
                }
            }
        }

        public void UsbHandbrakeAdd(string DeviceName)
        {
            DeviceAccessoryItem DeviceAccessory = new DeviceAccessoryItem();
            DeviceAccessory.DeviceName = DeviceName;
            DeviceAccessory.DeviceAccessoryName = "ClubSport Handbrake V1.5";
            DeviceAccessory.DeviceAccessoryImage = "image\\WheelDevice\\Handbrake\\CSHANDBRAKE.png";

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                DeviceHandbrakeList.Add(DeviceAccessory);
                OnPropertyChanged("DeviceHandbrakeList");
            }));
        }

        public void UsbHandbrakeRemove(string DeviceName)
        {
            foreach (var DeviceAccessory in DeviceHandbrakeList)
            {
                if (DeviceName == DeviceAccessory.DeviceName)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        DeviceHandbrakeList.Remove(DeviceAccessory);
                        OnPropertyChanged("DeviceHandbrakeList");
                    }));

                    break;
                }
            }
        }

        public void WheelPedalShowDialogSelection()
        {
            // tell UiPrompt to show a custom dialog
            UserControlDialogDevices DialogManager = new UserControlDialogDevices();

            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)DialogManager["DialogPedalSelect"]);
            PCUiPrompt.Instance.ShowCustomDialog("Force show another pedal (via Base)", "Please select the pedal (via Base) you have", false, 2000);
        }

        public void UsbPedalShowDialogSelection()
        {
            // tell UiPrompt to show a custom dialog
            UserControlDialogDevices DialogManager = new UserControlDialogDevices();

            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)DialogManager["DialogUsbPedalSelect"]);
            PCUiPrompt.Instance.ShowCustomDialog("Force show another pedal (via USB)", "Please select the pedal (via USB) you have", false, 2000);
        }

        public async Task WheelPedalAlternateSelected(short SelectedPedalType)
        {
            short DisplayPedalType = SelectedPedalType;

            if (PEDAL_TYPE.MAX == SelectedPedalType) // auto detect which one
            {
                DisplayPedalType = DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelPedalTypeDetected;
            }

            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelPedalImage = PCUtilDevice.PedalsImageGet(DisplayPedalType);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelPedalName = PCUtilDevice.PedalsNameGet(DisplayPedalType) + " (via Base)";

            OnPropertyChanged("DeviceWheelBaseAndComponentList");

            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "Pedals", (PEDAL_TYPE.MAX == SelectedPedalType) ? 0 : (int)SelectedPedalType);

            if (PEDAL_TYPE.MAX == SelectedPedalType)
                await PCUiPrompt.Instance.Show("Auto Detect", "FanaLab will auto detect the pedal connected", false, 2000);
            else
                await PCUiPrompt.Instance.Show("Showing another pedal (via Base)", PCUtilDevice.PedalsNameGet(SelectedPedalType) + " (via Base) will be shown instead of the detected pedal.", false, 2000);

            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }

        public async Task UsbPedalAlternateSelected(short SelectedPedalType)
        {
            DeviceAccessoryItem DeviceAccessory = new DeviceAccessoryItem();
            DeviceAccessory.DeviceAccessoryName = PCUtilDevice.PedalsNameGet(SelectedPedalType) + " (via USB)";
            DeviceAccessory.DeviceAccessoryImage = PCUtilDevice.PedalsImageGet(SelectedPedalType);

            DevicePedalList[0].DeviceAccessoryName = DeviceAccessory.DeviceAccessoryName;
            DevicePedalList[0].DeviceAccessoryImage = DeviceAccessory.DeviceAccessoryImage;

            OnPropertyChanged("DevicePedalList");

            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "Pedals", (int)SelectedPedalType);

            if (PEDAL_TYPE.MAX == SelectedPedalType)
                await PCUiPrompt.Instance.Show("Auto Detect", "FanaLab will auto detect the pedal connected", false, 2000);
            else
                await PCUiPrompt.Instance.Show("Showing another pedal (via USB)", PCUtilDevice.PedalsNameGet(SelectedPedalType) + " (via USB) will be shown instead of the detected pedal.", false, 2000);

            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }

        public void WheelRimFormV2ShowDialogSelection()
        {
            // tell UiPrompt to show a custom dialog
            UserControlDialogDevices DialogManager = new UserControlDialogDevices();

            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)DialogManager["DialogRFormV2PictureSelect"]);
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate ClubSport Steering Wheel Formula V2 picture", "Please select the ClubSport Steering Wheel Formula V2 you have:", false, 2000);
        }

        public async Task WheelRimFormV2AlternateSelected(short SelectedRFormV2Type)
        {
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(STEERINGWHEEL_TYPE.CSWRFORMV2, SelectedRFormV2Type);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSWRFORMV2, SelectedRFormV2Type);

            OnPropertyChanged("DeviceWheelBaseAndComponentList");

            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltFormulaV2", (int)SelectedRFormV2Type);

            await PCUiPrompt.Instance.Show("Showing ClubSport Steering Wheel Formula V2 picture", PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSWRFORMV2, SelectedRFormV2Type) + " will be shown.", false, 2000);

            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }

        public void WheelRimFormV1ShowDialogSelection()
        {
            // tell UiPrompt to show a custom dialog
            UserControlDialogDevices DialogManager = new UserControlDialogDevices();

            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)DialogManager["DialogRFormV1PictureSelect"]);
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate ClubSport Steering Wheel picture", "Please select the ClubSport Steering Wheel you have:", false, 2000);
        }

        public async Task WheelRimFormV1AlternateSelected(short SelectedRFormV1Type)
        {
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(STEERINGWHEEL_TYPE.CSWRFORM, SelectedRFormV1Type);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSWRFORM, SelectedRFormV1Type);

            OnPropertyChanged("DeviceWheelBaseAndComponentList");

            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltFormulaV1", (int)SelectedRFormV1Type);

            await PCUiPrompt.Instance.Show("Showing ClubSport Steering Wheel picture", PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSWRFORM, SelectedRFormV1Type) + " will be shown.", false, 2000);

            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }

        public void WheelRimCSLP1XShowDialogSelection()
        {
            // tell UiPrompt to show a custom dialog
            UserControlDialogDevices DialogManager = new UserControlDialogDevices();

            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)DialogManager["DialogCSLRP1XPictureSelect"]);
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate CSL Steering Wheel P1 picture", "Please select the CSL Steering Wheel P1 you have:", false, 2000);
        }

        public void WheelRimCSLP1PS4ShowDialogSelection()
        {
            // tell UiPrompt to show a custom dialog
            UserControlDialogDevices DialogManager = new UserControlDialogDevices();

            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)DialogManager["DialogCSLRP1PS4PictureSelect"]);
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate CSL Steering Wheel P1 picture", "Please select the CSL Steering Wheel P1 you have:", false, 2000);
        }

        public async Task WheelRimCSLP1XAlternateSelected(short SelectedRP1XType)
        {
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(STEERINGWHEEL_TYPE.CSLRP1X, SelectedRP1XType);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSLRP1X, SelectedRP1XType);

            OnPropertyChanged("DeviceWheelBaseAndComponentList");

            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltP1X", (int)SelectedRP1XType);

            await PCUiPrompt.Instance.Show("Showing CSL Steering Wheel P1 picture", PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSLRP1X, SelectedRP1XType) + " will be shown.", false, 2000);

            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }

        public async Task WheelRimCSLP1PS4AlternateSelected(short SelectedRP1PS4Type)
        {
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(STEERINGWHEEL_TYPE.CSLRP1PS4, SelectedRP1PS4Type);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSLRP1PS4, SelectedRP1PS4Type);

            OnPropertyChanged("DeviceWheelBaseAndComponentList");

            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltP1PS4", (int)SelectedRP1PS4Type);

            await PCUiPrompt.Instance.Show("Showing CSL Steering Wheel P1 picture", PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSLRP1PS4, SelectedRP1PS4Type) + " will be shown.", false, 2000);

            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }

        public void WheelRimCSUHV2ShowDialogSelection()
        {
            // tell UiPrompt to show a custom dialog
            UserControlDialogDevices DialogManager = new UserControlDialogDevices();

            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)DialogManager["DialogCSUHV2PictureSelect"]);
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate ClubSport Steering Wheel Universal Hub V2 picture", "Please select the ClubSport Steering Wheel Universal Hub V2 you have:", false, 2000);
        }

        public async Task WheelRimCSUHV2AlternateSelected(short SelectedCSUHV2Type)
        {
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(STEERINGWHEEL_TYPE.CSUHV2, SelectedCSUHV2Type);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSUHV2, SelectedCSUHV2Type);

            OnPropertyChanged("DeviceWheelBaseAndComponentList");

            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltCSUHV2", (int)SelectedCSUHV2Type);

            await PCUiPrompt.Instance.Show("Showing ClubSport Steering Wheel Universal Hub V2 picture", PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSUHV2, SelectedCSUHV2Type) + " will be shown.", false, 2000);

            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }

        public void WheelRimCSLUHUBXShowDialogSelection()
        {
            // tell UiPrompt to show a custom dialog
            UserControlDialogDevices DialogManager = new UserControlDialogDevices();

            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)DialogManager["DialogCSLUHUBXPictureSelect"]);
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate CSL Universal Hub picture", "Please select the CSL Universal Hub you have:", false, 2000);
        }

        public async Task WheelRimCSLUHUBXAlternateSelected(short SelectedCSLUHUBType)
        {
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(STEERINGWHEEL_TYPE.CSLUHUB, SelectedCSLUHUBType);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(STEERINGWHEEL_TYPE.CSLUHUB, SelectedCSLUHUBType);

            OnPropertyChanged("DeviceWheelBaseAndComponentList");

            PCUtilRegistry.SetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "RimAltCSLUHUB", (int)SelectedCSLUHUBType);

            string NewRimName = DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName;

            await PCUiPrompt.Instance.Show("Showing " + NewRimName + " picture", NewRimName + " will be shown.", false, 2000);

            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }

        // private functions

        private DeviceWheelBaseAndComponentItem PrivateWheelBaseAndComponentCreate(string DeviceName, EndorFanatecSdkDll.EfsdDeviceWheelProperties Properties)
        {
            DeviceNotFoundVisible = false;
            
            short SteeringWheelAlternateType = PCUtilDevice.WheelRimAlternativeTypeGet(Properties.SteeringWheelType, Properties.WheelModuleType);
            short PedalAlternateType = PCUtilDevice.WheelPedalAlternativeTypeGet(Properties.WheelPedalType);

            DeviceWheelBaseAndComponentItem DeviceWheelBaseAndComponentItem = new DeviceWheelBaseAndComponentItem();
            
            DeviceWheelBaseAndComponentItem.DeviceName = DeviceName;
            DeviceWheelBaseAndComponentItem.DeviceWheelBaseType = Properties.BaseType;
            DeviceWheelBaseAndComponentItem.DeviceWheelRimType = SteeringWheelAlternateType;
            DeviceWheelBaseAndComponentItem.DeviceWheelPedalType = PedalAlternateType;
            DeviceWheelBaseAndComponentItem.DeviceWheelPedalTypeDetected = Properties.WheelPedalType;
            DeviceWheelBaseAndComponentItem.IsDeviceWheelBaseDDInCompatibilityMode = false;

            DeviceWheelBaseAndComponentItem.DeviceWheelBaseName = PCUtilDevice.WheelBaseNameGet(Properties.BaseType, Properties.WheelType);
            DeviceWheelBaseAndComponentItem.DeviceWheelBaseImage = PCUtilDevice.WheelBaseImageGet(Properties.BaseType, Properties.WheelType);

            DeviceWheelBaseAndComponentItem.DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(Properties.SteeringWheelType, SteeringWheelAlternateType);
            DeviceWheelBaseAndComponentItem.DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(Properties.SteeringWheelType, SteeringWheelAlternateType);
            DeviceWheelBaseAndComponentItem.DeviceWheelPedalName = (PCUtilDevice.PedalsNameGet(PedalAlternateType) == "") ? "" : PCUtilDevice.PedalsNameGet(PedalAlternateType) + " (via Base)";
            DeviceWheelBaseAndComponentItem.DeviceWheelPedalImage = PCUtilDevice.PedalsImageGet(PedalAlternateType);

            DeviceWheelBaseAndComponentItem.DeviceWheelPedalsVisible = PCUtilDevice.PedalsVisible(PedalAlternateType);
            DevicePedalsFound = PCUtilDevice.PedalsVisible(PedalAlternateType);
            
            PrivateWheelBaseHandbrakeItemSet(ref DeviceWheelBaseAndComponentItem);

            return DeviceWheelBaseAndComponentItem;
        }

        private void PrivateWheelBaseHandbrakeItemSet(ref DeviceWheelBaseAndComponentItem Item)
        {
            int HandbrakeValue = 0;

            // check if Handbrake is set otherwise create reg key with default Max value
            if (PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "Handbrake", ref HandbrakeValue) == false)
                PCUtilRegistry.CreateRegistryValueCurrentUser("SOFTWARE\\Endor\\PodiumSuite\\Device", "Handbrake", (int)HANDBRAKE_TYPE.MAX);

            if (HANDBRAKE_TYPE.CSHANDBRAKE == HandbrakeValue)
            {
                Item.DeviceWheelHandbrakeName = "ClubSport Handbrake V1.5";
                Item.DeviceWheelHandbrakeImage = "image\\WheelDevice\\Handbrake\\CSHANDBRAKE.png";
            }
            else // not set guard
            {
                Item.DeviceWheelHandbrakeName = "Not Available";
                Item.DeviceWheelHandbrakeImage = "image\\WheelDevice\\Handbrake\\BLANK.png";
            }
        }

        public class DeviceWheelBaseAndComponentItem
        {
            public string DeviceName { get; set; }
            public short DeviceWheelBaseType { get; set; }
            public string DeviceWheelBaseImage { get; set; }
            public string DeviceWheelBaseName { get; set; }
            public short DeviceWheelRimType { get; set; }
            public string DeviceWheelRimImage { get; set; }
            public string DeviceWheelRimName { get; set; }
            public short DeviceWheelPedalType { get; set; }
            public string DeviceWheelPedalImage { get; set; }
            public string DeviceWheelPedalName { get; set; }
            public string DeviceWheelShifterImage { get; set; }
            public string DeviceWheelShifterName { get; set; }
            public string DeviceWheelHandbrakeImage { get; set; }
            public string DeviceWheelHandbrakeName { get; set; }

            public short DeviceWheelPedalTypeDetected { get; set; }
            public bool IsDeviceWheelBaseDDInCompatibilityMode { get; set; }
            public bool DeviceWheelPedalsVisible { get; set; }
        }

        public class DeviceAccessoryItem 
        {
            public string DeviceName { get; set; }
            public string DeviceAccessoryImage { get; set; }
            public string DeviceAccessoryName { get; set; }
        }
    }
}
