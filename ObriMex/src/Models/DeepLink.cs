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
        /// <summary>
        /// Full name of the type that Param is read as; without it Param is passed as text.
        /// </summary>
        public string ParamType { get; set; }
    }
}
