/*
 * Groups a document's ID with its fonts, as read from the JSON keys "id" and "fonts".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class DocumentFontsDO
    {
        public DocumentFontsDO()
        {
        }

        [JsonProperty("id")]
        public int DocumentID { get; set; }

        [JsonProperty("fonts")]
        public List<FontDO> Fonts
        {
            get;
            set;
        }

        /// <summary>
        /// Hashes by DocumentID alone, so two objects with the same ID share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return this.DocumentID;
        }
    }
}
