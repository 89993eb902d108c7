using Suitcase.DataObjects;
using Suitcase.BaseControls;
using Suitcase.Utils;

namespace Suitcase
{
    partial class ShowSmartSearchMenuItem : BaseToolStripMenuItem
    {
        private AutoBroadcaster<ShowFindPanelEventArgs> ShowFindPanelEvent = new AutoBroadcaster<ShowFindPanelEventArgs>();

        public ShowSmartSearchMenuItem()
        {
            this.Tag = EnablementManager.Action.ShowSmartSearch;
            InitializeComponent();
        }

        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            ShowFindPanelEventArgs args = new ShowFindPanelEventArgs();
            args.Show = true;
            args.FindMode = FindMode.SmartSearchCriteriaVisible;
            ShowFindPanelEvent.OnEvent(this, args);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowSmartSearchMenuItem));
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
