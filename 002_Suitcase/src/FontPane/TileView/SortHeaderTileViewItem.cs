/*
 * Header tile for a sort group: it is not selectable, starts expanded, asks to stay pinned at the
 * top of the visible rows, and shows its full name as a tooltip only over a truncated label.
 */
using System.Drawing;
using Suitcase.DataObjects;

namespace Suitcase.FontPane.TileView
{
	internal class SortHeaderTileViewItem : GroupedTileViewItem
	{
		public SortHeaderTileViewItem()
		{
			IsSelectable = false;
			IsExpanded = true;
		}

		//
		// SortHeaderTileViewItem properties
		//

		public SortHeaderDO SortHeader { get; set; }
		public bool IsSortNameTruncated { get; set; }

		//
		// TileViewItem properties
		//

		public override bool PinInView { get { return true; } }
		public override string DisplayName { get { return SortHeader.Name; } }

		//
		// TileViewItem methods
		//

		public override string GetTooltipText( Point pt )
		{
			// Relies on the renderer made by CreateRenderer. Computing the label rect also
			// refreshes IsSortNameTruncated, so the flag read below is current.
			Rectangle LabelTextRect = ( Renderer as SortHeaderTileViewItemRenderer ).GetSortHeaderLabelTextRect();
			string TooltipText = string.Empty;

			// Show Sort Name tooltip if the mouse is hovering and the value is truncated.
			if ( LabelTextRect.Contains( pt ) && IsSortNameTruncated )
			{
				TooltipText = DisplayName;
			}

			return TooltipText;
		}

		public override TileViewItemRenderer CreateRenderer( TileViewBase view )
		{
			return new SortHeaderTileViewItemRenderer( this, view );
		}
	}
}
