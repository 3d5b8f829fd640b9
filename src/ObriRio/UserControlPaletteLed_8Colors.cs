/*
 * A color-index picker control: a lazily created relay command writes the clicked LED's parameter
 * into ColorIndex, which binds two-way by default. IsOpen is cleared when the mouse leaves, and
 * IsMouseHovering mirrors PopupMain's IsMouseOver through a value-changed handler that is attached
 * on Loaded and removed on Unloaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ObriRio
{
    public partial class UserControlPaletteLed_8Colors : UserControl
    {
        /// <summary>
        /// Built on first read of CommandLedClicked and reused for every later read.
        /// </summary>
        private ICommand m_CommandLedClicked;
        #region Dependency properties
        /// <summary>
        /// The key stays private, so only this class can set IsMouseHovering; callers get the
        /// read-only property below.
        /// </summary>
        private static readonly DependencyPropertyKey IsMouseHoveringPropertyKey = DependencyProperty.RegisterReadOnly("IsMouseHovering", typeof(bool), typeof(UserControlPaletteLed_8Colors), new PropertyMetadata());
        public static readonly DependencyProperty IsMouseHoveringProperty = IsMouseHoveringPropertyKey.DependencyProperty;
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(UserControlPaletteLed_8Colors), new PropertyMetadata(false));
        /// <summary>
        /// Two-way by default, so a plain binding on ColorIndex sends picks back to its source.
        /// </summary>
        public static readonly DependencyProperty ColorIndexProperty = DependencyProperty.Register("ColorIndex", typeof(int), typeof(UserControlPaletteLed_8Colors), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion

        public UserControlPaletteLed_8Colors()
        {
            InitializeComponent();
            // Auto-refresh the IsMouseHovering property from the popup's IsMouseOver while loaded
            Loaded += OnLoadedAttachHover;
            Unloaded += OnUnloadedDetachHover;
        }

        private void OnLoadedAttachHover(object sender, RoutedEventArgs e)
        {
            var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(System.Windows.UIElement.IsMouseOverProperty, typeof(FrameworkElement));
            // Removing before adding keeps the handler attached at most once, even if Loaded is
            // raised more than once.
            descriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
            descriptor.AddValueChanged(PopupMain, OnIsMouseOverChanged);
        }

        private void OnUnloadedDetachHover(object sender, RoutedEventArgs e)
        {
            // Descriptor value-changed handlers hold a strong reference to the handler, so
            // detaching here lets the control be released.
            System.ComponentModel.DependencyPropertyDescriptor.FromProperty(System.Windows.UIElement.IsMouseOverProperty, typeof(FrameworkElement)).RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            IsOpen = false;
        }


        public bool IsMouseHovering
        {
            get => (bool)GetValue(IsMouseHoveringProperty);
        }

        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            // Copies the popup's current state instead of toggling, so the value stays correct
            // whichever change triggered the call.
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public int ColorIndex
        {
            get => (int)GetValue(ColorIndexProperty);
            set => SetValue(ColorIndexProperty, value);
        }
        public ICommand CommandLedClicked
        {
            get
            {
                if (m_CommandLedClicked is null)
                    m_CommandLedClicked = new PCUiCommandRelay(delegate (object param) { PrivateLedClicked(param); });
                return m_CommandLedClicked;
            }
        }

        private void PrivateLedClicked(object Led)
        {
            // A numeric string parameter such as "3" gives 3, and null gives 0; non-numeric text
            // throws FormatException.
            ColorIndex = Convert.ToInt32(Led);
        }

    }
}
