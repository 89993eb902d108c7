/*
 * Request body naming one font by its ID, sent under the key id.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class GetCodepointDataRequestDO
  {
    // JSON Objects
    [JsonProperty("id")]
    public int FontID { get; set; }
  }
}
