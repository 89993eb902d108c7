namespace Suitcase
{
    partial class FirstLaunchWizard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirstLaunchWizard));
            this.mainTablePanel = new DoubleBufferedTableLayoutPanel();
            this.buttonTable = new DoubleBufferedTableLayoutPanel();
            this.alternateButton = new System.Windows.Forms.Button();
            this.quitButton = new System.Windows.Forms.Button();
            this.continueButton = new System.Windows.Forms.Button();
            this.backButton = new System.Windows.Forms.Button();
            this.mainTablePanel.SuspendLayout();
            this.buttonTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTablePanel
            // 
            this.mainTablePanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTablePanel.BackgroundImage = SuitcaseResources.WizardBackground;
            resources.ApplyResources(this.mainTablePanel, "mainTablePanel");
            this.mainTablePanel.Controls.Add(this.buttonTable, 0, 1);
            this.mainTablePanel.Name = "mainTablePanel";
            // 
            // buttonTable
            // 
            this.buttonTable.Controls.Add(this.alternateButton, 1, 0);
            this.buttonTable.Controls.Add(this.quitButton, 0, 0);
            this.buttonTable.Controls.Add(this.continueButton, 3, 0);
            this.buttonTable.Controls.Add(this.backButton, 2, 0);
            resources.ApplyResources(this.buttonTable, "buttonTable");
            this.buttonTable.Name = "buttonTable";
            // 
            // alternateButton
            // 
            resources.ApplyResources(this.alternateButton, "alternateButton");
            this.alternateButton.Name = "alternateButton";
            this.alternateButton.UseVisualStyleBackColor = true;
            this.alternateButton.Click += new System.EventHandler(this.alternateButton_Click);
            // 
            // quitButton
            // 
            this.quitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.quitButton, "quitButton");
            this.quitButton.Name = "quitButton";
            this.quitButton.UseVisualStyleBackColor = true;
            this.quitButton.Click += new System.EventHandler(this.quitButton_Click);
            // 
            // continueButton
            // 
            resources.ApplyResources(this.continueButton, "continueButton");
            this.continueButton.Name = "continueButton";
            this.continueButton.UseVisualStyleBackColor = true;
            this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
            // 
            // backButton
            // 
            resources.ApplyResources(this.backButton, "backButton");
            this.backButton.Name = "backButton";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // FirstLaunchWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = SuitcaseResources.LoginBackground;
            this.Controls.Add(this.mainTablePanel);
            this.DoubleBuffered = true;
            this.Name = "FirstLaunchWizard";
            this.mainTablePanel.ResumeLayout(false);
            this.buttonTable.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button quitButton;
        private System.Windows.Forms.Button continueButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Button alternateButton;
        private DoubleBufferedTableLayoutPanel mainTablePanel;
        private DoubleBufferedTableLayoutPanel buttonTable;
    }
}
