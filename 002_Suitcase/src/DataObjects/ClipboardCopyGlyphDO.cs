/*
 * Carries a font ID and the same glyph content in two forms, RTF and plain text.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class ClipboardCopyGlyphDO
  {
    [JsonProperty("id")]
    public int FontID { get; set; }

    [JsonProperty("rtfValue")]
    public string RtfValue { get; set; }

    [JsonProperty("plainTextValue")]
    public string PlainTextValue { get; set; }
  }
}
