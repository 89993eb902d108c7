/*
 * Menu item whose click asks the UI core manager to unshare the first selected library, and does
 * nothing when no library is selected.
 */
using Suitcase.BaseControls;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Suitcase
{
	public class UnshareLibraryMenuItem : BaseToolStripMenuItem
	{
		#region Constructors

		public UnshareLibraryMenuItem()
		{
			// Sets the tag to the unshare-library enablement action before the resources are
			// applied.
			Tag = EnablementManager.Action.UnshareLibrary;

			InitializeComponent();
		}

		#endregion

		#region Overrides

		public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
		{
			// Only the first selected library is used, even when several are selected.
			var data = SelectionManager.Instance.SelectedLibraries.FirstOrDefault();
			if (data != null)
			{
				UICoreManager.Instance.UnshareLibrary(data.ID);
			}
		}

		#endregion

		#region Private Methods

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(UnshareLibraryMenuItem));
			resources.ApplyResources(this, "$this");
		}

		#endregion
	}

}
