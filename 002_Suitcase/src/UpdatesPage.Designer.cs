namespace Suitcase
{
    partial class UpdatesPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdatesPage));
            this.mainTablePanel = new DoubleBufferedTableLayoutPanel();
            this.updateButton = new System.Windows.Forms.Button();
            this.updateMessageLabel = new System.Windows.Forms.Label();
            this.checkForUpdatesCheckBox = new System.Windows.Forms.CheckBox();
            this.mainTablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTablePanel
            // 
            this.mainTablePanel.Controls.Add(this.updateButton, 0, 1);
            this.mainTablePanel.Controls.Add(this.updateMessageLabel, 0, 0);
            this.mainTablePanel.Controls.Add(this.checkForUpdatesCheckBox, 0, 2);
            resources.ApplyResources(this.mainTablePanel, "mainTablePanel");
            this.mainTablePanel.Name = "mainTablePanel";
            // 
            // updateButton
            // 
            resources.ApplyResources(this.updateButton, "updateButton");
            this.updateButton.Name = "updateButton";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // updateMessageLabel
            // 
            resources.ApplyResources(this.updateMessageLabel, "updateMessageLabel");
            this.updateMessageLabel.Name = "updateMessageLabel";
            // 
            // checkForUpdatesCheckBox
            // 
            resources.ApplyResources(this.checkForUpdatesCheckBox, "checkForUpdatesCheckBox");
            this.checkForUpdatesCheckBox.Checked = true;
            this.checkForUpdatesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkForUpdatesCheckBox.Name = "checkForUpdatesCheckBox";
            this.checkForUpdatesCheckBox.UseVisualStyleBackColor = true;
            this.checkForUpdatesCheckBox.CheckedChanged += new System.EventHandler(this.checkForUpdatesCheckBox_CheckedChanged);
            // 
            // UpdatesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "UpdatesPage";
            this.mainTablePanel.ResumeLayout(false);
            this.mainTablePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label updateMessageLabel;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.CheckBox checkForUpdatesCheckBox;
        private DoubleBufferedTableLayoutPanel mainTablePanel;
    }
}
