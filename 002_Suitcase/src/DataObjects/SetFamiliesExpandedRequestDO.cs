/*
 * Marks a list of family expansion keys as expanded or collapsed. The update timestamp goes out as
 * a plain string, unlike the DateTime in FamilyExpansionsUpdatedDO.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class SetFamiliesExpandedRequestDO
    {
        [JsonProperty("familyExpansionKeys")]
        public List<string> FamilyExpansionKeys { get; set; }

        [JsonProperty("expanded")]
        public Boolean IsExpanded { get; set; }

        [JsonProperty("expansionUpdated")]
        public string ExpansionTimeStamp { get; set; }
        
        public SetFamiliesExpandedRequestDO()
        {
        }
    }
}
