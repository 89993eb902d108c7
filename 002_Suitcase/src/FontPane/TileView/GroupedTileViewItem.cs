using System.Collections.Generic;

namespace Suitcase.FontPane.TileView
{
	/// <summary>
	///  TileViewItem that can contain TileViewItem's as children.  This allows the item to span multiple rows
	///  since it's representation highlight can run to the number of rows.
	/// </summary>
	public abstract class GroupedTileViewItem : TileViewItem
	{
		public GroupedTileViewItem()
		{
			Children = new List<TileViewItem>();
			// Headers are not scrollable rows; they share the scroll index of the next row.
			IsScrollable = false;
		}

		public virtual bool IsExpanded { get; set; }

		public IList<TileViewItem> Children { get; set; }
		public virtual bool PinInView { get { return false; } }
		public override bool IsSelected
		{
			get { return base.IsSelected; }
			set
			{
				base.IsSelected = value;
				// Passing the value down makes each child call back through
				// ChildSelectionStateChanged, so setting one parent runs that recount once per
				// selectable child.
				foreach ( TileViewItem tile in Children )
				{
					if ( tile.IsSelectable )
					{
						tile.IsSelected = value;
					}
				}
			}
		}

		public override bool IsDragSelected
		{
			get { return base.IsDragSelected; }
			set
			{
				base.IsDragSelected = value;
				foreach ( TileViewItem tile in Children )
				{
					if ( tile.IsSelectable )
					{
						tile.IsDragSelected = value;
					}
				}
			}
		}

		/// <summary>
		/// Called when a child's selection state changes.
		/// </summary>
		public void ChildSelectionStateChanged()
		{
			// Mass-setting selection will make this ping-pong.
			int selected = 0;
			int dragSelected = 0;
			foreach ( TileViewItem child in Children )
			{
				if ( child.IsSelected )
				{
					selected++;
				}
				if ( child.IsDragSelected )
				{
					dragSelected++;
				}
			}

			// Writes the base property directly, so children are not touched again and the loop
			// between parent and child ends. A group with no children counts as selected, since 0
			// == 0.
			base.IsSelected = selected == Children.Count;
			base.IsDragSelected = dragSelected == Children.Count;
		}
	}
}
