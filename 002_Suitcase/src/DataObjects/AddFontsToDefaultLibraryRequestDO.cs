/*
 * Carries the file paths to add, serialized under the JSON key "paths".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class AddFontsToDefaultLibraryRequestDO
    {
        public AddFontsToDefaultLibraryRequestDO()
        {
            // The list starts empty, so callers can add paths at once and an unfilled request
            // serializes as an empty array rather than null.
            PathsToAdd = new List<string>();
        }

        [JsonProperty("paths")]
        public ICollection<string> PathsToAdd { get; set; }
    }
}
