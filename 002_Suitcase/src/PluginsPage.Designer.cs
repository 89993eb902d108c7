namespace Suitcase
{
    partial class PluginsPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginsPage));
            this.mainTablePanel = new DoubleBufferedTableLayoutPanel();
            this.pluginDescriptionLabel = new System.Windows.Forms.Label();
            this.pluginsListBox = new System.Windows.Forms.ListBox();
            this.notesLabel = new System.Windows.Forms.Label();
            this.mainTablePanel.SuspendLayout();
            this.contentsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTablePanel
            // 
            this.mainTablePanel.Controls.Add(this.pluginDescriptionLabel, 0, 0);
            this.mainTablePanel.Controls.Add(this.pluginsListBox, 0, 1);
            this.mainTablePanel.Controls.Add(this.notesLabel, 0, 2);
            resources.ApplyResources(this.mainTablePanel, "mainTablePanel");
            this.mainTablePanel.Name = "mainTablePanel";
            // 
            // pluginDescriptionLabel
            // 
            resources.ApplyResources(this.pluginDescriptionLabel, "pluginDescriptionLabel");
            this.pluginDescriptionLabel.Name = "pluginDescriptionLabel";
            // 
            // pluginsListBox
            // 
            this.pluginsListBox.BackColor = System.Drawing.Color.White;
            this.pluginsListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.pluginsListBox, "pluginsListBox");
            this.pluginsListBox.FormattingEnabled = true;
            this.pluginsListBox.Name = "pluginsListBox";
            this.pluginsListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.pluginsListBox.Sorted = true;
            // 
            // notesLabel
            // 
            resources.ApplyResources(this.notesLabel, "notesLabel");
            this.notesLabel.Name = "notesLabel";
            // 
            // contentsPanel
            // 
            this.contentsPanel.Controls.Add(this.mainTablePanel);
            // 
            // PluginsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "PluginsPage";
            this.mainTablePanel.ResumeLayout(false);
            this.contentsPanel.ResumeLayout(true);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label pluginDescriptionLabel;
        private System.Windows.Forms.ListBox pluginsListBox;
        private System.Windows.Forms.Label notesLabel;
        private DoubleBufferedTableLayoutPanel mainTablePanel;
    }
}
