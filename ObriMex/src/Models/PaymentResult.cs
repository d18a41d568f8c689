/*
 * Payment reply plus confirmation data text read from DatosConfirmacion.
 */
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class PaymentResult : Payment
    {
        [JsonProperty("DatosConfirmacion")]
        public string ConfirmationData { get; set; }
    }
}
