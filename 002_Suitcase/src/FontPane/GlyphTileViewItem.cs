/*
 * Holds one tile's data and drawing for GlyphTileView. It keeps codepoint fields copied in by the
 * view and exposes the glyph as plain text and as RTF. It renders a border plus either the
 * character or, for codepoint 0, a glyph looked up by ID in the font file at path. Border colour
 * and width follow the Selected and Hovered flags set by the view and the view's focus state.
 */
using System;
using System.Text;
using System.Drawing;

using Suitcase.DataObjects;


namespace Suitcase.FontPane
{
	public class GlyphTileViewItem
	{
		const int kPreviewTextMargin = 5;
		const int kBorderWidth = 1;
		const int kSelectedBorderWidth = 2;

		GlyphTileView tileView;

		public GlyphTileViewItem(GlyphTileView tileView)
		{
			this.tileView = tileView;
		}


		public string path { get; set; }
		public int CodepointValue { get; set; }		// unicode
		public string CodepointName { get; set; }	// unicode
		/// <summary>
		/// Char.ConvertFromUtf32 throws ArgumentOutOfRangeException for surrogate values or
		/// anything above 0x10FFFF.
		/// </summary>
		public string GlyphString { get { return Char.ConvertFromUtf32(CodepointValue); } }
		/// <summary>
		/// Code points above U+FFFF are returned as a surrogate pair; others as a single Char.
		/// </summary>
		public string ClipboardTextValue { get { return CodepointValue > 0xFFFF ? Char.ConvertFromUtf32(CodepointValue) : ((Char)CodepointValue).ToString(); } }

		// we need to escape \, { and } for the RTF string or it won't include all the proper chars

		public string ClipboardRTFValue
		{
			get
			{
				//Convert to RTF
				string glyphText = Char.ConvertFromUtf32(CodepointValue);

				StringBuilder stringBuilder = new StringBuilder();
				foreach (char c in glyphText)
				{
					switch (c)
					{
						case '\\':
						case '{':
						case '}':
							stringBuilder.Append("\\" + c.ToString());
							break;
						default:
							if (c <= 0x7f)
								stringBuilder.Append(c);
							else
								stringBuilder.Append("\\u" + Convert.ToUInt32(c) + "?");
							break;
					}
				}

				return stringBuilder.ToString();
			}
		}
		public string CodepointKeystroke { get; set; }
		public int CodepointGlyphID { get; set; }	// glyphID


		// state flags
		public bool Hovered { get; set; }
		public bool Selected { get; set; }
		public int Index { get; set; }



		/// <summary>
		/// Draws the border on the full rect, then draws the glyph inside it, shrunk by
		/// kPreviewTextMargin. initialSize is passed to FontPreview as the starting size, with
		/// auto-sizing in both directions.
		/// </summary>
		public void Render(Rectangle rect, Graphics graphics, FontPreview font, int initialSize)
		{
			DrawBorder(rect, graphics);
			rect.Inflate(-kPreviewTextMargin, -kPreviewTextMargin);
			// A zero codepoint means no character maps to the glyph, so it is drawn by glyph ID
			// from the font file instead.
			if (CodepointValue != 0)
			{
				font.DrawText(graphics, GlyphString, rect,
					Win32.DrawTextFlags.Center | Win32.DrawTextFlags.VerticalCenter | Win32.DrawTextFlags.SingleLine,
					Color.Black, Color.White, FontPreview.AutoSizeText.Both, initialSize);

			}
			else if (CodepointGlyphID != 0)
			{
				// Any exception from parsing the path or drawing is swallowed, leaving the tile
				// with only its border.
				try
				{
					Uri path;
					// path must parse as an absolute URI, such as a full file path; relative or
					// empty paths draw nothing.
					if (Uri.TryCreate(this.path, UriKind.Absolute, out path))
					{
						font.DrawGlyph(graphics, path, CodepointGlyphID, rect, Color.Black, Color.White,
							FontPreview.AutoSizeText.Both, initialSize);
					}
				}
				catch
				{
				}
			}
		}

		public void DrawBorder(Rectangle boundingRect, Graphics graphics)
		{
			using (Pen borderPen = new Pen(GetBorderColor(), GetBorderWidth()))
			{
				graphics.DrawRectangle(borderPen, boundingRect);
			}
		}

		/// <summary>
		/// Compares only codepoint value and glyph ID, not path or Index. List.IndexOf in the view
		/// uses this, so two equal tiles resolve to the first one.
		/// </summary>
		public override bool Equals (object obj)
		{
			GlyphTileViewItem item = obj as GlyphTileViewItem;
			bool result = false;
			if (item != null)
			{
				result = (item.CodepointValue == CodepointValue &&
					item.CodepointGlyphID == CodepointGlyphID);
			}
			return result;
		}

		public override int GetHashCode()
		{
			// Uses the value alone, which stays consistent with Equals because equal items share
			// the value.
			return CodepointValue;
		}

		#region Private methods
		Color GetBorderColor()
		{
			Color borderColor = SuitcaseColors.TileBorder;
			// Hover and selection both colour the border, but only selection widens it.
			if (Selected || Hovered)
			{
				if (tileView.Focused)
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

		int GetBorderWidth()
		{
			int borderWidth = kBorderWidth;
			if (Selected)
			{
				borderWidth = kSelectedBorderWidth;
			}
			return borderWidth;
		}
		#endregion Private methods
	}
}
