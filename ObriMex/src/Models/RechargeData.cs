/*
 * Recharge input in which differing paying and target lines mean recharging another line.
 */
namespace ObriMex.Models
{
    public class RechargeData : PaymentData
    {
        public string MobilePhoneToRecharge { get; set; }

        public bool IsRechargeToOthers => MobilePhone != MobilePhoneToRecharge;
    }
}
