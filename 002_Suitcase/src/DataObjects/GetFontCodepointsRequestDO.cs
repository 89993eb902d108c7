/*
 * Request naming a font by ID, along with a partial name and a codepoint block ID, under the keys
 * id, partialName and codepointBlockID.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class GetFontCodepointsRequestDO
  {
    // JSON Objects
    [JsonProperty("id")]
    public int FontID { get; set; }

    [JsonProperty("partialName")]
    public string PartialName { get; set; }

    [JsonProperty("codepointBlockID")]
    public int BlockID { get; set; }
  }
}
