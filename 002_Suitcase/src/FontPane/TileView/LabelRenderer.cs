/*
 * Measures and draws small text labels in the dialog font, optionally inside a one-pixel rounded
 * border. GetSize adds padding and border to the measured text. The bordered Render draws the
 * outline and then hands off to the text-only Render, which reports whether the padded text is
 * wider than the given size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Suitcase.Utils;

namespace Suitcase.FontPane.TileView
{
	internal static class LabelRenderer
	{
		public enum HorizontalTextAlign
		{
			Left,
			Center,
			Right
		}

		private static Padding kPadding = new Padding( 2, 1, 2, 1 );
		private const int kBorderRadius = 3;
		private const int kBorderWidth = 1;

		/// <summary>
		/// Returns the size that the label needs
		/// </summary>
		/// <param name="labelText">Text to be measured</param>
		/// <param name="textEmSize">em size that the text fits in</param>
		/// <param name="maxWidth">Cap width of the label</param>
		public static Size GetSize( string labelText, float textEmSize, int maxWidth = 0 )
		{
			Size labelSize = new Size();
			using ( Font font = GetFont( textEmSize ) )
			{
				labelSize = TextRenderer.MeasureText( labelText, font );
			}

			// Text measuring 40 by 13 yields 40+2+2+2 = 46 wide and 13+1+1+2 = 17 tall.
			labelSize.Width += kPadding.Left + kPadding.Right + 2 * kBorderWidth;
			labelSize.Height += kPadding.Top + kPadding.Bottom + 2 * kBorderWidth;

			// A positive maxWidth replaces the padded width outright, whether it is wider or
			// narrower; zero or less keeps the measured width.
			if ( maxWidth > 0 )
			{
				labelSize.Width = maxWidth;
			}

			return labelSize;
		}

		public static void Render(
			Graphics graphics,
			Point topLeft,
			string labelText,
			float textEmSize,
			Size size,
			Color textColor,
			Color borderColor,
			HorizontalTextAlign align )
		{
			// Draws with a border and discards the truncation result.
			bool truncated = false;
			Render( graphics, topLeft, labelText, textEmSize, size, textColor, borderColor, align, out truncated );
		}

		public static void Render(
			Graphics graphics,
			Point topLeft,
			string labelText,
			float textEmSize,
			Size size,
			Color textColor,
			HorizontalTextAlign align,
			out bool truncated )
		{
			Rectangle labelRect = new Rectangle( topLeft, size );
			truncated = false;

			using ( Font font = GetFont( textEmSize ) )
			{
				// desiredSize includes padding and border, and it is compared below with the
				// caller's size to flag truncation.
				Size desiredSize = GetSize( labelText, textEmSize, 0 );
				TextFormatFlags flags = TextFormatFlags.NoClipping |
										TextFormatFlags.NoPrefix |
										TextFormatFlags.SingleLine |
										TextFormatFlags.VerticalCenter |
										TextFormatFlags.WordEllipsis;
				flags |= GetHorizontalAlignmentFlag( align );

				// Inflate grows each side by the padding's size (4, 2), so the text rectangle is 8
				// px wider and 4 px taller than 'size'.
				labelRect.Inflate( kPadding.Size );
				// Moves the text rectangle one border width to the right.
				labelRect.Offset( kBorderWidth, 0 );

				if ( desiredSize.Width > size.Width )
				{
					truncated = true;
				}

				TextRenderer.DrawText( graphics, labelText, font, labelRect, textColor, flags );
			}
		}

		public static void Render(
			Graphics graphics,
			Point topLeft,
			string labelText,
			float textEmSize,
			Size size,
			Color textColor,
			Color borderColor,
			HorizontalTextAlign align,
			out bool truncated )
		{
			Rectangle labelRect = new Rectangle( topLeft, size );
			truncated = false;

			// The rounded path covers exactly the caller's rectangle, and it is disposed once the
			// outline is drawn.
			using ( GraphicsPath roundedRectPath = GraphicsUtils.GetRoundedRect( labelRect, kBorderRadius ) )
			{
				GraphicsUtils.DrawRoundedRect(
					graphics,
					borderColor,
					Color.Transparent,
					kBorderWidth,
					roundedRectPath );
			}

			// The text is drawn after the outline, so it is painted over it.
			Render( graphics, topLeft, labelText, textEmSize, size, textColor, align, out truncated );
		}

		private static TextFormatFlags GetHorizontalAlignmentFlag( HorizontalTextAlign align )
		{
			// Left and any unlisted value map to Default, which is left alignment.
			TextFormatFlags flags = TextFormatFlags.Default;
			switch ( align )
			{
					case HorizontalTextAlign.Left:
						{
							flags = TextFormatFlags.Default;
							break;
						}
					case HorizontalTextAlign.Center:
						{
							flags = TextFormatFlags.HorizontalCenter;
							break;
						}
					case HorizontalTextAlign.Right:
						{
							flags = TextFormatFlags.Right;
							break;
						}
			}
			return flags;
		}

		private static Font GetFont( float size )
		{
			// Builds a new font from the dialog font's family name at the given em size; callers
			// dispose it.
			using ( System.Drawing.FontFamily fontFamily = SystemFonts.DialogFont.FontFamily )
			{
				return new Font(
					fontFamily.Name,
					size );
			}
		}
	}
}
