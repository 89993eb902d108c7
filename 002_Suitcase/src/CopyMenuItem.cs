/*
 * Handles the Copy command. A focused text box copies its own selection; otherwise a Copy command
 * is broadcast through one static event that is created on first use.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quavavan.CoreServices;

using Suitcase.BaseControls;

namespace Suitcase
{
	public class CopyMenuItem : BaseToolStripMenuItem
	{
		public CopyMenuItem()
		{
			Tag = EnablementManager.Action.Copy;
			InitializeComponent();
		}

		public override void OnClick(InvokedBy method)
		{
			// A focused text box copies its own selected text, as Paste pastes into it.
			TextBoxBase textbox = Control.FromHandle(Win32.PInvoke.GetFocus()) as TextBoxBase;
			if (textbox != null)
			{
				textbox.Copy();
				return;
			}
			CommandExectedEventArgs args = new CommandExectedEventArgs(Commands.Copy);
			// Event starts out null, so Init has to run before OnEvent is called.
			Init();
			Event.OnEvent(this, args);
		}

		private void Init()
		{
			if (Event == null)
			{
				Event = new CommandExectedEvent();
			}
		}
		
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CopyMenuItem));

			Name = "copyMenuItem";
			resources.ApplyResources(this, "$this");
		}

		/// <summary>
		/// Static, so every CopyMenuItem shares this one event.
		/// </summary>
		private static CommandExectedEvent Event;
	}
}
