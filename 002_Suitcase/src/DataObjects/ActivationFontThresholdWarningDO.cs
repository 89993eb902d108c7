/*
 * Carries a list of font IDs and a permanent-activation flag, mapped by Newtonsoft.Json to the
 * JSON keys "ids" and "permanentActivation".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class ActivationFontThresholdWarningDO
    {
        public ActivationFontThresholdWarningDO()
        {
        }

        [JsonProperty("ids")]
        public List<int> FontIDs {get; set;}

        [JsonProperty("permanentActivation")]
        public bool PermanentActivation { get; set; }
    }
}
