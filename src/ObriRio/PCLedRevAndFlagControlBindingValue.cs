/*
 * Exposes one row of nine LEDs for data binding: each LED's colour index is kept in a field and
 * mirrored as a 4-bit nibble of the inherited LongValue, LED 1 in bits 32-35 down to LED 9 in bits
 * 0-3. Colours come from the per-user registry value named by Key, else from the packed
 * DefaultValue. Command toggles LEDs by 1-based number; LedPressedDown and LedPressedUp take
 * 0-based positions and open and close a palette popup or, when SingleColor is positive, toggle
 * that colour. The disabled flag is read from the registry at construction and written back on
 * change unless the row is a clone.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace ObriRio
{
    /// <summary>
    /// Example of the LongValue layout: 0x123456789 means LED 1 has index 1 and LED 9 has index 9,
    /// one hex digit per LED; every index setter also clears any bits above bit 35.
    /// </summary>
    public class PCLedRevAndFlagControlBindingValue : ControlBindingValue
    {
        private string  m_Key;
        private int     m_SingleColor;
        /// <summary>
        /// Colour index of LED 1, then LED 2 and on to LED 9 in the fields that follow; each is
        /// mirrored in its own nibble of LongValue by its property setter.
        /// </summary>
        private int     m_LedColorIndex1; 
        private int     m_LedColorIndex2; 
        private int     m_LedColorIndex3;
        private int     m_LedColorIndex4; 
        private int     m_LedColorIndex5; 
        private int     m_LedColorIndex6;
        private int     m_LedColorIndex7; 
        private int     m_LedColorIndex8; 
        private int     m_LedColorIndex9;
        private string  m_Hint;
        private bool    m_IsDisabled;
        private bool    m_IsTelemetryAvailable;
        private bool    m_IsOnTelemetryList;

        /// <summary>
        /// Popup state for palettes 0-11; the press handlers in this class open and close only 0-8,
        /// one per LED, using 0-based positions.
        /// </summary>
        private bool    m_IsPaletteOpen0;
        private bool    m_IsPaletteOpen1;
        private bool    m_IsPaletteOpen2;
        private bool    m_IsPaletteOpen3;
        private bool    m_IsPaletteOpen4; 
        private bool    m_IsPaletteOpen5; 
        private bool    m_IsPaletteOpen6;
        private bool    m_IsPaletteOpen7; 
        private bool    m_IsPaletteOpen8;
        private bool    m_IsPaletteOpen9;
        private bool    m_IsPaletteOpen10;
        private bool    m_IsPaletteOpen11;
        /// <summary>
        /// Backs IsPaletteFlashOpen0 to IsPaletteFlashOpen11; an array index equals the property
        /// suffix, because PrivatePaletteFlashOpenSet builds the notification name from it.
        /// </summary>
        private bool[]  m_IsPaletteFlashOpen = new bool[12];
        private int     m_Interval;
        private bool    m_HasInterval;
        private bool    m_HasRevLedInterval;
        private int     m_Brightness;

        /// <summary>
        /// Created lazily by their property getters and then cached, so every binding gets the same
        /// command instance.
        /// </summary>
        private ICommand m_LedDisabled;
        private ICommand m_RpmValuesDisabled;
        private ICommand m_LedPressedDown;
        private ICommand m_LedPressedUp;


        public PCLedRevAndFlagControlBindingValue()
        {}  
        /// <summary>
        /// Copies every bound setting of another row through the property setters, so each raises
        /// PropertyChanged and LongValue gets each index's nibble written again.
        /// </summary>
        public PCLedRevAndFlagControlBindingValue(PCLedRevAndFlagControlBindingValue Copy) : base((ControlBindingValue)Copy)
        {
            // Must come before IsDisabled is assigned below: the IsDisabled setter skips its
            // registry write only when m_IsClone is true.
            m_IsClone = true;

            RequiredTelemetry   = Copy.RequiredTelemetry;

            Key                 = Copy.Key;
            SingleColor         = Copy.SingleColor; 
            // Each assignment runs the nibble setter, so LongValue is rebuilt one LED at a time in
            // the order 1 to 9.
            LedColorIndex1      = Copy.LedColorIndex1; 
            LedColorIndex2      = Copy.LedColorIndex2;
            LedColorIndex3      = Copy.LedColorIndex3;
            LedColorIndex4      = Copy.LedColorIndex4;
            LedColorIndex5      = Copy.LedColorIndex5;
            LedColorIndex6      = Copy.LedColorIndex6;
            LedColorIndex7      = Copy.LedColorIndex7;
            LedColorIndex8      = Copy.LedColorIndex8;
            LedColorIndex9      = Copy.LedColorIndex9;

            Hint                = Copy.Hint;
            IsDisabled          = Copy.IsDisabled;
            IsDisabledByDefault = Copy.IsDisabledByDefault;
            IsTelemetryAvailable= Copy.IsTelemetryAvailable;
            IsOnTelemetryList   = Copy.IsOnTelemetryList;

            IsPaletteOpen0      = Copy.IsPaletteOpen0;
            IsPaletteOpen1      = Copy.IsPaletteOpen1;
            IsPaletteOpen2      = Copy.IsPaletteOpen2;
            IsPaletteOpen3      = Copy.IsPaletteOpen3;
            IsPaletteOpen4      = Copy.IsPaletteOpen4;
            IsPaletteOpen5      = Copy.IsPaletteOpen5;
            IsPaletteOpen6      = Copy.IsPaletteOpen6;
            IsPaletteOpen7      = Copy.IsPaletteOpen7;
            IsPaletteOpen8      = Copy.IsPaletteOpen8;
            IsPaletteOpen9      = Copy.IsPaletteOpen9;
            IsPaletteOpen10     = Copy.IsPaletteOpen10;
            IsPaletteOpen11     = Copy.IsPaletteOpen11;
            Interval            = Copy.Interval;
            HasInterval         = Copy.HasInterval;
            HasRevLedInterval   = Copy.HasRevLedInterval;
            Brightness          = Copy.Brightness;
        }
        /// <summary>
        /// Creates a row from its definition, passing key twice and the LED_REVANDFLAG display type
        /// to the base, then loads the disabled flag from the registry.
        /// </summary>
        public PCLedRevAndFlagControlBindingValue(string key, string label, string xmlParentNode, string hint, bool isTelemetryAvailable, string registrySubkey, int order, bool isDisabledDefault, string[] requiredTelemetry, int iSingleColor = 0, bool isOnTelemetryList = true)
            : base(-1, typeof (System.Int64), key, xmlParentNode, label, CBVDisplayType.LED_REVANDFLAG, registrySubkey, key)
        {
            Key                  = key;
            Order                = order;

            Label                = label;
            Hint                 = hint;
            IsTelemetryAvailable = isTelemetryAvailable;
            IsOnTelemetryList    = isOnTelemetryList;

            RequiredTelemetry    = requiredTelemetry;

            SingleColor          = iSingleColor;

            IsDisabledByDefault = isDisabledDefault;

            // Gives Command its 1-based toggle handler.
            SetCommand();

            // Holds the stored flag only when the read succeeds; RegRetVal tells whether it did.
            bool LedDisabled    = false;
            // Key and IsDisabledByDefault must already be set here: the value name is built from
            // Key, and IsDisabledByDefault is the fallback on a miss.
            bool RegRetVal = PCUtilRegistry.GetRegistryValueCurrentUser(RegistrySubkey, Key + "_IsDisabled", ref LedDisabled);

            // Assigning through the setter also writes the chosen value back under Key +
            // "_IsDisabled" when RegistrySubkey is non-empty and the row is not a clone, so on a
            // first run the default gets stored.
            IsDisabled = (true == RegRetVal) ? LedDisabled : IsDisabledByDefault;
        }

        /// <summary>
        /// Same as above; hasInterval tells the view that the row has a blink interval.
        /// </summary>
        public PCLedRevAndFlagControlBindingValue(string key, string label, string xmlParentNode, string hint, bool isTelemetryAvailable, bool hasInterval, string registrySubkey, int order, bool isDisabledDefault, string[] requiredTelemetry, int iSingleColor, bool isOnTelemetryList)
            : this(key, label, xmlParentNode, hint, isTelemetryAvailable, registrySubkey, order, isDisabledDefault, requiredTelemetry, iSingleColor, isOnTelemetryList)
        {
            // Set after the chained constructor has fully run, including its registry read;
            // HasInterval is the only extra state.
            HasInterval = hasInterval;
        }

        /// <summary>
        /// Sets Command, which toggles one LED: parameters are 1-based (1-9). Rows made with the
        /// empty constructor get it here.
        /// </summary>
        public void SetCommand()
        {
            // Convert.ToInt32 turns a null parameter into 0, which matches no LED, so such a call
            // does nothing; a non-numeric string throws.
            Command = new PCUiCommandRelay((param) => { PrivateGenericLedColorSet(Convert.ToInt32(param)); });
        }

        public void LedColorSetUsingDefaultOrRegistry()
        {
            Int64 Regval = -1;

            // -1 counts as "no stored colours". On a miss, PrivateRegistryPropertyGet has already
            // created the value with -1, the initial Regval.
            if (true == PrivateRegistryPropertyGet(RegistrySubkey, Key, ref Regval) && -1 != Regval)
            {
                // Regval carries all nine nibbles, e.g. 0x444111333 gives LEDs 1-3 index 4, LEDs
                // 4-6 index 1 and LEDs 7-9 index 3.
                LedColorSet(Regval);
            }
            else
            {
                // DefaultValue holds the packed value built by LedDefaultColorSet; a null
                // DefaultValue converts to 0 and sets every LED to index 0.
                LedColorSet(Convert.ToInt64(DefaultValue));
            }

        }

        /// <summary>
        /// Unpacks a packed value: each mask isolates one hex digit and the shift brings it down,
        /// e.g. 0x123456789 gives LedColorIndex1 = 1 up to LedColorIndex9 = 9. Bits above bit 35
        /// are ignored.
        /// </summary>
        public void LedColorSet(Int64 CombinedLedColor)
        {
            // The setters run in order 1 to 9, each raising PropertyChanged and rewriting its
            // nibble, so afterwards LongValue's low 36 bits equal CombinedLedColor's and any
            // higher bits are zero.
            LedColorIndex1 = (int)((CombinedLedColor & 0xF00000000) >> 32);
            LedColorIndex2 = (int)((CombinedLedColor & 0x0F0000000) >> 28);
            LedColorIndex3 = (int)((CombinedLedColor & 0x00F000000) >> 24);
            LedColorIndex4 = (int)((CombinedLedColor & 0x000F00000) >> 20);
            LedColorIndex5 = (int)((CombinedLedColor & 0x0000F0000) >> 16);
            LedColorIndex6 = (int)((CombinedLedColor & 0x00000F000) >> 12);
            LedColorIndex7 = (int)((CombinedLedColor & 0x000000F00) >> 8);
            LedColorIndex8 = (int)((CombinedLedColor & 0x0000000F0) >> 4);
            LedColorIndex9 = (int) (CombinedLedColor & 0x00000000F);


        }
        /// <summary>
        /// Same unpacking as LedColorSet(Int64) but reading LongValue itself, bringing the nine
        /// index fields and their bindings in line with the current LongValue.
        /// </summary>
        public void LedColorSetFromValue()
        {
            // LongValue is read again on each line after the previous setter has rewritten it;
            // since each setter only replaces its own nibble with the same digit, later reads
            // still see the original digits.
            LedColorIndex1 = (int)((LongValue & 0xF00000000) >> 32);
            LedColorIndex2 = (int)((LongValue & 0x0F0000000) >> 28);
            LedColorIndex3 = (int)((LongValue & 0x00F000000) >> 24);
            LedColorIndex4 = (int)((LongValue & 0x000F00000) >> 20);
            LedColorIndex5 = (int)((LongValue & 0x0000F0000) >> 16);
            LedColorIndex6 = (int)((LongValue & 0x00000F000) >> 12);
            LedColorIndex7 = (int)((LongValue & 0x000000F00) >> 8);
            LedColorIndex8 =  (int)((LongValue & 0x0000000F0) >> 4);
            LedColorIndex9 =  (int) (LongValue & 0x00000000F);


        }

        /// <summary>
        /// Sets the nine indexes directly; each must be 0-15, because the setters shift the int
        /// into place without masking it to 4 bits.
        /// </summary>
        public void LedColorSet(int ledColorIndex1, int ledColorIndex2, int ledColorIndex3, int ledColorIndex4, int ledColorIndex5, int ledColorIndex6, int ledColorIndex7, int ledColorIndex8, int ledColorIndex9 )
        {
            LedColorIndex1 = ledColorIndex1;
            LedColorIndex2 = ledColorIndex2;
            LedColorIndex3 = ledColorIndex3;
            LedColorIndex4 = ledColorIndex4;
            LedColorIndex5 = ledColorIndex5;
            LedColorIndex6 = ledColorIndex6;
            LedColorIndex7 = ledColorIndex7;
            LedColorIndex8 = ledColorIndex8;
            LedColorIndex9 = ledColorIndex9;
        }

        /// <summary>
        /// Packs nine indexes into DefaultValue without changing the current colours;
        /// LedDefaultColorApply or LedColorSetUsingDefaultOrRegistry shows them. Example:
        /// (4,4,4,1,1,1,3,3,3) stores 0x444111333.
        /// </summary>
        public void LedDefaultColorSet(int ledColorIndex1, int ledColorIndex2, int ledColorIndex3, int ledColorIndex4, int ledColorIndex5, int ledColorIndex6, int ledColorIndex7, int ledColorIndex8, int ledColorIndex9)
        {
            // Starts from 0, so each mask only clears a nibble that is still empty and the OR then
            // places the index.
            Int64 CombinedValue = 0;
            
            CombinedValue = (CombinedValue & 0x0FFFFFFFF) | ((Int64)ledColorIndex1 << 32);
            CombinedValue = (CombinedValue & 0xF0FFFFFFF) | ((Int64)ledColorIndex2 << 28);
            CombinedValue = (CombinedValue & 0xFF0FFFFFF) | ((Int64)ledColorIndex3 << 24);
            CombinedValue = (CombinedValue & 0xFFF0FFFFF) | ((Int64)ledColorIndex4 << 20);
            CombinedValue = (CombinedValue & 0xFFFF0FFFF) | ((Int64)ledColorIndex5 << 16);
            CombinedValue = (CombinedValue & 0xFFFFF0FFF) | ((Int64)ledColorIndex6 << 12);
            CombinedValue = (CombinedValue & 0xFFFFFF0FF) | ((Int64)ledColorIndex7 << 8);
            CombinedValue = (CombinedValue & 0xFFFFFFF0F) | ((Int64)ledColorIndex8 << 4);
            CombinedValue = (CombinedValue & 0xFFFFFFFF0) | ((Int64)ledColorIndex9 << 0);

            DefaultValue = Convert.ToInt64(CombinedValue);
        }

        /// <summary>
        /// Restores the packed default colours through the nibble setters and resets IsDisabled to
        /// its default; that setter writes the flag to the registry unless the row is a clone or
        /// RegistrySubkey is empty.
        /// </summary>
        public void LedDefaultColorApply()
        {
            // DefaultValue is converted again on every line; a null DefaultValue makes all nine
            // indexes 0.
            LedColorIndex1 = (int)((Convert.ToInt64(DefaultValue) & 0xF00000000) >> 32);
            LedColorIndex2 = (int)((Convert.ToInt64(DefaultValue) & 0x0F0000000) >> 28);
            LedColorIndex3 = (int)((Convert.ToInt64(DefaultValue) & 0x00F000000) >> 24);
            LedColorIndex4 = (int)((Convert.ToInt64(DefaultValue) & 0x000F00000) >> 20);
            LedColorIndex5 = (int)((Convert.ToInt64(DefaultValue) & 0x0000F0000) >> 16);
            LedColorIndex6 =  (int)((Convert.ToInt64(DefaultValue) & 0x00000F000) >> 12);
            LedColorIndex7 =  (int)((Convert.ToInt64(DefaultValue) & 0x000000F00) >> 8);
            LedColorIndex8 =  (int)((Convert.ToInt64(DefaultValue) & 0x0000000F0) >> 4);
            LedColorIndex9 =  (int) (Convert.ToInt64(DefaultValue) & 0x00000000F);

            IsDisabled = IsDisabledByDefault;
        }

        /// <summary>
        /// Names of the telemetry inputs this row depends on; as a plain auto-property it raises no
        /// PropertyChanged.
        /// </summary>
        public string[] RequiredTelemetry { get; set; }
        /// <summary>
        /// Fallback for IsDisabled when the registry holds no stored flag; LedDefaultColorApply
        /// also restores it.
        /// </summary>
        public bool IsDisabledByDefault { get; set; }
        public string Key { get { return m_Key; } set { m_Key = value; OnPropertyChanged("Key"); } }
        /// <summary>
        /// A positive value switches clicks to toggling an LED between 0 and this index instead of
        /// opening a palette.
        /// </summary>
        public int SingleColor { get { return m_SingleColor; } set { m_SingleColor = value; OnPropertyChanged("SingleColor"); } }
        /// <summary>
        /// Stores the index, clears bits 32 and up of LongValue, then ORs the index back in at bit
        /// 32; e.g. index 4 adds 0x400000000. The other eight setters work the same way on their
        /// own nibble, and their masks also clear everything above bit 35.
        /// </summary>
        public int LedColorIndex1 { get { return (m_LedColorIndex1) ; } set { m_LedColorIndex1 = value; LongValue &= 0x0FFFFFFFF; LongValue |= (Int64)((Int64)m_LedColorIndex1 << 32); OnPropertyChanged("LedColorIndex1"); } }
        public int LedColorIndex2 { get { return (m_LedColorIndex2); } set { m_LedColorIndex2 = value; LongValue &= 0xF0FFFFFFF; LongValue |= (Int64)((Int64)m_LedColorIndex2 << 28); OnPropertyChanged("LedColorIndex2"); } }
        public int LedColorIndex3 { get { return (m_LedColorIndex3) ; } set { m_LedColorIndex3 = value; LongValue &= 0xFF0FFFFFF; LongValue |= (Int64)((Int64)m_LedColorIndex3 << 24); OnPropertyChanged("LedColorIndex3"); } }
        public int LedColorIndex4 { get { return (m_LedColorIndex4) ; } set { m_LedColorIndex4 = value; LongValue &= 0xFFF0FFFFF; LongValue |= (Int64)((Int64)m_LedColorIndex4 << 20); OnPropertyChanged("LedColorIndex4"); } }
        public int LedColorIndex5 { get { return (m_LedColorIndex5); } set { m_LedColorIndex5 = value; LongValue &= 0xFFFF0FFFF; LongValue |= (Int64)((Int64)m_LedColorIndex5 << 16); OnPropertyChanged("LedColorIndex5"); } }
        public int LedColorIndex6 { get { return (m_LedColorIndex6) ; } set { m_LedColorIndex6 = value; LongValue &= 0xFFFFF0FFF; LongValue |= (Int64)((Int64)m_LedColorIndex6 << 12); OnPropertyChanged("LedColorIndex6"); } }
        public int LedColorIndex7 { get { return (m_LedColorIndex7); } set { m_LedColorIndex7 = value; LongValue &= 0xFFFFFF0FF; LongValue |= (Int64)((Int64)m_LedColorIndex7 << 8); OnPropertyChanged("LedColorIndex7"); } }
        public int LedColorIndex8 { get { return (m_LedColorIndex8) ; } set { m_LedColorIndex8 = value; LongValue &= 0xFFFFFFF0F; LongValue |= (Int64) ((Int64)m_LedColorIndex8 << 4); OnPropertyChanged("LedColorIndex8"); } }
        /// <summary>
        /// LED 9 sits in the lowest nibble, so the shift by 0 leaves the value in bits 0-3.
        /// </summary>
        public int LedColorIndex9 { get { return (m_LedColorIndex9); } set { m_LedColorIndex9 = value; LongValue &= 0xFFFFFFFF0; LongValue |= (Int64)((Int64)m_LedColorIndex9 << 0); OnPropertyChanged("LedColorIndex9"); } }
        public string Hint { get { return m_Hint; } set { m_Hint = value; OnPropertyChanged("Hint"); } }

        /// <summary>
        /// Notifies first, then persists the flag per user under Key + "_IsDisabled", the same name
        /// the constructor reads back.
        /// </summary>
        public bool IsDisabled { get { return m_IsDisabled; } 
                                 set { m_IsDisabled = value; 
                                       OnPropertyChanged("IsDisabled");

                                       // Do not waste time writing back registry, when used in a Default profile
                                       if(RegistrySubkey != "")
                                        {
                                            // Clones, made by the copy constructor or Clone, never
                                            // write, so toggling a copy leaves the stored flag
                                            // alone.
                                            if (false == m_IsClone)
                                            PCUtilRegistry.SetRegistryValueCurrentUser(RegistrySubkey, Key + "_IsDisabled", m_IsDisabled);
                                        }

                                     } }

        public bool IsTelemetryAvailable { get { return m_IsTelemetryAvailable; } 
                                           set { m_IsTelemetryAvailable = value; OnPropertyChanged("IsTelemetryAvailable"); } }

        public bool IsOnTelemetryList { get { return m_IsOnTelemetryList; } set { m_IsOnTelemetryList = value; OnPropertyChanged("IsOnTelemetryList"); } }

        public bool IsPaletteOpen0 { get { return m_IsPaletteOpen0; } set { m_IsPaletteOpen0 = value; OnPropertyChanged("IsPaletteOpen0"); } }
        public bool IsPaletteOpen1 { get { return m_IsPaletteOpen1; } set { m_IsPaletteOpen1 = value; OnPropertyChanged("IsPaletteOpen1"); } }
        public bool IsPaletteOpen2 { get { return m_IsPaletteOpen2; } set { m_IsPaletteOpen2 = value; OnPropertyChanged("IsPaletteOpen2"); } }
        public bool IsPaletteOpen3 { get { return m_IsPaletteOpen3; } set { m_IsPaletteOpen3 = value; OnPropertyChanged("IsPaletteOpen3"); } }
        public bool IsPaletteOpen4 { get { return m_IsPaletteOpen4; } set { m_IsPaletteOpen4 = value; OnPropertyChanged("IsPaletteOpen4"); } }
        public bool IsPaletteOpen5 { get { return m_IsPaletteOpen5; } set { m_IsPaletteOpen5 = value; OnPropertyChanged("IsPaletteOpen5"); } }
        public bool IsPaletteOpen6 { get { return m_IsPaletteOpen6; } set { m_IsPaletteOpen6 = value; OnPropertyChanged("IsPaletteOpen6"); } }
        public bool IsPaletteOpen7 { get { return m_IsPaletteOpen7; } set { m_IsPaletteOpen7 = value; OnPropertyChanged("IsPaletteOpen7"); } }
        public bool IsPaletteOpen8 { get { return m_IsPaletteOpen8; } set { m_IsPaletteOpen8 = value; OnPropertyChanged("IsPaletteOpen8"); } }
        public bool IsPaletteOpen9 { get { return m_IsPaletteOpen9; } set { m_IsPaletteOpen9 = value; OnPropertyChanged("IsPaletteOpen9"); } }
        public bool IsPaletteOpen10 { get { return m_IsPaletteOpen10; } set { m_IsPaletteOpen10 = value; OnPropertyChanged("IsPaletteOpen10"); } }
        public bool IsPaletteOpen11 { get { return m_IsPaletteOpen11; } set { m_IsPaletteOpen11 = value; OnPropertyChanged("IsPaletteOpen11"); } }

        /// <summary>
        /// Stored in the array and notified through PrivatePaletteFlashOpenSet, which builds the
        /// name from the index.
        /// </summary>
        public bool IsPaletteFlashOpen0 { get { return m_IsPaletteFlashOpen[0]; } set { PrivatePaletteFlashOpenSet(0, value); } }
        public bool IsPaletteFlashOpen1 { get { return m_IsPaletteFlashOpen[1]; } set { PrivatePaletteFlashOpenSet(1, value); } }
        public bool IsPaletteFlashOpen2 { get { return m_IsPaletteFlashOpen[2]; } set { PrivatePaletteFlashOpenSet(2, value); } }
        public bool IsPaletteFlashOpen3 { get { return m_IsPaletteFlashOpen[3]; } set { PrivatePaletteFlashOpenSet(3, value); } }
        public bool IsPaletteFlashOpen4 { get { return m_IsPaletteFlashOpen[4]; } set { PrivatePaletteFlashOpenSet(4, value); } }
        public bool IsPaletteFlashOpen5 { get { return m_IsPaletteFlashOpen[5]; } set { PrivatePaletteFlashOpenSet(5, value); } }
        public bool IsPaletteFlashOpen6 { get { return m_IsPaletteFlashOpen[6]; } set { PrivatePaletteFlashOpenSet(6, value); } }
        public bool IsPaletteFlashOpen7 { get { return m_IsPaletteFlashOpen[7]; } set { PrivatePaletteFlashOpenSet(7, value); } }
        public bool IsPaletteFlashOpen8 { get { return m_IsPaletteFlashOpen[8]; } set { PrivatePaletteFlashOpenSet(8, value); } }
        public bool IsPaletteFlashOpen9 { get { return m_IsPaletteFlashOpen[9]; } set { PrivatePaletteFlashOpenSet(9, value); } }
        public bool IsPaletteFlashOpen10 { get { return m_IsPaletteFlashOpen[10]; } set { PrivatePaletteFlashOpenSet(10, value); } }
        public bool IsPaletteFlashOpen11 { get { return m_IsPaletteFlashOpen[11]; } set { PrivatePaletteFlashOpenSet(11, value); } }

        /// <summary>
        /// Blink interval of the row in ms (pit lane, pit limiter, flags).
        /// </summary>
        public int Interval { get { return m_Interval; } set { m_Interval = value; OnPropertyChanged("Interval"); } }
        /// <summary>
        /// Set from the hasInterval constructor argument; stays false for rows made with the
        /// shorter constructor.
        /// </summary>
        public bool HasInterval { get { return m_HasInterval; } set { m_HasInterval = value; OnPropertyChanged("HasInterval"); } }
        public bool HasRevLedInterval { get { return m_HasRevLedInterval; } set { m_HasRevLedInterval = value; OnPropertyChanged("HasRevLedInterval"); } }
        public int Brightness { get { return m_Brightness; } set { m_Brightness = value; OnPropertyChanged("Brightness"); } }

        /// <summary>
        /// Created on first read and cached; each execution toggles IsDisabled, and with it the
        /// stored flag.
        /// </summary>
        public ICommand LedDisabled
        {
            get
            {
                if (null == m_LedDisabled)
                    m_LedDisabled = new PCUiCommandRelay(param => PrivateLedDisabled());

                return m_LedDisabled;
            }
        }

        /// <summary>
        /// Same lazy creation; executing it toggles IsDisabled exactly as LedDisabled does.
        /// </summary>
        public ICommand RpmValuesDisabled
        {
            get
            {
                if (null == m_RpmValuesDisabled)
                    m_RpmValuesDisabled = new PCUiCommandRelay(param => PrivateRpmValuesDisabled());

                return m_RpmValuesDisabled;
            }
        }

        /// <summary>
        /// Takes a 0-based LED position as its parameter, unlike Command, which takes 1-based
        /// numbers.
        /// </summary>
        public ICommand LedPressedDown
        {
            get
            {
                if (null == m_LedPressedDown)
                    m_LedPressedDown = new PCUiCommandRelay(param => PrivateLedPressedDown(param));

                return m_LedPressedDown;
            }
        }

        /// <summary>
        /// Same lazy creation; the same handling is also reachable without a binding through
        /// PublicLedPressedUp.
        /// </summary>
        public ICommand LedPressedUp
        {
            get
            {
                if (null == m_LedPressedUp)
                    m_LedPressedUp = new PCUiCommandRelay(param => PrivateLedPressedUp(param));

                return m_LedPressedUp;
            }
        }


        /// <summary>
        /// On press, opens the palette for 0-based position 0-8 (LED 1-9); other positions, and
        /// every press in single-colour mode, change nothing.
        /// </summary>
        private void PrivateLedPressedDown(object Param)
        {
            // Single-color LEDs don't need to show the popup
            if (0 < SingleColor)
                return;

            // A null parameter converts to 0 and opens palette 0.
            int Idx = Convert.ToInt32(Param);
            if (0 == Idx)
            {
                IsPaletteOpen0 = true;
            }
            else if (1 == Idx)
            {
                IsPaletteOpen1 = true;
            }
            else if (2 == Idx)
            {
                IsPaletteOpen2 = true;
            }
            else if (3 == Idx)
            {
                IsPaletteOpen3 = true;
            }
            else if (4 == Idx)
            {
                IsPaletteOpen4 = true;
            }
            else if (5 == Idx)
            {
                IsPaletteOpen5 = true;
            }
            else if (6 == Idx)
            {
                IsPaletteOpen6 = true;
            }
            else if (7 == Idx)
            {
                IsPaletteOpen7 = true;
            }
            else if (8 == Idx)
            {
                IsPaletteOpen8 = true;
            }

        }

        /// <summary>
        /// Lets code outside the command system run the release handling with the same 0-based
        /// position.
        /// </summary>
        public void PublicLedPressedUp(object Param)
        {
            PrivateLedPressedUp(Param);
        }

        /// <summary>
        /// On release, toggles the LED in single-colour mode or closes the palette that the press
        /// opened. Example: with SingleColor 2 and Idx 2, LedColorIndex3 goes from 0 to 2, and a
        /// second release sets it back to 0.
        /// </summary>
        private void PrivateLedPressedUp(object Param)
        {
            int Idx = Convert.ToInt32(Param);

            // For the single-color LED
            if (0 < SingleColor)
            {
                // The toggle happens on release because the press handler returns early in this
                // mode.
                PrivateSingleLedColorToggle(Idx);
            }
            else
            {
                if (0 == Idx)
                {
                    IsPaletteOpen0 = false;
                }
                else if (1 == Idx)
                {
                    IsPaletteOpen1 = false;
                }
                else if (2 == Idx)
                {
                    IsPaletteOpen2 = false;
                }
                else if (3 == Idx)
                {
                    IsPaletteOpen3 = false;
                }
                else if (4 == Idx)
                {
                    IsPaletteOpen4 = false;
                }
                else if (5 == Idx)
                {
                    IsPaletteOpen5 = false;
                }
                else if (6 == Idx)
                {
                    IsPaletteOpen6 = false;
                }
                else if (7 == Idx)
                {
                    IsPaletteOpen7 = false;
                }
                else if (8 == Idx)
                {
                    IsPaletteOpen8 = false;
                }
            }
        }

        /// <summary>
        /// Idx must be 0-11, the array's length; the notification name is built from it, e.g. 3
        /// raises IsPaletteFlashOpen3.
        /// </summary>
        private void PrivatePaletteFlashOpenSet(int Idx, bool Value)
        {
            m_IsPaletteFlashOpen[Idx] = Value;
            OnPropertyChanged("IsPaletteFlashOpen" + Idx);
        }

        /// <summary>
        /// Flips the flag; the IsDisabled setter handles the notification and the registry write.
        /// </summary>
        private void PrivateLedDisabled()
        {
            IsDisabled = !IsDisabled;
        }

        /// <summary>
        /// Toggles the same IsDisabled flag as PrivateLedDisabled.
        /// </summary>
        private void PrivateRpmValuesDisabled()
        {
            IsDisabled = !IsDisabled;
        }

        /// <summary>
        /// Any non-zero index, even one other than SingleColor, counts as lit and is switched to 0;
        /// an unlit LED gets SingleColor.
        /// </summary>
        private void PrivateSingleLedColorToggle(int Idx)
        {
            if(0 == Idx)
            {
                LedColorIndex1 = (0 == LedColorIndex1) ? SingleColor : 0x0;
            }
            else if (1 == Idx)
            {
                LedColorIndex2 = (0 == LedColorIndex2) ? SingleColor : 0x0;
            }
            else if (2 == Idx)
            {
                LedColorIndex3 = (0 == LedColorIndex3) ? SingleColor : 0x0;
            }
            else if (3 == Idx)
            {
                LedColorIndex4 = (0 == LedColorIndex4) ? SingleColor : 0x0;
            }
            else if (4 == Idx)
            {
                LedColorIndex5 = (0 == LedColorIndex5) ? SingleColor : 0x0;
            }
            else if (5 == Idx)
            {
                LedColorIndex6 = (0 == LedColorIndex6) ? SingleColor : 0x0;
            }
            else if (6 == Idx)
            {
                LedColorIndex7 = (0 == LedColorIndex7) ? SingleColor : 0x0;
            }
            else if (7 == Idx)
            {
                LedColorIndex8 = (0 == LedColorIndex8) ? SingleColor : 0x0;
            }
            else if (8 == Idx)
            {
                LedColorIndex9 = (0 == LedColorIndex9) ? SingleColor : 0x0;
            }
        }


        /// <summary>
        /// Copies through the copy constructor, so the clone has m_IsClone set and never writes
        /// IsDisabled to the registry.
        /// </summary>
        public override object Clone()
        {
            return (object)new PCLedRevAndFlagControlBindingValue(this);
        }


        /// <summary>
        /// Linear search by Key using ordinal string equality, returning the first match or null.
        /// Every value in the collection must be of this type, since each is cast before comparing
        /// and any other type throws InvalidCastException.
        /// </summary>
        public static PCLedRevAndFlagControlBindingValue Find(string Id, PCControlBindingValueContainer Collection)
        {
            foreach (object ObjA in Collection.Values)
            {
                PCLedRevAndFlagControlBindingValue MyObj = (PCLedRevAndFlagControlBindingValue)ObjA;
                if (Id == MyObj.Key)
                {
                    return MyObj;
                }
            }
            return null;
        }

        /// <summary>
        /// Default 1-based toggle for Command: LEDs 1-3 switch between 0 and index 4, LEDs 4-6
        /// between 0 and 1, LEDs 7-9 between 0 and 3; a lit LED of any colour goes to 0, and
        /// numbers outside 1-9 do nothing.
        /// </summary>
        private void PrivateGenericLedColorSet(int Idx)
        {
            if (1 == Idx)
            {
                LedColorIndex1 = (0 == LedColorIndex1) ? 4 : 0;
            }
            else if (2 == Idx)
            {
                LedColorIndex2 = (0 == LedColorIndex2) ? 4 : 0;
            }
            else if (3 == Idx)
            {
                LedColorIndex3 = (0 == LedColorIndex3) ? 4 : 0;
            }
            else if (4 == Idx)
            {
                LedColorIndex4 = (0 == LedColorIndex4) ? 1 : 0;
            }
            else if (5 == Idx)
            {
                LedColorIndex5 = (0 == LedColorIndex5) ? 1 : 0;
            }
            else if (6 == Idx)
            {
                LedColorIndex6 = (0 == LedColorIndex6) ? 1 : 0;
            }
            else if (7 == Idx)
            {
                LedColorIndex7 = (0 == LedColorIndex7) ? 3 : 0;
            }
            else if (8 == Idx)
            {
                LedColorIndex8 = (0 == LedColorIndex8) ? 3 : 0;
            }
            else if (9 == Idx)
            {
                LedColorIndex9 = (0 == LedColorIndex9) ? 3 : 0;
            }
        }

        /// <summary>
        /// Reads an Int64 per-user value; on a miss it creates the entry holding Value and returns
        /// false, so later reads find an entry.
        /// </summary>
        private bool PrivateRegistryPropertyGet(string LedSubkey, string Property, ref Int64 Value)
        {
            bool bRetVal = true;

            // Default led override
            if (!PCUtilRegistry.GetRegistryValueCurrentUser(LedSubkey, Property, ref Value))
            {
               bRetVal = false;
               PCUtilRegistry.CreateRegistryValueCurrentUser(LedSubkey, Property, Value);
            }

            return bRetVal;
        }

        /// <summary>
        /// Bool version with the same read-or-create behaviour.
        /// </summary>
        private bool PrivateRegistryPropertyGet(string LedSubkey, string Property, ref bool Value)
        {
            bool bRetVal = true;

            // Default led override
            if (!PCUtilRegistry.GetRegistryValueCurrentUser(LedSubkey, Property, ref Value))
            {
                bRetVal = false;
                PCUtilRegistry.CreateRegistryValueCurrentUser(LedSubkey, Property, Value);
            }

            return bRetVal;
        }
    }

}
