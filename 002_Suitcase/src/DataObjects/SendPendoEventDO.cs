/*
 * Carries one event type string, serialized under the JSON key "EventType".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class SendPendoEventDO
    {
        [JsonProperty("EventType")]
        public string EventType { get; set; }

        public SendPendoEventDO()
        {
        }
    }
}
