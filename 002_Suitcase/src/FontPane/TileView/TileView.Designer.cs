namespace Suitcase.FontPane.TileView {
  partial class TileView {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TileView));
      System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.contextMenuStrip = new Suitcase.BaseControls.AutoEnabledContextMenu(this.components);
      this.showFontInfoMenuItem = new Suitcase.ShowFontInfoMenuItem();
      this.activateMenuItem = new Suitcase.ActivateFontsMenuItem();
      this.deactivateMenuItem = new Suitcase.DeactivateFontsMenuItem();
      this.favoriteMenuItem = new Suitcase.FavoriteMenuItem();
      this.openDocumentMenuItem = new Suitcase.OpenDocumentMenuItem();
      this.newSetFromSelectionMenuItem = new Suitcase.NewSetFromSelectionMenuItem();
      this.deleteMenuItem = new Suitcase.DeleteMenuItem();
      this.locateMissingFontMenuItem = new Suitcase.LocateMissingFontMenuItem();
      this.revealInExplorerMenuItem = new Suitcase.RevealInExplorerMenuItem();
      this.updateTrackedDocumentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.editAttributesMenuItem = new Suitcase.EditAttributesMenuItem();
      this.collectMenuItem = new Suitcase.CollectForOutputMenuItem();
      this.hiddenFocusLabel = new System.Windows.Forms.Label();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.contextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStripSeparator3
      // 
      toolStripSeparator3.Name = "toolStripSeparator3";
      resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
      // 
      // toolStripSeparator2
      // 
      toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // contextMenuStrip
      // 
      this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showFontInfoMenuItem,
            toolStripSeparator3,
            this.activateMenuItem,
            this.deactivateMenuItem,
            this.favoriteMenuItem,
            this.toolStripSeparator1,
            this.openDocumentMenuItem,
            this.newSetFromSelectionMenuItem,
            this.deleteMenuItem,
            this.locateMissingFontMenuItem,
            this.revealInExplorerMenuItem,
            this.updateTrackedDocumentMenuItem,
            toolStripSeparator2,
            this.editAttributesMenuItem,
            this.collectMenuItem});
      this.contextMenuStrip.LibraryID = 0;
      this.contextMenuStrip.Name = "contextMenuStrip";
      this.contextMenuStrip.SetID = 0;
      resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
      this.contextMenuStrip.SmartSearchID = 0;
      this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
      // 
      // showFontInfoMenuItem
      // 
      this.showFontInfoMenuItem.Name = "showFontInfoMenuItem";
      resources.ApplyResources(this.showFontInfoMenuItem, "showFontInfoMenuItem");
      this.showFontInfoMenuItem.Tag = Suitcase.EnablementManager.Action.ShowInfoPane;
      // 
      // activateMenuItem
      // 
      this.activateMenuItem.Name = "activateMenuItem";
      resources.ApplyResources(this.activateMenuItem, "activateMenuItem");
      this.activateMenuItem.Tag = Suitcase.EnablementManager.Action.ActivateFonts;
      // 
      // deactivateMenuItem
      // 
      this.deactivateMenuItem.Name = "deactivateMenuItem";
      resources.ApplyResources(this.deactivateMenuItem, "deactivateMenuItem");
      this.deactivateMenuItem.Tag = Suitcase.EnablementManager.Action.DeactivateFonts;
      // 
      // favoriteMenuItem
      // 
      this.favoriteMenuItem.Name = "favoriteMenuItem";
      resources.ApplyResources(this.favoriteMenuItem, "favoriteMenuItem");
      this.favoriteMenuItem.Tag = Suitcase.EnablementManager.Action.Favorite;
      // 
      // openDocumentMenuItem
      // 
      resources.ApplyResources(this.openDocumentMenuItem, "openDocumentMenuItem");
      this.openDocumentMenuItem.Name = "openDocumentMenuItem";
      this.openDocumentMenuItem.Tag = Suitcase.EnablementManager.Action.OpenDocument;
      // 
      // newSetFromSelectionMenuItem
      // 
      this.newSetFromSelectionMenuItem.Name = "newSetFromSelectionMenuItem";
      resources.ApplyResources(this.newSetFromSelectionMenuItem, "newSetFromSelectionMenuItem");
      this.newSetFromSelectionMenuItem.Tag = Suitcase.EnablementManager.Action.NewSetFromSelection;
      // 
      // deleteMenuItem
      // 
      this.deleteMenuItem.Name = "deleteMenuItem";
      resources.ApplyResources(this.deleteMenuItem, "deleteMenuItem");
      this.deleteMenuItem.Tag = Suitcase.EnablementManager.Action.Delete;
      // 
      // locateMissingFontMenuItem
      // 
      this.locateMissingFontMenuItem.Name = "locateMissingFontMenuItem";
      resources.ApplyResources(this.locateMissingFontMenuItem, "locateMissingFontMenuItem");
      this.locateMissingFontMenuItem.Tag = Suitcase.EnablementManager.Action.LocateMissingFont;
      // 
      // revealInExplorerMenuItem
      // 
      this.revealInExplorerMenuItem.Name = "revealInExplorerMenuItem";
      resources.ApplyResources(this.revealInExplorerMenuItem, "revealInExplorerMenuItem");
      this.revealInExplorerMenuItem.Tag = Suitcase.EnablementManager.Action.RevealInExplorer;
      // 
      // updateTrackedDocumentMenuItem
      // 
      this.updateTrackedDocumentMenuItem.Name = "updateTrackedDocumentMenuItem";
      resources.ApplyResources(this.updateTrackedDocumentMenuItem, "updateTrackedDocumentMenuItem");
      this.updateTrackedDocumentMenuItem.Click += new System.EventHandler(this.UpdateTrackedDocumentMenuItem_Click);
      // 
      // editAttributesMenuItem
      // 
      this.editAttributesMenuItem.Name = "editAttributesMenuItem";
      resources.ApplyResources(this.editAttributesMenuItem, "editAttributesMenuItem");
      this.editAttributesMenuItem.Tag = Suitcase.EnablementManager.Action.EditAttributes;
      // 
      // collectMenuItem
      // 
      this.collectMenuItem.Name = "collectMenuItem";
      resources.ApplyResources(this.collectMenuItem, "collectMenuItem");
      this.collectMenuItem.Tag = Suitcase.EnablementManager.Action.CollectForOutput;
      // 
      // hiddenFocusLabel
      // 
      resources.ApplyResources(this.hiddenFocusLabel, "hiddenFocusLabel");
      this.hiddenFocusLabel.Name = "hiddenFocusLabel";
      // 
      // TileView
      // 
      this.AllowDrop = true;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ContextMenuStrip = this.contextMenuStrip;
      this.Controls.Add(this.hiddenFocusLabel);
      this.Name = "TileView";
      this.Controls.SetChildIndex(this.VScrollbar, 0);
      this.Controls.SetChildIndex(this.hiddenFocusLabel, 0);
      this.contextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

		private Suitcase.BaseControls.AutoEnabledContextMenu contextMenuStrip;
		private ActivateFontsMenuItem activateMenuItem;
    private DeactivateFontsMenuItem deactivateMenuItem;
    private FavoriteMenuItem favoriteMenuItem;
    private DeleteMenuItem deleteMenuItem;
    private NewSetFromSelectionMenuItem newSetFromSelectionMenuItem;
    private CollectForOutputMenuItem collectMenuItem;
    private ShowFontInfoMenuItem showFontInfoMenuItem;
    private System.Windows.Forms.Label hiddenFocusLabel;
    private System.Windows.Forms.ToolTip toolTip;
    private LocateMissingFontMenuItem locateMissingFontMenuItem;
    private EditAttributesMenuItem editAttributesMenuItem;
    private OpenDocumentMenuItem openDocumentMenuItem;
    private RevealInExplorerMenuItem revealInExplorerMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem updateTrackedDocumentMenuItem;
  }

}
