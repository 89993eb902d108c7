using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Suitcase.DataObjects;
using Suitcase.DataObjects.FontPane;

namespace Suitcase.FontPane.SplitView
{
    /// <summary>
    /// The split view's list of fonts, one row per font of the font pane's data. The rows chosen
    /// here are the ones the tile view below previews.
    /// </summary>
    public class FontListView : PersistableListView
    {
        private FontSelectionChangedEvent SelectionEvent = new FontSelectionChangedEvent();

        private AutoListener<GetSelectedFontsEventArgs> SelectedFontsListener;
        private AutoListener<GetFocusedControlEventArgs> FocusedControlListener;

        // Set while the rows are filled, so that only the user's choices are sent to the core.
        private bool settingFonts;
        private bool selectionPending;

        public FontListView()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            Columns.Add(SuitcaseResources.FontName, 260);
            Columns.Add(SuitcaseResources.Type, 160);
            Columns.Add(SuitcaseResources.Foundry, 160);
            Columns.Add(SuitcaseResources.Version, 100);
        }

        public void RegisterEvents()
        {
            SelectedFontsListener = new AutoListener<GetSelectedFontsEventArgs>(OnGetSelectedFonts);
            FocusedControlListener = new AutoListener<GetFocusedControlEventArgs>(OnGetFocusedControl);
        }

        /// <summary>
        /// One row per font; the rows of the list view selection are selected, unless it holds every
        /// font: then all are previewed, as when none is chosen.
        /// </summary>
        public void SetFonts(FontPaneDO data)
        {
            settingFonts = true;
            BeginUpdate();
            Items.Clear();
            foreach (FontDO font in data.Fonts)
            {
                RowItem row = new RowItem { ID = font.ID.ToString(), BaseFontInfo = font };
                ListViewItem item = new ListViewItem(new[] { font.DisplayName, font.FontTypeLongName, font.Foundry, font.Version });
                item.Tag = row;
                item.Selected = data.IsListView && data.ListViewSelection.Count != data.Fonts.Count && data.ListViewSelection.Contains(row.ID);
                Items.Add(item);
            }
            EndUpdate();
            settingFonts = false;
            // The menus follow the rows replaced under the focus: hidden, the list has none chosen,
            // and under Mono it keeps the focus.
            if (ContainsFocus)
            {
                SelectionEvent.OnEvent(this, new FontSelectionChangedEventArgs());
            }
        }

        private ISet<FontDO> GetSelectedFonts()
        {
            return new HashSet<FontDO>(SelectedItems.Cast<ListViewItem>().Select(item => (FontDO)((RowItem)item.Tag).BaseFontInfo));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // A click raises this once for every row it changes; the choice is sent once, after them.
            if (!settingFonts && !selectionPending)
            {
                selectionPending = true;
                BeginInvoke((MethodInvoker)SendSelection);
            }
        }

        private void SendSelection()
        {
            selectionPending = false;
            UICoreManager.Instance.SetListViewSelection(GetSelectedFonts().Select(f => f.ID).ToList(), DateTime.UtcNow.TimeStamp());
            SelectionEvent.OnEvent(this, new FontSelectionChangedEventArgs());
        }

        // The list takes the focus on each click, as the tile view does; under Mono a click after a
        // dialog has closed does not give it.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete)
            {
                UIEventHandlers.Delete();
            }
        }

        // The menus and the toolbar follow the focus as it comes to the list and leaves it.
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            SelectionEvent.OnEvent(this, new FontSelectionChangedEventArgs());
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            SelectionEvent.OnEvent(this, new FontSelectionChangedEventArgs());
        }

        private void OnGetSelectedFonts(object sender, GetSelectedFontsEventArgs e)
        {
            if (ContainsFocus && e.SelectedFonts.Count == 0)
            {
                e.SelectedFonts = GetSelectedFonts();
            }
        }

        private void OnGetFocusedControl(object sender, GetFocusedControlEventArgs e)
        {
            if (ContainsFocus)
            {
                e.FocusedControl = FocusedControlEnum.FontColumnViewPane;
            }
        }
    }
}
