/*
 * Wrapper for one preview text received under the key previewString.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class PreviewStringDO
  {
    public PreviewStringDO() { }

    [JsonProperty("previewString")]
    public string PreviewString { get; set; }
  }
}
