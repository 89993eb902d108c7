namespace Suitcase.FontPane
{
    partial class FontDetailsPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontDetailsPanel));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.closeButton = new System.Windows.Forms.Button();
            this.buttonToolstrip = new System.Windows.Forms.ToolStrip();
            this.info = new System.Windows.Forms.ToolStripButton();
            this.preview = new System.Windows.Forms.ToolStripButton();
            this.quickMatch = new System.Windows.Forms.ToolStripButton();
            this.glyphs = new System.Windows.Forms.ToolStripButton();
            this.documentTracking = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.buttonToolstrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.closeButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonToolstrip, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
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
            this.info,
            this.preview,
            this.quickMatch,
            this.glyphs,
            this.documentTracking});
            resources.ApplyResources(this.buttonToolstrip, "buttonToolstrip");
            this.buttonToolstrip.Name = "buttonToolstrip";
            this.buttonToolstrip.Stretch = true;
            // 
            // info
            // 
            this.info.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.info, "info");
            this.info.Margin = new System.Windows.Forms.Padding(0);
            this.info.Name = "info";
            this.info.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.info.Click += new System.EventHandler(this.segmentButton_Click);
            // 
            // preview
            // 
            this.preview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.preview, "preview");
            this.preview.Margin = new System.Windows.Forms.Padding(0);
            this.preview.Name = "preview";
            this.preview.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.preview.Click += new System.EventHandler(this.segmentButton_Click);
            // 
            // quickMatch
            // 
            this.quickMatch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.quickMatch, "quickMatch");
            this.quickMatch.Margin = new System.Windows.Forms.Padding(0);
            this.quickMatch.Name = "quickMatch";
            this.quickMatch.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.quickMatch.Click += new System.EventHandler(this.segmentButton_Click);
            // 
            // glyphs
            // 
            this.glyphs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.glyphs, "glyphs");
            this.glyphs.Margin = new System.Windows.Forms.Padding(0);
            this.glyphs.Name = "glyphs";
            this.glyphs.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.glyphs.Click += new System.EventHandler(this.segmentButton_Click);
            // 
            // documentTracking
            // 
            this.documentTracking.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.documentTracking, "documentTracking");
            this.documentTracking.Margin = new System.Windows.Forms.Padding(0);
            this.documentTracking.Name = "documentTracking";
            this.documentTracking.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this.documentTracking.Click += new System.EventHandler(this.segmentButton_Click);
            // 
            // FontDetailsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "FontDetailsPanel";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.buttonToolstrip.ResumeLayout(false);
            this.buttonToolstrip.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripButton info;
        private System.Windows.Forms.ToolStripButton preview;
        private System.Windows.Forms.ToolStripButton quickMatch;
        private System.Windows.Forms.ToolStripButton glyphs;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.ToolStrip buttonToolstrip;
        private System.Windows.Forms.ToolStripButton documentTracking;
    }
}
