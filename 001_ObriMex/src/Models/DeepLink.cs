using System;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class DeepLink
    {
        /// <summary>
        /// Type is read from the JSON field ViewModel, not Type.
        /// </summary>
        [JsonProperty("ViewModel")]
        public string Type { get; set; }
        public string Param { get; set; }
    }
}
