using System.Collections.Generic;
using System.Linq;
using Suitcase.Utils;

namespace Suitcase.FontPane.TileView
{
	public class TileViewLayoutEngine
	{
		public TileViewLayoutEngine()
		{
		}

		/// <summary>
		/// The returned list is the cached layout itself, not a copy; it is replaced on each
		/// relayout, so callers holding it see the old rows after SetItems or a width change.
		/// </summary>
		public IList<IList<TileViewItem>> GetCachedViewLayout()
		{
			return itemsLayout;
		}

		public void Clear()
		{
			items.Clear();
			// Relayout is forced so the cached rows are emptied even when the width is unchanged.
			UpdateCachedLayout( true, layoutWidth );
			UpdateLookupMap();
		}

		public void SetItems( IList<TileViewItem> data, int viewWidth )
		{
			// The input list is copied, so later changes to the caller's list do not affect layout
			// until SetItems is called again.
			items = new List<TileViewItem>( data );
			UpdateCachedLayout( true, viewWidth );
			UpdateLookupMap();
		}

		// Returns the sum total height for all the item rows, including optional details row.
		public int GetSumTotalRowItemHeight( DetailsTileViewItem detailItem )
		{
			int sum = 0;

			foreach ( IList<TileViewItem> row in itemsLayout )
			{
				TileViewItem firstRowItem = row.FirstOrDefault();
				if ( firstRowItem != null )
				{
					sum += firstRowItem.Renderer.ItemHeight;
				}
			}

			// If target item is not null, then there is a detail view, this always takes a full row.
			if ( detailItem != null && detailItem.TargetItem != null )
			{
				sum += detailItem.Renderer.ItemHeight;
			}

			return sum;
		}

		// Returns total number of rows that are scrollable (i.e. not fixed like headers).
		public int GetTotalScrollableRowCount()
		{
			// Counts only rows whose first item is scrollable, so pinned headers and the details
			// row are excluded.
			return CalcScrollableRowCount( itemsLayout );
		}

		public int CalcVisibleScrollableRowCount( int scrollbarPos, int viewHeight, DetailsTileViewItem detailsItem )
		{
			IList<IList<TileViewItem>> rows = GetVisibleItems( scrollbarPos, viewHeight, detailsItem );
			return CalcScrollableRowCount( rows );
		}

		public bool IsEmpty { get { return items.Count == 0; } }

		// Returns item rows visible starting at the specified scroll bar pos.
		// The rows returned will also guarantee to include the header row in the returned set.
		public IList<IList<TileViewItem>> GetVisibleItems( int scrollbarPos, int maxHeight, DetailsTileViewItem detailsItem )
		{
			List<IList<TileViewItem>> sliceRows = new List<IList<TileViewItem>>();

			// Finds the first layout row whose ScrollRow equals the scroll position; -1 means
			// nothing is returned.
			int firstRowArrayIdx = FindScrollableRow( itemsLayout, scrollbarPos );

			if ( firstRowArrayIdx >= 0 )
			{
				int sliceRowHeight = 0;
				int sourceRowArrayIdx = firstRowArrayIdx;
				// Stops once the gathered height reaches maxHeight, so the last row may be only
				// partly visible.
				for ( ; sliceRowHeight < maxHeight && sourceRowArrayIdx < itemsLayout.Count; ++sourceRowArrayIdx )
				{
					IList<TileViewItem> row = itemsLayout[sourceRowArrayIdx];
					// Assumes every row has at least one item; all items in a row share the first
					// item's height.
					int rowItemHeight = row.FirstOrDefault().Renderer.ItemHeight;
					bool showFontDetailsView = false;

					sliceRows.Add( row );
					if ( detailsItem != null && detailsItem.TargetItem != null )
					{
						foreach ( TileViewItem rowItem in row )
						{
							if ( rowItem != null && rowItem.Equals( detailsItem.TargetItem ) )
							{
								showFontDetailsView = true;
								break;
							}
						}
					}

					if ( showFontDetailsView )
					{
						// The details row goes directly under the row holding its target item and
						// adds its own height to the slice.
						sliceRows.Add( new List<TileViewItem>() { detailsItem } );
						sliceRowHeight += detailsItem.Renderer.ItemHeight;
					}

					sliceRowHeight += rowItemHeight;
				}

				// Check if we need to unpin header and place it first.
				if ( !RowIsPinnable( sliceRows.FirstOrDefault() ) )
				{
					// Go in reverse starting from last row accessed to find the next Header row for pinning.
					for ( sourceRowArrayIdx = firstRowArrayIdx; sourceRowArrayIdx >= 0; --sourceRowArrayIdx )
					{
						GroupedTileViewItem item = itemsLayout[sourceRowArrayIdx].FirstOrDefault() as GroupedTileViewItem;
						if ( item != null && item.PinInView )
						{
							sliceRows.Insert( 0, new List<TileViewItem>() { item } );
							break;
						}
					}
				}
			}

			return sliceRows;
		}

