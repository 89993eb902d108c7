/*
 * Carries the attribute ID and type together with the new name, sent under "attributeID",
 * "attributeType" and "name".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class RenameAttributeRequestDO
    {
        [JsonProperty("attributeID")]
        public int AttributeID { get; set; }

        [JsonProperty("attributeType")]
        public string AttributeType { get; set; }

        [JsonProperty("name")]
        public string AttributeName { get; set; }

        public RenameAttributeRequestDO()
        {
        }
    }
}
