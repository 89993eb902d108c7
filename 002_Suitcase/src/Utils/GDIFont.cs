using System;
using System.Drawing;

namespace Suitcase.Utils
{
	/// <summary>
	/// GDIFont wraps a native GDI font object so that glyphs and text can be rendered
	/// directly to a drawing surface using native GDI methods rather than GDI+.
	/// The font is created from a face name, size, weight and style, and rendering
	/// is scaled accordingly when the target device context is a printer.
	/// </summary>
	public class GDIFont : IDisposable
	{
		#region Public Members

		/// <summary>
		/// The scaling factor constant we'll pass around by default.
		/// </summary>
		public const	float				DefaultScalingFactor			= 1.0f;

		/// <summary>
		/// <code>IsPrinter</code> returns <code>true</code> if this font was created for
		/// a printer device context.
		/// </summary>
		public	bool	IsPrinter	{ get { return isPrinter; } }

		/// <summary>
		/// Returns GDI Font Handle associated with this font object.
		/// </summary>
		public	IntPtr	Handle	{ get { return hFont; } }

		/// <summary>
		/// Use this property to set the current scaling factor.  The scaling factor will
		/// be used when DrawGlyph or DrawText is invoked on a printer device context.
		/// If the target dc is the printer, DrawGlyph and DrawText will magnify the bounds
		/// rect accordingly so that the rendered glyph looks the same on paper as it does
		/// on-screen when printing in WYSIWYG mode.
		/// </summary>
		public	float	ScalingFactor { set { scalingFactor = value; } get { return scalingFactor; } }

		#endregion Public Members

		#region Private Members

		private IntPtr		hFont		= IntPtr.Zero;
		private float scalingFactor = DefaultScalingFactor;

		private const int TECHNOLOGY = 2;
		private const int LOGPIXELSY = 90;

		private bool		disposed;
		private bool		isPrinter;
		private Win32.LOGFONT logFont;
		private int			size;		// font size (specified in points, if sizeIsPoints is true)

		#endregion Private Members

		#region Constructor

		/// <param name="gdc">A GDI graphics object that supports HDC access.</param>
		/// <param name="faceName">The font face name to use when creating this instance</param>
		/// <param name="fontSize">The font size to use when creating this instance.</param>
		/// <param name="sizeIsPoints">A flag indicating whether fontSize is expressed in points or pixels.</param>
		/// <param name="fontWeight">The weight of the font to use when creating this object.</param>
		/// <param name="italic">A flag indicating whether the font is italic or not.</param>
		public GDIFont (Graphics gdc, string faceName, int fontSize, bool sizeIsPoints,
						Win32.FontWeightEnum fontWeight, bool italic, float scalingFactor)
		{
			this.logFont		= new Win32.LOGFONT();
			this.scalingFactor = scalingFactor;
			this.size			= fontSize;

			IntPtr hDC = gdc.GetHdc();

			// A negative lfHeight asks GDI to match character height rather than cell height.
			logFont.lfHeight = sizeIsPoints ? -GetFontHeightInPixels(hDC) : -fontSize;

			// Truncate the facename if necessary
			if (faceName.Length > 31) {
				// LOGFONT face names hold 32 characters including the terminator, so 31 is the
				// limit.
				faceName = faceName.Substring(0, 31);
			}

			// Fill the rest of the LOGFONT structure
			logFont.lfCharSet	= Win32.FontCharSet.DefaultCharset;
			logFont.lfWeight	= fontWeight;
			logFont.lfItalic	= italic;
			logFont.lfFaceName	= faceName;

			// Set the FontQuality value to use CLEARTYPE_QUALITY.
			logFont.lfQuality = Win32.FontQuality.ClearType;

			// The handle is owned by this instance and freed by Dispose or the finalizer.
			hFont = Win32.PInvoke.CreateFontIndirect(logFont);

			gdc.ReleaseHdc(hDC);
		}

		/// <summary>
		/// Finalizer path frees the GDI handle if Dispose was never called.
		/// </summary>
		~GDIFont () { Dispose(false); }

		public void Dispose ()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		/// <summary>
		/// Safe to call more than once; the font is deleted only on the first call.
		/// </summary>
		private void Dispose (bool disposing)
		{
			if (disposed == false) {
				DeleteFont();
			}

			disposed = true;
		}	// Dispose

		#endregion Constructor

		#region Public Methods

		//-----------------------------------------------------------------------------
		// DeleteFont
		//
		// Release the hFont created for this object instance.
		//-----------------------------------------------------------------------------
		private void DeleteFont()
		{
			if (hFont != IntPtr.Zero) {
				Win32.PInvoke.DeleteObject(hFont);

				// Cleared so a repeated delete never touches a freed handle.
				hFont = IntPtr.Zero;
			}
		}	// DeleteFont

