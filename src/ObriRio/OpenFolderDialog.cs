/*
 * Shows a WinForms folder browser owned by a raw window handle and starting in InitialDirectory,
 * and keeps the chosen folder in SelectedPath only when the user confirms.
 */
using System;
using System.Windows.Forms;

namespace ObriRio
{
    /// <summary>
    /// Folder picker for the profile export, owned by a window handle.
    /// </summary>
    public class OpenFolderDialog
    {
        public string InitialDirectory { get; set; }
        public string Title { get; set; }
        public string SelectedPath { get; private set; }

        public DialogResult ShowDialog(IntPtr Owner)
        {
            using (var Dialog = new FolderBrowserDialog { Description = Title, SelectedPath = InitialDirectory ?? "" })
            {
                DialogResult Result = Dialog.ShowDialog(new PrivateOwner(Owner));
                if (DialogResult.OK == Result)
                {
                    // On Cancel, SelectedPath keeps its earlier value.
                    SelectedPath = Dialog.SelectedPath;
                }
                return Result;
            }
        }

        /// <summary>
        /// Wraps the handle as the IWin32Window that FolderBrowserDialog.ShowDialog takes as its
        /// owner.
        /// </summary>
        private class PrivateOwner : IWin32Window
        {
            public PrivateOwner(IntPtr Handle) { this.Handle = Handle; }
            public IntPtr Handle { get; }
        }
    }
}
