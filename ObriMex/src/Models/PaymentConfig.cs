/*
 * Payment settings held as strings and two flags; with no JsonProperty attributes, serialized JSON
 * keys equal the property names. CountUses is kept as text, not as a number.
 */
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class PaymentConfig : EntityBase
    {
        public string NetId { get; set; }

        public string CallbackUrl { get; set; }

        public string PropFileName { get; set; }

        public string ActionURL { get; set; }

        public string CssFileName { get; set; }

        public bool ExcludeAppCss { get; set; }

        public bool UniqueUse { get; set; }

        public string OrgID { get; set; }

        public string MerchantID { get; set; }

        public string CountUses { get; set; }

        public string ReturnUrl { get; set; }
    }
}
