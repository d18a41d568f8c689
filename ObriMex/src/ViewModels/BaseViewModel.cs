/*
 * Shared base for the app's view models: it resolves its services, raises property-change
 * notifications, and runs work through TryExecute wrappers that move it to a pool thread, log
 * failures and redirect to a maintenance screen or popup on MaintenanceException. It also drives
 * the bottom menu. InitializeAsync looks up the concrete type in a type-to-menu map to highlight
 * an entry, and TapCommand parses a tapped option, records an analytics click and navigates to
 * that section's root page. TryExecuteBusy adds an IsBusy guard on top of TryExecute so that
 * overlapping loads are skipped.
 */
using Microsoft.AppCenter.Crashes;
using System.Windows.Input;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using ObriMex.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public abstract class BaseViewModel : BindableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// OnTap parses a tapped selection's ToString() against these member names, so a selection
        /// value must match one of them.
        /// </summary>
        public enum MenuOption
        {
            Balance,
            Consumption,
            Services,
            Help,
            Bill
        }

        #region Members

        /// <summary>
        /// Initialized with an empty delegate so it is never null, and the Raise methods invoke it
        /// without a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private bool isBusy;
        private bool showToolbar = true;
        private bool runInitOnAppearing;

        protected readonly INavigationService navigationService;
        protected readonly IDialogService dialogService;
        protected readonly ILoggerService loggerService;
        protected readonly IAuthenticationManager authenticationManager;
        protected readonly IAnalyticsService analyticsService;

        /// <summary>
        /// Static, so the badge state is shared by every view model instance, though the change
        /// event fires only on the instance whose setter was used.
        /// </summary>
        static bool showBillBadge;

        /// <summary>
        /// Null means no menu entry is highlighted.
        /// </summary>
        MenuOption? menuSelected;

        /// <summary>
        /// Per-instance map from concrete view model type to the menu entry it belongs to; a type
        /// not listed yields null from TryGetValue, the same as the explicit null for
        /// LoginViewModel.
        /// </summary>
        readonly Dictionary<Type, MenuOption?> viewModelToMenu = new Dictionary<Type, MenuOption?>
        {
            [typeof(BalanceViewModel)] = MenuOption.Balance,
            [typeof(BalanceDetailsViewModel)] = MenuOption.Balance,
            [typeof(MainViewModel)] = MenuOption.Balance,
            [typeof(BrowserViewModel)] = MenuOption.Balance,
            [typeof(ConsumptionViewModel)] = MenuOption.Consumption,
            [typeof(ServicesViewModel)] = MenuOption.Services,
            [typeof(RechargeNativeCardsViewModel)] = MenuOption.Services,
            [typeof(RechargeNativeConfirmationViewModel)] = MenuOption.Services,
            [typeof(RechargeNativeViewModel)] = MenuOption.Services,
            [typeof(RechargeOthersViewModel)] = MenuOption.Services,
            [typeof(RechargePostpaidViewModel)] = MenuOption.Services,
            [typeof(RechargePrepaidViewModel)] = MenuOption.Services,
            [typeof(RechargeMenuViewModel)] = MenuOption.Services,
            [typeof(RechargeWebViewModel)] = MenuOption.Services,
            [typeof(TestDriveLoadingViewModel)] = MenuOption.Services,
            [typeof(TestDriveTrialViewModel)] = MenuOption.Services,
            [typeof(TestDriveProcessingViewModel)] = MenuOption.Services,
            [typeof(TestDriveActiveViewModel)] = MenuOption.Services,
            [typeof(TestDriveResultViewModel)] = MenuOption.Services,
            [typeof(ImprovePlanMainViewModel)] = MenuOption.Services,
            [typeof(StoreViewModel)] = MenuOption.Services,
            [typeof(PackagesViewModel)] = MenuOption.Services,
            [typeof(BuyPackageViewModel)] = MenuOption.Services,
            [typeof(BillViewModel)] = MenuOption.Bill,
            [typeof(BillWebViewModel)] = MenuOption.Bill,
            [typeof(BillViewerViewModel)] = MenuOption.Bill,
            [typeof(ChatWebViewModel)] = MenuOption.Help,
            [typeof(EnterChatViewModel)] = MenuOption.Help,
            [typeof(LoginViewModel)] = null
        };

        #endregion

        #region Properties

        public bool IsBusy
        {
            get => isBusy;
            set => SetPropertyValue(ref isBusy, value);
        }

        public bool ShowToolbar
        {
            get => showToolbar;
            set => SetPropertyValue(ref showToolbar, value);
        }

        public bool RunInitOnAppearing
        {
            get => runInitOnAppearing;
            set => SetPropertyValue(ref runInitOnAppearing, value);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Each service parameter is optional and a null argument falls back to
        /// DependencyContainer, so subclasses that pass nothing still get all five services.
        /// </summary>
        public BaseViewModel(INavigationService navigationService = null,
                             IDialogService dialogService = null,
                             ILoggerService loggerService = null,
                             IAuthenticationManager authenticationManager = null,
                             IAnalyticsService analyticsService = null)
        {
            this.navigationService = navigationService ?? DependencyContainer.Resolve<INavigationService>();
            this.dialogService = dialogService ?? DependencyContainer.Resolve<IDialogService>();
            this.loggerService = loggerService ?? DependencyContainer.Resolve<ILoggerService>();
            this.authenticationManager = authenticationManager ?? DependencyContainer.Resolve<IAuthenticationManager>();
            this.analyticsService = analyticsService ?? DependencyContainer.Resolve<IAnalyticsService>();
        }

        #endregion

        /// <summary>
        /// Overrides should call this base version, or the menu highlight for the page is never
        /// set; the returned task is already complete.
        /// </summary>
        public virtual Task InitializeAsync(object navigationData)
        {
            InitializeMenu();
            return Task.FromResult(false);
        }

        #region Aux Methods

        /// <summary>
        /// propExpr must be a property access such as () =&gt; Name; any other body makes the casts
        /// throw InvalidCastException after the field has already been assigned. Equal values
        /// return false and raise nothing.
        /// </summary>
        protected bool SetPropertyValue<T>(ref T storageField, T newValue, Expression<Func<T>> propExpr)
        {
            // object.Equals treats two nulls as equal and otherwise uses the value's own Equals,
            // so setting the same value again raises no event.
            if (Equals(storageField, newValue))
            {
                return false;
            }

            storageField = newValue;
            var info = (PropertyInfo)((MemberExpression)propExpr.Body).Member;
            RaisePropertyChanged(info.Name);
            return true;
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the IsBusy setter raises
        /// "IsBusy" without naming it.
        /// </summary>
        protected bool SetPropertyValue<T>(ref T storageField, T newValue, [CallerMemberName] string propertyName = "")
        {
            if (Equals(storageField, newValue))
            {
                return false;
            }

            storageField = newValue;
            RaisePropertyChanged(propertyName);

            return true;
        }

        protected void RaiseAllPropertiesChanged()
        {
            PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
        }

        /// <summary>
        /// Same rule as the expression overload of SetPropertyValue: the body must be a property
        /// access or the casts throw.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propExpr)
        {
            var info = (PropertyInfo)((MemberExpression)propExpr.Body).Member;
            RaisePropertyChanged(info.Name);
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Runs onTry on a pool thread and skips it when the view model is already busy. IsBusy is
        /// reset in the finally step only by the call that set it, so a skipped call leaves
        /// another call's busy flag in place.
        /// </summary>
        protected Task TryExecuteBusy(Func<Task> onTry, Func<Exception, Task> onCatch = null, Func<Task> onFinally = null)
        {
            var acquired = false;
            return TryExecute(
                onTry: () => Task.Run(async () =>
                {
                    if (IsBusy)
                    {
                        return;
                    }

                    IsBusy = true;
                    acquired = true;
                    await onTry();
                }), 
           onCatch: onCatch, 
		   onFinally: () => Task.Run(async () =>
           {
               if (acquired)
               {
                   IsBusy = false;
               }
               // The caller's onFinally runs even when onTry was skipped because the view model
               // was already busy.
               if (onFinally != null)
               {
                   await onFinally();
               }
           }));
        }

        /// <summary>
        /// Exceptions from onTry are handled here and not rethrown, so the returned task completes
        /// normally; an exception thrown by onCatch or onFinally does reach the awaiting caller.
        /// </summary>
        protected async Task TryExecute(Func<Task> onTry, Func<Exception, Task> onCatch = null, Func<Task> onFinally = null)
        {
            await Task.Run(async () =>
            {
                try
                {
                    await onTry();
                }
                catch (Exception ex)
                {
                    // Each onTry failure goes through a fixed order: first logging, then
                    // maintenance handling, then the caller's onCatch.
                    loggerService.LogErrorAsync(ex);

                    if (ex is MaintenanceException)
                    {
                        // Awaited, so onCatch runs only after the maintenance navigation task has
                        // finished.
                        await HandleMaintenance();
                    }

                    if (onCatch != null)
                    {
                        await onCatch(ex);
                    }
                }
                finally
                {
                    if (onFinally != null)
                    {
                        await onFinally();
                    }
                }
            });
        }

        /// <summary>
        /// Runs on the calling thread without Task.Run, unlike TryExecute, so the actions stay on
        /// whatever thread invoked it.
        /// </summary>
        protected void TryExecuteSync(Action onTry, Action<Exception> onCatch = null, Action onFinally = null)
        {
            try
            {
                onTry();
            }
            catch (Exception ex)
            {
                loggerService.LogErrorAsync(ex);

                if (ex is MaintenanceException)
                {
                    // The maintenance navigation is started without waiting for it, so onCatch and
                    // onFinally may run while it is still in progress.
                    HandleMaintenance();
                }

                if (onCatch != null)
                {
                    onCatch(ex);
                }
            }
            finally
            {
                if (onFinally != null)
                {
                    onFinally();
                }
            }
        }

        /// <summary>
        /// Queues the action on the UI thread and returns at once; TryExecute bodies run on pool
        /// threads, so this is the way back to the UI thread from inside them.
        /// </summary>
        protected void ExecuteOnMainThread(Action action)
        {
            Device.BeginInvokeOnMainThread(action);
        }

        /// <summary>
        /// Signed-out users get the maintenance page as a root page, while signed-in users get it
        /// as a popup over the current page.
        /// </summary>
        async Task HandleMaintenance()
        {
            if (!authenticationManager.IsAuthenticated)
            {
                await navigationService.NavigateToAsync<MaintenanceViewModel>(isRoot: true);
            }
            else
            {
                await navigationService.NavigateToPopupAsync<MaintenancePopupViewModel>(animate: true);
            }
        }

        #endregion

        /// <summary>
        /// All three plan checks are false when no user is authenticated, because the
        /// null-conditional yields null, which equals no PlanType.
        /// </summary>
        public bool IsPrepaid => authenticationManager.AuthenticatedUser?.PlanType == PlanType.Prepaid;

        public bool IsControlled => authenticationManager.AuthenticatedUser?.PlanType == PlanType.Controlled;

        public bool IsRegular => authenticationManager.AuthenticatedUser?.PlanType == PlanType.Regular;

        public MenuOption? MenuSelected
        {
            get => menuSelected;
            set => SetPropertyValue(ref menuSelected, value);
        }

        public bool ShowBillBadge
        { 
            get => showBillBadge; 
            set => SetPropertyValue(ref showBillBadge, value);
        }

        /// <summary>
        /// A new AsyncCommand is created on every read of this property.
        /// </summary>
        public IAsyncCommand TapCommand => new AsyncCommand(OnTap);

        /// <summary>
        /// Example: for a Regular-plan user on MainViewModel the map gives Balance, so Consumption
        /// is highlighted instead; a Prepaid user on the same page keeps Balance.
        /// </summary>
        public void InitializeMenu()
        {
            viewModelToMenu.TryGetValue(GetType(), out var menu);
            if (IsRegular && menu == MenuOption.Balance)
            {
                MenuSelected = MenuOption.Consumption;
                return;
            }
            MenuSelected = menu;
        }

        Task OnTap(object selection)
        {
            return TryExecute(async () =>
            {
                // Enum.Parse throws on a name outside MenuOption; TryExecute logs the exception,
                // no navigation happens, and MenuSelected keeps its old value.
                MenuSelected = (MenuOption)Enum.Parse(typeof(MenuOption), selection.ToString());
                switch (MenuSelected)
                {
                    // Balance and Consumption both make MainViewModel the root page; only the
                    // analytics label differs.
                    case MenuOption.Balance:
                    case MenuOption.Consumption:
                        var menuOption = MenuSelected == MenuOption.Balance ? "Saldo" : "Consumo";
                        // The analytics call and the navigation run at the same time, and the case
                        // waits for both to finish.
                        await Task.WhenAll(analyticsService.TrackEventAsync<BaseViewModel>(this, UIAction.Click, $"Menu {menuOption}"), navigationService.NavigateToAsync<MainViewModel>(isRoot: true));
                        break;
                    case MenuOption.Services:
                        await Task.WhenAll(analyticsService.TrackEventAsync<BaseViewModel>(this, UIAction.Click, "Menu Servicios"), navigationService.NavigateToAsync<ServicesViewModel>(isRoot: true));
                        break;
                    case MenuOption.Bill:
                        await Task.WhenAll(analyticsService.TrackEventAsync<BaseViewModel>(this, UIAction.Click, "Menu Factura"), navigationService.NavigateToAsync<BillViewModel>(isRoot: true));
                        break;
                    case MenuOption.Help:
                        await Task.WhenAll(analyticsService.TrackEventAsync<BaseViewModel>(this, UIAction.Click, "Menu Chat"), navigationService.NavigateToAsync<EnterChatViewModel>(isRoot: true));
                        break;
                    // Reached for any parsed value that is not one of the five named options, and
                    // it makes the login page the root.
                    default:
                        await navigationService.NavigateToAsync<LoginViewModel>(isRoot: true);
                        break;
                }
            });
        }
    }
}
