/*
 * Storable entity holding one mobile phone number.
 */
namespace ObriMex.Models
{
    public class RechargeOther : EntityBase
    {
        public string MobilePhone { get; set; }
    }
}
