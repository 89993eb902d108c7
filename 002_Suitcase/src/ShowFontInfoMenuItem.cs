/*
 * Toggles the info pane. A click first raises a query event asking whether the pane is showing,
 * then raises a show event with the opposite value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Suitcase.BaseControls;


namespace Suitcase
{
	public class ShowFontInfoMenuItem : BaseToolStripMenuItem
	{
		/// <summary>
		/// Both events are created for each instance at construction, not lazily.
		/// </summary>
		private ShowInfoPanelEvent ShowFontInfoEvent = new ShowInfoPanelEvent();
		private GetIsInfoPaneVisibleEvent GetIsFontInfoPaneVisibleEvent = new GetIsInfoPaneVisibleEvent();

		public ShowFontInfoMenuItem()
		{
			Tag = EnablementManager.Action.ShowInfoPane;
			InitializeComponent();
		}

		public override void OnClick(InvokedBy method)
		{
			// A visible pane gives false, which hides it; a hidden pane gives true, which shows
			// it.
			ShowInfoPanelEventArgs args = new ShowInfoPanelEventArgs(!GetIsInfoPaneVisible());
			ShowFontInfoEvent.OnEvent(this, args);
		}

		private bool GetIsInfoPaneVisible()
		{
			GetIsInfoPaneVisibleEventArgs args = new GetIsInfoPaneVisibleEventArgs();
			GetIsFontInfoPaneVisibleEvent.OnEvent(this, args);
			// Read after OnEvent returns, so this relies on a handler having set IsShowing on the
			// args.
			return args.IsShowing;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ShowFontInfoMenuItem));
            resources.ApplyResources(this, "$this");
		}
		#endregion
	}
}
