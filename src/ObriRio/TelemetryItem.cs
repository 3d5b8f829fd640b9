/*
 * Holds one telemetry entry's settings: an id, a name, requirement strings, several flags, and an
 * RGB color with a brightness. The plain setters only store a value. Only IsOnTelemetryList and
 * IsTelemetryAvailable report changes through PropertyChanged, so a bound view refreshes on its
 * own only for those two. The other properties reach a view only when it reads them again.
 */
using ObriRio;
using System;

namespace ObriRio
{
    public class TelemetryItem : System.ComponentModel.INotifyPropertyChanged
    {
        private int m_Id;
        private string m_Name;
        /// <summary>
        /// The same array reference is stored and returned, with no copy and no null check.
        /// </summary>
        private string[] m_Requirement;
        private bool m_Editable;
        private bool m_IsFlag;
        private bool m_IsMultoColor;        
        private bool m_IsOnTelemetryList;
        private bool m_IsTelemetryAvailable;
        private int m_Red;
        private int m_Green;
        private int m_Blue;
        private int m_Brightness;


        public int Id
        {
            set { m_Id = value; }
            get { return m_Id; }
        }
        public string Name
        {
            set { m_Name = value; }
            get { return m_Name; }
        }
        public string[] Requirement
        {
            set { m_Requirement = value; }
            get { return m_Requirement; }
        }
        public bool Editable
        {
            set { m_Editable = value; }
            get { return m_Editable; }
        }
        public bool IsFlag
        {
            set { m_IsFlag = value; }
            get { return m_IsFlag; }
        }
        public bool IsMultiColor
        {
            set { m_IsMultoColor = value; }
            get { return m_IsMultoColor; }
        }
        public bool IsOnTelemetryList
        {
            // PropertyChanged is raised on every assignment, even when the new value equals the
            // old one.
            set { m_IsOnTelemetryList = value; OnPropertyChanged("IsOnTelemetryList");  }
            get { return m_IsOnTelemetryList; }
        }
        public bool IsTelemetryAvailable
        {
            set { m_IsTelemetryAvailable = value; OnPropertyChanged("IsTelemetryAvailable"); }
            get { return m_IsTelemetryAvailable; }
        }
        public int Red
        {
            set { m_Red = value; }
            get { return m_Red; }
        }
        public int Green
        {
            set { m_Green = value; }
            get { return m_Green; }
        }
        public int Blue
        {
            set { m_Blue = value; }
            get { return m_Blue; }
        }
        public int Brightness
        {
            set { m_Brightness = value; }
            get { return m_Brightness; }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Other code can call this public method to raise a notification for any property name. If
        /// a handler throws, the exception is caught and its message goes to LOGGER.Trace at ERROR
        /// level, so the setter that called this still finishes normally.
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            try
            {
                // The null-conditional call raises nothing when no handler is subscribed.
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(Name));
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "TelemetryItem::OnPropertyChanged | PropertyChanged?.Invoke Failed! (" + Name + ") | " + ex.Message.ToString());
            }
        }
    }
}
