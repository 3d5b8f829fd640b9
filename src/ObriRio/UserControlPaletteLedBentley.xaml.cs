/*
 * A palette control that opens a popup of LED colour squares and records which one was picked as
 * an integer index. Clicking a square runs CommandLedClicked, which converts the command parameter
 * to an int and stores it in ColorIndexBentley. ColorIndexBentley binds two-way by default, so the
 * choice flows back to the bound source. While the control is loaded, mouse-over changes on
 * PopupMain are mirrored into the read-only IsMouseHoveringBentley, and a mouse leave sets
 * IsOpenBentley to false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace ObriRio
{
    /// <summary>
    /// Logique d'interaction pour UserControlPaletteLedBentley.xaml
    /// </summary>
    public partial class UserControlPaletteLedBentley : UserControl
    {

        /// <summary>
        /// Holds the single command instance once CommandLedClicked has been read; null until then.
        /// </summary>
        private ICommand m_CommandLedClicked = null;

        public UserControlPaletteLedBentley()
        {
            InitializeComponent();
            
            
            // Add to this property the value changed handler OnIsMouseOverChanged while the control is loaded
            DependencyPropertyDescriptor isMouseOverDescriptor =
                DependencyPropertyDescriptor.FromProperty(Popup.IsMouseOverProperty, typeof(FrameworkElement));
            // Loaded can fire more than once for the same control, so the handler is removed
            // before it is added to keep exactly one subscription.
            Loaded += (s, e) =>
            {
                isMouseOverDescriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
                isMouseOverDescriptor.AddValueChanged(PopupMain, OnIsMouseOverChanged);
            };
            // AddValueChanged keeps a strong reference to the handler, so unsubscribing here lets
            // an unloaded control be released.
            Unloaded += (s, e) => isMouseOverDescriptor.RemoveValueChanged(PopupMain, OnIsMouseOverChanged);
        }

        /// <summary>
        /// Any mouse leave closes the palette by clearing IsOpenBentley.
        /// </summary>
        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            IsOpenBentley = false;
        }



        #region IsMouseHovering DependencyProperty (readonly)

        /// <summary>
        /// Only this class holds the key, so outside code can read IsMouseHoveringBentley but
        /// cannot set it.
        /// </summary>
        private static readonly DependencyPropertyKey IsMouseHoveringPropertyKey =
                DependencyProperty.RegisterReadOnly("IsMouseHoveringBentley", typeof(bool),
                        typeof(UserControlPaletteLedBentley), new PropertyMetadata());

        public static readonly DependencyProperty IsMouseHoveringProperty =
                IsMouseHoveringPropertyKey.DependencyProperty;

        public bool IsMouseHoveringBentley
        {
            get { return (bool)GetValue(IsMouseHoveringProperty); }
        }

        /// <summary>
        /// Copies the popup's current IsMouseOver value rather than toggling, so the property stays
        /// correct even if a change notification is missed.
        /// </summary>
        private void OnIsMouseOverChanged(object sender, EventArgs e)
        {
            SetValue(IsMouseHoveringPropertyKey, PopupMain.IsMouseOver);
        }

        #endregion

        #region IsOpen DependencyProperty

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpenBentley", typeof(bool),
                        typeof(UserControlPaletteLedBentley), new PropertyMetadata(false));

        public bool IsOpenBentley
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        #endregion

        #region ColorIndex DependencyProperty

        /// <summary>
        /// Defaults to index 0 until a square is clicked or the binding supplies a value.
        /// </summary>
        public static readonly DependencyProperty ColorIndexProperty =
            DependencyProperty.Register("ColorIndexBentley", typeof(int),
                        typeof(UserControlPaletteLedBentley), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public int ColorIndexBentley
        {
            get { return (int)GetValue(ColorIndexProperty); }
            set { SetValue(ColorIndexProperty, value); }
        }

        #endregion

        #region CommandLedClicked

        /// <summary>
        /// Command to select Led Color when its square is selected
        /// </summary>
        public ICommand CommandLedClicked
        {
            get
            {
                if (m_CommandLedClicked == null)
                {
                    // Built on first access and reused afterwards. A parameter of "3" sets
                    // ColorIndexBentley to 3, null gives 0, and a non-numeric string throws
                    // FormatException.
                    m_CommandLedClicked = new PCUiCommandRelay(param => this.PrivateLedClicked(param));
                }
                return m_CommandLedClicked;
            }
        }
        /// <summary>
        /// Private routine to handle Led selection
        /// </summary>
        /// <param name="Led"></param>
        private void PrivateLedClicked(object Led)
        {
            // Update ColorIndex
            ColorIndexBentley = Convert.ToInt32(Led);
        }

        #endregion
    }
}
