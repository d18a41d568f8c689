/*
 * Card selection page for a recharge that routes the add, delete, CVV and confirmation steps to
 * recharge-specific view models, each given the shared transaction. Card loading is started by
 * InitializeAsync but not awaited, so the page shows first and its flags report progress.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class RechargeNativeCardsViewModel : PaymentCardsViewModel<RechargeData>
    {
        public RechargeNativeCardsViewModel(IPaymentsService paymentsService, ISettings settings) : base(paymentsService, settings)
        {
            RunInitOnAppearing = true;
        }

        public override Task GoToAddCardAsync()
        {
            return navigationService.NavigateToPopupAsync<RechargeNativeAddCardViewModel>(transaction);
        }

        public override Task GoToConfirmationAsync()
        {
            return navigationService.NavigateToAsync<RechargeNativeConfirmationViewModel>(transaction);
        }

        public override Task GoToCvvAsync()
        {
            return navigationService.NavigateToPopupAsync<RechargeNativeCardCvvViewModel>(transaction);
        }

        public override Task GoToDeleteCardAsync()
        {
            return navigationService.NavigateToPopupAsync<RechargeNativeDeleteCardViewModel>(transaction);
        }

        /// <summary>
        /// Returns as soon as InitializeCards has started the load, and the work inside
        /// TryExecuteBusy carries on after this method completes.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            InitializeCards(navigationData);
        }

        void InitializeCards(object navigationData)
        {
            navData = navigationData;
            DataUnavailable = false;
            IsRecharge = true;
            // navigationData must be a PaymentTransaction<RechargeData>; any other value makes the
            // as cast null, and the Data access throws before loading starts. A third-party
            // recharge gets step 2 and an own recharge step 1.
            IsRechargeToOthers = (navData as PaymentTransaction<RechargeData>).Data.IsRechargeToOthers;
            CurrentStep = IsRechargeToOthers ? 2 : 1;

            TryExecuteBusy(async () =>
            {
                await InitPaymentAsync(navigationData);
                await base.InitializeAsync(navigationData);
                CurrentStep = IsRechargeToOthers ? 2 : 1;
                DataUnavailable = false;
                StopUpdatingIndicator = true;
            }, (ex) =>
            {
                DataUnavailable = true;
                StopUpdatingIndicator = true;
                return Task.FromResult(false);
            }, null);
        }
    }
}
