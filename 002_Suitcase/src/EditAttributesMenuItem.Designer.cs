using System.Linq;
using Suitcase.BaseControls;

namespace Suitcase
{
    partial class EditAttributesMenuItem : BaseToolStripMenuItem
    {
        public EditAttributesMenuItem()
        {
            this.Tag = EnablementManager.Action.EditAttributes;
            InitializeComponent();
        }

        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            var fontIds = SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts.Count > 0 ? SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts.Select(f => f.ID).ToList() : new System.Collections.Generic.List<int>();
            var libIds = SelectionManager.Instance.SelectedLibraries.Select(l => l.ID).ToList();
            var setIds = SelectionManager.Instance.SelectedSets.Select(s => s.ID).ToList();
            var smIds = SelectionManager.Instance.SelectedSmartSearches.Select(s => s.ID).ToList();
            UICoreManager.Instance.GetAttributes(fontIds, libIds, setIds, smIds);
        }

        #region Designer assigned
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditAttributesMenuItem));
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
