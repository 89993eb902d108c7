/*
 * Dialog suppression messages: the request carries a suppression key, and the response a
 * string-to-bool map read from _state.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Suitcase.DataObjects
{
    public class SuppressDialogRequestDO
    {
        public SuppressDialogRequestDO()
        {
        }

        [JsonProperty("suppressionKey")]
        public string DialogID { get; set; }
    }

    public class SuppressDialogResponseDO
    {
        public SuppressDialogResponseDO()
        {
        }

        [JsonProperty("_state")]
        public IDictionary<string, bool> State { get; set; }
    }
}
