/*
 * Holds selection IDs as strings, read from "listViewSelectionIDs", unlike the integer ID lists in
 * other classes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class TileViewSelectedIDsDO
    {
        [JsonProperty("listViewSelectionIDs")]
        public IList<string> ListViewSelection { get; set; }

        public TileViewSelectedIDsDO()
        {
        }
    }
}
