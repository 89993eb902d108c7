/*
 * Response carrying a font's codepoints and a path; the Codepoint type is also used by
 * GetCodepointDataResponseDO.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class Codepoint
  {
    public int    Value = 0;
    public string Name = string.Empty;
    public int    GlyphID = 0;

    public string Keystroke = string.Empty;
    public bool   Selected = false;
  }

  public class GetFontCodepointsResponseDO
  {
    /// <summary>
    /// Starts with an empty list, so a response with no codepoints key still gives a non-null
    /// collection.
    /// </summary>
    public GetFontCodepointsResponseDO()
    {
      this.Codepoints = new List<Codepoint>();
    }

    [JsonProperty("codepoints")]
    public IList<Codepoint> Codepoints { get; set; }

    [JsonProperty("path")]
    public string Path { get; set; }
  }
}
