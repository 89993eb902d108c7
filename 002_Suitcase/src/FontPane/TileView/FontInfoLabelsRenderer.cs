/*
 * Draws the info columns on the right of a font row (type, version, foundry and font sense)
 * through LabelRenderer, and defines their fixed widths. Foundry is anchored at foundryRect and
 * font sense is stepped to its right, while version and type are stepped leftward from the same
 * anchor. All four positions therefore derive from the one rectangle the caller passes in.
 * GetInfoLabelsWidth reports the total room these columns need, so callers can reserve it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Suitcase.DataObjects;
using System.Windows.Forms;

namespace Suitcase.FontPane.TileView
{
	public static class FontInfoLabelsRenderer
	{
		public static void	DrawInfoLabels(Graphics gdc,
											Rectangle foundryRect,
											string foundry,
											Rectangle fontSenseRect,
											string fontSense,
											string version,
											string fontType,
											Color fontColor,
											out bool isFoundryNameTruncated,
											out bool isFontSenseNameTruncated)

		{
			bool isTextTruncated = false;
			Point textPt = new Point(foundryRect.X, foundryRect.Y);
			// If any of the four strings is empty, the row counts as sparse: foundry and sense are
			// centered in their columns instead of left aligned.
			bool hasInfoLabels = !String.IsNullOrEmpty(foundry) && !String.IsNullOrEmpty(fontSense) && !String.IsNullOrEmpty(version) && !String.IsNullOrEmpty(fontType);
			isFoundryNameTruncated = false;
			isFontSenseNameTruncated = false;

			// draw the foundry name

			if (!String.IsNullOrEmpty(foundry))
			{
				LabelRenderer.Render(gdc, textPt, foundry, kInfoTextEmSize, new Size(foundryRect.Width, foundryRect.Height), fontColor, hasInfoLabels ? LabelRenderer.HorizontalTextAlign.Left : LabelRenderer.HorizontalTextAlign.Center, out isTextTruncated);
				isFoundryNameTruncated = isTextTruncated;
			}

			// draw font sense

			textPt.Offset(InfoLabelSpacing + FontInfoLabelsRenderer.FoundryLabelWidth, 0);

			// The pen has stepped 105 pixels (spacing 5 plus foundry width 100) to the right, to
			// the sense column. In a sparse row it moves back 5 pixels.
			if (!String.IsNullOrEmpty(fontSense))
			{
				if (!hasInfoLabels)
				{
					textPt.Offset(-InfoLabelSpacing, 0);
				}

				LabelRenderer.Render(gdc, textPt, fontSense, kInfoTextEmSize, new Size(fontSenseRect.Width, fontSenseRect.Height), fontColor, hasInfoLabels ? LabelRenderer.HorizontalTextAlign.Left : LabelRenderer.HorizontalTextAlign.Center, out isTextTruncated);
				isFontSenseNameTruncated = isTextTruncated;
			}

			textPt = new Point(foundryRect.X, foundryRect.Y);
			// Restarts at the foundry position and steps 45 pixels (5 + 40) left to the version
			// column; the type label then goes a further 115 pixels (5 + 110) left. With foundry
			// at right - 175, version starts at right - 220 and type at right - 335.
			textPt.Offset(-(InfoLabelSpacing + FontInfoLabelsRenderer.VersionLabelWidth), 0);

			// draw the version

			if (!String.IsNullOrEmpty(version))
			{
				// Version and type are always left aligned, and their truncation result is not
				// passed back to the caller.
				LabelRenderer.Render(gdc, textPt, version, kInfoTextEmSize, new Size(FontInfoLabelsRenderer.VersionLabelWidth, foundryRect.Height), fontColor, LabelRenderer.HorizontalTextAlign.Left, out isTextTruncated);
			}

			textPt.Offset(-(InfoLabelSpacing + FontInfoLabelsRenderer.TypeLabelWidth), 0);

			// draw the font type

			if (!String.IsNullOrEmpty(fontType))
			{
				LabelRenderer.Render(gdc, textPt, fontType, kInfoTextEmSize, new Size(FontInfoLabelsRenderer.TypeLabelWidth, foundryRect.Height), fontColor, LabelRenderer.HorizontalTextAlign.Left, out isTextTruncated);
			}

		}

		public static int GetInfoLabelsWidth()
		{           
			// 100 + 40 + 110 + 70 + 4 + 5 * 5 = 349 pixels.
			return FoundryLabelWidth + VersionLabelWidth + TypeLabelWidth + FontSenseWidth + kTextOffset + 5 * InfoLabelSpacing;
		}

		public static int FoundryLabelWidth
		{
			get { return 100; }
		}

		public static int VersionLabelWidth
		{
			get { return 40; }
		}

		public static int FontSenseWidth
		{
			get { return 70; }
		}

		public static int TypeLabelWidth
		{
			get { return 110; }
		}

		public static int InfoLabelSpacing
		{
			get { return 5; }
		}
		#region Fields
		private static readonly float kInfoTextEmSize = 8.0f;
		private static readonly int kTextOffset = 4;
		#endregion
	}
}
