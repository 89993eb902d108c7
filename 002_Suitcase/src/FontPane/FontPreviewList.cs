/*
 * Shows a list of fonts as preview tiles and keeps their selection, tooltips and scrolling in
 * step. SetFonts copies the incoming list and builds tiles for the layout engine: grouped tiles
 * with children in the two sorted preview modes, flat font tiles otherwise. It then asks
 * PreviewActivationManager to preview-activate every collected font ID, recalculates the scrollbar
 * and reapplies the prior selection. Repaints are requested through refreshController.Execute.
 * Selection changes go through SetItemSelection and SetRangeSelection, which call
 * FireSelectionChangedEvent to notify both the delegate event and FontSelectionEvent. Two
 * listeners react to preview configuration changes and collect the selected fonts when asked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Suitcase.BaseControls;
using Suitcase.DataObjects;
using Suitcase.FontPane.TileView;

namespace Suitcase.FontPane {
   public class FontPreviewList : TileView.TileViewBase, IDragEnabledControl {
      public delegate void OnFontPreviewListSelectionChangedEventHandler();
      /// <summary>
      /// Starts with an empty delegate, so FireSelectionChangedEvent can invoke it without a null
      /// check.
      /// </summary>
      public event OnFontPreviewListSelectionChangedEventHandler OnFontPreviewListSelectionChanged = delegate { };

      /// <summary>
      /// Typed as object and read back through the Fonts property. Until SetFonts runs, Fonts hands
      /// out a fresh empty list on every call.
      /// </summary>
      private object fonts;
      private string emptyStateMessage = String.Empty;
      /// <summary>
      /// When non-empty, this takes priority in OnPaint over both the tiles and emptyStateMessage.
      /// </summary>
      private string messageText = String.Empty;

      /// <summary>
      /// Preview size reported by PreviewSize in the SortedAlpha and SortedInstalled modes,
      /// regardless of the configured size.
      /// </summary>
      private const int kFixedFontSize = 32;

      private DragDropController dragController;
      private AutoListener<PreviewConfigChangedEventArgs> FontPreviewConfigChangeListener;
      private AutoListener<GetSelectedFontsEventArgs> GetSelectedFontsListener;

      /// <summary>
      /// Raised with empty args from FireSelectionChangedEvent after the delegate event.
      /// </summary>
      private FontSelectionChangedEvent FontSelectionEvent = new FontSelectionChangedEvent();
      private static Image ActivationIcon_Off = SuitcaseResources.ActivationIcon_Off;
      private static Image FavoritesIcon_No = SuitcaseResources.FavoritesIcon_Empty;
      private static Image FavoritesIcon_Yes = SuitcaseResources.FavoritesIcon_Full;

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.ToolTip toolTip;

      public FontPreviewList(string emptyStateMessage, bool isDocumentFontView) {
         InitializeComponent();
         this.isDocumentFontView = isDocumentFontView;

         // UpdateStyles applies the new style bits to the already created window. UserPaint with
         // double buffering lets OnPaint draw everything without flicker.
         this.SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
         this.UpdateStyles();

         dragController = new DragDropController(this, SuitcaseResources.DragFonts, false);

         FontPreviewConfigChangeListener = new AutoListener<PreviewConfigChangedEventArgs>(OnPreviewConfigChanged);
         GetSelectedFontsListener = new AutoListener<GetSelectedFontsEventArgs>(OnGetSelectedFonts);

         refreshController = new Utils.ThrottleController(150, 0);
         // Every later refreshController.Execute call ends up in RefreshController_Callback.
         refreshController.Callback += new Utils.OperationCallback(RefreshController_Callback);

         VScrollbar.Scroll += VScrollbar_Scroll;
         toolTip.Popup += ToolTip_Popup;

         this.emptyStateMessage = emptyStateMessage;
         // Called with its defaults, this starts the control with empty tooltip text and no
         // tooltip item.
         this.ResetTooltip();
      }

      public void SetFonts(IList<FontDO> fonts) {
         // Captured before the tiles are rebuilt. RestoreSelection matches the new items against
         // this set, so reselection depends on how TileViewItem equality is defined.
         ISet<TileViewItem> selectedItems = GetSelectedItems();
         List<int> fontIDs = new List<int>();

         // Copies the list so later edits to the caller's list don't reach this control. A null
         // argument becomes an empty list.
         this.fonts = (fonts != null) ? new List<FontDO>(fonts) : new List<FontDO>();

         List<TileViewItem> tileViewItems = new List<TileViewItem>(this.Fonts.Count);

         // Sorted modes get group tiles that may hold children. Every other mode gets flat font
         // tiles with no parent and isQuickFindPreview set to true.
         switch (ConfigManager.Instance.PreviewMode) {
            case PreviewMode.SortedAlpha:
            case PreviewMode.SortedInstalled: {
                  tileViewItems.AddRange(CreateItems(this.Fonts, fontIDs));
                  break;
               }

            default: {
                  tileViewItems.AddRange(CreateItems(this.Fonts, null, fontIDs, true));
                  break;
               }
         }

         layoutEngine.SetItems(tileViewItems, CalcClientWidth());
         // Child IDs come before their group's ID and may repeat. For example, font 7 with
         // possible matches 3 and 4 yields [3, 4, 7], while a perfect match on font 7 yields [7,
         // 7].
         PreviewActivationManager.Instance.PreviewActivateFonts(fontIDs);
         // Must follow SetItems, because the scrollbar is sized from the layout engine's row
         // heights.
         RecalcScrollbarParams(false);
         RestoreSelection(selectedItems);
         refreshController.Execute();
      }

      public override int PreviewSize {
         get {
            int fontSize = 0;

            switch (ConfigManager.Instance.PreviewMode) {
               case PreviewMode.SortedAlpha:
               case PreviewMode.SortedInstalled: {
                     fontSize = kFixedFontSize;
                     break;
                  }

               default: {
                     fontSize = previewSize;
                     break;
                  }
            }

            return fontSize;
         }
      }

      /// <summary>
      /// Invalidate only schedules a repaint, unlike SetMessageText, which repaints at once through
      /// Refresh.
      /// </summary>
      public void SetPreviewText(string previewText) {
         this.previewText = previewText;
         this.Invalidate();
      }

      public void Clear() {
         layoutEngine.Clear();
         this.Fonts.Clear();
         RecalcScrollbarParams(false);
         refreshController.Execute();
      }

      /// <summary>
      /// Rejects drops at every point and for any data, so nothing can be dropped onto this list.
      /// </summary>
      public DragDropEffects GetDropEffect(Point pt, IDataObject draggedItems) {
         return DragDropEffects.None;
      }

      public void SetMessageText(string msg) {
         // Null is treated as empty, which returns painting to the tiles or the empty-state
         // message.
         messageText = (msg != null) ? msg : string.Empty;
         Refresh();
      }

      public void ClearMessageText() {
         SetMessageText(String.Empty);
      }

      bool IsPreviewModeSizeable(PreviewMode mode) {
         return (
             mode == PreviewMode.ABC123 ||
             mode == PreviewMode.QuickType
             );
      }

      /// <summary>
      /// Contributes only while this control or one of its children has focus. Merging into a
      /// HashSet keeps a font that an earlier handler already added from appearing twice, as far as
      /// FontDO equality allows.
      /// </summary>
      void OnGetSelectedFonts(object sender, GetSelectedFontsEventArgs e) {
         if (ContainsFocus) {
            IEnumerable<FontDO> sel = e.SelectedFonts.Concat(GetSelectedFonts());
            e.SelectedFonts = new HashSet<FontDO>(sel);
         }
      }

      /// <summary>
      /// If mode, size and text all match the current values, the event is ignored. Otherwise the
      /// renderers, scrollbar and display are updated; of the event's values, only the text size is
      /// stored here.
      /// </summary>
      void OnPreviewConfigChanged(object sender, PreviewConfigChangedEventArgs e) {
         bool isModeChanged = previewMode != e.PreviewMode,
             isSizeChanged = previewSize != e.PreviewTextSize,
             isTextChanged = previewText != e.PreviewText;

         if (isModeChanged || isSizeChanged || isTextChanged) {
            previewSize = e.PreviewTextSize;
            UpdateRenderers();
            RecalcScrollbarParams();
            refreshController.Execute();
         }
      }

      protected override void OnPaint(PaintEventArgs e) {
         if (!DesignMode) {
            var clientRect = ClientRectangle;
            var borderColor = GetBorderColor();
            const int borderWidth = 2;

            // Order matters: base painting, then the white fill, then tiles or message, and the
            // border last so it stays on top.
            base.OnPaint(e);

            // while we could let the client background paint as SuitcaseColors.FontPreviewList,
            // we need to do it at the individual renderer for group tiles which shade light green
            // in some cases.  To simpify things, we'll make sure the background is white
            // and paint each renderer's background display color
            e.Graphics.FillRectangle(Brushes.White, ClientRectangle);

            // Message text wins, then the font tiles, and with no fonts the empty-state message.
            if (String.IsNullOrEmpty(messageText)) {
               if (Fonts.Count > 0) {
                  // The scrollbar Value is a row index, so the layout engine turns it into the
                  // rows that fit in Height.
                  IList<IList<TileViewItem>> visibleItems = layoutEngine.GetVisibleItems(VScrollbar.Value, Height, null);
                  bool wasVHRequested = false;
                  int clientWidth = CalcClientWidth();

                  DrawRows(e, visibleItems, ref wasVHRequested, clientWidth, null);
               }
               else {
                  DrawMessageText(e.Graphics, emptyStateMessage);
               }
            }
            else {
               DrawMessageText(e.Graphics, messageText);
            }

            using (var pen = new Pen(borderColor, borderWidth)) {
               e.Graphics.DrawRectangle(pen, clientRect);
            }
         }
      }

      /// <summary>
      /// Maps previewSize to a row height by bands. For example, 30 falls in the under-36 band and
      /// gives 68, while 84 or more gives 156.
      /// </summary>
      int CalcPreviewHeight() {
         int height = 0;

         if (previewSize < 10) {
            height = 30;
         }
         else if (previewSize < 16) {
            height = 38;
         }
         else if (previewSize < 24) {
            height = 50;
         }
         else if (previewSize < 36) {
            height = 68;
         }
         else if (previewSize < 42) {
            height = 76;
         }
         else if (previewSize < 48) {
            height = 84;
         }
         else if (previewSize < 60) {
            height = 104;
         }
         else if (previewSize < 72) {
            height = 120;
         }
         else if (previewSize < 84) {
            height = 140;
         }
         else {
            height = 156;
         }

         return height;
      }

      Color GetBorderColor() {
         var color = SuitcaseColors.TileBorder;

         // Drawing a different border colour while focused is why OnGotFocus and OnLostFocus
         // request a refresh.
         if (Focused) {
            color = SuitcaseColors.TileBorderColorFocused;
         }

         return color;
      }

      /// <summary>
      /// Excludes the scrollbar only while it is shown. For example, a 150-wide client with the
      /// 17-wide scrollbar lays tiles out in 133.
      /// </summary>
      int CalcClientWidth() {
         if (!VScrollbar.Visible) {
            return ClientRectangle.Width;
         }
         else {
            return ClientRectangle.Width - VScrollbar.Width;
         }
      }

      void DrawMessageText(Graphics graphics, string text) {
         // LineLimit draws only whole lines, and the text is centred both ways in the area left of
         // the scrollbar. Text that doesn't fit is trimmed with an ellipsis.
         var baseFlags = StringFormatFlags.LineLimit;
         var lineFormat = new StringFormat();
         lineFormat.FormatFlags = baseFlags;
         lineFormat.LineAlignment = StringAlignment.Center;
         lineFormat.Alignment = StringAlignment.Center;
         lineFormat.Trimming = StringTrimming.EllipsisPath;

         graphics.DrawString(text,
                             SystemFonts.CaptionFont,
                             SystemBrushes.ControlText,
                             new RectangleF(0, 0, CalcClientWidth(), Height),
                             lineFormat);
      }

      protected void VScrollbar_Scroll(object sender, ScrollEventArgs e) {
         if (e.NewValue != e.OldValue) {
            // Painting reads Value, so it is set before the immediate Refresh. Events that leave
            // the position unchanged skip the repaint.
            VScrollbar.Value = e.NewValue;
            this.Refresh();
         }
      }

      protected override void OnMouseMove(MouseEventArgs e) {
         // The switch has only a default branch, so base handling runs in every mode.
         switch (ConfigManager.Instance.PreviewMode) {
            default: {
                  base.OnMouseMove(e);
                  break;
               }
         }

         // Tooltips follow the item under the pointer only when no button is held. Any held button
         // clears the tooltip.
         if ((e.Button == MouseButtons.None)) {
            var item = GetVisibleItemAt(e.Location);

            if (item != null) {
               ResetTooltip(item.GetTooltipText(e.Location), item);
            }
            else {
               ResetTooltip();
            }

            SetCursor(item, e.Location);
         }
         else {
            ResetTooltip();
         }
      }

      /// <summary>
      /// Overridden with an empty body, so this control adds no handling of its own on
      /// left-button-down.
      /// </summary>
      protected override void HandleLeftMouseButtonDown(MouseEventArgs e) {
      }

      protected override void OnLostFocus(EventArgs e) {
         base.OnLostFocus(e);
         // Repaints so the border switches back to its unfocused colour.
         refreshController.Execute();
      }

      protected override void OnGotFocus(EventArgs e) {
         base.OnGotFocus(e);
         refreshController.Execute();
      }

      protected override bool ProcessCmdKey(ref Message m, Keys keyData) {
         bool wasProcessed = false;
         // This control's own navigation gets the key first. base.ProcessCmdKey sees only keys it
         // left unhandled.
         this.KeyHandled = true;
         wasProcessed = HandleKeyboardNavigation(keyData);

         if (!wasProcessed) {
            wasProcessed = base.ProcessCmdKey(ref m, keyData);
         }

         return wasProcessed;
      }

      /// <summary>
      /// Builds one group tile per font. A perfect match gets the font itself as its only child,
      /// other fonts get their possible matches as children, and fonts with neither get no
      /// children.
      /// </summary>
      private IList<TileViewItem> CreateItems(IList<FontDO> fonts, List<int> fontIDs) {
         var items = new List<TileViewItem>(fonts.Count);

         foreach (var font in fonts) {
            var fontGroupTileViewItem = new TileView.FontGroupTileViewItem();

            // Group IDs are the bare font ID, while child tiles prefix "f". For example, font 7
            // gives group "7" and child "f7", so the two stay distinct.
            fontGroupTileViewItem.ID = font.ID.ToString();
            fontGroupTileViewItem.Font = font;
            fontGroupTileViewItem.CreateRenderer(this);

            // Exact, case-sensitive string comparison. Any other value falls through to the
            // possible-matches check.
            if (font._fontMatchIcon == "FontMatch_perfect") {
               List<FontDO> additionsFont = new List<FontDO>();
               additionsFont.Add(font);
               fontGroupTileViewItem.Children = CreateItems(additionsFont, fontGroupTileViewItem, fontIDs, false);
            }
            else if (font.PossibleMatchFonts != null && font.PossibleMatchFonts.Count > 0) {
               fontGroupTileViewItem.Children = CreateItems(font.PossibleMatchFonts, fontGroupTileViewItem, fontIDs, false);
            }

            items.Add(fontGroupTileViewItem);
            fontIDs.Add(font.ID);
         }

         return items;
      }

      /// <summary>
      /// Builds one font tile per font under the given parent, which is null for the flat,
      /// non-sorted modes. Each ID is added to fontIDs for preview activation.
      /// </summary>
      private IList<TileViewItem> CreateItems(IList<FontDO> fonts, TileView.GroupedTileViewItem parent, List<int> fontIDs, bool isQuickFindPreview) {
         var items = new List<TileViewItem>(fonts.Count);

         foreach (var font in fonts) {
            var fontItem = new TileView.FontTileViewItem(parent, isQuickFindPreview);

            fontItem.ID = "f" + font.ID.ToString();
            fontItem.Font = font;
            fontItem.Renderer = fontItem.CreateRenderer(this);

            items.Add(fontItem);
            fontIDs.Add(font.ID);
         }

         return items;
      }

      protected override void HandleItemClicked(TileViewItem itemClicked, Point mousePt) {
         if (itemClicked != null) {
            // Font tiles are tested first, then group tiles. Any other item falls back to plain
            // selection.
            var fontItem = itemClicked as TileView.FontTileViewItem;

            if (fontItem != null) {
               HandleFontItemClicked(fontItem, mousePt);
               return;
            }

            var fontGroupItem = itemClicked as TileView.FontGroupTileViewItem;
            if (fontGroupItem != null) {
               HandleFontGroupItemClicked(fontGroupItem, mousePt);
            }
            else {
               HandleItemSelectionClick(itemClicked);
            }
         }
      }

      private void HandleFontGroupItemClicked(TileView.FontGroupTileViewItem fontGroupTile, Point mousePt) {
         // Handle both the disclosure icon and item selection clicks.

         var renderer = fontGroupTile.Renderer as TileView.FontGroupTileViewItemRenderer;
         var activationRect = renderer.GetActivationIconRect();
         var discloseRect = renderer.GetDisclosureIconRect();
         // Grows the disclosure hit area by 4 pixels on every side, so a 16 by 16 icon accepts
         // clicks over 24 by 24.
         discloseRect.Inflate(4, 4);


         // The disclosure test comes first, so a click on the icon toggles the group without
         // changing selection.
         if (discloseRect.Contains(mousePt)) {
            ToggleFontGroupHeader(fontGroupTile);
         }
         else if (renderer.ItemClientRectangle.Contains(mousePt)) {
            HandleItemSelectionClick(fontGroupTile);
         }
      }

      private void ToggleFontGroupHeader(TileView.FontGroupTileViewItem item) {
         bool isExpanded = !item.IsExpanded;
         item.IsExpanded = isExpanded;

         // Drops an anchor that is no longer selected, so keyboard navigation doesn't start from a
         // stale item.
         if (lastSelectedItem != null && lastSelectedItem.IsSelected == false) {
            lastSelectedItem = null;
         }

         // Forced, because expanding or collapsing changes the row count even when the width is
         // unchanged.
         RecalcScrollbarParams(true);

         // When collapsing a group item we want to keep it in view (if it's partially hidden)
         if (!item.IsExpanded) {
            this.ScrollItemIntoView(item, ScrollItemBehavior.ScrollIfHidden);
         }

         PreviewActivateVisibleItems();
         FireSelectionChangedEvent();
      }

      /// <summary>
      /// Collects only font tiles in the visible rows whose font CanPreview, and skips the manager
      /// call when there are none.
      /// </summary>
      private void PreviewActivateVisibleItems() {
         var visibleItemGroups = GetVisibleItems();
         var fontIDs = new List<int>();

         foreach (var itemGroup in visibleItemGroups) {
            foreach (var item in itemGroup) {
               var fontTileItem = item as TileView.FontTileViewItem;

               if (fontTileItem != null && fontTileItem.Font.CanPreview) {
                  fontIDs.Add(fontTileItem.Font.ID);
               }
            }
         }

         if (fontIDs.Count > 0) {
            PreviewActivationManager.Instance.PreviewActivateFonts(fontIDs);
         }
      }

      protected override void HandleFavoriteIconClicked(TileView.TileViewItem item) {
         var fontItem = item as TileView.FontTileViewItem;
         var fontIDs = new List<int>();
         var isFavorite = false;

         // For any item other than a font tile, an empty ID list with false is passed on.
         if (fontItem != null) {
            fontIDs.Add(fontItem.Font.ID);
            isFavorite = !fontItem.Font.IsFavorite;
         }

         SetFontsFavorite(fontIDs, isFavorite);
      }

      protected override void HandleInfoIconClicked(TileView.FontTileViewItem fontTile) {
      }

      protected override void StopDragSelection() {
      }

      /// <summary>
      /// Refreshes first, then raises the delegate event, then FontSelectionEvent.
      /// </summary>
      protected override void FireSelectionChangedEvent() {
         refreshController.Execute();
         OnFontPreviewListSelectionChanged();
         FontSelectionEvent.OnEvent(this, new FontSelectionChangedEventArgs());
      }

      protected override void SetRangeSelection(TileView.TileViewItem firstItemSelected, TileView.TileViewItem lastItemSelected) {
         if (firstItemSelected != null && lastItemSelected != null) {

            // Orders the two ends by position, so dragging or shift-clicking upward selects the
            // same range as downward.
            var startRangeItem = firstItemSelected.IsItemAbove(lastItemSelected) ? firstItemSelected : lastItemSelected;
            var endRangeItem = firstItemSelected == startRangeItem ? lastItemSelected : firstItemSelected;

            var allItems = layoutEngine.GetAllSelectableItems(true);
            bool isSelectionChanged = false;

            // Both ends are selected with events suppressed, and the later code raises at most one
            // event for the whole range.
            SetItemSelection(startRangeItem, TileViewBase.SetSelectionTo.Selected, TileViewBase.EventBehavior.Suppress, TileViewBase.UpdateFontInfo.DontChange);
            SetItemSelection(endRangeItem, TileViewBase.SetSelectionTo.Selected, TileViewBase.EventBehavior.Suppress, TileViewBase.UpdateFontInfo.DontChange);

            // set the range of items inbetween
            for (int i = 0; i < allItems.Count; i++) {
               var item = allItems[i];

               if (item.Equals(startRangeItem)) {
                  while (!item.Equals(endRangeItem)) {
                     i++;

                     // Stops at the end of the list if the end item never appears after the start.
                     if (i >= allItems.Count) {
                        break;
                     }

                     item = allItems[i];
                     SetItemSelection(item, TileViewBase.SetSelectionTo.Selected, TileViewBase.EventBehavior.Suppress, TileViewBase.UpdateFontInfo.DontChange);
                     isSelectionChanged = true;
                  }

                  break;
               }
            }

            keyboardFocusItem = firstItemSelected;
            lastSelectedItem = lastItemSelected;

            // Fires only when the walk advanced at least one item. When start and end are the same
            // item, no event is raised.
            if (isSelectionChanged) {
               FireSelectionChangedEvent();
            }

            Refresh();
         }
      }

      protected override void SetItemSelection(TileView.TileViewItem item, TileViewBase.SetSelectionTo selection, TileViewBase.EventBehavior selectionEvent, TileViewBase.UpdateFontInfo infoTarget) {
         bool selected = (selection == TileViewBase.SetSelectionTo.Selected);
         bool suppressFireEvent = (selectionEvent == TileViewBase.EventBehavior.Suppress);

         // Does nothing for null or unselectable items, or when the item is already in the
         // requested state, so no event fires either.
         if (item != null && item.IsSelectable && item.IsSelected != selected) {
            item.IsSelected = selected;

            if (selected) {
               lastSelectedItem = item;
            }
            else {
               // Deselecting clears any anchor that points at this item, so navigation never
               // starts from an unselected tile.
               if (lastSelectedItem == item) {
                  lastSelectedItem = null;
               }

               if (keyboardFocusItem == item) {
                  keyboardFocusItem = null;
               }
            }

            if (!suppressFireEvent) {
               FireSelectionChangedEvent();
            }
         }
      }

      int CalcWidth() {
         if (!VScrollbar.Visible) {
            return ClientRectangle.Width;
         }
         else {
            return ClientRectangle.Width - VScrollbar.ClientSize.Width;
         }
      }

      int CalcVisibleScrollableRowCount() {
         return layoutEngine.CalcVisibleScrollableRowCount(VScrollbar.Value, Height, null);
      }

      protected override void RecalcScrollbarParams(bool force = false) {
         // The layout is updated at the width that matches the scrollbar's current visibility,
         // before that visibility may change below.
         layoutEngine.UpdateCachedLayout(force, CalcClientWidth());
         int totalContentHeight = layoutEngine.GetSumTotalRowItemHeight(null);

         if (totalContentHeight > Height) {
            int visibleRowCount = CalcVisibleScrollableRowCount();
            int totalRowCount = layoutEngine.GetTotalScrollableRowCount();
            VScrollbar.SmallChange = 1;
            VScrollbar.LargeChange = Math.Max(1, visibleRowCount - 1);
            // Values are in rows. For example, 20 rows with 5 visible gives LargeChange 4 and
            // Maximum 22, so the largest reachable Value is 22 - 4 + 1 = 19, the last row.
            VScrollbar.Maximum = (totalRowCount + VScrollbar.LargeChange - VScrollbar.SmallChange - 1);
            VScrollbar.Visible = true;
         }
         else {
            // When the content fits within Height, the scrollbar is hidden and its range
            // collapsed.
            VScrollbar.Maximum = 0;
            VScrollbar.Visible = false;
         }
      }

      int CalcVirtualHeight() {
         return (Fonts.Count * CalcRowHeights(0, VScrollbar.Value - 1));
      }

      protected override IList<IList<TileView.TileViewItem>> GetVisibleItems() {
         return layoutEngine.GetVisibleItems(VScrollbar.Value, Height, null);
      }

      /// <summary>
      /// Scans the visible rows in order and returns the first item whose renderer rectangle holds
      /// the point, or null if none does.
      /// </summary>
      protected override TileView.TileViewItem GetVisibleItemAt(Point pt) {
         TileView.TileViewItem visibleItem = null;
         var visibleItems = layoutEngine.GetVisibleItems(VScrollbar.Value, Height, null);

         foreach (var row in visibleItems) {
            foreach (var item in row) {
               if (item.Renderer.ItemClientRectangle.Contains(pt)) {
                  visibleItem = item;
                  break;
               }
            }

            if (visibleItem != null) {
               break;
            }
         }

         return visibleItem;
      }

      List<FontDO> Fonts {
         get {
            return fonts as List<FontDO> ?? new List<FontDO>();
         }
      }

      bool HandleKeyboardNavigation(Keys key) {
         bool wasHandled = false;

         // Left and Right first try to expand or collapse a selected group. If that does nothing,
         // they move like the other navigation keys.
         if (key == Keys.Left || key == Keys.Right) {
            // Only go here if we had a group item with focus.  Otherwise, allow the fallthru to standard keyboard processing.
            wasHandled = KeyboardToggleSelectedGroupItem(key);
         }

         if (!wasHandled) {
            // default
            switch (key) {
               case Keys.Up:
               case Keys.Down:
               case Keys.Left:
               case Keys.Right:
               case Keys.PageUp:
               case Keys.PageDown:
               case Keys.Home:
               case Keys.End: {
                     // Navigation starts from lastSelectedItem, which may be null.
                     KeyboardNavigate(lastSelectedItem, key);
                     wasHandled = true;
                     break;
                  }

               // Select All
               case Keys.A | Keys.Control: {
                     // keyData already has to be exactly Ctrl+A to reach this case. This check
                     // additionally requires Control to be the only modifier held right now.
                     if (Control.ModifierKeys == Keys.Control) {
                        SelectAll(TileViewBase.SetSelectionTo.Selected, TileViewBase.EventBehavior.Fire);
                        wasHandled = true;
                     }

                     break;
                  }
            }
         }

         return wasHandled;
      }

      bool KeyboardToggleSelectedGroupItem(Keys key) {
         // only handle left/right arrow key navigation to collapse or expand if  the selected
         // item is actually selected (focused) AND it's a group tile item
         bool wasHandled = false;
         var groupItem = lastSelectedItem as TileView.FontGroupTileViewItem;
         if (groupItem != null) {
            // only handle if the need to open or close it
            if ((!groupItem.IsExpanded && key == Keys.Right) || (groupItem.IsExpanded && key == Keys.Left)) {
               ToggleFontGroupHeader(groupItem);
               wasHandled = true;
            }
         }

         if (wasHandled) {
            refreshController.Execute();
         }

         return wasHandled;
      }

      /// <summary>
      /// Checks only that every given font ID is in the current list, not the reverse, and null
      /// counts as the same. For example, current [1, 2, 3] with given [2, 3] returns true.
      /// </summary>
      bool AreSameFonts(IList<FontDO> fonts) {
         bool isSame = true;

         if (fonts != null) {
            foreach (var font in fonts) {
               if (Fonts.Find(f => f.ID == font.ID) == null) {
                  isSame = false;
                  break;
               }
            }
         }

         return isSame;
      }

      protected override void ResetTooltip(string text = "", TileView.TileViewItem tooltipItem = null) {
         // Null text is treated as empty.
         text = text ?? "";

         // Hides and resets the tooltip only when its text or item changed, so moving within the
         // same item doesn't restart the popup.
         if (toolTip.GetToolTip(this) != text || lastTooltipItem != tooltipItem) {
            toolTip.Hide(this);
            toolTip.SetToolTip(this, text);
         }

         lastTooltipItem = tooltipItem;
      }

      void RestoreSelection(ISet<TileView.TileViewItem> selectedItems) {
         TileView.TileViewItem lastSelected = null;
         TileView.TileViewItem scrollItem = null;
         TileView.TileViewItem firstSelected = null;
         // Selection is set directly on IsSelected, so restoring it raises no selection events.
         var items = layoutEngine.GetAllSelectableItems(false);
         TileViewBase.ScrollItemBehavior scrollBehavior = TileViewBase.ScrollItemBehavior.DontScroll;
         var savedWithFocus = Win32.PInvoke.GetFocus();

         foreach (var item in items) {
            if (selectedItems.Contains(item)) {
               item.IsSelected = true;

               if (firstSelected == null) {
                  firstSelected = item;
               }
            }

            // The anchor survives only if an item equal to it exists in the rebuilt layout;
            // otherwise it becomes null.
            if (item.Equals(lastSelectedItem)) {
               lastSelected = item;
            }
         }

         lastSelectedItem = lastSelected;

         if (scrollBehavior != TileViewBase.ScrollItemBehavior.DontScroll) {
            ScrollItemIntoView(scrollItem ?? lastSelected ?? firstSelected, scrollBehavior);
         }

         // Restores the Win32 focus window captured before the selection was reapplied.
         Win32.PInvoke.SetFocus(savedWithFocus);
      }

      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            // components owns the tooltip, so disposing it also disposes toolTip.
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         this.toolTip = new System.Windows.Forms.ToolTip(this.components);
         this.SuspendLayout();
         // 
         // VScrollbar
         // 
         this.VScrollbar.Location = new System.Drawing.Point(132, 1);
         this.VScrollbar.Size = new System.Drawing.Size(17, 148);
         // 
         // FontPreviewList
         // 
         this.AllowDrop = true;
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.Name = "FontPreviewList";
         this.Padding = new System.Windows.Forms.Padding(1);
         this.ResumeLayout(false);
      }
   }
}
