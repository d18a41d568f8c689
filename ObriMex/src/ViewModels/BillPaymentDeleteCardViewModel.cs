/*
 * Bill-payment variant of the delete-card popup; all of its behaviour comes from the generic base,
 * which receives the payments service.
 */
using ObriMex.Models;
using ObriMex.Services;

namespace ObriMex.ViewModels
{
    public class BillPaymentDeleteCardViewModel : PaymentDeleteCardViewModel<BillPaymentData>
    {
        public BillPaymentDeleteCardViewModel(IPaymentsService paymentsService) : base(paymentsService)
        {

        }
    }
}
