/*
 * Add-card popup for the recharge flow; on failure, OnErrorAsync opens
 * RechargeNativeAddCardErrorViewModel with the current transaction, and that popup's retry leads
 * back here.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class RechargeNativeAddCardViewModel : PaymentAddCardViewModel<RechargeData>
    {
        public RechargeNativeAddCardViewModel(IPaymentsService paymentsService, ISettings settings) : base(paymentsService, settings)
        {
        }

        public override Task OnErrorAsync()
        {
            return navigationService.NavigateToPopupAsync<RechargeNativeAddCardErrorViewModel>(transaction);
        }
    }
}
