using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;

namespace Suitcase
{
  /// <summary>
  /// Lists the characters of a font file together with the glyph each one maps to, for the
  /// character grid and glyph previews.
  /// </summary>
  public class CodePointUtils
  {
    /// <summary>
    /// Returns an empty list when the file does not exist, the path is not an absolute URI, or the
    /// font fails to load; such failures are logged and not thrown.
    /// </summary>
    public static IList<Suitcase.DataObjects.Codepoint> CodePointsFromPath(string suitcasePath)
    {
      HashSet<Suitcase.DataObjects.Codepoint> codePoints = new HashSet<Suitcase.DataObjects.Codepoint>();

      try
      {
        if (File.Exists(suitcasePath))
        {
          Uri fontUri = null;
          if (Uri.TryCreate(suitcasePath, UriKind.Absolute, out fontUri))
          {
            CodePointUtils.ExtractCodePoints(new GlyphTypeface(fontUri, StyleSimulations.None), ref codePoints);
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Instance.WriteLine(ex);
      }

      return codePoints.ToList();
    }

    /// <summary>
    /// Adds entries to the set in place, skipping glyph IDs already present, so several characters
    /// mapped to one glyph appear only once.
    /// </summary>
    private static void ExtractCodePoints(GlyphTypeface glyphTypeface, ref HashSet<Suitcase.DataObjects.Codepoint> codePoints)
    {
      try
      {
        HashSet<int> seenGlyphIDs = new HashSet<int>();
        IDictionary<int, ushort> map = glyphTypeface.CharacterToGlyphMap;
        // Pre-seeding with glyphs already in the set keeps repeated calls on the same set from
        // adding duplicates.
        foreach (Suitcase.DataObjects.Codepoint codePointEntry in codePoints)
        {
          seenGlyphIDs.Add(codePointEntry.GlyphID);
        }

        // First try directly reading from the mapping
        foreach (var entry in map)
        {
          ushort glyphID = entry.Value;
          if (!seenGlyphIDs.Contains(glyphID))
          {
            Suitcase.DataObjects.Codepoint thisGlyph = new Suitcase.DataObjects.Codepoint();
            thisGlyph.Value = entry.Key;
            thisGlyph.GlyphID = glyphID;
            codePoints.Add(thisGlyph);
            seenGlyphIDs.Add(glyphID);
          }
        }
     
        // None found directly in mapping?  
        if (seenGlyphIDs.Count == 0)
        {
          // Get any glyphs we can, we won't be able to identify NONE of the glyph ids
          // Will end up with Unicode replacement glyph but at least not just a blank page
          // and preview will show which glyphs exist
          for (int i = 0; i < glyphTypeface.GlyphCount; ++i)
          {
            if (!seenGlyphIDs.Contains(i))
            {
              Suitcase.DataObjects.Codepoint thisGlyph = new Suitcase.DataObjects.Codepoint();
              thisGlyph.GlyphID = (ushort)i;
              codePoints.Add(thisGlyph);
              seenGlyphIDs.Add(i);
            }
          }

        }
      }
      catch (Exception ex)
      {
        Logger.Instance.WriteLine(ex);
      }
    }

  }

}
