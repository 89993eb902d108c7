using Suitcase.Utils;
using Suitcase.BaseControls;

namespace Suitcase
{
    partial class CreateSmartSearchMenuItem : BaseToolStripMenuItem
    {
        public CreateSmartSearchMenuItem()
        {
            this.Tag = EnablementManager.Action.CreateSmartSearch;
            InitializeComponent();
        }

        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            if (EnablementManager.Instance.Enable(EnablementManager.Action.CreateSmartSearch))
            {
                MenuAndToolbarUtils.CreateSmartSearch();
            }            
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateSmartSearchMenuItem));
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
