/*
 * Wallet reply that also carries the payment id read from IdPago.
 */
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class PaymentInfo : WalletInfo
    {
        [JsonProperty("IdPago")]
        public string PaymentId { get; set; }
    }
}
