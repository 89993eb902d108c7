/*
 * Carries one endpoint URL string, serialized under "connectEndpointURL". The class has no access
 * modifier, so it is internal to its assembly.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    class GetConnectAutoLoginURLRequestDO
    {
        [JsonProperty("connectEndpointURL")]
        public string ConnectEndpointURL { get; set; }
       

        public GetConnectAutoLoginURLRequestDO()
        {
        }
    }
}
