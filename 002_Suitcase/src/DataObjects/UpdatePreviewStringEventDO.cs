/*
 * Carries new preview text, read from the previewString JSON property.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class UpdatePreviewStringEventDO
    {
        [JsonProperty("previewString")]
        public string PreviewString { get; set; }
    }
}
