#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quavavan.CoreServices;

using Suitcase.BaseControls;

using Suitcase.Utils;

#endregion

namespace Suitcase
{
	/// <summary>
	/// Menu command that creates a plain set in whatever view currently has focus.
	/// </summary>
	public class CreateSetMenuItem : BaseToolStripMenuItem
	{
		private GetFocusedControlEvent GetFocusedControlEvent;

		public CreateSetMenuItem()
		{
			Tag = EnablementManager.Action.CreateSet;
			
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		public override void OnClick(InvokedBy method)
		{
			// Checked again on click because the item can be invoked while its enabled state is
			// stale.
			if (EnablementManager.Instance.Enable(EnablementManager.Action.CreateSet))
			{
				if (GetFocusedControlEvent == null)
				{
					GetFocusedControlEvent = new GetFocusedControlEvent();
				}
				GetFocusedControlEventArgs lGetFocusedControlArgs = new GetFocusedControlEventArgs();
				GetFocusedControlEvent.OnEvent(this, lGetFocusedControlArgs);

				// The focused control decides where the new set is created.
				MenuAndToolbarUtils.CreateSet(lGetFocusedControlArgs.FocusedControl);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateSetMenuItem));
            resources.ApplyResources(this, "$this");
		}
		#endregion
	}
}
