namespace Suitcase
{
    partial class FinalPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinalPage));
            this.mainTablePanel = new DoubleBufferedTableLayoutPanel();
            this.finishMessageLabel = new System.Windows.Forms.Label();
            this.systemFontsGroupBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.systemFontsCheckBox = new System.Windows.Forms.CheckBox();
            this.systemFontsLabel = new System.Windows.Forms.Label();
            this.mainTablePanel.SuspendLayout();
            this.systemFontsGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTablePanel
            // 
            this.mainTablePanel.Controls.Add(this.finishMessageLabel, 0, 0);
            this.mainTablePanel.Controls.Add(this.systemFontsGroupBox, 0, 1);
            resources.ApplyResources(this.mainTablePanel, "mainTablePanel");
            this.mainTablePanel.Name = "mainTablePanel";
            // 
            // finishMessageLabel
            // 
            resources.ApplyResources(this.finishMessageLabel, "finishMessageLabel");
            this.finishMessageLabel.Name = "finishMessageLabel";
            // 
            // systemFontsGroupBox
            // 
            this.systemFontsGroupBox.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.systemFontsGroupBox, "systemFontsGroupBox");
            this.systemFontsGroupBox.Name = "systemFontsGroupBox";
            this.systemFontsGroupBox.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.systemFontsCheckBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.systemFontsLabel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // systemFontsCheckBox
            // 
            resources.ApplyResources(this.systemFontsCheckBox, "systemFontsCheckBox");
            this.systemFontsCheckBox.Name = "systemFontsCheckBox";
            this.systemFontsCheckBox.UseVisualStyleBackColor = true;
            // 
            // systemFontsLabel
            // 
            resources.ApplyResources(this.systemFontsLabel, "systemFontsLabel");
            this.systemFontsLabel.Name = "systemFontsLabel";
            // 
            // contentsPanel
            // 
            this.contentsPanel.Controls.Add(this.mainTablePanel);
            // 
            // FinalPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "FinalPage";
            this.mainTablePanel.ResumeLayout(false);
            this.systemFontsGroupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label finishMessageLabel;
        private System.Windows.Forms.GroupBox systemFontsGroupBox;
        private System.Windows.Forms.CheckBox systemFontsCheckBox;
        private System.Windows.Forms.Label systemFontsLabel;
        private DoubleBufferedTableLayoutPanel mainTablePanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
