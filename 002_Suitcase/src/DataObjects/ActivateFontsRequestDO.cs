/*
 * Carries the JSON body for an activation request: four ID lists under the keys ids, libraryIDs,
 * setIDs and smartSearchIDs, and two flags. No list is created by default, so an unset list stays
 * null.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class ActivateFontsRequestDO
  {
    [JsonProperty("ids")]                public List<int> FontIDs { get; set; }
    [JsonProperty("permanentActivation")]public bool PermanentActivation { get; set; }
    [JsonProperty("libraryIDs")]         public List<int> LibraryIDs { get; set; }
    [JsonProperty("setIDs")]             public List<int> SetIDs { get; set; }
    [JsonProperty("smartSearchIDs")]     public List<int> SmartSearchIDs { get; set; }
    [JsonProperty("ignoreThreshold")]    public bool IgnoreThreshold { get; set; }
  }
}
