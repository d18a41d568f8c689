/*
 * Card payment input shared by BillPaymentData and RechargeData: the paying line, payment id,
 * session and card tokens, card details and amount. All are kept as strings, so any amount
 * formatting is left to the caller.
 */
namespace ObriMex.Models
{
    public class PaymentData
    {
        public string MobilePhone { get; set; }

        public string PaymentId { get; set; }

        public string SessionToken { get; set; }

        public string CardToken { get; set; }
        public string CardBrand { get; set; }
        public string CardNumber { get; set; }
        public string CardType { get; set; }
        public string CardSecurityCode { get; set; }
        public string CardDueDate { get; set; }
        public string Amount { get; set; }
        public string Mask { get; set; }
    }
}
