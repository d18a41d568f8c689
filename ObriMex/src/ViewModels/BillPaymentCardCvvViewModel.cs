/*
 * After CVV verification, moves on to the bill payment confirmation page with the same
 * transaction.
 */
using ObriMex.Models;
using System.Threading.Tasks;

namespace ObriMex.ViewModels
{
    public class BillPaymentCardCvvViewModel : PaymentCardCvvViewModel<BillPaymentData>
    {
        public override Task OnVerfiyAsync() => navigationService.NavigateToAsync<BillPaymentConfirmationViewModel>(transaction);
    }
}
