namespace Suitcase.FontPane
{
    partial class FontInfoTrackedDocumentPane
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Quavavan.CoreServices.PersistableListView persistableListView;
        private System.Windows.Forms.ColumnHeader name;
        private System.Windows.Forms.ColumnHeader dateModified;
        private Suitcase.BaseControls.AutoEnabledContextMenu contextMenu;
        private System.Windows.Forms.Label noDocumentsLabel;
        private OpenDocumentMenuItem openDocumentMenuItem;
        private RevealInExplorerMenuItem revealInExplorerMenuItem;
        private DeleteMenuItem deleteMenuItem;
        private CollectForOutputMenuItem collectMenuItem;
        private ShowFontInfoMenuItem showInfoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateDocumentMenuItem;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontInfoTrackedDocumentPane));
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
            persistableListView = new Quavavan.CoreServices.PersistableListView();
            name = new System.Windows.Forms.ColumnHeader();
            dateModified = new System.Windows.Forms.ColumnHeader();
            contextMenu = new Suitcase.BaseControls.AutoEnabledContextMenu(components);
            deleteMenuItem = new DeleteMenuItem();
            openDocumentMenuItem = new OpenDocumentMenuItem();
            revealInExplorerMenuItem = new RevealInExplorerMenuItem();
            collectMenuItem = new CollectForOutputMenuItem();
            updateDocumentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            showInfoMenuItem = new ShowFontInfoMenuItem();
            noDocumentsLabel = new System.Windows.Forms.Label();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            contextMenu.SuspendLayout();
            SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // persistableListView
            // 
            persistableListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            persistableListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            name,
            dateModified});
            persistableListView.ContextMenuStrip = contextMenu;
            resources.ApplyResources(persistableListView, "persistableListView");
            persistableListView.FullRowSelect = true;
            persistableListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            persistableListView.Name = "persistableListView";
            persistableListView.ShowItemToolTips = true;
            persistableListView.UseCompatibleStateImageBehavior = false;
            persistableListView.View = System.Windows.Forms.View.Details;
            persistableListView.DoubleClick += persistableListView_DoubleClick;
            persistableListView.PreviewKeyDown += persistableListView_PreviewKeyDown;
            // 
            // name
            // 
            resources.ApplyResources(name, "name");
            //
            // dateModified
            // 
            resources.ApplyResources(dateModified, "dateModified");
            // 
            // contextMenu
            // 
            contextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
            contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            deleteMenuItem,
            toolStripSeparator1,
            openDocumentMenuItem,
            revealInExplorerMenuItem,
            collectMenuItem,
            updateDocumentMenuItem,
            toolStripSeparator2,
            showInfoMenuItem});
            contextMenu.LibraryID = 0;
            contextMenu.Name = "contextMenuStrip";
            contextMenu.SetID = 0;
            resources.ApplyResources(contextMenu, "contextMenu");
            contextMenu.SmartSearchID = 0;
            contextMenu.Opening += contextMenu_Opening;
            //
            // deleteMenuItem
            // 
            resources.ApplyResources(deleteMenuItem, "deleteMenuItem");
            deleteMenuItem.Name = "deleteMenuItem";
            deleteMenuItem.Tag = EnablementManager.Action.Delete;
            // 
            // openDocumentMenuItem
            // 
            resources.ApplyResources(openDocumentMenuItem, "openDocumentMenuItem");
            openDocumentMenuItem.Name = "openDocumentMenuItem";
            openDocumentMenuItem.Tag = EnablementManager.Action.OpenDocument;
            //
            // revealInExplorerMenuItem
            // 
            resources.ApplyResources(revealInExplorerMenuItem, "revealInExplorerMenuItem");
            revealInExplorerMenuItem.Name = "revealInExplorerMenuItem";
            revealInExplorerMenuItem.Tag = EnablementManager.Action.RevealInExplorer;
            // 
            // collectMenuItem
            // 
            resources.ApplyResources(collectMenuItem, "collectMenuItem");
            collectMenuItem.Name = "collectMenuItem";
            collectMenuItem.Tag = EnablementManager.Action.CollectForOutput;
            //
            // updateDocumentMenuItem
            // 
            updateDocumentMenuItem.Name = "updateDocumentMenuItem";
            resources.ApplyResources(updateDocumentMenuItem, "updateDocumentMenuItem");
            updateDocumentMenuItem.Click += UpdateDocumentMenuItem_Click;
            // 
            // showInfoMenuItem
            // 
            showInfoMenuItem.Name = "showInfoMenuItem";
            resources.ApplyResources(showInfoMenuItem, "showInfoMenuItem");
            showInfoMenuItem.Tag = EnablementManager.Action.ShowInfoPane;
            //
            // noDocumentsLabel
            // 
            resources.ApplyResources(noDocumentsLabel, "noDocumentsLabel");
            noDocumentsLabel.Name = "noDocumentsLabel";
            // 
            // FontInfoTrackedDocumentPane
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(noDocumentsLabel);
            Controls.Add(persistableListView);
            Name = "FontInfoTrackedDocumentPane";
            contextMenu.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
