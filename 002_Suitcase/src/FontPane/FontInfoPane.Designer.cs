namespace Suitcase.FontPane {
    partial class FontInfoPane {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.commentTextBox = new Suitcase.BaseControls.MultilineTextBox();
            this.fontInfoLabel = new System.Windows.Forms.Label();
            this.languagesLabel = new System.Windows.Forms.Label();
            this.commentLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.infoTextBox = new Suitcase.BaseControls.MultilineTextBox();
            this.languagesTreeView = new System.Windows.Forms.TreeView();
            Suitcase.BaseControls.FocusablePanel focusablePanel1 = new Suitcase.BaseControls.FocusablePanel();
            focusablePanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // focusablePanelComments
            // 
            focusablePanel1.BackColor = System.Drawing.Color.Transparent;
            focusablePanel1.BorderColor = System.Drawing.SystemColors.Window;
            focusablePanel1.BorderWidth = -2;
            focusablePanel1.Controls.Add(this.commentTextBox);
            focusablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            focusablePanel1.FocusBorderColor = System.Drawing.SystemColors.ActiveBorder;
            focusablePanel1.Location = new System.Drawing.Point(474, 241);
            focusablePanel1.Margin = new System.Windows.Forms.Padding(0);
            focusablePanel1.Name = "focusablePanelComments";
            focusablePanel1.Padding = new System.Windows.Forms.Padding(6);
            focusablePanel1.Size = new System.Drawing.Size(470, 157);
            focusablePanel1.TabIndex = 6;
            // 
            // commentTextBox
            // 
            this.commentTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.commentTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.commentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commentTextBox.Location = new System.Drawing.Point(6, 6);
            this.commentTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.commentTextBox.Multiline = true;
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Size = new System.Drawing.Size(458, 145);
            this.commentTextBox.TabIndex = 0;
            this.commentTextBox.TextChanged += new System.EventHandler(this.commentTextBox_TextChanged);
            this.commentTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.commentTextBox_PreviewKeyDown);
            // 
            // fontInfoLabel
            // 
            this.fontInfoLabel.AutoSize = true;
            this.fontInfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fontInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fontInfoLabel.Location = new System.Drawing.Point(4, 4);
            this.fontInfoLabel.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.fontInfoLabel.Name = "fontInfoLabel";
            this.fontInfoLabel.Size = new System.Drawing.Size(460, 40);
            this.fontInfoLabel.TabIndex = 5;
            this.fontInfoLabel.Text = "Font Information:";
            this.fontInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // languagesLabel
            // 
            this.languagesLabel.AutoSize = true;
            this.languagesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.languagesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.languagesLabel.Location = new System.Drawing.Point(474, 4);
            this.languagesLabel.Margin = new System.Windows.Forms.Padding(0);
            this.languagesLabel.Name = "languagesLabel";
            this.languagesLabel.Size = new System.Drawing.Size(470, 40);
            this.languagesLabel.TabIndex = 3;
            this.languagesLabel.Text = "Supported Languages:";
            this.languagesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // commentLabel
            // 
            this.commentLabel.AutoSize = true;
            this.commentLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commentLabel.Location = new System.Drawing.Point(474, 207);
            this.commentLabel.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(470, 34);
            this.commentLabel.TabIndex = 2;
            this.commentLabel.Text = "Comments:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.commentLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.languagesLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.fontInfoLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(focusablePanel1, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.infoTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.languagesTreeView, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(948, 402);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // infoTextBox
            // 
            this.infoTextBox.BackColor = System.Drawing.Color.White;
            this.infoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.infoTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoTextBox.Location = new System.Drawing.Point(4, 44);
            this.infoTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.infoTextBox.Multiline = true;
            this.infoTextBox.Name = "infoTextBox";
            this.infoTextBox.ReadOnly = true;
            this.tableLayoutPanel1.SetRowSpan(this.infoTextBox, 3);
            this.infoTextBox.Size = new System.Drawing.Size(460, 354);
            this.infoTextBox.TabIndex = 7;
            this.infoTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.fontInfoList_PreviewKeyDown);
            // 
            // languagesTreeView
            // 
            this.languagesTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.languagesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.languagesTreeView.FullRowSelect = true;
            this.languagesTreeView.Location = new System.Drawing.Point(474, 44);
            this.languagesTreeView.Margin = new System.Windows.Forms.Padding(0, 0, 5, 10);
            this.languagesTreeView.Name = "languagesTreeView";
            this.languagesTreeView.ShowLines = false;
            this.languagesTreeView.Size = new System.Drawing.Size(465, 147);
            this.languagesTreeView.TabIndex = 8;
            this.languagesTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.languages_BeforeSelect);
            this.languagesTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.languages_MouseDown);
            // 
            // FontInfoPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FontInfoPane";
            this.Size = new System.Drawing.Size(948, 402);
            focusablePanel1.ResumeLayout(false);
            focusablePanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private Suitcase.BaseControls.MultilineTextBox commentTextBox;
        private System.Windows.Forms.Label fontInfoLabel;
        private System.Windows.Forms.Label languagesLabel;
        private System.Windows.Forms.Label commentLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Suitcase.BaseControls.MultilineTextBox infoTextBox;
        private System.Windows.Forms.TreeView languagesTreeView;
    }
}
