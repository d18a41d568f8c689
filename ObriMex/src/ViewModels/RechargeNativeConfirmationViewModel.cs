/*
 * Confirmation page for a recharge that fills the shown phone, step and flags from the transaction
 * after the base initialization, then opens the recharge error or success popup.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class RechargeNativeConfirmationViewModel : PaymentConfirmationViewModel<RechargeData>
    {
        public RechargeNativeConfirmationViewModel(IPaymentsService paymentsService, ISettings settings) : base(paymentsService, settings)
        {
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            // A third-party recharge shows the number being recharged and an own recharge shows
            // the user's number; the step is 3 or 2, one past the cards page.
            MobilePhone = transaction.Data.IsRechargeToOthers ? transaction.Data.MobilePhoneToRecharge : transaction.Data.MobilePhone;
            IsRechargeToOthers = transaction.Data.IsRechargeToOthers;
            IsRecharge = true;
            CurrentStep = IsRechargeToOthers ? 3 : 2;
        }

        public override Task OnError()
        {
            return navigationService.NavigateToPopupAsync<RechargeNativeErrorViewModel>();
        }

        /// <summary>
        /// Passes only the RechargeData, which is what RechargeNativeOkViewModel casts its
        /// navigation data to.
        /// </summary>
        public override Task OnSuccess()
        {
            return navigationService.NavigateToPopupAsync<RechargeNativeOkViewModel>(transaction.Data);
        }
    }
}
