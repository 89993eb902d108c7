/*
 * Paints a sort header as a full-width, 28 px band: a background fill, top and bottom border
 * lines, then the bold sort name. The name's rectangle is measured from the text and clamped
 * between 30 px and the row width. That clamping also records on the item whether the name is cut
 * off, which the item's tooltip relies on.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Suitcase.FontPane.TileView
{
	internal class SortHeaderTileViewItemRenderer : TileViewItemRenderer
	{
		private const float kTitleFontEm = 11.0f;
		private const int kMinTitleTextWidth = 30;

		private const float kInfoTextEmSize = 8.5f;
		private const int kTextOffset = 4;
		private const int kInfoLabelSpacing = 8;

		public SortHeaderTileViewItemRenderer( TileViewItem item, TileViewBase view )
			: base( item, view )
		{
		}

		//
		// TileViewItemRenderer
		//

		public override void SetCursor( Point mousePos )
		{
			// Header rows show the default arrow cursor wherever the mouse is.
			view.Cursor = Cursors.Default;
		}

		public override void OnPaint( Rectangle rect, Graphics gdc )
		{
			base.OnPaint( rect, gdc );
			// The background is drawn first, so the title text paints over it.
			DrawBackground( gdc );
			DrawTitleText( gdc );
		}

		public Rectangle GetSortHeaderLabelTextRect()
		{
			SortHeaderTileViewItem sortHeaderTileViewItem =
				item as SortHeaderTileViewItem;
			Rectangle RowBounds = ItemBounds;
			Rectangle MeasuredTextRect = GetMeasuredTitleTextRect();
			Rectangle LabelTextRect = new Rectangle( MeasuredTextRect.X, MeasuredTextRect.Y, MeasuredTextRect.Width, MeasuredTextRect.Height );
			// A 500 px name in a 400 px row clamps to 400 and counts as truncated, while a 20 px
			// name widens to 30 and does not. Max runs last, so a row under 30 px still gives 30.
			LabelTextRect.Width = System.Math.Min( LabelTextRect.Width, RowBounds.Width );
			LabelTextRect.Width = System.Math.Max( LabelTextRect.Width, kMinTitleTextWidth );
			// This is written on every call, including each paint.
			sortHeaderTileViewItem.IsSortNameTruncated = LabelTextRect.Width < MeasuredTextRect.Width;

			return LabelTextRect;
		}

		//
		// TileViewItemRenderer properties
		//

		public override Padding Padding
		{
			get
			{
				return new Padding( 0, 0, 0, 0 );
			}
		}

		public override int ItemHeight
		{
			get { return 28; }
		}

		/// <summary>
		/// FullWidth makes the layout engine end the row after this item, so the header sits alone
		/// on its row.
		/// </summary>
		public override int ItemWidth { get { return FullWidth; } }

		//
		// Private methods
		//

		private Rectangle GetMeasuredTitleTextRect()
		{
			Rectangle RowBounds = ItemBounds;

			// The left edge is a fixed 4 px, not offset from the item's X.
			int titleLeft = kTextOffset;
			int titleTextWidth = 0;
			SortHeaderTileViewItem headerItem = item as SortHeaderTileViewItem;
			using ( Font f = GetTitleTextFont() )
			{
				titleTextWidth = TextRenderer.MeasureText( headerItem.SortHeader.Name, f ).Width;
			}

			// Using the full row height lets VerticalCenter center the name in the band.
			Rectangle titleRect = new Rectangle(
				titleLeft,
				RowBounds.Y,
				titleTextWidth,
				RowBounds.Height );

			return titleRect;
		}

		private void DrawBackground( Graphics gdc )
		{
			Rectangle itemBounds = this.ItemBounds;

			using ( SolidBrush brush = new SolidBrush( SuitcaseColors.SortHeaderBackground ) )
			{
				gdc.FillRectangle( brush, itemBounds );
			}

			using ( Pen borderPen = new Pen( SuitcaseColors.FamilyBorder ) )
			{
				gdc.DrawLine(
					borderPen,
					new Point( itemBounds.Left, itemBounds.Top ),
					new Point( itemBounds.Right, itemBounds.Top ) );

				gdc.DrawLine(
					borderPen,
					new Point( itemBounds.Left, itemBounds.Bottom ),
					new Point( itemBounds.Right, itemBounds.Bottom ) );
			}
		}

		private void DrawTitleText( Graphics gdc )
		{
			using ( Font font = GetTitleTextFont() )
			{
				SortHeaderTileViewItem sortHeaderTileViewItem =
					item as SortHeaderTileViewItem;

				Rectangle labelTextRect = GetSortHeaderLabelTextRect();

				gdc.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				TextRenderer.DrawText(
					gdc,
					sortHeaderTileViewItem.SortHeader.Name,
					font,
					labelTextRect,
					SuitcaseColors.BlackText,
					TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis );
			}
		}

		/// <summary>
		/// Bold 11 em dialog-family font; the caller disposes it.
		/// </summary>
		private Font GetTitleTextFont()
		{
			using ( System.Drawing.FontFamily fontFamily = SystemFonts.DialogFont.FontFamily )
			{
				return new Font(
					fontFamily.Name,
					kTitleFontEm,
					FontStyle.Bold );
			}
		}
	}
}
