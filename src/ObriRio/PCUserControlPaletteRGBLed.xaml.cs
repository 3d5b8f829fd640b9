/*
 * Code-behind for a WPF palette control that stores a chosen LED colour and its red, green, blue
 * and brightness parts in integer dependency properties. These properties bind two-way by default,
 * so values set here flow back to whatever they are bound to. A click arrives through
 * CommandRGBLedClicked, which passes its parameter to PrivateRGBLedClicked. That method stores the
 * parameter as ColorNormal and, for codes 0 to 7, fills the four component properties from a fixed
 * table. Separately, the hover state of PopupMain is copied into the read-only IsMouseHovering
 * through a change subscription held from Loaded until Unloaded. Twelve further per-button
 * property sets are declared, but nothing in this class reads or writes them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace ObriRio
{
    /// <summary>
    /// Logique d'interaction pour UserControlPaletteRGBLed.xaml
    /// </summary>
    public partial class UserControlPaletteRGBLed
    {
        /// <summary>
        /// Registers only the load and unload handlers; no property values are set here, so every
        /// dependency property starts at its registered default until a binding or a click changes
        /// it.
        /// </summary>
        public UserControlPaletteRGBLed()
        {
            // Builds the XAML tree and assigns the PopupMain field. The handlers below read
            // PopupMain only when they run, but they rely on this call having already set that
            // field.
            InitializeComponent();
            // IsMouseOver is read-only and has no changed event of its own, so a property
            // descriptor is used to hear its changes. The descriptor holds its listeners strongly,
            // so the subscription is kept only while the control is loaded and is renewed on each
            // load. The subscription watches PopupMain, not the UserControl, so only the
            // panel's area counts as hovering.
            DependencyPropertyDescriptor isMouseOverDescriptor = DependencyPropertyDescriptor.FromProperty(UIElement.IsMouseOverProperty, typeof(FrameworkElement));
            // Loaded can be raised again for a control that is still attached, for example after
            // being moved in the tree. Removing the handler before adding it keeps at most one
            // subscription per instance, so one hover change never triggers two calls to
            // OnIsMouseOverChanged.
            Loaded += (s, e) =>
            {
                isMouseOverDescriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
                isMouseOverDescriptor.AddValueChanged(PopupMain, OnIsMouseOverChanged);
                // The descriptor reports only later changes. Calling the handler once by hand
                // syncs IsMouseHovering with the pointer's state at load. Without this call, a
                // pointer that is already over the panel would not be reflected until it next
                // leaves or enters.
                OnIsMouseOverChanged(PopupMain, EventArgs.Empty);
            };
            // After unload the subscription is gone, so IsMouseHovering keeps whatever value it
            // last held until the next Loaded refreshes it.
            Unloaded += (s, e) => isMouseOverDescriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
        }

        /// <summary>
        /// Has a getter only, because the property is registered read-only. Outside code and
        /// bindings can read it or trigger on it, but they cannot set it; only code holding
        /// IsMouseHoveringPropertyKey can write it.
        /// </summary>
        public bool IsMouseHovering
        {
            get { return (bool)GetValue(IsMouseHoveringProperty); }
        }
        /// <summary>
        /// The key is private, so OnIsMouseOverChanged is the only writer in this class. Passing
        /// this key rather than the public DependencyProperty to SetValue is what makes the write
        /// allowed.
        /// </summary>
        private static DependencyPropertyKey IsMouseHoveringPropertyKey = DependencyProperty.RegisterReadOnly("IsMouseHovering", typeof(Boolean), typeof(UserControlPaletteRGBLed), new PropertyMetadata());
        /// <summary>
        /// The public identifier exposed for bindings and styles. It comes from the key, so both
        /// refer to the same registered property.
        /// </summary>
        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;
        /// <summary>
        /// Ignores sender and arguments and re-reads PopupMain.IsMouseOver each time. For that
        /// reason the manual call on load and the descriptor callbacks always produce the same
        /// result for the same pointer position.
        /// </summary>
        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            // The value follows PopupMain, not the UserControl itself, so the pointer over some
            // other part of this control outside PopupMain reads as false.
            this.SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }



        /// <summary>
        /// A plain boolean that starts at false and, unlike the colour properties, binds one-way
        /// unless a binding asks otherwise. Nothing in this class reads or changes it.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(Boolean), typeof(UserControlPaletteRGBLed), new PropertyMetadata(false));
        public Boolean IsOpen
        {
            get { return (Boolean)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// The colour code written by PrivateRGBLedClicked. Because it binds two-way by default, a
        /// binding declared without a Mode sends each click's code back to its source.
        /// </summary>
        public static readonly DependencyProperty ColorNormalProperty    = DependencyProperty.Register("ColorNormal",   typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Registered like the other colour values (integer, zero default, two-way) but neither
        /// read nor set anywhere in this class.
        /// </summary>
        public static readonly DependencyProperty ColorIndexProperty     = DependencyProperty.Register("ColorIndex",    typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// RedNormal, GreenNormal, BlueNormal and BrightnessNormal are the four values
        /// PrivateRGBLedClicked fills after a click. Each assignment there is a separate two-way
        /// update, so a bound source receives them one at a time rather than as a single change.
        /// </summary>
        public static readonly DependencyProperty RedNormalProperty      = DependencyProperty.Register("RedNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty GreenNormalProperty    = DependencyProperty.Register("GreenNormal",   typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty BlueNormalProperty     = DependencyProperty.Register("BlueNormal",    typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Brightness is set to 12 for every code from 1 to 7 and to 0 for code 0. It does not
        /// change with the number of colour channels that are lit.
        /// </summary>
        public static readonly DependencyProperty BrightnessNormalProperty = DependencyProperty.Register("BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// WPF bindings and XAML attributes set dependency properties through SetValue directly and
        /// skip these CLR wrappers. Any checks or side effects added inside a setter here would
        /// therefore not run for bound updates.
        /// </summary>
        public Int32 ColorNormal {
            // The unboxing cast always succeeds, since the property is registered as Int32 with an
            // Int32 default and no coercion is attached.
            get { return (Int32)GetValue(ColorNormalProperty); }
            set { SetValue(ColorNormalProperty, value); }
        }

        public Int32 ColorIndex {
            get { return (Int32)GetValue(ColorIndexProperty); }
            set { SetValue(ColorIndexProperty, value); }
        }

        public Int32 RedNormal {
            get { return (Int32)GetValue(RedNormalProperty); }
            set { SetValue(RedNormalProperty, value); }
        }

        public Int32 GreenNormal {
            get { return (Int32)GetValue(GreenNormalProperty); }
            set { SetValue(GreenNormalProperty, value); }
        }

        public Int32 BlueNormal {
            get { return (Int32)GetValue(BlueNormalProperty); }
            set { SetValue(BlueNormalProperty, value); }
        }

        public Int32 BrightnessNormal {
            get { return (Int32)GetValue(BrightnessNormalProperty); }
            set { SetValue(BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// First of twelve per-button sets, Button1 to Button12, each holding the same five integer
        /// values as the main set: colour code, red, green, blue and brightness. All start at 0 and
        /// bind two-way by default; no method here reads or fills them, so their values come only
        /// from outside.
        /// </summary>
        public static readonly DependencyProperty Button1_ColorNormalProperty      = DependencyProperty.Register("Button1_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button1_RedNormalProperty        = DependencyProperty.Register("Button1_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button1_GreenNormalProperty      = DependencyProperty.Register("Button1_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button1_BlueNormalProperty       = DependencyProperty.Register("Button1_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button1_BrightnessNormalProperty = DependencyProperty.Register("Button1_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Same wrapper pattern as the main set: a cast over GetValue and a plain SetValue, with no
        /// validation. Any integer is accepted, including negative values and values outside the 0
        /// to 15 range used by the click table.
        /// </summary>
        public Int32 Button1_ColorNormal {
            get { return (Int32)GetValue(Button1_ColorNormalProperty); }
            set { SetValue(Button1_ColorNormalProperty, value); }
        }

        public Int32 Button1_RedNormal {
            get { return (Int32)GetValue(Button1_RedNormalProperty); }
            set { SetValue(Button1_RedNormalProperty, value); }
        }

        public Int32 Button1_GreenNormal {
            get { return (Int32)GetValue(Button1_GreenNormalProperty); }
            set { SetValue(Button1_GreenNormalProperty, value); }
        }

        public Int32 Button1_BlueNormal {
            get { return (Int32)GetValue(Button1_BlueNormalProperty); }
            set { SetValue(Button1_BlueNormalProperty, value); }
        }

        public Int32 Button1_BrightnessNormal {
            get { return (Int32)GetValue(Button1_BrightnessNormalProperty); }
            set { SetValue(Button1_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Second per-button set. It has the same five names with the Button2 prefix, the same zero
        /// defaults and the same two-way default binding as Button1.
        /// </summary>
        public static readonly DependencyProperty Button2_ColorNormalProperty      = DependencyProperty.Register("Button2_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button2_RedNormalProperty        = DependencyProperty.Register("Button2_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button2_GreenNormalProperty      = DependencyProperty.Register("Button2_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button2_BlueNormalProperty       = DependencyProperty.Register("Button2_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button2_BrightnessNormalProperty = DependencyProperty.Register("Button2_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Each wrapper name must match its registered name string exactly, because XAML bindings
        /// resolve the property by that string.
        /// </summary>
        public Int32 Button2_ColorNormal {
            get { return (Int32)GetValue(Button2_ColorNormalProperty); }
            set { SetValue(Button2_ColorNormalProperty, value); }
        }

        public Int32 Button2_RedNormal {
            get { return (Int32)GetValue(Button2_RedNormalProperty); }
            set { SetValue(Button2_RedNormalProperty, value); }
        }

        public Int32 Button2_GreenNormal {
            get { return (Int32)GetValue(Button2_GreenNormalProperty); }
            set { SetValue(Button2_GreenNormalProperty, value); }
        }

        public Int32 Button2_BlueNormal {
            get { return (Int32)GetValue(Button2_BlueNormalProperty); }
            set { SetValue(Button2_BlueNormalProperty, value); }
        }

        public Int32 Button2_BrightnessNormal {
            get { return (Int32)GetValue(Button2_BrightnessNormalProperty); }
            set { SetValue(Button2_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Third per-button set. Like the others, clicking through CommandRGBLedClicked never
        /// changes it; only the main ColorNormal group is written by this class.
        /// </summary>
        public static readonly DependencyProperty Button3_ColorNormalProperty      = DependencyProperty.Register("Button3_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button3_RedNormalProperty        = DependencyProperty.Register("Button3_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button3_GreenNormalProperty      = DependencyProperty.Register("Button3_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button3_BlueNormalProperty       = DependencyProperty.Register("Button3_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button3_BrightnessNormalProperty = DependencyProperty.Register("Button3_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button3_ColorNormal {
            get { return (Int32)GetValue(Button3_ColorNormalProperty); }
            set { SetValue(Button3_ColorNormalProperty, value); }
        }

        public Int32 Button3_RedNormal {
            get { return (Int32)GetValue(Button3_RedNormalProperty); }
            set { SetValue(Button3_RedNormalProperty, value); }
        }

        public Int32 Button3_GreenNormal {
            get { return (Int32)GetValue(Button3_GreenNormalProperty); }
            set { SetValue(Button3_GreenNormalProperty, value); }
        }

        public Int32 Button3_BlueNormal {
            get { return (Int32)GetValue(Button3_BlueNormalProperty); }
            set { SetValue(Button3_BlueNormalProperty, value); }
        }

        public Int32 Button3_BrightnessNormal {
            get { return (Int32)GetValue(Button3_BrightnessNormalProperty); }
            set { SetValue(Button3_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Fourth per-button set, registered with zero defaults. A newly created control therefore
        /// reports code 0 and all-zero components here until a binding supplies values.
        /// </summary>
        public static readonly DependencyProperty Button4_ColorNormalProperty      = DependencyProperty.Register("Button4_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button4_RedNormalProperty        = DependencyProperty.Register("Button4_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button4_GreenNormalProperty      = DependencyProperty.Register("Button4_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button4_BlueNormalProperty       = DependencyProperty.Register("Button4_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button4_BrightnessNormalProperty = DependencyProperty.Register("Button4_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button4_ColorNormal {
            get { return (Int32)GetValue(Button4_ColorNormalProperty); }
            set { SetValue(Button4_ColorNormalProperty, value); }
        }

        public Int32 Button4_RedNormal {
            get { return (Int32)GetValue(Button4_RedNormalProperty); }
            set { SetValue(Button4_RedNormalProperty, value); }
        }

        public Int32 Button4_GreenNormal {
            get { return (Int32)GetValue(Button4_GreenNormalProperty); }
            set { SetValue(Button4_GreenNormalProperty, value); }
        }

        public Int32 Button4_BlueNormal {
            get { return (Int32)GetValue(Button4_BlueNormalProperty); }
            set { SetValue(Button4_BlueNormalProperty, value); }
        }

        public Int32 Button4_BrightnessNormal {
            get { return (Int32)GetValue(Button4_BrightnessNormalProperty); }
            set { SetValue(Button4_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Fifth per-button set. Copying a block to add another button means changing the prefix in
        /// both the field name and the registered name string; a duplicate name string for the same
        /// owner type fails at registration.
        /// </summary>
        public static readonly DependencyProperty Button5_ColorNormalProperty      = DependencyProperty.Register("Button5_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button5_RedNormalProperty        = DependencyProperty.Register("Button5_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button5_GreenNormalProperty      = DependencyProperty.Register("Button5_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button5_BlueNormalProperty       = DependencyProperty.Register("Button5_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button5_BrightnessNormalProperty = DependencyProperty.Register("Button5_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button5_ColorNormal {
            get { return (Int32)GetValue(Button5_ColorNormalProperty); }
            set { SetValue(Button5_ColorNormalProperty, value); }
        }

        public Int32 Button5_RedNormal {
            get { return (Int32)GetValue(Button5_RedNormalProperty); }
            set { SetValue(Button5_RedNormalProperty, value); }
        }

        public Int32 Button5_GreenNormal {
            get { return (Int32)GetValue(Button5_GreenNormalProperty); }
            set { SetValue(Button5_GreenNormalProperty, value); }
        }

        public Int32 Button5_BlueNormal {
            get { return (Int32)GetValue(Button5_BlueNormalProperty); }
            set { SetValue(Button5_BlueNormalProperty, value); }
        }

        public Int32 Button5_BrightnessNormal {
            get { return (Int32)GetValue(Button5_BrightnessNormalProperty); }
            set { SetValue(Button5_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Sixth per-button set, with the same layout as the previous blocks.
        /// </summary>
        public static readonly DependencyProperty Button6_ColorNormalProperty      = DependencyProperty.Register("Button6_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button6_RedNormalProperty        = DependencyProperty.Register("Button6_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button6_GreenNormalProperty      = DependencyProperty.Register("Button6_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button6_BlueNormalProperty       = DependencyProperty.Register("Button6_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button6_BrightnessNormalProperty = DependencyProperty.Register("Button6_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button6_ColorNormal {
            get { return (Int32)GetValue(Button6_ColorNormalProperty); }
            set { SetValue(Button6_ColorNormalProperty, value); }
        }

        public Int32 Button6_RedNormal {
            get { return (Int32)GetValue(Button6_RedNormalProperty); }
            set { SetValue(Button6_RedNormalProperty, value); }
        }

        public Int32 Button6_GreenNormal {
            get { return (Int32)GetValue(Button6_GreenNormalProperty); }
            set { SetValue(Button6_GreenNormalProperty, value); }
        }

        public Int32 Button6_BlueNormal {
            get { return (Int32)GetValue(Button6_BlueNormalProperty); }
            set { SetValue(Button6_BlueNormalProperty, value); }
        }

        public Int32 Button6_BrightnessNormal {
            get { return (Int32)GetValue(Button6_BrightnessNormalProperty); }
            set { SetValue(Button6_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Seventh per-button set. Its values are independent dependency properties, so setting one
        /// button's colour has no effect on any other button or on the main set.
        /// </summary>
        public static readonly DependencyProperty Button7_ColorNormalProperty      = DependencyProperty.Register("Button7_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button7_RedNormalProperty        = DependencyProperty.Register("Button7_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button7_GreenNormalProperty      = DependencyProperty.Register("Button7_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button7_BlueNormalProperty       = DependencyProperty.Register("Button7_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button7_BrightnessNormalProperty = DependencyProperty.Register("Button7_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button7_ColorNormal {
            get { return (Int32)GetValue(Button7_ColorNormalProperty); }
            set { SetValue(Button7_ColorNormalProperty, value); }
        }

        public Int32 Button7_RedNormal {
            get { return (Int32)GetValue(Button7_RedNormalProperty); }
            set { SetValue(Button7_RedNormalProperty, value); }
        }

        public Int32 Button7_GreenNormal {
            get { return (Int32)GetValue(Button7_GreenNormalProperty); }
            set { SetValue(Button7_GreenNormalProperty, value); }
        }

        public Int32 Button7_BlueNormal {
            get { return (Int32)GetValue(Button7_BlueNormalProperty); }
            set { SetValue(Button7_BlueNormalProperty, value); }
        }

        public Int32 Button7_BrightnessNormal {
            get { return (Int32)GetValue(Button7_BrightnessNormalProperty); }
            set { SetValue(Button7_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Eighth per-button set, with the same five integer properties and two-way defaults.
        /// </summary>
        public static readonly DependencyProperty Button8_ColorNormalProperty      = DependencyProperty.Register("Button8_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button8_RedNormalProperty        = DependencyProperty.Register("Button8_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button8_GreenNormalProperty      = DependencyProperty.Register("Button8_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button8_BlueNormalProperty       = DependencyProperty.Register("Button8_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button8_BrightnessNormalProperty = DependencyProperty.Register("Button8_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button8_ColorNormal {
            get { return (Int32)GetValue(Button8_ColorNormalProperty); }
            set { SetValue(Button8_ColorNormalProperty, value); }
        }

        public Int32 Button8_RedNormal {
            get { return (Int32)GetValue(Button8_RedNormalProperty); }
            set { SetValue(Button8_RedNormalProperty, value); }
        }

        public Int32 Button8_GreenNormal {
            get { return (Int32)GetValue(Button8_GreenNormalProperty); }
            set { SetValue(Button8_GreenNormalProperty, value); }
        }

        public Int32 Button8_BlueNormal {
            get { return (Int32)GetValue(Button8_BlueNormalProperty); }
            set { SetValue(Button8_BlueNormalProperty, value); }
        }

        public Int32 Button8_BrightnessNormal {
            get { return (Int32)GetValue(Button8_BrightnessNormalProperty); }
            set { SetValue(Button8_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Ninth per-button set. Nothing in this class copies these values from or into ColorNormal
        /// or its components.
        /// </summary>
        public static readonly DependencyProperty Button9_ColorNormalProperty      = DependencyProperty.Register("Button9_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button9_RedNormalProperty        = DependencyProperty.Register("Button9_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button9_GreenNormalProperty      = DependencyProperty.Register("Button9_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button9_BlueNormalProperty       = DependencyProperty.Register("Button9_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button9_BrightnessNormalProperty = DependencyProperty.Register("Button9_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button9_ColorNormal {
            get { return (Int32)GetValue(Button9_ColorNormalProperty); }
            set { SetValue(Button9_ColorNormalProperty, value); }
        }

        public Int32 Button9_RedNormal {
            get { return (Int32)GetValue(Button9_RedNormalProperty); }
            set { SetValue(Button9_RedNormalProperty, value); }
        }

        public Int32 Button9_GreenNormal {
            get { return (Int32)GetValue(Button9_GreenNormalProperty); }
            set { SetValue(Button9_GreenNormalProperty, value); }
        }

        public Int32 Button9_BlueNormal {
            get { return (Int32)GetValue(Button9_BlueNormalProperty); }
            set { SetValue(Button9_BlueNormalProperty, value); }
        }

        public Int32 Button9_BrightnessNormal {
            get { return (Int32)GetValue(Button9_BrightnessNormalProperty); }
            set { SetValue(Button9_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Tenth per-button set. Note the two-digit prefix: the registered names are
        /// Button10_ColorNormal and so on.
        /// </summary>
        public static readonly DependencyProperty Button10_ColorNormalProperty      = DependencyProperty.Register("Button10_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button10_RedNormalProperty        = DependencyProperty.Register("Button10_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button10_GreenNormalProperty      = DependencyProperty.Register("Button10_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button10_BlueNormalProperty       = DependencyProperty.Register("Button10_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button10_BrightnessNormalProperty = DependencyProperty.Register("Button10_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button10_ColorNormal {
            get { return (Int32)GetValue(Button10_ColorNormalProperty); }
            set { SetValue(Button10_ColorNormalProperty, value); }
        }

        public Int32 Button10_RedNormal {
            get { return (Int32)GetValue(Button10_RedNormalProperty); }
            set { SetValue(Button10_RedNormalProperty, value); }
        }

        public Int32 Button10_GreenNormal {
            get { return (Int32)GetValue(Button10_GreenNormalProperty); }
            set { SetValue(Button10_GreenNormalProperty, value); }
        }

        public Int32 Button10_BlueNormal {
            get { return (Int32)GetValue(Button10_BlueNormalProperty); }
            set { SetValue(Button10_BlueNormalProperty, value); }
        }

        public Int32 Button10_BrightnessNormal {
            get { return (Int32)GetValue(Button10_BrightnessNormalProperty); }
            set { SetValue(Button10_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Eleventh per-button set, with zero defaults and two-way binding.
        /// </summary>
        public static readonly DependencyProperty Button11_ColorNormalProperty      = DependencyProperty.Register("Button11_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button11_RedNormalProperty        = DependencyProperty.Register("Button11_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button11_GreenNormalProperty      = DependencyProperty.Register("Button11_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button11_BlueNormalProperty       = DependencyProperty.Register("Button11_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button11_BrightnessNormalProperty = DependencyProperty.Register("Button11_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button11_ColorNormal {
            get { return (Int32)GetValue(Button11_ColorNormalProperty); }
            set { SetValue(Button11_ColorNormalProperty, value); }
        }

        public Int32 Button11_RedNormal {
            get { return (Int32)GetValue(Button11_RedNormalProperty); }
            set { SetValue(Button11_RedNormalProperty, value); }
        }

        public Int32 Button11_GreenNormal {
            get { return (Int32)GetValue(Button11_GreenNormalProperty); }
            set { SetValue(Button11_GreenNormalProperty, value); }
        }

        public Int32 Button11_BlueNormal {
            get { return (Int32)GetValue(Button11_BlueNormalProperty); }
            set { SetValue(Button11_BlueNormalProperty, value); }
        }

        public Int32 Button11_BrightnessNormal {
            get { return (Int32)GetValue(Button11_BrightnessNormalProperty); }
            set { SetValue(Button11_BrightnessNormalProperty, value); }
        }

        /// <summary>
        /// Twelfth and last per-button set; no Button13 block exists in this class.
        /// </summary>
        public static readonly DependencyProperty Button12_ColorNormalProperty      = DependencyProperty.Register("Button12_ColorNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button12_RedNormalProperty        = DependencyProperty.Register("Button12_RedNormal",       typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button12_GreenNormalProperty      = DependencyProperty.Register("Button12_GreenNormal",     typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button12_BlueNormalProperty       = DependencyProperty.Register("Button12_BlueNormal",      typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty Button12_BrightnessNormalProperty = DependencyProperty.Register("Button12_BrightnessNormal",typeof(Int32), typeof(UserControlPaletteRGBLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 Button12_ColorNormal {
            get { return (Int32)GetValue(Button12_ColorNormalProperty); }
            set { SetValue(Button12_ColorNormalProperty, value); }
        }

        public Int32 Button12_RedNormal {
            get { return (Int32)GetValue(Button12_RedNormalProperty); }
            set { SetValue(Button12_RedNormalProperty, value); }
        }

        public Int32 Button12_GreenNormal {
            get { return (Int32)GetValue(Button12_GreenNormalProperty); }
            set { SetValue(Button12_GreenNormalProperty, value); }
        }

        public Int32 Button12_BlueNormal {
            get { return (Int32)GetValue(Button12_BlueNormalProperty); }
            set { SetValue(Button12_BlueNormalProperty, value); }
        }

        public Int32 Button12_BrightnessNormal {
            get { return (Int32)GetValue(Button12_BrightnessNormalProperty); }
            set { SetValue(Button12_BrightnessNormalProperty, value); }
        }



        /// <summary>
        /// Starts as null and is filled on the first read of CommandRGBLedClicked. Every later read
        /// returns the same cached command object.
        /// </summary>
        ICommand m_CommandRGBLedClicked = null;
        /// <summary>
        /// Lazily creates a single command per control instance. A binding that reads the property
        /// more than once always gets the same object, so the command is not rebuilt for each read.
        /// </summary>
        public ICommand CommandRGBLedClicked {
            get {
                if (m_CommandRGBLedClicked == null)
                {
                    // The lambda only forwards the parameter it receives. Any conversion or
                    // validation therefore happens in PrivateRGBLedClicked, not in the command.
                    m_CommandRGBLedClicked = new PCUiCommandRelay((param) =>
                    {
                        PrivateRGBLedClicked(param);
                    });
                }
                return m_CommandRGBLedClicked;
            }
        }

        /// <summary>
        /// Turns a clicked colour code into the main colour values. ColorNormal is set first, then
        /// the four components are set from a fixed table. A listener on ColorNormal therefore runs
        /// while the components still hold their previous values. Codes outside 0 to 7 update
        /// ColorNormal but leave red, green, blue and brightness untouched. For example, the code 9
        /// stores 9 and keeps the previous components.
        /// </summary>
        private void PrivateRGBLedClicked(Object Color)
        {
            // Convert.ToInt32 accepts boxed numbers and numeric strings, so a string parameter
            // such as "4" becomes 4. A null parameter converts to 0 and so falls into the all-off
            // branch. A non-numeric string throws FormatException before anything is assigned.
            ColorNormal = Convert.ToInt32(Color);

            // The comparisons read ColorNormal back through its getter. Since no coercion is
            // registered, that returns the value just stored. Code 0 sets every component,
            // brightness included, to zero.
            if (ColorNormal == 0)
            {
                RedNormal = 0;
                GreenNormal = 0;
                BlueNormal = 0;
                BrightnessNormal = 0;
            }
            else if (ColorNormal == 1)
            {
                // Code 1 lights red alone at 15, the highest channel value used anywhere in this
                // table, with brightness 12.
                RedNormal = 15;
                GreenNormal = 0;
                BlueNormal = 0;
                BrightnessNormal = 12;
            }
            else if (ColorNormal == 2)
            {
                // Code 2 lights green alone at 15, with red and blue at 0 and brightness 12.
                RedNormal = 0;
                GreenNormal = 15;
                BlueNormal = 0;
                BrightnessNormal = 12;
            }
            else if (ColorNormal == 3)
            {
                // Code 3 lights blue alone at 15, with brightness 12 like the other single-channel
                // codes.
                RedNormal = 0;
                GreenNormal = 0;
                BlueNormal = 15;
                BrightnessNormal =12;
            }
            else if (ColorNormal == 4)
            {
                // Code 4 is the first two-channel entry: red and green both at 15, blue at 0,
                // brightness 12. Tracing the string "4": it converts to 4, skips the checks for 0
                // to 3, and lands here.
                RedNormal = 15;
                GreenNormal = 15;
                BlueNormal = 0;
                BrightnessNormal = 12;
            }
            else if (ColorNormal == 5)
            {
                // Code 5 sets green and blue to 15, red to 0 and brightness to 12.
                RedNormal = 0;
                GreenNormal = 15;
                BlueNormal = 15;
                BrightnessNormal = 12;
            }
            else if (ColorNormal == 6)
            {
                // Code 6 sets red and blue to 15, green to 0 and brightness to 12.
                RedNormal = 15;
                GreenNormal = 0;
                BlueNormal = 15;
                BrightnessNormal = 12;
            }
            else if (ColorNormal == 7)
            {
                // Code 7 sets all three channels to 15 with the same brightness of 12 used for one
                // or two channels. This is the last code the table handles.
                RedNormal = 15;
                GreenNormal = 15;
                BlueNormal = 15;
                BrightnessNormal = 12;
            }
        }
    }
}
