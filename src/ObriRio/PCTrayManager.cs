/*
 * Owns the notification-area icon for the main window as a single shared instance. Initialize
 * hooks the window's state changes and the icon's click and balloon events. When the user's
 * registry setting allows it, minimizing hides the window from the taskbar and task switcher, and
 * a left click on the icon or on a balloon restores it. Balloon messages that arrive while another
 * balloon is visible are held on stacks and shown one at a time as each balloon closes. The
 * context menu lists favorite games mapped to list indices, plus an Exit item.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using ObriRio.Properties;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObriRio
{
    public class PCTrayManager
    {
        public static PCTrayManager Instance = new PCTrayManager();

        private System.Windows.Window m_Window;
        private NotifyIcon m_NotifyIcon;
        /// <summary>
        /// Maps menu item text to a game index; ContextMenuBuild overwrites entries but never
        /// removes them, and duplicate titles resolve to the last index given.
        /// </summary>
        private Dictionary<String, int> m_ContextMenuMapGameIndex = new Dictionary<String, int>();
        /// <summary>
        /// Three parallel stacks hold pending balloons; they are pushed and popped together so
        /// entries stay aligned, and the newest pending message is shown first.
        /// </summary>
        private Stack<String> m_BalloonTitle = new Stack<String>();
        private Stack<String> m_BalloonMessage = new Stack<String>();
        private Stack<Boolean> m_BalloonForce = new Stack<Boolean>();
        private bool m_isBalloonMinimizedNotificationShown = false;
        private bool m_isBalloonVisible = false;
        /// <summary>
        /// Set by the click handlers just before they restore the window, so the StateChanged that
        /// follows knows to undo the tray styles.
        /// </summary>
        private bool m_isIconOrBalloonClicked = false;
        private WindowStyle m_SavedWindowStyle = WindowStyle.SingleBorderWindow;
        public bool IsInitialized { get; set; }
        const int GWL_EX_STYLE = -20;
        const int WS_EX_APPWINDOW = 0x00040000, WS_EX_TOOLWINDOW = 0x00000080;

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        // Public
        public void Initialize(Window _Window)
        {
            m_Window                                = System.Windows.Application.Current.MainWindow;
            m_Window.StateChanged                   += PrivateHandleStateChanged;

            m_NotifyIcon                            = new NotifyIcon();
            m_NotifyIcon.Icon                       = Resources.PodiumServer;
            m_NotifyIcon.MouseClick                 += PrivateHandleNotifyIconClicked;
            m_NotifyIcon.BalloonTipClicked          += PrivateHandleNotifyBalloonClicked;
            m_NotifyIcon.BalloonTipShown            += PrivateHandleNotifyBalloonShown;
            m_NotifyIcon.BalloonTipClosed           += PrivateHandleNotifyBalloonClosed;
            m_NotifyIcon.Text = m_Window.Title;
            m_NotifyIcon.ContextMenu = new ContextMenu();
            m_NotifyIcon.Visible                    = true;

            IsInitialized = true;
        }

        public void Dispose()
        {
            if (m_NotifyIcon != null)
            {
                m_NotifyIcon.Visible                    = false;
                m_NotifyIcon.Dispose();
            }
        }

        /// <summary>
        /// Title and Index are parallel arrays and must each hold at least Count entries.
        /// </summary>
        public void ContextMenuBuild(String[] Title, int[] Index, int Count)
        {
            m_NotifyIcon.ContextMenu.MenuItems.Clear();
            for (int i = 0; i < Count; i++)
            {
                m_ContextMenuMapGameIndex[Title[i]] = Index[i];
                m_NotifyIcon.ContextMenu.MenuItems.Add(Title[i], PrivateHandleMenuItem);
            }
            m_NotifyIcon.ContextMenu.Name = "Favorites";
            // WinForms renders a menu item whose text is "-" as a separator line.
            MenuItem separator = new System.Windows.Forms.MenuItem("-");
            m_NotifyIcon.ContextMenu.MenuItems.Add(separator);
            m_NotifyIcon.ContextMenu.MenuItems.Add("Exit", PrivateHandleMenuItemExit);
        }

        public void ShowBalloonMessage(string Title, string Message, bool Force = false, ToolTipIcon Icon = ToolTipIcon.None, object Tag = null)
        {
            // A message is shown when balloons are enabled in settings or Force is true; otherwise
            // it is dropped, not queued.
            if (PCUiUserControlFlyoutSettings.Instance.EnableBalloonMessageIsChecked |  Force)
            {
                // While a balloon is up, only the title, message and Force are queued; the icon
                // and Tag are not kept, so a queued message later appears without them.
                if (m_isBalloonVisible)
                {
                    m_BalloonTitle.Push(Title);
                    m_BalloonMessage.Push(Message);
                    m_BalloonForce.Push(Force);
                }
                else
                {
                    m_NotifyIcon.Tag = Tag;
                    m_NotifyIcon.ShowBalloonTip(500, Title, Message, Icon);
                }
            }
        }

        // Private
        private void PrivateHandleStateChanged(object Sender, EventArgs e)
        {
            bool _MinimizeToTray = false;
            // The setting is reread from the registry on every state change and stays false unless
            // the read sets it.
            PCUtilRegistry.GetRegistryValueCurrentUser("SOFTWARE\\Welmenia\\PodiumSuite\\Settings", "MinimizeToTray", ref _MinimizeToTray);
            if (_MinimizeToTray && WindowState.Minimized == m_Window.WindowState)
            {
                PrivateMinimizeToTray(true);
            }

            // This check runs after the minimize check, so a restore triggered by a click puts the
            // taskbar entry and window styles back.
            if (m_isIconOrBalloonClicked)
            {
                PrivateMinimizeToTray(false);
                m_isIconOrBalloonClicked = false;
            }
        }

        private void PrivateMinimizeToTray(bool IsToMinimizeToTray)
        {
            // Reset first so the restore path needs no separate line; the minimize path turns it
            // off again.
            m_Window.ShowInTaskbar = true;
            if (IsToMinimizeToTray)
            {
                m_Window.ShowInTaskbar = false;
                m_SavedWindowStyle = m_Window.WindowStyle;
                m_Window.WindowStyle = WindowStyle.None;
                IntPtr handle = new WindowInteropHelper(m_Window).Handle;
                // Adding WS_EX_TOOLWINDOW and removing WS_EX_APPWINDOW keeps the window out of the
                // task switcher. For example, an extended style of 0x00040100 becomes 0x00040180
                // and then 0x00000180.
                SetWindowLong(handle, GWL_EX_STYLE, (GetWindowLong(handle, GWL_EX_STYLE) | WS_EX_TOOLWINDOW) & ~WS_EX_APPWINDOW);

                if (!m_isBalloonMinimizedNotificationShown)
                {
                    m_isBalloonMinimizedNotificationShown = true;
                    ShowBalloonMessage("FanaLab", "FanaLab minimized to tray");
                }
            }
            else
            {
                // Restores the border style saved when minimizing and reverses the extended-style
                // change.
                m_Window.WindowStyle = m_SavedWindowStyle;
                IntPtr handle = new WindowInteropHelper(m_Window).Handle;
                SetWindowLong(handle, GWL_EX_STYLE, (GetWindowLong(handle, GWL_EX_STYLE) & ~WS_EX_TOOLWINDOW) | WS_EX_APPWINDOW);
            }
        }

        private void PrivateHandleNotifyIconClicked(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Left == e.Button)
            {
                m_isIconOrBalloonClicked = true;
                m_Window.WindowState = WindowState.Normal;
            }
        }

        private void PrivateHandleNotifyBalloonClicked(object sender, EventArgs e)
        {
            m_isIconOrBalloonClicked = true;
            m_Window.WindowState = WindowState.Normal;

            NotifyIcon ni = sender as NotifyIcon;
            if (ni.Tag != null)
            {
                PrivateLaunchBrowserForUpdate(ni.Tag.ToString());
            }

            // A click closes the balloon without raising the Closed event.
            PrivateHandleNotifyBalloonClosed(sender, e);
        }

        private void PrivateHandleNotifyBalloonShown(object sender, EventArgs e)
        {
            m_isBalloonVisible = true;
        }

        private void PrivateHandleNotifyBalloonClosed(object sender, EventArgs e)
        {
            m_isBalloonVisible = false;
            // Visibility is cleared first, so the re-show below displays directly instead of going
            // back on the stacks; the popped Force flag is reapplied, but the settings check is
            // evaluated again.
            if (m_BalloonTitle.Count > 0)
            {
                ShowBalloonMessage(m_BalloonTitle.Pop(), m_BalloonMessage.Pop(), m_BalloonForce.Pop());
            }
        }

        private void PrivateHandleMenuItem(object sender, EventArgs e)
        {
            String _Game = ((MenuItem)sender).Text.ToString();
            // The lookup uses the item's text, so the title must have been mapped by
            // ContextMenuBuild.
            int _Index = m_ContextMenuMapGameIndex[_Game];
            PCUiUserControlListboxGames.Instance.GameListLaunchGameCommand.Execute(_Index);

        }

        private void PrivateHandleMenuItemExit(object sender, EventArgs e)
        {
            // The icon is hidden and disposed before shutdown so it does not stay in the
            // notification area.
            Dispose();
            System.Windows.Application.Current.Shutdown();
        }

        private void PrivateLaunchBrowserForUpdate(string ZipLink)
        {
            // Empty pieces, such as those from a leading, trailing or doubled '@', are dropped;
            // each remaining link is opened through the shell, so its default handler is used.
            string[] Links = ZipLink.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            // @ symbol will be use as a separtor for multiple Zip Links

            foreach (string Link in Links)
            {
                System.Diagnostics.Process Browser = new System.Diagnostics.Process();
                Browser.StartInfo.UseShellExecute = true;
                Browser.StartInfo.FileName = Link;
                try
                {
                    Browser.Start();
                }

                catch (Exception ex)
                {
                    LOGGER.Trace(LOG_LEVEL.ERROR, "PCTrayManager::PrivateLaunchBrowserForUpdate | Browser.Start() Failed! " + ex.Message.ToString());
                }
            }
        }
    }
}
