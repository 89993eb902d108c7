using System.Linq;
using Suitcase.BaseControls;
using Suitcase.Utils;

namespace Suitcase
{
    partial class OpenDocumentMenuItem : BaseToolStripMenuItem
    {
        public OpenDocumentMenuItem()
        {
            this.Tag = EnablementManager.Action.OpenDocument;
            InitializeComponent();
        }

        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            var docs = SelectionManager.Instance.SelectedDocuments;
            var theDoc = docs.FirstOrDefault();
            if ((docs.Count == 1) && (!theDoc.IsMissing))
            {
                UICoreManager.Instance.OpenDocument(theDoc.ID);
            }
        }

        #region Designer assigned
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenDocumentMenuItem));
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
