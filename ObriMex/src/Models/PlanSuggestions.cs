/*
 * Service answer with a result kind and suggested plans; ResultType values are set explicitly so
 * that numbers from JSON map to the named kinds.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class PlanSuggestions : EntityBase
    {
        [JsonProperty("Resultado")]
        public ResultType Result { get; set; }

        [JsonProperty("Planes")]
        public IEnumerable<PlanInfo> Plans;

        public enum ResultType
        {
            Downselling = 1,
            Keep = 2,
            Upselling = 3,
        }
    }
}
