/*
 * Holds one on or off flag, serialized under the JSON key "enabled".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class GoogleFontsEnabledDO
    {
        public GoogleFontsEnabledDO()
        {
        }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }
    }
}
