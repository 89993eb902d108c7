/*
 * Asks for a vault path, with flags for creating a new vault and stopping the core, keyed "path",
 * "create" and "stopCore".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class SetVaultLocationRequestDO
    {
        public SetVaultLocationRequestDO()
        {
        }

        [JsonProperty("path")]
        public string VaultPath { get; set; }

        [JsonProperty("create")]
        public bool NewVault { get; set; }

        [JsonProperty("stopCore")]
        public bool StopCore { get; set; }
    }
}
