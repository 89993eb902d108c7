using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Suitcase.DataObjects
{
    public class RemoveDocumentsRequestDO
    {
        public RemoveDocumentsRequestDO()
        {
            // Starts with an empty list so callers can add IDs without a null check. The property
            // can still be replaced by any ICollection.
            IDs = new List<int>();
        }

        //Accept ICollection here so that HashSet or other Collection implementations can be set
        [JsonProperty("ids")]
        public ICollection<int> IDs { get; set; }

        [JsonProperty("confirmed")]
        public Boolean Confirmed { get; set; }

    }
}
