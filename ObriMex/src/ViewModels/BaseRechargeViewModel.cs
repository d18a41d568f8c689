/*
 * Shared base for recharge screens. Subclasses load options through GetOptionsAsync and report
 * them through SetOptionsAsync, while this class holds the option list, the single selection and
 * the recharge request. InitializeAsync hides the options before loading them. Selecting an option
 * clears any other selected option with a different Code and enables CanConfirm. RechargeAsync
 * locks the options and sends the user's phone and the selected code to rechargeManager. It opens
 * a processing popup on success or an error popup on failure, and in both cases unlocks the
 * options, clears the selection and re-sorts the list.
 */
using ObriMex.Managers;
using ObriMex.Models;
using RechargeOptions = ObriMex.Models.RechargeOptions;
using ObriMex.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public abstract class BaseRechargeViewModel : BaseViewModel
    {
        protected readonly IRechargeManager rechargeManager;

        private bool canConfirm;
        private bool optionsVisible;
        private bool dataUnavailable;
        private bool processing;
        private string title;
        private string icon;

        protected abstract Task GetOptionsAsync();
        protected abstract Task SetOptionsAsync<T>(Result<T> result, Exception exception) where T : RechargeOptions;

        public string Title
        {
            get => title;
            set => SetPropertyValue(ref title, value);
        }

        public string Icon
        {
            get => icon;
            set => SetPropertyValue(ref icon, value);
        }

        /// <summary>
        /// Title must be set before Id is read, because Trim is called on it directly.
        /// </summary>
        public string Id => title.Trim();

        public ObservableCollection<RechargeOptionViewModel> Options
        {
            get => options;
            set => SetPropertyValue(ref options, value);
        }

        public bool CanConfirm
        {
            get => canConfirm;
            set => SetPropertyValue(ref canConfirm, value);
        }

        public bool OptionsVisible
        {
            get => optionsVisible;
            set => SetPropertyValue(ref optionsVisible, value);
        }

        public bool DataUnavailable
        {
            get => dataUnavailable;
            set => SetPropertyValue(ref dataUnavailable, value);
        }

        public bool StopStatusIndicator
        {
            get => stopStatusIndicator;
            set => SetPropertyValue(ref stopStatusIndicator, value);
        }

        /// <summary>
        /// Starts true. It turns false while a recharge is in flight, which makes both selection
        /// commands return without doing anything.
        /// </summary>
        public bool OptionsEnabled
        {
            get => optionsEnabled;
            set => SetPropertyValue(ref optionsEnabled, value);
        }

        public bool Processing
        {
            get => processing;
            set => SetPropertyValue(ref processing, value);
        }

        /// <summary>
        /// Gives the first option whose Selected flag is set. It is null when nothing is selected
        /// or Options is null.
        /// </summary>
        protected RechargeOptionViewModel SelectedOption
            => Options?.FirstOrDefault(obj => obj.Selected);

        /// <summary>
        /// Each read of these command properties creates a new command instance.
        /// </summary>
        public IAsyncCommand RefreshOptionsCommand => new AsyncCommand(GetOptionsAsync);

        public IAsyncCommand RechargeCommand => new AsyncCommand(RechargeAsync);

        public ICommand SelectOptionCommand => new Command<RechargeOptionViewModel>(SelectOptionAsync);

        public ICommand SelectButtonContainerOptionAsyncCommand => new Command<RechargeOptionViewModel>(SelectButtonContainerOptionAsync);

        private ObservableCollection<RechargeOptionViewModel> options = new ObservableCollection<RechargeOptionViewModel>();
        private bool stopStatusIndicator = true;
        private bool optionsEnabled = true;

        public BaseRechargeViewModel(IRechargeManager rechargeManager)
            : base()
        {
            this.rechargeManager = rechargeManager;
            IsBusy = true; //Litle trick to force a second refresh and avoid blank first view on android.
        }

        public override async Task InitializeAsync(object navigationData)
        {
            IsBusy = true;
            OptionsVisible = false;
            await base.InitializeAsync(navigationData);
            await GetOptionsAsync();
        }

        /// <summary>
        /// Acts only when the list is empty: it switches the view to the unavailable state and
        /// clears both busy indicators. A non-empty list is left untouched.
        /// </summary>
        protected void ManageNotResultFromService()
        {
            if (Options.Count == 0)
            {
                OptionsVisible = false;
                DataUnavailable = true;
                StopStatusIndicator = true;
                IsBusy = false;
            }
        }

        protected virtual void SelectOptionAsync(RechargeOptionViewModel obj)
        {
            if (obj is null || !OptionsEnabled)
            {
                return;
            }

            // Codes are compared ignoring case under the current culture. Choosing the option that
            // is already selected ("R50" against "r50") keeps it selected instead of toggling it
            // off.
            if (SelectedOption is object && !SelectedOption.Code.Equals(obj.Code, StringComparison.CurrentCultureIgnoreCase))
            {
                SelectedOption.Selected = false;
            }

            obj.Selected = true;
            // Replaces the whole collection with a copy sorted by Amount, descending, so amounts
            // 50, 200, 100 become 200, 100, 50. Assigning a new collection raises the Options
            // change.
            Options = new ObservableCollection<RechargeOptionViewModel>(Options.OrderByDescending(o => o.Amount));
            CanConfirm = true;
        }

        /// <summary>
        /// Applies the same single-selection rule as SelectOptionAsync but keeps the current
        /// collection and its order.
        /// </summary>
        protected virtual void SelectButtonContainerOptionAsync(RechargeOptionViewModel obj)
        {
            if (obj is null || !OptionsEnabled)
            {
                return;
            }

            if (SelectedOption is object && !SelectedOption.Code.Equals(obj.Code, StringComparison.CurrentCultureIgnoreCase))
            {
                SelectedOption.Selected = false;
            }

            obj.Selected = true;
            CanConfirm = true;
        }

        private Task RechargeAsync()
        {
            // With no selection this returns a completed task and changes no state.
            if (SelectedOption is null)
            {
                return Task.FromResult(false);
            }

            // The options are locked before the first await, so the selection cannot change while
            // the request is running.
            CanConfirm = false;
            OptionsEnabled = false;
            Processing = true;
            // TryExecute takes three parts: the body, an error handler that opens the error popup,
            // and a final step that runs after either outcome.
            return TryExecute(async () =>
            {
                // The event label carries the option code, for example "Confirmar [R50]".
                await analyticsService.TrackEventAsync(this, UIAction.Click, $"Confirmar [{SelectedOption.Code}]");
                await rechargeManager.RechargeAsync(authenticationManager.AuthenticatedUser.MobilePhone, SelectedOption.Code);
                await navigationService.NavigateToPopupAsync<RechargeProcessingViewModel>(animate: true);
            },
            async ex =>
                 await navigationService.NavigateToPopupAsync<RechargeErrorViewModel>(animate: true),
            () =>
            {
                OptionsEnabled = true;
                Processing = false;
                SelectedOption.Selected = false;
                // Because the selection rule leaves at most one option selected, clearing it
                // normally makes this false, so the user must pick again.
                CanConfirm = SelectedOption is object;
                // Restores the descending Amount order by rebuilding the collection, as the
                // selection command does.
                Options = new ObservableCollection<RechargeOptionViewModel>(Options.OrderByDescending(o => o.Amount));
                return Task.FromResult(false);
            });
        }
    }
}
