/*
 * Card-selection step of bill payment: each navigation override routes to the bill-specific popup
 * or page and passes the shared transaction along. Initialization starts loading in the background
 * through TryExecuteBusy and returns at once with step 1 marked. Success and failure both set
 * StopUpdatingIndicator, and failure also sets DataUnavailable.
 */
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using System.Threading.Tasks;

namespace ObriMex.ViewModels
{
    public class BillPaymentCardsViewModel : PaymentCardsViewModel<BillPaymentData>
    {
        public BillPaymentCardsViewModel(IPaymentsService paymentsService, ISettings settings)
            : base(paymentsService, settings)
        {
            RunInitOnAppearing = true;
        }

        public override Task GoToAddCardAsync() => navigationService.NavigateToPopupAsync<BillPaymentAddCardViewModel>(transaction);

        public override Task GoToConfirmationAsync() => navigationService.NavigateToAsync<BillPaymentConfirmationViewModel>(transaction);

        public override Task GoToCvvAsync() => navigationService.NavigateToPopupAsync<BillPaymentCardCvvViewModel>(transaction);

        public override Task GoToDeleteCardAsync() => navigationService.NavigateToPopupAsync<BillPaymentDeleteCardViewModel>(transaction);

        public override async Task InitializeAsync(object navigationData)
        {
            // Not awaited, so this method returns with IsBillPayment and CurrentStep already set
            // while the load is still running on a pool thread.
            ParallelInitialization(navigationData);
            IsBillPayment = true;
            CurrentStep = 1;
        }

        void ParallelInitialization(object navigationData)
        {
            navData = navigationData;
            DataUnavailable = false;

            // If IsBusy is already set, TryExecuteBusy skips this body, so a second initialization
            // during a load does nothing. The payment data is loaded before the base
            // initialization runs.
            TryExecuteBusy (onTry: async () =>
                {
                    await InitPaymentAsync(navigationData);
                    await base.InitializeAsync(navigationData);

                    CurrentStep = 1;
                    DataUnavailable = false;

                    StopUpdatingIndicator = true;
                },
                onCatch: ex =>
                {
                    DataUnavailable = true;
                    StopUpdatingIndicator = true;
                    return Task.FromResult(false);
                });
        }
    }
}
