/*
 * Converts between the FontViewMode enum and the strings "splitView" and "fullView", which travel
 * under the JSON key "fontViewMode".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Suitcase.DataObjects
{
    public class FontViewModeDO
    {
        /// <summary>
        /// Sets the string for the two handled modes; any other enum value leaves fontViewMode
        /// null.
        /// </summary>
        public FontViewModeDO(FontViewMode mode)
        {
            switch (mode)
            {
                case FontViewMode.SplitView:
                    fontViewMode = "splitView";
                    break;
                case FontViewMode.FullView:
                    fontViewMode = "fullView";
                    break;
            }
        }

        /// <summary>
        /// Returns FullView unless the string is exactly "splitView", so a null or unknown string
        /// also yields FullView.
        /// </summary>
        public FontViewMode GetFontViewMode()
        {
            FontViewMode viewMode = FontViewMode.FullView;

            switch (fontViewMode)
            {
                case "fullView":
                    viewMode = FontViewMode.FullView;
                    break;
                case "splitView":
                    viewMode = FontViewMode.SplitView;
                    break;
            }

            return viewMode;
        }

        [JsonProperty("fontViewMode")]
        public string fontViewMode { get; set; }        
    }
}
