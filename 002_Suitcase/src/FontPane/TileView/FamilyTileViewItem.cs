/*
 * Represents one font family as a selectable, collapsible group tile whose data comes from a
 * FamilyDO. The two truncation flags are public and are not set here. GetTooltipText reads them
 * together with the label rectangles of its FamilyTileViewItemRenderer to choose between the full
 * family name, the foundry name and the family's own tooltip. Collapsing the tile turns scrolling
 * back on and, when the tile itself is not selected, deselects every child.
 */
using Suitcase.DataObjects;
using Suitcase.DataObjects.FontPane;

namespace Suitcase.FontPane.TileView
{
	class FamilyTileViewItem : GroupedTileViewItem
	{
	public FamilyTileViewItem () : base()
	{
	  this.IsSelectable = true;
	  // Sets the base property directly, so the override below (scrolling and child deselection)
	  // does not run during construction.
	  base.IsExpanded = false;
	}
		//
	//	public properties
	//
	public FamilyDO Family
	{
	  get;
	  set;
	}
	//-----
	public bool IsFamilyNameTruncated
	{
	  get
	  {
		return (this.isFamilyNameTruncated);
	  }
	  set
	  {
		this.isFamilyNameTruncated = value;
	  }
	}
	//-----
	public bool IsFoundryNameTruncated
	{
	  get
	  {
		return (this.isFoundryNameTruncated);
	  }
	  set
	  {
		this.isFoundryNameTruncated = value;
	  }
	}
	//
	//	overrides
	//
	public override bool IsExpanded
	{
	  get
	  {
		return base.IsExpanded;
	  }
	  set
	  {
		base.IsExpanded = value;

		// IsScrollable is always the inverse of the expanded state.
		this.IsScrollable = !value;

		// Collapsing an unselected family deselects every child, so a collapsed, unselected group
		// leaves no child selected.
		if (!this.IsExpanded && !this.IsSelected)
		{
		  foreach (TileViewItem item in this.Children)
		  {
			item.IsSelected = false;
		  }
		}
	  }
	}
	//-----
	public override string DisplayName
	{
	  get
	  {
		return (this.Family.DisplayName);
	  }
	}
	//-----
	public override bool PinInView
	{
	  // Pinned only while the pane is sorted by name.
	  get {return (ConfigManager.Instance.SortColumn == SortColumn.Name);}
	}
	//
	//	public methods
	//
	public void MergeDataFrom(FamilyDataChangesDO dataChanges)
	{
	  this.Family.MergeDataFrom(dataChanges);
	}
	//-----
	public override string GetTooltipText(System.Drawing.Point pt)
	{
	  // Relies on Renderer being the FamilyTileViewItemRenderer made by CreateRenderer; a renderer
	  // of another type gives null here.
	  FamilyTileViewItemRenderer renderer =
		this.Renderer as FamilyTileViewItemRenderer;
	  System.Drawing.Rectangle familyNameRect =
		renderer.GetFamilyLabelTextRect();
	  System.Drawing.Rectangle foundryNameRect =
		renderer.GetFoundryLabelTextRect();

	  string tooltipText = string.Empty;
	  // Priority is a truncated family name under the point, then a truncated foundry name, then a
	  // non-empty family tooltip anywhere in the client rectangle. Otherwise the result is an
	  // empty string, so a point on an untruncated name label falls through to the family tooltip.
	  if (familyNameRect.Contains(pt) && this.IsFamilyNameTruncated)
	  {
		tooltipText = this.DisplayName;
	  }
	  else if (foundryNameRect.Contains(pt) && this.IsFoundryNameTruncated)
	  {
		tooltipText = this.Family.Foundry;
	  }
	  else if (this.Family.Tooltip != null && this.Family.Tooltip != string.Empty)
	  {
		System.Drawing.Rectangle itemRect = this.Renderer.ItemClientRectangle;
		if (itemRect.Contains(pt))
		{
		  tooltipText = this.Family.Tooltip;
		}
	  }
	  return tooltipText;
	}
	//-----
	public override int GetHashCode()
	{
	  // The hash follows the wrapped FamilyDO, so two items holding the same family object hash
	  // alike.
	  return this.Family.GetHashCode();
	}
	//-----
	public override TileViewItemRenderer
	  CreateRenderer(TileViewBase view)
	{
	  return (new FamilyTileViewItemRenderer(this, view));
	}
	//
	//	private data
	//
	private bool isFamilyNameTruncated = false;
	private bool isFoundryNameTruncated = false;
  }
}
