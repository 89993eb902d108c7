/*
 * A tile that belongs to a grouped parent and is scrollable; each time its selection or
 * drag-selection flag is set, it tells the parent, which recounts all its children to decide its
 * own flags.
 */
namespace Suitcase.FontPane.TileView
{
	public abstract class ChildTileViewItem : TileViewItem
	{
		public ChildTileViewItem( GroupedTileViewItem parent )
		{
			Parent = parent;
			IsScrollable = true;
		}

		public GroupedTileViewItem Parent { get; set; }
		// Propagate state changes to parents.
		public override bool IsSelected
		{
			get { return base.IsSelected; }
			set
			{
				GroupedTileViewItem parent = Parent;
				base.IsSelected = value;
				if ( parent != null )
				{
					parent.ChildSelectionStateChanged();
				}
			}
		}

		public override bool IsDragSelected
		{
			get { return base.IsDragSelected; }
			set
			{
				GroupedTileViewItem parent = Parent;
				base.IsDragSelected = value;
				if ( parent != null )
				{
					parent.ChildSelectionStateChanged();
				}
			}
		}
	}
}
