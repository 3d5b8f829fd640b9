/*
 * Holds one shared open/closed flag for the logging-filters flyout. The settings flyout's
 * live-log-settings command sets this flag to true.
 */
namespace ObriRio
{
    public class PCUiUserControlFlyoutLoggingFilters : PCUiModelBase
    {
        #region Singleton Initialization
        public static PCUiUserControlFlyoutLoggingFilters Instance = new PCUiUserControlFlyoutLoggingFilters();
        #endregion


        #region Properties - bool m_IsOpen
        private bool m_IsOpenSettings;
        public bool IsOpenSettings
        {
            get
            {
                return m_IsOpenSettings;
            }
            set
            {
                m_IsOpenSettings = value;
                // Notifies on every assignment, even when the value is unchanged.
                OnPropertyChanged("IsOpenSettings");
            }
        }
        #endregion
    }
}
