/*
 * One recharge choice read from JSON: an amount as a double, plus name, description and subtitle
 * texts.
 */
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class RechargeOption : EntityBase
    {
        [JsonProperty("Monto")]
        public double Amount { get; set; }

        [JsonProperty("Nombre")]
        public string Name { get; set; }

        [JsonProperty("Descripcion")]
        public string Description { get; set; }

        [JsonProperty("Subtitulo")]
        public string Subtitle { get; set; }
    }
}
