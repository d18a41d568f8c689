/*
 * Confirmation step of bill payment: after the generic initialization it copies the phone number
 * from the transaction data and marks step 2, and it sends the result to the bill error popup or
 * the bill success popup.
 */
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using System.Threading.Tasks;

namespace ObriMex.ViewModels
{
    public class BillPaymentConfirmationViewModel : PaymentConfirmationViewModel<BillPaymentData>
    {
        public BillPaymentConfirmationViewModel(IPaymentsService paymentsService, ISettings settings)
            : base(paymentsService, settings)
        {
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            // Runs after the awaited base call, so it reads the transaction as that call left it.
            MobilePhone = transaction.Data.MobilePhone;
            IsBillPayment = true;
            CurrentStep = 2;
        }

        public override Task OnError() => navigationService.NavigateToPopupAsync<BillPaymentErrorViewModel>(animate: true);

        /// <summary>
        /// Only the success popup gets the transaction data, which it needs for the amount paid.
        /// </summary>
        public override Task OnSuccess() => navigationService.NavigateToPopupAsync<BillPaymentOkViewModel>(transaction.Data, animate: true);
    }
}
