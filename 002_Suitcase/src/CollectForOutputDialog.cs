using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;           // for DLLImport and Marshal

namespace Suitcase
{
    /// <summary>
    /// A folder browsing dialog specific to the Collect For Output command.
    /// </summary>
    public class CollectForOutputDialog
    {
        /// <summary>
        /// Message sent to a dialog just before it is shown; used to retitle it once its window
        /// exists.
        /// </summary>
        private const int WM_INITDIALOG = 0x0110;

        private static int s_hDialogMessageHook = 0;
        /// <summary>
        /// Held in a static field so the delegate passed to native code is not collected while the
        /// hook is installed.
        /// </summary>
        private static Win32.HookProc dialogMessageHookProc;    // prevent hook proc from being CLR collected

        /// <summary>
        /// Constructor
        /// </summary>
        private CollectForOutputDialog()
        {
        }

        #region Public
        #region Public Static Methods
        ///<summary>Open the directory dialog to chose the output location</summary>
        ///<param name="parentWindow">The parent window that will own this dialog. Specify a null reference (Nothing in Visual Basic) to specify no owner.</param>
        ///<param name="refSelectedPath">Selected path</param>
        ///<returns>The DialogResult value that indicates how the dialog box was closed (OK or Cancel).</returns>
        public static System.Windows.Forms.DialogResult ShowDialog(IWin32Window parentWindow, ref string refSelectedPath)
        {
            System.Windows.Forms.DialogResult result = DialogResult.Cancel;
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            Win32.HookProc hookProc = new Win32.HookProc(HandleDialogMessages);

            string path = Suitcase.Properties.Settings.Default.CollectForOutputLastPath;

            // Customize the FolderBrowserDialog before displaying 
            // Replace the fields with our own string instead
            folderDialog.ShowNewFolderButton = true;
            folderDialog.Description = SuitcaseResources.CollectForOutputDialogDescription;
            // Only preselects the last path when one was saved; an empty setting leaves the
            // dialog's default.
            if (path.Length > 0)
            {
                folderDialog.SelectedPath = path;
            }

            Control focused = parentWindow as Control;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null) focused = ((ContainerControl)focused).ActiveControl;

            dialogMessageHookProc = hookProc;
            // Hooks only this thread's window procedures, so it sees the dialog's messages after
            // they are processed.
            s_hDialogMessageHook = Win32.PInvoke.SetWindowsHookEx(Win32.PInvoke.WH_CALLWNDPROCRET, hookProc, (IntPtr)0, Win32.PInvoke.GetCurrentThreadId());

            try
            {
                // Display the dialog
                result = folderDialog.ShowDialog(parentWindow);
            }
            finally
            {
                // The hook proc may already have removed the hook and zeroed the handle, so only
                // unhook when it is still set.
                if (s_hDialogMessageHook != 0)
                {
                    Win32.PInvoke.UnhookWindowsHookEx(s_hDialogMessageHook);
                    s_hDialogMessageHook = 0;
                }

                // Makes sure dialogHookProc isn't garbage-collected or compacted before ShowDialog() 
                // returns; to prevent unmanaged callers from crashing.
                GC.KeepAlive(dialogMessageHookProc);
            }

            // The caller reads the focus to choose what to collect, so it goes back at once.
            if (focused != null) focused.Focus();

            // If the user pressed OK then return and remember the selected path
            if (System.Windows.Forms.DialogResult.OK == result)
            {
                refSelectedPath = folderDialog.SelectedPath;
                Suitcase.Properties.Settings.Default.CollectForOutputLastPath = folderDialog.SelectedPath;
            }

            return result;
        }
        #endregion
        #endregion

        #region Private
        #region Private Static Methods
        /// <summary>
        /// Receives and responds to certain Window messages.
        /// </summary>
        /// <param name="code">Message code. If less than zero, pass message onto next hook.</param>
        /// <param name="wParam">Should be 0 (not used).</param>
        /// <param name="lParam">A value that is method or message-specific.</param>
        /// <returns>Typically zero. See Remarks.</returns>
        /// <remarks>
        /// <para>Common C function definition is:
        /// <code>LRESULT CALLBACK CallWndRetProc ( int code, WPARAM wParam, LPARAM lParam );</code>
        /// </para>
        /// <para>See Platform SDK for CallWndRetProc hook for more details.</para>
        /// </remarks>
        private static int HandleDialogMessages(int code, IntPtr wParam, IntPtr lParam)
        {
            // A negative code must be passed on untouched, and a null lParam has no structure to
            // read.
            if (code < 0 || lParam == (IntPtr)0)
            {
                return Win32.PInvoke.CallNextHookEx(s_hDialogMessageHook, code, wParam, lParam);
            }

            Win32.CWPRETSTRUCT msg = (Win32.CWPRETSTRUCT)
                Marshal.PtrToStructure(lParam, typeof(Win32.CWPRETSTRUCT));

            if (msg.message == WM_INITDIALOG)
            {
                // Now change the title bar text and button text
                Win32.PInvoke.SetWindowText(msg.hwnd, SuitcaseResources.CollectForOutputDialogTitle);
                Win32.PInvoke.SetWindowText(Win32.PInvoke.GetDlgItem(msg.hwnd, Win32.PInvoke.IDOK), SuitcaseResources.CollectButtonText);

                // we don't want to do this more than once since running the save
                // dialog will send this message again, causing an infinite
                // loop and eventual stack over flow.
                Win32.PInvoke.UnhookWindowsHookEx(s_hDialogMessageHook);
                s_hDialogMessageHook = 0;
            }

            // After unhooking, the next-hook call receives a zero handle.
            return Win32.PInvoke.CallNextHookEx(s_hDialogMessageHook, code, wParam, lParam);
        }
        #endregion
        #endregion
    }
}
