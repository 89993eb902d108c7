/*
 * Paints one tracked document as a full-width list row: a status icon, an info icon, the file
 * name, and a "last modified" column on the right. It also sets a hand cursor over the info icon.
 * OnPaint measures the date column width first, then fills the background and draws the parts. The
 * file name rectangle is derived from the info icon on its left and the date column on its right,
 * and the info icon's position comes from the status icon. The date column width is a static
 * shared by every row and is measured once, and drawing records on the item whether its name was
 * cut off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Suitcase.DataObjects;
using System.Drawing.Drawing2D;

using Suitcase.Utils;

namespace Suitcase.FontPane.TileView
{
    internal class TrackedDocumentFullRowTileRenderer : TileViewItemRenderer
    {
        #region Fields
        /// <summary>
        /// Width of the date column for every row; 0 means it has not been measured yet. Until the
        /// first paint, the date rectangle has zero width at the right edge.
        /// </summary>
        static int ColumnWidth_ModDate = 0;
        static readonly float kTitleFontEm = 8.5f;
        #endregion

        #region Ctor
        public TrackedDocumentFullRowTileRenderer(TileViewItem item, TileViewBase view)
            : base(item, view)
        {
        }
        #endregion

        #region Properties
        public override void SetCursor(Point mousePos)
        {

			Rectangle infoIconRect = GetInfoIconRect();

			// Grows the hit area by 4 pixels on each side, so a 16x16 icon reacts over a 24x24
			// area.
			infoIconRect.Inflate(4, 4);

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
            base.OnPaint(rect, gdc);

            // Must run before any drawing that uses GetDateModifiedTextRect or
            // GetFileNameTextRect, because both depend on ColumnWidth_ModDate.
            CalcColumnWidths(gdc);
            DrawBackground(gdc);
            DrawFileNameText(gdc);
            DrawDateModifiedText(gdc);
            DrawStatusIcon(gdc);
			DrawInfoIcon(gdc);
        }
        public override Padding Padding
        {
            get
            {
                return new Padding(0);
            }
        }
        public override int ItemHeight
        {
            get
            {
                return 26;
            }
        }
        public override int ItemWidth
        {
            get
            {
                return TileViewItemRenderer.FullWidth;
            }
        }
		/// <summary>
		/// The name fills the gap from 5 pixels right of the info icon up to the date column. The
		/// width becomes zero or negative when the row is narrower than the icons plus the date
		/// column.
		/// </summary>
		public Rectangle GetFileNameTextRect()
		{
			int kPaddingBetweenIconAndText = 5;
			Rectangle iconRect = GetInfoIconRect();
			Rectangle dateRect = GetDateModifiedTextRect();
			int x = iconRect.Right + kPaddingBetweenIconAndText;
			int width = dateRect.Left - x;

			return new Rectangle(x, this.ItemClientRectangle.Y, width, this.ItemClientRectangle.Height);
		}

		public override int GetDetailArrowXCoord()
		{
			//Line up under the center of the info icon.
			Rectangle r = GetInfoIconRect();
			// Right - Width/2 is the info icon's horizontal center.
			// TrackedDocumentDetailsTileViewItemRenderer reads it to aim its pointer arrow.
			return r.Right - r.Width/2;
		}


		public Rectangle GetStatusIconRect()
        {
            Bitmap img = SuitcaseResources.DocIcon_ModifiedList;

            // Centers the icon vertically, one pixel higher: a 26-high client area and a 16-high
            // icon give top = (26 - 16)/2 - 1 = 4. The size always comes from the
            // DocIcon_ModifiedList bitmap, whichever icon the document actually draws.
            int top = (ItemClientRectangle.Height - img.Height) / 2 - 1;

            return new Rectangle(
                         ItemClientRectangle.X + 10,
                         ItemClientRectangle.Y + top,
                         img.Width,
                         img.Height
                         );
        }

		public Rectangle GetInfoIconRect()
		{
			Rectangle statusIconRect = GetStatusIconRect();
			Bitmap img = SuitcaseResources.Info;
			int top = (ItemClientRectangle.Height - img.Height) / 2 - 1;

			// The info icon follows the status icon after a 10-pixel gap and is centered
			// vertically the same way.
			return new Rectangle(
						statusIconRect.Right + 10,
						ItemClientRectangle.Y + top,
						img.Width,
						img.Height
						);
		}
		#endregion

		#region Methods
		string GetModDateLabelText(DateTime modDate)
		{
			return string.Format("{0}: {1}", SuitcaseResources.LastModified, DateTimeExtensions.DateTimeDisplayString(modDate));
		}

		void CalcColumnWidths(Graphics gdc)
        {
            // Measures the label for a fixed sample date, formatted like real dates and drawn in
            // the same bold title font. Because the width is static, this happens once for all
            // rows.
            if (ColumnWidth_ModDate == 0)
            {
                DateTime longDateTime = new DateTime(2000, 12, 29, 10, 59, 59);
                string modDateString = GetModDateLabelText(longDateTime);
                using (Font titleFont = GetTitleTextFont())
                {
                    ColumnWidth_ModDate = TextRenderer.MeasureText(modDateString, titleFont).Width;
                }
            }
        }

        void DrawBackground(Graphics gdc)
        {
            Brush b;
            Pen p;
            Rectangle rect = ItemClientRectangle;

            // Fills the whole row, then draws only a top and a bottom border line.
            using (b = new SolidBrush(GetBackgroundColor()))
            {
                gdc.FillRectangle(b, rect);
            }

            using (p = new Pen(SuitcaseColors.FamilyBorder))
            {
                gdc.DrawLine(p, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
                gdc.DrawLine(p, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
            }
        }

        Rectangle GetDateModifiedTextRect()
        {
            return new Rectangle(
                        ItemClientRectangle.Right - ColumnWidth_ModDate,
                        ItemClientRectangle.Y,
                        ColumnWidth_ModDate,
                        ItemClientRectangle.Height
                    );
        }

        void DrawFileNameText(Graphics gdc)
        {
            Font titleFont;

            using (titleFont = GetTitleTextFont())
            {
                TrackedDocumentFullRowTileViewItem docItem = item as TrackedDocumentFullRowTileViewItem;
                string titleText = docItem.DisplayName;
                Rectangle titleTextRect = GetFileNameTextRect();
                // Measures the untruncated width separately, because DrawText with EndEllipsis
                // returns nothing about truncation. The resulting flag drives the item's name
                // tooltip.
                Size measuredSize = TextRenderer.MeasureText(titleText, titleFont);

                gdc.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                TextRenderer.DrawText(
                        gdc,
                        titleText,
                        titleFont,
                        titleTextRect,
                        SuitcaseColors.BlackText,
                        TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter
                    );
                docItem.IsFileNameTruncated = measuredSize.Width > titleTextRect.Width;
            }
        }

        void DrawDateModifiedText(Graphics gdc)
        {
            Font titleFont;

            using (titleFont = GetTitleTextFont())
            {
				TrackedDocumentFullRowTileViewItem docItem = item as TrackedDocumentFullRowTileViewItem;
                Rectangle titleTextRect = GetDateModifiedTextRect();
                // A missing document shows the Missing resource text instead of a date.
                string titleText = docItem.Document.IsMissing ? SuitcaseResources.Missing : GetModDateLabelText(docItem.Document.DateLastModified);

                gdc.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                TextRenderer.DrawText(
                        gdc,
                        titleText,
                        titleFont,
                        titleTextRect,
						SuitcaseColors.BlackText,
						TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter
                    );
            }
        }

        void DrawStatusIcon(Graphics gdc)
        {
            TrackedDocumentFullRowTileViewItem docItem = this.item as TrackedDocumentFullRowTileViewItem;
            TrackedDocumentDO doc = docItem.Document;
            Rectangle itemRect = GetStatusIconRect();
            Image img = doc.ListIcon;
            
            // When a document has no list icon, the status slot stays empty, and the info icon and
            // name keep their positions.
            if (img != null)
            {
                gdc.DrawImage(img, itemRect);
            }
        }

		void DrawInfoIcon(Graphics gdc)
		{
			Rectangle itemRect = GetInfoIconRect();
			Bitmap img = SuitcaseResources.Info;

			gdc.DrawImage(img, itemRect);
		}


        /// <summary>
        /// Creates a new bold dialog-family font at 8.5 em on each call; every caller owns it and
        /// disposes it through using.
        /// </summary>
        Font GetTitleTextFont()
        {
            using (FontFamily ff = SystemFonts.DialogFont.FontFamily)
            {
                return new Font(ff.Name, kTitleFontEm, FontStyle.Bold);
            }
        }

        Color GetBackgroundColor()
        {
            Color backGrndColor = SuitcaseColors.FamilyBackground;

            // Drag selection takes priority over ordinary selection, and a selected row's color
            // depends on whether the view has focus.
            if (item.IsDragSelected)
            {
                backGrndColor = SuitcaseColors.TileBorderColorDragSelected;
            }
            else if (item.IsSelected)
            {
                if (view.ContainsFocus)
                    backGrndColor = SuitcaseColors.ListItemSelectedBackgroundFocused;
                else
                    backGrndColor = SuitcaseColors.ListItemSelectedBackgroundNotFocused;
            }

            return backGrndColor;
        }
        #endregion
    }
}
