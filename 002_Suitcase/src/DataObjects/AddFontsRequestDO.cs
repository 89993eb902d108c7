/*
 * Carries the JSON body for adding fonts: paths, set IDs, IDs sent under the key ids, and a flag
 * for including documents.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class AddFontsRequestDO
  {
    /// <summary>
    /// Starts every collection empty and the flag false, so callers can Add at once and an unfilled
    /// request holds empty lists, not nulls.
    /// </summary>
    public AddFontsRequestDO()
    {
      this.PathsToAdd        = new List<string>();
      this.SetIDs            = new List<int>();
      this.LibraryIDs        = new List<int>();
      this.IncludeDocuments  = false;
    }

    [JsonProperty("paths")]            public ICollection<string> PathsToAdd { get; set; }
    [JsonProperty("setIDs")]           public ICollection<int> SetIDs { get; set; }
    [JsonProperty("ids")]              public ICollection<int> LibraryIDs { get; set; }
    [JsonProperty("includeDocuments")] public bool IncludeDocuments { get; set; }
  }
}
