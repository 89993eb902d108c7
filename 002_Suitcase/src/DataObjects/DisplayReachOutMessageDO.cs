/*
 * Holds a message to display with optional link text and URL, plus three flags read from JSON:
 * whether it is a connect message, whether it can be dismissed, and a third flag under its own
 * key.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class DisplayReachOutMessageDO
    {
        public DisplayReachOutMessageDO()
        {
        }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("linkText")]
        public string LinkText { get; set; }

        [JsonProperty("linkURL")]
        public string LinkURL { get; set; }

        [JsonProperty("isConnectMessage")]
        public bool IsConnectMessage { get; set; }

        [JsonProperty("dismissable")]
        public bool Dismissable { get; set; }

        [JsonProperty("isSuitcaseDeadToMe")]
        public bool IsSuitcaseDeadToMe { get; set; }
    }
}
