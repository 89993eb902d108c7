/*
 * Notice that the listed font IDs changed to one activation mode. The constructor starts with an
 * empty ID list and Inactive, which the JSON values then replace.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class FontActivationChangedDO
  {
    public FontActivationChangedDO() 
    {
      this.ActivationMode = ActivationMode.Inactive;
      this.FontIDs = new List<int>();
    }

    // Properties
    [JsonProperty("ids")]            public IList<int>     FontIDs { get; set; }
    [JsonProperty("activationMode")] public ActivationMode ActivationMode { get; set; }
  }
}
