/*
 * A WPF user control that keeps one chosen LED color code with its red, green, blue and brightness
 * levels, plus twelve per-button sets of the same five int values, as dependency properties that
 * XAML can bind two-way. A command, built the first time CommandRGBLedTelemetry3Clicked is read,
 * passes its parameter to a handler. The handler converts the parameter to an int and stores it as
 * ColorTelemetry3. When that int matches one of eight RGBLedColor members, the handler also writes
 * fixed channel and brightness levels. Separately, while the control is loaded, a value-changed
 * subscription on PopupMain's IsMouseOver copies that flag into the read-only IsMouseHovering
 * property. The per-button properties are only stored and exposed here, because the handler never
 * writes them.
 */
namespace ObriRio {
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using GameTelemetryLib;

    public partial class UserControlPaletteRGBLedTelemetry3 : UserControl {
        /// <summary>
        /// Holds the color code last chosen through the command. PrivateRGBLedTelemetry3Clicked
        /// writes it first and then branches on the value it reads back. BindsTwoWayByDefault makes
        /// a plain XAML binding push target changes back to its source without Mode=TwoWay. The
        /// default must be a boxed int, because WPF rejects a default whose type differs from the
        /// registered int type and Register would then throw when the class is first used.
        /// </summary>
        public static readonly DependencyProperty ColorTelemetry3Property = DependencyProperty.Register(
            nameof(ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Unlike the int properties, this one uses plain PropertyMetadata. A binding to it is
        /// therefore one-way unless the binding asks for TwoWay, and values set on the control do
        /// not flow back to a bound source. The default is false. Nothing in this class reads or
        /// writes it apart from its wrapper.
        /// </summary>
        public static readonly DependencyProperty IsOpenTelemetryProperty = DependencyProperty.Register(
            nameof(IsOpenTelemetry),
            typeof(bool),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new PropertyMetadata(
                false
            )
        );

        /// <summary>
        /// This one is registered under the string "ColorIndex", the same as its wrapper. It is
        /// two-way by default with default 0. In this class nothing but the wrapper reads or writes it.
        /// </summary>
        public static readonly DependencyProperty ColorIndexTelemetryProperty = DependencyProperty.Register(
            "ColorIndex",
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Red level written by the palette handler. It is 15 for Red, Yellow, Magenta and White,
        /// and 0 for the other four handled colors. Any int is accepted, since no coerce or
        /// validate callback limits the range.
        /// </summary>
        public static readonly DependencyProperty RedTelemetry3Property = DependencyProperty.Register(
            nameof(RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Green level: 15 for Green, Yellow, Cyan and White, and 0 in the other handled branches.
        /// Like the other channels, it keeps its previous value when the chosen code matches no
        /// branch.
        /// </summary>
        public static readonly DependencyProperty GreenTelemetry3Property = DependencyProperty.Register(
            nameof(GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Blue level: 15 for Blue, Cyan, Magenta and White, and 0 for Off, Red, Green and Yellow.
        /// </summary>
        public static readonly DependencyProperty BlueTelemetry3Property = DependencyProperty.Register(
            nameof(BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Brightness is written together with the channels. It is 0 for Off and 12 for each of the
        /// seven colored branches, so switching from Off to any color takes it from 0 to 12 in one
        /// step.
        /// </summary>
        public static readonly DependencyProperty BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// First of twelve groups of five per-button properties (color, red, green, blue,
        /// brightness) that copy the shape of the unprefixed set. The command handler never writes
        /// them. Their values come only from bindings or outside code calling the setters, and
        /// choosing a color here copies nothing into any ButtonN group.
        /// </summary>
        public static readonly DependencyProperty Button1_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button1_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button1 red level. It is separate from RedTelemetry3, so choosing a color through the
        /// command leaves it at whatever a binding or caller last stored.
        /// </summary>
        public static readonly DependencyProperty Button1_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button1_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button1_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button1_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button1_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button1_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Last of Button1's five. Each group registers color first, then red, green, blue and
        /// brightness, and the wrappers further down follow the same order.
        /// </summary>
        public static readonly DependencyProperty Button1_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button1_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button2 group. Each ButtonN property is its own entry in the dependency property system,
        /// so setting a Button2 value has no effect on Button1 or on the unprefixed set.
        /// </summary>
        public static readonly DependencyProperty Button2_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button2_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button2_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button2_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button2_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button2_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button2_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button2_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button2_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button2_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button3 group. These registrations run once per type in the static initializer. A second
        /// Register with the same name and owner type throws, so every registered name in this
        /// class must stay unique.
        /// </summary>
        public static readonly DependencyProperty Button3_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button3_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button3_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button3_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button3_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button3_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button3_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button3_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button3_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button3_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button4 group. A binding that targets any of these properties pushes target changes back
        /// to its source without Mode being set, as with every int property here.
        /// </summary>
        public static readonly DependencyProperty Button4_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button4_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button4_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button4_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button4_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button4_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button4_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button4_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button4_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button4_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button5 group. The int type allows negative values and values above the levels the
        /// handler uses, and nothing here limits what a binding writes.
        /// </summary>
        public static readonly DependencyProperty Button5_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button5_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button5_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button5_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button5_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button5_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button5_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button5_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button5_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button5_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button6 group. The default 0 applies until a local value or binding supplies one, and
        /// ClearValue returns the property to 0.
        /// </summary>
        public static readonly DependencyProperty Button6_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button6_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button6_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button6_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button6_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button6_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button6_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button6_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button6_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button6_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button7 group. Reading any of these before a binding attaches returns 0, the registered
        /// default.
        /// </summary>
        public static readonly DependencyProperty Button7_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button7_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button7_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button7_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button7_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button7_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button7_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button7_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button7_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button7_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button8 group. The registered name comes from nameof, so renaming the wrapper also
        /// renames the property name that XAML bindings must use.
        /// </summary>
        public static readonly DependencyProperty Button8_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button8_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button8_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button8_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button8_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button8_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button8_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button8_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button8_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button8_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button9 group, registered the same way as the groups before it: an int with default 0,
        /// two-way by default.
        /// </summary>
        public static readonly DependencyProperty Button9_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button9_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button9_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button9_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button9_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button9_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button9_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button9_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button9_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button9_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button10 group. From here the digit in each name has two characters, and XAML bindings
        /// must match the full name exactly, for example Button10_RedTelemetry3.
        /// </summary>
        public static readonly DependencyProperty Button10_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button10_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button10_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button10_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button10_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button10_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button10_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button10_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button10_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button10_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button11 group. Like the others, it has no property-changed callback, so storing a value
        /// here starts no code in this class.
        /// </summary>
        public static readonly DependencyProperty Button11_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button11_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button11_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button11_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button11_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button11_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button11_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button11_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button11_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button11_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// Button12 group, the last one. No Button13 properties are registered, so a binding to a
        /// higher number finds no property.
        /// </summary>
        public static readonly DependencyProperty Button12_ColorTelemetry3Property = DependencyProperty.Register(
            nameof(Button12_ColorTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button12_RedTelemetry3Property = DependencyProperty.Register(
            nameof(Button12_RedTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button12_GreenTelemetry3Property = DependencyProperty.Register(
            nameof(Button12_GreenTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button12_BlueTelemetry3Property = DependencyProperty.Register(
            nameof(Button12_BlueTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        public static readonly DependencyProperty Button12_BrightnessTelemetry3Property = DependencyProperty.Register(
            nameof(Button12_BrightnessTelemetry3),
            typeof(int),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new FrameworkPropertyMetadata(
                (object)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
            )
        );

        /// <summary>
        /// The key is private, so only code inside this class can set the hover flag. Calling
        /// SetValue with the public IsMouseHoveringProperty throws instead. The registered name is
        /// "IsMouseHovering", the same as the wrapper. The empty PropertyMetadata gives the bool
        /// default, false.
        /// </summary>
        private static DependencyPropertyKey IsMouseHoveringPropertyKey = DependencyProperty.RegisterReadOnly(
            "IsMouseHovering",
            typeof(bool),
            typeof(UserControlPaletteRGBLedTelemetry3),
            new PropertyMetadata()
        );

        /// <summary>
        /// Public view of the hover flag, taken from the key, so GetValue, bindings and triggers
        /// can read it. Static initializers run in textual order, so the key must stay declared
        /// above this line. If it moved below, the key would still be null here and the type
        /// initializer would throw.
        /// </summary>
        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;

        /// <summary>
        /// Cache for the command. It is null until CommandRGBLedTelemetry3Clicked is first read,
        /// and after that the same instance is returned for the life of this control.
        /// </summary>
        private ICommand m_CommandRGBLedTelemetry3Clicked = null;

        /// <summary>
        /// Ties hover tracking to the loaded lifetime. The subscription exists only between Loaded
        /// and Unloaded, so while the control is out of the visual tree IsMouseHovering stops
        /// updating and keeps its last value.
        /// </summary>
        public UserControlPaletteRGBLedTelemetry3() {
            // InitializeComponent must run first. It loads the XAML and assigns PopupMain, which
            // is null before that and must be set before the subscription below runs.
            InitializeComponent();

            // Handle mouse over events while the control is loaded
            Loaded += (s, e) => {
                // Removing before adding keeps a single subscription when Loaded fires more than
                // once, which happens when the control is unloaded and loaded again. The
                // method-group delegate created here compares equal to the one added earlier
                // because both have the same target and method.
                DescriptorIsMouseOver().RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
                // The descriptor keeps a reference to the handler, and through it to this control,
                // until RemoveValueChanged is called. That is why the Unloaded handler below
                // undoes this subscription.
                DescriptorIsMouseOver().AddValueChanged(PopupMain, OnIsMouseOverChanged);
            };
            // Undoes the subscription made on Loaded, using an equal delegate. A control that is
            // never loaded never subscribes.
            Unloaded += (s, e) => DescriptorIsMouseOver().RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
        }

        /// <summary>
        /// Returns the descriptor for UIElement's IsMouseOver property as seen on FrameworkElement,
        /// and both the add and the remove calls use it. PopupMain is passed as the component, so
        /// PopupMain's IsMouseOver is watched, not this control's own.
        /// </summary>
        private static DependencyPropertyDescriptor DescriptorIsMouseOver() {
            return DependencyPropertyDescriptor.FromProperty(IsMouseOverProperty, typeof(FrameworkElement));
        }

        /// <summary>
        /// Read-only wrapper that unboxes the value written through the key. It is false until the
        /// first change event. There is no setter because only the private key can write the value.
        /// </summary>
        public bool IsMouseHovering => (bool)GetValue(IsMouseHoveringProperty);

        /// <summary>
        /// Ignores sender and event args and reads PopupMain.IsMouseOver again, so the stored flag
        /// equals the element's state at the moment of the event. Example: the pointer enters
        /// PopupMain, its IsMouseOver turns true, this runs and IsMouseHovering becomes true. When
        /// the pointer leaves, both become false.
        /// </summary>
        private void OnIsMouseOverChanged(object sender, EventArgs e) {
            // Writing a value equal to the current one raises no change notification, because the
            // property system notifies only when the effective value actually changes.
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }

        /// <summary>
        /// Bindings and XAML set dependency properties through SetValue directly, not through CLR
        /// wrappers like this one. Logic added to any setter in this class would therefore run only
        /// for code that assigns the property.
        /// </summary>
        public bool IsOpenTelemetry {
            get => (bool)GetValue(IsOpenTelemetryProperty);
            set => SetValue(IsOpenTelemetryProperty, value);
        }

        /// <summary>
        /// The handler compares the value read back through this getter, not its raw input. The
        /// branch it takes therefore follows whatever value the property actually holds after the
        /// write.
        /// </summary>
        public int ColorTelemetry3 {
            get => (int)GetValue(ColorTelemetry3Property);
            set => SetValue(ColorTelemetry3Property, value);
        }

        /// <summary>
        /// Wrapper for the property registered as "ColorIndex". The palette handler does
        /// not touch it.
        /// </summary>
        public int ColorIndex {
            get => (int)GetValue(ColorIndexTelemetryProperty);
            set => SetValue(ColorIndexTelemetryProperty, value);
        }

        /// <summary>
        /// The setter casts to int before SetValue, and the value is boxed either way. The stored
        /// object therefore matches the registered int type, and the getter's unboxing cast cannot
        /// fail for values stored through this setter.
        /// </summary>
        public int RedTelemetry3 {
            get { return (int)GetValue(RedTelemetry3Property); }
            set { SetValue(RedTelemetry3Property, (int)value); }
        }

        public int GreenTelemetry3 {
            get { return (int)GetValue(GreenTelemetry3Property); }
            set { SetValue(GreenTelemetry3Property, (int)value); }
        }

        public int BlueTelemetry3 {
            get { return (int)GetValue(BlueTelemetry3Property); }
            set { SetValue(BlueTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// In every handler branch this is assigned last, after the three channels, so a listener
        /// on brightness sees the channels already updated.
        /// </summary>
        public int BrightnessTelemetry3 {
            get { return (int)GetValue(BrightnessTelemetry3Property); }
            set { SetValue(BrightnessTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// Nothing in this class reads or assigns this wrapper. Its value reaches the property
        /// store only through bindings or outside callers.
        /// </summary>
        public int Button1_ColorTelemetry3 {
            get => (int)GetValue(Button1_ColorTelemetry3Property);
            set => SetValue(Button1_ColorTelemetry3Property, value);
        }

        public int Button1_RedTelemetry3 {
            get { return (int)GetValue(Button1_RedTelemetry3Property); }
            set { SetValue(Button1_RedTelemetry3Property, (int)value); }
        }

        public int Button1_GreenTelemetry3 {
            get { return (int)GetValue(Button1_GreenTelemetry3Property); }
            set { SetValue(Button1_GreenTelemetry3Property, (int)value); }
        }

        public int Button1_BlueTelemetry3 {
            get { return (int)GetValue(Button1_BlueTelemetry3Property); }
            set { SetValue(Button1_BlueTelemetry3Property, (int)value); }
        }

        public int Button1_BrightnessTelemetry3 {
            get { return (int)GetValue(Button1_BrightnessTelemetry3Property); }
            set { SetValue(Button1_BrightnessTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// The Color wrappers use expression bodies and pass the value through unchanged, while the
        /// channel wrappers use block bodies with a cast. Both forms call the same GetValue and
        /// SetValue.
        /// </summary>
        public int Button2_ColorTelemetry3 {
            get => (int)GetValue(Button2_ColorTelemetry3Property);
            set => SetValue(Button2_ColorTelemetry3Property, value);
        }

        public int Button2_RedTelemetry3 {
            get { return (int)GetValue(Button2_RedTelemetry3Property); }
            set { SetValue(Button2_RedTelemetry3Property, (int)value); }
        }

        public int Button2_GreenTelemetry3 {
            get { return (int)GetValue(Button2_GreenTelemetry3Property); }
            set { SetValue(Button2_GreenTelemetry3Property, (int)value); }
        }

        public int Button2_BlueTelemetry3 {
            get { return (int)GetValue(Button2_BlueTelemetry3Property); }
            set { SetValue(Button2_BlueTelemetry3Property, (int)value); }
        }

        public int Button2_BrightnessTelemetry3 {
            get { return (int)GetValue(Button2_BrightnessTelemetry3Property); }
            set { SetValue(Button2_BrightnessTelemetry3Property, (int)value); }
        }

        public int Button3_ColorTelemetry3 {
            get => (int)GetValue(Button3_ColorTelemetry3Property);
            set => SetValue(Button3_ColorTelemetry3Property, value);
        }

        public int Button3_RedTelemetry3 {
            get { return (int)GetValue(Button3_RedTelemetry3Property); }
            set { SetValue(Button3_RedTelemetry3Property, (int)value); }
        }

        public int Button3_GreenTelemetry3 {
            get { return (int)GetValue(Button3_GreenTelemetry3Property); }
            set { SetValue(Button3_GreenTelemetry3Property, (int)value); }
        }

        public int Button3_BlueTelemetry3 {
            get { return (int)GetValue(Button3_BlueTelemetry3Property); }
            set { SetValue(Button3_BlueTelemetry3Property, (int)value); }
        }

        public int Button3_BrightnessTelemetry3 {
            get { return (int)GetValue(Button3_BrightnessTelemetry3Property); }
            set { SetValue(Button3_BrightnessTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// Button4 wrappers follow: five get/set pairs over the Button4 fields registered above,
        /// with no logic beyond storing and reading.
        /// </summary>
        public int Button4_ColorTelemetry3 {
            get => (int)GetValue(Button4_ColorTelemetry3Property);
            set => SetValue(Button4_ColorTelemetry3Property, value);
        }

        public int Button4_RedTelemetry3 {
            get { return (int)GetValue(Button4_RedTelemetry3Property); }
            set { SetValue(Button4_RedTelemetry3Property, (int)value); }
        }

        public int Button4_GreenTelemetry3 {
            get { return (int)GetValue(Button4_GreenTelemetry3Property); }
            set { SetValue(Button4_GreenTelemetry3Property, (int)value); }
        }

        public int Button4_BlueTelemetry3 {
            get { return (int)GetValue(Button4_BlueTelemetry3Property); }
            set { SetValue(Button4_BlueTelemetry3Property, (int)value); }
        }

        public int Button4_BrightnessTelemetry3 {
            get { return (int)GetValue(Button4_BrightnessTelemetry3Property); }
            set { SetValue(Button4_BrightnessTelemetry3Property, (int)value); }
        }

        public int Button5_ColorTelemetry3 {
            get => (int)GetValue(Button5_ColorTelemetry3Property);
            set => SetValue(Button5_ColorTelemetry3Property, value);
        }

        public int Button5_RedTelemetry3 {
            get { return (int)GetValue(Button5_RedTelemetry3Property); }
            set { SetValue(Button5_RedTelemetry3Property, (int)value); }
        }

        public int Button5_GreenTelemetry3 {
            get { return (int)GetValue(Button5_GreenTelemetry3Property); }
            set { SetValue(Button5_GreenTelemetry3Property, (int)value); }
        }

        public int Button5_BlueTelemetry3 {
            get { return (int)GetValue(Button5_BlueTelemetry3Property); }
            set { SetValue(Button5_BlueTelemetry3Property, (int)value); }
        }

        public int Button5_BrightnessTelemetry3 {
            get { return (int)GetValue(Button5_BrightnessTelemetry3Property); }
            set { SetValue(Button5_BrightnessTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// The getter's (int) cast unboxes whatever the property holds. Because the registration
        /// admits only int, that cast works for any value the property system accepted.
        /// </summary>
        public int Button6_ColorTelemetry3 {
            get => (int)GetValue(Button6_ColorTelemetry3Property);
            set => SetValue(Button6_ColorTelemetry3Property, value);
        }

        public int Button6_RedTelemetry3 {
            get { return (int)GetValue(Button6_RedTelemetry3Property); }
            set { SetValue(Button6_RedTelemetry3Property, (int)value); }
        }

        public int Button6_GreenTelemetry3 {
            get { return (int)GetValue(Button6_GreenTelemetry3Property); }
            set { SetValue(Button6_GreenTelemetry3Property, (int)value); }
        }

        public int Button6_BlueTelemetry3 {
            get { return (int)GetValue(Button6_BlueTelemetry3Property); }
            set { SetValue(Button6_BlueTelemetry3Property, (int)value); }
        }

        public int Button6_BrightnessTelemetry3 {
            get { return (int)GetValue(Button6_BrightnessTelemetry3Property); }
            set { SetValue(Button6_BrightnessTelemetry3Property, (int)value); }
        }

        public int Button7_ColorTelemetry3 {
            get => (int)GetValue(Button7_ColorTelemetry3Property);
            set => SetValue(Button7_ColorTelemetry3Property, value);
        }

        public int Button7_RedTelemetry3 {
            get { return (int)GetValue(Button7_RedTelemetry3Property); }
            set { SetValue(Button7_RedTelemetry3Property, (int)value); }
        }

        public int Button7_GreenTelemetry3 {
            get { return (int)GetValue(Button7_GreenTelemetry3Property); }
            set { SetValue(Button7_GreenTelemetry3Property, (int)value); }
        }

        public int Button7_BlueTelemetry3 {
            get { return (int)GetValue(Button7_BlueTelemetry3Property); }
            set { SetValue(Button7_BlueTelemetry3Property, (int)value); }
        }

        public int Button7_BrightnessTelemetry3 {
            get { return (int)GetValue(Button7_BrightnessTelemetry3Property); }
            set { SetValue(Button7_BrightnessTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// Button8 wrappers. The handler does not touch them, so changing RedTelemetry3 and the
        /// other unprefixed values never changes these.
        /// </summary>
        public int Button8_ColorTelemetry3 {
            get => (int)GetValue(Button8_ColorTelemetry3Property);
            set => SetValue(Button8_ColorTelemetry3Property, value);
        }

        public int Button8_RedTelemetry3 {
            get { return (int)GetValue(Button8_RedTelemetry3Property); }
            set { SetValue(Button8_RedTelemetry3Property, (int)value); }
        }

        public int Button8_GreenTelemetry3 {
            get { return (int)GetValue(Button8_GreenTelemetry3Property); }
            set { SetValue(Button8_GreenTelemetry3Property, (int)value); }
        }

        public int Button8_BlueTelemetry3 {
            get { return (int)GetValue(Button8_BlueTelemetry3Property); }
            set { SetValue(Button8_BlueTelemetry3Property, (int)value); }
        }

        public int Button8_BrightnessTelemetry3 {
            get { return (int)GetValue(Button8_BrightnessTelemetry3Property); }
            set { SetValue(Button8_BrightnessTelemetry3Property, (int)value); }
        }

        public int Button9_ColorTelemetry3 {
            get => (int)GetValue(Button9_ColorTelemetry3Property);
            set => SetValue(Button9_ColorTelemetry3Property, value);
        }

        public int Button9_RedTelemetry3 {
            get { return (int)GetValue(Button9_RedTelemetry3Property); }
            set { SetValue(Button9_RedTelemetry3Property, (int)value); }
        }

        public int Button9_GreenTelemetry3 {
            get { return (int)GetValue(Button9_GreenTelemetry3Property); }
            set { SetValue(Button9_GreenTelemetry3Property, (int)value); }
        }

        public int Button9_BlueTelemetry3 {
            get { return (int)GetValue(Button9_BlueTelemetry3Property); }
            set { SetValue(Button9_BlueTelemetry3Property, (int)value); }
        }

        public int Button9_BrightnessTelemetry3 {
            get { return (int)GetValue(Button9_BrightnessTelemetry3Property); }
            set { SetValue(Button9_BrightnessTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// Button10 wrappers begin. Each name here must match its registered name exactly, because
        /// nameof ties the two together.
        /// </summary>
        public int Button10_ColorTelemetry3 {
            get => (int)GetValue(Button10_ColorTelemetry3Property);
            set => SetValue(Button10_ColorTelemetry3Property, value);
        }

        public int Button10_RedTelemetry3 {
            get { return (int)GetValue(Button10_RedTelemetry3Property); }
            set { SetValue(Button10_RedTelemetry3Property, (int)value); }
        }

        public int Button10_GreenTelemetry3 {
            get { return (int)GetValue(Button10_GreenTelemetry3Property); }
            set { SetValue(Button10_GreenTelemetry3Property, (int)value); }
        }

        public int Button10_BlueTelemetry3 {
            get { return (int)GetValue(Button10_BlueTelemetry3Property); }
            set { SetValue(Button10_BlueTelemetry3Property, (int)value); }
        }

        public int Button10_BrightnessTelemetry3 {
            get { return (int)GetValue(Button10_BrightnessTelemetry3Property); }
            set { SetValue(Button10_BrightnessTelemetry3Property, (int)value); }
        }

        public int Button11_ColorTelemetry3 {
            get => (int)GetValue(Button11_ColorTelemetry3Property);
            set => SetValue(Button11_ColorTelemetry3Property, value);
        }

        public int Button11_RedTelemetry3 {
            get { return (int)GetValue(Button11_RedTelemetry3Property); }
            set { SetValue(Button11_RedTelemetry3Property, (int)value); }
        }

        public int Button11_GreenTelemetry3 {
            get { return (int)GetValue(Button11_GreenTelemetry3Property); }
            set { SetValue(Button11_GreenTelemetry3Property, (int)value); }
        }

        public int Button11_BlueTelemetry3 {
            get { return (int)GetValue(Button11_BlueTelemetry3Property); }
            set { SetValue(Button11_BlueTelemetry3Property, (int)value); }
        }

        public int Button11_BrightnessTelemetry3 {
            get { return (int)GetValue(Button11_BrightnessTelemetry3Property); }
            set { SetValue(Button11_BrightnessTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// Button12 wrappers, the last group: color first, then the three channels and brightness.
        /// </summary>
        public int Button12_ColorTelemetry3 {
            get => (int)GetValue(Button12_ColorTelemetry3Property);
            set => SetValue(Button12_ColorTelemetry3Property, value);
        }

        public int Button12_RedTelemetry3 {
            get { return (int)GetValue(Button12_RedTelemetry3Property); }
            set { SetValue(Button12_RedTelemetry3Property, (int)value); }
        }

        public int Button12_GreenTelemetry3 {
            get { return (int)GetValue(Button12_GreenTelemetry3Property); }
            set { SetValue(Button12_GreenTelemetry3Property, (int)value); }
        }

        public int Button12_BlueTelemetry3 {
            get { return (int)GetValue(Button12_BlueTelemetry3Property); }
            set { SetValue(Button12_BlueTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// Final per-button wrapper. Like the others, it only reads and writes its own property.
        /// </summary>
        public int Button12_BrightnessTelemetry3 {
            get { return (int)GetValue(Button12_BrightnessTelemetry3Property); }
            set { SetValue(Button12_BrightnessTelemetry3Property, (int)value); }
        }

        /// <summary>
        /// Builds the relay on the first read and returns the cached one afterwards, so every
        /// binding that reads this property gets the same object.
        /// </summary>
        public ICommand CommandRGBLedTelemetry3Clicked {
            get {
                if (m_CommandRGBLedTelemetry3Clicked == null) {
                    // The lambda captures this control and forwards whatever command parameter
                    // arrives, unchanged, to the handler below.
                    m_CommandRGBLedTelemetry3Clicked = new PCUiCommandRelay((param) => {
                        PrivateRGBLedTelemetry3Clicked(param);
                    });
                }

                return m_CommandRGBLedTelemetry3Clicked;
            }
        }

        /// <summary>
        /// Maps a color code to fixed channel levels. The parameter goes through Convert.ToInt32,
        /// so a boxed int, an RGBLedColor value or a numeric string all work. Null becomes 0, and a
        /// non-numeric string makes Convert throw FormatException before any property changes.
        /// </summary>
        private void PrivateRGBLedTelemetry3Clicked(object Color) {
            // The code is stored before the branching, so ColorTelemetry3 changes on every call.
            // When no branch matches, red, green, blue and brightness keep whatever values they
            // held before.
            ColorTelemetry3 = Convert.ToInt32(Color);

            // The comparisons run in sequence with else-if, so at most one branch runs per call.
            // The Off branch sets all four levels to 0.
            if (ColorTelemetry3 == (int)RGBLedColor.Off) {
                RedTelemetry3 = 0;
                GreenTelemetry3 = 0;
                BlueTelemetry3 = 0;
                // The only place the handler sets brightness below 12.
                BrightnessTelemetry3 = 0;
            }
            else if (ColorTelemetry3 == (int)RGBLedColor.Red) {
                // Red example: a parameter equal to (int)RGBLedColor.Red gives red 15, green 0,
                // blue 0 and brightness 12. Each assignment raises its own change notification, so
                // a bound target sees four separate updates in that order.
                RedTelemetry3 = 15;
                GreenTelemetry3 = 0;
                BlueTelemetry3 = 0;
                BrightnessTelemetry3 = 12;
            }
            else if (ColorTelemetry3 == (int)RGBLedColor.Green) {
                // Green sets only the green channel to 15 and clears red and blue. Red or blue
                // left at 15 by an earlier choice drops back to 0.
                RedTelemetry3 = 0;
                GreenTelemetry3 = 15;
                BlueTelemetry3 = 0;
                BrightnessTelemetry3 = 12;
            }
            else if (ColorTelemetry3 == (int)RGBLedColor.Blue) {
                // Blue branch: red 0, green 0, blue 15, brightness 12.
                RedTelemetry3 = 0;
                GreenTelemetry3 = 0;
                BlueTelemetry3 = 15;
                BrightnessTelemetry3 = 12;
            }
            else if (ColorTelemetry3 == (int)RGBLedColor.Yellow) {
                // Yellow combines the red and green levels, giving 15, 15, 0, at brightness 12
                // like every colored branch.
                RedTelemetry3 = 15;
                GreenTelemetry3 = 15;
                BlueTelemetry3 = 0;
                BrightnessTelemetry3 = 12;
            }
            else if (ColorTelemetry3 == (int)RGBLedColor.Cyan) {
                // Cyan sets green and blue to 15 and red to 0.
                RedTelemetry3 = 0;
                GreenTelemetry3 = 15;
                BlueTelemetry3 = 15;
                BrightnessTelemetry3 = 12;
            }
            else if (ColorTelemetry3 == (int)RGBLedColor.Magenta) {
                // Magenta sets red and blue to 15 and green to 0.
                RedTelemetry3 = 15;
                GreenTelemetry3 = 0;
                BlueTelemetry3 = 15;
                BrightnessTelemetry3 = 12;
            }
            else if (ColorTelemetry3 == (int)RGBLedColor.White) {
                // White sets all three channels to 15 with brightness 12. No branch in this
                // handler sets a channel to anything but 0 or 15.
                RedTelemetry3 = 15;
                GreenTelemetry3 = 15;
                BlueTelemetry3 = 15;
                BrightnessTelemetry3 = 12;
            }
        }
    }
}
