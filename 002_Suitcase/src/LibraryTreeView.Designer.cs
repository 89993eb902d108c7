using System.Runtime.CompilerServices;

namespace Suitcase {
	partial class LibraryTreeView {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.contextMenu = new Suitcase.BaseControls.AutoEnabledContextMenu(this.components);
			this.activateFontsMenuItem = new Suitcase.ActivateFontsMenuItem();
			this.deactivateFontsMenuItem = new Suitcase.DeactivateFontsMenuItem();
			this.copyMenuItem = new Suitcase.CopyMenuItem();
			this.pasteMenuItem = new Suitcase.PasteMenuItem();
			this.deleteMenuItem = new Suitcase.DeleteMenuItem();
			this.createSetMenuItem = new Suitcase.CreateSetMenuItem();
			this.createAppSetMenuItem = new Suitcase.CreateAppSetMenuItem();
			this.editSmartSearch = new Suitcase.ShowSmartSearchMenuItem();
			this.addFontsMenuItem = new Suitcase.AddFontsMenuItem();
			this.editAttributesMenuItem = new Suitcase.EditAttributesMenuItem();
			this.collectMenuItem = new Suitcase.CollectForOutputMenuItem();
			System.Windows.Forms.ToolStripSeparator sep3 = new System.Windows.Forms.ToolStripSeparator();
			System.Windows.Forms.ToolStripSeparator sep0 = new System.Windows.Forms.ToolStripSeparator();
			System.Windows.Forms.ToolStripSeparator sep2 = new System.Windows.Forms.ToolStripSeparator();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// sep3
			// 
			sep3.Name = "sep3";
			sep3.Size = new System.Drawing.Size(250, 6);
			// 
			// sep0
			// 
			sep0.Name = "sep0";
			sep0.Size = new System.Drawing.Size(250, 6);
			// 
			// sep2
			// 
			sep2.Name = "sep2";
			sep2.Size = new System.Drawing.Size(250, 6);
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.activateFontsMenuItem,
            this.deactivateFontsMenuItem,
            sep0,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.deleteMenuItem,
            sep2,
            this.createSetMenuItem,
            this.createAppSetMenuItem,
            sep3,
            this.addFontsMenuItem,
            this.editAttributesMenuItem,
            this.editSmartSearch,
            this.collectMenuItem});
			this.contextMenu.LibraryID = 0;
			this.contextMenu.Name = "contextMenuStrip1";
			this.contextMenu.SetID = 0;
			this.contextMenu.Size = new System.Drawing.Size(254, 298);
			this.contextMenu.SmartSearchID = 0;
			this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
			// 
			// LibraryTreeView
			// 
			this.AllowDrop = true;
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private Suitcase.BaseControls.AutoEnabledContextMenu contextMenu;
		private Suitcase.ActivateFontsMenuItem activateFontsMenuItem;
		private Suitcase.DeactivateFontsMenuItem deactivateFontsMenuItem;
		private Suitcase.AddFontsMenuItem addFontsMenuItem;
		private Suitcase.DeleteMenuItem deleteMenuItem;
		private Suitcase.CopyMenuItem copyMenuItem;
		private Suitcase.PasteMenuItem pasteMenuItem;
		private Suitcase.CollectForOutputMenuItem collectMenuItem;
		private Suitcase.CreateSetMenuItem createSetMenuItem;
		private Suitcase.CreateAppSetMenuItem createAppSetMenuItem;
		private Suitcase.EditAttributesMenuItem editAttributesMenuItem;
		private Suitcase.ShowSmartSearchMenuItem editSmartSearch;
	}
}
