// Stand-in for the MahApps.Metro library, written from this project's callers: a plain window with
// a row of right-hand window commands, a flyout layer and an overlay layer for dialogs.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using MahApps.Metro.Controls.Dialogs;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty FlyoutsProperty = DependencyProperty.Register(nameof(Flyouts), typeof(FlyoutsControl), typeof(MetroWindow));
        public static readonly DependencyProperty RightWindowCommandsProperty = DependencyProperty.Register(nameof(RightWindowCommands), typeof(WindowCommands), typeof(MetroWindow));
        public static readonly DependencyProperty ShowDialogsOverTitleBarProperty = DependencyProperty.Register(nameof(ShowDialogsOverTitleBar), typeof(bool), typeof(MetroWindow), new PropertyMetadata(true));
        private static readonly ControlTemplate s_Template = CreateTemplate();

        public MetroWindow()
        {
            // This template draws no title bar, so the system window frame stays, unlike MahApps,
            // which replaces it with its own chrome.
            Template = s_Template;
        }

        public FlyoutsControl Flyouts
        {
            get { return (FlyoutsControl)GetValue(FlyoutsProperty); }
            set { SetValue(FlyoutsProperty, value); }
        }

        public WindowCommands RightWindowCommands
        {
            get { return (WindowCommands)GetValue(RightWindowCommandsProperty); }
            set { SetValue(RightWindowCommandsProperty, value); }
        }

        /// <summary>When false, the dialog layer leaves the window command row uncovered.</summary>
        public bool ShowDialogsOverTitleBar
        {
            get { return (bool)GetValue(ShowDialogsOverTitleBarProperty); }
            set { SetValue(ShowDialogsOverTitleBarProperty, value); }
        }

        internal void ShowMetroDialog(CustomDialog Dialog)
        {
            // Showing a dialog that already has a parent silently does nothing here, while MahApps
            // throws InvalidOperationException for a dialog already visible in the window.
            if (Dialog.Parent != null)
                return;
            ApplyTemplate();
            Grid layer = (Grid)GetTemplateChild("PART_Dialogs");
            FrameworkElement commands = (FrameworkElement)GetTemplateChild("PART_Commands");
            // The uncovered strip is the height of the window command row here, while MahApps
            // leaves its own title bar uncovered.
            layer.Margin = ShowDialogsOverTitleBar ? new Thickness() : new Thickness(0, commands.ActualHeight, 0, 0);
            layer.Children.Add(new Border { Background = SystemColors.WindowBrush, VerticalAlignment = VerticalAlignment.Center, Padding = new Thickness(20), Child = Dialog });
            layer.Visibility = Visibility.Visible;
            Dialog.OnShown();
        }

        internal void HideMetroDialog(CustomDialog Dialog)
        {
            ApplyTemplate();
            Grid layer = (Grid)GetTemplateChild("PART_Dialogs");
            // A dialog not hosted on this layer is ignored here, while MahApps throws
            // InvalidOperationException when asked to hide a dialog that is not visible in the
            // window.
            if (Dialog.Parent is Border host && layer.Children.Contains(host))
            {
                host.Child = null;
                layer.Children.Remove(host);
                Dialog.OnHidden();
            }
            if (layer.Children.Count == 0)
                layer.Visibility = Visibility.Collapsed;
        }

        private static ControlTemplate CreateTemplate()
        {
            FrameworkElementFactory commands = Presenter(RightWindowCommandsProperty, "PART_Commands");
            commands.SetValue(DockPanel.DockProperty, Dock.Top);
            commands.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
            FrameworkElementFactory dock = new FrameworkElementFactory(typeof(DockPanel));
            dock.AppendChild(commands);
            dock.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            FrameworkElementFactory dialogs = new FrameworkElementFactory(typeof(Grid), "PART_Dialogs");
            dialogs.SetValue(VisibilityProperty, Visibility.Collapsed);
            dialogs.SetValue(Panel.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)));
            FrameworkElementFactory root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(dock);
            root.AppendChild(Presenter(FlyoutsProperty, null));
            root.AppendChild(dialogs);
            FrameworkElementFactory decorator = new FrameworkElementFactory(typeof(AdornerDecorator));
            decorator.AppendChild(root);
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(decorator);
            return new ControlTemplate(typeof(MetroWindow)) { VisualTree = border };
        }

        private static FrameworkElementFactory Presenter(DependencyProperty Property, string Name)
        {
            FrameworkElementFactory presenter = new FrameworkElementFactory(typeof(ContentPresenter), Name);
            presenter.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(Property));
            return presenter;
        }
    }

    /// <summary>Buttons shown in a row at the top right of a MetroWindow.</summary>
    public class WindowCommands : ItemsControl
    {
        private static readonly ItemsPanelTemplate s_Panel = CreatePanel();

        public WindowCommands()
        {
            ItemsPanel = s_Panel;
        }

        private static ItemsPanelTemplate CreatePanel()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            return new ItemsPanelTemplate(panel);
        }
    }
}
