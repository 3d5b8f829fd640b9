/*
 * Pairs a code-behind-only three-digit LED panel control with a bindable setting object that
 * stores one LED's priority level in IntValue. The main constructor seeds the base with the
 * default level, then replaces IntValue with the value read from the current user's registry key
 * for this LED, or with the default when that entry is missing. Its Command converts the bound
 * parameter to an int and passes it to PrivateIconSet, which also adjusts the other LED settings
 * in PCUiUserControlTabLed.ItemSettingsDisplayLed when the level is hidden or show. Key, Hint,
 * IsTelemetryAvailable and the four priority flags raise property-change notifications for
 * binding.
 */
using System;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlDockPanelLedThreeDigit.xaml
    /// </summary>
    public partial class UserControlDockPanelLedThreeDigit : UserControl
    {
        public UserControlDockPanelLedThreeDigit()
        {
            InitializeComponent();
        }        
    }

    public class PCLedDisplayControlBindingValue : ControlBindingValue
    {
        private string m_Key;
        private string m_Hint;
        private bool m_IsTelemetryAvailable;

        private bool m_IsPrio0Enabled;
        private bool m_IsPrio1Enabled;
        private bool m_IsPrio2Enabled;
        private bool m_IsPrio3Enabled;

        public PCLedDisplayControlBindingValue() : base()
		{
		}

        /// <summary>
        /// Copies the base state through base(Copy) and then each property this class adds; Clone
        /// relies on it so a clone keeps its concrete type.
        /// </summary>
        public PCLedDisplayControlBindingValue(PCLedDisplayControlBindingValue Copy) : base(Copy)
        {
            RequiredTelemetry = Copy.RequiredTelemetry;
            Key = Copy.Key;
            Hint = Copy.Hint;
            IsTelemetryAvailable = Copy.IsTelemetryAvailable;
            IsPrio0Enabled = Copy.IsPrio0Enabled;
            IsPrio1Enabled = Copy.IsPrio1Enabled;
            IsPrio2Enabled = Copy.IsPrio2Enabled;
            IsPrio3Enabled = Copy.IsPrio3Enabled;
        }
        
        public PCLedDisplayControlBindingValue(LED_PRIORITY_LEVEL defaultPrioLevel, string key, string label, string hint, bool isTelemetryAvailable,bool isPrio0Enabled, bool isPrio1Enabled, bool isPrio2Enabled, bool isPrio3Enabled, string[] requiredTelemetry, int order) : 
            base( (int)defaultPrioLevel , typeof(int), key, "ThreeDigitLed" , label, CBVDisplayType.LED_DISPLAY, "SOFTWARE\\Welmenia\\PodiumSuite\\Led\\ThreeDigit", key, null, 0)
		{
            IsPrio0Enabled = isPrio0Enabled;
            IsPrio1Enabled = isPrio1Enabled;
            IsPrio2Enabled = isPrio2Enabled;
            IsPrio3Enabled = isPrio3Enabled;
            Key = key;
            Order = order;
			Label = label;
			Hint = hint;            
            RequiredTelemetry   = requiredTelemetry;
            IsTelemetryAvailable = isTelemetryAvailable;

            // OVERRIDE Default Value with the value saved into the registry
            Int32 Property = 0;
            // A stored registry value wins over defaultPrioLevel; when the entry is absent the
            // helper creates it and returns false, so the default level is used for this run.
            if (PrivateRegistryPropertyGet("SOFTWARE\\Welmenia\\PodiumSuite\\Led\\ThreeDigit", Key, ref Property))
            {
                IntValue = Property;
            }
            else
            {
                IntValue = (Int32)defaultPrioLevel;
            }

            // The bound parameter goes through Convert.ToInt32, so a string such as "2" from XAML
            // becomes level 2, while a non-numeric parameter makes the conversion throw.
            Command = new PCUiCommandRelay((param) => {  PrivateIconSet(Convert.ToInt32(param));});
        }

        public string[] RequiredTelemetry { get; set; }
        public string Key
        {
            get { return m_Key; }
            set
            {
                m_Key = value;
                OnPropertyChanged("Key");
            }
        }
        public string Hint
        {
            get { return m_Hint; }
            set
            {
                m_Hint = value;
                OnPropertyChanged("Hint");
            }
        }
        public bool IsTelemetryAvailable
        {
            get { return m_IsTelemetryAvailable; }
            set {
                m_IsTelemetryAvailable = value;
                OnPropertyChanged("IsTelemetryAvailable");
            }
        }
        /// <summary>
        /// The four IsPrio setters notify only when the value actually changes, unlike Key, Hint
        /// and IsTelemetryAvailable, which notify on every assignment.
        /// </summary>
        public bool IsPrio0Enabled
        {
            get { return m_IsPrio0Enabled; }
            set
            {
                if(IsPrio0Enabled != value)
                {
                    m_IsPrio0Enabled = value;
                    OnPropertyChanged("IsPrio0Enabled");
                }
            }
        }
        public bool IsPrio1Enabled
        {
            get { return m_IsPrio1Enabled; }
            set
            {
                if (IsPrio1Enabled != value)
                { 
                    m_IsPrio1Enabled = value;
                    OnPropertyChanged("IsPrio1Enabled");
                }
            }
        }
        public bool IsPrio2Enabled
        {
            get { return m_IsPrio2Enabled; }
            set
            {
                if (m_IsPrio2Enabled != value)
                { 
                    m_IsPrio2Enabled = value;
                    OnPropertyChanged("IsPrio2Enabled");
                }
            }
        }

        public bool IsPrio3Enabled
        {
            get { return m_IsPrio3Enabled; }
            set {
                if (m_IsPrio3Enabled != value)
                {
                    m_IsPrio3Enabled = value;
                    OnPropertyChanged("IsPrio3Enabled");
                }
            }
        }
        // Always return the derived class here (a bit redundant to the base class function).
        public override object Clone()
        {
            return new PCLedDisplayControlBindingValue(this);
        }

        // The search in a collection is common enough that it warrant it's own function
        // every derived classes will have to reimplement this function
        public static PCLedDisplayControlBindingValue Find(string Id, PCLedControlBindingValueContainer Collection)
        {
            // Linear scan of the key/value pairs: the first pair whose key equals Id is returned,
            // cast through object, so a value of another type throws InvalidCastException, and an
            // Id that is not found yields null.
            foreach (var element in Collection)
            {
                if (Id == element.Key)
                {
                    return (PCLedDisplayControlBindingValue)(object)element.Value;
                }
            }
            return null;
        }
        /**********************************************************************
         * 0:HIDDEN, 1:LOW, 2:MED, 3:HIGH, 4:SHOW
         **********************************************************************/
        private void PrivateIconSet(int level)
        {
            // Hidden and show act across the whole LED list: this LED gets 0 or 4, and when
            // hiding, any other LED already at 0 is moved to 4. Example: LED A is at 0 and LED B
            // picks 0, so A becomes 4 and B ends at 0; picking levels 1 to 3 touches no other
            // item.
            if( 0 == level || 4 == level)
            {
                foreach (var element in PCUiUserControlTabLed.ItemSettingsDisplayLed.Values )
                {
                    if (element is PCLedDisplayControlBindingValue  Item )
                    {
                        if (this.Key == Item.Key)
                        {
                            (Item as PCLedDisplayControlBindingValue).IntValue = 0 == level ? 0 : 4;
                        }
                        else if (0 == Item.IntValue && 0 == level)
                        {
                            (Item as PCLedDisplayControlBindingValue).IntValue = 4;
                        }                        
                    }
                }
            }
            // Assigned last so this LED ends at the requested level even when the loop did not
            // find it in the shared collection.
            IntValue = level;
        }
        // We are not using the pcregedit wrapper found in pcutil.*
        // Because this one is to be called only once per LEd.
        private bool PrivateRegistryPropertyGet(string LedSubkey, String Property, ref int Value)
        {
             // On a failed read the entry is created with whatever Value holds on entry, which is
             // 0 when called from the constructor, and false is still returned.
             if (PCUtilRegistry.GetRegistryValueCurrentUser(LedSubkey, Property, ref Value) == false)
             {
                 PCUtilRegistry.CreateRegistryValueCurrentUser(LedSubkey, Property, Value);
                 return false;
             }
             return true;
        }
    }
}
