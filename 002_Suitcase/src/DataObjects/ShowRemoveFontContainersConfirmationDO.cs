/*
 * Data for a removal confirmation: the set, smart search and library ID lists, a title, a
 * deleteFromLibrary flag and a vault font delete warning flag.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Suitcase.UICoreInterface;

namespace Suitcase.DataObjects
{
    public class ShowRemoveFontContainersConfirmationDO
    {
        /// <summary>
        /// The lists start empty and DeleteFromLibrary starts false, so a new object names no
        /// containers.
        /// </summary>
        public ShowRemoveFontContainersConfirmationDO()
        {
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

        [JsonProperty("libraryIDs")]
        public List<int> LibraryIDs { get; set; }

        [JsonProperty("deleteFromLibrary")]
        public bool DeleteFromLibrary { get; set; }

        [JsonProperty("title")]
        public String Title { get; set; }
    }
}
