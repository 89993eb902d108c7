/*
 * Wrapper that unpacks the LibraryPaneDO found under the JSON key librariesAndSets.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
  public class LibrariesAndSetsDO
  {
    public LibrariesAndSetsDO() { }

    [JsonProperty("librariesAndSets")]
    public LibraryPaneDO LibraryPaneData { get; set; }
  }
}
