/*
 * Holds a single boolean, serialized as "exclude", that turns the exclusion on or off.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class ExcludePersonalLibrariesDO
    {
        public ExcludePersonalLibrariesDO()
        {
        }

        [JsonProperty("exclude")]
        public bool Exclude { get; set; }
    }
}
