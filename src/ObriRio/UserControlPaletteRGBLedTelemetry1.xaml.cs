/*
 * A WPF user control holds LED colour state in dependency properties and turns a palette choice
 * into red, green, blue and brightness values. A command exposed to the markup receives a colour
 * index as its parameter. Its handler stores that index in ColorTelemetry1 and writes the matching
 * channel values into RedTelemetry1, GreenTelemetry1, BlueTelemetry1 and BrightnessTelemetry1.
 * Every int property binds two-way by default, so those writes flow back to whatever the host has
 * bound them to. The constructor also watches IsMouseOver on the PopupMain element and mirrors it
 * into the read-only IsMouseHovering property. Twelve per-button groups of five values are
 * declared here, but no code in this class reads or writes them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObriRio
{
    public partial class UserControlPaletteRGBLedTelemetry1 : UserControl
    {
        /// <summary>
        /// The constructor builds the element tree and then attaches the hover watcher. This order
        /// is needed because PopupMain is only assigned inside InitializeComponent. Hooking the
        /// watcher before that call would hand AddValueChanged a null element instead of the popup.
        /// </summary>
        public UserControlPaletteRGBLedTelemetry1()
        {
            // This call creates the named elements from the markup, including PopupMain. The next
            // statement registers OnIsMouseOverChanged for IsMouseOver on that element. The
            // callback runs each time the value flips between true and false, not on every mouse
            // move.
            InitializeComponent();
            // Hook to watch for IsMouseOver changes
            DependencyPropertyDescriptor.FromProperty(UIElement.IsMouseOverProperty, typeof(FrameworkElement))
                                        .AddValueChanged(PopupMain, OnIsMouseOverChanged);
        }
        #region Custom Properties
        /// <summary>
        /// This property has only a getter. Its value comes from OnIsMouseOverChanged through the
        /// private key, so bindings and outside code can read it but cannot write it. The metadata
        /// gives no default, so the property system uses bool's default, and it reads false until
        /// PopupMain's IsMouseOver first changes.
        /// </summary>
        public bool IsMouseHovering
        {
            get { return (bool)GetValue(IsMouseHoveringProperty); }
        }

        /// <summary>
        /// Read-only registration. Calling SetValue with the public DependencyProperty instead of
        /// this key throws InvalidOperationException. The name given to the property system is
        /// IsMouseHovering, the same as the wrapper's name.
        /// </summary>
        private static readonly DependencyPropertyKey IsMouseHoveringPropertyKey =
        DependencyProperty.RegisterReadOnly("IsMouseHovering", typeof(bool), typeof(UserControlPaletteRGBLedTelemetry1), new PropertyMetadata());
        /// <summary>
        /// This is the public handle used to read, bind to or style the hover state. Static field
        /// initialisers run in text order, so the key above must stay declared first. If it were
        /// moved below, this line would read a null key and the type initialiser would throw.
        /// </summary>
        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;

        /// <summary>
        /// Each time the descriptor reports a change, this copies PopupMain's current IsMouseOver
        /// into IsMouseHovering. It reads the element directly because the plain EventArgs carry no
        /// new value. Writing through the key is the only way this read-only property can be set.
        /// </summary>
        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }

        /// <summary>
        /// A bool flag that defaults to false. It is registered with plain PropertyMetadata instead
        /// of BindsTwoWayByDefault. As a result, a binding on it stays one-way unless the binding
        /// itself asks for TwoWay. No code in this class reads or sets it.
        /// </summary>
        public bool IsOpenTelemetry
        {
            get { return (bool)GetValue(IsOpenTelemetryProperty); }
            set { SetValue(IsOpenTelemetryProperty, value); }
        }
        public static readonly DependencyProperty IsOpenTelemetryProperty =
            DependencyProperty.Register("IsOpenTelemetry", typeof(bool), typeof(UserControlPaletteRGBLedTelemetry1), new PropertyMetadata(false));

        /// <summary>
        /// Holds the last palette index chosen through the command. PrivateRGBLedTelemetry1Clicked
        /// writes this first and then branches on the value it reads back. The value is stored as
        /// given, so an index outside 0 to 7 is kept even though no channel values follow from it.
        /// </summary>
        public int ColorTelemetry1
        {
            get { return (int)GetValue(ColorTelemetry1Property); }
            set { SetValue(ColorTelemetry1Property, value); }
        }
        /// <summary>
        /// Nothing in this class reads or writes ColorIndex. It is separate storage from
        /// ColorTelemetry1, and the palette command does not update it. It can only change through
        /// a binding or a caller.
        /// </summary>
        public int ColorIndex
        {
            get { return (int)GetValue(ColorIndexTelemetryProperty); }
            set { SetValue(ColorIndexTelemetryProperty, value); }
        }

        /// <summary>
        /// The red channel of the current colour; the command handler sets it to 0 or 15. XAML
        /// bindings call SetValue directly and skip this wrapper. Any logic added to this setter
        /// would therefore not run for bound updates; such logic belongs in a metadata callback.
        /// </summary>
        public int RedTelemetry1
        {
            get { return (int)GetValue(RedTelemetry1Property); }
            set { SetValue(RedTelemetry1Property, value); }
        }

        /// <summary>
        /// The green channel, which is 0 or 15 after a palette click. For example, index 2 sets it
        /// to 15 alone, and index 5 sets it to 15 together with blue.
        /// </summary>
        public int GreenTelemetry1
        {
            get { return (int)GetValue(GreenTelemetry1Property); }
            set { SetValue(GreenTelemetry1Property, value); }
        }

        /// <summary>
        /// The blue channel. It becomes 15 for indices 3, 5, 6 and 7, and 0 for indices 0, 1, 2 and
        /// 4. Other indices leave it unchanged.
        /// </summary>
        public int BlueTelemetry1
        {
            get { return (int)GetValue(BlueTelemetry1Property); }
            set { SetValue(BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Brightness is written alongside the channels: 0 for index 0 and 12 for indices 1 to 7.
        /// Switching between two non-zero indices leaves it at 12, and only the off choice moves it
        /// away from 12.
        /// </summary>
        public int BrightnessTelemetry1
        {
            get { return (int)GetValue(BrightnessTelemetry1Property); }
            set { SetValue(BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// This is the first of twelve groups, Button1 to Button12, each holding Color, Red, Green,
        /// Blue and Brightness ints. No method in this class sets them. The palette command only
        /// writes the unprefixed properties, so per-button values come from bindings or callers.
        /// </summary>
        public int Button1_ColorTelemetry1
        {
            get { return (int)GetValue(Button1_ColorTelemetry1Property); }
            set { SetValue(Button1_ColorTelemetry1Property, value); }
        }

        /// <summary>
        /// The getter unboxes with a direct int cast. This works because the property is registered
        /// as int, and the property system rejects a value of another type at SetValue.
        /// </summary>
        public int Button1_RedTelemetry1
        {
            get { return (int)GetValue(Button1_RedTelemetry1Property); }
            set { SetValue(Button1_RedTelemetry1Property, value); }
        }

        /// <summary>
        /// The value is stored without any range check. The registration has no validation or
        /// coercion callback, so a bound value of 300 or -1 is kept exactly as given.
        /// </summary>
        public int Button1_GreenTelemetry1
        {
            get { return (int)GetValue(Button1_GreenTelemetry1Property); }
            set { SetValue(Button1_GreenTelemetry1Property, value); }
        }

        /// <summary>
        /// Like its siblings, this value starts at 0 on every new instance. That is because the
        /// registration supplies 0 as the default, not because any code here assigns it.
        /// </summary>
        public int Button1_BlueTelemetry1
        {
            get { return (int)GetValue(Button1_BlueTelemetry1Property); }
            set { SetValue(Button1_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button1 group. Brightness here is independent of BrightnessTelemetry1, so a
        /// palette click never changes it.
        /// </summary>
        public int Button1_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button1_BrightnessTelemetry1Property); }
            set { SetValue(Button1_BrightnessTelemetry1Property, value); }
        }
        /// <summary>
        /// Button2 uses the same five-value layout as Button1. Each group is separate storage, so
        /// changing one button's values leaves every other group untouched.
        /// </summary>
        public int Button2_ColorTelemetry1
        {
            get { return (int)GetValue(Button2_ColorTelemetry1Property); }
            set { SetValue(Button2_ColorTelemetry1Property, value); }
        }

        /// <summary>
        /// The red value for Button2, read and written only through its dependency property. It
        /// defaults to 0 and binds two-way by default.
        /// </summary>
        public int Button2_RedTelemetry1
        {
            get { return (int)GetValue(Button2_RedTelemetry1Property); }
            set { SetValue(Button2_RedTelemetry1Property, value); }
        }

        public int Button2_GreenTelemetry1
        {
            get { return (int)GetValue(Button2_GreenTelemetry1Property); }
            set { SetValue(Button2_GreenTelemetry1Property, value); }
        }

        public int Button2_BlueTelemetry1
        {
            get { return (int)GetValue(Button2_BlueTelemetry1Property); }
            set { SetValue(Button2_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button2 group, following the same rules as Button1_BrightnessTelemetry1.
        /// </summary>
        public int Button2_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button2_BrightnessTelemetry1Property); }
            set { SetValue(Button2_BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// Button3 repeats the group layout. Adding or renaming a member means editing the wrapper
        /// here and its registration further down together, because the wrapper and field must
        /// refer to one registered name.
        /// </summary>
        public int Button3_ColorTelemetry1
        {
            get { return (int)GetValue(Button3_ColorTelemetry1Property); }
            set { SetValue(Button3_ColorTelemetry1Property, value); }
        }

        public int Button3_RedTelemetry1
        {
            get { return (int)GetValue(Button3_RedTelemetry1Property); }
            set { SetValue(Button3_RedTelemetry1Property, value); }
        }

        public int Button3_GreenTelemetry1
        {
            get { return (int)GetValue(Button3_GreenTelemetry1Property); }
            set { SetValue(Button3_GreenTelemetry1Property, value); }
        }

        public int Button3_BlueTelemetry1
        {
            get { return (int)GetValue(Button3_BlueTelemetry1Property); }
            set { SetValue(Button3_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button3 group.
        /// </summary>
        public int Button3_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button3_BrightnessTelemetry1Property); }
            set { SetValue(Button3_BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// Button4 group: five int values with default 0 and two-way binding. Nothing in this class
        /// reads them.
        /// </summary>
        public int Button4_ColorTelemetry1
        {
            get { return (int)GetValue(Button4_ColorTelemetry1Property); }
            set { SetValue(Button4_ColorTelemetry1Property, value); }
        }

        public int Button4_RedTelemetry1
        {
            get { return (int)GetValue(Button4_RedTelemetry1Property); }
            set { SetValue(Button4_RedTelemetry1Property, value); }
        }

        public int Button4_GreenTelemetry1
        {
            get { return (int)GetValue(Button4_GreenTelemetry1Property); }
            set { SetValue(Button4_GreenTelemetry1Property, value); }
        }

        public int Button4_BlueTelemetry1
        {
            get { return (int)GetValue(Button4_BlueTelemetry1Property); }
            set { SetValue(Button4_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button4 group.
        /// </summary>
        public int Button4_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button4_BrightnessTelemetry1Property); }
            set { SetValue(Button4_BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// Button5 group, laid out the same way as the groups before it.
        /// </summary>
        public int Button5_ColorTelemetry1
        {
            get { return (int)GetValue(Button5_ColorTelemetry1Property); }
            set { SetValue(Button5_ColorTelemetry1Property, value); }
        }

        public int Button5_RedTelemetry1
        {
            get { return (int)GetValue(Button5_RedTelemetry1Property); }
            set { SetValue(Button5_RedTelemetry1Property, value); }
        }

        public int Button5_GreenTelemetry1
        {
            get { return (int)GetValue(Button5_GreenTelemetry1Property); }
            set { SetValue(Button5_GreenTelemetry1Property, value); }
        }

        public int Button5_BlueTelemetry1
        {
            get { return (int)GetValue(Button5_BlueTelemetry1Property); }
            set { SetValue(Button5_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button5 group.
        /// </summary>
        public int Button5_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button5_BrightnessTelemetry1Property); }
            set { SetValue(Button5_BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// Button6 group: Color, Red, Green, Blue and Brightness, each backed by its own
        /// registration below.
        /// </summary>
        public int Button6_ColorTelemetry1
        {
            get { return (int)GetValue(Button6_ColorTelemetry1Property); }
            set { SetValue(Button6_ColorTelemetry1Property, value); }
        }

        public int Button6_RedTelemetry1
        {
            get { return (int)GetValue(Button6_RedTelemetry1Property); }
            set { SetValue(Button6_RedTelemetry1Property, value); }
        }

        public int Button6_GreenTelemetry1
        {
            get { return (int)GetValue(Button6_GreenTelemetry1Property); }
            set { SetValue(Button6_GreenTelemetry1Property, value); }
        }

        public int Button6_BlueTelemetry1
        {
            get { return (int)GetValue(Button6_BlueTelemetry1Property); }
            set { SetValue(Button6_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button6 group.
        /// </summary>
        public int Button6_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button6_BrightnessTelemetry1Property); }
            set { SetValue(Button6_BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// Button7 group, unchanged from the shared five-value pattern.
        /// </summary>
        public int Button7_ColorTelemetry1
        {
            get { return (int)GetValue(Button7_ColorTelemetry1Property); }
            set { SetValue(Button7_ColorTelemetry1Property, value); }
        }

        public int Button7_RedTelemetry1
        {
            get { return (int)GetValue(Button7_RedTelemetry1Property); }
            set { SetValue(Button7_RedTelemetry1Property, value); }
        }

        public int Button7_GreenTelemetry1
        {
            get { return (int)GetValue(Button7_GreenTelemetry1Property); }
            set { SetValue(Button7_GreenTelemetry1Property, value); }
        }

        public int Button7_BlueTelemetry1
        {
            get { return (int)GetValue(Button7_BlueTelemetry1Property); }
            set { SetValue(Button7_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button7 group.
        /// </summary>
        public int Button7_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button7_BrightnessTelemetry1Property); }
            set { SetValue(Button7_BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// Button8 group. Like every group, its Color value is a plain int, with no link to the
        /// palette indices the command understands.
        /// </summary>
        public int Button8_ColorTelemetry1
        {
            get { return (int)GetValue(Button8_ColorTelemetry1Property); }
            set { SetValue(Button8_ColorTelemetry1Property, value); }
        }

        public int Button8_RedTelemetry1
        {
            get { return (int)GetValue(Button8_RedTelemetry1Property); }
            set { SetValue(Button8_RedTelemetry1Property, value); }
        }

        public int Button8_GreenTelemetry1
        {
            get { return (int)GetValue(Button8_GreenTelemetry1Property); }
            set { SetValue(Button8_GreenTelemetry1Property, value); }
        }

        public int Button8_BlueTelemetry1
        {
            get { return (int)GetValue(Button8_BlueTelemetry1Property); }
            set { SetValue(Button8_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button8 group.
        /// </summary>
        public int Button8_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button8_BrightnessTelemetry1Property); }
            set { SetValue(Button8_BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// Button9 group, the same five ints with default 0.
        /// </summary>
        public int Button9_ColorTelemetry1
        {
            get { return (int)GetValue(Button9_ColorTelemetry1Property); }
            set { SetValue(Button9_ColorTelemetry1Property, value); }
        }

        public int Button9_RedTelemetry1
        {
            get { return (int)GetValue(Button9_RedTelemetry1Property); }
            set { SetValue(Button9_RedTelemetry1Property, value); }
        }

        public int Button9_GreenTelemetry1
        {
            get { return (int)GetValue(Button9_GreenTelemetry1Property); }
            set { SetValue(Button9_GreenTelemetry1Property, value); }
        }

        public int Button9_BlueTelemetry1
        {
            get { return (int)GetValue(Button9_BlueTelemetry1Property); }
            set { SetValue(Button9_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button9 group.
        /// </summary>
        public int Button9_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button9_BrightnessTelemetry1Property); }
            set { SetValue(Button9_BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// Button10 group. The number in the name is only part of the identifier; no code indexes
        /// the groups by number.
        /// </summary>
        public int Button10_ColorTelemetry1
        {
            get { return (int)GetValue(Button10_ColorTelemetry1Property); }
            set { SetValue(Button10_ColorTelemetry1Property, value); }
        }

        public int Button10_RedTelemetry1
        {
            get { return (int)GetValue(Button10_RedTelemetry1Property); }
            set { SetValue(Button10_RedTelemetry1Property, value); }
        }

        public int Button10_GreenTelemetry1
        {
            get { return (int)GetValue(Button10_GreenTelemetry1Property); }
            set { SetValue(Button10_GreenTelemetry1Property, value); }
        }

        public int Button10_BlueTelemetry1
        {
            get { return (int)GetValue(Button10_BlueTelemetry1Property); }
            set { SetValue(Button10_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button10 group.
        /// </summary>
        public int Button10_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button10_BrightnessTelemetry1Property); }
            set { SetValue(Button10_BrightnessTelemetry1Property, value); }
        }

        /// <summary>
        /// Button11 group, laid out like the others.
        /// </summary>
        public int Button11_ColorTelemetry1
        {
            get { return (int)GetValue(Button11_ColorTelemetry1Property); }
            set { SetValue(Button11_ColorTelemetry1Property, value); }
        }

        public int Button11_RedTelemetry1
        {
            get { return (int)GetValue(Button11_RedTelemetry1Property); }
            set { SetValue(Button11_RedTelemetry1Property, value); }
        }

        public int Button11_GreenTelemetry1
        {
            get { return (int)GetValue(Button11_GreenTelemetry1Property); }
            set { SetValue(Button11_GreenTelemetry1Property, value); }
        }

        public int Button11_BlueTelemetry1
        {
            get { return (int)GetValue(Button11_BlueTelemetry1Property); }
            set { SetValue(Button11_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button11 group.
        /// </summary>
        public int Button11_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button11_BrightnessTelemetry1Property); }
            set { SetValue(Button11_BrightnessTelemetry1Property, value); }
        }
       
        /// <summary>
        /// Button12 is the last group, making twelve groups of five, or sixty per-button properties
        /// in all.
        /// </summary>
        public int Button12_ColorTelemetry1
        {
            get { return (int)GetValue(Button12_ColorTelemetry1Property); }
            set { SetValue(Button12_ColorTelemetry1Property, value); }
        }

        public int Button12_RedTelemetry1
        {
            get { return (int)GetValue(Button12_RedTelemetry1Property); }
            set { SetValue(Button12_RedTelemetry1Property, value); }
        }

        public int Button12_GreenTelemetry1
        {
            get { return (int)GetValue(Button12_GreenTelemetry1Property); }
            set { SetValue(Button12_GreenTelemetry1Property, value); }
        }

        public int Button12_BlueTelemetry1
        {
            get { return (int)GetValue(Button12_BlueTelemetry1Property); }
            set { SetValue(Button12_BlueTelemetry1Property, value); }
        }

        /// <summary>
        /// Closes the Button12 group, and with it the wrapper properties.
        /// </summary>
        public int Button12_BrightnessTelemetry1
        {
            get { return (int)GetValue(Button12_BrightnessTelemetry1Property); }
            set { SetValue(Button12_BrightnessTelemetry1Property, value); }
        }
        #region "DependencyProperty"
        /// <summary>
        /// Every int registration in this region uses default 0 and BindsTwoWayByDefault. A plain
        /// Binding on any of them therefore pushes changes made inside the control back to the
        /// source without Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty ColorTelemetry1Property =
    DependencyProperty.Register("ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Registered as ColorIndex, the same name as the wrapper property.
        /// </summary>
        public static readonly DependencyProperty ColorIndexTelemetryProperty =
    DependencyProperty.Register("ColorIndex", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Each registered name must match its wrapper name, because XAML and bindings refer to
        /// properties by that name. Registering the same name twice on this owner type throws while
        /// the type is first initialised.
        /// </summary>
        public static readonly DependencyProperty RedTelemetry1Property =
            DependencyProperty.Register("RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Green, blue and brightness below follow the same registration as red. The command
        /// handler writes all four together.
        /// </summary>
        public static readonly DependencyProperty GreenTelemetry1Property =
            DependencyProperty.Register("GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty BlueTelemetry1Property =
            DependencyProperty.Register("BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Brightness default is 0, which is the same value the off branch of the command writes.
        /// </summary>
        public static readonly DependencyProperty BrightnessTelemetry1Property =
            DependencyProperty.Register("BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON1 LEDS///////////////////////////
        public static readonly DependencyProperty Button1_ColorTelemetry1Property =
    DependencyProperty.Register("Button1_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button1 registrations. A new button would need one field here per value, each with a
        /// name unique to this owner type.
        /// </summary>
        public static readonly DependencyProperty Button1_RedTelemetry1Property =
            DependencyProperty.Register("Button1_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button1_GreenTelemetry1Property =
            DependencyProperty.Register("Button1_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button1_BlueTelemetry1Property =
            DependencyProperty.Register("Button1_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// All five Button1 fields are static and shared by every instance, but each instance keeps
        /// its own value through GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty Button1_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button1_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON2 LEDS///////////////////////////
        public static readonly DependencyProperty Button2_ColorTelemetry1Property =
    DependencyProperty.Register("Button2_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button2 registrations, identical apart from their names.
        /// </summary>
        public static readonly DependencyProperty Button2_RedTelemetry1Property =
            DependencyProperty.Register("Button2_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button2_GreenTelemetry1Property =
            DependencyProperty.Register("Button2_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button2_BlueTelemetry1Property =
            DependencyProperty.Register("Button2_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button2 brightness registration, default 0.
        /// </summary>
        public static readonly DependencyProperty Button2_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button2_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON3 LEDS///////////////////////////
        public static readonly DependencyProperty Button3_ColorTelemetry1Property =
    DependencyProperty.Register("Button3_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button3 registrations.
        /// </summary>
        public static readonly DependencyProperty Button3_RedTelemetry1Property =
            DependencyProperty.Register("Button3_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button3_GreenTelemetry1Property =
            DependencyProperty.Register("Button3_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button3_BlueTelemetry1Property =
            DependencyProperty.Register("Button3_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button3 brightness registration.
        /// </summary>
        public static readonly DependencyProperty Button3_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button3_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON4 LEDS///////////////////////////
        public static readonly DependencyProperty Button4_ColorTelemetry1Property =
    DependencyProperty.Register("Button4_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button4 registrations.
        /// </summary>
        public static readonly DependencyProperty Button4_RedTelemetry1Property =
            DependencyProperty.Register("Button4_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button4_GreenTelemetry1Property =
            DependencyProperty.Register("Button4_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button4_BlueTelemetry1Property =
            DependencyProperty.Register("Button4_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button4 brightness registration.
        /// </summary>
        public static readonly DependencyProperty Button4_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button4_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON5 LEDS///////////////////////////
        public static readonly DependencyProperty Button5_ColorTelemetry1Property =
    DependencyProperty.Register("Button5_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button5 registrations.
        /// </summary>
        public static readonly DependencyProperty Button5_RedTelemetry1Property =
            DependencyProperty.Register("Button5_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button5_GreenTelemetry1Property =
            DependencyProperty.Register("Button5_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button5_BlueTelemetry1Property =
            DependencyProperty.Register("Button5_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button5 brightness registration.
        /// </summary>
        public static readonly DependencyProperty Button5_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button5_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON6 LEDS///////////////////////////
        public static readonly DependencyProperty Button6_ColorTelemetry1Property =
    DependencyProperty.Register("Button6_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button6 registrations.
        /// </summary>
        public static readonly DependencyProperty Button6_RedTelemetry1Property =
            DependencyProperty.Register("Button6_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button6_GreenTelemetry1Property =
            DependencyProperty.Register("Button6_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button6_BlueTelemetry1Property =
            DependencyProperty.Register("Button6_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button6 brightness registration.
        /// </summary>
        public static readonly DependencyProperty Button6_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button6_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON7 LEDS///////////////////////////
        public static readonly DependencyProperty Button7_ColorTelemetry1Property =
    DependencyProperty.Register("Button7_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button7 registrations.
        /// </summary>
        public static readonly DependencyProperty Button7_RedTelemetry1Property =
            DependencyProperty.Register("Button7_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button7_GreenTelemetry1Property =
            DependencyProperty.Register("Button7_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button7_BlueTelemetry1Property =
            DependencyProperty.Register("Button7_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button7 brightness registration.
        /// </summary>
        public static readonly DependencyProperty Button7_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button7_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON8 LEDS///////////////////////////
        public static readonly DependencyProperty Button8_ColorTelemetry1Property =
    DependencyProperty.Register("Button8_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button8 registrations.
        /// </summary>
        public static readonly DependencyProperty Button8_RedTelemetry1Property =
            DependencyProperty.Register("Button8_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button8_GreenTelemetry1Property =
            DependencyProperty.Register("Button8_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button8_BlueTelemetry1Property =
            DependencyProperty.Register("Button8_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button8 brightness registration.
        /// </summary>
        public static readonly DependencyProperty Button8_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button8_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON9 LEDS///////////////////////////
        public static readonly DependencyProperty Button9_ColorTelemetry1Property =
    DependencyProperty.Register("Button9_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button9 registrations.
        /// </summary>
        public static readonly DependencyProperty Button9_RedTelemetry1Property =
            DependencyProperty.Register("Button9_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button9_GreenTelemetry1Property =
            DependencyProperty.Register("Button9_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button9_BlueTelemetry1Property =
            DependencyProperty.Register("Button9_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button9 brightness registration.
        /// </summary>
        public static readonly DependencyProperty Button9_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button9_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON10 LEDS///////////////////////////
        public static readonly DependencyProperty Button10_ColorTelemetry1Property =
    DependencyProperty.Register("Button10_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button10 registrations.
        /// </summary>
        public static readonly DependencyProperty Button10_RedTelemetry1Property =
            DependencyProperty.Register("Button10_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button10_GreenTelemetry1Property =
            DependencyProperty.Register("Button10_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button10_BlueTelemetry1Property =
            DependencyProperty.Register("Button10_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button10 brightness registration.
        /// </summary>
        public static readonly DependencyProperty Button10_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button10_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON11 LEDS///////////////////////////
        public static readonly DependencyProperty Button11_ColorTelemetry1Property =
    DependencyProperty.Register("Button11_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button11 registrations.
        /// </summary>
        public static readonly DependencyProperty Button11_RedTelemetry1Property =
            DependencyProperty.Register("Button11_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button11_GreenTelemetry1Property =
            DependencyProperty.Register("Button11_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button11_BlueTelemetry1Property =
            DependencyProperty.Register("Button11_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        /// <summary>
        /// Button11 brightness registration.
        /// </summary>
        public static readonly DependencyProperty Button11_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button11_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /////////////////BUTTON12 LEDS///////////////////////////
        public static readonly DependencyProperty Button12_ColorTelemetry1Property =
    DependencyProperty.Register("Button12_ColorTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button12 registrations, the last group.
        /// </summary>
        public static readonly DependencyProperty Button12_RedTelemetry1Property =
            DependencyProperty.Register("Button12_RedTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button12_GreenTelemetry1Property =
            DependencyProperty.Register("Button12_GreenTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty Button12_BlueTelemetry1Property =
            DependencyProperty.Register("Button12_BlueTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button12 brightness registration, the last dependency property declared in this class.
        /// </summary>
        public static readonly DependencyProperty Button12_BrightnessTelemetry1Property =
            DependencyProperty.Register("Button12_BrightnessTelemetry1", typeof(int), typeof(UserControlPaletteRGBLedTelemetry1),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion
        #endregion
        #region Commands
        /// <summary>
        /// Holds the cached command instance. It stays null until the getter below first runs.
        /// </summary>
        private ICommand m_CommandRGBLedTelemetry1Clicked;
        /// <summary>
        /// The command is created on first read and then reused, so every read returns the same
        /// instance. A binding that re-reads the property keeps the same command. The relay's
        /// lambda passes the command parameter unchanged to the handler.
        /// </summary>
        public ICommand CommandRGBLedTelemetry1Clicked
        {
            get
            {
                if (m_CommandRGBLedTelemetry1Clicked == null)
                {
                    // The lambda captures this control, so the command always updates the instance
                    // whose property was read.
                    m_CommandRGBLedTelemetry1Clicked = new PCUiCommandRelay((param) =>
                    {
                        this.PrivateRGBLedTelemetry1Clicked(param);
                    });
                }

                // Returns the cached instance on every read after the first.
                return m_CommandRGBLedTelemetry1Clicked;
            }
        }
        /// <summary>
        /// Maps a palette index to channel values. Convert.ToInt32 accepts boxed numbers and
        /// numeric strings, so a markup CommandParameter of "4" becomes 4. A null parameter gives 0
        /// and the all-off branch. A non-numeric string throws FormatException, and a double rounds
        /// to even, so 2.5 becomes 2.
        /// </summary>
        private void PrivateRGBLedTelemetry1Clicked(object Color)
        {
            // The index is stored before any branch. For a value outside 0 to 7, say 9,
            // ColorTelemetry1 becomes 9 while red, green, blue and brightness keep their previous
            // values.
            ColorTelemetry1 = Convert.ToInt32(Color);

            // Each assignment below is a separate SetValue. Two-way bound sources and change
            // listeners see the four values change one at a time, with ColorTelemetry1 already
            // updated.
            if (ColorTelemetry1 == 0)
            {
                // Index 0 turns everything off, including brightness; it is the only branch that
                // writes brightness 0.
                RedTelemetry1 = 0;
                GreenTelemetry1 = 0;
                BlueTelemetry1 = 0;
                BrightnessTelemetry1 = 0;
            }
            else if (ColorTelemetry1 == 1)
            {
                // Index 1 is red alone at 15.
                RedTelemetry1 = 15;
                GreenTelemetry1 = 0;
                BlueTelemetry1 = 0;
                // Brightness is 12 for every non-zero index; only the channel pattern differs
                // between them.
                BrightnessTelemetry1 = 12;
            }
            else if (ColorTelemetry1 == 2)
            {
                // Index 2 is green alone at 15.
                RedTelemetry1 = 0;
                GreenTelemetry1 = 15;
                BlueTelemetry1 = 0;
                BrightnessTelemetry1 = 12;
            }
            else if (ColorTelemetry1 == 3)
            {
                // Index 3 is blue alone. The indices are not bit flags: 3 does not mean red plus
                // green.
                RedTelemetry1 = 0;
                GreenTelemetry1 = 0;
                BlueTelemetry1 = 15;
                BrightnessTelemetry1 = 12;
            }
            else if (ColorTelemetry1 == 4)
            {
                // Index 4 sets red and green to 15, with blue at 0.
                RedTelemetry1 = 15;
                GreenTelemetry1 = 15;
                BlueTelemetry1 = 0;
                BrightnessTelemetry1 = 12;
            }
            else if (ColorTelemetry1 == 5)
            {
                // Index 5 sets green and blue to 15, with red at 0.
                RedTelemetry1 = 0;
                GreenTelemetry1 = 15;
                BlueTelemetry1 = 15;
                BrightnessTelemetry1 = 12;
            }
            else if (ColorTelemetry1 == 6)
            {
                // Index 6 sets red and blue to 15, with green at 0.
                RedTelemetry1 = 15;
                GreenTelemetry1 = 0;
                BlueTelemetry1 = 15;
                BrightnessTelemetry1 = 12;
            }
            else if (ColorTelemetry1 == 7)
            {
                // Index 7 sets all three channels to 15, the only index with every channel on. The
                // chain ends here, so any larger index falls through with no channel changes.
                RedTelemetry1 = 15;
                GreenTelemetry1 = 15;
                BlueTelemetry1 = 15;
                BrightnessTelemetry1 = 12;
            }
        }
        #endregion
    }
}
