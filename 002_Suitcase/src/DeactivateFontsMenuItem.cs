using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Quavavan.CoreServices;

using Suitcase.BaseControls;

using Suitcase.Utils;

namespace Suitcase
{
    /// <summary>
    /// Menu command that deactivates everything in the focused selection.
    /// </summary>
    public class DeactivateFontsMenuItem : BaseToolStripMenuItem
	{
		public DeactivateFontsMenuItem()
		{
			Tag = EnablementManager.Action.DeactivateFonts;

			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		public override void OnClick(InvokedBy method)
		{
            List<int> fontContainers = new List<int>();
            List<int> fonts = new List<int>();
            List<int> sets = new List<int>();
            List<int> smartSearchCategories = new List<int>();
            
            // The four lists start empty and are filled by the selection manager. All four are
            // passed on even when some stay empty.
            SelectionManager.Instance.GetFocusedSelection(ref fontContainers,
																	ref fonts,
																	ref sets,
																	ref smartSearchCategories);
            UICoreManager.Instance.DeactivateFonts(fontContainers, fonts, sets, smartSearchCategories);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeactivateFontsMenuItem));
            resources.ApplyResources(this, "$this");
		}
		#endregion
	}
}
