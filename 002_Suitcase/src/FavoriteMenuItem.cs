/*
 * Toggles the favorite flag on the selected fonts. When the item is checked, the flag is cleared;
 * when it is unchecked, the flag is set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Suitcase.Properties;
using Suitcase.DataObjects;
using Suitcase.BaseControls;

namespace Suitcase
{
    class FavoriteMenuItem : BaseToolStripMenuItem
    {
        public FavoriteMenuItem()
        {
            this.Tag = EnablementManager.Action.Favorite;
            InitializeComponent();
        }
        public override void OnClick(BaseToolStripMenuItem.InvokedBy method)
        {
            ISet<FontDO> fonts = SelectionManager.Instance.SelectedFonts;
            if (fonts.Count > 0)
            {
                bool setFavorite = (CheckState != CheckState.Checked);
                // Fonts without a valid ID are dropped, so the list sent can be shorter than the
                // selection, or even empty.
                List<int> fontIDs = fonts.Where(f => f.HasValidID).Select(f => f.ID).ToList();
                UICoreManager.Instance.SetFontsFavorite(fontIDs, setFavorite);
            }
        }
        #region Generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FavoriteMenuItem));
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
        }
        #endregion
    }
}
