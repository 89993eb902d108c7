/*
 * Names a sort group and holds the fonts, family groups and documents under it. Only Name is
 * serialized; the other members are marked JsonIgnore.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class SortHeaderDO
    {
        /// <summary>
        /// Creates empty lists so callers can add items without null checks.
        /// </summary>
        public SortHeaderDO()
        {
            Fonts = new List<FontDO>();
            FamilyGroups = new List<FamilyDO>();
            Documents = new List<TrackedDocumentDO>();
        }

        [JsonProperty("sortHeaderName")]
        public string Name { get; set; }

        [JsonIgnore]
        public IList<FontDO> Fonts { get; set; }

        [JsonIgnore]
        public IList<FamilyDO> FamilyGroups { get; set; }

        [JsonIgnore]
        public IList<TrackedDocumentDO> Documents { get; set; }

        [JsonIgnore]
        public string ID { get; set; }
    }
}
