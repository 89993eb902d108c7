/*
 * Holds one MachineLicenseState value read from the JSON key "MachineLicenseDialog", whose name
 * differs from the property's.
 */
using Newtonsoft.Json;
using Suitcase.UICoreInterface;

namespace Suitcase.DataObjects
{
    public class ShowMachineLicenseDialogDO
    {
        public ShowMachineLicenseDialogDO()
        {
        }

        [JsonProperty("MachineLicenseDialog")]
        public MachineLicenseState MachineLicenseState {get; set;}
    }
}
