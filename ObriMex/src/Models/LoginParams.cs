/*
 * Login request body with device token, operating system and version, serialized under the listed
 * JSON names.
 */
using System;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class LoginParams
    {
        [JsonProperty("DeviceToken")]
        public string DeviceToken { get; set; }

        [JsonProperty("SO")]
        public string OS { get; set; }

        [JsonProperty("Version")]
        public string Version { get; set; }
    }
}
