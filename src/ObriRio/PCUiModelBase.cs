/*
 * Base for UI models that notify subscribers when a named property changes.
 */
using System;
using System.ComponentModel;

namespace ObriRio
{
    public class PCUiModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string Name)
        {
            try
            {
                // Does nothing when no handler is subscribed; a NullReferenceException thrown by a
                // handler goes to LOGGER.Trace with the property name and is not rethrown.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
            }
            catch (NullReferenceException ex)
            { LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiModelBase::OnPropertyChanged | PropertyChanged?.Invoke Failed! (" + Name + ") | " + ex.Message.ToString()); }
        }
    }
}
