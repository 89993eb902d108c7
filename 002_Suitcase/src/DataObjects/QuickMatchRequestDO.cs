/*
 * Request naming the target font by ID, sent under the key id.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class QuickMatchRequestDO
  {
    // JSON Objects
    [JsonProperty("id")]
    public int TargetFontID { get; set; }
  }
}
