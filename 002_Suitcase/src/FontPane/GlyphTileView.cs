/*
 * Draws a scrollable grid of square glyph tiles for one font and tracks hover and a single
 * selection among them. SetCodepoints builds one GlyphTileViewItem per codepoint and picks the
 * initial selection. Painting, hit testing, scrolling and keyboard moves all take the tile size,
 * column count and visible rows from the current client width through the Calc helpers, and the
 * scrollbar value counts rows, not pixels. Repaints go through a throttle controller, and
 * selection changes are reported through OnGlyphSelected with a copy of the selected tile's
 * codepoint fields. A message text, when set, is drawn instead of the grid.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Suitcase.Utils;
using Suitcase.DataObjects;
using Suitcase.BaseControls;


namespace Suitcase.FontPane
{
	public class GlyphTileView : ScrollingUserControl
	{
		public delegate void OnGlyphSelectedEventHandler(Codepoint codepoint);
		/// <summary>
		/// Starts with an empty delegate, so raising it needs no null check.
		/// </summary>
		public event OnGlyphSelectedEventHandler OnGlyphSelected = delegate { };

		/// <summary>
		/// Tiles are at least this many pixels square; CalcItemWidth spreads leftover width over
		/// the columns.
		/// </summary>
		const int kMinItemSize = 64;
		const int kFontSize = 22;
		const int kPreviewMargin = 2;

		List<GlyphTileViewItem> glyphViewItems = new List<GlyphTileViewItem>();
		GlyphTileViewItem currentHoverItem = null;
		GlyphTileViewItem currentSelection = null;
		FontDO font = null;
		FontPreview fontPreview = null;
		string messageText = string.Empty;
		/// <summary>
		/// Glyph ID of the last selected tile. It survives SetCodepoints and ClearAllItems, so a
		/// rebuilt list can reselect the same glyph. The value -1 means none.
		/// </summary>
		int currentSelectionGlyphID = -1;

		ThrottleController refreshController;

		public GlyphTileView()
		{
			InitializeComponent();

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();

			VScrollbar.Scroll += new System.Windows.Forms.ScrollEventHandler(VScrollbar_Scroll);

			// Every repaint request below goes through Execute on this controller, whose callback
			// calls Refresh.
			refreshController = new ThrottleController(250, 0);
			refreshController.Callback += new OperationCallback(RefreshController_Callback);

			// With no items the row count is 0, so the scrollbar starts hidden.
			RecalcScrollbarParams();

			EnablementManager.Instance.RegisterMenuOpenEvent(ContextMenuStrip);
		}

		/// <summary>
		/// Drops the font and all tiles but keeps currentSelectionGlyphID, and does not raise
		/// OnGlyphSelected.
		/// </summary>
		public void ClearAllItems()
		{
			this.font = null;
			currentHoverItem = null;
			currentSelection = null;

			glyphViewItems.Clear();
			RecalcScrollbarParams();

			refreshController.Execute();
		}

		/// <summary>
		/// A null font only clears the field and leaves the old tiles in the list; OnPaint then
		/// skips them. Any other font replaces the preview, rebuilds the tiles and picks a
		/// selection.
		/// </summary>
		public void SetCodepoints(FontDO font, IList<Codepoint> codepoints, string path)
		{
			this.font = font;
			if (font != null)
			{
				GlyphTileViewItem selectedItem = null;
				GlyphTileViewItem defaultItem = null;
				if (fontPreview != null)
				{
					// The previous preview's resources are freed before it is replaced.
					fontPreview.FreeResources();
				}

				fontPreview = new FontPreview(font, kFontSize);

				glyphViewItems.Clear();
				currentHoverItem = null;
				currentSelection = null;

				// A corrupt font gets no tiles, so the selection below falls to null.
				if (!font.IsCorrupt)
				{
					for (int i = 0; i < codepoints.Count; i++)
					{
						GlyphTileViewItem item = new GlyphTileViewItem(this);

						Codepoint codepoint = codepoints[i];
						item.path = path;



						item.CodepointValue = codepoint.Value;
						item.CodepointName = codepoint.Name;
						item.CodepointKeystroke = codepoint.Keystroke;
						item.CodepointGlyphID = codepoint.GlyphID;
						// Index mirrors the list position, and keyboard navigation steps through
						// glyphViewItems by it.
						item.Index = i;


						// glyphs don't map reliably
						// the mapping between a glyph description and a GlyphID is not fixed.
						// it depends (most likely) in the particular version of FontManager.dll
						// maybe also on the creator utility and even the particular font
						// this needs more investigation, however assuming that the mapping does not change for a particular font comparison task
						// - which i think is a valid assumption - we get rid of this check and use the last matching GlyphID
						if (currentSelectionGlyphID != -1 && codepoint.GlyphID == currentSelectionGlyphID)
						{
							defaultItem = item;
						}



						// The last codepoint flagged Selected wins, and it ranks above the
						// remembered glyph ID in the choice below.
						if (codepoint.Selected)
						{
							selectedItem = item;
						}

						glyphViewItems.Add(item);
					}
				}

				RecalcScrollbarParams();
				// Priority is a codepoint flagged Selected, then the tile matching the remembered
				// glyph ID, then the first tile. With no tiles SelectItem gets null and still
				// raises OnGlyphSelected.
				SelectItem(selectedItem ?? defaultItem ?? glyphViewItems.FirstOrDefault());
				refreshController.Execute();
			}
		}

		public GlyphTileViewItem SelectedGlyph
		{
			get
			{
				return currentSelection;
			}
		}

		public bool FilteredResults { get; set; }

		public void SetMessageText(string message)
		{
			// Null becomes empty, so OnPaint falls back to drawing the grid.
			messageText = message ?? string.Empty;
			// Repaints at once rather than through the throttle.
			Refresh();
		}

		public void ClearMessageText()
		{
			SetMessageText(string.Empty);
		}

		#region Win32 overrides

		#region Layout and Painting
		/// <summary>
		/// A width change alters tile size and column count, so scrollbar ranges are recomputed
		/// before the base layout runs.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			RecalcScrollbarParams();
			refreshController.Execute();
			base.OnLayout(e);
		}

		protected void VScrollbar_Scroll(object sender, ScrollEventArgs e)
		{
			// Scroll events that leave the value unchanged trigger no repaint.
			if (e.NewValue != e.OldValue)
			{
				// capture the change and invalidate
				VScrollbar.Value = e.NewValue;
				refreshController.Execute();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The background is cleared here, and all other drawing happens in OnPaint with the
			// double buffering set in the constructor.
			e.Graphics.Clear(SystemColors.Window);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (!string.IsNullOrEmpty(messageText))
			{
				DrawMessageText(e.Graphics, messageText);
			}
			else if (font != null && glyphViewItems.Count > 0)
			{
				// row based algo. keep track of the use of terms visible rows and realized rows
				// clip total height if large, otherwise clip width
				int itemsPerRow = CalcItemsPerRow();
				int itemWidth = CalcItemWidth();
				int horizMargins = (CalcMargins() / 2);
				// Includes one extra row for the partly visible row at the bottom.
				int visibleRowCount = CalcVisibleRows();
				// The scrollbar value is the index of the top row, so rows are drawn relative to
				// it and scrolling moves by whole tiles.
				int currentTopRow = VScrollbar.Value;

				for (int iCurrentRow = 0; iCurrentRow < visibleRowCount; iCurrentRow++)
				{
					int absoluteCurrentRow = iCurrentRow + currentTopRow;
					int realizedRowStartIdx = absoluteCurrentRow * itemsPerRow;

					// Stops at the end of the list, so the last row may be partial.
					for (int iCurrentCol = 0; (iCurrentCol < itemsPerRow) && ((realizedRowStartIdx + iCurrentCol) < glyphViewItems.Count); iCurrentCol++)
					{
						// determine the bounding clip & xform the graphics to position the item
						int userTop = (iCurrentRow * itemWidth) + 2;
						int userLeft =  (iCurrentCol * itemWidth) + horizMargins + 1;
						Rectangle boundingRect = new Rectangle(userLeft, userTop, itemWidth, itemWidth);

						int renderItemIdx = realizedRowStartIdx + iCurrentCol;

						// now paint the item
						boundingRect.Inflate(-kPreviewMargin, -kPreviewMargin);
						// Each tile is shrunk by kPreviewMargin on every side, leaving 2 *
						// kPreviewMargin between neighbouring borders.
						glyphViewItems[renderItemIdx].Render(boundingRect, e.Graphics, fontPreview, kFontSize);
					}
				}
			}
			// The border is drawn last, over tiles or message text.
			DrawBorder(e.Graphics);
		}
		#endregion Layout and Painting

		#region Events

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Selection is applied on button release; HandleMouseClick filters which buttons
			// count.
			base.OnMouseClick(e);
			HandleMouseClick(e.Location, e.Button);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			//Hit test to see if we're over a glyph
			GlyphTileViewItem hoverItemUnderMouse = GetVisibleItemAt(e.Location);
			// The hit test runs before the base handler, and hover state changes only when the
			// tile under the cursor changes.
			base.OnMouseMove(e);

			//If we have all items in the glyph array, showing proper styles
			if (hoverItemUnderMouse != currentHoverItem)
			{
				//First turn on the new hovered item
				if (hoverItemUnderMouse != null)
				{
					hoverItemUnderMouse.Hovered = true;
				}

				//Next, turn off the old hovered item
				if (currentHoverItem != null)
				{
					currentHoverItem.Hovered = false;
				}

				// Moving within one tile requests no repaint; only a change of hovered tile does.
				refreshController.Execute();
			}
			// Updated even to null, so moving onto empty space clears the tracked hover tile.
			currentHoverItem = hoverItemUnderMouse;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			// Only the Hovered flag is cleared here; currentHoverItem keeps its reference, and the
			// next OnMouseMove compares against it.
			if (currentHoverItem != null)
			{
				currentHoverItem.Hovered = false;
				refreshController.Execute();
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			if (VScrollbar.Visible)
			{
				// invert because delta is +ve for scrolling up
				int mouseWheelChange = -e.Delta / 120;
				// Example: one wheel notch down gives Delta -120 and moves the top row down by 1.
				// The result is clamped between 0 and Maximum - LargeChange + 1, the highest value
				// the scrollbar itself lets a user reach. A delta smaller than 120 rounds to no
				// movement.
				VScrollbar.Value = Math.Max(0, Math.Min(VScrollbar.Value + mouseWheelChange, VScrollbar.Maximum - VScrollbar.LargeChange + 1));
				RecalcScrollbarParams();
				refreshController.Execute();
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Focus changes repaint because both the outer border and the tile border colours
			// depend on Focused.
			refreshController.Execute();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			refreshController.Execute();
		}
		#endregion Events
		#endregion Win32 overrides

		#region Private Methods

		private void DrawBorder(Graphics graphics)
		{
			Rectangle borderRect = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
			using (Pen borderPen = new Pen(Focused ? Color.DarkGray : Color.LightGray, 1f))
			{
				graphics.DrawRectangle(borderPen, borderRect);
			}
		}

		private int CalcClientWidth()
		{
			// NOTE: we don't use the scrollbar's width if its not visible
			if (VScrollbar.Visible)
			{
				return (ClientRectangle.Width - VScrollbar.Width);
			}
			else
			{
				return ClientRectangle.Width;
			}
		}

		/// <summary>
		/// Counts whole tiles that fit. This returns 0 when the client is narrower than
		/// kMinItemSize: 50 px gives a width of 114, so none fit. Some callers guard against that
		/// with Math.Max(1, …).
		/// </summary>
		private int CalcItemsPerRow()
		{
			int actualClientWidth = CalcClientWidth();
			int minWidth = CalcItemWidth();
			return (actualClientWidth / minWidth);
		}

		/// <summary>
		/// Example: a 300 px client fits 4 minimum tiles with 44 px left over. Each tile gets 11
		/// more, so the width is 75 and 4 tiles fill the row exactly.
		/// </summary>
		private int CalcItemWidth()
		{
			// width
			int actualClientWidth = CalcClientWidth();
			int itemCount = Math.Max(1, actualClientWidth / kMinItemSize);
			int extraWidth = (actualClientWidth % kMinItemSize) / itemCount;
			return kMinItemSize + extraWidth;
		}

		/// <summary>
		/// Pixels left after the whole tiles, caused by integer division. Example: 131 px gives 2
		/// tiles of 65 and 1 px spare. OnPaint adds half of this to the left edge.
		/// </summary>
		private int CalcMargins()
		{
			return (CalcClientWidth() - (CalcItemWidth() * CalcItemsPerRow()));
		}

		/// <summary>
		/// Example: 400 px high with 75 px tiles gives 5 full rows plus 1 partial row, so 6.
		/// </summary>
		private int CalcVisibleRows()
		{
			int itemWidth = CalcItemWidth();
			return (ClientRectangle.Height / itemWidth) + 1;
		}

		/// <summary>
		/// Slices the list from the first tile of the top row across the visible rows, including
		/// the partial one, capped at the last list index.
		/// </summary>
		List<GlyphTileViewItem> GetVisibleItems()
		{
			int itemWidth = CalcItemWidth();
			int visibleRowCount = ((ClientRectangle.Height / itemWidth) + 1);
			int itemsPerRow = CalcItemsPerRow();

			int currentRowIndex = VScrollbar.Value * itemsPerRow;
			int lastIndex = Math.Min(glyphViewItems.Count - 1, currentRowIndex + (itemsPerRow * visibleRowCount));

			return glyphViewItems.GetRange(currentRowIndex, lastIndex - currentRowIndex);
		}

		GlyphTileViewItem GetVisibleItemAt(Point pt)
		{
			int itemWidth = CalcItemWidth();
			// Adds the scrolled-off height (top row × tile width) to get an absolute row. Example:
			// y 100, scroll value 3 and width 75 give (100 + 225) / 75 = row 4.
			int pointRowIdx = (pt.Y + VScrollbar.Value * itemWidth) / itemWidth;
			int itemsPerRow = CalcItemsPerRow();
			GlyphTileViewItem result = null;

			int pointColIdx = pt.X / itemWidth;

			int itemIdx = (pointRowIdx * itemsPerRow) + pointColIdx;
			// Negative coordinates are rejected because integer division rounds toward zero and
			// would map them to row or column 0. A column past the row width is also rejected, so
			// a point in the right-hand margin hits nothing.
			if (pt.X >= 0 && pt.Y >= 0 && pointColIdx < itemsPerRow && itemIdx < this.glyphViewItems.Count && this.glyphViewItems.Count > 0)

			{
				result = glyphViewItems[itemIdx];
			}

			return result;
		}

		private void RecalcScrollbarParams()
		{
			int itemsPerRow = CalcItemsPerRow();
			int visibleRows = CalcVisibleRows();
			// Example: 10 tiles at 4 per row give 3 rows. The divisor is floored at 1 so a narrow
			// client still yields a finite row count.
			int realizedRows = (int)Math.Ceiling(glyphViewItems.Count / Math.Max(1, (double)itemsPerRow));

			// horiz or vertical, same-same.
			if ((realizedRows * CalcItemWidth()) > Height)
			{
				VScrollbar.SmallChange = 1;
				VScrollbar.LargeChange = Math.Max(1, visibleRows - 1);
				// Example: 20 rows and 6 visible rows give LargeChange 5 and Maximum 19. The top
				// row can then reach 15, which shows rows 15 to 19 plus the partial slot.
				VScrollbar.Maximum = Math.Max(visibleRows + 1, (realizedRows - visibleRows + VScrollbar.LargeChange));
				VScrollbar.Visible = true;
			}
			else
			{
				VScrollbar.Maximum = 0;
				VScrollbar.Visible = false;
			}
		}

		private void HandleMouseClick(Point location, MouseButtons buttons)
		{
			GlyphTileViewItem item = GetVisibleItemAt(location);
			// Other buttons are ignored. A click on empty space passes null to SelectItem, which
			// keeps the current selection but still raises OnGlyphSelected for it.
			if (buttons == MouseButtons.Left || buttons == MouseButtons.Right)
			{
				SelectItem(item);
			}
		}

		void FireGlyphSelectionChangedEvent()
		{
			// Only name, value, keystroke and glyph ID are copied. With no selection, handlers
			// receive a freshly constructed Codepoint.
			Codepoint codepoint = new Codepoint();
			if (currentSelection != null)
			{
				codepoint.Name = currentSelection.CodepointName;
				codepoint.Value = currentSelection.CodepointValue;
				codepoint.Keystroke = currentSelection.CodepointKeystroke;
				codepoint.GlyphID = currentSelection.CodepointGlyphID;
			}

			// fire codepoint event
			OnGlyphSelected(codepoint);
		}

		void SelectItem(GlyphTileViewItem item)
		{
			// A null item always counts as a change, so the event fires. Reselecting the current
			// tile fires nothing but still scrolls and repaints.
			bool fireSelectionChange = (item == null || item != currentSelection);

			if (item != null)
			{
				// The flags live on the tiles themselves, and GlyphTileViewItem reads them to pick
				// its border colour and width.
				item.Selected = true;

				// Deselect prior item (if any different from new item)
				if (item != currentSelection && currentSelection != null)
				{
					currentSelection.Selected = false;
				}

				currentSelection = item;
				// Remembered so the next SetCodepoints can reselect this glyph by ID.
				currentSelectionGlyphID = item.CodepointGlyphID;

				// Scroll the item into view
				ScrollItemIntoView(item);
				refreshController.Execute();
			}

			if (fireSelectionChange)
			{
				FireGlyphSelectionChangedEvent();
			}
		}

		void ScrollItemIntoView(GlyphTileViewItem item)
		{
			int itemIndex = glyphViewItems.IndexOf(item);
			if (itemIndex != -1)
			{
				int itemsPerRow = Math.Max(1, CalcItemsPerRow());
				// Counts only fully visible rows; the partial bottom row is excluded.
				int visibleRows = CalcVisibleRows() - 1;

				int currentRowIdx = VScrollbar.Value;
				int selectionRowIdx = itemIndex / itemsPerRow;

				// Scrolls only when the selected row is above the top row or below the last fully
				// visible row.
				if ((selectionRowIdx < currentRowIdx) || (selectionRowIdx > (currentRowIdx + visibleRows - 1)))
				{
					int numTotalRows = glyphViewItems.Count / itemsPerRow;
					// Puts the selection on the top row, but no further down than numTotalRows -
					// visibleRows. Example: 100 tiles at 4 per row with 5 full rows; selecting
					// index 99 (row 24) sets min(24, 25 - 5) = 20.
					VScrollbar.Value = Math.Min(selectionRowIdx, numTotalRows - visibleRows);
				}
			}
		}

		private void DrawMessageText(Graphics graphics, string text)
		{
			StringFormat format = new StringFormat();
			format.FormatFlags = StringFormatFlags.LineLimit;
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Center;
			// The message is centred in the width that excludes the scrollbar. EllipsisPath
			// removes the middle of an over-long line rather than its end.
			format.Trimming = StringTrimming.EllipsisPath;

			graphics.DrawString(text, SystemFonts.CaptionFont, SystemBrushes.ControlText,
				new RectangleF(0, 0, CalcClientWidth(), this.Height), format);
		}

		#region Keyboard
		protected override bool ProcessCmdKey(ref Message m, Keys keyData)
		{
			// Set for every command key that reaches this control, before navigation runs and
			// whether or not the key is consumed.
			KeyHandled = true;

			// Returning true consumes the key. Keys that move no selection go on to the base
			// processing.
			return HandleKeyboardNavigation(keyData) || base.ProcessCmdKey(ref m, keyData);
		}

		bool HandleKeyboardNavigation(Keys key)
		{
			GlyphTileViewItem newSelection = default(GlyphTileViewItem);
			bool selectionChanged = false;

			// With no selection, no key is consumed here.
			if (currentSelection == null)
			{
				return false;
			}

			// keyData includes modifier flags, so Shift+Left or Ctrl+Home match no case.
			switch (key)
			{
				case Keys.Left:
					{
						// Left and Right walk the list order, crossing row ends, and clamp at the
						// first and last tile.
						int newIndex = Math.Max(currentSelection.Index - 1, 0);
						newSelection = glyphViewItems[newIndex];
						break;
					}
				case Keys.Right:
					{
						int newIndex = Math.Min(currentSelection.Index + 1, glyphViewItems.Count - 1);
						newSelection = glyphViewItems[newIndex];
						break;
					}
				case Keys.Up:
					{
						newSelection = GetNearestItemAbove(currentSelection.Index);
						break;
					}
				case Keys.Down:
					{
						newSelection = GetNearestItemBelow(currentSelection.Index);
						break;
					}
				case Keys.Home:
					{
						newSelection = glyphViewItems.FirstOrDefault();
						break;
					}
				case Keys.End:
					{
						newSelection = glyphViewItems.LastOrDefault();
						break;
					}
				case Keys.PageUp:
					{
						// PageUp and PageDown step by the fully visible row count (the partial row
						// is excluded).
						newSelection = GetNearestItemAbove(currentSelection.Index, CalcVisibleRows() - 1);
						break;
					}
				case Keys.PageDown:
					{
						newSelection = GetNearestItemBelow(currentSelection.Index, CalcVisibleRows() - 1);
						break;
					}
			}

			// Every handled key yields a tile while the list has items. The key is therefore
			// consumed even when clamping leaves the selection on the same tile.
			if (newSelection != null)
			{
				SelectItem(newSelection);
				selectionChanged = true;
			}

			if (selectionChanged)
			{
				refreshController.Execute();
			}

			return selectionChanged;
		}

		GlyphTileViewItem GetNearestItemAbove(int itemIdx, int rowsAbove = 1)
		{
			GlyphTileViewItem result = null;

			if (itemIdx >= 0 && itemIdx < glyphViewItems.Count)
			{
				int itemsPerRow = CalcItemsPerRow();

				// normal case: "up" lands on glyph in same column 1 row previous
				int itemBehindIdx = (itemIdx - (itemsPerRow * rowsAbove)) >= 0 ? itemIdx - (itemsPerRow * rowsAbove) : itemIdx;
				result = glyphViewItems[itemBehindIdx];
			}

			return result;
		}

		GlyphTileViewItem GetNearestItemBelow(int itemIdx, int rowsBelow = 1)
		{
			GlyphTileViewItem result = null;

			if (itemIdx >= 0 && itemIdx < glyphViewItems.Count)
			{
				int itemsPerRow = CalcItemsPerRow();

				// Unlike moving up, overshooting the end lands on the last tile. Example: 10
				// tiles, 4 per row; moving down from index 7 targets 11, which gives 9.
				int itemAheadIdx = (itemIdx + (itemsPerRow * rowsBelow) < glyphViewItems.Count ? itemIdx + (itemsPerRow * rowsBelow) : glyphViewItems.Count - 1);
				result = glyphViewItems[itemAheadIdx];
			}

			return result;
		}
		#endregion Keyboard

		#region Throttle Management
		/// <summary>
		/// Refresh invalidates and repaints synchronously once the throttle fires.
		/// </summary>
		void RefreshController_Callback()
		{
			Refresh();
		}

		#endregion Throttle Management
		#endregion Private Methods

		#region Context Menu List Init

		private ContextMenuStrip contextMenu;
		private CopyMenuItem copyMenuItem;

		/// <summary>
		/// The container also owns the context menu created in InitializeComponent, so disposing it
		/// releases the menu.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlyphTileView));
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyMenuItem = new Suitcase.CopyMenuItem();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// VScrollbar
			// 
			resources.ApplyResources(this.VScrollbar, "VScrollbar");
			// 
			// contextMenu
			// 
			this.contextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyMenuItem});
			this.contextMenu.Name = "contextMenuStrip";
			resources.ApplyResources(this.contextMenu, "contextMenu");
			// 
			// copyMenuItem
			// 
			this.copyMenuItem.Name = "copyMenuItem";
			resources.ApplyResources(this.copyMenuItem, "copyMenuItem");
			this.copyMenuItem.Tag = Suitcase.EnablementManager.Action.Copy;
			// 
			// GlyphTileView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ContextMenuStrip = this.contextMenu;
			this.Name = "GlyphTileView";
			this.Controls.SetChildIndex(this.VScrollbar, 0);
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
