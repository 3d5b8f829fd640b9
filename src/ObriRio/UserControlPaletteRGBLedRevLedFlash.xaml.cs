/*
 * Backs a WPF palette control that stores a chosen color code with red, green, blue and brightness
 * values as dependency properties, and reports whether the mouse is over its PopupMain element.
 * While the control is loaded, a listener on PopupMain's IsMouseOver copies every change into the
 * read-only IsMouseHovering property, and unloading removes that listener.
 * CommandRGBLedRevLedFlashClicked hands its parameter to PrivateRGBLedRevLedFlashClicked, which
 * stores it in ColorRevLedFlash and, for codes 0 to 7, writes a fixed set of values into
 * RedRevLedFlash, GreenRevLedFlash, BlueRevLedFlash and BrightnessRevLedFlash. IsOpenTelemetry,
 * ColorIndex and the twelve numbered groups of five Button properties hold values that no method
 * here reads or writes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace ObriRio
{
    public partial class UserControlPaletteRGBLedRevLedFlash : UserControl
    {
        /// <summary>
        /// Stays null until the CommandRGBLedRevLedFlashClicked getter first runs. After that it
        /// holds the one relay that every later read returns.
        /// </summary>
        private ICommand m_CommandRGBLedRevLedFlashClicked;


        /// <summary>
        /// Loads the XAML content. The hover listener is tied to the Loaded and Unloaded events
        /// rather than attached once here, so it follows the control in and out of the visual tree.
        /// </summary>
        public UserControlPaletteRGBLedRevLedFlash()
        {
            // PopupMain is assigned while the XAML content loads here. The Loaded and Unloaded
            // lambdas below read that field when they run.
            InitializeComponent();
            // IsMouseOver is a read-only dependency property with no changed event of its own, so
            // the descriptor's AddValueChanged is how this control hears about hover changes. It
            // watches PopupMain, not the control itself, so only the StackPanel's area counts as
            // hovering.
            // The handler is attached while the control is loaded and detached when it unloads.
            Loaded += (s, e) =>
            {
                // The descriptor is for IsMouseOver as declared on FrameworkElement. The Unloaded
                // lambda repeats this lookup with the same arguments to detach the same handler.
                DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(IsMouseOverProperty, typeof(FrameworkElement));
                // Removing before adding keeps at most one subscription. Loaded can fire again
                // when the control is taken out of the tree and put back, and without this step
                // the handler would run once more per change for each extra load.
                descriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
                // From here on, each change of PopupMain.IsMouseOver calls OnIsMouseOverChanged.
                descriptor.AddValueChanged(PopupMain, OnIsMouseOverChanged);
            };
            // The descriptor keeps a reference to the handler, and through it to this control,
            // while the handler stays registered. Detaching here lets an unloaded control be
            // released.
            Unloaded += (s, e) => DependencyPropertyDescriptor.FromProperty(IsMouseOverProperty, typeof(FrameworkElement)).RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
        }

        /// <summary>
        /// This is registered under the name "IsMouseHovering", the same as its wrapper. As a
        /// read-only property it can be a binding source or be read in triggers, but it cannot be set from
        /// XAML or through a binding that targets it. Empty PropertyMetadata leaves the default at
        /// false.
        /// </summary>
        private static DependencyPropertyKey IsMouseHoveringPropertyKey = DependencyProperty.RegisterReadOnly("IsMouseHovering", typeof(bool), typeof(UserControlPaletteRGBLedRevLedFlash), new PropertyMetadata());
        /// <summary>
        /// Outside code gets this identifier to read the value, bind to it or use it in triggers.
        /// Writing requires the private key, which only OnIsMouseOverChanged uses.
        /// </summary>
        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;
        /// <summary>
        /// Mirrors PopupMain.IsMouseOver as of the last change callback. If the pointer is already
        /// over PopupMain when the control loads, no change fires, so this stays false until the
        /// pointer leaves and re-enters.
        /// </summary>
        public bool IsMouseHovering
        {
            // The unboxing cast cannot fail, because the property is registered as bool and its
            // only writer passes a bool.
            get { return (bool)GetValue(IsMouseHoveringProperty); }
        }

        /// <summary>
        /// EventArgs carries no new value, so the handler reads PopupMain.IsMouseOver itself, and
        /// the sender is ignored.
        /// </summary>
        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            // Writing through the key raises the normal change notification, so bindings and
            // triggers on IsMouseHovering update. Writing the value it already holds raises none.
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }

        #region IsOpenTelemetry dependency property
        /// <summary>
        /// Uses plain PropertyMetadata with default false and no options. Unlike the Int32
        /// properties below, a binding on it therefore runs one-way unless the binding asks for
        /// TwoWay. Nothing in this class reads or sets it.
        /// </summary>
        public static readonly DependencyProperty IsOpenTelemetryProperty = DependencyProperty.Register(
               "IsOpenTelemetry"
           , typeof(bool)
           , typeof(UserControlPaletteRGBLedRevLedFlash)
           , new PropertyMetadata(false));
        /// <summary>
        /// XAML and bindings call SetValue on the property directly instead of going through this
        /// getter and setter. Any check or side effect added here would be skipped for them.
        /// </summary>
        public bool IsOpenTelemetry
        {
            get
            {
                return (bool)GetValue(IsOpenTelemetryProperty);
            }
            set
            {
                SetValue(IsOpenTelemetryProperty, value);
            }
        }
        #endregion

        #region ColorRevLedFlash dependency property
        /// <summary>
        /// Holds the last code passed through the command. Its default of 0 is the code that
        /// PrivateRGBLedRevLedFlashClicked maps to every channel at 0. Because it binds two-way by
        /// default, a binding with no Mode carries a code chosen here back to its source.
        /// </summary>
        public static readonly DependencyProperty ColorRevLedFlashProperty = DependencyProperty.Register(
           "ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Accepts any Int32. Only 0 to 7 have a channel mapping in
        /// PrivateRGBLedRevLedFlashClicked.
        /// </summary>
        public Int32 ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(ColorRevLedFlashProperty);
            }
            set
            {
                // This write from code leaves a two-way binding in place and pushes the value to
                // its source. A binding declared OneWay would instead be replaced by the local
                // value.
                SetValue(ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region ColorIndexTelemetry dependency property
        /// <summary>
        /// The registered name is "ColorIndex", the same as the CLR wrapper below; the field is
        /// ColorIndexTelemetryProperty.
        /// </summary>
        public static readonly DependencyProperty ColorIndexTelemetryProperty = DependencyProperty.Register(
           "ColorIndex"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// No method in this class uses it, so its value comes only from XAML, bindings or outside
        /// callers. It defaults to 0 and binds two-way unless a binding says otherwise.
        /// </summary>
        public Int32 ColorIndex
        {
            get
            {
                // The cast is to Int32 because that is the registered type. SetValue refuses any
                // object of another type, so the cast cannot fail.
                return (Int32)GetValue(ColorIndexTelemetryProperty);
            }
            set
            {
                SetValue(ColorIndexTelemetryProperty, value);
            }
        }
        #endregion

        #region RedRevLedFlash dependency property
        /// <summary>
        /// PrivateRGBLedRevLedFlashClicked sets it to 15 for codes 1, 4, 6 and 7, and to 0 for
        /// codes 0, 2, 3 and 5. No validation or coercion callback is registered, so other writers
        /// can store any Int32.
        /// </summary>
        public static readonly DependencyProperty RedRevLedFlashProperty = DependencyProperty.Register(
           "RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        /// <summary>
        /// No clamping happens on read or write. The getter returns exactly what was last stored,
        /// or 0 if nothing was.
        /// </summary>
        public Int32 RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(RedRevLedFlashProperty);
            }
            set
            {
                SetValue(RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region GreenRevLedFlash dependency property
        /// <summary>
        /// Written in the same branch as the other channels. For code 5, for example, green and
        /// blue both become 15 and red becomes 0.
        /// </summary>
        public static readonly DependencyProperty GreenRevLedFlashProperty = DependencyProperty.Register(
           "GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// A binding on GreenRevLedFlash sees each of the click method's assignments as a separate
        /// change, in the order red, green, blue, brightness.
        /// </summary>
        public Int32 GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region BlueRevLedFlash dependency property
        /// <summary>
        /// Set to 15 alone for code 3, and together with other channels for codes 5, 6 and 7. The
        /// remaining codes in 0 to 7 leave it at 0.
        /// </summary>
        public static readonly DependencyProperty BlueRevLedFlashProperty = DependencyProperty.Register(
           "BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Like the other channels, it keeps its previous value when the command receives a code
        /// outside 0 to 7.
        /// </summary>
        public Int32 BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region BrightnessRevLedFlash dependency property
        /// <summary>
        /// Becomes 12 for codes 1 to 7 and 0 for code 0. A null command parameter converts to 0, so
        /// it also ends with every channel and brightness at 0.
        /// </summary>
        public static readonly DependencyProperty BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// No method derives brightness from the channel values or the reverse; each is stored as
        /// written.
        /// </summary>
        public Int32 BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button1_ColorRevLedFlash dependency property
        /// <summary>
        /// First of twelve groups with the same five-part layout of color, red, green, blue and
        /// brightness. No method in this class touches any Button property, so their values come
        /// only through XAML, bindings or outside callers.
        /// </summary>
        public static readonly DependencyProperty Button1_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button1_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Plain get and set with no checks. The command's mapping from code to channels is not
        /// applied here.
        /// </summary>
        public Int32 Button1_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button1_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button1_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button1_RedRevLedFlash dependency property
        /// <summary>
        /// Registered under its own name. Registering a second property with the same name for this
        /// owner type throws when the type's static fields are initialized, so each copied group
        /// needs every name string changed.
        /// </summary>
        public static readonly DependencyProperty Button1_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button1_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button1_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button1_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button1_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button1_GreenRevLedFlash dependency property
        /// <summary>
        /// The default is cast to Int32 because Register throws ArgumentException when the default
        /// value's type differs from the registered property type.
        /// </summary>
        public static readonly DependencyProperty Button1_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button1_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button1_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button1_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button1_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button1_BlueRevLedFlash dependency property
        /// <summary>
        /// Changing Button1_ColorRevLedFlash leaves this value as it is. Only the top-level
        /// ColorRevLedFlash has a mapping into channels, and only through the command.
        /// </summary>
        public static readonly DependencyProperty Button1_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button1_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button1_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button1_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button1_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button1_BrightnessRevLedFlash dependency property
        /// <summary>
        /// The identifier field is static and shared by every instance, but the value itself is
        /// stored separately in each control.
        /// </summary>
        public static readonly DependencyProperty Button1_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button1_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// The setter accepts negative numbers and numbers larger than any value the click method
        /// writes.
        /// </summary>
        public Int32 Button1_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button1_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button1_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button2_ColorRevLedFlash dependency property
        /// <summary>
        /// Same shape as the Button1 group. A binding with no Mode set sends edits made at the
        /// target back to its source, because of BindsTwoWayByDefault.
        /// </summary>
        public static readonly DependencyProperty Button2_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button2_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button2_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button2_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button2_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button2_RedRevLedFlash dependency property
        /// <summary>
        /// Calling SetValue directly with an object that is not an Int32 throws ArgumentException.
        /// The getter's unboxing cast relies on that guarantee.
        /// </summary>
        public static readonly DependencyProperty Button2_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button2_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        /// <summary>
        /// The getter unboxes to Int32. A nullable or long source reaches the property only after
        /// the binding engine converts it.
        /// </summary>
        public Int32 Button2_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button2_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button2_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button2_GreenRevLedFlash dependency property
        /// <summary>
        /// ClearValue on this property removes any local value or binding and returns the getter to
        /// the default of 0 when nothing else supplies a value.
        /// </summary>
        public static readonly DependencyProperty Button2_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button2_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button2_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button2_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button2_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button2_BlueRevLedFlash dependency property
        /// <summary>
        /// Writing the value already held raises no change notification, so bindings and triggers
        /// on it see nothing.
        /// </summary>
        public static readonly DependencyProperty Button2_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button2_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button2_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button2_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button2_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button2_BrightnessRevLedFlash dependency property
        /// <summary>
        /// No range is enforced. Values are stored exactly as given, whatever range the receiving
        /// side expects.
        /// </summary>
        public static readonly DependencyProperty Button2_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button2_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button2_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button2_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button2_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button3_ColorRevLedFlash dependency property
        /// <summary>
        /// As with every Button group, the options name only BindsTwoWayByDefault. A change here
        /// does not invalidate this control's measure, arrange or render; only elements bound to
        /// the value react.
        /// </summary>
        public static readonly DependencyProperty Button3_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button3_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Values set through this wrapper are local values. They take precedence over style
        /// setters and the registered default.
        /// </summary>
        public Int32 Button3_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button3_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button3_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button3_RedRevLedFlash dependency property
        /// <summary>
        /// No PropertyChangedCallback is registered, so no code in this class runs when the value
        /// changes. Reacting needs a binding, a trigger or a descriptor listener like the one used
        /// for IsMouseOver.
        /// </summary>
        public static readonly DependencyProperty Button3_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button3_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button3_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button3_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button3_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button3_GreenRevLedFlash dependency property
        /// <summary>
        /// No CoerceValueCallback is registered, so the getter returns the last value set,
        /// unchanged.
        /// </summary>
        public static readonly DependencyProperty Button3_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button3_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button3_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button3_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button3_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button3_BlueRevLedFlash dependency property
        /// <summary>
        /// A binding path must spell the name exactly as registered, for example
        /// Button3_BlueRevLedFlash. A misspelled path produces a binding error in trace output and
        /// leaves the value at 0.
        /// </summary>
        public static readonly DependencyProperty Button3_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button3_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button3_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button3_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button3_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button3_BrightnessRevLedFlash dependency property
        /// <summary>
        /// The metadata has no Inherits flag, so elements inside this control cannot pick up the
        /// value through property inheritance; they must bind to it.
        /// </summary>
        public static readonly DependencyProperty Button3_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button3_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button3_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button3_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button3_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button4_ColorRevLedFlash dependency property
        /// <summary>
        /// Dependency properties belong to the dispatcher thread that created the control. Reading
        /// or setting this one from another thread throws InvalidOperationException, so background
        /// code has to marshal through the dispatcher.
        /// </summary>
        public static readonly DependencyProperty Button4_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button4_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Both accessors go through the dependency property system rather than a backing field, so
        /// they pick up values supplied by bindings as well as local sets.
        /// </summary>
        public Int32 Button4_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button4_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button4_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button4_RedRevLedFlash dependency property
        /// <summary>
        /// Independent of every other property in this class. Setting it updates nothing else, not
        /// even the other members of the Button4 group.
        /// </summary>
        public static readonly DependencyProperty Button4_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button4_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button4_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button4_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button4_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button4_GreenRevLedFlash dependency property
        /// <summary>
        /// Defaults to 0 like every Int32 property here, so an unbound group reads as all zeros.
        /// </summary>
        public static readonly DependencyProperty Button4_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button4_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button4_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button4_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button4_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button4_BlueRevLedFlash dependency property
        /// <summary>
        /// BindsTwoWayByDefault affects only bindings that leave Mode unset. A binding that names
        /// OneWay or OneTime still flows from source to target only.
        /// </summary>
        public static readonly DependencyProperty Button4_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button4_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button4_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button4_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button4_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button4_BrightnessRevLedFlash dependency property
        /// <summary>
        /// When this control's own code sets the value, the setter keeps a two-way binding and
        /// pushes the value to the source. A binding declared OneWay would be replaced by the local
        /// value.
        /// </summary>
        public static readonly DependencyProperty Button4_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button4_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button4_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button4_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button4_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button5_ColorRevLedFlash dependency property
        /// <summary>
        /// Fifth group. It uses the same registration pattern and shares no state with the groups
        /// before or after it.
        /// </summary>
        public static readonly DependencyProperty Button5_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button5_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// The getter's cast is safe for the same reason as in the other groups: the property only
        /// ever holds Int32 values.
        /// </summary>
        public Int32 Button5_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button5_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button5_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button5_RedRevLedFlash dependency property
        /// <summary>
        /// Registration runs when the class's static fields are first initialized, before any
        /// instance exists, so the identifier is ready when XAML first refers to the property.
        /// </summary>
        public static readonly DependencyProperty Button5_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button5_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button5_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button5_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button5_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button5_GreenRevLedFlash dependency property
        /// <summary>
        /// Nothing in this class compares it with the top-level GreenRevLedFlash or copies between
        /// them.
        /// </summary>
        public static readonly DependencyProperty Button5_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button5_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button5_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button5_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button5_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button5_BlueRevLedFlash dependency property
        /// <summary>
        /// Setting it to the value it already holds is a no-op for listeners.
        /// </summary>
        public static readonly DependencyProperty Button5_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button5_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button5_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button5_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button5_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button5_BrightnessRevLedFlash dependency property
        /// <summary>
        /// Any Int32, including negative values, is stored unchanged.
        /// </summary>
        public static readonly DependencyProperty Button5_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button5_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button5_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button5_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button5_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button6_ColorRevLedFlash dependency property
        /// <summary>
        /// Sixth group. It starts at 0 and changes only through outside writes or bindings.
        /// </summary>
        public static readonly DependencyProperty Button6_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button6_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button6_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button6_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button6_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button6_RedRevLedFlash dependency property
        /// <summary>
        /// With no change callback, no other value is recalculated when this one changes.
        /// </summary>
        public static readonly DependencyProperty Button6_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button6_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button6_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button6_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button6_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button6_GreenRevLedFlash dependency property
        /// <summary>
        /// As a dependency property it can be the target of a binding, a style setter or an
        /// animation, unlike a plain CLR property.
        /// </summary>
        public static readonly DependencyProperty Button6_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button6_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button6_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button6_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button6_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button6_BlueRevLedFlash dependency property
        /// <summary>
        /// ClearValue drops both a local value and a binding set on it, which returns it to 0.
        /// </summary>
        public static readonly DependencyProperty Button6_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button6_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button6_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button6_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button6_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button6_BrightnessRevLedFlash dependency property
        /// <summary>
        /// Changing this value does not trigger layout or rendering of this control itself.
        /// </summary>
        public static readonly DependencyProperty Button6_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button6_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button6_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button6_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button6_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button7_ColorRevLedFlash dependency property
        /// <summary>
        /// Seventh group. Its five properties are unrelated to each other in code; keeping color
        /// and channels consistent is left to whoever sets them.
        /// </summary>
        public static readonly DependencyProperty Button7_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button7_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button7_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button7_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button7_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button7_RedRevLedFlash dependency property
        /// <summary>
        /// A direct SetValue with a boxed long or a string is rejected with ArgumentException
        /// rather than converted.
        /// </summary>
        public static readonly DependencyProperty Button7_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button7_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button7_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button7_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button7_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button7_GreenRevLedFlash dependency property
        /// <summary>
        /// Values are kept separately for each control instance, even though the identifier field
        /// is shared.
        /// </summary>
        public static readonly DependencyProperty Button7_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button7_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button7_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button7_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button7_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button7_BlueRevLedFlash dependency property
        /// <summary>
        /// The path name must match the registered string exactly; a misspelled path leaves this
        /// value at 0 and reports a binding error in trace output.
        /// </summary>
        public static readonly DependencyProperty Button7_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button7_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button7_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button7_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button7_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button7_BrightnessRevLedFlash dependency property
        /// <summary>
        /// A change raises no notification when the value is unchanged, so writing the same number
        /// again is invisible to bindings.
        /// </summary>
        public static readonly DependencyProperty Button7_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button7_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button7_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button7_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button7_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button8_ColorRevLedFlash dependency property
        /// <summary>
        /// Eighth group. As with every Button group, nothing here maps its color value to channel
        /// values.
        /// </summary>
        public static readonly DependencyProperty Button8_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button8_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button8_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button8_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button8_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button8_RedRevLedFlash dependency property
        /// <summary>
        /// Only the dispatcher thread that owns the control may set it; other threads must go
        /// through the dispatcher.
        /// </summary>
        public static readonly DependencyProperty Button8_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button8_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button8_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button8_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button8_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button8_GreenRevLedFlash dependency property
        /// <summary>
        /// A two-way binding with no Mode set writes user edits here back to the source.
        /// </summary>
        public static readonly DependencyProperty Button8_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button8_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button8_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button8_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button8_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button8_BlueRevLedFlash dependency property
        /// <summary>
        /// No coercion is registered, so a value set here is read back unchanged.
        /// </summary>
        public static readonly DependencyProperty Button8_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button8_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button8_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button8_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button8_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button8_BrightnessRevLedFlash dependency property
        /// <summary>
        /// The metadata has no Inherits flag, so descendants do not inherit this value.
        /// </summary>
        public static readonly DependencyProperty Button8_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button8_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button8_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button8_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button8_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button9_ColorRevLedFlash dependency property
        /// <summary>
        /// Ninth group. Its values start at 0 and no method here changes them.
        /// </summary>
        public static readonly DependencyProperty Button9_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button9_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button9_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button9_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button9_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button9_RedRevLedFlash dependency property
        /// <summary>
        /// Duplicate names among the sixty Button registrations would throw ArgumentException
        /// during static initialization, which makes the class unusable.
        /// </summary>
        public static readonly DependencyProperty Button9_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button9_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button9_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button9_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button9_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button9_GreenRevLedFlash dependency property
        /// <summary>
        /// The default is typed as Int32 to match the registration, as Register requires.
        /// </summary>
        public static readonly DependencyProperty Button9_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button9_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button9_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button9_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button9_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button9_BlueRevLedFlash dependency property
        /// <summary>
        /// Outside callers must pass an Int32 to SetValue; any other boxed type throws
        /// ArgumentException.
        /// </summary>
        public static readonly DependencyProperty Button9_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button9_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button9_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button9_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button9_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button9_BrightnessRevLedFlash dependency property
        /// <summary>
        /// No lower or upper bound applies to the stored number.
        /// </summary>
        public static readonly DependencyProperty Button9_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button9_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button9_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button9_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button9_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button10_ColorRevLedFlash dependency property
        /// <summary>
        /// Tenth group. It follows the Button1 layout with the number changed in both the field
        /// name and the registered string.
        /// </summary>
        public static readonly DependencyProperty Button10_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button10_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button10_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button10_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button10_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button10_RedRevLedFlash dependency property
        /// <summary>
        /// Independent of the top-level RedRevLedFlash, which only the command writes.
        /// </summary>
        public static readonly DependencyProperty Button10_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button10_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button10_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button10_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button10_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button10_GreenRevLedFlash dependency property
        /// <summary>
        /// Not derived from any other value, so it holds whatever was last assigned or bound.
        /// </summary>
        public static readonly DependencyProperty Button10_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button10_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button10_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button10_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button10_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button10_BlueRevLedFlash dependency property
        /// <summary>
        /// Bindings reach it by its registered name without calling the wrapper below.
        /// </summary>
        public static readonly DependencyProperty Button10_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button10_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button10_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button10_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button10_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button10_BrightnessRevLedFlash dependency property
        /// <summary>
        /// Changes here trigger no code in this class, because no callback is registered.
        /// </summary>
        public static readonly DependencyProperty Button10_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button10_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button10_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button10_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button10_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button11_ColorRevLedFlash dependency property
        /// <summary>
        /// Eleventh group, with the same defaults and binding mode as the others.
        /// </summary>
        public static readonly DependencyProperty Button11_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button11_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button11_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button11_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button11_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button11_RedRevLedFlash dependency property
        /// <summary>
        /// Setting it from code keeps a two-way binding active and updates the bound source.
        /// </summary>
        public static readonly DependencyProperty Button11_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button11_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button11_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button11_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button11_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button11_GreenRevLedFlash dependency property
        /// <summary>
        /// Its default of 0 applies per instance until something sets a value.
        /// </summary>
        public static readonly DependencyProperty Button11_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button11_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button11_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button11_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button11_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button11_BlueRevLedFlash dependency property
        /// <summary>
        /// Only the control's dispatcher thread may read or set it.
        /// </summary>
        public static readonly DependencyProperty Button11_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button11_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button11_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button11_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button11_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button11_BrightnessRevLedFlash dependency property
        /// <summary>
        /// Any Int32 is stored exactly as given, with no range check.
        /// </summary>
        public static readonly DependencyProperty Button11_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button11_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button11_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button11_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button11_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button12_ColorRevLedFlash dependency property
        /// <summary>
        /// Last of the twelve groups. Adding another group means another set of five registrations
        /// with unique name strings and matching wrappers.
        /// </summary>
        public static readonly DependencyProperty Button12_ColorRevLedFlashProperty = DependencyProperty.Register(
           "Button12_ColorRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button12_ColorRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button12_ColorRevLedFlashProperty);
            }
            set
            {
                SetValue(Button12_ColorRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button12_RedRevLedFlash dependency property
        /// <summary>
        /// Registered like its counterparts in groups 1 to 11. No code links it to
        /// Button12_ColorRevLedFlash.
        /// </summary>
        public static readonly DependencyProperty Button12_RedRevLedFlashProperty = DependencyProperty.Register(
           "Button12_RedRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       ,new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));      
        public Int32 Button12_RedRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button12_RedRevLedFlashProperty);
            }
            set
            {
                SetValue(Button12_RedRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button12_GreenRevLedFlash dependency property
        /// <summary>
        /// No coercion or change callback applies, so the getter returns the last value set.
        /// </summary>
        public static readonly DependencyProperty Button12_GreenRevLedFlashProperty = DependencyProperty.Register(
           "Button12_GreenRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button12_GreenRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button12_GreenRevLedFlashProperty);
            }
            set
            {
                SetValue(Button12_GreenRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button12_BlueRevLedFlash dependency property
        /// <summary>
        /// A misspelled binding path leaves this value at its default of 0.
        /// </summary>
        public static readonly DependencyProperty Button12_BlueRevLedFlashProperty = DependencyProperty.Register(
           "Button12_BlueRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
      , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button12_BlueRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button12_BlueRevLedFlashProperty);
            }
            set
            {
                SetValue(Button12_BlueRevLedFlashProperty, value);
            }
        }
        #endregion

        #region Button12_BrightnessRevLedFlash dependency property
        /// <summary>
        /// No method here reads it or writes it; it starts at 0 like every other Button value.
        /// </summary>
        public static readonly DependencyProperty Button12_BrightnessRevLedFlashProperty = DependencyProperty.Register(
           "Button12_BrightnessRevLedFlash"
       , typeof(Int32)
       , typeof(UserControlPaletteRGBLedRevLedFlash)
       , new FrameworkPropertyMetadata((Int32)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public Int32 Button12_BrightnessRevLedFlash
        {
            get
            {
                return (Int32)GetValue(Button12_BrightnessRevLedFlashProperty);
            }
            set
            {
                SetValue(Button12_BrightnessRevLedFlashProperty, value);
            }
        }
        #endregion

        #region V2 Commands
        /// <summary>
        /// Exposed for a Command binding, typically with the color code in CommandParameter. The
        /// parameter passes unchanged to PrivateRGBLedRevLedFlashClicked.
        /// </summary>
        public ICommand CommandRGBLedRevLedFlashClicked
        {
            get
            {
                // Lazy creation. The first read builds the relay and every later read returns that
                // same instance, so all bindings share one command object.
                if (m_CommandRGBLedRevLedFlashClicked == null)
                {
                    // The lambda captures this control, so whatever holds the command also keeps
                    // the control reachable.
                    m_CommandRGBLedRevLedFlashClicked = new PCUiCommandRelay((param) => { PrivateRGBLedRevLedFlashClicked(param); });
                }
                return m_CommandRGBLedRevLedFlashClicked;
            }
        }

        /// <summary>
        /// Stores the command parameter as the selected code, then writes a fixed set of channel
        /// and brightness values for codes 0 to 7. Each property is set through its wrapper, so
        /// two-way bindings on ColorRevLedFlash and the four value properties receive the new
        /// values.
        /// </summary>
        private void PrivateRGBLedRevLedFlashClicked(object Color)
        {
            // Convert.ToInt32 accepts a boxed number or a numeric string. A CommandParameter
            // written as text in XAML arrives as a string such as "3" and becomes 3. A null
            // parameter becomes 0, a double is rounded to the nearest integer with halves going to
            // even (2.5 gives 2), and text that is not a whole number throws FormatException
            // before any property changes.
            ColorRevLedFlash = Convert.ToInt32(Color);
            // The code is read back from the property it was just written to; with no coercion
            // registered, that is the converted parameter. Codes below 0 or above 7 match no
            // branch, so the four value properties keep their previous values while
            // ColorRevLedFlash still changes.
            if (ColorRevLedFlash == 0)
            {
                // Code 0 sets all three channels and brightness to 0. The assignments notify one
                // at a time, so a listener on one property may see the other values still at their
                // previous state until the branch finishes.
                RedRevLedFlash = 0;
                GreenRevLedFlash = 0;
                BlueRevLedFlash = 0;
                BrightnessRevLedFlash = 0;
            }
            else if (ColorRevLedFlash == 1)
            {
                // Codes 1 to 7 each set brightness to 12 and each channel to either 0 or 15. Code
                // 1 puts 15 in red only.
                RedRevLedFlash = 15;
                GreenRevLedFlash = 0;
                BlueRevLedFlash = 0;
                BrightnessRevLedFlash = 12;
            }
            else if (ColorRevLedFlash == 2)
            {
                // Code 2 puts 15 in green only.
                RedRevLedFlash = 0;
                GreenRevLedFlash = 15;
                BlueRevLedFlash = 0;
                BrightnessRevLedFlash = 12;
            }
            else if (ColorRevLedFlash == 3)
            {
                // Code 3 puts 15 in blue only.
                RedRevLedFlash = 0;
                GreenRevLedFlash = 0;
                BlueRevLedFlash = 15;
                BrightnessRevLedFlash = 12;
            }
            else if (ColorRevLedFlash == 4)
            {
                // Code 4 puts 15 in red and green, with blue at 0.
                RedRevLedFlash = 15;
                GreenRevLedFlash = 15;
                BlueRevLedFlash = 0;
                BrightnessRevLedFlash = 12;
            }
            else if (ColorRevLedFlash == 5)
            {
                // Code 5 puts 15 in green and blue, with red at 0.
                RedRevLedFlash = 0;
                GreenRevLedFlash = 15;
                BlueRevLedFlash = 15;
                BrightnessRevLedFlash = 12;
            }
            else if (ColorRevLedFlash == 6)
            {
                // Code 6 puts 15 in red and blue, with green at 0.
                RedRevLedFlash = 15;
                GreenRevLedFlash = 0;
                BlueRevLedFlash = 15;
                BrightnessRevLedFlash = 12;
            }
            else if (ColorRevLedFlash == 7)
            {
                // Code 7 puts 15 in all three channels, the only code that does.
                RedRevLedFlash = 15;
                GreenRevLedFlash = 15;
                BlueRevLedFlash = 15;
                BrightnessRevLedFlash = 12;
            }
        }
        #endregion
    }
}
