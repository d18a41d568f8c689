/*
 * Bill-payment variant of the add-card step: the services go straight to the generic base, and a
 * failure opens the bill-specific error popup with the current transaction.
 */
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using System.Threading.Tasks;

namespace ObriMex.ViewModels
{
    public class BillPaymentAddCardViewModel : PaymentAddCardViewModel<BillPaymentData>
    {
        public BillPaymentAddCardViewModel(IPaymentsService paymentsService, ISettings settings)
            : base(paymentsService, settings)
        {
        }

        public override Task OnErrorAsync() => navigationService.NavigateToPopupAsync<BillPaymentAddCardErrorViewModel>(transaction, animate: true);
    }
}
