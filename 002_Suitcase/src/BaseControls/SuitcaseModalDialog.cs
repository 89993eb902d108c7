/*
 * A form that, when shown with Show(Form), centres itself over its parent and disables the parent
 * until it closes. On closing it re-enables the parent and brings it to the foreground by briefly
 * setting TopMost.
 */
using System;
using System.Windows.Forms;

namespace Suitcase.BaseControls
{
    public class SuitcaseModalDialog : Form
    {
        Form parent;

        public void Show(Form parent)
        {
            this.parent = parent;
            StartPosition = FormStartPosition.Manual;
            Left = parent.Left + parent.Width / 2 - Width / 2;
            Top = parent.Top + parent.Height / 2 - Height / 2;
            base.Show(parent);
            parent.Enabled = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (parent != null)
            {
                parent.Enabled = true;
                parent.TopMost = true;
                Win32.PInvoke.SetForegroundWindow(parent.Handle);
                parent.TopMost = false;
                parent = null;
            }
        }
    }
}
