/*
 * Models one settings row for data binding: a value of a chosen Type plus its label, display kind,
 * order, XML key, and optional command and telemetry list. Every value write goes through
 * PrivateSet, whether it comes from the typed properties, from text, from the default or from
 * another row. PrivateSet converts the value to Type, skips unchanged values and raises one
 * PropertyChanged with an empty name. When a registry subkey and name are set and the row is not a
 * copy, it also writes the value under the current user. The full constructor reads that same
 * registry value at creation, so a stored setting overrides the default passed in. CBVDisplayType
 * holds the short codes kept in DisplayType.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;

namespace ObriRio
{
    /// <summary>
    /// How the view shows a setting row: a plain number, a toggle, a unit, an LED row or a
    /// tuning-menu item (TM_*, one per tuning-menu value).
    /// </summary>
    public static class CBVDisplayType
    {
        /// <summary>
        /// Codes are plain shorts, so they can be stored in DisplayType and compared directly.
        /// </summary>
        public const short NULL = 0, REGULAR = 1, TOGGLE = 2, PERCENTAGE = 3, ANGLE = 4, MS = 5, SEC = 6, KPH = 7, LITERS = 8, CELSIUS = 9, Nm = 10;
        public const short RPM_VALUE = 11, RPM_PERCENTAGE = 12, RPM_INTERVAL = 13, PER_GEAR = 14, SETUPIDX = 15;
        public const short LED_REVANDFLAG = 16, LED_BACKLIGHTBUTTONS = 17, LED_DISPLAY = 18;
        public const short TM_SEN = 20, TM_FF = 21, TM_SHO = 22, TM_DRI = 23, TM_FFS = 24, TM_INT = 25, TM_FOR = 26, TM_SPR = 27, TM_DPR = 28;
        public const short TM_BLI = 29, TM_MPS = 30, TM_AP = 31, TM_BRF = 32, TM_BIL = 33, TM_ROT = 34, TM_FUL = 35;
    }

    /// <summary>
    /// One settings row. The value is held converted to Type and read through IntValue,
    /// BoolValue, DoubleValue or LongValue. With a registry location, the constructor loads the
    /// stored value and every change is written back, except on clones.
    /// </summary>
    public class ControlBindingValue : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Held already converted to Type where the conversion succeeds; a failed conversion leaves
        /// the original object.
        /// </summary>
        private object m_Value;
        private string m_Label = "";
        private short m_DisplayType;
        private int m_Order;
        /// <summary>
        /// The view fields from here down are stored as given and never touch the registry.
        /// </summary>
        private object m_TelemetryValue;
        private ObservableCollection<TelemetryItem> m_TelemetryItems;
        private int m_XmlAttributeValue;
        private float m_RevLedValue;
        private ICommand m_Command;
        /// <summary>
        /// Set first by copies, so their later changes skip the registry write.
        /// </summary>
        protected bool m_IsClone;

        public event PropertyChangedEventHandler PropertyChanged;

        public ControlBindingValue() { }

        /// <summary>
        /// Copies each field one by one. TelemetryItems and Command stay the same instances as in
        /// Copy, while the backlight command slots and PropertyChanged subscribers are not carried
        /// over. No registry read happens here, unlike the full constructor.
        /// </summary>
        public ControlBindingValue(ControlBindingValue Copy)
        {
            m_IsClone = true;
            Type = Copy.Type;
            m_Value = Copy.m_Value;
            DefaultValue = Copy.DefaultValue;
            m_Label = Copy.m_Label;
            XmlKey = Copy.XmlKey;
            XmlParentNodeName = Copy.XmlParentNodeName;
            RegistrySubkey = Copy.RegistrySubkey;
            RegistryName = Copy.RegistryName;
            m_DisplayType = Copy.m_DisplayType;
            m_Order = Copy.m_Order;
            m_Command = Copy.m_Command;
            m_TelemetryValue = Copy.m_TelemetryValue;
            m_TelemetryItems = Copy.m_TelemetryItems;
            XmlAttribute = Copy.XmlAttribute;
            m_XmlAttributeValue = Copy.m_XmlAttributeValue;
            m_RevLedValue = Copy.m_RevLedValue;
        }

        /// <summary>
        /// These shorter overloads pass empty registry names, so such rows never read or write the
        /// registry.
        /// </summary>
        public ControlBindingValue(object value, Type type) : this(value, type, "", "", "", CBVDisplayType.NULL, "", "", null, 0) { }

        public ControlBindingValue(object value, Type type, string label, short displayType, int order = 0) : this(value, type, "", "", label, displayType, "", "", null, order) { }

        public ControlBindingValue(object value, Type type, string xmlKey, string xmlParentNode, string label, short displayType = CBVDisplayType.NULL, int order = 0)
            : this(value, type, xmlKey, xmlParentNode, label, displayType, "", "", null, order) { }

        /// <summary>
        /// value is both the current value and DefaultValue; a value stored under
        /// registrySubkey\registryName replaces the current one.
        /// </summary>
        public ControlBindingValue(object value, Type type, string xmlKey, string xmlParentNode, string label, short displayType, string registrySubkey, string registryName, ICommand command = null, int order = 0)
        {
            // Type is set before PrivateConvert runs, because the conversion targets it.
            Type = type;
            // DefaultValue keeps the object as passed, unconverted; DefaultValueApply converts it
            // on use.
            DefaultValue = value;
            m_Value = PrivateConvert(value);
            XmlKey = xmlKey;
            XmlParentNodeName = xmlParentNode;
            m_Label = label;
            m_DisplayType = displayType;
            // Null names become empty, so the empty-string checks here and in PrivateSet cover
            // them.
            RegistrySubkey = registrySubkey ?? "";
            RegistryName = registryName ?? "";
            m_Command = command;
            m_Order = order;

            string Stored = null;
            // Both names must be set. When the lookup returns false, the converted default stays.
            if (RegistrySubkey != "" && RegistryName != "" && PCUtilRegistry.GetRegistryValueCurrentUser(RegistrySubkey, RegistryName, ref Stored))
            {
                // The parsed value is stored directly, not through PrivateSet, so construction
                // raises no event and writes nothing back. A parse failure keeps the default and
                // is only logged.
                try { m_Value = PrivateParse(Stored); }
                catch (Exception Ex) { LOGGER.Trace(LOG_LEVEL.ERROR, "ControlBindingValue | Registry value " + RegistryName + " unreadable: " + Ex.Message); }
            }
        }

        /// <summary>
        /// Runs the full constructor first, including the registry read, then attaches the
        /// telemetry list and the XML attribute.
        /// </summary>
        public ControlBindingValue(object value, Type type, ObservableCollection<TelemetryItem> telemetryItems, string xmlAttribute, int xmlAttributeValue, string xmlKey, string xmlParentNode, string label,
                                   short displayType, string registrySubkey, string registryName, ICommand command, int order)
            : this(value, type, xmlKey, xmlParentNode, label, displayType, registrySubkey, registryName, command, order)
        {
            m_TelemetryItems = telemetryItems;
            XmlAttribute = xmlAttribute;
            m_XmlAttributeValue = xmlAttributeValue;
        }

        /// <summary>
        /// May be null. In that case values are stored and compared as given, and parsed text stays
        /// a string.
        /// </summary>
        public Type Type { get; set; }
        public object DefaultValue { get; set; }
        public string XmlKey { get; set; }
        public string XmlParentNodeName { get; set; }
        public string RegistrySubkey { get; set; } = "";
        public string RegistryName { get; set; } = "";
        public string XmlAttribute { get; set; }

        /// <summary>
        /// Each getter converts the stored value to its own type, so one row can be read several
        /// ways: a double 2.5 reads as IntValue 2 (halves round to even) and as BoolValue true.
        /// Setters convert to Type, not to the property's type, so IntValue = 3 on a double row
        /// stores 3.0.
        /// </summary>
        public int IntValue { get { return (int)PrivateGet(typeof(int)); } set { PrivateSet(value); } }
        public bool BoolValue { get { return (bool)PrivateGet(typeof(bool)); } set { PrivateSet(value); } }
        public double DoubleValue { get { return (double)PrivateGet(typeof(double)); } set { PrivateSet(value); } }
        public long LongValue { get { return (long)PrivateGet(typeof(long)); } set { PrivateSet(value); } }

        /// <summary>
        /// These plain properties raise PropertyChanged on every set, even with an equal value,
        /// unlike the value setters.
        /// </summary>
        public object TelemetryValue { get { return m_TelemetryValue; } set { m_TelemetryValue = value; OnPropertyChanged("TelemetryValue"); } }
        public string Label { get { return m_Label; } set { m_Label = value; OnPropertyChanged("Label"); } }
        public short DisplayType { get { return m_DisplayType; } set { m_DisplayType = value; OnPropertyChanged("DisplayType"); } }
        public int Order { get { return m_Order; } set { m_Order = value; OnPropertyChanged("Order"); } }
        public ObservableCollection<TelemetryItem> TelemetryItems { get { return m_TelemetryItems; } set { m_TelemetryItems = value; OnPropertyChanged("TelemetryItems"); } }
        public int XmlAttributeValue { get { return m_XmlAttributeValue; } set { m_XmlAttributeValue = value; OnPropertyChanged("XmlAttributeValue"); } }
        public float RevLedValue { get { return m_RevLedValue; } set { m_RevLedValue = value; OnPropertyChanged("RevLedValue"); } }
        public ICommand Command { get { return m_Command; } set { m_Command = value; OnPropertyChanged("Command"); } }

        /// <summary>
        /// Command slots of the backlight-button row; the button view model fills them.
        /// </summary>
        public ICommand ColorChanged { get; set; }
        /// <summary>
        /// These command slots are auto-properties that raise no PropertyChanged, so a binding sees
        /// only the value present when it first reads them.
        /// </summary>
        public ICommand ConstantColorChanged { get; set; }
        public ICommand Telemetry1ColorChanged { get; set; }
        public ICommand Telemetry2ColorChanged { get; set; }
        public ICommand Telemetry3ColorChanged { get; set; }
        public ICommand RevLedColorChanged { get; set; }
        public ICommand RevLedFlashColorChanged { get; set; }
        public ICommand RGBDefault { get; set; }
        public ICommand CopyBrightnessToAll { get; set; }
        public ICommand CopyColor1 { get; set; }
        public ICommand CopyColor2 { get; set; }
        public ICommand CopyColor3 { get; set; }
        public ICommand CopyColor4 { get; set; }
        public ICommand CopyColor5 { get; set; }
        public ICommand CopyColor6 { get; set; }
        public ICommand CopyColor7 { get; set; }
        public ICommand CopyColor8 { get; set; }
        public ICommand CopyColor9 { get; set; }
        public ICommand CopyColor10 { get; set; }
        public ICommand CopyColor11 { get; set; }
        public ICommand CopyColor12 { get; set; }
        public ICommand CopyColor1Telemetry1 { get; set; }
        public ICommand CopyColor2Telemetry1 { get; set; }
        public ICommand CopyColor3Telemetry1 { get; set; }
        public ICommand CopyColor4Telemetry1 { get; set; }
        public ICommand CopyColor5Telemetry1 { get; set; }
        public ICommand CopyColor6Telemetry1 { get; set; }
        public ICommand CopyColor7Telemetry1 { get; set; }
        public ICommand CopyColor8Telemetry1 { get; set; }
        public ICommand CopyColor9Telemetry1 { get; set; }
        public ICommand CopyColor10Telemetry1 { get; set; }
        public ICommand CopyColor11Telemetry1 { get; set; }
        public ICommand CopyColor12Telemetry1 { get; set; }
        public ICommand CopyColor1Telemetry2 { get; set; }
        public ICommand CopyColor2Telemetry2 { get; set; }
        public ICommand CopyColor3Telemetry2 { get; set; }
        public ICommand CopyColor4Telemetry2 { get; set; }
        public ICommand CopyColor5Telemetry2 { get; set; }
        public ICommand CopyColor6Telemetry2 { get; set; }
        public ICommand CopyColor7Telemetry2 { get; set; }
        public ICommand CopyColor8Telemetry2 { get; set; }
        public ICommand CopyColor9Telemetry2 { get; set; }
        public ICommand CopyColor10Telemetry2 { get; set; }
        public ICommand CopyColor11Telemetry2 { get; set; }
        public ICommand CopyColor12Telemetry2 { get; set; }
        public ICommand CopyColor1Telemetry3 { get; set; }
        public ICommand CopyColor2Telemetry3 { get; set; }
        public ICommand CopyColor3Telemetry3 { get; set; }
        public ICommand CopyColor4Telemetry3 { get; set; }
        public ICommand CopyColor5Telemetry3 { get; set; }
        public ICommand CopyColor6Telemetry3 { get; set; }
        public ICommand CopyColor7Telemetry3 { get; set; }
        public ICommand CopyColor8Telemetry3 { get; set; }
        public ICommand CopyColor9Telemetry3 { get; set; }
        public ICommand CopyColor10Telemetry3 { get; set; }
        public ICommand CopyColor11Telemetry3 { get; set; }
        public ICommand CopyColor12Telemetry3 { get; set; }
        public ICommand CopyColor1RevLEDs { get; set; }
        public ICommand CopyColor2RevLEDs { get; set; }
        public ICommand CopyColor3RevLEDs { get; set; }
        public ICommand CopyColor4RevLEDs { get; set; }
        public ICommand CopyColor5RevLEDs { get; set; }
        public ICommand CopyColor6RevLEDs { get; set; }
        public ICommand CopyColor7RevLEDs { get; set; }
        public ICommand CopyColor8RevLEDs { get; set; }
        public ICommand CopyColor9RevLEDs { get; set; }
        public ICommand CopyColor10RevLEDs { get; set; }
        public ICommand CopyColor11RevLEDs { get; set; }
        public ICommand CopyColor12RevLEDs { get; set; }

        /// <summary>
        /// Invariant text of the value, as written into the settings XML ("True", "86.5").
        /// </summary>
        public string GetValueAsString()
        {
            // The invariant culture keeps '.' as the decimal sign whatever the machine locale, so
            // the text round-trips through SetValueFromString. A null value gives an empty string.
            return Convert.ToString(m_Value, CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>
        /// Parses Text by Type: bools take "True"/"False" or a number, numbers accept ',' as
        /// the decimal sign. Unparsable text is logged and the value kept.
        /// </summary>
        public void SetValueFromString(string Text)
        {
            // Parsing and setting share one try block, so a parse error leaves the value, the
            // event and the registry untouched.
            try { PrivateSet(PrivateParse(Text)); }
            catch (Exception Ex) { LOGGER.Trace(LOG_LEVEL.ERROR, "ControlBindingValue::SetValueFromString | " + XmlKey + " = '" + Text + "' Failed! " + Ex.Message); }
        }

        public void DefaultValueApply()
        {
            // Goes through PrivateSet, so restoring the default also fires the event and writes
            // the registry when the value differs.
            PrivateSet(DefaultValue);
        }

        /// <summary>
        /// Takes over the other row's value in place, so everyone holding this row sees it.
        /// </summary>
        public void SetValueFromControlBinding(ControlBindingValue Other)
        {
            // The other row's value is converted to this row's Type; for example, a bool row
            // taking an int 1 becomes true.
            PrivateSet(Other.m_Value);
        }

        public virtual object Clone()
        {
            // The copy constructor marks the result as a clone, so edits to it never reach the
            // registry.
            return new ControlBindingValue(this);
        }

        protected void OnPropertyChanged(string Name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
        }

        private object PrivateParse(string Text)
        {
            // Bools accept "True" or "False" in any letter case, and otherwise any number, with
            // nonzero meaning true: "1" gives true, "0" gives false, and "yes" throws.
            if (Type == typeof(bool))
            {
                bool Flag;
                return bool.TryParse(Text, out Flag) ? Flag : 0 != double.Parse(Text, CultureInfo.InvariantCulture);
            }
            // Rows without a Type, and string rows, keep the text unchanged.
            if (Type == null || Type == typeof(string))
            {
                return Text;
            }
            // Every other Type parses as double, which PrivateSet later converts: "86,5" becomes
            // "86.5" and then 86.5. Text such as "1,234.5" fails, because the replace yields two
            // dots.
            return double.Parse(Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private object PrivateConvert(object Value)
        {
            // Without a Type nothing is converted, and null passes through unchanged.
            if (Type == null || Value == null)
            {
                return Value;
            }
            // Numeric conversion rounds rather than truncates, with halves going to the even
            // neighbour: 86.5 on an int row gives 86, and 87.5 gives 88.
            try { return Convert.ChangeType(Value, Type, CultureInfo.InvariantCulture); }
            catch { return Value; }
        }

        private object PrivateGet(Type Target)
        {
            // A null value reads as 0 of the target type. A value that cannot be converted, such
            // as text read as int, yields the type's default (0 or false) instead of throwing.
            try { return Convert.ChangeType(m_Value ?? 0, Target, CultureInfo.InvariantCulture); }
            catch { return Activator.CreateInstance(Target); }
        }

        /// <summary>
        /// Stores the converted value, raises PropertyChanged and writes the registry.
        /// An unchanged value does nothing.
        /// </summary>
        private void PrivateSet(object Value)
        {
            object NewValue = PrivateConvert(Value);
            // Equals on boxed values also compares the runtime type, so int 5 and double 5.0 count
            // as different.
            if (Equals(NewValue, m_Value))
            {
                return;
            }
            m_Value = NewValue;
            // One event with an empty name refreshes all four value views; the view models push a
            // whole profile per event, so one event per change is enough.
            OnPropertyChanged(string.Empty);

            // Clones, rows without both registry names, and null values stop here, after the event
            // has been raised.
            if (m_IsClone || RegistrySubkey == "" || RegistryName == "" || NewValue == null)
            {
                return;
            }
            // Picks the registry overload by runtime type: short widens to int, float widens to
            // double, and anything else, such as a string, is stored as its invariant text.
            if (NewValue is bool) PCUtilRegistry.SetRegistryValueCurrentUser(RegistrySubkey, RegistryName, (bool)NewValue);
            else if (NewValue is int || NewValue is short) PCUtilRegistry.SetRegistryValueCurrentUser(RegistrySubkey, RegistryName, Convert.ToInt32(NewValue));
            else if (NewValue is long) PCUtilRegistry.SetRegistryValueCurrentUser(RegistrySubkey, RegistryName, (long)NewValue);
            else if (NewValue is double || NewValue is float) PCUtilRegistry.SetRegistryValueCurrentUser(RegistrySubkey, RegistryName, Convert.ToDouble(NewValue));
            else PCUtilRegistry.SetRegistryValueCurrentUser(RegistrySubkey, RegistryName, GetValueAsString());
        }
    }
}
