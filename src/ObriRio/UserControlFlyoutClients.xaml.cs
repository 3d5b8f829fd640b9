using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlFlyoutClients.xaml
    /// </summary>
    public partial class UserControlFlyoutClients : UserControl
    {
        public UserControlFlyoutClients()
        {
            InitializeComponent();
            this.DataContext = PCUiUserControlFlyoutClients.Instance ;
        }
    }

    /// <summary>
    /// Singleton with a private constructor. The clients flyout uses Instance as its DataContext.
    /// </summary>
    public class PCUiUserControlFlyoutClients : PCUiModelBase
    {
        public class ListClientItem
        {
            public string Image { get; set; }
            public string IpAddress { get; set; }
            public ListClientItem()
            {
            }
        }
        // ListClientItemCollection to binds into the ListBox of the FLYOUT
        private System.Collections.ObjectModel.ObservableCollection<ListClientItem> m_ListClient = new System.Collections.ObjectModel.ObservableCollection<ListClientItem>();

        // Used to display the number of connected client on the FLYOUT header
        private string  m_FlyoutHeaderClientsCount;

        public static PCUiUserControlFlyoutClients Instance = new PCUiUserControlFlyoutClients();

        private PCUiUserControlFlyoutClients()
        {
        }
        public System.Collections.ObjectModel.ObservableCollection<ListClientItem> ListClient
        {
            get { return m_ListClient; }
            set 
            { 
                m_ListClient = value;
                OnPropertyChanged("ListClient");
            }
        }
        public string FlyoutHeaderClientsCount
        {
            get { return m_FlyoutHeaderClientsCount; }
            set
            {
                m_FlyoutHeaderClientsCount = value;
                OnPropertyChanged("FlyoutHeaderClientsCount");
            }
        }

        // Check that the ListClientItemCollection to binds into the ListBox of the FLYOUT
        // contain all the IP ADDRESS to be displayed
        public void ListClientAdd(string IpAddress)
        {
            // Callers may be on any thread. The bound ObservableCollection must be changed on the
            // UI thread, so the work is queued there at Background priority. The list is not yet
            // updated when this method returns.
            System.Windows.Application.Current.Dispatcher.BeginInvoke
            (
                System.Windows.Threading.DispatcherPriority.Background,
                new System.Action
                (
                    () =>
                    {
                        // There is only one image for now
                        PCUiUserControlFlyoutClients.ListClientItem Item = new PCUiUserControlFlyoutClients.ListClientItem();
                        // Path is relative. Every client gets this same image.
                        Item.Image = "image\\client_img_desktop.png";
                        // No duplicate check is made, so the same address added twice is listed
                        // twice. The header then reads e.g. "clients[2]".
                        Item.IpAddress = IpAddress;
                        // Add the item to the ListView
                        ListClient.Add(Item);
                        // Update the header count
                        FlyoutHeaderClientsCount = "clients[" +  ListClient.Count.ToString() + "]";
                    }
                )
            );
        }
        public void ListClientRemove(string IpAddress)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke
            (
                System.Windows.Threading.DispatcherPriority.Background,
                new System.Action
                (
                    () =>
                    { 
                        // Only the first matching entry is removed, and an unknown address changes
                        // nothing.
                        foreach (PCUiUserControlFlyoutClients.ListClientItem Item in ListClient)
                        {
                            if (Item.IpAddress == IpAddress)
                            {
                                // Remove the item from the ListView
                                ListClient.Remove(Item);
                                // Update the header count
                                FlyoutHeaderClientsCount = "clients[" + ListClient.Count.ToString() + "]";
                                // Returning right after Remove is required. Continuing the foreach
                                // over the changed collection would throw
                                // InvalidOperationException.
                                return ;
                            }
                        }
                    }
                )
            );
        }
    }

}
