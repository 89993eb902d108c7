/*
 * Gathers what a font removal confirmation needs: font, set, smart search and library ID lists, a
 * vault warning flag, a delete-from-library flag and a title.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class ShowRemoveFontsConfirmationDO
    {
        /// <summary>
        /// Starts every list empty and DeleteFromLibrary false, so unused lists serialize as empty
        /// arrays.
        /// </summary>
        public ShowRemoveFontsConfirmationDO()
        {
            FontIDs = new List<int>();
            SetIDs = new List<int>();
            SmartSearchIDs = new List<int>();
            LibraryIDs = new List<int>();
            DeleteFromLibrary = false;
        }

        [JsonProperty("showVaultFontDeleteWarning")]
        public bool ShowVaultFontDeleteWarning { get; set; }

        [JsonProperty("setIDs")]
        public List<int> SetIDs { get; set; }

        [JsonProperty("smartSearchIDs")]
        public List<int> SmartSearchIDs { get; set; }

        /// <summary>
        /// Font IDs travel under the plain key "ids".
        /// </summary>
        [JsonProperty("ids")]
        public List<int> FontIDs { get; set; }

        [JsonProperty("libraryIDs")]
        public List<int> LibraryIDs { get; set; }

        [JsonProperty("deleteFromLibrary")]
        public bool DeleteFromLibrary { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
