/*
 * Reports a document's path and numeric ID, read from the JSON keys "path" and "id".
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class CollectDocumentResponseDO
    {
        public CollectDocumentResponseDO()
        {
        }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("id")]
        public int DocumentID { get; set; }
    }
}
