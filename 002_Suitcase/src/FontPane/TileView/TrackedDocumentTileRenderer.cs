/*
 * Paints one tracked document as a tile. A fixed 160x192 thumbnail box has a status icon below its
 * left corner, an info icon below its right corner and the file name centered between them, with a
 * border when the tile is selected. Every part's rectangle derives from GetThumbnailRect, which
 * sits inside ItemClientRectangle by the padding and border width, so changing those constants
 * moves everything together. The item size properties are built from the same constants. The
 * renderer caches the measured file name size and writes a truncation flag onto the
 * TrackedDocumentTileViewItem for its tooltips.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using Suitcase.Utils;
using Suitcase.DataObjects;

namespace Suitcase.FontPane.TileView
{
	// Tile View Cell
	// -----------------------------
	// === Thumbnail ===
	// [icon]  [text]  [icon]
	// -----------------------------



	internal class TrackedDocumentTileRenderer : TileViewItemRenderer
	{

		#region Fields
		static readonly int kBorderWidthSelected = 3;
		static readonly int kClientPadding = 5;
		public static readonly int kThumbnailWidth = 160;
		public static readonly int kThumbnailHeight = 192;
		static readonly int kIconTextHeight = 40;
		static readonly int kIconRectWidth = 32;
		static readonly int kIconRectHeight = 32;
		/// <summary>
		/// Measured on first need and kept for this renderer's lifetime; an empty size means it has
		/// not been measured yet.
		/// </summary>
		Size fileNameTextSize;
		#endregion

		#region Ctor
		public TrackedDocumentTileRenderer(TileViewItem item, TileViewBase view)
			: base(item, view)
		{
		}
		#endregion



		#region Properties
		public override void SetCursor(Point mousePos)
		{
			Rectangle infoIconRect = GetInfoIconRect();

			if (infoIconRect.Contains(mousePos))
			{
				view.Cursor = Cursors.Hand;
			}
			else
			{
				view.Cursor = Cursors.Default;
			}
		}
		public override void OnPaint(Rectangle rect, Graphics gdc)
		{
			// Shifts the paint rectangle by the left and top padding before the base renderer uses
			// it.
			rect.Offset(Padding.Left, Padding.Top);
			base.OnPaint(rect, gdc);
			DrawThumbnail(gdc);
			DrawFileNameText(gdc);
			DrawInfoIcon(gdc);
			DrawStatusIcon(gdc);
			DrawBorder(gdc);
		}
		public override int ItemHeight
		{
			get
			{
				// 192 + 4 * 5 + 2 * 3 + 40 = 258 pixels.
				return kThumbnailHeight + (kClientPadding * 4) + (kBorderWidthSelected * 2) + kIconTextHeight;
			}
		}
		public override int ItemWidth
		{
			get
			{
				// 160 + 6 * 5 + 2 * 3 = 196 pixels.
				return kThumbnailWidth + (kClientPadding * 6) + (kBorderWidthSelected * 2);
			}
		}
		public override Padding Padding
		{
			get
			{
				return new Padding(kClientPadding);
			}
		}

		public Rectangle GetFileNameTextRect()
		{
			Rectangle r = Rectangle.Empty;
			TrackedDocumentTileViewItem docItem = item as TrackedDocumentTileViewItem;
			if (docItem != null)
			{
				MeasureFileNameTextSize();

				using (Font titleFont = GetFileNameTextFont())
				{

					Rectangle infoIconRect = GetInfoIconRect();
					Rectangle statusIconRect = GetStatusIconRect();

					// The name spans the gap between the two icons: 160 - 32 - 32 = 96 pixels wide
					// and 32 high, starting at the status icon's top. Other item types get
					// Rectangle.Empty.
					int nameWidth = infoIconRect.Left - statusIconRect.Right;
				
					int x, y;
					x = statusIconRect.Right;
					y = statusIconRect.Y;

					r = new Rectangle(x, y, nameWidth, kIconRectHeight);
				}
			}

			return r;
		}

		public Rectangle GetInfoIconRect()
		{

			Rectangle thumbnailRect = GetThumbnailRect();
			int x = thumbnailRect.Right - kIconRectWidth;
			// Right-aligned with the thumbnail and starting at its bottom edge.
			int y = thumbnailRect.Bottom;
			return new Rectangle(x, y, kIconRectWidth, kIconRectHeight);
		}

		public Rectangle GetStatusIconRect()
		{

			Rectangle thumbnailRect = GetThumbnailRect();
			int x = thumbnailRect.Left;
			// Left-aligned with the thumbnail, one pixel below its bottom edge.
			int y = thumbnailRect.Bottom + 1;
			return new Rectangle(x, y, kIconRectWidth, kIconRectHeight);
		}

		protected virtual Color GetBorderColor()
		{
			Color borderColor = SuitcaseColors.TileBorder;

			// Drag selection takes priority, and the selection color depends on view focus.
			if (item.IsDragSelected)
			{
				borderColor = SuitcaseColors.TileBorderColorDragSelected;
			}
			else if (item.IsSelected)
			{
				if (view.ContainsFocus)
				{
					borderColor = SuitcaseColors.TileBorderColorFocused;
				}
				else
				{
					borderColor = SuitcaseColors.TileBorderColorNotFocused;
				}
			}

			return borderColor;
		}

		protected virtual void DrawBorder(Graphics gdc)
		{
			// Unselected tiles get no border; the 3-pixel pen is centered on the client
			// rectangle's edge.
			if (item.IsSelected || item.IsDragSelected)
			{
				Rectangle r = ItemClientRectangle;

				using (Pen p = new Pen(GetBorderColor(), kBorderWidthSelected))
				{
					gdc.DrawRectangle(p, r);
				}
			}
		}


		void DrawInfoIcon(Graphics gdc)
		{
			Rectangle infoIconRect = GetInfoIconRect();

			gdc.DrawImage(SuitcaseResources.Info32, infoIconRect);
		}

		void DrawStatusIcon(Graphics gdc)
		{
			TrackedDocumentTileViewItem docItem = this.item as TrackedDocumentTileViewItem;
			TrackedDocumentDO doc = docItem.Document;
			Rectangle iconRect = this.GetStatusIconRect();
			Image img = doc.TileIcon;

			if (img != null)
			{
				gdc.DrawImage(img, iconRect);
			}
		}

		void DrawThumbnail(Graphics gdc)
		{
			TrackedDocumentTileViewItem docItem = this.item as TrackedDocumentTileViewItem;

			if (docItem != null)
			{
				Rectangle itemRect = GetThumbnailRect();

				Rectangle sourceRect = Rectangle.Empty;

				// Fits the image into the 160x192 box through GraphicsUtils. A differing size
				// replaces the document's stored ThumbnailImage with the resized copy.
				Size thumbnailSize = GraphicsUtils.GetImageThumbnailSize(docItem.Document.ThumbnailImage.Size, itemRect.Size);
				// Saves the graphics state so that the Restore at the end undoes the high-quality
				// modes set below.
				GraphicsState gState = gdc.Save();



				// Scale the Thumbnail Image
				if (docItem.Document.ThumbnailImage.Size != thumbnailSize)
				{
					docItem.Document.ThumbnailImage = GraphicsUtils.ResizeImage(docItem.Document.ThumbnailImage, thumbnailSize);
				}

				sourceRect = new Rectangle(itemRect.X, itemRect.Y, thumbnailSize.Width, thumbnailSize.Height);
				// Centers the image in the box: a 160x120 result is offset by (0, (192 - 120)/2) =
				// (0, 36).
				sourceRect.Offset((itemRect.Width - thumbnailSize.Width) / 2, (itemRect.Height - thumbnailSize.Height) / 2);

				// Draw
				gdc.CompositingQuality = CompositingQuality.HighQuality;
				gdc.InterpolationMode = InterpolationMode.HighQualityBicubic;
				gdc.SmoothingMode = SmoothingMode.HighQuality;
				gdc.PixelOffsetMode = PixelOffsetMode.HighQuality;
				gdc.DrawImage(docItem.Document.ThumbnailImage, sourceRect);

				if (docItem.Document.IsMissing)
				{
					// Washes out a missing document's thumbnail with white at alpha 224 out of
					// 255.
					using (SolidBrush b = new SolidBrush(Color.FromArgb(224, Color.White)))
					{
						gdc.FillRectangle(b, sourceRect);
					}
				}


				gdc.DrawRectangle(System.Drawing.Pens.WhiteSmoke, sourceRect);

				gdc.Restore(gState);
			}
		}

		Rectangle GetThumbnailRect()
		{
			Rectangle retRect = Rectangle.Empty;
			Size imageSize = new Size(kThumbnailWidth, kThumbnailHeight);
			// The box starts 8 pixels (padding 5 plus border 3) in from the client rectangle's
			// top-left corner.
			int x = ItemClientRectangle.X + kClientPadding + kBorderWidthSelected;
			int y = ItemClientRectangle.Y + kClientPadding + kBorderWidthSelected;
			retRect = new Rectangle(x, y, imageSize.Width, imageSize.Height);

			return retRect;
		}
		void DrawFileNameText(Graphics gdc)
		{
				TrackedDocumentTileViewItem docItem = item as TrackedDocumentTileViewItem;
			if (docItem != null)
			{
				gdc.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

				using (Font titleFont = GetFileNameTextFont())
				{
					string titleText = docItem.DisplayName;
					Rectangle titleTextRect = GetFileNameTextRect();
					MeasureFileNameTextSize();
					// Nudges the text 2 pixels down within the 32-pixel band.
					titleTextRect.Offset(0, 2);

					TextRenderer.DrawText(
							gdc,
							titleText,
							titleFont,
							titleTextRect,
							SuitcaseColors.BlackText,
							TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.WordEllipsis
						);
					// Compares the cached untruncated width with the 96-pixel name band; the flag
					// feeds TrackedDocumentTileViewItem.GetTooltipText.
					docItem.IsFileNameTruncated = fileNameTextSize.Width > titleTextRect.Width;
				}

			}
		}

		Font GetFileNameTextFont()
		{
			using (FontFamily ff = SystemFonts.DialogFont.FontFamily)
			{
				// Creates a new regular 8.5 em dialog-family font on each call; callers dispose
				// it.
				return new Font(ff.Name, 8.5f);
			}
		}

		void MeasureFileNameTextSize()
		{
			if (fileNameTextSize.IsEmpty)
			{
				TrackedDocumentTileViewItem docItem = this.item as TrackedDocumentTileViewItem;
				using (Font titleFont = GetFileNameTextFont())
				{
					string titleText = docItem.DisplayName;

					fileNameTextSize = TextRenderer.MeasureText(titleText, titleFont);
				}
			}
		}
		#endregion
	}
}
