/*
 * Two nearly identical popup colour pickers for an LED. Each watches PopupMain's IsMouseOver
 * through a property descriptor and mirrors it into a read-only IsMouseHovering property. Clicking
 * an LED button runs CommandLedClicked, whose parameter is converted to an integer and stored in
 * ColorIndex. Because ColorIndex binds two-way by default, the pick flows back to the bound
 * source. IsOpen holds the popup's open state, and the first control sets it to false when the
 * mouse leaves.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EndorFanatecSdkDll;

namespace ObriRio
{
    public partial class UserControlPaletteLed : UserControl
    {
        public UserControlPaletteLed()
        {
            InitializeComponent();

            // IsMouseOver has no CLR change event, so a descriptor subscription is the way to hear
            // when PopupMain's hover state changes.
            DependencyPropertyDescriptor
                .FromProperty(UIElement.IsMouseOverProperty, typeof(FrameworkElement))
                .AddValueChanged(PopupMain, OnIsMouseOverChanged);
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            // Clearing IsOpen lets anything bound to it treat the popup as closed.
            IsOpen = false;
        }

        /// <summary>
        /// The key stays private, so only this class can set IsMouseHovering while outside code and
        /// bindings can only read it.
        /// </summary>
        private static readonly DependencyPropertyKey IsMouseHoveringPropertyKey =
            DependencyProperty.RegisterReadOnly("IsMouseHovering", typeof(bool), typeof(UserControlPaletteLed), new PropertyMetadata());

        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;

        public Boolean IsMouseHovering
        {
            get { return (Boolean)GetValue(IsMouseHoveringProperty); }
        }

        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }



        /// <summary>
        /// Starts false, so the popup begins closed.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(Boolean), typeof(UserControlPaletteLed), new PropertyMetadata(false));
        public Boolean IsOpen
        {
            get { return (Boolean)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Default 0. A binding that gives no Mode still writes picks back to its source.
        /// </summary>
        public static readonly DependencyProperty ColorIndexProperty = DependencyProperty.Register("ColorIndex", typeof(Int32), typeof(UserControlPaletteLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 ColorIndex
        {
            get { return (Int32)GetValue(ColorIndexProperty); }
            set { SetValue(ColorIndexProperty, value); }
        }

        private ICommand m_CommandLedClicked;
        public ICommand CommandLedClicked
        {
            get
            {
                if (m_CommandLedClicked == null)
                {
                    // Created once, on first read. No canExecute is given.
                    m_CommandLedClicked = new PCUiCommandRelay(param => { PrivateLedClicked(param); });
                }

                return m_CommandLedClicked;
            }
        }

        private void PrivateLedClicked(Object Led)
        {
            // Convert.ToInt32 turns a parameter of "3" into 3 and null into 0. A non-numeric
            // string throws FormatException.
            ColorIndex = Convert.ToInt32(Led);
        }
    }
    public partial class UserControlPaletteLedThreeColor : UserControl
    {
        public UserControlPaletteLedThreeColor()
        {
            InitializeComponent();

            // Same hover wiring as the single-colour palette, registered against this control's
            // own PopupMain.
            DependencyPropertyDescriptor
                .FromProperty(UIElement.IsMouseOverProperty, typeof(FrameworkElement))
                .AddValueChanged(PopupMain, OnIsMouseOverChanged);
        }

        /// <summary>
        /// Registered with this class as owner, so the same property names do not clash with
        /// UserControlPaletteLed.
        /// </summary>
        private static readonly DependencyPropertyKey IsMouseHoveringPropertyKey =
            DependencyProperty.RegisterReadOnly("IsMouseHovering", typeof(bool), typeof(UserControlPaletteLedThreeColor), new PropertyMetadata());

        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;

        public Boolean IsMouseHovering
        {
            get { return (Boolean)GetValue(IsMouseHoveringProperty); }
        }

        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }


        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(Boolean), typeof(UserControlPaletteLedThreeColor), new PropertyMetadata(false));
        public Boolean IsOpen
        {
            get { return (Boolean)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public static readonly DependencyProperty ColorIndexProperty = DependencyProperty.Register("ColorIndex", typeof(Int32), typeof(UserControlPaletteLedThreeColor), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Int32 ColorIndex
        {
            get { return (Int32)GetValue(ColorIndexProperty); }
            set { SetValue(ColorIndexProperty, value); }
        }

        private ICommand m_CommandLedClicked;
        public ICommand CommandLedClicked
        {
            get
            {
                if (m_CommandLedClicked == null)
                {
                    m_CommandLedClicked = new PCUiCommandRelay(param => { PrivateLedClicked(param); });
                }

                return m_CommandLedClicked;
            }
        }

        private void PrivateLedClicked(Object Led)
        {
            // Same conversion as the single-colour palette: the command parameter becomes the
            // stored colour index.
            ColorIndex = Convert.ToInt32(Led);
        }
    }
}
