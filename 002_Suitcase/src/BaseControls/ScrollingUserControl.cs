using Suitcase.FontPane.FontDetails;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.BaseControls
{
	/// <summary>
	/// User control that supports scrolling
	/// </summary>
	public class ScrollingUserControl : DetailsPanelBase
	{
		protected VScrollBar VScrollbar;

		/// <summary>
		/// Constructor for the control
		/// </summary>
		public ScrollingUserControl()
		{
			this.InitializeComponent();

			// ScrollingUserControl's ContainerControl.Select() selects itself if TabStop is not explicitly unset
			this.TabStop = true;
		}

		/// <summary>
		/// While the scrollbar is shown, the wheel event is marked handled so it is not passed on
		/// to the parent window.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (VScrollbar.Visible)
			{
				HandledMouseEventArgs ev = e as HandledMouseEventArgs;
				if (ev != null)
				{
					ev.Handled = true;
				}
			}
		}

        /// <summary>
        /// WM_SETFOCUS is dropped, so the base control never sees focus arriving. All other
        /// messages pass through.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_SETFOCUS    = 0x0007;
            if (m.Msg != WM_SETFOCUS)
            {
                base.WndProc(ref m);
            }
        }

		///
		/// Required for Windows.Forms Class Composition Designer support
		///
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.VScrollbar = new System.Windows.Forms.VScrollBar();
			this.SuspendLayout();
			// 
			// VScrollbar
			// 
			this.VScrollbar.Dock = System.Windows.Forms.DockStyle.Right;
			this.VScrollbar.Location = new System.Drawing.Point(133, 0);
			this.VScrollbar.Name = "VScrollbar";
			this.VScrollbar.Size = new System.Drawing.Size(17, 150);
			this.VScrollbar.TabIndex = 0;
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			// 
			// ScrollingUserControl
			// 
			this.Controls.Add(this.VScrollbar);
			this.Name = "ScrollingUserControl";
			this.ResumeLayout(false);

		}


		#region Component Designer Generated Code
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion
	}
}
