/*
 * Pastes the clipboard into the window that has Win32 focus, but only if that window is a WinForms
 * TextBox.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Suitcase.BaseControls;

namespace Suitcase
{
    public class PasteMenuItem : BaseToolStripMenuItem
    {
        public PasteMenuItem()
        {
            Tag = EnablementManager.Action.Paste;
            InitializeComponent();
        }
        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            IntPtr hwndFocusedWindow = Win32.PInvoke.GetFocus();
            if (hwndFocusedWindow != (IntPtr)0)
            {
                // FromHandle gives null for a window with no WinForms control, and the as cast
                // turns any non-TextBox into null.
                TextBox textbox = Control.FromHandle(hwndFocusedWindow) as TextBox;
                if (null != textbox)
                {
                    textbox.Paste();
                }
            }
        }
        #region Generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PasteMenuItem));
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
