// Managed stand-in for the Windows API: GDI text output and measuring (gdi32, usp10, user32 GetDC and DrawText).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Win32
{
	/// <summary>
	/// An HDC is the value of Graphics.GetHdc(); Graphics.FromHdc turns it back into a Graphics
	/// on the same surface. A font handle stands for a System.Drawing.Font in pixels.
	/// </summary>
	public static partial class PInvoke
	{
		private const int TECHNOLOGY = 2;
		private const int LOGPIXELSX = 88;
		private const int LOGPIXELSY = 90;
		private const int DT_RASDISPLAY = 1;
		private const int OPAQUE = 2;
		private const int ETO_OPAQUE = 0x0002;
		private const int ETO_CLIPPED = 0x0004;

		public struct SCRIPT_ANALYSIS
		{
		}

		/// <summary>
		/// What is selected into one HDC.
		/// </summary>
		private class DeviceContext
		{
			public IntPtr Font = IntPtr.Zero;
			public COLORREF TextColor = new COLORREF(0, 0, 0);
			public COLORREF BackColor = new COLORREF(255, 255, 255);
			public int BkMode = OPAQUE;

			public bool IsDefault
			{
				get { return Font == IntPtr.Zero && BkMode == OPAQUE && ToColor(TextColor).ToArgb() == Color.Black.ToArgb() && ToColor(BackColor).ToArgb() == Color.White.ToArgb(); }
			}
		}

		private static readonly Dictionary<IntPtr, DeviceContext> deviceContexts = new Dictionary<IntPtr, DeviceContext>();
		private static readonly Dictionary<IntPtr, Font> fonts = new Dictionary<IntPtr, Font>();
		private static readonly Dictionary<IntPtr, Tuple<Graphics, Bitmap>> windowDCs = new Dictionary<IntPtr, Tuple<Graphics, Bitmap>>();
		private static readonly Font defaultFont = new Font(FontFamily.GenericSansSerif, 16, GraphicsUnit.Pixel);
		private static long lastFontHandle = 0x1000;

		public static IntPtr CreateFontIndirect(LOGFONT lf)
		{
			FontStyle style = ((int)lf.lfWeight >= 600 ? FontStyle.Bold : FontStyle.Regular) | (lf.lfItalic ? FontStyle.Italic : FontStyle.Regular);
			FontFamily family = FindFamily(lf.lfFaceName, ref style);

			// Negative heights are em heights, positive ones cell heights, 0 the default size.
			float emHeight = 16;
			if (lf.lfHeight < 0) {
				emHeight = -lf.lfHeight;
			} else if (lf.lfHeight > 0) {
				emHeight = lf.lfHeight * (float)family.GetEmHeight(style) / (family.GetCellAscent(style) + family.GetCellDescent(style));
			}

			Font font;
			try {
				font = new Font(family, emHeight, style, GraphicsUnit.Pixel);
			} catch (ArgumentException) {
				font = new Font(family, emHeight, GraphicsUnit.Pixel);
			}

			lock (fonts) {
				IntPtr handle = new IntPtr(++lastFontHandle);
				fonts[handle] = font;
				return handle;
			}
		}

		public static bool DeleteObject(IntPtr obj)
		{
			Font font;
			lock (fonts) {
				if (!fonts.TryGetValue(obj, out font))
					return false;
				fonts.Remove(obj);
			}
			font.Dispose();
			return true;
		}

		public static IntPtr SelectObject(IntPtr hdc, IntPtr obj)
		{
			IntPtr old = IntPtr.Zero;
			UpdateState(hdc, dc => { old = dc.Font; dc.Font = obj; });
			return old;
		}

		public static COLORREF SetTextColor(IntPtr hdc, COLORREF color)
		{
			COLORREF old = new COLORREF();
			UpdateState(hdc, dc => { old = dc.TextColor; dc.TextColor = color; });
			return old;
		}

		public static COLORREF SetBkColor(IntPtr hdc, COLORREF color)
		{
			COLORREF old = new COLORREF();
			UpdateState(hdc, dc => { old = dc.BackColor; dc.BackColor = color; });
			return old;
		}

		public static int SetBkMode(IntPtr hdc, int mode)
		{
			int old = 0;
			UpdateState(hdc, dc => { old = dc.BkMode; dc.BkMode = mode; });
			return old;
		}

		public static int GetDeviceCaps(IntPtr hdc, int index)
		{
			using (Graphics g = Graphics.FromHdc(hdc)) {
				switch (index) {
					case TECHNOLOGY: return DT_RASDISPLAY;
					case LOGPIXELSX: return (int)Math.Round(g.DpiX);
					case LOGPIXELSY: return (int)Math.Round(g.DpiY);
					default: return 0;
				}
			}
		}

		public static int MulDiv(int number, int numerator, int denominator)
		{
			if (denominator == 0)
				return -1;
			return (int)Math.Round((double)number * numerator / denominator, MidpointRounding.AwayFromZero);
		}

		public static bool GetTextExtentPoint32(IntPtr hdc, string text, int count, ref SIZE size)
		{
			size = MeasureText(hdc, text.Substring(0, Math.Max(0, Math.Min(count, text.Length))));
			return true;
		}

		/// <summary>
		/// Glyph indices are those ScriptShape gives: one per UTF-16 unit, equal to it.
		/// </summary>
		public static bool GetTextExtentPointI(IntPtr hdc, ushort[] glyphs, int count, ref SIZE size)
		{
			var chars = new char[Math.Min(count, glyphs.Length)];
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)glyphs[i];
			size = MeasureText(hdc, new string(chars));
			return true;
		}

		/// <summary>
		/// GDI+ gives advances but no bearings, so A and C are 0 and B is the advance.
		/// </summary>
		public static bool GetCharABCWidthsFloat(IntPtr hdc, uint first, uint last, ABCFloat[] widths)
		{
			if (last < first || widths == null || widths.Length <= last - first)
				return false;
			for (uint c = first; c <= last; c++) {
				string s;
				try {
					s = char.ConvertFromUtf32((int)c);
				} catch (ArgumentOutOfRangeException) {
					return false;
				}
				widths[c - first] = new ABCFloat { abcfB = MeasureText(hdc, s).Width };
			}
			return true;
		}

		/// <summary>
		/// One glyph per UTF-16 unit, its index the unit itself, so 0 only for U+0000.
		/// </summary>
		public static int ScriptShape(IntPtr hdc, ref IntPtr psc, string chars, int cChars, int cMaxGlyphs,
										ref SCRIPT_ANALYSIS psa, short[] glyphs, short[] logClust, short[] visAttr, out int cGlyphs)
		{
			const int E_OUTOFMEMORY = unchecked((int)0x8007000E);
			const int E_INVALIDARG = unchecked((int)0x80070057);

			cGlyphs = 0;
			if (chars == null || cChars <= 0 || cChars > chars.Length)
				return E_INVALIDARG;
			if (cMaxGlyphs < cChars || glyphs.Length < cChars || logClust.Length < cChars)
				return E_OUTOFMEMORY;

			for (int i = 0; i < cChars; i++) {
				glyphs[i] = (short)chars[i];
				logClust[i] = (short)i;
				if (i < visAttr.Length)
					visAttr[i] = 0;
			}
			cGlyphs = cChars;
			return 0;
		}

		/// <summary>
		/// ScriptShape here keeps no cache, so there is nothing to free; the handle is cleared.
		/// </summary>
		public static int ScriptFreeCache(ref IntPtr psc)
		{
			psc = IntPtr.Zero;
			return 0;
		}

		public static bool ExtTextOut(IntPtr hdc, int x, int y, int options, ref RECT clip, string text, uint count, IntPtr dx)
		{
			DeviceContext dc = GetState(hdc);
			Font font = SelectedFont(dc);
			string s = text.Substring(0, (int)Math.Min(count, (uint)text.Length));
			Rectangle rect = Rectangle.FromLTRB(clip.Left, clip.Top, clip.Right, clip.Bottom);

			using (Graphics g = Graphics.FromHdc(hdc))
			using (var textBrush = new SolidBrush(ToColor(dc.TextColor)))
			using (var backBrush = new SolidBrush(ToColor(dc.BackColor)))
			using (var format = TextFormat()) {
				g.TextRenderingHint = TextRenderingHint.AntiAlias;
				if ((options & ETO_CLIPPED) != 0)
					g.SetClip(rect);
				if ((options & ETO_OPAQUE) != 0)
					g.FillRectangle(backBrush, rect);
				if (dc.BkMode == OPAQUE)
					g.FillRectangle(backBrush, x, y, g.MeasureString(s, font, PointF.Empty, format).Width, CellHeight(g, font));
				g.DrawString(s, font, textBrush, x, y, format);
			}
			return true;
		}

		/// <summary>
		/// Handles the format flags in DrawTextFlags; text is never wrapped (no DT_WORDBREAK).
		/// Returns the text height, or with DT_VCENTER the offset from the top to its bottom.
		/// </summary>
		public static int DrawText(IntPtr hDC, string text, int count, ref RECT rect, uint format)
		{
			DeviceContext dc = GetState(hDC);
			Font font = SelectedFont(dc);
			var flags = (DrawTextFlags)format;
			bool singleLine = (flags & DrawTextFlags.DT_SINGLELINE) != 0;
			bool vcenter = singleLine && (flags & DrawTextFlags.DT_VCENTER) != 0;
			string s = count < 0 ? text : text.Substring(0, Math.Min(count, text.Length));
			if (singleLine)
				s = s.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
			Rectangle r = Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);

			using (Graphics g = Graphics.FromHdc(hDC))
			using (var textBrush = new SolidBrush(ToColor(dc.TextColor)))
			using (var sf = TextFormat()) {
				g.TextRenderingHint = TextRenderingHint.AntiAlias;
				sf.Alignment = (flags & DrawTextFlags.DT_CENTER) != 0 ? StringAlignment.Center : StringAlignment.Near;
				sf.LineAlignment = vcenter ? StringAlignment.Center : StringAlignment.Near;
				sf.HotkeyPrefix = (flags & DrawTextFlags.DT_NOPREFIX) != 0 ? HotkeyPrefix.None : HotkeyPrefix.Show;

				// DT_END_ELLIPSIS: the longest start of the text that fits with "..." after it.
				if ((flags & DrawTextFlags.DT_END_ELLIPSIS) != 0 && g.MeasureString(s, font, PointF.Empty, sf).Width > r.Width) {
					int fits = 0;
					for (int low = 1, high = s.Length - 1; low <= high; ) {
						int mid = (low + high) / 2;
						if (g.MeasureString(s.Substring(0, mid) + "...", font, PointF.Empty, sf).Width <= r.Width) {
							fits = mid;
							low = mid + 1;
						} else {
							high = mid - 1;
						}
					}
					s = s.Substring(0, fits) + "...";
				}

				SizeF size = g.MeasureString(s, font, new SizeF(r.Width, float.MaxValue), sf);
				int height = singleLine ? CellHeight(g, font) : (int)Math.Ceiling(size.Height);
				int top = vcenter ? r.Top + (r.Height - height) / 2 : r.Top;

				if (dc.BkMode == OPAQUE) {
					float width = Math.Min(size.Width, r.Width);
					float left = sf.Alignment == StringAlignment.Center ? r.Left + (r.Width - width) / 2 : r.Left;
					using (var backBrush = new SolidBrush(ToColor(dc.BackColor)))
						g.FillRectangle(backBrush, left, top, width, height);
				}
				// GDI cuts off at the rectangle a line that does not fit it, where GDI+ would drop it.
				g.IntersectClip(r);
				if (singleLine) {
					float left = sf.Alignment == StringAlignment.Center ? r.Left + (r.Width - g.MeasureString(s, font, PointF.Empty, sf).Width) / 2 : r.Left;
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Near;
					g.DrawString(s, font, textBrush, left, top, sf);
				} else {
					g.DrawString(s, font, textBrush, new RectangleF(r.Left, r.Top, r.Width, Math.Max(r.Height, size.Height)), sf);
				}
				return vcenter ? top - r.Top + height : height;
			}
		}

		/// <summary>
		/// A DC with the window's resolution, over a one-pixel bitmap: libgdiplus cannot turn an
		/// HDC back into a Graphics twice over a window, and the program only makes fonts with it.
		/// </summary>
		public static IntPtr GetDC(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return IntPtr.Zero;

			var bitmap = new Bitmap(1, 1);
			using (Graphics window = control.CreateGraphics())
				bitmap.SetResolution(window.DpiX, window.DpiY);
			Graphics g = Graphics.FromImage(bitmap);
			IntPtr hdc = g.GetHdc();
			lock (windowDCs)
				windowDCs[hdc] = Tuple.Create(g, bitmap);
			return hdc;
		}

		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			Tuple<Graphics, Bitmap> dc;
			lock (windowDCs) {
				if (!windowDCs.TryGetValue(hDC, out dc))
					return 0;
				windowDCs.Remove(hDC);
			}
			lock (deviceContexts)
				deviceContexts.Remove(hDC);
			dc.Item1.ReleaseHdc(hDC);
			dc.Item1.Dispose();
			dc.Item2.Dispose();
			return 1;
		}

		/// <summary>
		/// The Font behind a handle from CreateFontIndirect, null when there is none.
		/// </summary>
		private static Font FontFromHandle(IntPtr hFont)
		{
			Font font;
			lock (fonts)
				return fonts.TryGetValue(hFont, out font) ? font : null;
		}

		private static DeviceContext GetState(IntPtr hdc)
		{
			DeviceContext dc;
			lock (deviceContexts)
				return deviceContexts.TryGetValue(hdc, out dc) ? dc : new DeviceContext();
		}

		/// <summary>
		/// A DC back at its defaults is dropped, so released HDCs leave nothing behind.
		/// </summary>
		private static void UpdateState(IntPtr hdc, Action<DeviceContext> change)
		{
			lock (deviceContexts) {
				DeviceContext dc;
				if (!deviceContexts.TryGetValue(hdc, out dc))
					dc = new DeviceContext();
				change(dc);
				if (dc.IsDefault)
					deviceContexts.Remove(hdc);
				else
					deviceContexts[hdc] = dc;
			}
		}

		private static Font SelectedFont(DeviceContext dc)
		{
			return FontFromHandle(dc.Font) ?? defaultFont;
		}

		private static StringFormat TextFormat()
		{
			var format = new StringFormat(StringFormat.GenericTypographic);
			format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			// GDI draws a line that does not fit the rectangle's height, clipped.
			format.FormatFlags &= ~StringFormatFlags.LineLimit;
			format.HotkeyPrefix = HotkeyPrefix.None;
			return format;
		}

		/// <summary>
		/// Width of the text and cell height (ascent plus descent) of the selected font.
		/// </summary>
		private static SIZE MeasureText(IntPtr hdc, string text)
		{
			Font font = SelectedFont(GetState(hdc));
			using (Graphics g = Graphics.FromHdc(hdc))
			using (var format = TextFormat()) {
				g.TextRenderingHint = TextRenderingHint.AntiAlias;
				float width = text.Length == 0 ? 0 : g.MeasureString(text, font, PointF.Empty, format).Width;
				return new SIZE((int)Math.Ceiling(width), CellHeight(g, font));
			}
		}

		private static int CellHeight(Graphics g, Font font)
		{
			FontFamily family = font.FontFamily;
			FontStyle style = font.Style;
			float emPixels = font.Unit == GraphicsUnit.Pixel ? font.Size : font.SizeInPoints * g.DpiY / 72;
			return (int)Math.Ceiling(emPixels * (family.GetCellAscent(style) + family.GetCellDescent(style)) / family.GetEmHeight(style));
		}

		private static Color ToColor(COLORREF color)
		{
			return Color.FromArgb(color.red, color.green, color.blue);
		}
	}
}
