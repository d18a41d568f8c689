/*
 * Loads a phone line's balance details and splits them into four widgets (main, data, calls, SMS)
 * for the view. InitializeAsync resets the status flags and calls TryGetBalanceDetails, which asks
 * the balance manager for details keyed by the current user's mobile phone and passes OnUpdate as
 * a callback. Both paths fill the widgets through FillWidgets. IsCached records whether the direct
 * fetch returned data, and the shared error path uses it to decide between quietly stopping the
 * indicators and showing the unavailable state. Commands let the view refresh, open recharge or
 * open packages.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Managers;
using ObriMex.Utils;
using Xamarin.Forms;
using ObriMex.Services;
using ObriMex.ViewModels;

namespace ObriMex.ViewModels
{
    public class BalanceDetailsViewModel : BaseViewModel
    {
        private readonly IBalanceManager balanceManager;

        /// <summary>
        /// Starts busy, so the view shows loading until OnUpdate or the error path clears IsBusy.
        /// </summary>
        public BalanceDetailsViewModel(IBalanceManager balanceManager) : base(null, null, null, null, null)
        {
            IsBusy = true;
            this.balanceManager = balanceManager;
        }

        /// <summary>
        /// Set true when a direct fetch returns data and false when it returns none; an exception
        /// leaves it unchanged. Read by ManageStatusIndicatorsOnError.
        /// </summary>
        bool IsCached { get; set; }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            await OnInitBalanceDetails();
        }

        /// <summary>
        /// Resets the busy, unavailable and running flags before the fetch, so the view shows the
        /// loading state instead of an earlier error.
        /// </summary>
        private Task OnInitBalanceDetails()
        {
            ExecuteOnMainThread(() => //Limpiar variables
            {
                IsBusy = true;
                DataUnavailable = false;
                RunStatusIndicator = true;
            });

            return TryGetBalanceDetails();
        }

        /// <summary>
        /// Each widget is replaced only when the new value does not equal the current one. The
        /// getters never return null, so the comparison always runs against at least an empty
        /// widget.
        /// </summary>
        private void FillWidgets(BalanceDetails data)
        {
            var m = balanceManager.GetBalanceDetails_GetMainBalance(data);

            if (MainBalanceItems?.Equals(m) != true){
                MainBalanceItems = m;
            }

            var d = balanceManager.GetBalanceDetails_GetDataBalance(data);
            if (DataBalanceItems?.Equals(d) != true){
                DataBalanceItems = d;
            }

            var c = balanceManager.GetBalanceDetails_GetCallBalance(data);
            if (CallBalanceItems?.Equals(c) != true){
                CallBalanceItems = c;
            }

            var s = balanceManager.GetBalanceDetails_GetSmsBalance(data);
            if (SmsBalanceItems?.Equals(s) != true){
                SmsBalanceItems = s;
            }
        }

        private async Task OnRefreshBalanceDetails()
        {
            // Ignores the refresh while RunStatusIndicator is already true, so repeated pulls do
            // not start overlapping fetches.
            if (RunStatusIndicator)//Loading?
                return;
            RunStatusIndicator = true;
            await TryGetBalanceDetails();
        }

        /// <summary>
        /// The lambda taking ex handles a failed fetch with the same indicator cleanup used for a
        /// failed update.
        /// </summary>
        public Task TryGetBalanceDetails() => TryExecute(async () =>
        {
            var balance = await balanceManager.GetBalanceDetailsAsync(App.CurrentUser.MobilePhone, OnUpdate);
            // Only a result with non-null Data counts as cached. A null result or null Data sets
            // IsCached false, so a later error shows the unavailable state.
            if (balance != null && balance.Data != null)
            {
                FillWidgets(balance.Data);
                IsCached = true;
            }
            else IsCached = false;
        }, ex => { ManageStatusIndicatorsOnError(); return Task.FromResult(false); });


        private Task OnUpdate(Result<BalanceDetails> result, Exception exception) => TryExecute(async () =>
        {
            // Rethrowing sends the callback's exception to the ex lambda below, so both failures
            // and empty results end in ManageStatusIndicatorsOnError.
            if (exception != null)
                throw exception;
            else if (result != null && result.Data != null)
            {
                // Fresh data clears any earlier unavailable state before the widgets are filled
                // and the indicators stopped.
                DataUnavailable = false;
                FillWidgets(result.Data);
                IsBusy = false;
                StopUpdatingIndicator = true;
            }
            else ManageStatusIndicatorsOnError();
        },
        async ex => ManageStatusIndicatorsOnError());

        private void ManageStatusIndicatorsOnError() => TryExecuteSync(async () =>
        {
            await Task.Delay(500);//Wait for next retry on GET_BALANCE_DETAILS
            // With cached data on screen, only the updating indicator stops and the content stays
            // visible. Without it, StopIndicatorAndShowError marks the data unavailable.
            if (IsCached)
            {
                StopUpdatingIndicator = true;
                DataUnavailable = false;
                IsBusy = false;
            }
            else StopIndicatorAndShowError();
        });

        private void StopIndicatorAndShowError()
        {
            DataUnavailable = true;
            IsBusy = false;
            StopStatusIndicatorWithError = true;
        }

        private bool dataUnavailable;
        private bool runStatusIndicator;
        private bool stopStatusIndicatorWithError;
        private bool stopStatusIndicator;
        private bool stopUpdatingIndicator;
        private string amount;

        public bool DataUnavailable
        {
            get => dataUnavailable;
            set => SetPropertyValue(ref dataUnavailable, value);
        }

        public bool RunStatusIndicator
        {
            get => runStatusIndicator;
            set => SetPropertyValue(ref runStatusIndicator, value);
        }

        public bool StopStatusIndicatorWithError
        {
            get => stopStatusIndicatorWithError;
            set => SetPropertyValue(ref stopStatusIndicatorWithError, value);
        }

        public bool StopStatusIndicator
        {
            get => stopStatusIndicator;
            set => SetPropertyValue(ref stopStatusIndicator, value);
        }

        public bool StopUpdatingIndicator
        {
            get => stopUpdatingIndicator;
            set => SetPropertyValue(ref stopUpdatingIndicator, value);
        }

        private Task GoToRecharge() => TryExecute(async () =>
        {
            await analyticsService.TrackEventAsync(viewModel: this, action: UIAction.Click, element: "Recargar");
            await navigationService.NavigateToAsync<RechargeMenuViewModel>(isRoot: false);
        });

        /// <summary>
        /// Tracking and navigation run concurrently through Task.WhenAll, while GoToRecharge awaits
        /// the tracking event before it navigates.
        /// </summary>
        private Task GoToPackagesAsync() =>
            TryExecute(async () =>
            {
                await Task.WhenAll(analyticsService.TrackEventAsync(viewModel: this, action: UIAction.Click, element: "Comprar Paquetes"),
                navigationService.NavigateToAsync<PackagesViewModel>(isRoot: false));
            });

        /// <summary>
        /// Each access builds a new AsyncCommand around the private method.
        /// </summary>
        public IAsyncCommand GoToRechargeCommand => new AsyncCommand(GoToRecharge);

        public IAsyncCommand GoToPackagesCommand => new AsyncCommand(GoToPackagesAsync);

        public IAsyncCommand RefreshBalanceDetailsCommand => new AsyncCommand(OnRefreshBalanceDetails);

        public string Amount
        {
            get => amount;
            set => SetPropertyValue(ref amount, value);
        }

        public BalanceDetailsWidget MainBalanceItems
        {
            // Falls back to a new empty widget when nothing has been set, so bindings and
            // FillWidgets never see null.
            get => mainBalanceItems ?? new BalanceDetailsWidget();
            set => SetPropertyValue(ref mainBalanceItems, value);
        }

        public BalanceDetailsWidget DataBalanceItems
        {
            get => dataBalanceItems ?? new BalanceDetailsWidget();
            set => SetPropertyValue(ref dataBalanceItems, value);
        }

        public BalanceDetailsWidget CallBalanceItems
        {
            get => callBalanceItems ?? new BalanceDetailsWidget();
            set => SetPropertyValue(ref callBalanceItems, value);
        }

        public BalanceDetailsWidget SmsBalanceItems
        {
            get => smsBalanceItems ?? new BalanceDetailsWidget();
            set => SetPropertyValue(ref smsBalanceItems, value);
        }

        private BalanceDetailsWidget mainBalanceItems;
        private BalanceDetailsWidget dataBalanceItems;
        private BalanceDetailsWidget callBalanceItems;
        private BalanceDetailsWidget smsBalanceItems;
    }
}
