/*
 * Holds preference values. Several C# names differ from their JSON keys, such as AutoUpdate for
 * "checkForUpdates" and EnableDocTracking for "documentTrackingEnabled", so match by key when
 * tracing data.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class PrefsDO
    {
        public PrefsDO()
        {
        }

        [JsonProperty("checkForUpdates")]
        public bool AutoUpdate { get; set; }

        [JsonProperty("addInPlace")]
        public bool AddInPlace { get; set; }

        [JsonProperty("vaultLocation")]
        public string VaultLocation { get; set; }

        [JsonProperty("overrideConflict")]
        public bool OverrideConflicts { get; set; }

        [JsonProperty("documentTrackingEnabled")]
        public bool EnableDocTracking { get; set; }
    }
}
