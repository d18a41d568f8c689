/*
 * Wallet reply that adds a session token and saved cards to the payment code and text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class WalletInfo : Payment
    {
        [JsonProperty("SessionToken")]
        public string SessionToken { get; set; }
        [JsonProperty("Tarjetas")]
        public IEnumerable<WalletItem> Cards { get; set; }
    }
}
