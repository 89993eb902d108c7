/*
 * Holds one auto-login URL string, read from the JSON key "connectAutoLoginURL".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class OpenConnectBrowserDO
    {
        [JsonProperty("connectAutoLoginURL")]
        public string ConnectAutoLoginURL { get; set; }

        public OpenConnectBrowserDO()
        {
        }
    }
}
