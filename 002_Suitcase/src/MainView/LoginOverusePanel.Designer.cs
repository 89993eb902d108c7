namespace Suitcase.MainView
{
    partial class LoginOverusePanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginOverusePanel));
            this.licenseOveruseTitleLabel = new System.Windows.Forms.Label();
            this.buttonTable = new Suitcase.DoubleBufferedTableLayoutPanel();
            this.tryAgainButton = new System.Windows.Forms.Button();
            this.logoutOthersButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.descriptionLabel = new System.Windows.Forms.Label();
            Suitcase.DoubleBufferedTableLayoutPanel mainTable = new Suitcase.DoubleBufferedTableLayoutPanel();
            mainTable.SuspendLayout();
            this.buttonTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTable
            // 
            resources.ApplyResources(mainTable, "mainTable");
            mainTable.Controls.Add(this.licenseOveruseTitleLabel, 1, 1);
            mainTable.Controls.Add(this.buttonTable, 1, 3);
            mainTable.Controls.Add(this.descriptionLabel, 1, 2);
            mainTable.Name = "mainTable";
            // 
            // licenseOveruseTitleLabel
            // 
            resources.ApplyResources(this.licenseOveruseTitleLabel, "licenseOveruseTitleLabel");
            this.licenseOveruseTitleLabel.Name = "licenseOveruseTitleLabel";
            // 
            // buttonTable
            // 
            resources.ApplyResources(this.buttonTable, "buttonTable");
            this.buttonTable.Controls.Add(this.tryAgainButton, 1, 0);
            this.buttonTable.Controls.Add(this.logoutOthersButton, 2, 0);
            this.buttonTable.Controls.Add(this.cancelButton, 3, 0);
            this.buttonTable.Name = "buttonTable";
            // 
            // tryAgainButton
            // 
            resources.ApplyResources(this.tryAgainButton, "tryAgainButton");
            this.tryAgainButton.Name = "tryAgainButton";
            this.tryAgainButton.UseVisualStyleBackColor = true;
            this.tryAgainButton.Click += new System.EventHandler(this.tryAgainButton_Click);
            // 
            // logoutOthersButton
            // 
            resources.ApplyResources(this.logoutOthersButton, "logoutOthersButton");
            this.logoutOthersButton.Name = "logoutOthersButton";
            this.logoutOthersButton.UseVisualStyleBackColor = true;
            this.logoutOthersButton.Click += new System.EventHandler(this.logoutOthersButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // LoginOverusePanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(mainTable);
            this.Name = "LoginOverusePanel";
            mainTable.ResumeLayout(false);
            mainTable.PerformLayout();
            this.buttonTable.ResumeLayout(false);
            this.buttonTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label licenseOveruseTitleLabel;
        private DoubleBufferedTableLayoutPanel buttonTable;
        private System.Windows.Forms.Button tryAgainButton;
        private System.Windows.Forms.Button logoutOthersButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label descriptionLabel;
    }
}
