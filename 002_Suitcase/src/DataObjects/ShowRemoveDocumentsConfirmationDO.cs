/*
 * Carries the IDs of the documents to confirm for removal, serialized as "ids"; the list starts
 * empty rather than null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class ShowRemoveDocumentsConfirmationDO
    {
        public ShowRemoveDocumentsConfirmationDO()
        {
            IDs = new List<int>();
        }

        [JsonProperty("ids")]
        public List<int> IDs { get; set; }
    }
}
