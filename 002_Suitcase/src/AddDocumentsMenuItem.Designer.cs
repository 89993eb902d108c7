using Suitcase.BaseControls;
using Suitcase.Utils;

namespace Suitcase
{
    partial class AddDocumentsMenuItem : BaseToolStripMenuItem
    {
        public AddDocumentsMenuItem()
        {
            this.Tag = EnablementManager.Action.AddDocuments;
            InitializeComponent();
        }

        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            MenuAndToolbarUtils.AddDocuments();
        }

        #region Designer assigned
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddDocumentsMenuItem));
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
