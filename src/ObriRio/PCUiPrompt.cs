/*
 * Acts as the shared view model for the app's MahApps Metro dialogs: every registered dialog gets
 * this object as its DataContext, so its header, message, button text and close-button visibility
 * bind here. Show methods fill those properties and open a dialog on the main window through
 * DialogCoordinator. Informational ones return after showing or hide the dialog after a delay,
 * while question ones await the dialog's unload. Button commands store the answer in a shared
 * result field and hide the dialog, which unblocks the waiting Show so it returns that answer.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro.Controls.Dialogs;

namespace ObriRio
{
    public class PCUiPrompt : PCUiModelBase
    {
        public static PCUiPrompt Instance = new PCUiPrompt();

        private CustomDialog m_Dialog;
        private CustomDialog m_DialogCustom;
        /// <summary>
        /// Shared by the standard and custom yes/no dialogs; written by their close commands and by
        /// a failed show, and read when the awaited dialog unloads.
        /// </summary>
        private bool m_DialogYesNoResult;
        /// <summary>
        /// Shared the same way by the ok dialogs.
        /// </summary>
        private bool m_DialogOkResult;
        private CustomDialog m_DialogYesNo;
        private CustomDialog m_DialogCustomYesNo;
        private CustomDialog m_DialogCustomOk;
        private CustomDialog m_DialogOk;
        private String m_PromptMessage;
        private String m_PromptHeader;
        private String m_PromptYes;
        private String m_PromptNo;
        /// <summary>
        /// Hidden for auto-closing prompts, which close themselves, and visible for prompts the
        /// user must dismiss.
        /// </summary>
        private Visibility m_ButtonCloseVisibility;
        private ICommand m_DialogClose;
        private ICommand m_DialogCustomClose;
        private ICommand m_DialogYesNoClose;
        private ICommand m_DialogOkClose;
        private ICommand m_DialogCustomYesNoClose;
        private ICommand m_DialogCustomOkClose;

        // Public
        public PCUiPrompt()
        {

        }

        /// <summary>
        /// Must run before any Show that uses these three dialogs; binding each dialog to this
        /// object is what lets the prompt properties and close commands reach its buttons.
        /// </summary>
        public void Initialize(CustomDialog Dialog, CustomDialog DialogYesNo, CustomDialog DialogOk)
        {
            m_Dialog            = Dialog       ;
            m_DialogYesNo       = DialogYesNo  ;
            m_DialogOk          = DialogOk     ;
            m_Dialog.DataContext = this;
            m_DialogYesNo.DataContext = this;
            m_DialogOk.DataContext = this;
        }

        public void CustomDialogSet(CustomDialog Dialog)
        {
            // Dispatcher.Invoke runs the assignment synchronously on the UI thread, where
            // DataContext must be set, so these setters can be called from any thread.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                m_DialogCustom = Dialog;
                m_DialogCustom.DataContext = this;
            }));
        }

        public void CustomDialogYesNoSet(CustomDialog Dialog)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                m_DialogCustomYesNo = Dialog;
                m_DialogCustomYesNo.DataContext = this;
            }));
        }

        public void CustomDialogOkSet(CustomDialog Dialog)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                m_DialogCustomOk = Dialog;
                m_DialogCustomOk.DataContext = this;
            }));
        }

        public async Task Show(String Header, String Message, bool IsAutoClose, int AutoCloseInterval = 2000)
        {
            PromptHeader = Header;
            PromptMessage = Message;
            try
            {
                // With auto-close, the dialog is shown, kept for AutoCloseInterval milliseconds
                // (2000 by default) and then hidden, and the task completes only after hiding.
                // Otherwise the task completes as soon as the dialog is up, and the close command
                // hides the dialog later.
                if (IsAutoClose)
                {
                    ButtonCloseVisibility = Visibility.Hidden;
                    await DialogCoordinator.Instance.ShowMetroDialogAsync(UiWindowMain.Instance, m_Dialog);
                    // Task.Delay waits without blocking the UI thread while the dialog stays up.
                    await Task.Delay(AutoCloseInterval);
                    await DialogCoordinator.Instance.HideMetroDialogAsync(UiWindowMain.Instance, m_Dialog);
                }
                else
                {
                    ButtonCloseVisibility = Visibility.Visible;
                    await DialogCoordinator.Instance.ShowMetroDialogAsync(UiWindowMain.Instance, m_Dialog);
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiPrompt::Show | DialogCoordinator ShowMetroDialogAsync Failed()! " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same flow as the Show overload above but on the custom dialog; because it is async void,
        /// callers cannot await it, and it returns to them at the first await.
        /// </summary>
        public async void ShowCustomDialog(String Header, String Message, bool IsAutoClose, int AutoCloseInterval = 2000)
        {
            PromptHeader = Header;
            PromptMessage = Message;
            try
            {
                if (IsAutoClose)
                {
                    ButtonCloseVisibility = Visibility.Hidden;
                    await DialogCoordinator.Instance.ShowMetroDialogAsync(UiWindowMain.Instance, m_DialogCustom);
                    await Task.Delay(AutoCloseInterval);
                    await DialogCoordinator.Instance.HideMetroDialogAsync(UiWindowMain.Instance, m_DialogCustom);
                }
                else
                {
                    ButtonCloseVisibility = Visibility.Visible;
                    await DialogCoordinator.Instance.ShowMetroDialogAsync(UiWindowMain.Instance, m_DialogCustom);
                }
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiPrompt::ShowCustomDialog | DialogCoordinator ShowMetroDialogAsync Failed()! " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Completes only when the dialog unloads, which happens after CommandDialogYesNoClose
        /// stores the answer and hides the dialog. If showing fails, false is returned.
        /// </summary>
        public async Task<bool> Show(String Header, String Message, String AffirmativeButtonText, String NegativeButtonText)
        {
            // Both yes/no overloads share the prompt properties and the result field, so a second
            // question opened before the first closes would overwrite the text and answer of the
            // first.
            PromptHeader = Header;
            PromptMessage = Message;
            PromptYes = AffirmativeButtonText;
            PromptNo = NegativeButtonText;
            try
            {
                // The result is not reset before showing; the value returned is whatever the last
                // yes/no close command or failure stored.
                await DialogCoordinator.Instance.ShowMetroDialogAsync(UiWindowMain.Instance, m_DialogYesNo);
                await m_DialogYesNo.WaitUntilUnloadedAsync();
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiPrompt::Show | DialogCoordinator ShowMetroDialogAsync Yes/No Failed()! " + ex.Message.ToString());
                m_DialogYesNoResult = false;
            }

            return m_DialogYesNoResult;
        }

        public async Task<bool> ShowCustomDialog(String Header, String Message, String AffirmativeButtonText, String NegativeButtonText)
        {
            PromptHeader = Header;
            PromptMessage = Message;
            PromptYes = AffirmativeButtonText;
            PromptNo = NegativeButtonText;
            try
            {
                // Same flow against the custom yes/no dialog, whose close command writes the same
                // shared result.
                await DialogCoordinator.Instance.ShowMetroDialogAsync(UiWindowMain.Instance, m_DialogCustomYesNo);
                await m_DialogCustomYesNo.WaitUntilUnloadedAsync();
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiPrompt::ShowCustomDialog | DialogCoordinator ShowMetroDialogAsync Yes/No Failed()! " + ex.Message.ToString());
                m_DialogYesNoResult = false;
            }

            return m_DialogYesNoResult;
        }

        public async Task<bool> ShowCustomDialog(String Header, String Message, String AffirmativeButtonText)
        {
            PromptHeader = Header;
            PromptMessage = Message;
            PromptYes = AffirmativeButtonText;
            try
            {
                // Waits on the custom ok dialog; its close command writes the ok result shared
                // with the standard ok dialog, and that result is returned here.
                await DialogCoordinator.Instance.ShowMetroDialogAsync(UiWindowMain.Instance, m_DialogCustomOk);
                await m_DialogCustomOk.WaitUntilUnloadedAsync();
            }
            catch (Exception ex)
            {
                LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiPrompt::ShowCustomDialog | DialogCoordinator ShowMetroDialogAsync Yes/No Failed()! " + ex.Message.ToString());
                m_DialogOkResult = false;
            }

            return m_DialogOkResult;
        }

        /// <summary>
        /// Unlike the other methods this one is synchronous: ShowModalInputExternal returns its
        /// string directly, so the caller waits until it finishes. The method returns that string,
        /// or an empty string if the call throws.
        /// </summary>
        public String ShowInput(String Header, String Message, String AffirmativeButtonText, String NegativeButtonText, String DefaultText = "")
        {
            PromptHeader = Header;
            PromptMessage = Message;
            MetroDialogSettings Settings = new MetroDialogSettings();
            Settings.AffirmativeButtonText = AffirmativeButtonText;
            Settings.NegativeButtonText = NegativeButtonText;
            // The affirmative button has focus when the input dialog opens.
            Settings.DefaultButtonFocus = MessageDialogResult.Affirmative;
            Settings.DefaultText = DefaultText;
            ButtonCloseVisibility = Visibility.Visible;
            String result = "";
            try
            {
                // Header and Message are passed in directly; the PromptHeader and PromptMessage
                // set above also update any bound dialog.
                result = DialogCoordinator.Instance.ShowModalInputExternal(UiWindowMain.Instance, Header, Message, Settings);
            }
            catch (Exception ex)
            {
               LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiPrompt::ShowCustomDialog | DialogCoordinator ShowModalInputExternal Failed()! " + ex.Message.ToString());
            }

            return result;
        }

        /// <summary>
        /// Each setter raises OnPropertyChanged with the property's name so bound dialog text
        /// updates, and the string must match the property name exactly.
        /// </summary>
        public String PromptMessage
        {
            get { return m_PromptMessage; }
            set { m_PromptMessage = value; OnPropertyChanged("PromptMessage"); }
        }

        public String PromptHeader
        {
            get { return m_PromptHeader; }
            set { m_PromptHeader = value; OnPropertyChanged("PromptHeader"); }
        }

        public String PromptYes
        {
            get { return m_PromptYes; }
            set { m_PromptYes = value; OnPropertyChanged("PromptYes"); }
        }

        public String PromptNo
        {
            get { return m_PromptNo; }
            set { m_PromptNo = value; OnPropertyChanged("PromptNo"); }
        }

        public Visibility ButtonCloseVisibility
        {
            get { return m_ButtonCloseVisibility; }
            set { m_ButtonCloseVisibility = value; OnPropertyChanged("ButtonCloseVisibility"); }
        }

        /// <summary>
        /// Commands are created on first access and cached, so every binding shares one instance;
        /// CanExecute always returns true, so it never disables the buttons.
        /// </summary>
        public ICommand CommandDialogClose
        {
            get
            {
                if (null == m_DialogClose)
                {
                    m_DialogClose = new PCUiCommandRelay(
                        (param) =>
                        {
                            PrivateDialogClose();
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return m_DialogClose;
            }
        }

        private async void PrivateDialogClose()
        {
            // Hides the dialog only when it is currently visible, so a repeated close does
            // nothing.
            if (m_Dialog.Visibility == Visibility.Visible)
            {
                await DialogCoordinator.Instance.HideMetroDialogAsync(UiWindowMain.Instance, m_Dialog);
            }
        }

        public ICommand CommandDialogCustomClose
        {
            get
            {
                if (null == m_DialogCustomClose)
                {
                    m_DialogCustomClose = new PCUiCommandRelay(
                        async (param) =>
                        {
                            await PrivateDialogCustomClose();
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return m_DialogCustomClose;
            }
        }

        /// <summary>
        /// Returns a Task, unlike the other close helpers, so the async command lambda can await
        /// it.
        /// </summary>
        private async Task PrivateDialogCustomClose()
        {
            if (m_DialogCustom.Visibility == Visibility.Visible)
            {
                await DialogCoordinator.Instance.HideMetroDialogAsync(UiWindowMain.Instance, m_DialogCustom);
            }
        }

        public ICommand CommandDialogYesNoClose
        {
            get
            {
                if (null == m_DialogYesNoClose)
                {
                    m_DialogYesNoClose = new PCUiCommandRelay(
                        (param) =>
                        {
                            PrivateDialogYesNoClose(param);
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return m_DialogYesNoClose;
            }
        }

        public ICommand CommandDialogOkClose
        {
            get
            {
                if (null == m_DialogOkClose)
                {
                    m_DialogOkClose = new PCUiCommandRelay(
                         (param) =>
                         {
                             PrivateDialogOkClose(param);
                         },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return m_DialogOkClose;
            }
        }

        private async void PrivateDialogYesNoClose(object Param)
        {
            // Convert.ToBoolean turns the button's command parameter into the answer: null gives
            // false, and "True" or "false" parse regardless of case. The answer is stored before
            // hiding so it is in place when the awaiting Show resumes after the unload.
            m_DialogYesNoResult = Convert.ToBoolean(Param);
            await DialogCoordinator.Instance.HideMetroDialogAsync(UiWindowMain.Instance, m_DialogYesNo);
        }

        private async void PrivateDialogOkClose(object Param)
        {
            // Same for the ok dialogs, and stored before hiding for the same reason.
            m_DialogOkResult = Convert.ToBoolean(Param);
            await DialogCoordinator.Instance.HideMetroDialogAsync(UiWindowMain.Instance, m_DialogOk);
        }

        public ICommand CommandDialogCustomYesNoClose
        {
            get
            {
                if (null == m_DialogCustomYesNoClose)
                {
                    m_DialogCustomYesNoClose = new PCUiCommandRelay(
                        (param) =>
                        {
                            PrivateDialogCustomYesNoClose(param);
                        },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return m_DialogCustomYesNoClose;
            }
        }

        public ICommand CommandDialogCustomOkClose
        {
            get
            {
                if (null == m_DialogCustomOkClose)
                {
                    m_DialogCustomOkClose = new PCUiCommandRelay(
                         (param) =>
                         {
                             PrivateDialogCustomOkClose(param);
                         },
                        (param) =>
                        {
                            return true;
                        }
                    );
                }

                return m_DialogCustomOkClose;
            }
        }

        private async void PrivateDialogCustomYesNoClose(object Param)
        {
            // Writes the same result field as the standard yes/no close, and that field is what
            // ShowCustomDialog returns.
            m_DialogYesNoResult = Convert.ToBoolean(Param);
            await DialogCoordinator.Instance.HideMetroDialogAsync(UiWindowMain.Instance, m_DialogCustomYesNo);
        }

        private async void PrivateDialogCustomOkClose(object Param)
        {
            // Writes the result shared with PrivateDialogOkClose.
            m_DialogOkResult = Convert.ToBoolean(Param);
            await DialogCoordinator.Instance.HideMetroDialogAsync(UiWindowMain.Instance, m_DialogCustomOk);
        }
    }
}
