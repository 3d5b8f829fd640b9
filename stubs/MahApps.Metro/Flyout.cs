// Stand-in for the MahApps.Metro library, written from this project's callers: a flyout is a
// right-docked panel with a header and a close button, shown while IsOpen is true.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MahApps.Metro.Controls
{
    public class Flyout : HeaderedContentControl
    {
        /// <summary>
        /// Visibility switches at once in this stub, while MahApps slides the flyout in and out
        /// with an animation.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(Flyout),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((Flyout)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));
        private static readonly ControlTemplate s_Template = CreateTemplate();

        public Flyout()
        {
            Visibility = Visibility.Collapsed;
            // Always docked right here, while a MahApps flyout has a Position property that
            // defaults to Left.
            HorizontalAlignment = HorizontalAlignment.Right;
            Background = SystemColors.WindowBrush;
            Template = s_Template;
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        private static ControlTemplate CreateTemplate()
        {
            FrameworkElementFactory close = new FrameworkElementFactory(typeof(Button));
            close.SetValue(ContentControl.ContentProperty, "X");
            close.SetValue(DockPanel.DockProperty, Dock.Right);
            close.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => ((Flyout)((FrameworkElement)s).TemplatedParent).IsOpen = false));
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            FrameworkElementFactory top = new FrameworkElementFactory(typeof(DockPanel));
            top.SetValue(DockPanel.DockProperty, Dock.Top);
            top.AppendChild(close);
            top.AppendChild(header);
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(top);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.PaddingProperty, new Thickness(8));
            border.AppendChild(panel);
            return new ControlTemplate(typeof(Flyout)) { VisualTree = border };
        }
    }

    /// <summary>Holds the flyouts of a window, laid over each other in one cell.</summary>
    public class FlyoutsControl : ItemsControl
    {
        private static readonly ItemsPanelTemplate s_Panel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));

        public FlyoutsControl()
        {
            ItemsPanel = s_Panel;
        }
    }
}
