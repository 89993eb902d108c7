/*
 * Wraps the list found under the key changes; each entry pairs a changeType string with an id, a
 * docTrackingSetID string and an integer value.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class DataChangeRootDO
  {
    public DataChangeRootDO() {}

    [JsonProperty("changes")] public IList<DataChangeDO> Changes { get; set; }

    public class DataChangeDO
    {
      public DataChangeDO() { }

      [JsonProperty("changeType")]   public string Type    { get; set; }
      [JsonProperty("id")]           public int ID          { get; set; }
      [JsonProperty("docTrackingSetID")]  public string TrackedSetID { get; set; }
      [JsonProperty("value")]        public int Value       { get; set; }

      /// <summary>
      /// Known values of Type. Because Type is a plain string, any other value still deserializes
      /// without error.
      /// </summary>
      public const string DataChangeType_LibraryFontCount = "libraryFontCount";
      public const string DataChangeType_SetFontCount = "setFontCount";

      // Added for Document Tracking Set Changes
      public const string DataChangeType_TrackingSetFontCount = "docTrackingSetFontCount";
    }
  }
}
