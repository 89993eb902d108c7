/*
 * Defines the list-mode document row item and the renderer for the expanded details area under a
 * document. The row item exposes the document's file name, its tooltips and a truncation flag that
 * TrackedDocumentFullRowTileRenderer sets while painting. On each paint, the details renderer
 * sizes and positions the item's panel inside the tile. It then draws a triangular pointer above
 * the panel, aimed at the x coordinate reported by the target item's renderer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using Suitcase.Utils;
using Suitcase.DataObjects;



namespace Suitcase.FontPane.TileView
{
	internal class TrackedDocumentFullRowTileViewItem : GroupedTileViewItem 
	{
		#region Ctor
		public TrackedDocumentFullRowTileViewItem() : base()
		{
			IsSelectable = true;
			IsExpanded = false;
			IsScrollable = true;
		}
		#endregion

		#region Properties
		public override string DisplayName
		{
			get
			{
				// Document must be set first; only the file name part of its path is returned.
				return Path.GetFileName(Document.Path);
			}
		}

		public TrackedDocumentDO Document { get; set; }
		public bool IsFileNameTruncated { get; set; }
		#endregion


		#region Methods

		public override string GetTooltipText(Point pt)
		{
			TrackedDocumentFullRowTileRenderer rendererTs = Renderer as TrackedDocumentFullRowTileRenderer;
			string ret = string.Empty;

			if (rendererTs != null)
			{
				Rectangle fileNameTextRect = rendererTs.GetFileNameTextRect();
			
				// The full name appears only when the last paint found it truncated and the
				// pointer is on the name. Otherwise the document tooltip shows over the status
				// icon, and only when a list icon is drawn there.
				if (IsFileNameTruncated && fileNameTextRect.Contains(pt))
				{
					ret = this.DisplayName;
				}
				else if (this.Document.ListIcon != null)
				{
					Rectangle tileIconRect = rendererTs.GetStatusIconRect();

					if (tileIconRect.Contains(pt))
					{
						ret = this.Document.Tooltip;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Items for the same document hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return Document.GetHashCode();
		}

		public override TileViewItemRenderer CreateRenderer(TileViewBase view)
		{
			return new TrackedDocumentFullRowTileRenderer(this, view);
		}
		#endregion
	}

	public class TrackedDocumentDetailsTileViewItemRenderer : TileViewItemRenderer
	{
		#region Fields
		static readonly int kArrowWidth = 20;
		static readonly int kArrowHeight = 15;
		#endregion

		#region Ctor
		public TrackedDocumentDetailsTileViewItemRenderer(TileViewItem item, TileViewBase view)
			: base(item, view)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Leaves the cursor unchanged.
		/// </summary>
		public override void SetCursor(Point mousePos)
		{

		}
		public override void OnPaint(Rectangle rect, Graphics gdc)
		{
			TrackedDocumentDetailsTileViewItem item = this.item as TrackedDocumentDetailsTileViewItem;
			base.OnPaint(rect, gdc);

			// Padding is 5 on every side, so Horizontal and Vertical are both 10. The two Inflate
			// calls together shift the rectangle 20 pixels right and 15 down and shrink it by 40
			// by 30. A 360-high tile therefore gives a 330-high panel whose top sits one arrow
			// height below the tile top.
			rect.Inflate(-Padding.Horizontal, -Padding.Vertical);
			rect.Inflate(-Padding.Horizontal, -(kArrowHeight - Padding.Vertical));
			item.Panel.Size = rect.Size;
			item.Panel.Location = rect.Location;
			// Runs after the panel is placed, because DrawArrow reads the panel's Bounds.Top.
			DrawArrow(rect, gdc, item);
		}
		public override int ItemHeight
		{
			get
			{
				return 360;
			}
		}
		public override int ItemWidth
		{
			get
			{
				return TileViewItemRenderer.FullWidth;
			}
		}
		public override Padding Padding
		{
			get
			{
				return new Padding(5, 5, 5, 5);
			}
		}
		void DrawArrow(Rectangle rect, Graphics gdc, TrackedDocumentDetailsTileViewItem detailsItem)
		{
			

			using (GraphicsPath path = new GraphicsPath())
			{
				int centerX = detailsItem.TargetItem.Renderer.GetDetailArrowXCoord();
				Color brushColor = SuitcaseColors.TileBorder;
				int top = detailsItem.Panel.Bounds.Top;
				List<Point> arrowPoints = new List<Point>();
				// Builds a triangle with a 20-pixel base on the panel's top edge and its tip 15
				// pixels above, centered on centerX.
				arrowPoints.Add(new Point(centerX - kArrowWidth / 2, top));
				arrowPoints.Add(new Point(centerX, top - kArrowHeight));
				arrowPoints.Add(new Point(centerX + kArrowWidth / 2, top));
	
				path.AddLines(arrowPoints.ToArray());
				path.CloseAllFigures();
				using (SolidBrush brush = new SolidBrush(brushColor))
				{
					gdc.FillPath(brush, path);
				}
			}
		}
		#endregion
	}
}