		//-----------------------------------------------------------------------------
		// GetGlyphSize
		//
		// This function returns the size of a glyph as contained witin the current font.
		//-----------------------------------------------------------------------------
		public Win32.SIZE GetGlyphSize(Graphics gdc, int glyphID)
		{
			Win32.SIZE glyphSize = new Win32.SIZE(0, 0);

			// Every method that takes the HDC selects the font, does its work, reselects the
			// previous font, and releases the HDC; skipping the release leaves the Graphics
			// unusable.
			IntPtr hDC = gdc.GetHdc();

			IntPtr hFontSave = Win32.PInvoke.SelectObject(hDC, hFont);

			// The glyph ID is narrowed to 16 bits, so IDs above 65535 wrap.
			ushort[] sa = new ushort[] {(ushort)glyphID};
			Win32.PInvoke.GetTextExtentPointI(hDC, sa, sa.Length, ref glyphSize);

			Win32.PInvoke.SelectObject(hDC, hFontSave);

			gdc.ReleaseHdc(hDC);

			return glyphSize;
		}	// GetGlyphSize

		//-----------------------------------------------------------------------------
		// GetTextDimensions
		//
		// The function calculates the size of a given string as it would be rendered
		// using the GDI font associated with this object instance.
		//-----------------------------------------------------------------------------
		public Size GetTextDimensions(Graphics gdc, string text)
		{
			Win32.SIZE	size = new Win32.SIZE(0,0);

			IntPtr hDC = gdc.GetHdc();

			IntPtr hFontSave = Win32.PInvoke.SelectObject(hDC, hFont);

			Win32.PInvoke.GetTextExtentPoint32(hDC, text, text.Length, ref size);

			Win32.PInvoke.SelectObject(hDC, hFontSave);

			gdc.ReleaseHdc(hDC);

			return (Size)size;
		}	// GetTextDimensions

		//-----------------------------------------------------------------------------
		// CanRenderString
		//
		// This function determines whether it's possible to render the given string using
		// the specified HDC and GDI font.  If not, this function will return false.
		// If the requested glyph can be rendered, we'll return true if the find also
		// actually contains the glyph as well.
		//-----------------------------------------------------------------------------
		public bool CanRenderString(Graphics gdc, string text)
		{
			bool					canRender = true;

			IntPtr hDC = gdc.GetHdc();

			IntPtr hFontSave = Win32.PInvoke.SelectObject(hDC, hFont);

			try {
				const int CharMultiplier = 3;

				if (text.Length > 0) {
					canRender = false;
					IntPtr sc = IntPtr.Zero;
					Win32.PInvoke.SCRIPT_ANALYSIS sa = new Win32.PInvoke.SCRIPT_ANALYSIS();
					int nGlyphs;
					short[] scriptClusters = new short[text.Length * CharMultiplier];
					short[] scriptAdvances = new short[scriptClusters.Length];
					short[] scriptOffsets = new short[scriptClusters.Length];

					// Only a successful shape with at least one glyph can make the result true.
					if ((Win32.PInvoke.ScriptShape(hDC, ref sc, text, text.Length, scriptClusters.Length, ref sa, scriptClusters, scriptAdvances, scriptOffsets, out nGlyphs) == 0) && (nGlyphs > 0)) {
						canRender = true;

						for (int i = 0; i < nGlyphs; ++i) {
							// If the character does not have a corresponding
							// glyph in the shaped buffer, we have a problem.
							if (scriptClusters[i] == 0) {
								canRender = false;
								break;
							}
						}
					}

					Win32.PInvoke.ScriptFreeCache(ref sc);
				}
			} finally {
				Win32.PInvoke.SelectObject(hDC, hFontSave);

				gdc.ReleaseHdc(hDC);
			}

			return canRender;
		}	// CanRenderString

		//-----------------------------------------------------------------------------
		// GetOverhang
		//
		// This function will calculate how much overhand the given character requires.
		// Overhang is the overall width of the glyph, in pixels, minus the advancement
		// width of the associated glyph.
		//-----------------------------------------------------------------------------
		public int GetOverhang(Graphics gdc, string text)
		{
			int result = 0;
			IntPtr hDC = gdc.GetHdc();

			IntPtr hFontSave = Win32.PInvoke.SelectObject(hDC, hFont);

			for (int i = 0; i < text.Length; ++i) {
				Win32.ABCFloat[] abcWidths = new Win32.ABCFloat[1];

				// Surrogate pairs are converted as one code point.
				uint utf32 = (uint)char.ConvertToUtf32(text, i);
				if (char.IsSurrogatePair(text, i)) ++i;

				if (Win32.PInvoke.GetCharABCWidthsFloat(hDC, utf32, utf32, abcWidths)) {
					result = Math.Max(result, (int)Math.Ceiling(abcWidths[0].abcfC));
				}
			}							
						
			Win32.PInvoke.SelectObject(hDC, hFontSave);

			gdc.ReleaseHdc(hDC);

			return result;
		}	// GetOverhang

