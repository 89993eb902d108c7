/*
 * Opens the locate-missing-fonts folder prompt with the IDs of selected fonts whose activation is
 * Missing, including a selection in a pane that lacks focus. The dialog does nothing when that
 * list is empty.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

using Suitcase.BaseControls;

namespace Suitcase
{
    class LocateMissingFontMenuItem : BaseToolStripMenuItem
    {
        public LocateMissingFontMenuItem()
        {
            this.Tag = EnablementManager.Action.LocateMissingFont;
            InitializeComponent();
        }
        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            LocateMissingFontsDialog.RunDialog(SelectionManager.Instance.PotentiallyUnFocusedSelectedFonts
                                                                     .Where(f => ActivationMode.Missing == f.Activation)
                                                                     .Select(f => f.ID).ToList());
        }
        #region Generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LocateMissingFontMenuItem));
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
