/*
 * Base user control for font detail panels. Subclasses pass key codes from their key handlers to
 * HandleNavigationKeys, which sets the virtual KeyHandled flag for navigation keys and Ctrl+A. The
 * designer's components container is released on dispose.
 */
using System.Windows.Forms;

namespace Suitcase.FontPane.FontDetails
{
	public class DetailsPanelBase : System.Windows.Forms.UserControl
	{
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;


		public DetailsPanelBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sets KeyHandled for arrow, Delete, Home, End and paging keys and for Ctrl+A. It never
		/// sets the flag back to false, so an earlier true value stays.
		/// </summary>
		protected void HandleNavigationKeys(Keys key)
		{
			switch (key)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Delete:
				case Keys.Home:
				case Keys.End:
				case Keys.PageDown:
				case Keys.PageUp:
				case Keys.A | Keys.Control:
					{
						KeyHandled = true;
						break;
					}
				// A bare A key code counts only when Control is the only modifier held at that
				// moment, read from the static ModifierKeys.
				case Keys.A:
					{
						if (ModifierKeys == Keys.Control)
						{
							KeyHandled = true;
						}
						break;
					}
			}
		}

		public virtual bool KeyHandled
		{
			get; set;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailsPanelBase));
			this.SuspendLayout();
			// 
			// DetailsPanelBase
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "DetailsPanelBase";
			this.ResumeLayout(false);

		}
		#endregion
		#region Win32
		#region Override methods
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion Override methods
		#endregion Win32
	}
}
