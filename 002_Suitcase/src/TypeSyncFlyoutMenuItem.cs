/*
 * Flyout menu item whose drop-down holds a share item and then an unshare item, with their names,
 * resources and enablement tags set in code.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Suitcase
{
	public class TypeSyncFlyoutMenuItem : ToolStripMenuItem
	{
		#region Constructors

		public TypeSyncFlyoutMenuItem()
		{
			InitializeComponent();
		}

		#endregion

		#region Private Methods

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(TypeSyncFlyoutMenuItem));
			this.shareLibraryMenuItem = new global::Suitcase.ShareLibraryMenuItem();
			this.unshareLibraryMenuItem = new global::Suitcase.UnshareLibraryMenuItem();

			// shareLibraryMenuItem
			this.shareLibraryMenuItem.Name = "shareLibraryMenuItem";
			resources.ApplyResources(this.shareLibraryMenuItem, "shareLibraryMenuItem");
			this.shareLibraryMenuItem.Tag = global::Suitcase.EnablementManager.Action.ShareLibrary;

			// unshareLibraryMenuItem
			this.unshareLibraryMenuItem.Name = "unshareLibraryMenuItem";
			resources.ApplyResources(this.unshareLibraryMenuItem, "unshareLibraryMenuItem");
			this.unshareLibraryMenuItem.Tag = global::Suitcase.EnablementManager.Action.UnshareLibrary;

			this.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.shareLibraryMenuItem,
				this.unshareLibraryMenuItem
				});

			resources.ApplyResources(this, "$this");
		}


		private ShareLibraryMenuItem shareLibraryMenuItem = null;
		private UnshareLibraryMenuItem unshareLibraryMenuItem = null;


		#endregion
	}
}
