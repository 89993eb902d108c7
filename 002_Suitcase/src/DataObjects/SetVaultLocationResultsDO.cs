/*
 * Returns an error code and, under "errorData", the request fields echoed back in
 * SetVaultLocationRequestDO form.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class SetVaultLocationResultsDO
    {
        public SetVaultLocationResultsDO()
        {
        }

        [JsonProperty("error")]
        public int ResultsErrorCode { get; set; }

        [JsonProperty("errorData")]
        public SetVaultLocationRequestDO OriginalRequest { get; set; }
    }
}
