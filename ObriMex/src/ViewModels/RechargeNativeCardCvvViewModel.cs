/*
 * CVV popup for the recharge flow; once verified, it moves to the recharge confirmation page with
 * the same transaction.
 */
using System.Threading.Tasks;
using ObriMex.Models;

namespace ObriMex.ViewModels
{
    public class RechargeNativeCardCvvViewModel : PaymentCardCvvViewModel<RechargeData>
    {

        public override Task OnVerfiyAsync()
        {
            return navigationService.NavigateToAsync<RechargeNativeConfirmationViewModel>(transaction);
        }
    }
}
