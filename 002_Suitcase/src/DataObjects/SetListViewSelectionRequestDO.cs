/*
 * Internal request carrying selected IDs and a selection timestamp string, under the JSON keys
 * "ids" and "selectionUpdated".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    class SetListViewSelectionRequestDO
    {
        [JsonProperty("ids")]
        public List<int> IDs { get; set; }

        [JsonProperty("selectionUpdated")]
        public string SelectionTimeStamp { get; set; }

        public SetListViewSelectionRequestDO()
        {
        }
    }
}
