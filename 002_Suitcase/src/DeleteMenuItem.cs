using System.ComponentModel;

using Quavavan.CoreServices;

using Suitcase.BaseControls;

namespace Suitcase
{
	/// <summary>
	/// Menu command that hands deletion of the current selection to the shared UI handler.
	/// </summary>
	public class DeleteMenuItem : BaseToolStripMenuItem
	{
		public DeleteMenuItem()
		{
			Tag = EnablementManager.Action.Delete;

			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		public override void OnClick(InvokedBy method)
		{
			UIEventHandlers.Delete();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeleteMenuItem));
            resources.ApplyResources(this, "$this");
		}
		#endregion
	}
}
