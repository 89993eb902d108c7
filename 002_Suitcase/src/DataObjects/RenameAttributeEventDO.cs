/*
 * Identifies an attribute by ID and type string, read from "attributeID" and "attributeType"; it
 * carries no new name.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class RenameAttributeEventDO
    {
        [JsonProperty("attributeID")]
        public int AttributeID { get; set; }

        [JsonProperty("attributeType")]
        public string AttributeType { get; set; }

        public RenameAttributeEventDO()
        {
        }
    }
}
