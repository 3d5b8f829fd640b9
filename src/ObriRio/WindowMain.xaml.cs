using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for WindowMain.xaml
    /// </summary>
    public partial class WindowMain : MetroWindow
    {
        /// <summary>
        /// Set when closing work ends. PrivateHandleClosed waits for it.
        /// </summary>
        bool _IsClosingIsFinished;
    }
}
