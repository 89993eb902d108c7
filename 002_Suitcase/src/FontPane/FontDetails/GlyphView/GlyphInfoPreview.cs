using System;
using System.Drawing;
using System.Windows.Forms;

using Suitcase.DataObjects;

namespace Suitcase.FontPane.FontDetails.GlyphView
{
	/// <summary>
	/// Draws the selected glyph of the glyph view large, in the font being viewed. Like a glyph
	/// tile, a codepoint is drawn as text and a glyph with no codepoint by its ID from the font file.
	/// </summary>
	public class GlyphInfoPreview : UserControl
	{
		const int kFontSize = 144;
		const int kPreviewMargin = 10;

		FontPreview fontPreview = null;
		int codepointValue = 0;
		int glyphID = 0;
		string fontPath = string.Empty;

		public GlyphInfoPreview()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
		}

		/// <summary>
		/// (0, 0, "") clears the preview.
		/// </summary>
		public void SetCodepointGlyphID(int codepointValue, int glyphID, string fontPath)
		{
			this.codepointValue = codepointValue;
			this.glyphID = glyphID;
			this.fontPath = fontPath;
			Invalidate();
		}

		public void SetFont(FontDO font)
		{
			if (fontPreview != null)
			{
				fontPreview.FreeResources();
			}
			fontPreview = (font != null) ? new FontPreview(font, kFontSize) : null;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			using (Pen borderPen = new Pen(SuitcaseColors.TileBorder))
			{
				e.Graphics.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
			}

			if (fontPreview == null)
			{
				return;
			}

			Rectangle rect = ClientRectangle;
			rect.Inflate(-kPreviewMargin, -kPreviewMargin);

			// Drawing failures are swallowed so a bad glyph leaves the preview empty.
			try
			{
				if (codepointValue != 0)
				{
					fontPreview.DrawText(e.Graphics, Char.ConvertFromUtf32(codepointValue), rect,
						Win32.DrawTextFlags.Center | Win32.DrawTextFlags.VerticalCenter | Win32.DrawTextFlags.SingleLine,
						Color.Black, Color.White, FontPreview.AutoSizeText.Both, kFontSize);
				}
				else if (glyphID != 0)
				{
					Uri path;
					if (Uri.TryCreate(fontPath, UriKind.Absolute, out path))
					{
						fontPreview.DrawGlyph(e.Graphics, path, glyphID, rect, Color.Black, Color.White,
							FontPreview.AutoSizeText.Both, kFontSize);
					}
				}
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && fontPreview != null)
			{
				fontPreview.Dispose();
				fontPreview = null;
			}
			base.Dispose(disposing);
		}
	}
}
