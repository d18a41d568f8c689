using System;
using System.Windows.Input;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using ObriMex.Customizations;
using ObriMex.Managers;
using ObriMex.Models;
using Balance = ObriMex.Models.Balance;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    /// <summary>
    /// Screen model for the prepaid balance box; it is shown only when the user's plan type is not
    /// Regular, the opposite test to ConsumptionViewModel.
    /// </summary>
    public class BalanceViewModel : BasePartialViewModel
    {
        private readonly IBalanceManager balanceManager;

        private bool showBalance;
        public bool ShowBalance
        {
            get
            {
                return showBalance;
            }
            set
            {
                SetPropertyValue(ref showBalance, value);
            }
        }

        private double remainingCashRaw;
        public double RemainingCashRaw
        {
            get
            {
                return remainingCashRaw;
            }
            set
            {
                SetPropertyValue(ref remainingCashRaw, value);
                // The converter is fed the invariant culture, so the formatted cash text does not
                // follow the device's regional settings.
                var remainingCashAux = new NumberToStringConverter().Convert(value,
                                                                             null,
                                                                             null,
                                                                             CultureInfo.InvariantCulture) as string;
                RemainingCash = remainingCashAux;
            }
        }

        private string remainingCash;
        public string RemainingCash
        {
            get
            {
                return remainingCash;
            }
            set
            {
                SetPropertyValue(ref remainingCash, value);
            }
        }

        /// <summary>
        /// Each read of the property builds a new command instance, so a binding that reads it
        /// twice gets two separate commands.
        /// </summary>
        public IAsyncCommand RefreshBalanceCommand
        {
            get
            {
                return new AsyncCommand(GetBalanceAsync);
            }
        }

        private Result<Balance> balance;
        private Result<Balance> Balance
        {
            get
            {
                return balance;
            }
            set
            {
                // The backing field is stored before DataUnavailable is checked, so a result that
                // arrives while data is unavailable is kept for the null test in
                // ManageNotResultFromService but is not shown.
                SetPropertyValue(ref balance, value);
                if (!DataUnavailable)
                {
                    // The setter reads value.Data without a null check; callers only assign
                    // results whose Data is not null.
                    RemainingCashRaw = value.Data.Cash;
                    RemainingDataRaw = value.Data.Data;
                    ShowData = true;
                    CompleteMessageStatusIndicator = value.LastModificationDescription();
                }
            }
        }

        public IAsyncCommand RechargeCommand
        {
            get
            {
                return new AsyncCommand(RechargeAsync);
            }
        }

        public IAsyncCommand GoToDetailsCommand
        {
            get
            {
                return new AsyncCommand(GoToDetails);
            }
        }

        public BalanceViewModel(IBalanceManager balanceManager)
        {
            this.balanceManager = balanceManager;

            // Initialization runs on a thread-pool thread, so the property setters in
            // InitializeAsync run off the UI thread.
            Task.Run(() => InitializeAsync(null));
        }

        public override Task InitializeAsync(object navigationData)
        {

            //Check if the user is prepaid showing the balance data according its info
            ShowData = false;
            IsBusy = true;

            // Any plan type other than Regular counts as prepaid here, so the balance box and the
            // consumption box are never both shown.
            ShowBalance = authenticationManager.AuthenticatedUser.PlanType != PlanType.Regular;

            if (!ShowBalance)
            {
                return Task.FromResult(false);
            }

            // ExecuteTap is set only for users who see the balance; for Regular users it is left
            // unchanged.
            ExecuteTap = true;

            return Task.FromResult(true);
        }

        /// Get the balance of the client
        private Task GetBalanceAsync()
        {
            return TryExecute(async () =>
            {
                ShowError = false;
                // The manager gets SetBalanceAsync as a callback and also returns a result
                // directly, so the balance can be applied twice: once here and again when the
                // callback runs.
                var result = await balanceManager.GetBalanceAsync(authenticationManager.AuthenticatedUser.MobilePhone,
                                                                  SetBalanceAsync);

                // When the direct result has no data, IsBusy stays true until the callback clears
                // it.
                if (result.Data != null)
                {
                    IsBusy = false;
                    Balance = result;
                }
                ValueError = false;
            },
            ex =>
            {
                //handle exceptions while loading
                ManageNotResultFromService();
                return Task.CompletedTask;
            });
        }

        //Set the data in the UI thread
        private Task SetBalanceAsync(Result<Balance> result, Exception exception)
        {
            return TryExecute(async () =>
            {
                //This task will catch any exception coming from the tap events, so we need to rethrow it to make the load fail
                if (exception != null)
                {
                    // Rethrowing inside TryExecute sends a failure reported by the callback to the
                    // error handler below, which runs the same path as a failed load.
                    throw exception;
                }
                //Setting the data in the interface
                if (result != null && result.Data != null)
                {
                    ManageResultFromService(result);
                }
                else if (result != null && result.Data == null) //handling the not data in the server scenario
                {
                    ManageNotResultFromService();
                }


                IsBusy = false;
                await Task.FromResult(false);
            },
            ex =>
            {
                //handle exceptions while loading
                ManageNotResultFromService();
                return Task.CompletedTask;
            });
        }

        /// method that contains the required steps to show the data in case we have an answer from the server
        private void ManageResultFromService(Result<Balance> result)
        {
            DataUnavailable = false;
            // DataUnavailable must be cleared before Balance is assigned, because the Balance
            // setter skips the displayed values while DataUnavailable is true.
            Balance = result;
            CustomMessageInstedOfErrorStatusIndicator = true; //we want to show the complete + lastDate in the status indicator
            StopStatusIndicator = true;
            ShowError = false;
        }

        ///method that contains the required steps to handling cases with problems in the server data
        private void ManageNotResultFromService()
        {
            //if the exception happen before receiving a single data, then show the data in grey and a message
            if (Balance == null)
            {
                CustomMessageInstedOfErrorStatusIndicator = false;
                StopStatusIndicatorWithError = true;
                DataUnavailable = true;
            }
            else //if the exception happens after receiving a single data do not clear the info and show the stopAnimation
            {
                ShowError = true;
                CustomMessageInstedOfErrorStatusIndicator = true;
                StopStatusIndicatorWithError = true;
            }
        }

        /// Go to balance details page
        private Task GoToDetails()
        {
            return TryExecute(async () =>
            {
                // The analytics event and the navigation start together, so a slow tracking call
                // does not delay the page change.
                await Task.WhenAll(analyticsService.TrackEventAsync(this, UIAction.Click, "Detalles de saldo"),
                                   navigationService.NavigateToAsync<BalanceDetailsViewModel>(false));
            });
        }

        /// Go to recharge page
        private Task RechargeAsync()
        {
            return TryExecute(async () =>
            {
                await Task.WhenAll(analyticsService.TrackEventAsync(this, UIAction.Click, "Recargar"),
                                   navigationService.NavigateToAsync<RechargeMenuViewModel>(false));
            });
        }
    }
}
