/*
 * Carries the JSON body for a deactivation request as four ID lists. Unlike the activation request
 * it has no flags, and unset lists stay null.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class DeactivateFontsRequestDO
  {
    [JsonProperty("ids")]                public List<int> FontIDs { get; set; }
    [JsonProperty("libraryIDs")]         public List<int> LibraryIDs { get; set; }
    [JsonProperty("setIDs")]             public List<int> SetIDs { get; set; }
    [JsonProperty("smartSearchIDs")]     public List<int> SmartSearchIDs { get; set; }
  }
}
