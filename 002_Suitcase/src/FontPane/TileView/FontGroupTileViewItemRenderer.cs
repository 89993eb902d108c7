/*
 * Paints a font group row in the tile view and works out the rectangles its parts occupy. OnPaint
 * lets the base renderer paint first, then draws the background, match icon, title, info labels
 * and disclosure arrow in that order, so later parts overlay earlier ones. The title, foundry and
 * sense rectangles are computed on demand from ItemClientRectangle, the activation icon rectangle
 * and the fixed column widths in FontInfoLabelsRenderer. Computing the title rectangle and drawing
 * the info labels both write truncation flags back onto the FontGroupTileViewItem, so the item can
 * use them outside painting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Suitcase.DataObjects;

namespace Suitcase.FontPane.TileView
{
	internal class FontGroupTileViewItemRenderer : GroupedTileViewItemRenderer
	{
		public FontGroupTileViewItemRenderer(TileViewItem item, TileViewBase view)
			: base(item, view)
		{
		}

		public override void OnPaint(Rectangle rect, Graphics gdc)
		{
			base.OnPaint(rect, gdc);

			DrawBackground(gdc);
			DrawFontMatchIcon(gdc);
			DrawTitleText(gdc);
			DrawInfoLabels(gdc);
			DrawDisclosureIcon(gdc);
		}

		/// <summary>
		/// Gives the title the room between the activation icon and the info labels on the right,
		/// but never less than kMinTitleTextWidth. For example, an item width of 600, info labels
		/// of 349, an activation icon ending at 30 and a text offset of 4 cap the width at 600 -
		/// 349 - 30 - 4 = 217. A title measured at 250 (255 with spacing) is then cut to 217 and
		/// flagged as truncated.
		/// </summary>
		public Rectangle GetFontLabelTextRect()
		{
			FontGroupTileViewItem groupItem = item as FontGroupTileViewItem;
			Rectangle itemRect = ItemClientRectangle;
			Rectangle measuredTitleTextRect = GetMeasuredTitleTextRect();
			Rectangle fontLabelTextRect = new Rectangle(
					measuredTitleTextRect.X,
					measuredTitleTextRect.Y,
					measuredTitleTextRect.Width + FontInfoLabelsRenderer.InfoLabelSpacing,
					measuredTitleTextRect.Height
				);
			int infoLabelsWidth = FontInfoLabelsRenderer.GetInfoLabelsWidth();
			Rectangle activationRect = GetActivationIconRect();


			fontLabelTextRect.Width = Math.Min(fontLabelTextRect.Width, itemRect.Width - infoLabelsWidth - activationRect.Right - kTextOffset);
			fontLabelTextRect.Width = Math.Max(fontLabelTextRect.Width, kMinTitleTextWidth);

			// The check uses the measured width without the added spacing, so the flag is set only
			// when the text itself loses room.
			groupItem.IsFontNameTruncated = fontLabelTextRect.Width < measuredTitleTextRect.Width;
			return fontLabelTextRect;
		}


		/// <summary>
		/// Places the foundry column a fixed 5 + 100 + 70 = 175 pixels in from the right edge,
		/// which leaves the font sense column to its right. The column is vertically centered on
		/// the measured text height.
		/// </summary>
		public Rectangle GetFoundryLabelTextRect()
		{
			FontGroupTileViewItem fontItem = item as FontGroupTileViewItem;

			Rectangle rect = ItemClientRectangle;
			Size stringSize = LabelRenderer.GetSize(fontItem.Font.Foundry, kInfoTextEmSize);

			Rectangle textRect = new Rectangle(
					rect.Right - FontInfoLabelsRenderer.InfoLabelSpacing - FontInfoLabelsRenderer.FoundryLabelWidth - FontInfoLabelsRenderer.FontSenseWidth,
					rect.Top + (rect.Height - stringSize.Height) / 2,
					FontInfoLabelsRenderer.FoundryLabelWidth,
					stringSize.Height
				);
			return textRect;
		}

		/// <summary>
		/// The font sense column takes the last 70 pixels of the row. Its left edge equals the
		/// foundry column's left plus 100 + 5, which is where DrawInfoLabels moves its pen for this
		/// label.
		/// </summary>
		public Rectangle GetFontSenseLabelTextRect()
		{
			FontGroupTileViewItem fontItem = item as FontGroupTileViewItem;

			Rectangle rect = ItemClientRectangle;
			Size stringSize = LabelRenderer.GetSize(fontItem.Font.Foundry, kInfoTextEmSize);

			Rectangle textRect = new Rectangle(
					rect.Right - FontInfoLabelsRenderer.FontSenseWidth,
					rect.Top + (rect.Height - stringSize.Height) / 2,
					FontInfoLabelsRenderer.FontSenseWidth,
					stringSize.Height
				);
			return textRect;
		}

		/// <summary>
		/// Only the width comes from measuring the full display name in the title font. X starts
		/// kTextOffset to the right of the activation icon, and Y and the height span the whole
		/// client rectangle.
		/// </summary>
		Rectangle GetMeasuredTitleTextRect()
		{
			Rectangle rect = ItemClientRectangle;
			Rectangle activationRect = GetActivationIconRect();
			Font titleFont;
			int txtWidth = 0;
			int X = 0;
			int Y = rect.Y;
			int textHeight = rect.Height;


			FontGroupTileViewItem groupItem = item as FontGroupTileViewItem;

 
			X = activationRect.Right + kTextOffset;

			using (titleFont = GetTitleTextFont())
			{
				txtWidth = TextRenderer.MeasureText(groupItem.DisplayName, titleFont).Width;
			}

			
			Rectangle textRect = new Rectangle(X, Y, txtWidth, textHeight);
			return textRect;
		}

		void DrawDisclosureIcon(Graphics gdc)
		{
			FontGroupTileViewItem groupItem = item as FontGroupTileViewItem;
		
			if (string.Equals(groupItem.Font._fontMatchIcon, "FontMatch_missing")) {
				return;
					//Do not show disclosure image for missing.
			}
			
			Rectangle rect = GetDisclosureIconRect();
			// Uses a down arrow when the group is expanded and a right arrow when it is collapsed,
			// drawn one pixel below the rectangle top.
			Bitmap img = groupItem.IsExpanded ? SuitcaseResources.DownIcon : SuitcaseResources.RightIcon;
			Point drawPt = new Point(rect.X, rect.Y + 1);
			gdc.DrawImage(img, drawPt);
		}

		void DrawFontMatchIcon(Graphics gdc)
		{
			FontGroupTileViewItem groupItem = item as FontGroupTileViewItem;
			gdc.DrawImage(groupItem.Font.FontMatchIcon, GetActivationIconRect());
		}

		void DrawTitleText(Graphics gdc)
		{
			Font titleFont;
		
			using (titleFont = GetTitleTextFont())
			{
				FontGroupTileViewItem groupItem = item as FontGroupTileViewItem;
				string titleText = groupItem.Font.DisplayName;
				Rectangle titleTextRect = GetFontLabelTextRect();

				// WordEllipsis shortens the title inside the rectangle from GetFontLabelTextRect,
				// and that call also updates IsFontNameTruncated as a side effect of painting.
				gdc.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				TextRenderer.DrawText(
						gdc,
						titleText,
						titleFont,
						titleTextRect,
						SuitcaseColors.BlackText,
						TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.WordEllipsis
					);
			}
		}

		void DrawInfoLabels(Graphics gdc)
		{
			bool isFoundryNameTruncated;
			bool isSenseNameTruncated;


			FontGroupTileViewItem groupItem = item as FontGroupTileViewItem;
			
			Rectangle foundryRect = GetFoundryLabelTextRect();
			Rectangle fontSenseRect = GetFontSenseLabelTextRect();

			// The truncation results for foundry and sense replace the item's previous flags on
			// every paint.
			if (groupItem != null)
			{
				FontInfoLabelsRenderer.DrawInfoLabels(
					gdc,
					foundryRect,
					groupItem.Font.Foundry,
					fontSenseRect,
					groupItem.Font.FontSense,
					groupItem.Font.Version,
					groupItem.Font.FontTypeLongName,
					SuitcaseColors.TileFontTypeText,
					out isFoundryNameTruncated,
					out isSenseNameTruncated
				);


				groupItem.IsFoundryNameTruncated = isFoundryNameTruncated;
				groupItem.IsFontSenseNameTruncated = isSenseNameTruncated;
			}
		}

	}

}
