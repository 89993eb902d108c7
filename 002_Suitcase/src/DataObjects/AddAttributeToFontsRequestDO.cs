/*
 * Pairs an attribute ID with its attribute type string, mapped to the JSON keys "attributeID" and
 * "attributeType".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class AddAttributeToFontsRequestDO
    {
        [JsonProperty("attributeID")]
        public int AttributeID { get; set; }

        [JsonProperty("attributeType")]
        public string AttributeType { get; set; }

        public AddAttributeToFontsRequestDO()
        {
        }
    }
}
