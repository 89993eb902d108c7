namespace Suitcase.MainView.Find
{
    partial class FindPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindPanel));
            this.mainTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.criteriaTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.criteriaDropList = new System.Windows.Forms.ComboBox();
            this.findRowsTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.findPanelHeader = new Suitcase.MainView.Find.FindPanelHeader();
            System.Windows.Forms.Label findCriteriaLabel = new System.Windows.Forms.Label();
            this.mainTableLayout.SuspendLayout();
            this.criteriaTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // findCriteriaLabel
            // 
            resources.ApplyResources(findCriteriaLabel, "findCriteriaLabel");
            findCriteriaLabel.Name = "findCriteriaLabel";
            // 
            // mainTableLayout
            // 
            resources.ApplyResources(this.mainTableLayout, "mainTableLayout");
            this.mainTableLayout.Controls.Add(this.findPanelHeader, 0, 0);
            this.mainTableLayout.Controls.Add(this.criteriaTableLayout, 0, 1);
            this.mainTableLayout.Controls.Add(this.findRowsTableLayout, 0, 2);
            this.mainTableLayout.Name = "mainTableLayout";
            // 
            // criteriaTableLayout
            // 
            resources.ApplyResources(this.criteriaTableLayout, "criteriaTableLayout");
            this.criteriaTableLayout.Controls.Add(findCriteriaLabel, 0, 0);
            this.criteriaTableLayout.Controls.Add(this.label2, 2, 0);
            this.criteriaTableLayout.Controls.Add(this.criteriaDropList, 1, 0);
            this.criteriaTableLayout.Name = "criteriaTableLayout";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // criteriaDropList
            // 
            this.criteriaDropList.DisplayMember = "Name";
            this.criteriaDropList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.criteriaDropList.FormattingEnabled = true;
            resources.ApplyResources(this.criteriaDropList, "criteriaDropList");
            this.criteriaDropList.Name = "criteriaDropList";
            this.criteriaDropList.SelectedIndexChanged += new System.EventHandler(this.criteriaDropList_SelectedIndexChanged);
            // 
            // findRowsTableLayout
            // 
            resources.ApplyResources(this.findRowsTableLayout, "findRowsTableLayout");
            this.findRowsTableLayout.Name = "findRowsTableLayout";
            // 
            // findPanelHeader
            // 
            this.findPanelHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(186)))), ((int)(((byte)(186)))));
            resources.ApplyResources(this.findPanelHeader, "findPanelHeader");
            this.findPanelHeader.Name = "findPanelHeader";
            // 
            // FindPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "FindPanel";
            this.mainTableLayout.ResumeLayout(false);
            this.criteriaTableLayout.ResumeLayout(false);
            this.criteriaTableLayout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayout;
        private System.Windows.Forms.TableLayoutPanel criteriaTableLayout;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox criteriaDropList;
        private System.Windows.Forms.TableLayoutPanel findRowsTableLayout;
        private Suitcase.MainView.Find.FindPanelHeader findPanelHeader;


    }
}
