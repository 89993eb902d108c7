/*
 * Provides an abstract scrolling control that draws items in rows and turns mouse, wheel,
 * keyboard, tooltip and drag input into selection, scrolling and font activation, plus a renderer
 * for full-width group header rows. Subclasses supply hit-testing, selection storage, range
 * selection, click dispatch and scrollbar sizing through the abstract members, and the shared
 * logic here is built on those hooks. Navigation, selection and scrolling all index the layout
 * engine's cached rows by each item's Row and Column, so those values must match the item's
 * position in that cache. Selection always goes through SelectItem, which reads the live modifier
 * keys, so Ctrl and Shift held at call time decide whether the old selection is cleared or
 * extended.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using CoreServices;
using Suitcase.BaseControls;
using Suitcase.DataObjects;
using Suitcase.Utils;

namespace Suitcase.FontPane.TileView
{
    /// <summary>
    /// Registers a description provider parameterized with this abstract class and its concrete
    /// base, so design-time tooling can describe it through ScrollingUserControl.
    /// </summary>
    [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<TileViewBase, ScrollingUserControl>))]
    public abstract class TileViewBase : ScrollingUserControl
    {
        /// <summary>
        /// Produced by GetKeyboardSelectionType from the modifier keys: Ctrl alone gives Multiple,
        /// Shift alone gives Range, both give RangeMultiple, anything else gives Single; None is
        /// never returned there.
        /// </summary>
        protected enum SelectionType
        {
            None,
            Single,
            Multiple,
            Range,
            RangeMultiple
        }

        protected enum SetSelectionTo
        {
            Selected,
            Unselected
        }

        /// <summary>
        /// Suppress lets bulk changes such as SelectAll set many items quietly and raise one
        /// selection-changed event at the end.
        /// </summary>
        protected enum EventBehavior
        {
            Suppress,
            Fire
        }

        /// <summary>
        /// Passed through to the subclass's SetItemSelection; the base uses ScrollIntoViewIfOpen
        /// for user selections and DontChange for deselection and bulk changes.
        /// </summary>
        protected enum UpdateFontInfo
        {
            ScrollIntoViewIfOpen,
            DontChange
        }

        /// <summary>
        /// Tells FindNearestItem which way to walk when the requested row starts with an item that
        /// cannot be selected.
        /// </summary>
        protected enum SearchDirection
        {
            Up,
            Down
        }

        /// <summary>
        /// DontScroll matches no case in ScrollItemIntoView, so it leaves the view where it is.
        /// </summary>
        protected enum ScrollItemBehavior
        {
            DontScroll,
            ScrollIfHidden,
            ScrollIfPartiallyVisible,
            AlwaysScroll
        }

        /// <summary>
        /// GetItemVisibility decides this only vertically, from whether the item's row is among the
        /// visible rows and whether that row's bottom edge passes the client area's bottom.
        /// </summary>
        protected enum ItemVisibility
        {
            Visible,
            PartiallyVisible,
            Hidden
        }

        public bool IsFamilyView
        {
            get
            {
                return isFamilyView;
            }
        }

        public virtual int PreviewSize
        {
            get
            {
                return previewSize;
            }
        }

        public string PreviewText
        {
            get { return previewText; }
        }

        /// <summary>
        /// Hit-tests a point in client coordinates; callers treat a null result as empty space.
        /// </summary>
        protected abstract TileViewItem GetVisibleItemAt(Point pt);
        protected abstract void SetItemSelection(TileViewItem item, SetSelectionTo selection, EventBehavior selectionEvent, UpdateFontInfo infoTarget);
        protected abstract void SetRangeSelection(TileViewItem firstItemSelected, TileViewItem lastItemSelected);
        protected abstract void HandleItemClicked(TileViewItem itemClicked, Point mousePt);
        protected abstract void HandleFavoriteIconClicked(TileViewItem item);
        protected abstract void HandleInfoIconClicked(FontTileViewItem fontTile);
        protected abstract void HandleLeftMouseButtonDown(MouseEventArgs e);
        protected abstract void FireSelectionChangedEvent();
        protected abstract void StopDragSelection();
        /// <summary>
        /// Rows currently on screen; KeyboardNavigate uses their count as the page size for
        /// PageDown, and GetItemVisibility matches against the first item of each row.
        /// </summary>
        protected abstract IList<IList<TileViewItem>> GetVisibleItems();
        protected abstract void ResetTooltip(string text = "", TileViewItem tooltipItem = null);
        protected abstract void RecalcScrollbarParams(bool force = false);

        /// <summary>
        /// Point.Empty means no rubber-band drag is in progress; a left-button release only counts
        /// as an item click in that state, and a right press cancels any drag instead of selecting.
        /// </summary>
        protected Point dragSelectionPoint = Point.Empty;
        /// <summary>
        /// Reset on every wheel step, whether or not the scrollbar value actually moved.
        /// </summary>
        protected Timer scrollTimer = new Timer();
        protected string tooltipText = string.Empty;
        /// <summary>
        /// Anchor for Shift range selection; only Single and Multiple selections move it, so
        /// repeated Shift clicks keep extending from the same item.
        /// </summary>
        protected TileViewItem keyboardFocusItem;
        /// <summary>
        /// KeyboardNavigate moves the selection only when this is set; otherwise arrow keys just
        /// scroll the target into view.
        /// </summary>
        protected TileViewItem lastSelectedItem;
        protected TileViewItem lastTooltipItem;
        /// <summary>
        /// When its TargetItem is set, keyboard navigation still selects but does not scroll.
        /// </summary>
        protected DetailsTileViewItem detailsViewItem;
        protected bool isFamilyView = true;
        protected int previewSize;
        protected string previewText = string.Empty;
        protected ThrottleController refreshController;
        protected TileViewLayoutEngine layoutEngine = new TileViewLayoutEngine();
        protected PreviewMode previewMode = PreviewMode.TileView;

        protected bool isDocumentFontView;

        /// <summary>
        /// Selects an unselected item under the pointer before a drag starts so the drag carries
        /// it; returns true even over empty space.
        /// </summary>
        public bool AllowDrag(Point pt)
        {
            var item = GetVisibleItemAt(pt);
            if (item != null && !item.IsSelected)
            {
                SelectItem(item);
            }

            return true;
        }

        /// <summary>
        /// Counts distinct fonts behind selected font tiles, so other selected item types add
        /// nothing to the count.
        /// </summary>
        public int GetDragItemCount()
        {
            return GetSelectedFonts().Count();
        }

        /// <summary>
        /// Returns null when no font tiles are selected, otherwise a DragData holding the set of
        /// selected fonts.
        /// </summary>
        public DragData GetDragDropData()
        {
            DragData result = null;

            var selectedItems = GetSelectedFonts();
            if (selectedItems.Count > 0)
            {
                result = new DragData();
                result.Fonts = selectedItems;
            }

            return result;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                // Taking focus first makes the selected-item colours use the focused variant while
                // the press is handled.
                Focus();
                HandleLeftMouseButtonDown(e);
            }
            else if (e.Button == MouseButtons.Right)
            {
                Focus();
                HandleRightMouseButtonDown(e);
            }

            // A rename box in the library pane that this click ends makes Mono's tree handle the
            // pending messages, the button's release among them, before the view takes the mouse,
            // so a capture taken for a button already up is let go.
            if (MouseButtons == MouseButtons.None)
            {
                Capture = false;
            }
        }

        /// <summary>
        /// A left release is handled as an item click only when no drag selection is active, and
        /// any drag selection is then ended; focus is taken for every button.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (e.Button == MouseButtons.Left)
            {
                if (dragSelectionPoint == Point.Empty)
                {
                    var item = GetVisibleItemAt(e.Location);
                    if (item != null)
                    {
                        HandleItemClicked(item, e.Location);
                    }
                }

                StopDragSelection();
            }

            Focus();
        }

        /// <summary>
        /// A right press cancels an active drag; otherwise it selects an unselected, selectable
        /// item under the pointer, while pressing an already selected item keeps a multi-selection
        /// intact.
        /// </summary>
        protected void HandleRightMouseButtonDown(MouseEventArgs e)
        {
            if (layoutEngine.IsEmpty == false)
            {
                if (dragSelectionPoint != Point.Empty)
                {
                    StopDragSelection();
                }
                else
                {
                    var item = GetVisibleItemAt(e.Location);
                    if (item != null && item.IsSelectable && !item.IsSelected)
                    {
                        SelectItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Ctrl-click on a selected item removes just that item; every other case, including a
        /// plain click on a selected item, goes through SelectItem, which clears the others first.
        /// </summary>
        protected void HandleItemSelectionClick(TileViewItem item)
        {
            if (item.IsSelectable)
            {
                var selectionType = GetKeyboardSelectionType();
                var deselectMultiple = selectionType == SelectionType.Multiple;
                if (item.IsSelected && deselectMultiple)
                {
                    SetItemSelection(item, SetSelectionTo.Unselected, EventBehavior.Fire, UpdateFontInfo.DontChange);
                }
                else
                {
                    SelectItem(item);
                }
            }
        }

        /// <summary>
        /// Expects the tile's renderer to be a FontTileRenderer; icon rectangles are tested in the
        /// order activation, favorite, info, and the first one containing the point wins before
        /// falling back to selection.
        /// </summary>
        protected void HandleFontItemClicked(FontTileViewItem fontTile, Point mousePt)
        {
            var renderer = fontTile.Renderer as FontTileRenderer;
            var activateIconRect = renderer.GetActivationIconRect();
            var favoritesIconRect = renderer.GetFavoritesIconRect();
            var fontInfoIconRect = renderer.GetFontInfoIconRect();

            if (activateIconRect.Contains(mousePt))
            {
                HandleActivationIconClicked(fontTile);
            }
            else if (favoritesIconRect.Contains(mousePt))
            {
                HandleFavoriteIconClicked(fontTile);
            }
            else if (fontInfoIconRect.Contains(mousePt))
            {
                HandleInfoIconClicked(fontTile);
            }
            else
            {
                if (fontTile.IsSelectable)
                {
                    HandleItemSelectionClick(fontTile);
                }
            }
        }

        /// <summary>
        /// Checks run in order: a missing font opens the locate dialog, then a font that can be
        /// deactivated is deactivated, and only otherwise is activation tried, with permanence read
        /// from the keyboard state.
        /// </summary>
        protected void HandleActivationIconClicked(FontTileViewItem fontTile)
        {
            var fontIDs = new List<int>() {fontTile.Font.ID};
            if (fontTile.Font.Activation == ActivationMode.Missing)
            {
                LocateMissingFontsDialog.RunDialog(fontIDs);
            }
            else if (fontTile.Font.CanDeactivate)
            {
                DeactivateItems(fontIDs);
            }
            else if (fontTile.Font.CanActivate)
            {
                var activatePermanently = KeyboardUtils.ShouldActivatePermanently();
                ActivateItems(fontIDs, activatePermanently);
            }
        }

        /// <summary>
        /// The same empty list instance is passed for all three other ID arguments.
        /// </summary>
        void ActivateItems(List<int> fontIDs, bool permanent)
        {
            var noIDs = new List<int>();
            UICoreManager.Instance.ActivateFonts(fontIDs, noIDs, noIDs, noIDs, permanent, false);
        }

        protected void DeactivateItems(List<int> fontIDs)
        {
            var noIDs = new List<int>();
            UICoreManager.Instance.DeactivateFonts(fontIDs, noIDs, noIDs, noIDs);
        }

        protected void SetFontsFavorite(List<int> fontIDs, bool isFavorite)
        {
            UICoreManager.Instance.SetFontsFavorite(fontIDs, isFavorite);
        }

        /// <summary>
        /// With no current item, arrow and page keys only move the scrollbar. Otherwise the key
        /// sets a wanted row and column, and FindNearestItem clamps them to the layout and skips
        /// rows whose first item is not selectable, walking in the chosen direction.
        /// </summary>
        protected void KeyboardNavigate(TileViewItem item, Keys key)
        {
            if (item == null)
            {
                HandleKeyboardScroll(key);
                return;
            }

            var visibleItems = GetVisibleItems();
            if (visibleItems.Count > 0)
            {
                // Any key not in the switch leaves row and column at 0 with an upward search.
                SearchDirection direction = SearchDirection.Up;
                ScrollItemBehavior scrollBehavior = ScrollItemBehavior.ScrollIfPartiallyVisible;
                var layout = layoutEngine.GetCachedViewLayout();
                var itemRow = layout[item.Row];
                var itemIsRightMost = item.Column == itemRow.Count - 1;
                var itemIsLeftMost = item.Column == 0;
                var itemIsFirstSelectable = IsFirstSelectableItem(item);
                // The last selectable item is taken to be the rightmost item of the final row.
                var itemIsLastSelectable = (item.Row == layout.Count - 1) && itemIsRightMost;

                int row = 0;
                int col = 0;

                switch (key)
                {
                    case Keys.Right:
                        // At a row's end Right wraps to column 0 of the next row; for example
                        // column 3 of a 4-item row 2 goes to row 3, column 0, while the very last
                        // item stays put.
                        row = itemIsRightMost ? (!itemIsLastSelectable ? item.Row + 1 : item.Row) : item.Row;
                        col = itemIsRightMost ? (!itemIsLastSelectable ? 0 : item.Column) : item.Column + 1;
                        direction = SearchDirection.Down;
                        break;
                    case Keys.Up:
                        row = item.Row - 1;
                        col = item.Column;
                        direction = SearchDirection.Up;
                        break;
                    case Keys.Down:
                        row = item.Row + 1;
                        col = item.Column;
                        direction = SearchDirection.Down;
                        // On the last row the wanted row is past the end and FindNearestItem
                        // clamps it back, so the same item is returned and AlwaysScroll forces the
                        // view to it.
                        scrollBehavior = (item.Row == layout.Count - 1) ? ScrollItemBehavior.AlwaysScroll : ScrollItemBehavior.ScrollIfPartiallyVisible;
                        break;
                    case Keys.Left:
                        row = itemIsLeftMost ? (!itemIsFirstSelectable ? item.Row - 1 : item.Row) : item.Row;
                        // At a row's start Left asks for column int.MaxValue on the previous row,
                        // which FindNearestItem clamps to that row's last item; the first
                        // selectable item stays at column 0.
                        col = itemIsLeftMost ? (!itemIsFirstSelectable ? int.MaxValue : 0) : item.Column - 1;
                        direction = SearchDirection.Up;
                        break;
                    case Keys.PageUp:
                        var upDist = layoutEngine.CalcFullyVisibleRowsAbove(item.Row, ClientRectangle.Height);
                        row = Math.Max(0, item.Row - upDist);
                        col = item.Column;
                        // Once clamped to row 0 there is nothing above, so the search turns
                        // downward to reach the first selectable row.
                        direction = row > 0 ? SearchDirection.Up : SearchDirection.Down;
                        scrollBehavior = ScrollItemBehavior.ScrollIfPartiallyVisible;
                        break;
                    case Keys.PageDown:
                        // Moves by the visible row count minus two, e.g. 8 visible rows move 6
                        // rows down; the row is clamped to the last one, and an unselectable
                        // landing row is searched upward.
                        row = item.Row + (visibleItems.Count - 2);
                        col = item.Column;
                        direction = SearchDirection.Up;
                        scrollBehavior = ScrollItemBehavior.ScrollIfPartiallyVisible;
                        break;
                    case Keys.Home:
                        row = 0;
                        col = 0;
                        direction = SearchDirection.Down;
                        break;
                    case Keys.End:
                        // Both indexes clamp to the final row and its last item; the search keeps
                        // the default upward direction.
                        row = int.MaxValue;
                        col = int.MaxValue;
                        break;
                }

                var target = FindNearestItem(row, col, direction);
                if (target != null)
                {
                    // Without an earlier selection the target is not selected, only scrolled to.
                    if (lastSelectedItem != null)
                    {
                        SelectItem(target);
                    }

                    if (detailsViewItem == null || (detailsViewItem != null && detailsViewItem.TargetItem == null))
                    {
                        // don't do any scrolling if we were pinned to a specific item.
                        ScrollItemIntoView(target, scrollBehavior);
                    }
                }
            }
        }

        /// <summary>
        /// Left, Right and other keys leave the value unchanged; the result is clamped to between 0
        /// and the largest reachable value, e.g. value 2 with LargeChange 5 and PageUp gives -3,
        /// stored as 0.
        /// </summary>
        private void HandleKeyboardScroll(Keys key)
        {
            if (VScrollbar.Visible)
            {
                int val = VScrollbar.Value;

                switch (key)
                {
                    case Keys.Up:
                        val = VScrollbar.Value - VScrollbar.SmallChange;
                        break;
                    case Keys.Down:
                        val = VScrollbar.Value + VScrollbar.SmallChange;
                        break;
                    case Keys.PageUp:
                        val = VScrollbar.Value - VScrollbar.LargeChange;
                        break;
                    case Keys.PageDown:
                        val = VScrollbar.Value + VScrollbar.LargeChange;
                        break;
                    case Keys.Home:
                        val = VScrollbar.Minimum;
                        break;
                    case Keys.End:
                        val = CalcMaxScrollbarValue();
                        break;
                }

                if (val != VScrollbar.Value)
                {
                    VScrollbar.Value = Math.Min(Math.Max(0, val), CalcMaxScrollbarValue());
                }
            }
        }

        /// <summary>
        /// Lays rows top to bottom from y 0, tiles left to right from x 0; items whose width is
        /// FullWidth span the client width. Row height is taken from the row's last item.
        /// showDetails is set true when any drawn item equals the details target and is never reset
        /// here, so the caller keeps the result.
        /// </summary>
        protected void DrawRows(PaintEventArgs e, IList<IList<TileViewItem>> rows, ref bool showDetails, int clientWidth, TileViewItem detailsViewTargetItem)
        {
            int y = 0;

            // draw all the rows
            for (int row = 0; row < rows.Count; ++row)
            {
                int x = 0;

                var items = rows[row];
                int rowHeight = 0;
                var previousRow = row > 0 ? rows[row - 1] : null;

                foreach (var item in items)
                {
                    Rectangle drawRect = Rectangle.Empty;
                    TileViewItemRenderer renderer = item.Renderer;
                    int itemWidth = 0;

                    bool isGrouped = renderer.ItemWidth == TileViewItemRenderer.FullWidth;
                    itemWidth = isGrouped ? clientWidth : renderer.ItemWidth;
                    rowHeight = renderer.ItemHeight;

                    showDetails = showDetails || item.Equals(detailsViewTargetItem);

                    // offset this item's top by the vertical padding between groups
                    if (isGrouped && previousRow != null)
                    {
                        var prev = previousRow.FirstOrDefault();
                        if (prev != null && prev.Renderer.ItemWidth != TileViewItemRenderer.FullWidth)
                        {
                            // A header row that follows a row of ordinary tiles is pushed down by
                            // that tile renderer's vertical padding; consecutive header rows get
                            // no gap.
                            y += prev.Renderer.Padding.Vertical;
                        }
                    }

                    drawRect = new Rectangle(x, y, itemWidth, rowHeight);
                    renderer.OnPaint(drawRect, e.Graphics);

                    x += itemWidth;
                }

                y += rowHeight;
            }
        }

        /// <summary>
        /// The range pivot is keyboardFocusItem, or the item itself when nothing has been focused
        /// yet, so a first Shift selection covers a single item.
        /// </summary>
        protected void SelectItem(TileViewItem item)
        {
            var selectionType = GetKeyboardSelectionType();
            var pivotItem = keyboardFocusItem != null ? keyboardFocusItem : item;

            // need to modify the actual state too, so that when LayoutRows
            // gets called we don't lose the selections.
            switch (selectionType)
            {
                case SelectionType.Multiple:
                    break;
                case SelectionType.RangeMultiple:
                    break;
                default:
                    // Single and Range clear every other item first, with the event suppressed so
                    // the clearing itself raises no selection-changed event.
                    SelectAll(SetSelectionTo.Unselected, EventBehavior.Suppress);
                    break;
            }

            lastSelectedItem = item;

            if (selectionType != SelectionType.RangeMultiple && selectionType != SelectionType.Range)
            {
                keyboardFocusItem = item;
            }

            switch (selectionType)
            {
                case SelectionType.Single:
                    SetItemSelection(item, SetSelectionTo.Selected, EventBehavior.Fire, UpdateFontInfo.ScrollIntoViewIfOpen);
                    break;
                case SelectionType.Multiple:
                    SetItemSelection(item, SetSelectionTo.Selected, EventBehavior.Fire, UpdateFontInfo.ScrollIntoViewIfOpen);
                    break;
                case SelectionType.Range:
                    SetRangeSelection(pivotItem, item);
                    break;
                case SelectionType.RangeMultiple:
                    SetRangeSelection(pivotItem, item);
                    break;
            }
        }

        /// <summary>
        /// Touches only selectable items whose state differs, each quietly, then raises one event
        /// if anything changed and events are not suppressed.
        /// </summary>
        protected void SelectAll(SetSelectionTo selectionBehavior, EventBehavior selectionEventBehavior)
        {
            var selected = selectionBehavior == SetSelectionTo.Selected;
            var suppressEvent = selectionEventBehavior == EventBehavior.Suppress;
            var selectionWasChanged = false;

            var rows = layoutEngine.GetCachedViewLayout();
            foreach (var row in rows)
            {
                foreach (var item in row)
                {
                    if (item.IsSelectable && item.IsSelected != selected)
                    {
                        var newSelection = selected ? SetSelectionTo.Selected : SetSelectionTo.Unselected;
                        SetItemSelection(item, newSelection, EventBehavior.Suppress, UpdateFontInfo.DontChange);
                        selectionWasChanged = true;
                    }
                }
            }

            if (selectionWasChanged && !suppressEvent)
            {
                FireSelectionChangedEvent();
            }
        }

        protected void ScrollItemIntoView(TileViewItem item, ScrollItemBehavior behavior)
        {
            // Recalculating first makes the scrollbar's Visible flag and Maximum reflect the
            // current layout before the decision is made.
            RecalcScrollbarParams();
            if (item != null && VScrollbar.Visible)
            {
                var scroll = false;
                var visibility = GetItemVisibility(item);

                switch (behavior)
                {
                    case ScrollItemBehavior.AlwaysScroll:
                        scroll = true;
                        break;
                    case ScrollItemBehavior.ScrollIfHidden:
                        scroll = visibility == ItemVisibility.Hidden;
                        break;
                    case ScrollItemBehavior.ScrollIfPartiallyVisible:
                        scroll = (visibility == ItemVisibility.PartiallyVisible || visibility == ItemVisibility.Hidden);
                        break;
                }

                // The scrollbar value is set to the item's ScrollRow only when that row lies
                // within the scrollbar's range; nothing happens when the scrollbar is hidden.
                if (scroll && item.ScrollRow >= VScrollbar.Minimum && item.ScrollRow <= VScrollbar.Maximum)
                {
                    VScrollbar.Value = item.ScrollRow;
                }
            }
        }

        /// <summary>
        /// Returns Hidden for an empty layout or when no visible row starts with an item of the
        /// same Row. Only the bottom edge is compared, so a visible row cut off at the top still
        /// counts as Visible.
        /// </summary>
        protected ItemVisibility GetItemVisibility(TileViewItem item)
        {
            var result = ItemVisibility.Hidden;
            
            if (!layoutEngine.IsEmpty)
            {
                var rows = GetVisibleItems();

                foreach (var row in rows)
                {
                    var visibleItem = row.FirstOrDefault();
                    if (visibleItem.Row == item.Row)
                    {
                        if (visibleItem.Renderer.ItemClientRectangle.Bottom > ClientRectangle.Bottom)
                        {
                            result = ItemVisibility.PartiallyVisible;
                        }
                        else
                        {
                            result = ItemVisibility.Visible;
                        }
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The row is clamped into range first; on an empty layout it becomes -1 and the result is
        /// null. A row is used only if its first item is selectable; the column is capped to its
        /// last item, e.g. asking row 9, column 7 of a 4-row layout whose last row has 2 items
        /// gives row 3, column 1. Walking off either end returns null.
        /// </summary>
        private TileViewItem FindNearestItem(int rowIdx, int colIdx, SearchDirection direction)
        {
            var rows = layoutEngine.GetCachedViewLayout();
            TileViewItem result = null;

            rowIdx = Math.Max(0, rowIdx);
            rowIdx = Math.Min(rows.Count - 1, rowIdx);
            if (rowIdx >= 0 && rowIdx < rows.Count)
            {
                var i = rowIdx;
                while (i >= 0 && i < rows.Count)
                {
                    var row = rows[i];
                    if (row.FirstOrDefault().IsSelectable)
                    {
                        // found the nearest row with a selectable item. Pick a column
                        var c = Math.Min(row.Count - 1, colIdx);
                        result = row[c];
                        break;
                    }
                    else
                    {
                        // look up or down again
                        if (direction == SearchDirection.Up)
                        {
                            --i;
                        }
                        else
                        {
                            ++i;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Searches from the row above; no selectable row there, or getting the item itself back
        /// after row 0 clamping (item at row 0, column 0), means it is the first selectable item.
        /// </summary>
        private bool IsFirstSelectableItem(TileViewItem item)
        {
            bool result = false;

            if (item != null)
            {
                var test = FindNearestItem(item.Row - 1, item.Column, SearchDirection.Up);
                result = (test == null || (item.Equals(test) && test.IsSelectable));
            }

            return result;
        }

        protected SelectionType GetKeyboardSelectionType()
        {
            var result = SelectionType.Single;

            // ModifierKeys is read at call time, so the result follows the keys held now, not when
            // the input event was queued.
            var modifiers = ModifierKeys;
            if (modifiers == Keys.Control)
            {
                result = SelectionType.Multiple;
            }
            else if (modifiers == Keys.Shift)
            {
                result = SelectionType.Range;
            }
            else if ((modifiers & Keys.Control) != Keys.None && 
                (modifiers & Keys.Shift) != Keys.None)
            {
                result = SelectionType.RangeMultiple;
            }

            return result;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (VScrollbar.Visible)
            {
                // One standard notch up (Delta 120 with a scroll delta of 120) gives -1, scrolling
                // up one step; integer division turns a fraction of a notch into 0.
                int delta = (-e.Delta) / SystemInformation.MouseWheelScrollDelta;
                int val = VScrollbar.Value + delta;
                int max = CalcMaxScrollbarValue();

                // A value outside the range is dropped rather than clamped, so the view stays
                // where it is at either end.
                if (val >= 0 && val <= max)
                {
                    VScrollbar.Value = val;
                }

                scrollTimer.Reset();
                Invalidate();
            }
        }

        /// <summary>
        /// The largest value a user can reach on a scrollbar is Maximum minus LargeChange plus 1;
        /// for example Maximum 20 with LargeChange 5 gives 16.
        /// </summary>
        protected int CalcMaxScrollbarValue()
        {
            return VScrollbar.Maximum - VScrollbar.LargeChange + 1;
        }

        /// <summary>
        /// The item's renderer picks the cursor; over empty space or an item without a renderer the
        /// default cursor is restored.
        /// </summary>
        protected void SetCursor(TileViewItem item, System.Drawing.Point mouseLocation)
        {
            if (item != null && item.Renderer != null)
            {
                item.Renderer.SetCursor(mouseLocation);
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        protected void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            // Cursor.Position is in screen coordinates and is converted so the hit-test uses
            // client coordinates.
            Point pt = PointToClient(Cursor.Position);
            var item = GetVisibleItemAt(pt);
            string tooltip = item != null ? item.GetTooltipText(pt) : string.Empty;

            // An empty tooltip text cancels the popup and resets the tooltip; otherwise the popup
            // is sized to the text in the small caption font plus 10 pixels each way.
            e.Cancel = (tooltip == string.Empty);
            tooltipText = tooltip;

            if (e.Cancel)
            {
                ResetTooltip(tooltip);
            }
            else
            {
                var size = TextRenderer.MeasureText(tooltipText, SystemFonts.SmallCaptionFont);
                size.Width += 10;
                size.Height += 10;
                e.ToolTipSize = size;
            }
        }

        protected void UpdateRenderers()
        {
            // Gives every item a fresh renderer bound to this view, replacing whatever renderer it
            // had.
            var items = layoutEngine.GetAllItemsByType<TileViewItem>(false);
            foreach (var item in items)
            {
                item.Renderer = item.CreateRenderer(this);
            }
        }

        protected void RefreshController_Callback()
        {
            // Refresh repaints at once rather than only invalidating.
            this.Refresh();
        }

        /// <summary>
        /// Sums ItemHeight of each row whose first item's ScrollRow lies in the inclusive range,
        /// e.g. rows of 26 and 100 pixels at scroll rows 2 and 3 give 126 for 2 to 3. An invalid
        /// range gives 0, and the loop stops at the first row past the end, which relies on
        /// ScrollRow never decreasing down the layout.
        /// </summary>
        protected int CalcRowHeights(int startScrollRow, int endScrollRow)
        {
            int result = 0;
            var rows = layoutEngine.GetCachedViewLayout();
            if (startScrollRow >= 0 && endScrollRow >= startScrollRow && endScrollRow < rows.Count)
            {
                for (int i = 0; i < rows.Count; ++i)
                {
                    var item = rows[i].FirstOrDefault();

                    if (item != null)
                    {
                        if (item.ScrollRow > endScrollRow)
                        {
                            break;
                        }
                        else if (item.ScrollRow >= startScrollRow)
                        {
                            result += item.Renderer.ItemHeight;
                        }
                    }
                }
            }

            return result;
        }

        protected ISet<TileViewItem> GetSelectedItems()
        {
            var results = new HashSet<TileViewItem>();
            var selectableItems = layoutEngine.GetAllSelectableItems(true);
            foreach (var item in selectableItems)
            {
                if (item.IsSelected)
                {
                    results.Add(item);
                }
            }

            return results;
        }

        /// <summary>
        /// Non-font items are skipped and the set removes duplicate fonts.
        /// </summary>
        protected ISet<FontDO> GetSelectedFonts()
        {
            var results = new HashSet<FontDO>();
            var items = GetSelectedItems();
            foreach (var item in items)
            {
                var fontTile = item as FontTileViewItem;
                if (fontTile != null)
                {
                    results.Add(fontTile.Font);
                }
            }

            return results;
        }

        /// <summary>
        /// Designer-style setup that positions the scrollbar, sets auto-scale dimensions and names
        /// the control inside a suspended layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VScrollbar
            // 
            this.VScrollbar.Location = new System.Drawing.Point(245, 0);
            // 
            // TileViewBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(168F, 168F);
            this.Name = "TileViewBase";
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Renders full-width header rows 26 pixels tall with no padding, and lays out its icons left
    /// to right: the disclosure icon 10 pixels in, then the activation icon and then the favorite
    /// icon, each half an icon width after the previous one and each centred vertically.
    /// </summary>
    class GroupedTileViewItemRenderer : TileViewItemRenderer
    {
        /// <summary>
        /// Point size of the bold header title font built by GetTitleTextFont.
        /// </summary>
        protected static readonly float kTitleFontEm = 8.5f;
        protected static readonly int kMinTitleTextWidth = 32;
        protected static readonly float kInfoTextEmSize = 8.0f;
        protected static readonly int kTextOffset = 4;

        public GroupedTileViewItemRenderer(TileViewItem item, TileViewBase view) : base(item, view) { }

        /// <summary>
        /// Shows the hand cursor inside the item's rectangle and assigns the view's cursor only
        /// when it actually changes.
        /// </summary>
        public override void SetCursor(Point mousePos)
        {
            var cursor = Cursors.Default;
            if (this.ItemClientRectangle.Contains(mousePos))
            {
                cursor = Cursors.Hand;
            }

            if (cursor != view.Cursor)
            {
                view.Cursor = cursor;
            }
        }

        /// <summary>
        /// For example, with a 16-pixel icon and the item at x 0, the disclosure icon spans 10 to
        /// 26 and the activation rectangle starts at 34.
        /// </summary>
        public Rectangle GetActivationIconRect()
        {
            var rect = this.ItemClientRectangle;
            var expandRect = this.GetDisclosureIconRect();
            // This image supplies only the size of the activation icon slot.
            var activateIcon = SuitcaseResources.ActivationIcon_Missing;
            return new Rectangle(
                expandRect.Right + (activateIcon.Width / 2),
                rect.Top + (rect.Height - activateIcon.Height) / 2,
                activateIcon.Width,
                activateIcon.Height
            );
        }

        public Rectangle GetFavoritesIconRect()
        {
            var rect = this.ItemClientRectangle;
            var activationIconRect = this.GetActivationIconRect();
            var favoritesIcon = SuitcaseResources.FavoritesIcon_Full;
            return new Rectangle(
                activationIconRect.Right + (favoritesIcon.Width / 2),
                rect.Top + (rect.Height - favoritesIcon.Height) / 2,
                favoritesIcon.Width,
                favoritesIcon.Height
            );
        }

        public Rectangle GetDisclosureIconRect()
        {
            var disclosureIcon = SuitcaseResources.DownIcon;
            // Centres the icon vertically, e.g. a 12-pixel icon in a 26-pixel row is offset by 7.
            var iconOffset = (this.ItemClientRectangle.Height - disclosureIcon.Height) / 2;
            return new Rectangle(
                this.ItemClientRectangle.X + 10,
                this.ItemClientRectangle.Y + iconOffset,
                disclosureIcon.Width,
                disclosureIcon.Height
            );
        }

        public override Padding Padding { get { return new Padding(0); } }
        public override int ItemHeight { get { return 26; } }
        /// <summary>
        /// FullWidth makes DrawRows span the client width and add group padding after a row of
        /// ordinary tiles.
        /// </summary>
        public override int ItemWidth { get { return TileViewItemRenderer.FullWidth; } }

        /// <summary>
        /// Fills the item with the state colour, then draws border lines along its top and bottom
        /// edges.
        /// </summary>
        protected void DrawBackground(Graphics gdc)
        {
            var rect = this.ItemClientRectangle;
            using (var brush = new SolidBrush(this.GetBackgroundColor()))
            {
                gdc.FillRectangle(brush, rect);
            }

            using (var pen = new Pen(SuitcaseColors.FamilyBorder))
            {
                gdc.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
                gdc.DrawLine(pen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
            }
        }

        /// <summary>
        /// Returns a new Font the caller must dispose; the family is disposed once its name has
        /// been read.
        /// </summary>
        protected Font GetTitleTextFont()
        {
            using (var f = SystemFonts.DialogFont.FontFamily)
            {
                return new Font(f.Name, kTitleFontEm, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Drag selection takes priority over selection, and selection uses the focused or
        /// unfocused colour depending on whether the view contains focus.
        /// </summary>
        protected Color GetBackgroundColor()
        {
            var color = SuitcaseColors.FamilyBackground;

            if (this.item.IsDragSelected)
            {
                color = SuitcaseColors.TileBorderColorDragSelected;
            }
            else if (this.item.IsSelected)
            {
                if (this.view.ContainsFocus)
                {
                    color = SuitcaseColors.ListItemSelectedBackgroundFocused;
                }
                else
                {
                    color = SuitcaseColors.ListItemSelectedBackgroundNotFocused;
                }
            }

            return color;
        }
    }
}
