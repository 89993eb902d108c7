/*
 * Lists attribute IDs to remove together with their attribute type, mapped to "attributeIDs" and
 * "attributeType"; the list stays null unless set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class RemoveAttributesRequestDO
    {
        [JsonProperty("attributeIDs")]
        public IList<int> AttributeIDs { get; set; }

        [JsonProperty("attributeType")]
        public string AttributeType { get; set; }

        public RemoveAttributesRequestDO()
        {
        }
    }
}
