/*
 * Wrapper for one integer ID under the JSON key id.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class SingleIDValueDO
  {
    public SingleIDValueDO() { }

    [JsonProperty("id")]
    public int ID { get; set; }
  }
}
