/*
 * Holds a single attribute type string under the JSON key "attributeType".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class AddAttributeRequestDO
    {
        [JsonProperty("attributeType")]
        public string AttributeType { get; set; }

        public AddAttributeRequestDO()
        {
        }
    }
}
