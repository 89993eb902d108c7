/*
 * Carries a list of family expansion keys with the time they were updated; Newtonsoft.Json parses
 * "expansionUpdated" into a DateTime.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class FamilyExpansionsUpdatedDO
    {
        [JsonProperty("familyExpansionKeys")]
        public List<string> ExpansionKeys { get; set; }

        [JsonProperty("expansionUpdated")]
        public DateTime ExpansionTimestamp { get; set; }

        public FamilyExpansionsUpdatedDO()
        {
        }
    }
}
