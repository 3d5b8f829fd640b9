/*
 * A WPF palette control for one telemetry LED colour, defined by a XAML partial class with an
 * element named PopupMain. It holds its state in integer dependency properties that bind two-way
 * by default: a colour code, a colour index, red, green, blue and brightness, plus five more of
 * the same kind for each of Button1 to Button12. A relay command, exposed for XAML to bind,
 * receives a command parameter and turns it into a colour code. For codes 0 to 7 it writes fixed
 * red, green, blue and brightness values, which then flow back to any bound sources. The
 * constructor watches PopupMain's IsMouseOver and copies each change into the read-only
 * IsMouseHovering property, so that styles or bindings can react while the pointer is over the
 * popup content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Threading;

namespace ObriRio
{
    /// <summary>
    /// Logique d'interaction pour UserControlPaletteRGBLedTelemetry2.xaml
    /// </summary>
    public partial class UserControlPaletteRGBLedTelemetry2 : UserControl
    {
        /// <summary>
        /// Holds the command object built on the first read of CommandRGBLedTelemetry2Clicked. It
        /// stays null until that read, and every later read returns the same instance.
        /// </summary>
        private ICommand m_CommandRGBLedTelemetry2Clicked;
        /// <summary>
        /// Registers IsMouseHovering as read-only. Only code that holds this private key can write
        /// the value, through SetValue(key, value), so outside callers and bindings can read it but
        /// never set it. The metadata gives no explicit default.
        /// </summary>
        private static DependencyPropertyKey IsMouseHoveringPropertyKey = DependencyProperty.RegisterReadOnly(
                            "IsMouseHovering", typeof(bool), typeof(UserControlPaletteRGBLedTelemetry2),
                            new PropertyMetadata());

        /// <summary>
        /// This is the public identifier that bindings, triggers and GetValue use. Passing it to
        /// SetValue raises an InvalidOperationException, because the property was registered as
        /// read-only; writes must go through the key above.
        /// </summary>
        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;

        /// <summary>
        /// This plain bool starts as false. Its metadata carries no BindsTwoWayByDefault flag, so a
        /// binding on it flows from source to target unless the XAML asks for Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty IsOpenTelemetryProperty = DependencyProperty.Register("IsOpenTelemetry", typeof(bool), typeof(UserControlPaletteRGBLedTelemetry2), new PropertyMetadata(false));

        /// <summary>
        /// Holds the colour code chosen through the command, set before the channel values. With
        /// BindsTwoWayByDefault, a plain {Binding} in XAML also pushes the control's writes back to
        /// the bound source.
        /// </summary>
        public static readonly DependencyProperty ColorTelemetry2Property = DependencyProperty.Register("ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// The registered name is "ColorIndex", not the field name. XAML bindings and styles
        /// resolve the property by that registered name, which the ColorIndex wrapper also uses.
        /// Nothing in this class writes it; it changes only through bindings or callers.
        /// </summary>
        public static readonly DependencyProperty ColorIndexTelemetryProperty = DependencyProperty.Register("ColorIndex", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// The click handler writes this red channel: 15 for any colour code that contains red,
        /// otherwise 0. Like the green and blue channels below, it starts at 0 and binds two-way by
        /// default.
        /// </summary>
        public static readonly DependencyProperty RedTelemetry2Property = DependencyProperty.Register("RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty GreenTelemetry2Property = DependencyProperty.Register("GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty BlueTelemetry2Property = DependencyProperty.Register("BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// The click handler sets brightness to 0 for code 0 and to 12 for codes 1 to 7. Its
        /// default of 0 matches the off state.
        /// </summary>
        public static readonly DependencyProperty BrightnessTelemetry2Property = DependencyProperty.Register("BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button1's group holds five values: colour, red, green, blue and brightness. Each starts
        /// at 0 and binds two-way by default. The same five-property pattern repeats for Button2 to
        /// Button12, sixty properties in all. The click handler leaves every one of them untouched,
        /// so they change only through bindings or external setters.
        /// </summary>
        public static readonly DependencyProperty Button1_ColorTelemetry2Property = DependencyProperty.Register("Button1_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button1_RedTelemetry2Property = DependencyProperty.Register("Button1_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button1_GreenTelemetry2Property = DependencyProperty.Register("Button1_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button1_BlueTelemetry2Property = DependencyProperty.Register("Button1_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button1_BrightnessTelemetry2Property = DependencyProperty.Register("Button1_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button2's group has the same shape and defaults as Button1's. Its registered names use
        /// the "Button2_" prefix, and XAML must match those names exactly.
        /// </summary>
        public static readonly DependencyProperty Button2_ColorTelemetry2Property = DependencyProperty.Register("Button2_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button2_RedTelemetry2Property = DependencyProperty.Register("Button2_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button2_GreenTelemetry2Property = DependencyProperty.Register("Button2_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button2_BlueTelemetry2Property = DependencyProperty.Register("Button2_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button2_BrightnessTelemetry2Property = DependencyProperty.Register("Button2_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button3's group, with registered names prefixed "Button3_".
        /// </summary>
        public static readonly DependencyProperty Button3_ColorTelemetry2Property = DependencyProperty.Register("Button3_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button3_RedTelemetry2Property = DependencyProperty.Register("Button3_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button3_GreenTelemetry2Property = DependencyProperty.Register("Button3_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button3_BlueTelemetry2Property = DependencyProperty.Register("Button3_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button3_BrightnessTelemetry2Property = DependencyProperty.Register("Button3_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button4's group, with registered names prefixed "Button4_".
        /// </summary>
        public static readonly DependencyProperty Button4_ColorTelemetry2Property = DependencyProperty.Register("Button4_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button4_RedTelemetry2Property = DependencyProperty.Register("Button4_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button4_GreenTelemetry2Property = DependencyProperty.Register("Button4_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button4_BlueTelemetry2Property = DependencyProperty.Register("Button4_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button4_BrightnessTelemetry2Property = DependencyProperty.Register("Button4_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button5's group, with registered names prefixed "Button5_".
        /// </summary>
        public static readonly DependencyProperty Button5_ColorTelemetry2Property = DependencyProperty.Register("Button5_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button5_RedTelemetry2Property = DependencyProperty.Register("Button5_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button5_GreenTelemetry2Property = DependencyProperty.Register("Button5_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button5_BlueTelemetry2Property = DependencyProperty.Register("Button5_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button5_BrightnessTelemetry2Property = DependencyProperty.Register("Button5_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button6's group, with registered names prefixed "Button6_".
        /// </summary>
        public static readonly DependencyProperty Button6_ColorTelemetry2Property = DependencyProperty.Register("Button6_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button6_RedTelemetry2Property = DependencyProperty.Register("Button6_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button6_GreenTelemetry2Property = DependencyProperty.Register("Button6_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button6_BlueTelemetry2Property = DependencyProperty.Register("Button6_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button6_BrightnessTelemetry2Property = DependencyProperty.Register("Button6_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button7's group, with registered names prefixed "Button7_".
        /// </summary>
        public static readonly DependencyProperty Button7_ColorTelemetry2Property = DependencyProperty.Register("Button7_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button7_RedTelemetry2Property = DependencyProperty.Register("Button7_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button7_GreenTelemetry2Property = DependencyProperty.Register("Button7_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button7_BlueTelemetry2Property = DependencyProperty.Register("Button7_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button7_BrightnessTelemetry2Property = DependencyProperty.Register("Button7_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button8's group, with registered names prefixed "Button8_".
        /// </summary>
        public static readonly DependencyProperty Button8_ColorTelemetry2Property = DependencyProperty.Register("Button8_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button8_RedTelemetry2Property = DependencyProperty.Register("Button8_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button8_GreenTelemetry2Property = DependencyProperty.Register("Button8_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button8_BlueTelemetry2Property = DependencyProperty.Register("Button8_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button8_BrightnessTelemetry2Property = DependencyProperty.Register("Button8_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button9's group, with registered names prefixed "Button9_".
        /// </summary>
        public static readonly DependencyProperty Button9_ColorTelemetry2Property = DependencyProperty.Register("Button9_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button9_RedTelemetry2Property = DependencyProperty.Register("Button9_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button9_GreenTelemetry2Property = DependencyProperty.Register("Button9_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button9_BlueTelemetry2Property = DependencyProperty.Register("Button9_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button9_BrightnessTelemetry2Property = DependencyProperty.Register("Button9_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button10's group. From here the button number has two digits, so a binding path must
        /// spell out "Button10_..." in full.
        /// </summary>
        public static readonly DependencyProperty Button10_ColorTelemetry2Property = DependencyProperty.Register("Button10_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button10_RedTelemetry2Property = DependencyProperty.Register("Button10_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button10_GreenTelemetry2Property = DependencyProperty.Register("Button10_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button10_BlueTelemetry2Property = DependencyProperty.Register("Button10_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button10_BrightnessTelemetry2Property = DependencyProperty.Register("Button10_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button11's group, with registered names prefixed "Button11_".
        /// </summary>
        public static readonly DependencyProperty Button11_ColorTelemetry2Property = DependencyProperty.Register("Button11_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button11_RedTelemetry2Property = DependencyProperty.Register("Button11_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button11_GreenTelemetry2Property = DependencyProperty.Register("Button11_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button11_BlueTelemetry2Property = DependencyProperty.Register("Button11_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button11_BrightnessTelemetry2Property = DependencyProperty.Register("Button11_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Button12's group is the last one, with registered names prefixed "Button12_".
        /// </summary>
        public static readonly DependencyProperty Button12_ColorTelemetry2Property = DependencyProperty.Register("Button12_ColorTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button12_RedTelemetry2Property = DependencyProperty.Register("Button12_RedTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button12_GreenTelemetry2Property = DependencyProperty.Register("Button12_GreenTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button12_BlueTelemetry2Property = DependencyProperty.Register("Button12_BlueTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button12_BrightnessTelemetry2Property = DependencyProperty.Register("Button12_BrightnessTelemetry2", typeof(int), typeof(UserControlPaletteRGBLedTelemetry2), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The constructor loads the XAML and then attaches the hover watcher. The order of the two
        /// calls matters.
        /// </summary>
        public UserControlPaletteRGBLedTelemetry2()
        {
            // This must run first, because it creates PopupMain and every other named element. The
            // next line would fail with a null PopupMain if the two calls swapped places.
            InitializeComponent();
            // IsMouseOver is a dependency property with no change event of its own. The property
            // descriptor's AddValueChanged calls OnIsMouseOverChanged whenever PopupMain's value
            // changes. The subscription is made once per control instance and never removed here.
            DependencyPropertyDescriptor.FromProperty(IsMouseOverProperty, typeof(FrameworkElement)).AddValueChanged(PopupMain, OnIsMouseOverChanged);
        }

        /// <summary>
        /// This property has a getter only, because its value can change only through the private
        /// key. It mirrors PopupMain's pointer state.
        /// </summary>
        public bool IsMouseHovering
        {
            get { return (bool)GetValue(IsMouseHoveringProperty); }
        }
        /// <summary>
        /// Runs on each IsMouseOver change of PopupMain and ignores both arguments. It reads the
        /// current value back from PopupMain, not from the event, and stores it through the private
        /// key. IsMouseOver is true while the pointer is over the element or any of its children,
        /// so moving between child elements inside PopupMain keeps IsMouseHovering true.
        /// </summary>
        void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }

        /// <summary>
        /// CLR wrapper for the open flag. XAML bindings and setters call SetValue on the dependency
        /// property directly and skip this setter, so any logic added inside a wrapper setter here
        /// would not run for bound changes. A property-changed callback in the metadata would be
        /// needed for that.
        /// </summary>
        public bool IsOpenTelemetry
        {
            get { return (bool)GetValue(IsOpenTelemetryProperty);}
            set { SetValue(IsOpenTelemetryProperty, value); }
        }

        /// <summary>
        /// The wrapper for the colour code. The click handler writes it once and then reads it back
        /// several times through this getter to pick a branch.
        /// </summary>
        public int ColorTelemetry2
        {
            get { return (int)GetValue(ColorTelemetry2Property); }
            set { SetValue(ColorTelemetry2Property, value); }
        }
        /// <summary>
        /// This wrapper's name matches the registered name "ColorIndex", not the field's name. A
        /// binding path of ColorIndex therefore reaches the same storage.
        /// </summary>
        public int ColorIndex
        {
            get { return (int)GetValue(ColorIndexTelemetryProperty); }
            set { SetValue(ColorIndexTelemetryProperty, value); }
        }
        /// <summary>
        /// The red channel wrapper. The handler assigns through it, and with two-way default
        /// binding each assignment reaches the bound source at once.
        /// </summary>
        public int RedTelemetry2
        {
            get { return (int)GetValue(RedTelemetry2Property); }
            set { SetValue(RedTelemetry2Property, value); }
        }
        /// <summary>
        /// The green channel wrapper, set to 0 or 15 by the click handler.
        /// </summary>
        public int GreenTelemetry2
        {
            get { return (int)GetValue(GreenTelemetry2Property); }
            set { SetValue(GreenTelemetry2Property, value); }
        }
        /// <summary>
        /// The blue channel wrapper, set to 0 or 15 by the click handler.
        /// </summary>
        public int BlueTelemetry2
        {
            get { return (int)GetValue(BlueTelemetry2Property); }
            set { SetValue(BlueTelemetry2Property, value); }
        }
        /// <summary>
        /// The brightness wrapper, set to 0 for off and 12 for any colour by the click handler.
        /// </summary>
        public int BrightnessTelemetry2
        {
            get { return (int)GetValue(BrightnessTelemetry2Property); }
            set { SetValue(BrightnessTelemetry2Property, value); }
        }

        /// <summary>
        /// Wrappers for Button1's five values. Each pair of GetValue and SetValue must name the
        /// field of the same button and channel; a mismatched field would silently read or write
        /// another button's value.
        /// </summary>
        public int Button1_ColorTelemetry2
        {
            get { return (int)GetValue(Button1_ColorTelemetry2Property); }
            set { SetValue(Button1_ColorTelemetry2Property, value); }
        }
        public int Button1_RedTelemetry2
        {
            get { return (int)GetValue(Button1_RedTelemetry2Property); }
            set { SetValue(Button1_RedTelemetry2Property, value); }
        }
        public int Button1_GreenTelemetry2
        {
            get { return (int)GetValue(Button1_GreenTelemetry2Property); }
            set { SetValue(Button1_GreenTelemetry2Property, value); }
        }
        public int Button1_BlueTelemetry2
        {
            get { return (int)GetValue(Button1_BlueTelemetry2Property); }
            set { SetValue(Button1_BlueTelemetry2Property, value); }
        }
        public int Button1_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button1_BrightnessTelemetry2Property); }
            set { SetValue(Button1_BrightnessTelemetry2Property, value); }
        }

        /// <summary>
        /// Button2's wrappers follow the same pattern as Button1's.
        /// </summary>
        public int Button2_ColorTelemetry2
        {
            get { return (int)GetValue(Button2_ColorTelemetry2Property); }
            set { SetValue(Button2_ColorTelemetry2Property, value); }
        }
        public int Button2_RedTelemetry2
        {
            get { return (int)GetValue(Button2_RedTelemetry2Property); }
            set { SetValue(Button2_RedTelemetry2Property, value); }
        }
        public int Button2_GreenTelemetry2
        {
            get { return (int)GetValue(Button2_GreenTelemetry2Property); }
            set { SetValue(Button2_GreenTelemetry2Property, value); }
        }
        public int Button2_BlueTelemetry2
        {
            get { return (int)GetValue(Button2_BlueTelemetry2Property); }
            set { SetValue(Button2_BlueTelemetry2Property, value); }
        }
        public int Button2_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button2_BrightnessTelemetry2Property); }
            set { SetValue(Button2_BrightnessTelemetry2Property, value); }
        }

        /// <summary>
        /// Button3's wrappers follow the same pattern.
        /// </summary>
        public int Button3_ColorTelemetry2
        {
            get { return (int)GetValue(Button3_ColorTelemetry2Property); }
            set { SetValue(Button3_ColorTelemetry2Property, value); }
        }
        public int Button3_RedTelemetry2
        {
            get { return (int)GetValue(Button3_RedTelemetry2Property); }
            set { SetValue(Button3_RedTelemetry2Property, value); }
        }
        public int Button3_GreenTelemetry2
        {
            get { return (int)GetValue(Button3_GreenTelemetry2Property); }
            set { SetValue(Button3_GreenTelemetry2Property, value); }
        }
        public int Button3_BlueTelemetry2
        {
            get { return (int)GetValue(Button3_BlueTelemetry2Property); }
            set { SetValue(Button3_BlueTelemetry2Property, value); }
        }
        public int Button3_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button3_BrightnessTelemetry2Property); }
            set { SetValue(Button3_BrightnessTelemetry2Property, value); }
        }

        /// <summary>
        /// Button4's wrappers follow the same pattern.
        /// </summary>
        public int Button4_ColorTelemetry2
        {
            get { return (int)GetValue(Button4_ColorTelemetry2Property); }
            set { SetValue(Button4_ColorTelemetry2Property, value); }
        }
        public int Button4_RedTelemetry2
        {
            get { return (int)GetValue(Button4_RedTelemetry2Property); }
            set { SetValue(Button4_RedTelemetry2Property, value); }
        }
        public int Button4_GreenTelemetry2
        {
            get { return (int)GetValue(Button4_GreenTelemetry2Property); }
            set { SetValue(Button4_GreenTelemetry2Property, value); }
        }
        public int Button4_BlueTelemetry2
        {
            get { return (int)GetValue(Button4_BlueTelemetry2Property); }
            set { SetValue(Button4_BlueTelemetry2Property, value); }
        }
        public int Button4_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button4_BrightnessTelemetry2Property); }
            set { SetValue(Button4_BrightnessTelemetry2Property, value); }
        }

        /// <summary>
        /// Button5's wrappers follow the same pattern.
        /// </summary>
        public int Button5_ColorTelemetry2
        {
            get { return (int)GetValue(Button5_ColorTelemetry2Property); }
            set { SetValue(Button5_ColorTelemetry2Property, value); }
        }
        public int Button5_RedTelemetry2
        {
            get { return (int)GetValue(Button5_RedTelemetry2Property); }
            set { SetValue(Button5_RedTelemetry2Property, value); }
        }
        public int Button5_GreenTelemetry2
        {
            get { return (int)GetValue(Button5_GreenTelemetry2Property); }
            set { SetValue(Button5_GreenTelemetry2Property, value); }
        }
        public int Button5_BlueTelemetry2
        {
            get { return (int)GetValue(Button5_BlueTelemetry2Property); }
            set { SetValue(Button5_BlueTelemetry2Property, value); }
        }
        public int Button5_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button5_BrightnessTelemetry2Property); }
            set { SetValue(Button5_BrightnessTelemetry2Property, value); }
        }

        /// <summary>
        /// Button6's wrappers follow the same pattern.
        /// </summary>
        public int Button6_ColorTelemetry2
        {
            get { return (int)GetValue(Button6_ColorTelemetry2Property); }
            set { SetValue(Button6_ColorTelemetry2Property, value); }
        }
        public int Button6_RedTelemetry2
        {
            get { return (int)GetValue(Button6_RedTelemetry2Property); }
            set { SetValue(Button6_RedTelemetry2Property, value); }
        }
        public int Button6_GreenTelemetry2
        {
            get { return (int)GetValue(Button6_GreenTelemetry2Property); }
            set { SetValue(Button6_GreenTelemetry2Property, value); }
        }
        public int Button6_BlueTelemetry2
        {
            get { return (int)GetValue(Button6_BlueTelemetry2Property); }
            set { SetValue(Button6_BlueTelemetry2Property, value); }
        }
        public int Button6_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button6_BrightnessTelemetry2Property); }
            set { SetValue(Button6_BrightnessTelemetry2Property, value); }
        }

        /// <summary>
        /// Button7's wrappers follow the same pattern.
        /// </summary>
        public int Button7_ColorTelemetry2
        {
            get { return (int)GetValue(Button7_ColorTelemetry2Property); }
            set { SetValue(Button7_ColorTelemetry2Property, value); }
        }
        public int Button7_RedTelemetry2
        {
            get { return (int)GetValue(Button7_RedTelemetry2Property); }
            set { SetValue(Button7_RedTelemetry2Property, value); }
        }
        public int Button7_GreenTelemetry2
        {
            get { return (int)GetValue(Button7_GreenTelemetry2Property); }
            set { SetValue(Button7_GreenTelemetry2Property, value); }
        }
        public int Button7_BlueTelemetry2
        {
            get { return (int)GetValue(Button7_BlueTelemetry2Property); }
            set { SetValue(Button7_BlueTelemetry2Property, value); }
        }
        public int Button7_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button7_BrightnessTelemetry2Property); }
            set { SetValue(Button7_BrightnessTelemetry2Property, value); }
        }


        /// <summary>
        /// Button8's wrappers follow the same pattern.
        /// </summary>
        public int Button8_ColorTelemetry2
        {
            get { return (int)GetValue(Button8_ColorTelemetry2Property); }
            set { SetValue(Button8_ColorTelemetry2Property, value); }
        }
        public int Button8_RedTelemetry2
        {
            get { return (int)GetValue(Button8_RedTelemetry2Property); }
            set { SetValue(Button8_RedTelemetry2Property, value); }
        }
        public int Button8_GreenTelemetry2
        {
            get { return (int)GetValue(Button8_GreenTelemetry2Property); }
            set { SetValue(Button8_GreenTelemetry2Property, value); }
        }
        public int Button8_BlueTelemetry2
        {
            get { return (int)GetValue(Button8_BlueTelemetry2Property); }
            set { SetValue(Button8_BlueTelemetry2Property, value); }
        }
        public int Button8_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button8_BrightnessTelemetry2Property); }
            set { SetValue(Button8_BrightnessTelemetry2Property, value); }
        }


        /// <summary>
        /// Button9's wrappers follow the same pattern.
        /// </summary>
        public int Button9_ColorTelemetry2
        {
            get { return (int)GetValue(Button9_ColorTelemetry2Property); }
            set { SetValue(Button9_ColorTelemetry2Property, value); }
        }
        public int Button9_RedTelemetry2
        {
            get { return (int)GetValue(Button9_RedTelemetry2Property); }
            set { SetValue(Button9_RedTelemetry2Property, value); }
        }
        public int Button9_GreenTelemetry2
        {
            get { return (int)GetValue(Button9_GreenTelemetry2Property); }
            set { SetValue(Button9_GreenTelemetry2Property, value); }
        }
        public int Button9_BlueTelemetry2
        {
            get { return (int)GetValue(Button9_BlueTelemetry2Property); }
            set { SetValue(Button9_BlueTelemetry2Property, value); }
        }
        public int Button9_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button9_BrightnessTelemetry2Property); }
            set { SetValue(Button9_BrightnessTelemetry2Property, value); }
        }


        /// <summary>
        /// Button10's wrappers follow the same pattern.
        /// </summary>
        public int Button10_ColorTelemetry2
        {
            get { return (int)GetValue(Button10_ColorTelemetry2Property); }
            set { SetValue(Button10_ColorTelemetry2Property, value); }
        }
        public int Button10_RedTelemetry2
        {
            get { return (int)GetValue(Button10_RedTelemetry2Property); }
            set { SetValue(Button10_RedTelemetry2Property, value); }
        }
        public int Button10_GreenTelemetry2
        {
            get { return (int)GetValue(Button10_GreenTelemetry2Property); }
            set { SetValue(Button10_GreenTelemetry2Property, value); }
        }
        public int Button10_BlueTelemetry2
        {
            get { return (int)GetValue(Button10_BlueTelemetry2Property); }
            set { SetValue(Button10_BlueTelemetry2Property, value); }
        }
        public int Button10_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button10_BrightnessTelemetry2Property); }
            set { SetValue(Button10_BrightnessTelemetry2Property, value); }
        }


        /// <summary>
        /// Button11's wrappers follow the same pattern.
        /// </summary>
        public int Button11_ColorTelemetry2
        {
            get { return (int)GetValue(Button11_ColorTelemetry2Property); }
            set { SetValue(Button11_ColorTelemetry2Property, value); }
        }
        public int Button11_RedTelemetry2
        {
            get { return (int)GetValue(Button11_RedTelemetry2Property); }
            set { SetValue(Button11_RedTelemetry2Property, value); }
        }
        public int Button11_GreenTelemetry2
        {
            get { return (int)GetValue(Button11_GreenTelemetry2Property); }
            set { SetValue(Button11_GreenTelemetry2Property, value); }
        }
        public int Button11_BlueTelemetry2
        {
            get { return (int)GetValue(Button11_BlueTelemetry2Property); }
            set { SetValue(Button11_BlueTelemetry2Property, value); }
        }
        public int Button11_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button11_BrightnessTelemetry2Property); }
            set { SetValue(Button11_BrightnessTelemetry2Property, value); }
        }


        /// <summary>
        /// Button12's wrappers close the per-button block. A new button group would need its five
        /// registrations above and five wrappers here, with matching names.
        /// </summary>
        public int Button12_ColorTelemetry2
        {
            get { return (int)GetValue(Button12_ColorTelemetry2Property); }
            set { SetValue(Button12_ColorTelemetry2Property, value); }
        }
        public int Button12_RedTelemetry2
        {
            get { return (int)GetValue(Button12_RedTelemetry2Property); }
            set { SetValue(Button12_RedTelemetry2Property, value); }
        }
        public int Button12_GreenTelemetry2
        {
            get { return (int)GetValue(Button12_GreenTelemetry2Property); }
            set { SetValue(Button12_GreenTelemetry2Property, value); }
        }
        public int Button12_BlueTelemetry2
        {
            get { return (int)GetValue(Button12_BlueTelemetry2Property); }
            set { SetValue(Button12_BlueTelemetry2Property, value); }
        }
        public int Button12_BrightnessTelemetry2
        {
            get { return (int)GetValue(Button12_BrightnessTelemetry2Property); }
            set { SetValue(Button12_BrightnessTelemetry2Property, value); }
        }

        /// <summary>
        /// XAML binds a command source to this property and usually passes the colour code as
        /// CommandParameter. The first read builds the relay; every later read returns the cached
        /// one, so all bindings share one command object.
        /// </summary>
        public ICommand CommandRGBLedTelemetry2Clicked
        {
            get
            {
                if (m_CommandRGBLedTelemetry2Clicked == null)
                {
                    // The lambda captures this control and forwards the raw command parameter
                    // unchanged to PrivateRGBLedTelemetry2Clicked. All conversion happens in the
                    // handler.
                    m_CommandRGBLedTelemetry2Clicked = new PCUiCommandRelay((param) => this.PrivateRGBLedTelemetry2Clicked(param));
                }
                return m_CommandRGBLedTelemetry2Clicked;
            }
        }

        /// <summary>
        /// Turns a command parameter into a colour code, then fills red, green, blue and brightness
        /// from a fixed table of eight entries. Codes outside 0 to 7 still update ColorTelemetry2
        /// but leave the four channel values as they were. The handler writes only the unprefixed
        /// properties; ColorIndex and the Button groups stay untouched.
        /// </summary>
        private void PrivateRGBLedTelemetry2Clicked(object Color)
        {
            // Convert.ToInt32 accepts a numeric string such as "4" from XAML, parsed with the
            // current culture, or a boxed number. A null parameter gives 0, which selects Off. A
            // non-numeric string throws a FormatException before any property changes. The code is
            // written first, so bindings see the new code before the channels change.
            ColorTelemetry2 = Convert.ToInt32(Color);

            // Each branch below re-reads the stored code through the getter. For example, a
            // parameter of "0" stores 0 and matches here, and a parameter of "9" matches no
            // branch.
            if (ColorTelemetry2 == 0) // Off
            {
                // Off clears all three channels and also brightness, so the bound sources read all
                // zeros.
                RedTelemetry2 = 0;
                GreenTelemetry2 = 0;
                BlueTelemetry2 = 0;
                BrightnessTelemetry2 = 0;
            }
            else if (ColorTelemetry2 == 1) // Red
            {
                // Red alone: the red channel goes to 15, the others to 0, and brightness to 12.
                // Every colour branch uses 15 for an active channel and 12 for brightness.
                RedTelemetry2 = 15;
                GreenTelemetry2 = 0;
                BlueTelemetry2 = 0;
                BrightnessTelemetry2 = 12;
            }
            else if (ColorTelemetry2 == 2) // Green
            {
                // Green alone: only the green channel is set to 15.
                RedTelemetry2 = 0;
                GreenTelemetry2 = 15;
                BlueTelemetry2 = 0;
                BrightnessTelemetry2 = 12;
            }
            else if (ColorTelemetry2 == 3) // Blue
            {
                // Blue alone: only the blue channel is set to 15.
                RedTelemetry2 = 0;
                GreenTelemetry2 = 0;
                BlueTelemetry2 = 15;
                BrightnessTelemetry2 = 12;
            }
            else if (ColorTelemetry2 == 4) // Yellow
            {
                // Yellow mixes red and green at 15 each, with blue at 0. For example, a parameter
                // of "4" gives red 15, green 15, blue 0 and brightness 12.
                RedTelemetry2 = 15;
                GreenTelemetry2 = 15;
                BlueTelemetry2 = 0;
                BrightnessTelemetry2 = 12;
            }
            else if (ColorTelemetry2 == 5) // Cyan
            {
                // Cyan mixes green and blue at 15 each, with red at 0.
                RedTelemetry2 = 0;
                GreenTelemetry2 = 15;
                BlueTelemetry2 = 15;
                BrightnessTelemetry2 = 12;
            }
            else if (ColorTelemetry2 == 6) // Magenta
            {
                // Magenta mixes red and blue at 15 each, with green at 0.
                RedTelemetry2 = 15;
                GreenTelemetry2 = 0;
                BlueTelemetry2 = 15;
                BrightnessTelemetry2 = 12;
            }
            else if (ColorTelemetry2 == 7) // White
            {
                // White sets all three channels to 15. Brightness stays at 12, the same as the
                // single colours, so brightness does not change with how many channels are lit.
                RedTelemetry2 = 15;
                GreenTelemetry2 = 15;
                BlueTelemetry2 = 15;
                BrightnessTelemetry2 = 12;
            }
        }
    }
}
