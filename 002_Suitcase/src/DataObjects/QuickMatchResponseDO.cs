/*
 * Response listing matching fonts; FontIDs projects those fonts to their IDs.
 */
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Suitcase.DataObjects
{
  public class QuickMatchResponseDO
  {
    public QuickMatchResponseDO() {}

    // JSON Objects
    [JsonProperty("matchingFonts")]
    public IList<FontDO> MatchingFonts { get; set; }

    /// <summary>
    /// Builds a new list on every read, in MatchingFonts order; if MatchingFonts is null, this
    /// throws ArgumentNullException.
    /// </summary>
    public IList<int> FontIDs
    {
      get { return MatchingFonts.Select(font => font.ID).ToList(); }
    }
  }
}
