/*
 * Presents a palette whose command turns a numeric colour choice into a stored index plus red,
 * green, blue and brightness values, all held as dependency properties that bind two-way by
 * default. A click reaches CommandRGBLedRevLedClicked, which builds a relay around
 * PrivateRGBLedRevLedClicked the first time it is read. That handler converts the command
 * parameter to an int and writes it to ColorRevLed. For indices 0 to 7 it then overwrites
 * RedRevLed, GreenRevLed, BlueRevLed and BrightnessRevLed with a fixed preset. Separately, the
 * constructor watches PopupMain's IsMouseOver and mirrors it into the read-only IsMouseHovering
 * property. The Button1 to Button12 groups, ColorIndex and IsOpenTelemetry are only stored here
 * for bindings; no method in the class reads or writes them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObriRio
{
    public partial class UserControlPaletteRGBLedRevLed : UserControl
    {
        /// <summary>
        /// Holds the command relay. It stays null until the CommandRGBLedRevLedClicked getter first
        /// runs and is reused after that, so other code should go through the getter rather than
        /// read this field directly.
        /// </summary>
        private ICommand m_CommandRGBLedRevLedClicked;

        /// <summary>
        /// This key is the only handle that can write a read-only dependency property, which is why
        /// it stays private and OnIsMouseOverChanged uses it. PropertyMetadata() gives no default
        /// value, so the property starts at false, the default for bool, until the popup's first
        /// IsMouseOver change.
        /// </summary>
        private static readonly DependencyPropertyKey IsMouseHoveringPropertyKey =
            DependencyProperty.RegisterReadOnly(
                "IsMouseHovering",
                typeof(bool),
                typeof(UserControlPaletteRGBLedRevLed),
                new PropertyMetadata());

        /// <summary>
        /// Public identifier for reading and binding IsMouseHovering. It is taken from the key, so
        /// both refer to the same property. Passing this identifier to SetValue instead of the key
        /// throws InvalidOperationException, because the property is registered read-only.
        /// </summary>
        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;

        /// <summary>
        /// Plain PropertyMetadata carries no BindsTwoWayByDefault flag. Unlike the int properties
        /// below, a binding to IsOpenTelemetry is therefore one-way unless the binding asks for
        /// TwoWay. Nothing in this class reads or sets it, so its value matters only to what binds
        /// to it.
        /// </summary>
        public static readonly DependencyProperty IsOpenTelemetryProperty = DependencyProperty.Register(
            "IsOpenTelemetry",//プロパティ名
            typeof(bool),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new PropertyMetadata(false)
        );

        /// <summary>
        /// Holds the last number passed to the command. PrivateRGBLedRevLedClicked writes it first
        /// and then branches on it, so even a number with no preset ends up stored here.
        /// BindsTwoWayByDefault makes a XAML binding push each write back to its source without
        /// Mode=TwoWay. The default 0 is an int literal that matches typeof(int); a default of
        /// another type would make registration fail when the type is first used.
        /// </summary>
        public static readonly DependencyProperty ColorRevLedProperty = DependencyProperty.Register(
            "ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// The preset handler never assigns this property, so choosing a colour leaves the index
        /// kept here unchanged. It is registered as ColorIndex, the same name as its wrapper.
        /// </summary>
        public static readonly DependencyProperty ColorIndexTelemetryProperty = DependencyProperty.Register(
            "ColorIndex",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Red channel written by the preset handler: 15 for indices 1, 4, 6 and 7, and 0 for
        /// indices 0, 2, 3 and 5. Because the binding is two-way by default, a local write from the
        /// handler keeps the binding and pushes the value to its source. If a binding is declared
        /// OneWay, the handler's first write replaces that binding with a local value.
        /// </summary>
        public static readonly DependencyProperty RedRevLedProperty = DependencyProperty.Register(
            "RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Green channel: the handler writes 15 for indices 2, 4, 5 and 7, and 0 for indices 0, 1,
        /// 3 and 6.
        /// </summary>
        public static readonly DependencyProperty GreenRevLedProperty = DependencyProperty.Register(
            "GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Blue channel: the handler writes 15 for indices 3, 5, 6 and 7, and 0 for indices 0, 1, 2
        /// and 4.
        /// </summary>
        public static readonly DependencyProperty BlueRevLedProperty = DependencyProperty.Register(
            "BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Brightness: the handler writes 12 for every index from 1 to 7 and 0 for index 0. Any
        /// other number leaves it as it was.
        /// </summary>
        public static readonly DependencyProperty BrightnessRevLedProperty = DependencyProperty.Register(
            "BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Starts twelve groups, Button1 to Button12. Each group has Color, Red, Green, Blue and
        /// Brightness properties laid out like the five above, sixty int properties in all. Every
        /// one defaults to 0 and binds two-way by default. No method here reads or writes any of
        /// them, so their values change only through bindings or external callers. The preset
        /// handler changes only the main five.
        /// </summary>
        public static readonly DependencyProperty Button1_ColorRevLedProperty = DependencyProperty.Register(
            "Button1_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// The registered name matches the wrapper name Button1_RedRevLed. XAML and bindings expect
        /// the two names to agree, so renaming only one side breaks the binding.
        /// </summary>
        public static readonly DependencyProperty Button1_RedRevLedProperty = DependencyProperty.Register(
            "Button1_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Registered names must be unique for the owner type. If a block is copied without
        /// changing this string, the duplicate registration throws when the type initializes, and
        /// the whole control then fails to load.
        /// </summary>
        public static readonly DependencyProperty Button1_GreenRevLedProperty = DependencyProperty.Register(
            "Button1_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button1_BlueRevLedProperty = DependencyProperty.Register(
            "Button1_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button1_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button1_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// The Button2 group repeats the Button1 layout. An unbound group reads 0 for all five of
        /// its properties, and ClearValue on any of them returns it to that 0.
        /// </summary>
        public static readonly DependencyProperty Button2_ColorRevLedProperty = DependencyProperty.Register(
            "Button2_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button2_RedRevLedProperty = DependencyProperty.Register(
            "Button2_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button2_GreenRevLedProperty = DependencyProperty.Register(
            "Button2_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button2_BlueRevLedProperty = DependencyProperty.Register(
            "Button2_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button2_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button2_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button3 group. These statics run in the type's static initializer in the order written.
        /// An exception in any one of them, such as a duplicate name, makes every later field and
        /// the type itself unusable.
        /// </summary>
        public static readonly DependencyProperty Button3_ColorRevLedProperty = DependencyProperty.Register(
            "Button3_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button3_RedRevLedProperty = DependencyProperty.Register(
            "Button3_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button3_GreenRevLedProperty = DependencyProperty.Register(
            "Button3_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button3_BlueRevLedProperty = DependencyProperty.Register(
            "Button3_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button3_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button3_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button4 group; its values are independent of the main five and are not touched when a
        /// preset is chosen.
        /// </summary>
        public static readonly DependencyProperty Button4_ColorRevLedProperty = DependencyProperty.Register(
            "Button4_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button4_RedRevLedProperty = DependencyProperty.Register(
            "Button4_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button4_GreenRevLedProperty = DependencyProperty.Register(
            "Button4_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button4_BlueRevLedProperty = DependencyProperty.Register(
            "Button4_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button4_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button4_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button5 group. Like all group properties, it accepts any int: nothing registered here
        /// validates or coerces the value, so a bound source can store numbers outside the 0 to 15
        /// range that the presets use.
        /// </summary>
        public static readonly DependencyProperty Button5_ColorRevLedProperty = DependencyProperty.Register(
            "Button5_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button5_RedRevLedProperty = DependencyProperty.Register(
            "Button5_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button5_GreenRevLedProperty = DependencyProperty.Register(
            "Button5_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button5_BlueRevLedProperty = DependencyProperty.Register(
            "Button5_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button5_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button5_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button6 group. Two-way by default means a binding in XAML also writes back any change
        /// made to these properties from code, without a Mode setting.
        /// </summary>
        public static readonly DependencyProperty Button6_ColorRevLedProperty = DependencyProperty.Register(
            "Button6_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button6_RedRevLedProperty = DependencyProperty.Register(
            "Button6_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button6_GreenRevLedProperty = DependencyProperty.Register(
            "Button6_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button6_BlueRevLedProperty = DependencyProperty.Register(
            "Button6_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button6_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button6_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button7 group; the registered name strings follow the wrapper names exactly, as in every
        /// other group.
        /// </summary>
        public static readonly DependencyProperty Button7_ColorRevLedProperty = DependencyProperty.Register(
            "Button7_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button7_RedRevLedProperty = DependencyProperty.Register(
            "Button7_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button7_GreenRevLedProperty = DependencyProperty.Register(
            "Button7_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button7_BlueRevLedProperty = DependencyProperty.Register(
            "Button7_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button7_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button7_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button8 group. The property system raises a change only when the new value differs from
        /// the old one, so re-setting the same number notifies no binding.
        /// </summary>
        public static readonly DependencyProperty Button8_ColorRevLedProperty = DependencyProperty.Register(
            "Button8_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button8_RedRevLedProperty = DependencyProperty.Register(
            "Button8_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button8_GreenRevLedProperty = DependencyProperty.Register(
            "Button8_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button8_BlueRevLedProperty = DependencyProperty.Register(
            "Button8_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button8_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button8_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button9 group; same registration pattern with default 0 and two-way binding.
        /// </summary>
        public static readonly DependencyProperty Button9_ColorRevLedProperty = DependencyProperty.Register(
            "Button9_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button9_RedRevLedProperty = DependencyProperty.Register(
            "Button9_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button9_GreenRevLedProperty = DependencyProperty.Register(
            "Button9_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button9_BlueRevLedProperty = DependencyProperty.Register(
            "Button9_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button9_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button9_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button10 group. Numbering continues into two digits, and the name strings keep the same
        /// ButtonN_ prefix.
        /// </summary>
        public static readonly DependencyProperty Button10_ColorRevLedProperty = DependencyProperty.Register(
            "Button10_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button10_RedRevLedProperty = DependencyProperty.Register(
            "Button10_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button10_GreenRevLedProperty = DependencyProperty.Register(
            "Button10_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button10_BlueRevLedProperty = DependencyProperty.Register(
            "Button10_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button10_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button10_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button11 group; stored for binding only, like the other groups.
        /// </summary>
        public static readonly DependencyProperty Button11_ColorRevLedProperty = DependencyProperty.Register(
            "Button11_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button11_RedRevLedProperty = DependencyProperty.Register(
            "Button11_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button11_GreenRevLedProperty = DependencyProperty.Register(
            "Button11_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button11_BlueRevLedProperty = DependencyProperty.Register(
            "Button11_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button11_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button11_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Button12 group, the last one. Adding a thirteenth group would take five new
        /// registrations here plus five matching wrappers.
        /// </summary>
        public static readonly DependencyProperty Button12_ColorRevLedProperty = DependencyProperty.Register(
            "Button12_ColorRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button12_RedRevLedProperty = DependencyProperty.Register(
            "Button12_RedRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button12_GreenRevLedProperty = DependencyProperty.Register(
            "Button12_GreenRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        public static readonly DependencyProperty Button12_BlueRevLedProperty = DependencyProperty.Register(
            "Button12_BlueRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Last registration in the file. After it, every static identifier is assigned before any
        /// instance is constructed.
        /// </summary>
        public static readonly DependencyProperty Button12_BrightnessRevLedProperty = DependencyProperty.Register(
            "Button12_BrightnessRevLed",//プロパティ名
            typeof(int),   //プロパティの型
            typeof(UserControlPaletteRGBLedRevLed),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Builds the XAML content, then hooks PopupMain's IsMouseOver so that IsMouseHovering
        /// follows it for the control's lifetime.
        /// </summary>
        public UserControlPaletteRGBLedRevLed()
        {
            // Must run first. It creates the named elements, and PopupMain is null until it has
            // run, which would make the following subscription fail.
            this.InitializeComponent();

            // IsMouseOver is read-only and has no change event of its own, so the code watches it
            // through the property system. Each change on PopupMain calls OnIsMouseOverChanged.
            // The descriptor is looked up with FrameworkElement as the component type, which
            // PopupMain must be assignable to.
            DependencyPropertyDescriptor
                .FromProperty(UIElement.IsMouseOverProperty, typeof(FrameworkElement))
                .AddValueChanged(this.PopupMain, this.OnIsMouseOverChanged);
        }
        /// <summary>
        /// Read-only view of whether the pointer is over PopupMain. With no setter, outside code
        /// can only observe it or bind to it one-way. It reads false until the first change
        /// notification arrives.
        /// </summary>
        public bool IsMouseHovering
        {
            get { return (bool)GetValue(IsMouseHoveringProperty); }
        }

        /// <summary>
        /// Runs on each IsMouseOver change of PopupMain. The sender and e arguments are ignored
        /// because the current value is read straight from the popup.
        /// </summary>
        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            // Copies the popup's current state instead of toggling a flag, so a missed or repeated
            // notification cannot leave IsMouseHovering inverted.
            SetValue(IsMouseHoveringPropertyKey, this.PopupMain.IsMouseOver);
        }
        /// <summary>
        /// CLR wrapper only. Bindings and XAML call GetValue and SetValue directly, so logic added
        /// to this getter or setter would not run for bound updates. The same holds for every
        /// wrapper below.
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

        /// <summary>
        /// PrivateRGBLedRevLedClicked writes through this setter once per click. It then reads the
        /// value back through the getter in each branch test, up to eight times for index 7.
        /// </summary>
        public int ColorRevLed
        {
            get
            {
                return (int)GetValue(ColorRevLedProperty);
            }
            set
            {
                SetValue(ColorRevLedProperty, value);
            }
        }

        /// <summary>
        /// Wraps ColorIndexTelemetryProperty. Code that uses the identifier must name that field,
        /// while XAML and binding paths use ColorIndex.
        /// </summary>
        public int ColorIndex
        {
            get
            {
                return (int)GetValue(ColorIndexTelemetryProperty);
            }
            set
            {
                SetValue(ColorIndexTelemetryProperty, value);
            }
        }

        /// <summary>
        /// Nothing in this class reads RedRevLed back. Its value is whatever the last preset,
        /// binding or external caller left in it.
        /// </summary>
        public int RedRevLed
        {
            get
            {
                return (int)GetValue(RedRevLedProperty);
            }
            set
            {
                SetValue(RedRevLedProperty, value);
            }
        }

        public int GreenRevLed
        {
            get
            {
                return (int)GetValue(GreenRevLedProperty);
            }
            set
            {
                SetValue(GreenRevLedProperty, value);
            }
        }

        public int BlueRevLed
        {
            get
            {
                return (int)GetValue(BlueRevLedProperty);
            }
            set
            {
                SetValue(BlueRevLedProperty, value);
            }
        }

        /// <summary>
        /// Brightness is stored separately from the channels, so a binding can change it without
        /// touching red, green or blue. The next preset click with an index from 0 to 7 overwrites
        /// it again.
        /// </summary>
        public int BrightnessRevLed
        {
            get
            {
                return (int)GetValue(BrightnessRevLedProperty);
            }
            set
            {
                SetValue(BrightnessRevLedProperty, value);
            }
        }

        /// <summary>
        /// The (int) cast relies on the registered type. SetValue refuses a value of any other
        /// type, so the getter cannot meet a non-int value.
        /// </summary>
        public int Button1_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button1_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button1_ColorRevLedProperty, value);
            }
        }

        public int Button1_RedRevLed
        {
            get
            {
                return (int)GetValue(Button1_RedRevLedProperty);
            }
            set
            {
                SetValue(Button1_RedRevLedProperty, value);
            }
        }

        public int Button1_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button1_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button1_GreenRevLedProperty, value);
            }
        }

        public int Button1_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button1_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button1_BlueRevLedProperty, value);
            }
        }

        public int Button1_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button1_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button1_BrightnessRevLedProperty, value);
            }
        }

        /// <summary>
        /// Button2 wrappers mirror Button1's. Each getter returns the effective value, so a style
        /// or binding source shows through when no local value is set.
        /// </summary>
        public int Button2_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button2_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button2_ColorRevLedProperty, value);
            }
        }

        public int Button2_RedRevLed
        {
            get
            {
                return (int)GetValue(Button2_RedRevLedProperty);
            }
            set
            {
                SetValue(Button2_RedRevLedProperty, value);
            }
        }

        public int Button2_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button2_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button2_GreenRevLedProperty, value);
            }
        }

        public int Button2_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button2_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button2_BlueRevLedProperty, value);
            }
        }

        public int Button2_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button2_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button2_BrightnessRevLedProperty, value);
            }
        }

        public int Button3_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button3_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button3_ColorRevLedProperty, value);
            }
        }

        public int Button3_RedRevLed
        {
            get
            {
                return (int)GetValue(Button3_RedRevLedProperty);
            }
            set
            {
                SetValue(Button3_RedRevLedProperty, value);
            }
        }

        public int Button3_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button3_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button3_GreenRevLedProperty, value);
            }
        }

        public int Button3_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button3_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button3_BlueRevLedProperty, value);
            }
        }

        public int Button3_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button3_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button3_BrightnessRevLedProperty, value);
            }
        }

        /// <summary>
        /// Button4 wrappers. Setting a value here from code creates a local value, which takes
        /// precedence over style setters for that property.
        /// </summary>
        public int Button4_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button4_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button4_ColorRevLedProperty, value);
            }
        }

        public int Button4_RedRevLed
        {
            get
            {
                return (int)GetValue(Button4_RedRevLedProperty);
            }
            set
            {
                SetValue(Button4_RedRevLedProperty, value);
            }
        }

        public int Button4_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button4_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button4_GreenRevLedProperty, value);
            }
        }

        public int Button4_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button4_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button4_BlueRevLedProperty, value);
            }
        }

        public int Button4_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button4_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button4_BrightnessRevLedProperty, value);
            }
        }

        public int Button5_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button5_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button5_ColorRevLedProperty, value);
            }
        }

        public int Button5_RedRevLed
        {
            get
            {
                return (int)GetValue(Button5_RedRevLedProperty);
            }
            set
            {
                SetValue(Button5_RedRevLedProperty, value);
            }
        }

        public int Button5_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button5_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button5_GreenRevLedProperty, value);
            }
        }

        public int Button5_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button5_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button5_BlueRevLedProperty, value);
            }
        }

        public int Button5_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button5_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button5_BrightnessRevLedProperty, value);
            }
        }

        /// <summary>
        /// Button6 wrappers; they only forward to the registered identifiers and add no checks of
        /// their own.
        /// </summary>
        public int Button6_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button6_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button6_ColorRevLedProperty, value);
            }
        }

        public int Button6_RedRevLed
        {
            get
            {
                return (int)GetValue(Button6_RedRevLedProperty);
            }
            set
            {
                SetValue(Button6_RedRevLedProperty, value);
            }
        }

        public int Button6_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button6_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button6_GreenRevLedProperty, value);
            }
        }

        public int Button6_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button6_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button6_BlueRevLedProperty, value);
            }
        }

        public int Button6_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button6_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button6_BrightnessRevLedProperty, value);
            }
        }

        public int Button7_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button7_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button7_ColorRevLedProperty, value);
            }
        }

        public int Button7_RedRevLed
        {
            get
            {
                return (int)GetValue(Button7_RedRevLedProperty);
            }
            set
            {
                SetValue(Button7_RedRevLedProperty, value);
            }
        }

        public int Button7_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button7_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button7_GreenRevLedProperty, value);
            }
        }

        public int Button7_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button7_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button7_BlueRevLedProperty, value);
            }
        }

        public int Button7_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button7_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button7_BrightnessRevLedProperty, value);
            }
        }

        /// <summary>
        /// Button8 wrappers; same forwarding pattern as the other groups.
        /// </summary>
        public int Button8_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button8_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button8_ColorRevLedProperty, value);
            }
        }

        public int Button8_RedRevLed
        {
            get
            {
                return (int)GetValue(Button8_RedRevLedProperty);
            }
            set
            {
                SetValue(Button8_RedRevLedProperty, value);
            }
        }

        public int Button8_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button8_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button8_GreenRevLedProperty, value);
            }
        }

        public int Button8_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button8_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button8_BlueRevLedProperty, value);
            }
        }

        public int Button8_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button8_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button8_BrightnessRevLedProperty, value);
            }
        }

        public int Button9_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button9_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button9_ColorRevLedProperty, value);
            }
        }

        public int Button9_RedRevLed
        {
            get
            {
                return (int)GetValue(Button9_RedRevLedProperty);
            }
            set
            {
                SetValue(Button9_RedRevLedProperty, value);
            }
        }

        public int Button9_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button9_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button9_GreenRevLedProperty, value);
            }
        }

        public int Button9_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button9_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button9_BlueRevLedProperty, value);
            }
        }

        public int Button9_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button9_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button9_BrightnessRevLedProperty, value);
            }
        }

        /// <summary>
        /// Button10 wrappers; reading them from code returns 0 until a binding or caller sets them.
        /// </summary>
        public int Button10_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button10_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button10_ColorRevLedProperty, value);
            }
        }

        public int Button10_RedRevLed
        {
            get
            {
                return (int)GetValue(Button10_RedRevLedProperty);
            }
            set
            {
                SetValue(Button10_RedRevLedProperty, value);
            }
        }

        public int Button10_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button10_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button10_GreenRevLedProperty, value);
            }
        }

        public int Button10_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button10_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button10_BlueRevLedProperty, value);
            }
        }

        public int Button10_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button10_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button10_BrightnessRevLedProperty, value);
            }
        }

        public int Button11_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button11_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button11_ColorRevLedProperty, value);
            }
        }

        public int Button11_RedRevLed
        {
            get
            {
                return (int)GetValue(Button11_RedRevLedProperty);
            }
            set
            {
                SetValue(Button11_RedRevLedProperty, value);
            }
        }

        public int Button11_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button11_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button11_GreenRevLedProperty, value);
            }
        }

        public int Button11_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button11_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button11_BlueRevLedProperty, value);
            }
        }

        public int Button11_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button11_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button11_BrightnessRevLedProperty, value);
            }
        }

        /// <summary>
        /// Button12 wrappers, the last group. The command handler below reads and writes none of
        /// the sixty button properties, so choosing a preset copies nothing into any button slot.
        /// </summary>
        public int Button12_ColorRevLed
        {
            get
            {
                return (int)GetValue(Button12_ColorRevLedProperty);
            }
            set
            {
                SetValue(Button12_ColorRevLedProperty, value);
            }
        }

        public int Button12_RedRevLed
        {
            get
            {
                return (int)GetValue(Button12_RedRevLedProperty);
            }
            set
            {
                SetValue(Button12_RedRevLedProperty, value);
            }
        }

        public int Button12_GreenRevLed
        {
            get
            {
                return (int)GetValue(Button12_GreenRevLedProperty);
            }
            set
            {
                SetValue(Button12_GreenRevLedProperty, value);
            }
        }

        public int Button12_BlueRevLed
        {
            get
            {
                return (int)GetValue(Button12_BlueRevLedProperty);
            }
            set
            {
                SetValue(Button12_BlueRevLedProperty, value);
            }
        }

        public int Button12_BrightnessRevLed
        {
            get
            {
                return (int)GetValue(Button12_BrightnessRevLedProperty);
            }
            set
            {
                SetValue(Button12_BrightnessRevLedProperty, value);
            }
        }

        /// <summary>
        /// Returns one relay for the control's lifetime, built on first access, so repeated reads
        /// by bindings get the same instance. The lambda captures this, so the command always acts
        /// on the control that created it.
        /// </summary>
        public ICommand CommandRGBLedRevLedClicked
        {
            get
            {
                // Null means the relay has not been built yet. After the first read the branch is
                // skipped for good, because nothing resets the field.
                if (this.m_CommandRGBLedRevLedClicked == null)
                {
                    // The relay receives the command parameter as object and hands it unchanged to
                    // the handler, which does all the conversion.
                    this.m_CommandRGBLedRevLedClicked = new PCUiCommandRelay(new Action<object>((param) =>
                    { this.PrivateRGBLedRevLedClicked(param); }));
                }

                return this.m_CommandRGBLedRevLedClicked;
            }
        }

        /// <summary>
        /// Maps a preset number to an index plus channel and brightness values. The writes happen
        /// in the order index, red, green, blue, brightness, and each reaches bound sources as it
        /// is made. Anything that reacts to a ColorRevLed change therefore still sees the previous
        /// channel values at that moment.
        /// </summary>
        private void PrivateRGBLedRevLedClicked(object Color)
        {
            // Convert.ToInt32 accepts boxed numbers and numeric strings. For example, "4" gives 4,
            // a boxed 2.5 rounds to even and gives 2, and null gives 0, which selects the all-zero
            // preset. A non-numeric string throws FormatException before anything is written,
            // leaving every property unchanged.
            ColorRevLed = Convert.ToInt32(Color);
            // Each test reads ColorRevLed back through GetValue; with no coercion registered, it
            // equals the converted parameter. Values outside 0 to 7, such as 9 or -1, match no
            // branch: ColorRevLed takes the new number while red, green, blue and brightness keep
            // their previous values.
            if (ColorRevLed == 0)
            {
                // Index 0 sets all four values to 0, brightness included. It is the only preset
                // that does so.
                RedRevLed = 0;
                GreenRevLed = 0;
                BlueRevLed = 0;
                BrightnessRevLed = 0;
            }
            else if (ColorRevLed == 1)
            {
                // Index 1: red alone at 15. Every preset from 1 to 7 uses the same brightness of
                // 12.
                RedRevLed = 15;
                GreenRevLed = 0;
                BlueRevLed = 0;
                BrightnessRevLed = 12;
            }
            else if (ColorRevLed == 2)
            {
                // Index 2: green alone at 15, with red and blue at 0.
                RedRevLed = 0;
                GreenRevLed = 15;
                BlueRevLed = 0;
                BrightnessRevLed = 12;
            }
            else if (ColorRevLed == 3)
            {
                // Index 3: blue alone at 15, with red and green at 0.
                RedRevLed = 0;
                GreenRevLed = 0;
                BlueRevLed = 15;
                BrightnessRevLed = 12;
            }
            else if (ColorRevLed == 4)
            {
                // Index 4: red and green at 15, blue at 0. Traced through: the parameter "4" gives
                // ColorRevLed 4, RedRevLed 15, GreenRevLed 15, BlueRevLed 0 and BrightnessRevLed
                // 12. Clicking it again changes no value, so no binding is notified.
                RedRevLed = 15;
                GreenRevLed = 15;
                BlueRevLed = 0;
                BrightnessRevLed = 12;
            }
            else if (ColorRevLed == 5)
            {
                // Index 5: green and blue at 15, red at 0.
                RedRevLed = 0;
                GreenRevLed = 15;
                BlueRevLed = 15;
                BrightnessRevLed = 12;
            }
            else if (ColorRevLed == 6)
            {
                // Index 6: red and blue at 15, green at 0.
                RedRevLed = 15;
                GreenRevLed = 0;
                BlueRevLed = 15;
                BrightnessRevLed = 12;
            }
            else if (ColorRevLed == 7)
            {
                // Index 7: all three channels at 15. It is the highest preset; larger numbers fall
                // through and leave the channels and brightness unchanged.
                RedRevLed = 15;
                GreenRevLed = 15;
                BlueRevLed = 15;
                BrightnessRevLed = 12;
            }
        }
    }
}
