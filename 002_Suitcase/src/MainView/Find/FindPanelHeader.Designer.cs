namespace Suitcase.MainView.Find
{
    partial class FindPanelHeader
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindPanelHeader));
            this.searchInHeaderLabel = new System.Windows.Forms.Label();
            this.findHeaderLabel = new System.Windows.Forms.Label();
            this.headerTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.saveButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.mainTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.libraryDropList = new Suitcase.BaseControls.SuitcaseComboBox();
            this.headerTableLayout.SuspendLayout();
            this.mainTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // searchInHeaderLabel
            // 
            resources.ApplyResources(this.searchInHeaderLabel, "searchInHeaderLabel");
            this.searchInHeaderLabel.Name = "searchInHeaderLabel";
            // 
            // findHeaderLabel
            // 
            this.findHeaderLabel.AutoEllipsis = true;
            resources.ApplyResources(this.findHeaderLabel, "findHeaderLabel");
            this.findHeaderLabel.BackColor = System.Drawing.SystemColors.Control;
            this.findHeaderLabel.Name = "findHeaderLabel";
            // 
            // headerTableLayout
            // 
            resources.ApplyResources(this.headerTableLayout, "headerTableLayout");
            this.headerTableLayout.Controls.Add(this.findHeaderLabel, 0, 0);
            this.headerTableLayout.Controls.Add(this.saveButton, 4, 0);
            this.headerTableLayout.Controls.Add(this.closeButton, 5, 0);
            this.headerTableLayout.Controls.Add(this.searchInHeaderLabel, 2, 0);
            this.headerTableLayout.Controls.Add(this.libraryDropList, 3, 0);
            this.headerTableLayout.Name = "headerTableLayout";
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.saveButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.saveButton.Image = SuitcaseResources.FindSaveDark;
            this.saveButton.Name = "saveButton";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightGray;
            this.closeButton.Image = SuitcaseResources.CloseIconDark;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // mainTableLayout
            // 
            resources.ApplyResources(this.mainTableLayout, "mainTableLayout");
            this.mainTableLayout.Controls.Add(this.headerTableLayout, 0, 0);
            this.mainTableLayout.Name = "mainTableLayout";
            // 
            // libraryDropList
            // 
            this.libraryDropList.DisplayMember = "Name";
            resources.ApplyResources(this.libraryDropList, "libraryDropList");
            this.libraryDropList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.libraryDropList.DropDownHeight = 140;
            this.libraryDropList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.libraryDropList.DropDownWidth = 220;
            this.libraryDropList.FormattingEnabled = true;
            this.libraryDropList.Name = "libraryDropList";
            this.libraryDropList.SelectedIndexChanged += new System.EventHandler(this.libraryDropList_SelectedIndexChanged);
            // 
            // FindPanelHeader
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "FindPanelHeader";
            this.headerTableLayout.ResumeLayout(false);
            this.headerTableLayout.PerformLayout();
            this.mainTableLayout.ResumeLayout(false);
            this.mainTableLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel headerTableLayout;
        private Suitcase.BaseControls.SuitcaseComboBox libraryDropList;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.TableLayoutPanel mainTableLayout;
        private System.Windows.Forms.Label findHeaderLabel;
        private System.Windows.Forms.Label searchInHeaderLabel;
    }
}
