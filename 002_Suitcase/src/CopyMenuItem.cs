using System;
using System.ComponentModel;

using Quavavan.CoreServices;

using Suitcase.BaseControls;

namespace Suitcase
{
	/// <summary>
	/// Menu command that broadcasts a Copy command to whatever handles it.
	/// </summary>
	public class CopyMenuItem : BaseToolStripMenuItem
	{
		public CopyMenuItem()
		{
			Tag = EnablementManager.Action.Copy;
			InitializeComponent();
		}

		public override void OnClick(InvokedBy method)
		{
			CommandExectedEventArgs args = new CommandExectedEventArgs(Commands.Copy);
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
		/// Static, so one event instance is shared by every copy menu item and created lazily on
		/// first click.
		/// </summary>
		private static CommandExectedEvent Event;
	}
}
