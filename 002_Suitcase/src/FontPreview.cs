using System;
using System.Collections.Generic;
using System.Drawing;
using Suitcase.Utils;

namespace Suitcase
{
  /// <summary>
  /// Draws text and glyphs in one font, shrinking the size until it fits a rectangle. Holds a
  /// single cached GDI font, which is rebuilt whenever a different size is asked for.
  /// </summary>
  public class FontPreview : IDisposable
  {
    public enum AutoSizeText
    {
      Horizontal,
      Vertical,
      Both,
      None
    }

    private float scalingFactor = 1.0f;
    private GDIFont gdiFont;
    private string activationName;
    private Win32.FontWeightEnum fontWeight;
    private bool italic;
    private int currentFontSizeInPoints;
    private int gdiFontSizeInPoints;
    private bool disposed = false;

    private static IEnumerable<string> fallbackStrings = null;

    public FontPreview(int fontSizeInPoints)
    {
      this.currentFontSizeInPoints = fontSizeInPoints;
    }

    public FontPreview(Suitcase.DataObjects.FontDO font, int fontSizeInPoints)
    {
      this.currentFontSizeInPoints = fontSizeInPoints;
      Initialize(font.ActivationName);
    }

    /// <summary>
    /// Releases the cached GDI font if Dispose was never called.
    /// </summary>
    ~FontPreview()
    {
      Dispose();
    }

    /// <summary>
    /// Drops the cached font so the next GetFont builds one for the new activation name.
    /// </summary>
    public void Initialize(string activationName)
    {
      this.activationName = activationName;
      FreeResources();
    }

    /// <summary>
    /// Draws one glyph by ID, shrinking from initialSize (or the current size when initialSize is 0
    /// or less) until it fits the rectangle along the chosen axes.
    /// </summary>
    public void DrawGlyph(Graphics gdc, Uri fontUri, int glyphID, Rectangle rect, 
                          Color textColor, Color backgroundColor,
                          AutoSizeText autoSizeBehavior = AutoSizeText.Both,
                          int initialSize = 0)
    {
      //
      // Keep track of the size as we need it for clipping rectangle (just set it here based on algorithm,
      // GDI will tell us the real value the first time we ask, then shrink it appropriately)
      int currentFontSize = (initialSize > 0) ? initialSize : this.currentFontSizeInPoints;
      GDIFont glyphFont = GetFont(gdc, currentFontSize);
      Win32.SIZE glyphSize = glyphFont.GetGlyphSize(gdc, glyphID);

      if (autoSizeBehavior != AutoSizeText.None)
      {
        // Determine the behavior
        bool autoSizeHorizontal = (autoSizeBehavior == AutoSizeText.Both ||
                                   autoSizeBehavior == AutoSizeText.Horizontal);
        bool autoSizeVertical = (autoSizeBehavior == AutoSizeText.Both ||
                                 autoSizeBehavior == AutoSizeText.Vertical);

        // Shrink font size if necessary to fit the clipping rectangle
        // (No need to grow past current size; there could be more room in other direction)
        while (currentFontSize > 0 && 
               ((autoSizeVertical && glyphSize.Height > rect.Height) ||
                (autoSizeHorizontal && glyphSize.Width > rect.Width)))
        {
          // The step is a sixth of the size, kept between 1 and 4 points. For example, 36 drops by
          // 4, 18 by 3 and 5 by 1, so large sizes shrink fast and small sizes shrink finely. The
          // loop also stops at size 0 if nothing fits.
          currentFontSize -= Math.Max(1, Math.Min(currentFontSize / 6, 4));
          glyphFont = GetFont(gdc, currentFontSize);
          Win32.SIZE newGlyphSize = glyphFont.GetGlyphSize(gdc, glyphID);

          // Only the axes being fitted are updated. An axis that is not auto-sized keeps its
          // starting measurement and never affects the loop.
          if (autoSizeVertical)
            glyphSize.Height = newGlyphSize.Height;
          if (autoSizeHorizontal)
            glyphSize.Width = newGlyphSize.Width;
        }
      }

      // The glyph size passed here comes from the last font tried. If only one axis is fitted, the
      // other dimension still holds its starting measurement.
      glyphFont.DrawGlyph(gdc, fontUri, glyphID, (Size)glyphSize, rect, textColor, backgroundColor);
    }

    /// <summary>
    /// Text counterpart of DrawGlyph. It re-measures both dimensions on every step and returns the
    /// result of the GDI text draw.
    /// </summary>
    public int DrawText(Graphics gdc, string text, Rectangle rect, Win32.DrawTextFlags textFlags, 
                        Color textColor, Color backgroundColor, 
                        AutoSizeText autoSizeBehavior = AutoSizeText.Both,
                        int initialSize = 0)
    {
      //
      // Keep track of the size as we need it for clipping rectangle (just set it here based on algorithm,
      // GDI will tell us the real value the first time we ask, then shrink it appropriately)
      int currentFontSize = (initialSize > 0) ? initialSize : this.currentFontSizeInPoints;
      GDIFont textFont = GetFont(gdc, currentFontSize);
      Size textSize = textFont.GetTextDimensions(gdc, text);

      if (autoSizeBehavior != AutoSizeText.None)
      {
        // Determine the behavior
        bool autoSizeHorizontal = (autoSizeBehavior == AutoSizeText.Both ||
                                   autoSizeBehavior == AutoSizeText.Horizontal);
        bool autoSizeVertical = (autoSizeBehavior == AutoSizeText.Both ||
                                 autoSizeBehavior == AutoSizeText.Vertical);

        // Shrink font size if necessary to fit the clipping rectangle
        // (No need to grow past current size; there could be more room in other direction)
        while (currentFontSize > 0 &&
               ((autoSizeVertical && textSize.Height > rect.Height) ||
                (autoSizeHorizontal && textSize.Width > rect.Width)))
        {
          currentFontSize -= Math.Max(1, Math.Min(currentFontSize / 6, 4));
          textFont = GetFont(gdc, currentFontSize);
          textSize = textFont.GetTextDimensions(gdc, text);
        }
      }

      // No-Prefix always needs to be used in this context
      textFlags |= Win32.DrawTextFlags.DT_NOPREFIX;

      return textFont.DrawText(gdc, text, rect, textFlags, textColor, backgroundColor);
    }

