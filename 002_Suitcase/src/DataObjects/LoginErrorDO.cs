/*
 * Extends ErrorDO with extra login data read from "errorData": a server UUID, a stored UUID and a
 * user name.
 */
using Newtonsoft.Json;

namespace Suitcase.DataObjects
{
    public class LoginErrorDO : ErrorDO
    {
        public LoginErrorDO()
        {
        }

        [JsonProperty("errorData")]
        public ErrorData ExtraData { get; set; }

        public class ErrorData
        {
            [JsonProperty("serverUUID")]
            public string ServerUserUUID { get; set; }

            [JsonProperty("storedUUID")]
            public string CachedUserUUID { get; set; }

            /// <summary>
            /// This JSON key is capitalized as "Username", unlike the other keys.
            /// </summary>
            [JsonProperty("Username")]
            public string VaultUsername { get; set; }
        }
    }
}