		// Convenient function to return all items of specified type.
		public IList<T> GetAllItemsByType<T>( bool excludeCollapsedChildren ) where T : TileViewItem
		{
			return GetAllItemsByType<T>( items, excludeCollapsedChildren );
		}

		// Returns a list of all selectable items. Used for rubber band selection.
		public IList<TileViewItem> GetAllSelectableItems( bool excludeCollapsedChildren )
		{
			return new List<TileViewItem>( GetAllItems( items, excludeCollapsedChildren ).Where( item => item.IsSelectable ) );
		}

		/// <summary>
		///  Updates the view items layout within the viewing window according to current items added, view window height and width.
		/// </summary>
		/// <param name="force"> Force update the layout even if the viewWidth is unchanged. </param>
		/// <param name="viewWidth"> Current view width.This is the mainframe S.View.TileViewStaticClientArea dimensions,
		///  see TileViewContainer.DoLayout() for more info. </param>
		public void UpdateCachedLayout( bool force, int viewWidth )
		{
			if ( force || layoutWidth != viewWidth )
			{
				List<IList<TileViewItem>> rows = new List<IList<TileViewItem>>();

				// Collapsed children are left out, so they take no row and get no Row or
				// ScrollRow.
				List<TileViewItem> allItemsFlat = GetAllItems( items, true );
				int scrollableRowIndex = 0;
				for ( int itemIdx = 0; itemIdx < allItemsFlat.Count; )
				{
					IList<TileViewItem> rowItems = GetRowItems( allItemsFlat, itemIdx,
																rows.Count,
																scrollableRowIndex,
																viewWidth );

					// Only scrollable rows advance the scroll index; headers share the index of
					// the next scrollable row. With header, two item rows, header, item row the
					// ScrollRow values are 0, 0, 1, 2, 2.
					if ( rowItems.Count == 0 )
					{
						itemIdx++;
						continue;
					}

					if ( rowItems.FirstOrDefault().IsScrollable )
					{
						scrollableRowIndex++;
					}

					rows.Add( rowItems );
					// GetRowItems always takes at least the starting item when it has a renderer,
					// so the loop moves forward; an empty row is not added and its starting item is
					// passed over.
					itemIdx += rowItems.Count;
				}

				itemsLayout = rows;
				layoutWidth = viewWidth;
			}
		}

		/// <summary>
		/// Counts rows above 'row' whose total height, added upward, stays strictly below
		/// viewHeight. With rows 30 high and viewHeight 100, three rows fit (30, 60, 90).
		/// </summary>
		public int CalcFullyVisibleRowsAbove( int row, int viewHeight )
		{
			int fullyVisibleRows = 0;
			if ( row > 0 )
			{
				int height = 0;
				for ( int i = row - 1; i >= 0; --i )
				{
					TileViewItem firstRowItem = itemsLayout[i].FirstOrDefault();
					height += firstRowItem.Renderer.ItemHeight;
					// The loop keeps going after the height passes viewHeight; later rows are
					// simply not counted.
					if ( height < viewHeight )
					{
						fullyVisibleRows++;
					}
				}
			}
			return fullyVisibleRows;
		}

		public TileViewItem FindItemByHashCode( int hashCode )
		{
			TileViewItem result = null;
			// Returns null when no item has that hash code.
			itemLookup.TryGetValue( hashCode, out result );
			return result;
		}

		private void UpdateLookupMap()
		{
			// Collapsed children are included so lookup still finds them by hash code.
			var allItems = GetAllItems( items, false ); // iterate all items so lookup includes children
			itemLookup.Clear();
			foreach ( TileViewItem item in allItems )
			{
				int hashCode = item.GetHashCode();
				// Items with equal hash codes overwrite each other; the last one visited wins.
				itemLookup[hashCode] = item;
			}
		}

		// totalRows must be a flatten list of the *visible* layout of rows.
		// For perf-sensitive code, wouldn't want to use this, but in the current
		// form, only a few rows are ever accessed at a time, and this function is
		// called to verify whether we need to scroll a row.
		private int CalcScrollableRowCount( IList<IList<TileViewItem>> rows )
		{
			int result = 0;
			foreach ( IList<TileViewItem> row in rows )
			{
				TileViewItem firstRowItem = row.FirstOrDefault();
				// Throws on an empty row, since FirstOrDefault returns null.
				if ( firstRowItem.IsScrollable )
				{
					result++;
				}

			}
			return result;
		}

