using System;
using System.ComponentModel;
using System.Windows.Forms;
using Suitcase.Utils;

namespace Suitcase.BaseControls
{
	/// <summary>
	/// Used to control tooltips that appear on toolstrip buttons and menu items
	/// </summary>
	public abstract class BaseToolStripMenuItem : ToolStripMenuItem
	{
		/// <summary>
		/// Passed to the abstract OnClick so the override can tell a shortcut key from a mouse
		/// click.
		/// </summary>
		public enum InvokedBy
		{
			Keyboard,
			Mouse
		}

		#region Enablement & Keyboard Controls

		/// <summary>
		/// define a listener for enablement state changes and a method to invoke when the state changes.
		/// </summary>
		AutoListener<EnablementStateChangedEventArgs> EnablementStateChanged;

		// event target for state changed events
		protected void OnEnablementStateChanged(object sender, EnablementStateChangedEventArgs e)
		{
			// make sure we have a valid value
			EnablementManager.Action? action = this.Tag as EnablementManager.Action?;
			// An item whose Tag holds no Action keeps its current Enabled state.
			if (action != null)
			{
				// now assign a new value that is based on whether or not the current action is valid
				this.Enabled = EnablementManager.Instance.Enable(action.Value);
			}
		}

		/// <summary>
		/// Handles its own shortcut so the enablement rule is checked first. An item with no Action
		/// in Tag always runs. The keyboard path calls only the abstract OnClick, so Click event
		/// subscribers do not run. Returning true stops the key from going any further.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool ret = false;
			if (keyData == this.ShortcutKeys)
			{
				// make sure enablement rules allow this action
				EnablementManager.Action? action = this.Tag as EnablementManager.Action?;
				if (!action.HasValue ||
					EnablementManager.Instance.Enable(action.Value))
				{
					// invoke our override when a key is pressed
					OnClick(InvokedBy.Keyboard);
					ret = true;
				}
			}
			else
			{
				ret = base.ProcessCmdKey(ref msg, keyData);
			}
			return ret;
		}

		/// <summary>
		/// Base runs first, so Click subscribers fire before the override sees the mouse click.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			// invoke our override when we get a mouse click
			OnClick(InvokedBy.Mouse);
		}

		#endregion

		/// <summary>
		/// Method that is overridden to handle click events. Gives the caller
		/// the opportunity to distinguish a key pressed vs. a mouse click.
		/// </summary>
		/// <param name="method"></param>
		public abstract void OnClick(InvokedBy method);

		#region Component Designer
		
		/// <summary>
		/// The listener is held in a field, so it stays reachable as long as the item.
		/// </summary>
		public BaseToolStripMenuItem()
		{
			this.InitializeComponent();

			// create the enable/disable state changed handler
			this.EnablementStateChanged = new AutoListener<EnablementStateChangedEventArgs>(OnEnablementStateChanged);
		}

		public BaseToolStripMenuItem(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			this.InitializeComponent();

			// create the enable/disable state changed handler
			this.EnablementStateChanged = new AutoListener<EnablementStateChangedEventArgs>(OnEnablementStateChanged);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private System.ComponentModel.IContainer components;

		#endregion
	}
}
