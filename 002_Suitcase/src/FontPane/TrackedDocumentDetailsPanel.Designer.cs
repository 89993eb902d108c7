namespace Suitcase.FontPane
{
    partial class TrackedDocumentDetailsPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackedDocumentDetailsPanel));
            this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.closeButton = new System.Windows.Forms.Button();
            this.buttonToolstrip = new System.Windows.Forms.ToolStrip();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.fontUsageTab = new System.Windows.Forms.ToolStripButton();
            this.documentInfoTab = new System.Windows.Forms.ToolStripButton();
            this.tableLayout.SuspendLayout();
            this.buttonToolstrip.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            this.tableLayout.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayout, "tableLayout");
            this.tableLayout.Controls.Add(this.closeButton, 2, 0);
            this.tableLayout.Controls.Add(this.buttonToolstrip, 1, 0);
            this.tableLayout.Name = "tableLayout";
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeButton.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.Image = global::Suitcase.SuitcaseResources.CloseIcon;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // buttonToolstrip
            // 
            this.buttonToolstrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.buttonToolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.buttonToolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fontUsageTab,
            this.documentInfoTab});
            resources.ApplyResources(this.buttonToolstrip, "buttonToolstrip");
            this.buttonToolstrip.Name = "buttonToolstrip";
            this.buttonToolstrip.Stretch = true;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel.Controls.Add(this.tableLayout, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // fontUsageTab
            // 
            this.fontUsageTab.AutoToolTip = false;
            this.fontUsageTab.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.fontUsageTab, "fontUsageTab");
            this.fontUsageTab.Margin = new System.Windows.Forms.Padding(0);
            this.fontUsageTab.Name = "fontUsageTab";
            this.fontUsageTab.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.fontUsageTab.Tag = Suitcase.DetailsPanelType.DocFontUsage;
            this.fontUsageTab.Click += new System.EventHandler(this.segmentButton_Click);
            // 
            // documentInfoTab
            // 
            this.documentInfoTab.AutoToolTip = false;
            this.documentInfoTab.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.documentInfoTab, "documentInfoTab");
            this.documentInfoTab.Margin = new System.Windows.Forms.Padding(0);
            this.documentInfoTab.Name = "documentInfoTab";
            this.documentInfoTab.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.documentInfoTab.Tag = Suitcase.DetailsPanelType.DocInfo;
            this.documentInfoTab.Click += new System.EventHandler(this.segmentButton_Click);
            // 
            // TrackedDocumentDetailsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "TrackedDocumentDetailsPanel";
            this.tableLayout.ResumeLayout(false);
            this.tableLayout.PerformLayout();
            this.buttonToolstrip.ResumeLayout(false);
            this.buttonToolstrip.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.ToolStrip buttonToolstrip;
        private System.Windows.Forms.ToolStripButton fontUsageTab;
        private System.Windows.Forms.ToolStripButton documentInfoTab;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayout;
    }
}
