/*
 * Payment input for a bill, adding nothing to PaymentData's fields.
 */
namespace ObriMex.Models
{
    public class BillPaymentData : PaymentData
    {
    }
}
