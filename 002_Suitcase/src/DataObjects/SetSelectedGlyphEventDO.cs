/*
 * Event payload that takes both values at construction and sends the codepoint ID under id and the
 * glyph ID under glyphID.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class SetSelectedGlyphEventDO
  {
    public SetSelectedGlyphEventDO(int codepointID, int glyphID)
    {
      this.CodepointID = codepointID;
      this.GlyphID = glyphID;
    }

    [JsonProperty("id")]     public int CodepointID  { get; set; }
    [JsonProperty("glyphID")] public int GlyphID      { get; set; }
  }
}