		//-----------------------------------------------------------------------------
		// DrawGlyph
		//
		// This function is used to manually render glyphs directly onto the screen as opposed
		// to relying on GDI+.  The native GDI engine has both better performance and better
		// support for rendering Symbol fonts.
		//
		// The parameter bounds should contain the rectangle relative to the current hDC
		// to draw the glyph.
		//-----------------------------------------------------------------------------
		public void DrawGlyph (Graphics gdc, Uri fontUri, int glyphID,
						Size size, Rectangle bounds, Color foreColor, Color backColor)
		{
			Win32.RECT rect = new Win32.RECT(bounds);

			IntPtr hDC = gdc.GetHdc();

			Win32.COLORREF	oldBackColor = Win32.PInvoke.SetBkColor(hDC, ColorUtils.ColorToColorref(backColor));
			Win32.COLORREF	oldForeColor = Win32.PInvoke.SetTextColor(hDC, ColorUtils.ColorToColorref(foreColor));

			IntPtr hFontOld = Win32.PInvoke.SelectObject(hDC, hFont);

			int oldBkMode = Win32.PInvoke.SetBkMode(hDC, (int)Win32.SetBkMode.TRANSPARENT);
			
			// On a printer the clip rectangle is scaled, and the text origin below is computed
			// from that rectangle.
			if (IsPrinter) {
				rect.Left	= Convert.ToInt32(rect.Left * ScalingFactor);
				rect.Top	= Convert.ToInt32(rect.Top * ScalingFactor);
				rect.Right	= Convert.ToInt32(rect.Right * ScalingFactor);
				rect.Bottom	= Convert.ToInt32(rect.Bottom * ScalingFactor);
			}

			IntPtr nullPointer = IntPtr.Zero;
			char theChar = (char)glyphID;
			string drawStr = theChar.ToString();
			int xOrigin = rect.Left + ((rect.Right - rect.Left - size.Width) / 2);
			int yOrigin = rect.Top + ((rect.Bottom - rect.Top - size.Height) / 2);
			Win32.PInvoke.ExtTextOut(hDC, xOrigin, yOrigin, (int)Win32.ExtTextOutOption.ClipOpaque, ref rect, drawStr, (uint)drawStr.Length, nullPointer);

			Win32.PInvoke.SelectObject(hDC, hFontOld);

			Win32.PInvoke.SetBkColor(hDC , oldBackColor);
			Win32.PInvoke.SetTextColor(hDC, oldForeColor);
			Win32.PInvoke.SetBkMode(hDC, oldBkMode);

			gdc.ReleaseHdc(hDC);
		}	// DrawGlyph

		//-----------------------------------------------------------------------------
		// DrawText
		//
		// Draw the specified text, within the specified bounds, using the given color settings.
		//
		// Function returns the text height expressed in pixels.
		//-----------------------------------------------------------------------------
		public int DrawText(Graphics gdc, string text, Rectangle bounds, Win32.DrawTextFlags flags,
						Color foreColor, Color backColor)
		{
			Win32.RECT destRect = new Win32.RECT(bounds);

			IntPtr hDC = gdc.GetHdc();

			int		textHeight	= 0;

			Win32.COLORREF oldBackColor = Win32.PInvoke.SetBkColor(hDC, ColorUtils.ColorToColorref(backColor));
			Win32.COLORREF oldForeColor = Win32.PInvoke.SetTextColor(hDC, ColorUtils.ColorToColorref(foreColor));

			IntPtr hFontOld = Win32.PInvoke.SelectObject(hDC, hFont);

			int oldBkMode = Win32.PInvoke.SetBkMode(hDC, (int)Win32.SetBkMode.TRANSPARENT);

			if (IsPrinter) {
				destRect.Left	= Convert.ToInt32(destRect.Left * ScalingFactor);
				destRect.Top	= Convert.ToInt32(destRect.Top * ScalingFactor);
				destRect.Right	= Convert.ToInt32(destRect.Right * ScalingFactor );
				destRect.Bottom	= Convert.ToInt32(destRect.Bottom * ScalingFactor );
			}

			textHeight = Win32.PInvoke.DrawText(hDC, text, text.Length, ref destRect, (uint)flags);

			Win32.PInvoke.SelectObject(hDC, hFontOld);

			Win32.PInvoke.SetBkColor(hDC, oldBackColor);
			Win32.PInvoke.SetTextColor(hDC, oldForeColor);
			Win32.PInvoke.SetBkMode(hDC, oldBkMode);

			gdc.ReleaseHdc(hDC);

			if (IsPrinter == true) {
				textHeight = Convert.ToInt32(textHeight / ScalingFactor);
			}

			return textHeight;
		}	// DrawText

		#endregion Public Methods

		#region Private Methods

		//-----------------------------------------------------------------------------
		// GetFontHeightInPixels
		//-----------------------------------------------------------------------------
		private int GetFontHeightInPixels(IntPtr hDC)
		{
			if (Win32.PInvoke.GetDeviceCaps(hDC, TECHNOLOGY)== (int)Win32.DeviceCapTechnology.DT_RASPRINTER) {
				this.isPrinter = true;

				return Win32.PInvoke.GetDeviceCaps(hDC, LOGPIXELSY) * this.size / 72;
			} else {
				this.isPrinter = false;

				return Win32.PInvoke.MulDiv(this.size, Win32.PInvoke.GetDeviceCaps(hDC, LOGPIXELSY), 72);
			}
		}	// GetFontHeightInPixels


		#endregion Private Methods
	}	// GDIFont
}	// Suitcase.Utils
