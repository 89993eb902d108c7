/*
 * Carries the JSON body for a delete request: set, library and smart-search ID lists, plus two
 * flags.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class DeleteRequestDO
  {
    /// <summary>
    /// Creates the three lists empty, so a request built without IDs still holds empty lists; both
    /// flags start false.
    /// </summary>
    public DeleteRequestDO()
    {
      this.SetIDs            = new List<int>();
      this.LibraryIDs        = new List<int>();
      this.SmartSearchIDs    = new List<int>();
    }

    [JsonProperty("setIDs")]             public ICollection<int> SetIDs { get; set; }
    [JsonProperty("libraryIDs")]         public ICollection<int> LibraryIDs { get; set; }
    [JsonProperty("smartSearchIDs")]     public ICollection<int> SmartSearchIDs { get; set; }
    [JsonProperty("deleteFromLibrary")]  public bool deleteFontsFromSets { get; set; }
    [JsonProperty("confirmed")]          public bool Confirmed { get; set; }
  }
}
