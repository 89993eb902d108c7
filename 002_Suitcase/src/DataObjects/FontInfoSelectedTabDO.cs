/*
 * Holds the name of the selected info tab, carried under the JSON key "currentInfoTab".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class FontInfoSelectedTabDO
    {
        public FontInfoSelectedTabDO()
        {
        }

        [JsonProperty("currentInfoTab")]
        public string SelectedTab { get; set; }
    }
}
