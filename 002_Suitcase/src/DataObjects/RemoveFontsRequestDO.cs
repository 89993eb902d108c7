/*
 * Carries the JSON body for removing fonts: font, set, smart-search and library ID lists, plus two
 * delete flags and a confirmation flag.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class RemoveFontsRequestDO
  {
    /// <summary>
    /// Creates all four lists empty and sets both delete flags to false. Confirmed is not set here,
    /// so it also starts false as a bool default.
    /// </summary>
    public RemoveFontsRequestDO()
    {
      this.FontIDs       = new List<int>();
      this.SetIDs        = new List<int>();
      this.SmartSearchIDs = new List<int>();
      this.LibraryIDs    = new List<int>();
      this.DeleteFromLibrary = false;
      this.DeleteFromSuitcase = false;
    }

    [JsonProperty("setIDs")]           public ICollection<int> SetIDs { get; set; }
    [JsonProperty("smartSearchIDs")]   public ICollection<int> SmartSearchIDs { get; set; }
    [JsonProperty("ids")]              public ICollection<int> FontIDs { get; set; }
    [JsonProperty("libraryIDs")]       public ICollection<int> LibraryIDs { get; set; }
    [JsonProperty("deleteFromLibrary")]       public bool DeleteFromLibrary { get; set; }
    [JsonProperty("deleteFromSuitcase")]       public bool DeleteFromSuitcase { get; set; }
    [JsonProperty("confirmed")] public bool Confirmed { get; set; }
  }
}
