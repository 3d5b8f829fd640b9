using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for UserControlPaletteLed.xaml
    /// </summary>
    public partial class UserControlPaletteLed : UserControl
    {
        #region Events

        #region CommandLedClicked

        // Declaration of the command
        private ICommand m_CommandLedClicked;

        /// <summary>
        /// Gets the LED clicked command.
        /// </summary>
        public ICommand CommandLedClicked
        {
            get
            {
                // Created on first access only, so every binding gets the same command instance.
                if (m_CommandLedClicked == null)
                {
                    m_CommandLedClicked = new PCUiCommandRelay(param => PrivateLedClicked(param));
                }
                return (m_CommandLedClicked);
            }
        }

        // Selects the color index of the clicked LED
        private void PrivateLedClicked(object Led)
        {
            // The command parameter arrives as an object, usually a string from XAML: "3" becomes
            // 3 and null becomes 0, while non-numeric text throws FormatException. With the
            // two-way default, the new index is written back to the bound source.
            ColorIndex = Convert.ToInt32(Led);
        }

        #endregion

        #endregion

        #region Constructors

        public UserControlPaletteLed()
        {
            // Needed for controls initialization (from xaml file)
            InitializeComponent();
            // IsMouseOver raises no change event of its own, so a value-changed callback is
            // attached through its property descriptor.
            // The descriptor holds its listeners strongly, so the callback is attached only
            // while the control is loaded.
            System.ComponentModel.DependencyPropertyDescriptor descriptor =
                System.ComponentModel.DependencyPropertyDescriptor.FromProperty(UIElement.IsMouseOverProperty, typeof(FrameworkElement));
            Loaded += (s, e) =>
            {
                descriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
                descriptor.AddValueChanged(PopupMain, OnIsMouseOverChanged);
            };
            Unloaded += (s, e) => descriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
        }
        #endregion

        /// <summary>
        /// Wired to the popup's MouseLeave in XAML, so the popup closes as soon as the pointer
        /// leaves it.
        /// </summary>
        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            IsOpen = false;
        }

        #region DependencyProperties

        /// <summary>
        /// The key stays private so only this control can set IsMouseHovering; others can read and
        /// bind it but not write it. Its default is false.
        /// </summary>
        private static DependencyPropertyKey IsMouseHoveringPropertyKey =
            DependencyProperty.RegisterReadOnly("IsMouseHovering", typeof(bool), typeof(UserControlPaletteLed), new PropertyMetadata());
        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;

        public bool IsMouseHovering
        {
            get { return (bool)GetValue(IsMouseHoveringProperty); }
        }

        /// <summary>
        /// The sender is PopupMain, and the value mirrors its IsMouseOver.
        /// </summary>
        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            // Sets the current value of the IsMouseHovering read-only property
            // every time the PopupMain.IsMouseOver property changes.
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }

        // Popup open state
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(UserControlPaletteLed), new PropertyMetadata(false));
        public bool IsOpen
        {
            get
            {
                return (bool)GetValue(IsOpenProperty);
            }
            set
            {
                SetValue(IsOpenProperty, value);
            }
        }

        // Led ColorIndex
        public static readonly DependencyProperty ColorIndexProperty = DependencyProperty.Register(
            "ColorIndex",
            typeof(int), typeof(UserControlPaletteLed), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );

        /// <summary>
        /// Defaults to 0 and binds two-way unless a binding states otherwise, so a click reaches
        /// the source.
        /// </summary>
        public int ColorIndex
        {
            get { return (int)GetValue(ColorIndexProperty); }
            set { SetValue(ColorIndexProperty, value); }
        }
        #endregion
    }

    public partial class UserControlPaletteLedThreeColor : UserControl
    {
        #region Events

        #region CommandLedClicked

        // Declaration of the command
        private ICommand m_CommandLedClicked;

        /// <summary>
        /// Gets the LED clicked command.
        /// </summary>
        public ICommand CommandLedClicked
        {
            get
            {
                if (m_CommandLedClicked == null)
                {
                    m_CommandLedClicked = new PCUiCommandRelay(param => PrivateLedClicked(param));
                }
                return (m_CommandLedClicked);
            }
        }

        // Selects the color index of the clicked LED
        private void PrivateLedClicked(object Led)
        {
            // Same conversion as the standard variant: "2" becomes 2, null becomes 0, and
            // non-numeric text throws.
            ColorIndex = Convert.ToInt32(Led);
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Unlike UserControlPaletteLed, nothing in this class closes the popup when the pointer
        /// leaves it.
        /// </summary>
        public UserControlPaletteLedThreeColor()
        {
            // Needed for controls initialization (from xaml file)
            InitializeComponent();
            // Same hook as in UserControlPaletteLed.
            // The descriptor holds its listeners strongly, so the callback is attached only
            // while the control is loaded.
            System.ComponentModel.DependencyPropertyDescriptor descriptor =
                System.ComponentModel.DependencyPropertyDescriptor.FromProperty(UIElement.IsMouseOverProperty, typeof(FrameworkElement));
            Loaded += (s, e) =>
            {
                descriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
                descriptor.AddValueChanged(PopupMain, OnIsMouseOverChanged);
            };
            Unloaded += (s, e) => descriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
        }
        #endregion

        #region DependencyProperties

        private static DependencyPropertyKey IsMouseHoveringPropertyKey =
            DependencyProperty.RegisterReadOnly("IsMouseHovering", typeof(bool), typeof(UserControlPaletteLedThreeColor), new PropertyMetadata());
        public static DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;

        public bool IsMouseHovering
        {
            get { return (bool)GetValue(IsMouseHoveringProperty); }
        }

        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            // Sets the current value of the IsMouseHovering read-only property
            // every time the PopupMain.IsMouseOver property changes.
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }

        // Popup open state
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(UserControlPaletteLedThreeColor), new PropertyMetadata(false));
        public bool IsOpen
        {
            get
            {
                return (bool)GetValue(IsOpenProperty);
            }
            set
            {
                SetValue(IsOpenProperty, value);
            }
        }

        // Led ColorIndex
        public static readonly DependencyProperty ColorIndexProperty = DependencyProperty.Register(
            "ColorIndex",
            typeof(int), typeof(UserControlPaletteLedThreeColor), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );

        public int ColorIndex
        {
            get { return (int)GetValue(ColorIndexProperty); }
            set { SetValue(ColorIndexProperty, value); }
        }
        #endregion
    }
}
