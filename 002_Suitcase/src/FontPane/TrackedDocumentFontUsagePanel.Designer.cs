namespace Suitcase.FontPane
{
    partial class TrackedDocumentFontUsagePanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private FontPreviewList fontPreviewList;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackedDocumentFontUsagePanel));
            fontPreviewList = new FontPreviewList(SuitcaseResources.NoFontsInDocument, true);
            SuspendLayout();
            // 
            // fontPreviewList
            // 
            fontPreviewList.AllowDrop = true;
            resources.ApplyResources(fontPreviewList, "fontPreviewList");
            fontPreviewList.KeyHandled = false;
            fontPreviewList.Name = "fontPreviewList";
            // 
            // TrackedDocumentFontUsagePanel
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(fontPreviewList);
            Name = "TrackedDocumentFontUsagePanel";
            ResumeLayout(false);
        }

        #endregion
    }
}