		private IList<T> GetAllItemsByType<T>( IList<TileViewItem> items, bool excludeCollapsedChildren )
								   where T : TileViewItem
		{
			List<T> result = new List<T>();
			foreach ( TileViewItem item in items )
			{
				GroupedTileViewItem groupItem = item as GroupedTileViewItem;

				if ( item is T )
				{
					result.Add( item as T );
				}

				if ( groupItem != null && groupItem.Children != null )
				{
					// Recursively dig into grouped items.
					if ( !excludeCollapsedChildren || groupItem.IsExpanded )
					{
						result.AddRange( GetAllItemsByType<T>( groupItem.Children, excludeCollapsedChildren ) );
					}
				}
			}
			return result;
		}

		private int FindScrollableRow( IList<IList<TileViewItem>> allRows, int scrollbarPos )
		{
			int firstRow = -1;
			if ( scrollbarPos >= 0 )
			{
				// The search begins at index scrollbarPos, which relies on ScrollRow never being
				// greater than the row index, as headers only add rows.
				for ( int i = scrollbarPos; i < allRows.Count; ++i )
				{
					if ( allRows[i].FirstOrDefault().ScrollRow == scrollbarPos )
					{
						firstRow = i;
						break;
					}
				}
			}
			return firstRow;
		}

		private static bool RowIsPinnable( IList<TileViewItem> row )
		{
			GroupedTileViewItem rowItem = row == null ? null : row.FirstOrDefault() as GroupedTileViewItem;
			return rowItem != null && rowItem.PinInView;
		}

		private List<TileViewItem> GetAllItems( IList<TileViewItem> items, bool excludeCollapsedChildren )
		{
			List<TileViewItem> result = new List<TileViewItem>();
			foreach ( TileViewItem item in items )
			{
				GroupedTileViewItem groupItem = item as GroupedTileViewItem;
				result.Add( item );

				if ( groupItem != null && groupItem.Children != null )
				{
					// For child items, need to flatten the grid into rows, similar to
					// how we flatten the parent.
					if ( groupItem.IsExpanded || !excludeCollapsedChildren )
					{
						result.AddRange( GetAllItems( groupItem.Children, excludeCollapsedChildren ) );
					}
				}
			}
			return result;
		}

		/// <summary>
		///  Retrieves a single layout row's items from the full set of view items, accounting for alignment pixel height.
		/// </summary>
		/// <param name="items">Full set of view items.</param>
		/// <param name="rowStartingIdx">Index in <paramref name="items"/> at which to begin building the row.</param>
		/// <param name="viewRowIdx">Actual layout row (Y row) that this row belongs in.</param>
		/// <param name="scrollableRowIdx">Scrollable row index assigned to the row's items.</param>
		/// <param name="maxWidth">Total pixel width, decrement on each subsequent insert.</param>
		private IList<TileViewItem> GetRowItems( IList<TileViewItem> items, int rowStartingIdx,
											   int viewRowIdx, int scrollableRowIdx, int maxWidth )
		{
			List<TileViewItem> rowItems = new List<TileViewItem>();

			int curWidth = 0;
			int column = 0;
			// curWidth is the sum of item widths seen so far, counting items that did not fit, and
			// stops the row once it reaches maxWidth.
			for ( int itemIdx = rowStartingIdx; itemIdx < items.Count && curWidth < maxWidth; ++itemIdx )
			{
				TileViewItem item = items[itemIdx];

				// Items maybe initially added prior to a renderer being assigned (for layout purposes).
				if ( item.Renderer != null )
				{
					int itemWidth = item.Renderer.ItemWidth;
					// The first item is always placed, even if too wide or full width, so every
					// row holds at least one item. Later items must be normal width and leave the
					// total strictly below maxWidth.
					if ( rowStartingIdx == itemIdx ||
						 itemWidth != TileViewItemRenderer.FullWidth && ( curWidth + itemWidth < maxWidth ) )
					{
						item.ScrollRow = scrollableRowIdx;
						item.Row = viewRowIdx;
						item.Column = column++;
						rowItems.Add( item );
					}

					// Full width items take up the entire row.
					if ( itemWidth == TileViewItemRenderer.FullWidth ) break;

					curWidth += itemWidth;
				}
			}
			return rowItems;
		}

		/// <summary>
		/// -1 guarantees the first UpdateCachedLayout call differs from any real width.
		/// </summary>
		private int layoutWidth = -1;
		private IDictionary<int, TileViewItem> itemLookup = new Dictionary<int, TileViewItem>();
		private List<TileViewItem> items = new List<TileViewItem>();
		private IList<IList<TileViewItem>> itemsLayout = new List<IList<TileViewItem>>();
	}
}
