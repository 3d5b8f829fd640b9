/*
 * Keeps the device screen's view-model state: connected wheel bases with their rim, pedals and
 * handbrake, plus separate USB pedal, shifter and handbrake lists. Hardware add and remove calls
 * build display items on the calling thread, then post the list changes to the WPF dispatcher,
 * while the found flags change at once on the calling thread. The found flags decide whether the
 * "no device" state shows. The ...ShowDialogSelection methods open a picker dialog, and each
 * matching ...AlternateSelected method rewrites the selected wheel item's picture and name, stores
 * the choice in a per-user registry value, shows a prompt and closes the custom dialog. All of
 * this goes through the single Instance.
 */
using EndorFanatecSdkDll;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace ObriRio
{
    /// <summary>
    /// Built only through the private constructor by the static Instance field, so every binding
    /// and caller shares one set of lists and flags.
    /// </summary>
    public class PCUiUserControlGridDevices : PCUiModelBase
    {
        //------------------------------- Class for Tabs ------------------------------//
        #region Device Wheel item
        public class DeviceWheelBaseAndComponentItem : System.ComponentModel.INotifyPropertyChanged
        {
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// The item's auto-properties raise nothing when set, so code that edits an item
            /// already in the list must call this afterwards for the view to redraw it.
            /// </summary>
            internal void NotifyAllPropertiesChanged()
            {
                // Copying the delegate first means a handler that unsubscribes between the null
                // check and the call cannot turn the call into a NullReferenceException.
                System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    // WPF reads an empty property name as "every property changed", so one event
                    // refreshes all bindings on this item.
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(string.Empty));
                }
            }
            /// <summary>
            /// Matches the device in the Remove methods, so two items with the same DeviceName
            /// cannot be told apart and the first one found is removed.
            /// </summary>
            public string DeviceName { get; set; }
            public short DeviceWheelBaseType { get; set; }
            public string DeviceWheelBaseImage { get; set; }
            public string DeviceWheelBaseName { get; set; }
            /// <summary>
            /// Holds the alternative rim type from WheelRimAlternativeTypeGet, not the SDK's
            /// SteeringWheelType.
            /// </summary>
            public short DeviceWheelRimType { get; set; }
            public string DeviceWheelRimImage { get; set; }
            public string DeviceWheelRimName { get; set; }
            /// <summary>
            /// Holds the alternative pedal type used for the name and image, while
            /// DeviceWheelPedalTypeDetected keeps the raw type the SDK reported.
            /// </summary>
            public short DeviceWheelPedalType { get; set; }
            public string DeviceWheelPedalImage { get; set; }
            public string DeviceWheelPedalName { get; set; }
            public string DeviceWheelShifterImage { get; set; }
            public string DeviceWheelShifterName { get; set; }
            public string DeviceWheelHandbrakeImage { get; set; }
            public string DeviceWheelHandbrakeName { get; set; }

            /// <summary>
            /// Read by WheelPedalAlternateSelected when autodetect is chosen, so the detected
            /// pedal's picture comes back after an override.
            /// </summary>
            public short DeviceWheelPedalTypeDetected { get; set; }
            /// <summary>
            /// PrivateWheelBaseAndComponentCreate always sets this to false.
            /// </summary>
            public bool IsDeviceWheelBaseDDInCompatibilityMode { get; set; }
            public bool DeviceWheelPedalsVisible { get; set; }
        }
        #endregion
        #region Device Accessory item
        /// <summary>
        /// Has no change notification, so an accessory item shows the values it had when it entered
        /// its list.
        /// </summary>
        public class DeviceAccessoryItem
        {
            public string DeviceName { get; set; }
            public string DeviceAccessoryImage { get; set; }
            public string DeviceAccessoryName { get; set; }
        }
        #endregion
        //-------------------------------- Global variables ----------------------------//
        #region Singleton
        public static PCUiUserControlGridDevices Instance = new PCUiUserControlGridDevices(); 
        #endregion
        /// <summary>
        /// Public field, not a property, so bindings cannot see it.
        /// </summary>
        public MahApps.Metro.Controls.MetroAnimatedTabControl tabControl1;
        #region Other variables
        /// <summary>
        /// Each backing list is replaced only through its property setter and is changed in place
        /// by the Add, Remove and Replace methods.
        /// </summary>
        private ObservableCollection<DeviceWheelBaseAndComponentItem> m_DeviceWheelBaseAndComponentList;
        private ObservableCollection<DeviceAccessoryItem> m_DevicePedalList;
        private ObservableCollection<DeviceAccessoryItem> m_DeviceShifterList;
        private ObservableCollection<DeviceAccessoryItem> m_DeviceHandbrakeList;

        /// <summary>
        /// The setters below only store and signal the value; this class never reads the selected
        /// items itself.
        /// </summary>
        private DeviceAccessoryItem m_TabSelectedItemPedal;
        private DeviceAccessoryItem m_TabSelectedItemShifter;
        private DeviceAccessoryItem m_TabSelectedItemHandbrake;
        private DeviceWheelBaseAndComponentItem m_TabSelectedItemWheel;
        private ICommand m_TabSelectionChangedWheel;
        private ICommand m_TabSelectionChangedPedal;
        private ICommand m_OpenControlPanel;
        private ICommand m_WheelPedalSelected;
        private ICommand m_UsbPedalSelected;
        /// <summary>
        /// Starts collapsed because the list starts empty, and it is shown only while more than one
        /// wheel item is listed.
        /// </summary>
        private Visibility m_IsDeviceArrowVisible = Visibility.Collapsed;
        private Visibility m_RadioButtonWheelPedalVisibility;
        private Visibility m_RadioButtonUsbPedalVisibility;
        private bool m_RadioButtonWheelPedalSelected;
        private bool m_RadioButtonUsbPedalSelected;
        private bool m_DeviceWheelBaseFound;
        private bool m_DevicePedalsFound;
        private bool m_DeviceUsbPedalsFound;
        /// <summary>
        /// Starts true so the "no device" state shows until a wheel base or USB pedal is added.
        /// </summary>
        private bool m_DeviceNotFoundVisible = true;
        #endregion
        //-------------------------------- Public interfaces ----------------------------//
        #region Constructions/Initialization
        private PCUiUserControlGridDevices()
        {
            // The lists are created through the setters, so each one exists before any Add method
            // posts work that uses it.
            DeviceWheelBaseAndComponentList = new ObservableCollection<DeviceWheelBaseAndComponentItem>();
            DevicePedalList = new ObservableCollection<DeviceAccessoryItem>();
            DeviceShifterList = new ObservableCollection<DeviceAccessoryItem>();
            DeviceHandbrakeList = new ObservableCollection<DeviceAccessoryItem>();
        }
        #endregion
        #region Device Wheel items
        /// <summary>
        /// Bound by the view, so the Add, Remove and Replace methods change this collection on the
        /// dispatcher thread.
        /// </summary>
        public ObservableCollection<DeviceWheelBaseAndComponentItem> DeviceWheelBaseAndComponentList
        {
            get { return m_DeviceWheelBaseAndComponentList; }
            set
            {
                m_DeviceWheelBaseAndComponentList = value;
                OnPropertyChanged("DeviceWheelBaseAndComponentList");
            }
        }
        #endregion
        #region Device Usb Accessory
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
        /// <summary>
        /// Both the property name and the string passed to OnPropertyChanged are spelled
        /// TabSelectedItemHanbrake, and a XAML binding path has to use that spelling.
        /// </summary>
        public DeviceAccessoryItem TabSelectedItemHanbrake
        {
            get { return m_TabSelectedItemHandbrake; }
            set
            {
                m_TabSelectedItemHandbrake = value;
                OnPropertyChanged("TabSelectedItemHanbrake");
            }
        }
        #endregion
        public DeviceWheelBaseAndComponentItem TabSelectedItemWheel
        {
            get { return m_TabSelectedItemWheel; }
            set
            {
                m_TabSelectedItemWheel = value;
                OnPropertyChanged("TabSelectedItemWheel");
            }
        }
        /// <summary>
        /// These command properties are plain get/set with no change notification, so they must be
        /// set before a binding reads them.
        /// </summary>
        public ICommand CommandTabSelectionChangedWheel
        {
            get { return m_TabSelectionChangedWheel ; }
            set { m_TabSelectionChangedWheel = value; }
        }
        public ICommand CommandTabSelectionChangedPedal
        {
            get { return m_TabSelectionChangedPedal; }
            set { m_TabSelectionChangedPedal = value; }
        }
        /// <summary>
        /// Creates the relay once on first read and returns the same instance afterwards.
        /// </summary>
        public ICommand OpenControlPanel
        {
            get
            {
                if (m_OpenControlPanel == null)
                {
                    // The can-execute lambda always returns true, so the command is never
                    // disabled.
                    m_OpenControlPanel = new PCUiCommandRelay(param => { PrivateOpenControlPanel(param); }, param => { return true; });
                }
                return m_OpenControlPanel;
            }
        }

        #region Dropdown arrow
        /// <summary>
        /// Set by WheelBaseAndComponentsAdd and WheelBaseAndComponentsRemove from the wheel list
        /// count after each change.
        /// </summary>
        public Visibility IsDeviceArrowVisible
        {
            get { return m_IsDeviceArrowVisible; }
            set
            {
                m_IsDeviceArrowVisible = value;
                OnPropertyChanged("IsDeviceArrowVisible");
            }
        }
        #endregion
        /// <summary>
        /// These indexes raise no notification, so setting them from code does not move the view's
        /// selection. The ...AlternateSelected methods use TabSelectedIndexWheel to choose which
        /// wheel item to change.
        /// </summary>
        public int TabSelectedIndexWheel { get; set; }
        public int TabSelectedIndexPedal { get; set; }
        public int TabSelectedIndexShifter { get; set; }
        public int TabSelectedIndexHandbrake { get; set; }
        #region Radio button pedal wheel/usb pedal
        /// <summary>
        /// Plain get/set with no notification, like the tab selection commands.
        /// </summary>
        public ICommand CommandRadioButtonWheelPedalSelected
        {
            get { return m_WheelPedalSelected; }
            set { m_WheelPedalSelected = value; }
        }
        public ICommand CommandRadioButtonUsbPedalSelected
        {
            get { return m_UsbPedalSelected; }
            set { m_UsbPedalSelected = value; }
        }
        /// <summary>
        /// Both visibilities start as the default Visibility value, Visible, because neither field
        /// is initialised.
        /// </summary>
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
        #endregion
        /// <summary>
        /// Follows the found flags. It is set to false by each wheel base or USB pedal add, and set
        /// back to true by a removal only if the other kind is also gone.
        /// </summary>
        public bool DeviceNotFoundVisible
        {
            get { return m_DeviceNotFoundVisible; }
            set
            {
                m_DeviceNotFoundVisible = value;
                OnPropertyChanged("DeviceNotFoundVisible");
            }
        }
        /// <summary>
        /// Set true by each wheel add and false by any wheel removal, even when other wheel items
        /// stay in the list.
        /// </summary>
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

        /// <summary>
        /// This starts the control panel from a fixed install path. Process.Start throws
        /// Win32Exception if that file does not exist; it is caught here and nothing is opened.
        /// </summary>
        private void PrivateOpenControlPanel(object Param)
        {
            // The process object is not kept after the call, and nothing waits for the started
            // program.
            Process process = new Process();
            process.StartInfo.FileName = "C:\\Program Files\\Fanatec\\Fanatec Wheel\\UI\\FanatecControlPanel.exe";
            
            try
            {
                process.Start();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // The control panel is not installed at this path.
            }
        }

        /// <summary>
        /// Builds the item at once, which also sets DeviceNotFoundVisible and DevicePedalsFound on
        /// the caller's thread, then swaps it into the list later on the dispatcher.
        /// </summary>
        public void WheelBaseAndComponentsReplace(int Index,string DeviceName, EfsdDeviceWheelProperties Properties)
        {
            DeviceWheelBaseAndComponentItem Item = PrivateWheelBaseAndComponentCreate(DeviceName, Properties);
            // Background priority runs after pending input and rendering work. The swap also
            // queues behind any earlier posted Add, so a Replace sent right after an Add finds
            // that item in the list.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                // With an empty list there is no slot to replace, so the new item is dropped
                // rather than added.
                if (DeviceWheelBaseAndComponentList.Count > 0)
                {
                    // A negative index is clamped to the first slot, for example -1 becomes 0. An
                    // index at or past Count is not clamped, and the indexer throws
                    // ArgumentOutOfRangeException on the dispatcher thread.
                    int index = Index < 0 ? 0 : Index;

                    // The indexer setter raises a Replace collection change, so the view swaps
                    // that one entry without rebuilding the list.
                    DeviceWheelBaseAndComponentList[index] = Item; // Replacement manner.
                    OnPropertyChanged("DeviceWheelBaseAndComponentList");
                }
            }));

        }
        /// <summary>
        /// The display item is built on the calling thread, but the ObservableCollection bound to
        /// WPF is changed only on the dispatcher thread, where the view can take the change
        /// notification.
        /// </summary>
        public void WheelBaseAndComponentsAdd(string DeviceName, EfsdDeviceWheelProperties Properties)
        {
            DeviceWheelBaseAndComponentItem Item = PrivateWheelBaseAndComponentCreate(DeviceName, Properties);
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                DeviceWheelBaseAndComponentList.Add(Item);
                OnPropertyChanged("DeviceWheelBaseAndComponentList");

                // Recomputed after the add, so two items show the arrow: Count 2 gives Visible and
                // Count 1 gives Collapsed.
                IsDeviceArrowVisible = DeviceWheelBaseAndComponentList.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            }));
            // These flags change before the posted add has run, so for a short time the flags say
            // "found" while the list is still empty.
            DeviceWheelBaseFound = true;
            DeviceNotFoundVisible = false;
        }
        /// <summary>
        /// Only the list edit is posted, and the flags below change at once on the calling thread.
        /// </summary>
        public void WheelBaseAndComponentsRemove(string DeviceName)
        {
            // Like the Add methods, the list change is posted to the dispatcher, so it runs after
            // a matching Add that is already queued.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                // Removing inside the foreach is allowed only because break ends the loop before
                // the enumerator moves on. Without the break, the next MoveNext would throw
                // InvalidOperationException for a modified collection.
                foreach (DeviceWheelBaseAndComponentItem item in DeviceWheelBaseAndComponentList)
                {
                    if (DeviceName == item.DeviceName)
                    {
                        DeviceWheelBaseAndComponentList.Remove(item);
                        // After a removal from two items to one, Count is 1 and the arrow
                        // collapses.
                        IsDeviceArrowVisible = DeviceWheelBaseAndComponentList.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    }
                }
            }));
            // Cleared even if other wheel items are still listed, and DevicePedalsFound is left as
            // the last created item set it.
            DeviceWheelBaseFound = false;
            // The "no device" state returns only when no USB pedal is found either. For example,
            // with a wheel and a USB pedal connected, removing the wheel keeps it hidden, and
            // removing the pedal afterwards shows it.
            if (DeviceUsbPedalsFound == false)
            {
                DeviceNotFoundVisible = true;
            }
            
        }
        /// <summary>
        /// The pedal type drives both the name and image lookups through PCUtilDevice, the same
        /// lookups used for pedals attached to a wheel base.
        /// </summary>
        public void UsbPedalAdd(string DeviceName, short PedalType)
        {
            DeviceAccessoryItem Item = new DeviceAccessoryItem();
            Item.DeviceName = DeviceName;
            Item.DeviceAccessoryName = PCUtilDevice.PedalsNameGet(PedalType);
            Item.DeviceAccessoryImage = PCUtilDevice.PedalsImageGet(PedalType);
            // Posted like the wheel add, so the list change waits for the dispatcher while
            // DeviceUsbPedalsFound is already true.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                DevicePedalList.Add(Item);
                OnPropertyChanged("DevicePedalList");
            }));
            DeviceUsbPedalsFound = true;
            DeviceNotFoundVisible = false;
        }
        /// <summary>
        /// Unlike UsbPedalAdd, this edits the list directly on the calling thread instead of
        /// posting to the dispatcher. A removal that runs before a queued add for the same name
        /// finds nothing, and the add then puts the item back.
        /// </summary>
        public void UsbPedalRemove(string DeviceName)
        {
            // The break after Remove keeps the foreach from touching the changed collection again.
            foreach(DeviceAccessoryItem item in DevicePedalList)
            {
                if (DeviceName == item.DeviceName)
                {
                    DevicePedalList.Remove(item);
                    OnPropertyChanged("DevicePedalList");
                    break;
                }
            }
            // Cleared even if other USB pedal items remain in DevicePedalList.
            DeviceUsbPedalsFound = false;
            // Mirrors the wheel removal: the "no device" state shows only when no wheel base is
            // flagged either.
            if (DeviceWheelBaseFound == false)
            {
                DeviceNotFoundVisible = true;
            }
        }
        /// <summary>
        /// Shifters and handbrakes do not touch any found flag or DeviceNotFoundVisible, so they
        /// alone never hide the "no device" state.
        /// </summary>
        public void UsbShifterAdd(string DeviceName)
        {
            DeviceAccessoryItem Item = new DeviceAccessoryItem();
            Item.DeviceName = DeviceName;
            // Name and image are fixed strings whatever device connects, and the image is a
            // relative path.
            Item.DeviceAccessoryName = "ClubSport Shifter SQ";
            Item.DeviceAccessoryImage = "image\\WheelDevice\\Shifter\\CSSHIFTER.png";
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                DeviceShifterList.Add(Item);
                OnPropertyChanged("DeviceShifterList");
            }));
        }
        /// <summary>
        /// Runs on the calling thread like UsbPedalRemove, with break ending the loop after the
        /// first match by DeviceName.
        /// </summary>
        public void UsbShifterRemove(string DeviceName)
        {
            foreach (DeviceAccessoryItem item in DeviceShifterList)
            {
                if (DeviceName == item.DeviceName)
                {
                    DeviceShifterList.Remove(item);
                    OnPropertyChanged("DeviceShifterList");
                    break;
                }
            }
        }
        /// <summary>
        /// Uses the same name and image strings as the wheel-base handbrake set by
        /// PrivateWheelBaseHandbrakeItemSet.
        /// </summary>
        public void UsbHandbrakeAdd(string DeviceName)
        {
            DeviceAccessoryItem Item = new DeviceAccessoryItem();
            Item.DeviceName = DeviceName;
            Item.DeviceAccessoryName = "ClubSport Handbrake V1.5";
            Item.DeviceAccessoryImage = "image\\WheelDevice\\Handbrake\\CSHANDBRAKE.png";
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                DeviceHandbrakeList.Add(Item);
                OnPropertyChanged("DeviceHandbrakeList");
            }));
        }
        /// <summary>
        /// Same direct, first-match removal as the shifter list.
        /// </summary>
        public void UsbHandbrakeRemove(string DeviceName)
        {
            foreach (DeviceAccessoryItem item in DeviceHandbrakeList)
            {
                if (DeviceName == item.DeviceName)
                {
                    DeviceHandbrakeList.Remove(item);
                    OnPropertyChanged("DeviceHandbrakeList");
                    break;
                }
            }
        }
        /// <summary>
        /// Each call creates a new UserControlDialogDevices only to fetch one dialog from it.
        /// PCUiPrompt shows whatever dialog was set last.
        /// </summary>
        public void WheelPedalShowDialogSelection()
        {
            UserControlDialogDevices uc = new UserControlDialogDevices();
            // The entry is fetched by key through the control's indexer and cast to CustomDialog.
            // The cast throws InvalidCastException if that entry has another type.
            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)(uc["DialogPedalSelect"]));
            // WheelPedalAlternateSelected closes this dialog at its end through
            // CommandDialogCustomClose.
            PCUiPrompt.Instance.ShowCustomDialog("Force show another pedal", "Please select the pedal you have", false, 2000);
        }
        /// <summary>
        /// Indexes the wheel list directly with TabSelectedIndexWheel, so it must run on the
        /// dispatcher thread with that index inside the list; otherwise the indexer throws.
        /// </summary>
        public async System.Threading.Tasks.Task WheelPedalAlternateSelected(short SelectedPedalType)
        {
            // PEDAL_TYPE.MAX means autodetect. It is replaced by the type detected on the wheel
            // item, so the image and name use that type.
            short RequestedPedalType = SelectedPedalType;
            if (EndorFanatecSdkLibAdaptor.PEDAL_TYPE.MAX == SelectedPedalType) // <-- autodetect
            {
                // Brings back the raw SDK pedal type saved when the item was built, not the
                // alternative type in DeviceWheelPedalType.
                SelectedPedalType = DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelPedalTypeDetected;
            }
            // Unlike item creation, the name set here gets no " (Wheel Base)" suffix.
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelPedalImage = PCUtilDevice.PedalsImageGet(SelectedPedalType);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelPedalName = PCUtilDevice.PedalsNameGet(SelectedPedalType);
            // The item raises a change notification for all of its properties, and the list
            // property is signalled as well.
            OnPropertyChanged("DeviceWheelBaseAndComponentList");
            // Needed because the item's setters raise nothing, so without this call the new image
            // and name would not show.
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].NotifyAllPropertiesChanged();

            // Autodetect is stored as 0 and any other choice as its own number, so choosing type 3
            // stores 3.
            PCUtilRegistry.SetRegistryValueCurrentUser(
                "SOFTWARE\\Endor\\PodiumSuite\\Device",
                "Pedals",
                EndorFanatecSdkLibAdaptor.PEDAL_TYPE.MAX == RequestedPedalType ? 0 : (int)RequestedPedalType);
            // This compares the value that was passed in, not the value after the autodetect
            // substitution above.
            if (EndorFanatecSdkLibAdaptor.PEDAL_TYPE.MAX == RequestedPedalType) // <-- autodetect
            {
                // Waits for the prompt before closing the picker, so the custom dialog stays open
                // until this prompt's task completes.
                await PCUiPrompt.Instance.Show("Auto Detect", "FanaLab will auto detect the pedal connected", false, 2000);
            }
            else
            {
                await PCUiPrompt.Instance.Show("Showing another pedal", PCUtilDevice.PedalsNameGet(SelectedPedalType) + " will be shown instead of the detected pedal.", false, 2000);
            }
            // Closes the custom dialog set by WheelPedalShowDialogSelection after either prompt
            // branch.
            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }
        /// <summary>
        /// Same pattern as the pedal picker but with a different dialog key, and
        /// WheelRimFormV2AlternateSelected closes it.
        /// </summary>
        public void WheelRimFormV2ShowDialogSelection()
        {
            UserControlDialogDevices uc = new UserControlDialogDevices();
            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)(uc["DialogRFormV2PictureSelect"]));
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate ClubSport Steering Wheel Formula V2 picture",
                "Please select the ClubSport Steering Wheel Formula V2 you have:", false, 2000);
        }
        /// <summary>
        /// Like the pedal version but with no autodetect case: the chosen number always selects the
        /// CSWRFORMV2 picture and name and is stored as it is.
        /// </summary>
        public async System.Threading.Tasks.Task WheelRimFormV2AlternateSelected(short SelectedRFormV2Type)
        {

            // The rim type is fixed to CSWRFORMV2 whatever rim the selected item actually has, so
            // only the second argument varies.
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2,
                SelectedRFormV2Type);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2,
                SelectedRFormV2Type);
            OnPropertyChanged("DeviceWheelBaseAndComponentList");
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].NotifyAllPropertiesChanged();

            // Stored per user under RimAltFormulaV2, separate from the other rim and pedal
            // choices.
            PCUtilRegistry.SetRegistryValueCurrentUser(
                "SOFTWARE\\Endor\\PodiumSuite\\Device",
                "RimAltFormulaV2",
                (int)SelectedRFormV2Type);

            // The name is looked up again for the message with the same arguments as the
            // DeviceWheelRimName line above.
            await PCUiPrompt.Instance.Show("Showing ClubSport Steering Wheel Formula V2 picture",
                PCUtilDevice.WheelRimNameGet(EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORMV2, SelectedRFormV2Type)
                + " will be shown.", false, 2000);
            // Runs only after the prompt task finishes, as in the pedal version.
            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }
        /// <summary>
        /// Picker for the CSWRFORM rim, closed by WheelRimFormV1AlternateSelected.
        /// </summary>
        public void WheelRimFormV1ShowDialogSelection()
        {
            UserControlDialogDevices uc = new UserControlDialogDevices();
            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)(uc["DialogRFormV1PictureSelect"]));
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate ClubSport Steering Wheel picture",
                "Please select the ClubSport Steering Wheel you have:", false, 2000);
        }
        /// <summary>
        /// Same four steps as the CSWRFORMV2 version: set the picture and name, notify, store under
        /// RimAltFormulaV1, then prompt and close.
        /// </summary>
        public async System.Threading.Tasks.Task WheelRimFormV1AlternateSelected(short SelectedRFormV1Type)
        {
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM,
                SelectedRFormV1Type);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM,
                SelectedRFormV1Type);
            OnPropertyChanged("DeviceWheelBaseAndComponentList");
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].NotifyAllPropertiesChanged();

            PCUtilRegistry.SetRegistryValueCurrentUser(
                "SOFTWARE\\Endor\\PodiumSuite\\Device",
                "RimAltFormulaV1",
                (int)SelectedRFormV1Type);

            await PCUiPrompt.Instance.Show("Showing ClubSport Steering Wheel picture",
                PCUtilDevice.WheelRimNameGet(EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSWRFORM, SelectedRFormV1Type)
                + " will be shown.", false, 2000);
            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }

        /// <summary>
        /// Opens the CSLRP1X picker, and WheelRimCSLP1XAlternateSelected closes it. Its title and
        /// message text match the CSLRP1PS4 picker.
        /// </summary>
        public void WheelRimCSLP1XShowDialogSelection()
        {
            UserControlDialogDevices uc = new UserControlDialogDevices();
            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)(uc["DialogCSLRP1XPictureSelect"]));
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate CSL Steering Wheel P1 picture",
                "Please select the CSL Steering Wheel P1 you have:", false, 2000);
        }

        /// <summary>
        /// Only the dialog key differs from the CSLRP1X picker; the title and message strings are
        /// the same.
        /// </summary>
        public void WheelRimCSLP1PS4ShowDialogSelection()
        {
            UserControlDialogDevices uc = new UserControlDialogDevices();
            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)(uc["DialogCSLRP1PS4PictureSelect"]));
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate CSL Steering Wheel P1 picture",
                "Please select the CSL Steering Wheel P1 you have:", false, 2000);
        }
        /// <summary>
        /// Fixes the rim type to CSLRP1X and stores the choice under RimAltP1X.
        /// </summary>
        public async System.Threading.Tasks.Task WheelRimCSLP1XAlternateSelected(short SelectedRP1XType)
        {
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X,
                SelectedRP1XType);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X,
                SelectedRP1XType);
            OnPropertyChanged("DeviceWheelBaseAndComponentList");
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].NotifyAllPropertiesChanged();

            PCUtilRegistry.SetRegistryValueCurrentUser(
                "SOFTWARE\\Endor\\PodiumSuite\\Device",
                "RimAltP1X",
                (int)SelectedRP1XType);

            await PCUiPrompt.Instance.Show("Showing CSL Steering Wheel P1 picture",
                PCUtilDevice.WheelRimNameGet(EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1X, SelectedRP1XType)
                + " will be shown.", false, 2000);
            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }
        /// <summary>
        /// Fixes the rim type to CSLRP1PS4 and stores under RimAltP1PS4, so the two P1 variants
        /// keep separate saved choices.
        /// </summary>
        public async System.Threading.Tasks.Task WheelRimCSLP1PS4AlternateSelected(short SelectedRP1PS4Type)
        {
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4,
                SelectedRP1PS4Type);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4,
                SelectedRP1PS4Type);
            OnPropertyChanged("DeviceWheelBaseAndComponentList");
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].NotifyAllPropertiesChanged();

            PCUtilRegistry.SetRegistryValueCurrentUser(
                "SOFTWARE\\Endor\\PodiumSuite\\Device",
                "RimAltP1PS4",
                (int)SelectedRP1PS4Type);

            await PCUiPrompt.Instance.Show("Showing CSL Steering Wheel P1 picture",
                PCUtilDevice.WheelRimNameGet(EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSLRP1PS4, SelectedRP1PS4Type)
                + " will be shown.", false, 2000);
            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }
        /// <summary>
        /// Opens the CSUHV2 picker, and WheelRimCSUHV2AlternateSelected closes it.
        /// </summary>
        public void WheelRimCSUHV2ShowDialogSelection()
        {
            UserControlDialogDevices uc = new UserControlDialogDevices();
            PCUiPrompt.Instance.CustomDialogSet((CustomDialog)(uc["DialogCSUHV2PictureSelect"]));
            PCUiPrompt.Instance.ShowCustomDialog("Show alternate ClubSport Steering Wheel Universal Hub V2 picture",
                "Please select the ClubSport Steering Wheel Universal Hub V2 you have:", false, 2000);
        }
        /// <summary>
        /// Fixes the rim type to CSUHV2 and stores the choice under RimAltCSUHV2, with the same
        /// order of steps as the other rim methods.
        /// </summary>
        public async System.Threading.Tasks.Task WheelRimCSUHV2AlternateSelected(short SelectedCSUHV2Type)
        {

            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2,
                SelectedCSUHV2Type);
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(
                EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2,
                SelectedCSUHV2Type);
            OnPropertyChanged("DeviceWheelBaseAndComponentList");
            DeviceWheelBaseAndComponentList[TabSelectedIndexWheel].NotifyAllPropertiesChanged();

            PCUtilRegistry.SetRegistryValueCurrentUser(
                "SOFTWARE\\Endor\\PodiumSuite\\Device",
                "RimAltCSUHV2",
                (int)SelectedCSUHV2Type);

            await PCUiPrompt.Instance.Show("Showing ClubSport Steering Wheel Universal Hub V2 picture",
                PCUtilDevice.WheelRimNameGet(EndorFanatecSdkLibAdaptor.STEERINGWHEEL_TYPE.CSUHV2, SelectedCSUHV2Type)
                + " will be shown.", false, 2000);
            PCUiPrompt.Instance.CommandDialogCustomClose.Execute(true);
        }
        //-------------------------------- Private/Internals ----------------------------//
        #region Tab item creation
        private DeviceWheelBaseAndComponentItem PrivateWheelBaseAndComponentCreate(string DeviceName, EfsdDeviceWheelProperties Properties)
        {

            // A side effect on the caller's thread, so both Add and Replace hide the "no device"
            // state before their posted list change runs.
            DeviceNotFoundVisible = false;
            // The endurance button module flag takes part in the lookup, so the same
            // SteeringWheelType can map to a different alternative rim type.
            short WheelRimAlternativeType = PCUtilDevice.WheelRimAlternativeTypeGet(Properties.SteeringWheelType, Properties.IsWheelRimButtonModuleEnduranceConnected);
            // The alternative pedal type, not the raw type, drives the pedal name, image and
            // visibility below.
            short WheelPedalAlternativeType = PCUtilDevice.WheelPedalAlternativeTypeGet(Properties.WheelPedalType);

            DeviceWheelBaseAndComponentItem Item = new DeviceWheelBaseAndComponentItem();
            Item.DeviceName = DeviceName;
            // Base name and image both depend on BaseType together with WheelType.
            Item.DeviceWheelBaseType = Properties.BaseType;
            Item.DeviceWheelRimType = WheelRimAlternativeType;
            Item.DeviceWheelPedalType = WheelPedalAlternativeType;
            // Kept raw so an autodetect choice in WheelPedalAlternateSelected can restore the
            // detected pedal.
            Item.DeviceWheelPedalTypeDetected = Properties.WheelPedalType;
            Item.IsDeviceWheelBaseDDInCompatibilityMode = false;
            Item.DeviceWheelBaseName = PCUtilDevice.WheelBaseNameGet(Properties.BaseType, Properties.WheelType);
            Item.DeviceWheelBaseImage = PCUtilDevice.WheelBaseImageGet(Properties.BaseType, Properties.WheelType);
            Item.DeviceWheelRimName = PCUtilDevice.WheelRimNameGet(Properties.SteeringWheelType, WheelRimAlternativeType);
            Item.DeviceWheelRimImage = PCUtilDevice.WheelRimImageGet(Properties.SteeringWheelType, WheelRimAlternativeType);
            // An empty lookup stays empty so no bare suffix shows. A non-empty name such as "X"
            // becomes "X (Wheel Base)".
            Item.DeviceWheelPedalName = PCUtilDevice.PedalsNameGet(WheelPedalAlternativeType) == "" ? "" : PCUtilDevice.PedalsNameGet(WheelPedalAlternativeType) + " (Wheel Base)";
            Item.DeviceWheelPedalImage = PCUtilDevice.PedalsImageGet(WheelPedalAlternativeType);
            // The same PedalsVisible result goes into the item and, on the next line, into the
            // shared DevicePedalsFound flag.
            Item.DeviceWheelPedalsVisible = PCUtilDevice.PedalsVisible(WheelPedalAlternativeType);
            // The item built last sets this flag, so replacing or adding a wheel without pedals
            // clears it for every listed wheel.
            DevicePedalsFound = PCUtilDevice.PedalsVisible(WheelPedalAlternativeType);

            // Fills the handbrake fields from the saved per-user setting rather than from
            // Properties.
            PrivateWheelBaseHandbrakeItemSet(ref Item);
            return Item;
        }

        /// <summary>
        /// The handbrake shown on a wheel item comes from a per-user registry value, not from the
        /// SDK properties.
        /// </summary>
        private void PrivateWheelBaseHandbrakeItemSet(ref DeviceWheelBaseAndComponentItem Item)
        {
            // Keeps its initial 0 when the read fails, so a first run compares 0 against
            // CSHANDBRAKE on this call.
            int HandbrakeType = 0;
            // A failed read creates the value as HANDBRAKE_TYPE.MAX, which later calls then read
            // back, while this call goes on with 0.
            if (!PCUtilRegistry.GetRegistryValueCurrentUser(
                "SOFTWARE\\Endor\\PodiumSuite\\Device",
                "Handbrake",
                ref HandbrakeType))
            {
                PCUtilRegistry.CreateRegistryValueCurrentUser(
                    "SOFTWARE\\Endor\\PodiumSuite\\Device",
                    "Handbrake",
                    (int)EndorFanatecSdkLibAdaptor.HANDBRAKE_TYPE.MAX);
            }
            // Only an exact CSHANDBRAKE match shows a handbrake. Any other stored number, MAX
            // included, falls to "Not Available".
            if (EndorFanatecSdkLibAdaptor.HANDBRAKE_TYPE.CSHANDBRAKE == HandbrakeType)
            {
                Item.DeviceWheelHandbrakeName = "ClubSport Handbrake V1.5";
                Item.DeviceWheelHandbrakeImage = "image\\WheelDevice\\Handbrake\\CSHANDBRAKE.png";
            }
            else
            {
                // The placeholder image keeps the handbrake slot filled when no handbrake is set.
                Item.DeviceWheelHandbrakeName = "Not Available";
                Item.DeviceWheelHandbrakeImage = "image\\WheelDevice\\Handbrake\\BLANK.png";
            }
            
        }
        #endregion

    }
}
