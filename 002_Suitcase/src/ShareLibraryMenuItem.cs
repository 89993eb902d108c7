/*
 * Menu item that shares the first selected library. On a click it subscribes to the
 * move-in-place-fonts prompt event and then requests a share without moving in-place fonts. When
 * the prompt event is handled and the user confirms, it requests the share again with the move
 * flag set.
 */
using Suitcase.BaseControls;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Suitcase
{
	public class ShareLibraryMenuItem : BaseToolStripMenuItem
	{
		#region Private Fields

		AutoListener<PromptMoveInPlaceFontsEventArgs> MoveInPlaceFontsPromptListener = null;

		#endregion


		#region Constructors

		public ShareLibraryMenuItem()
		{
			Tag = EnablementManager.Action.ShareLibrary;

			InitializeComponent();
		}

		#endregion

		#region Overrides

		public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
		{
			// The listener is created once, on the first click, and kept in the field, so repeated
			// clicks do not add more handlers.
			if (MoveInPlaceFontsPromptListener == null)
			{
				MoveInPlaceFontsPromptListener = new AutoListener<PromptMoveInPlaceFontsEventArgs>(OnPromptMoveInPlaceFonts);
			}

			ShareLibrary(false);
		}

		#endregion

		#region Private Methods

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(ShareLibraryMenuItem));
			resources.ApplyResources(this, "$this");
		}

		private void ShareLibrary(bool moveInPlaceFonts)
		{
			var data = SelectionManager.Instance.SelectedLibraries.FirstOrDefault();
			// When no library is selected, nothing is requested.
			if (data != null)
			{
				UICoreManager.Instance.ShareLibrary(data.ID, moveInPlaceFonts);
			}
		}

		private void OnPromptMoveInPlaceFonts(object sender, PromptMoveInPlaceFontsEventArgs args)
		{
			var loadID = args.Data.ID;

			// confirm with user to move InPlaceFonts
			if (SuppressibleConfirmationDialog.ConfirmMoveInPlaceFonts())
			{
				ShareLibrary(true);
			}
		}

		#endregion
	}

}
