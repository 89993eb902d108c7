using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Suitcase.BaseControls;
using Suitcase.Utils;

namespace Suitcase
{
	/// <summary>
	/// Menu command that activates the selected fonts.
	/// </summary>
	public class ActivateFontsMenuItem : BaseToolStripMenuItem
	{
		public ActivateFontsMenuItem()
		{
			Tag = EnablementManager.Action.ActivateFonts;
			
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		public override void OnClick(InvokedBy method)
		{
			// A click from the menu always activates non-permanently. Other sources let the
			// keyboard state choose permanent activation.
			if (method == InvokedBy.Mouse)
				MenuAndToolbarUtils.ActivateFonts(false);
			else
				MenuAndToolbarUtils.ActivateFonts(KeyboardUtils.ShouldActivatePermanently());
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivateFontsMenuItem));
            resources.ApplyResources(this, "$this");
		}
		#endregion
	}
}
