/*
 * Pairs one payment input, of any PaymentData kind, with its payment info.
 */
namespace ObriMex.Models
{
    public class PaymentTransaction <T> where T : PaymentData
    {
        public T Data { get; set; }

        public PaymentInfo Info { get; set; }
    }
}
