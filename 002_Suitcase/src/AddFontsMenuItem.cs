#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Quavavan.CoreServices;

using Suitcase.BaseControls;


#endregion

namespace Suitcase
{
	/// <summary>
	/// Derives from ToolStripMenuItem directly, so it handles the standard click instead of the
	/// invocation-method overload.
	/// </summary>
	public class AddFontsMenuItem : ToolStripMenuItem
	{
		private GetSelectedFontContainersEvent GetSelectedFontContainersEvent;

		public AddFontsMenuItem()
		{
			Tag = EnablementManager.Action.AddFonts;
			
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		protected override void OnClick(EventArgs e)
		{
			// The main frame handle is the dialog's owner window.
			AddFontsDialog afd = new AddFontsDialog(Suitcase.Program.TheMainFrame.Handle);
			
			base.OnClick(e);

			Init();
						
			if (afd.Show() == DialogResult.OK)
			{
				var libs = SelectionManager.Instance.SelectedLibraries;
                var sets = SelectionManager.Instance.SelectedSets;
				var paths = afd.SelectedPaths;
				
				// determine if add is in a context menu or a menu
				// - if it's context menu, use those vars
				// - else, get them from the Selection Manager
				AutoEnabledContextMenu contextMenu = this.Parent as AutoEnabledContextMenu;
				
				List<int> containers = new List<int>();
				List<int> setIDs = new List<int>();
				// A context menu's own target takes priority over the global selection. A library
				// ID comes before a set ID.
				if (contextMenu != null)
				{
					if (contextMenu.LibraryID != 0)
					{
						containers.Add(contextMenu.LibraryID);
					}
					else if (contextMenu.SetID != 0)
					{
						setIDs.Add(contextMenu.SetID);
					}
					else if (contextMenu.SmartSearchID == 0)
					{
						// should never get here, but just in case, error out
						return;
					}
				}
				
				// The selection fallback also covers a smart search context menu, which names no
				// library or set. Only items that allow adding fonts are used.
				if (containers.Count == 0 && setIDs.Count == 0)
				{
					containers = libs.Where(l => l.CanAddFonts).Select(l => l.ID).ToList();
					setIDs = sets.Where(s => s.CanAddFonts).Select(s => s.ID).ToList();
				}
								
				UICoreManager.Instance.AddFonts(paths,
												containers,
												setIDs,
												false);
			}
		}
				
		private void Init()
		{
			if (GetSelectedFontContainersEvent == null)
			{
				GetSelectedFontContainersEvent = new GetSelectedFontContainersEvent();
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddFontsMenuItem));
            resources.ApplyResources(this, "$this");
		}
		#endregion
	}
}
