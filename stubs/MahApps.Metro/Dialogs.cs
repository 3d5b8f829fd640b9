// Stand-in for the MahApps.Metro library, written from this project's callers: dialogs are shown as
// content on an overlay layer of a MetroWindow; the text prompt is a small modal window.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    /// <summary>
    /// Only Negative and Affirmative exist in this stub, whereas the MahApps enum also has
    /// Canceled, FirstAuxiliary and SecondAuxiliary.
    /// </summary>
    public enum MessageDialogResult
    {
        Negative,
        Affirmative
    }

    public class MetroDialogSettings
    {
        public string AffirmativeButtonText { get; set; } = "OK";
        public string NegativeButtonText { get; set; } = "Cancel";
        public MessageDialogResult DefaultButtonFocus { get; set; } = MessageDialogResult.Negative;
        public string DefaultText { get; set; } = "";
    }

    public class CustomDialog : ContentControl
    {
        private TaskCompletionSource<bool> m_Hidden;

        /// <summary>Completes when the dialog is hidden again (at once if it is not shown).</summary>
        public Task WaitUntilUnloadedAsync()
        {
            return m_Hidden == null ? Task.CompletedTask : (Task)m_Hidden.Task;
        }

        internal void OnShown()
        {
            m_Hidden = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        internal void OnHidden()
        {
            m_Hidden?.TrySetResult(true);
            m_Hidden = null;
        }
    }

    /// <summary>
    /// Finds the MetroWindow for a context (the window itself, or the view model set as its
    /// DataContext) and shows or hides dialogs on it, from any thread.
    /// </summary>
    public class DialogCoordinator
    {
        public static readonly DialogCoordinator Instance = new DialogCoordinator();

        public Task ShowMetroDialogAsync(object context, CustomDialog dialog)
        {
            return OnWindow(context, w => w.ShowMetroDialog(dialog));
        }

        public Task HideMetroDialogAsync(object context, CustomDialog dialog)
        {
            return OnWindow(context, w => w.HideMetroDialog(dialog));
        }

        /// <summary>Blocks until the user answers; returns the typed text, or null on cancel.</summary>
        public string ShowModalInputExternal(object context, string title, string message, MetroDialogSettings settings = null)
        {
            return Application.Current.Dispatcher.Invoke(() => Ask(WindowFor(context), title, message, settings ?? new MetroDialogSettings()));
        }

        private static Task OnWindow(object Context, Action<MetroWindow> Action)
        {
            System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
            if (!dispatcher.CheckAccess())
                return dispatcher.InvokeAsync(() => Action(WindowFor(Context))).Task;
            try
            {
                Action(WindowFor(Context));
                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                return Task.FromException(ex);
            }
        }

        /// <summary>
        /// This stub takes the window itself or the first window whose DataContext is the context.
        /// MahApps instead looks the context up among views registered with
        /// DialogParticipation.Register.
        /// </summary>
        private static MetroWindow WindowFor(object Context)
        {
            return Context as MetroWindow
                ?? Application.Current.Windows.OfType<MetroWindow>().FirstOrDefault(w => w.DataContext == Context)
                ?? throw new InvalidOperationException("No MetroWindow has this context as its DataContext.");
        }

        private static string Ask(Window Owner, string Title, string Message, MetroDialogSettings Settings)
        {
            TextBox box = new TextBox { Text = Settings.DefaultText ?? "", Margin = new Thickness(0, 8, 0, 8) };
            Button ok = new Button { Content = Settings.AffirmativeButtonText, MinWidth = 80, Margin = new Thickness(0, 0, 8, 0), IsDefault = Settings.DefaultButtonFocus == MessageDialogResult.Affirmative };
            Button cancel = new Button { Content = Settings.NegativeButtonText, MinWidth = 80, IsCancel = true, IsDefault = Settings.DefaultButtonFocus == MessageDialogResult.Negative };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = Message, TextWrapping = TextWrapping.Wrap, MaxWidth = 480 });
            panel.Children.Add(box);
            panel.Children.Add(buttons);
            Window window = new Window
            {
                Title = Title, Content = panel, SizeToContent = SizeToContent.WidthAndHeight, MinWidth = 320,
                ResizeMode = ResizeMode.NoResize, ShowInTaskbar = false,
                WindowStartupLocation = Owner.IsLoaded ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
            };
            if (Owner.IsLoaded)
                window.Owner = Owner;
            ok.Click += (s, e) => window.DialogResult = true;
            window.Loaded += (s, e) => { box.Focus(); box.SelectAll(); };
            return window.ShowDialog() == true ? box.Text : null;
        }
    }
}
