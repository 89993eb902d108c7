/*
 * Holds five string lists of attribute values: classifications, foundries, styles, tags and
 * families, each under its lower-case JSON key. The constructor creates none of them, so a key
 * absent from the JSON leaves its list null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class FontAttributesDO
    {
        public FontAttributesDO()
        {
        }

        [JsonProperty("classifications")]
        public IList<string> Classifications { get; set; }

        [JsonProperty("foundries")]
        public IList<string> Foundries { get; set; }

        [JsonProperty("styles")]
        public IList<string> Styles { get; set; }

        [JsonProperty("tags")]
        public IList<string> Tags { get; set; }

        [JsonProperty("families")]
        public IList<string> Families { get; set; }
    }
}
