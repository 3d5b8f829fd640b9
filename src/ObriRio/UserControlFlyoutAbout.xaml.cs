/*
 * Shows the application version in the About flyout and supplies a view model whose command opens
 * the given address through the shell, logging any start failure instead of letting it propagate.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlFlyoutAbout.xaml
    /// </summary>
    public partial class UserControlFlyoutAbout : UserControl
    {
        public UserControlFlyoutAbout()
        {
            InitializeComponent();
            txtAboutVersion.Text = APP.APP_VERSION;
        }        
    }

    public class PCUiUserControlFlyoutAbout : PCUiModelBase
    {
        private System.Windows.Input.ICommand m_ImageClickLaunchBrowser = null;

        public System.Windows.Input.ICommand ImageClickLaunchBrowser
        {
            get
            {
                // The relay is built on first access and then reused; its can-execute callback
                // always allows execution.
                if (m_ImageClickLaunchBrowser == null)
                {
                    m_ImageClickLaunchBrowser = new PCUiCommandRelay(
                    param => { PrivateLaunchBrowser(param); },
                    param => { return true; }
                    );
                }

                return m_ImageClickLaunchBrowser;
            }
        }

        private void PrivateLaunchBrowser(object Url)
        {
            Process Browser = new Process();
            Browser.StartInfo.UseShellExecute = true;             // This property indicates that the shell should be used when starting the process.
            // The command parameter is cast straight to string, so a non-string parameter throws
            // before the try block; with UseShellExecute the string can be a web address handed to
            // the default handler.
            Browser.StartInfo.FileName = (string)Url;
            try
            {
                Browser.Start();
            }
            catch (Exception Ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlFlyoutAbout::PrivateLaunchBrowser | Browser.Start() Failed! " + Ex.Message.ToString());
            }
        }
        public PCUiUserControlFlyoutAbout()
        {
        }

        public static PCUiUserControlFlyoutAbout Instance = new PCUiUserControlFlyoutAbout();        
    }
}
