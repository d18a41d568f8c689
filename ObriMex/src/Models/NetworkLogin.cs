/*
 * Phone line and plan type deserialized from the Linea and Tipo JSON keys.
 */
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class NetworkLogin : EntityBase
    {
        [JsonProperty("Linea")]
        public string MobilePhone { get; set; }

        [JsonProperty("Tipo")]
        public PlanType PlanType { get; set; }
    }
}
