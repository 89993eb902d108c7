/*
 * Wrapper that unpacks the FontInfoDO found under the JSON key fontInfo.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class FontInfoRootDO
  {
    public FontInfoRootDO() { }

    [JsonProperty("fontInfo")]
    public FontInfoDO Data { get; set; }
  }
}
