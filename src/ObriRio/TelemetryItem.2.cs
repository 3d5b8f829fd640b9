/*
 * Holds one telemetry entry for display: id, name, required inputs, edit and flag options, an RGB
 * colour and a brightness. Only IsOnTelemetryList and IsTelemetryAvailable raise PropertyChanged,
 * so views bound to the other properties do not refresh when those change.
 */
using System;
using System.ComponentModel;

namespace ObriRio
{
    public class TelemetryItem : INotifyPropertyChanged
    {
        private int     m_Id;
        private string  m_Name;
        private string[]m_Requirement;
        private bool    m_Editable;
        private bool    m_IsFlag;
        private bool    m_IsMultoColor;
        private bool    m_IsOnTelemetryList;
        private bool    m_IsTelemetryAvailable;
        private int     m_Red;
        private int     m_Green;
        private int     m_Blue;
        private int     m_Brightness;


        /// <summary>
        /// Plain properties: setting them raises no PropertyChanged.
        /// </summary>
        public int    Id { get { return m_Id; } set { m_Id = value; }}
        public string Name { get { return m_Name; } set { m_Name = value; }}
        public string[] Requirement { get { return m_Requirement; } set { m_Requirement = value; }}
        public bool   Editable { get { return m_Editable; } set { m_Editable = value; }}
        public bool   IsFlag { get { return m_IsFlag; } set { m_IsFlag = value; }}
        public bool   IsMultiColor { get { return m_IsMultoColor; } set { m_IsMultoColor = value; }}
        public bool   IsOnTelemetryList { get { return m_IsOnTelemetryList; } set { m_IsOnTelemetryList = value; OnPropertyChanged("IsOnTelemetryList");}}
        public bool   IsTelemetryAvailable { get { return m_IsTelemetryAvailable; } set { m_IsTelemetryAvailable = value; OnPropertyChanged("IsTelemetryAvailable");}}
        public int    Red { get { return m_Red; } set { m_Red = value; }}
        public int    Green { get { return m_Green; } set { m_Green = value; }}
        public int    Blue { get { return m_Blue; } set { m_Blue = value; }}
        public int    Brightness { get { return m_Brightness; } set { m_Brightness = value; }}




        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name. An exception from a handler is caught and
        /// logged at ERROR level with the property name, so the setter that called it does not
        /// fail, but handlers after the failing one in the invocation list are not run.
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            try
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "TelemetryItem::OnPropertyChanged | PropertyChanged?.Invoke Failed! (" + Name + ") | "+ ex.Message.ToString());
            }
        }

    }

}
