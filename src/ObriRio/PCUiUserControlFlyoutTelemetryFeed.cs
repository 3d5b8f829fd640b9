/*
 * A view model for a telemetry flyout, with a shared static Instance, a data source set through
 * Initialize, and bindable properties whose setters call OnPropertyChanged. GameTelemetryReady
 * copies the source's list into TelemetryList only while IsOpenSettings is true, so the list is
 * left unchanged while the settings view is closed. Initialize must run before GameTelemetryReady
 * is called with IsOpenSettings true, or the source field is still null there.
 */
using System.Windows.Controls;

namespace ObriRio
{
    public class PCUiUserControlFlyoutTelemetryFeed : PCUiModelBase
    {
        public static PCUiUserControlFlyoutTelemetryFeed Instance = new PCUiUserControlFlyoutTelemetryFeed();
        private PCGameTelemetryDataJsonShared m_TelemetryDataJsonShared;
        /// <summary>
        /// Starts as an empty collection, so bindings see a non-null list before the first
        /// telemetry update.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<PCGameTelemetryDataJsonShared.TelemetryItem> m_TelemetryList = new System.Collections.ObjectModel.ObservableCollection<PCGameTelemetryDataJsonShared.TelemetryItem>();

        public PCUiUserControlFlyoutTelemetryFeed()
        {}

        public void Initialize(PCGameTelemetryDataJsonShared TelemetryDataJsonShared)
        {
            m_TelemetryDataJsonShared = TelemetryDataJsonShared;
        }



        private bool m_IsOpenSettings = false;

        public bool IsOpenSettings
        {
            set { m_IsOpenSettings = value; OnPropertyChanged(nameof(IsOpenSettings)); }
            get
            {
                return m_IsOpenSettings;
            }
        }

        private float m_sus0 = 0;

        public float sus0
        {
            get { return m_sus0;}
            set { m_sus0 = value; OnPropertyChanged(nameof(sus0)); }
        }

        private float m_sus1 = 0;

        public float sus1
        {
            get { return m_sus1;}
            set { m_sus1 = value; OnPropertyChanged(nameof(sus1)); }
        }

        private float m_sus2 = 0;

        public float sus2
        {
            get { return m_sus2;}
            set { m_sus2 = value; OnPropertyChanged(nameof(sus2)); }
        }

        private float m_sus3 = 0;

        public float sus3
        {
            get { return m_sus3; }
            set { m_sus3 = value; OnPropertyChanged(nameof(sus3)); }
        }

        private string m_speed;

        public string speed
        {
            get { return m_speed; }
            set { m_speed = value; OnPropertyChanged(nameof(speed)); }
        }

        public void GameTelemetryReady()
        {
            if (m_IsOpenSettings)
            {
                // The collection is replaced as a whole through the setter rather than edited in
                // place, so the setter's notification makes bindings read the new list.
                TelemetryList = m_TelemetryDataJsonShared.DataKeyValuePairListGet();
            }
        }


         public System.Collections.ObjectModel.ObservableCollection<PCGameTelemetryDataJsonShared.TelemetryItem> TelemetryList
        {
            get { return m_TelemetryList; }
            set { m_TelemetryList = value; OnPropertyChanged(nameof(TelemetryList)); }
        }
    }
}
