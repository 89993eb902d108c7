namespace Suitcase.FontPane
{
    partial class TrackedDocumentInfoPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox docThumbnail;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Suitcase.BaseControls.MultilineTextBox infoText;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackedDocumentInfoPanel));
            docThumbnail = new System.Windows.Forms.PictureBox();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            infoText = new Suitcase.BaseControls.MultilineTextBox();
            ((System.ComponentModel.ISupportInitialize)(docThumbnail)).BeginInit();
            tableLayoutPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // docThumbnail
            // 
            resources.ApplyResources(docThumbnail, "docThumbnail");
            docThumbnail.Name = "docThumbnail";
            docThumbnail.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(docThumbnail, 0, 0);
            tableLayoutPanel2.Controls.Add(infoText, 1, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // infoText
            // 
            infoText.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(infoText, "infoText");
            infoText.Name = "infoText";
            infoText.ReadOnly = true;
            // 
            // TrackedDocumentInfoPanel
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.FromArgb(226, 226, 226);
            Controls.Add(tableLayoutPanel2);
            Name = "TrackedDocumentInfoPanel";
            ((System.ComponentModel.ISupportInitialize)(docThumbnail)).EndInit();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
