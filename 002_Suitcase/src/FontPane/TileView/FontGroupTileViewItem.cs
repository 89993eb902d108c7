using Suitcase.DataObjects;

namespace Suitcase.FontPane.TileView
{
	/// <summary>
	/// QuickMatch result tile: a font, with its matches as children shown when expanded.
	/// </summary>
	class FontGroupTileViewItem : GroupedTileViewItem
	{
		public FontGroupTileViewItem() : base()
		{
			this.IsSelectable = true;
			base.IsExpanded = false;
		}

		public FontDO Font { get; set; }

		// Set by the renderer while painting; the tooltips read them.
		public bool IsFontNameTruncated { get; set; }
		public bool IsFoundryNameTruncated { get; set; }
		public bool IsFontSenseNameTruncated { get; set; }

		public override string DisplayName
		{
			get { return this.Font.DisplayName; }
		}

		/// <summary>
		/// The full text of a label shows only over that label while it is cut off.
		/// </summary>
		public override string GetTooltipText(System.Drawing.Point pt)
		{
			FontGroupTileViewItemRenderer renderer = this.Renderer as FontGroupTileViewItemRenderer;
			string tooltipText = string.Empty;

			if (renderer != null)
			{
				if (this.IsFontNameTruncated && renderer.GetFontLabelTextRect().Contains(pt))
				{
					tooltipText = this.DisplayName;
				}
				else if (this.IsFoundryNameTruncated && renderer.GetFoundryLabelTextRect().Contains(pt))
				{
					tooltipText = this.Font.Foundry;
				}
				else if (this.IsFontSenseNameTruncated && renderer.GetFontSenseLabelTextRect().Contains(pt))
				{
					tooltipText = this.Font.FontSense;
				}
			}
			return tooltipText;
		}

		public override TileViewItemRenderer CreateRenderer(TileViewBase view)
		{
			return (new FontGroupTileViewItemRenderer(this, view));
		}
	}
}