    /// <summary>
    /// Picks the text to show in the preview. Tries the original text first, then a configured
    /// fallback, then the original text character by character with U+FFFD in place of characters
    /// the font cannot render. substitutedPreview is true only when a fallback string is used.
    /// </summary>
    public string GetPreviewRenderableString(Graphics gdc, string originalText, out bool substitutedPreview)
    {
      GDIFont testFont = GetFont(gdc, this.currentFontSizeInPoints);
      string preview = originalText;
      substitutedPreview = false;

      // Check if preview is renderable, if not, try fallbacks
      if (!testFont.CanRenderString(gdc, preview))
      {
        preview = GetFallbackString(gdc, originalText);

        // Still not renderable? Fallbacks failed, or there are none
        // Check each char of originalText; if we can render one of those chars, use it
        // If we can't, use an unrenderable character (the unrenderable char glyph will be in this font for FontPreview to display)
        if (preview == null)
        {
          // The result starts as null here, and appending to null in C# acts like appending to an
          // empty string.
          for (int i = 0; i < originalText.Length; i++)
          {
            char originalChar = originalText[i];
            string charString = originalChar.ToString();
            if (testFont.CanRenderString(gdc, charString))
              preview += originalChar.ToString();
            else
              preview += Char.ConvertFromUtf32(0xFFFD); // Unicode unrenderable character
          }
        }
        else // A fallback string from settings is used instead
        {
          substitutedPreview = true;
        }
      }

      return preview;
    }

    /// <summary>
    /// Returns null when no fallbacks are set, or when originalText is not one of them.
    /// </summary>
    public string GetFallbackString(Graphics gdc, string originalText)
    {
      string fallback = null;

      //
      // Don't waste time testing with GDI if originalText is in the list and we know it fails...
      if (fallbackStrings != null)
      {
        bool quickCheckPassed = true;
        foreach (string fontsample in fallbackStrings)
        {
          // Fallbacks are tried only if the original text is itself one of the configured samples.
          if (fontsample == originalText) // If the preview is in the list, we've already tried it and know it fails
          {
            quickCheckPassed = false;
            break;
          }
        }

        if (!quickCheckPassed)
        {
          foreach (string fontsample in fallbackStrings)
          {
            // Returns the first other sample that this font can render, in the list's order.
            if (fontsample != originalText && CanRenderString(gdc, fontsample))
            {
              fallback = fontsample;
              break;
            }
          }
        }
      }

      return fallback;
    }

    public bool CanRenderString(Graphics gdc, string preview)
    {
      return GetFont(gdc, this.currentFontSizeInPoints).CanRenderString(gdc, preview);
    }

    /// <summary>
    /// Changing the size frees the cached font, so switching back and forth between sizes rebuilds
    /// it every time.
    /// </summary>
    public GDIFont GetFont(Graphics gdc, int fontSize)
    {
      if (this.gdiFontSizeInPoints != fontSize)
      {
        FreeResources();
      }

      if (gdiFont == null)
      {
        gdiFont = new GDIFont(gdc, activationName, fontSize, 
                              true /*has to be with windows.forms, otherwise no one calls font.dispose*/, 
                              this.fontWeight, this.italic, this.scalingFactor);
        // Recording the size here keeps the next call at the same size on the cached font.
        this.gdiFontSizeInPoints = fontSize;
      }

      return gdiFont;
    }

    public void Dispose()
    {
      if (!disposed)
      {
        FreeResources();
      }

      disposed = true;
    }

    public void FreeResources()
    {
      if (gdiFont != null)
      {
        gdiFont.Dispose();
        gdiFont = null;
      }
    }

    /// <summary>
    /// Equality uses the activation name and the current size, and the size changes as SetFontSize is
    /// called. Instances held in hashed collections may therefore change their hash.
    /// </summary>
    public override bool Equals(object obj)
    {
      bool equal = false;
      FontPreview objFontPreview = obj as FontPreview;
      if (objFontPreview != null)
      {
        equal = (objFontPreview.activationName == this.activationName) && (objFontPreview.currentFontSizeInPoints == this.currentFontSizeInPoints);
      }

      return equal;
    }

    public override int GetHashCode()
    {
      // Throws if activationName is null, which is the case for instances built with only a size
      // that have not been initialized.
      return ((17 * 23 + this.activationName.GetHashCode()) * 23) + this.currentFontSizeInPoints;
    }

    public void SetFontSize(int sizeInPoints)
    {
      this.currentFontSizeInPoints = sizeInPoints;
      FreeResources();
    }

    /// <summary>
    /// Shared by every instance, because the field is static.
    /// </summary>
    public static void SetFallbackStrings(IEnumerable<string> fallbacks)
    {
      FontPreview.fallbackStrings = fallbacks;
    }
  }
}
