/*
 * Saved card read from JSON with token, mask, brand, type and flags, plus UI commands and a
 * removal flag.
 */
using System.Windows.Input;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class WalletItem
    {
        [JsonProperty("Token")]
        public string Token { get; set; }
        [JsonProperty("Mask")]
        public string Mask { get; set; }
        [JsonProperty("Brand")]
        public string Brand { get; set; }
        [JsonProperty("BrandCode")]
        public string BrandCode { get; set; }
        [JsonProperty("Bin")]
        public string Bin { get; set; }
        [JsonProperty("RequiresCVV")]
        public bool RequiresCVV { get; set; }
        [JsonProperty("Expired")]
        public bool Expired { get; set; }
        [JsonProperty("DueDate")]
        public string DueDate { get; set; }
        [JsonProperty("TipoTarjeta")]
        public string CardType { get; set; }

        /// <summary>
        /// These three have no JsonProperty names; code sets them to bind the select and delete
        /// actions and to allow removal of this card.
        /// </summary>
        public ICommand SelectCardCommand { get; set; }
        public ICommand DeleteCardCommand { get; set; }
        public bool AllowRemove { get; set; }
    }
}
