/*
 * Maps view-model types to Xamarin.Forms page types and drives all app navigation from those
 * view-model types. The constructor fills a mapping table, and CreateAndBindPage then uses it for
 * every request: it builds the page, resolves its view model from DependencyContainer, binds the
 * two and attaches Appearing handlers. InternalNavigateToAsync sends unauthenticated users to the
 * login page unless the target is public. It then either pushes onto the existing
 * CustomNavigationPage on the main thread or installs a new CustomNavigationPage as MainPage.
 * Popups go through Rg.Plugins.Popup, and a static flag plus a check of the popup stack give the
 * maintenance popup priority over every other popup request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Utils;
using ObriMex.ViewModels;
using ObriMex.Views;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace ObriMex.Services
{
    /// <summary>
    /// Most public methods return before the UI change happens, because the work is queued with
    /// Device.BeginInvokeOnMainThread. Awaiting them does not mean the page or popup is already
    /// shown.
    /// </summary>
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Static, so it is shared by every NavigationService instance. It is set while a
        /// maintenance popup is being pushed and initialized, and any popup request that arrives in
        /// that window is dropped without error.
        /// </summary>
        private static bool openingMaintenance;

        /// <summary>
        /// Same as the overload below, with a null parameter passed to the view model's
        /// InitializeAsync.
        /// </summary>
        public Task NavigateToPopupAsync<TViewModel>(bool animate = true) where TViewModel : BaseViewModel
        {
            return NavigateToPopupAsync<TViewModel>(null, animate);
        }

        /// <summary>
        /// The page is created on a thread-pool thread, and the push is then queued to the main
        /// thread. The returned task completes once the push is queued, not when the popup is
        /// shown. It faults with ArgumentException for a non-popup mapping, or with
        /// KeyNotFoundException when the view model is unmapped.
        /// </summary>
        public Task NavigateToPopupAsync<TViewModel>(object parameter, bool animate = true) where TViewModel : BaseViewModel
        {
            return Task.Run(async () => {
                var page = CreateAndBindPage(typeof(TViewModel), parameter);

                if (page is PopupPage popupPage)
                {
                    Device.BeginInvokeOnMainThread(async () => {
                        // A maintenance popup that is opening or already on the stack blocks every
                        // new popup, including a second maintenance popup. The request simply
                        // returns.
                        if (openingMaintenance || AnyPopupOpened(typeof(MaintenancePopupViewModel))) 
                        {
                            return;
                        }
                        // This is true only when the popup being opened is the maintenance popup
                        // itself. Other popups leave the guard off while they open.
                        openingMaintenance = typeof(TViewModel) == typeof(MaintenancePopupViewModel);
                        // Replaces the top popup rather than stacking a new one on it. Popped
                        // here on the main thread, so before the push (PopPopupAsync only queues
                        // the pop, which could then run after the push and close the new popup).
                        if (AnyPopupOpened())
                            await PopupNavigation.Instance.PopAsync(true);
                        await PopupNavigation.Instance.PushAsync(popupPage, animate);
                        // The view model is initialized after the push, so the popup is already on
                        // screen when InitializeAsync receives the parameter.
                        var viewModel = popupPage.BindingContext as BaseViewModel;
                        if(viewModel != null)
                        await viewModel.InitializeAsync(parameter);
                        // The guard is cleared only after both the push and the initialization
                        // have been awaited. The whole window during which other popups are
                        // dropped therefore covers both steps.
                        openingMaintenance = false;
                    });

                }
                else
                {
                    throw new ArgumentException($"The type ${typeof(TViewModel)} is not a PopupPage type");
                }
            });
        }

        /// <summary>
        /// Whether a popup exists is checked on the main thread when the queued work runs, so an
        /// empty stack at that moment makes this a no-op. The returned task completes as soon as
        /// the work is queued.
        /// </summary>
        public Task PopPopupAsync()
        {
            return Task.Run(() => {
                Device.BeginInvokeOnMainThread(async () => {
                    if (AnyPopupOpened())
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                });
            });
        }

        /// <summary>
        /// This runs AnyPopupOpened(params Type[]) on a thread-pool thread. It yields false when no
        /// types are passed.
        /// </summary>
        public Task<bool> AnyPopupOpenedAsync(params Type[] viewModels)
        {
            return Task.Run(() => {
                return AnyPopupOpened(viewModels);

            });
        }

        /// <summary>
        /// For each view-model type, a full page is built and bound only to learn its runtime type
        /// name. That name is then compared by FullName with every page on the popup stack, so page
        /// types shared by several view models match each other. Building the page resolves a view
        /// model and attaches handlers as a side effect, and an unmapped type throws
        /// KeyNotFoundException.
        /// </summary>
        private bool AnyPopupOpened(params Type[] viewModels)
        {
            return viewModels.Any(vm => {
                var page = CreateAndBindPage(vm, null);

                return page is PopupPage && PopupNavigation.Instance.PopupStack.Any(p => p.GetType().FullName == page.GetType().FullName);
            });
        }

        /// <summary>
        /// This differs from the params overload: it is true when any popup at all is open,
        /// whatever its type.
        /// </summary>
        private bool AnyPopupOpened()
        {
            return PopupNavigation.Instance.PopupStack.Count > 0;
        }

        protected Application CurrentApplication
        {
            get { return Application.Current; }
        }

        /// <summary>
        /// Page pushes are animated on Android only. On every other platform they are pushed with
        /// no animation.
        /// </summary>
        private readonly bool animateTransitions = Device.RuntimePlatform == Device.Android;

        protected readonly IAuthenticationManager authenticationManager;
        protected readonly IAppPreferences appPreferences;
        protected readonly IAnalyticsService analyticsService;

        /// <summary>
        /// The mapping table is built here, so every navigation call made after construction can
        /// resolve page types. The navigationMappings field is declared at the end of the class but
        /// must be assigned here, because it is readonly.
        /// </summary>
        public NavigationService(IAuthenticationManager authenticationManager, IAppPreferences appPreferences, IAnalyticsService analyticsService)
        {
            this.authenticationManager = authenticationManager;
            this.appPreferences = appPreferences;
            this.analyticsService = analyticsService;

            navigationMappings = new NavigationMappings();
            CreatePageViewModelMappings();
        }

        /// <summary>
        /// Picks the first screen: the welcome tutorial until the preference records it as seen,
        /// and the first page after that.
        /// </summary>
        public async Task InitializeAsync()
        {
            if (!appPreferences.WelcomeTutorialSeen)
            {
                await NavigateToAsync<WelcomeTutorialViewModel>(false);
            } else
            {
                await NavigateToFirstPageAsync();
            }
        }

        /// <summary>
        /// InternalNavigateToAsync would redirect a non-public target to the login page anyway.
        /// Choosing LoginViewModel here just makes the unauthenticated case explicit.
        /// </summary>
        public async Task NavigateToFirstPageAsync()
        {
            if (authenticationManager.IsAuthenticated)
            {
                await NavigateToAsync<MainViewModel>(isRoot: false);
            }
            else
            {
                await NavigateToAsync<LoginViewModel>(isRoot: false);
            }
        }

        /// <summary>
        /// These four overloads differ only in generic versus Type arguments and an optional
        /// parameter. All of them funnel into InternalNavigateToAsync.
        /// </summary>
        public Task NavigateToAsync<TViewModel>(bool isRoot = false) where TViewModel : BaseViewModel
        {
            return InternalNavigateToAsync(typeof(TViewModel), null, isRoot);
        }

        public Task NavigateToAsync<TViewModel>(object parameter, bool isRoot = false) where TViewModel : BaseViewModel
        {
            return InternalNavigateToAsync(typeof(TViewModel), parameter, isRoot);
        }

        public Task NavigateToAsync(Type viewModelType, bool isRoot = false)
        {
            return InternalNavigateToAsync(viewModelType, null, isRoot);
        }

        public Task NavigateToAsync(Type viewModelType, object parameter, bool isRoot = false)
        {
            return InternalNavigateToAsync(viewModelType, parameter, isRoot);
        }

        /// <summary>
        /// This returns an already completed task at once. The pop itself runs later on the main
        /// thread, and nothing happens when MainPage is null.
        /// </summary>
        public Task NavigateBackAsync()
        {
            if (CurrentApplication.MainPage != null)
            {
                Device.BeginInvokeOnMainThread(async () => {
                    await CurrentApplication.MainPage.Navigation.PopAsync();
                });
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Removes the page directly below the top of the navigation stack. After a root navigation
        /// the stack is [old root, new page], so removing index Count-2 leaves only the new page.
        /// For example, [Login] becomes [Login, Main] after the push and [Main] after this call.
        /// Stacks with fewer than two pages are left as they are, checked when the queued work
        /// runs.
        /// </summary>
        public virtual Task RemoveLastFromBackStackAsync()
        {
            var mainPage = CurrentApplication.MainPage;

            if (mainPage != null)
            {
                var navigation = mainPage.Navigation;

                Device.BeginInvokeOnMainThread(() => {
                    if (navigation != null && navigation.NavigationStack.Count >= 2)
                    {
                        navigation.RemovePage(
                            navigation.NavigationStack[navigation.NavigationStack.Count - 2]);
                    }

                });
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// This is null when MainPage is not a CustomNavigationPage or has no current page. It is
        /// recomputed on every read, and open popups are never returned.
        /// </summary>
        public Task<Page> CurrentPage => Task.FromResult(
            (CurrentApplication.MainPage as CustomNavigationPage)?.CurrentPage
        );

        protected virtual async Task InternalNavigateToAsync(Type viewModelType, object parameter, bool isRoot)
        {
            // An unauthenticated request for a non-public view model is replaced by
            // LoginViewModel. Everything after this point, including the flags and the page built,
            // uses the replaced type.
            viewModelType = (authenticationManager.IsAuthenticated || navigationMappings.IsPublicViewModel(viewModelType)) ? viewModelType : typeof(LoginViewModel);

            var page = CreateAndBindPage(viewModelType, parameter);
            page.UseSafeMode(true);

            // A navigation is treated as root when the caller asks for it or when the mapping
            // table marks the view model as root. The caller cannot turn off a root mapping.
            var treatAsRoot = isRoot || navigationMappings.IsRootViewModel(viewModelType);
            // isPublic is read for the type after redirection, so a redirect to login uses the
            // login mapping's flag. It is passed negated as the second InitializeToolbar argument.
            var isPublic = navigationMappings.IsPublicViewModel(viewModelType);

            if (CurrentApplication.MainPage is CustomNavigationPage navigationPage)
            {
                // Page types are compared, not view-model types. Several view models share a page
                // (four use PaymentResultView), so moving from RechargeNativeOk to
                // RechargeNativeError while that page is on top does nothing. The page built above
                // is then never shown.
                if (navigationPage.CurrentPage.GetType() != page.GetType())
                {
                    // Everything below runs later on the main thread. The task returned by
                    // InternalNavigateToAsync completes before the push happens.
                    Device.BeginInvokeOnMainThread(async () => {
                        var vm = page.BindingContext as BaseViewModel;
                        page.InitializeToolbar(vm.ShowToolbar, !isPublic);
                        if (treatAsRoot)
                        {
                            // Root sequence: hide the back button, pop to the root, push the new
                            // page, then remove the old root. The removal comes after the push so
                            // that the stack is never empty.
                            NavigationPage.SetHasBackButton(page, false);
                            await navigationPage.Navigation.PopToRootAsync();
                            await navigationPage.Navigation.PushAsync(page, animateTransitions);
                            await RemoveLastFromBackStackAsync();
                        } else
                        {
                            // Non-root targets are checked against the signed-in user's plan type.
                            // A blocked target is not pushed, and the user is sent to the first
                            // page instead.
                            if (navigationMappings.BlockedViewModel(viewModelType, authenticationManager.AuthenticatedUser.PlanType)) 
                            {
                                await NavigateToFirstPageAsync();
                            } else
                            {

                                await navigationPage.PushAsync(page, animateTransitions);
                            }
                        }

                        // Initialization runs here only when the view model has not deferred it to
                        // Appearing. Because it runs after the push, the page is already on the
                        // stack.
                        if (!vm.RunInitOnAppearing)
                        {
                            await vm.InitializeAsync(parameter);
                        }
                    });
                }

            } else
            {
                // Used when there is no CustomNavigationPage yet, typically the first navigation.
                // The page becomes the root of a new navigation page synchronously on the calling
                // thread, so treatAsRoot plays no part. Unlike the branch above, the returned task
                // includes the awaited InitializeAsync.
                var vm = page.BindingContext as BaseViewModel;
                CurrentApplication.MainPage = new CustomNavigationPage(page);
                page.InitializeToolbar(vm.ShowToolbar, !isPublic);
                if (vm.RunInitOnAppearing == false)
                {
                    await vm.InitializeAsync(parameter);
                }
            }
        }

        /// <summary>
        /// This either returns a non-null page type or throws KeyNotFoundException. Callers do not
        /// need their own check for an unmapped view model.
        /// </summary>
        protected Type GetPageTypeForViewModel(Type viewModelType)
        {
            var viewType = navigationMappings.GetView(viewModelType);

            if (viewType == null)
            {
                throw new KeyNotFoundException($"No map for ${viewModelType} was found on navigation mappings");
            }

            return viewType;
        }

        /// <summary>
        /// The page type needs a public parameterless constructor for Activator.CreateInstance. The
        /// view model comes from DependencyContainer. Each call builds a new page and attaches a
        /// new set of handlers to it.
        /// </summary>
        protected Page CreateAndBindPage(Type viewModelType, object parameter)
        {
            Type pageType = GetPageTypeForViewModel(viewModelType);

            if (pageType == null)
            {
                throw new Exception($"Mapping type for {viewModelType} is not a page");
            }

            Page page = Activator.CreateInstance(pageType) as Page;
            BaseViewModel viewModel = DependencyContainer.Resolve(viewModelType) as BaseViewModel;
            page.BindingContext = viewModel;

            EventHandler disappearing = (object sender, EventArgs e) => {
                (page.BindingContext as BaseViewModel)?.InitializeMenu();
            };

            // Appearing
            EventHandler appearing = (object sender, EventArgs e) =>
            {
                // The view model is read from the sender at event time rather than captured.
                // Analytics therefore tracks whatever binding context the page has when it
                // appears.
                var pageViewModel = (sender as Page).BindingContext as BaseViewModel;
                analyticsService.TrackViewAsync(pageViewModel);
            };

            if (viewModel.RunInitOnAppearing)
            {
                // This handler runs on every Appearing, so returning to the page re-initializes it
                // with the same captured parameter. The returned task is not awaited.
                EventHandler initAsync = (object sender, EventArgs e) => {
                    (page.BindingContext as BaseViewModel)?.InitializeAsync(parameter);
                };
                page.Appearing += initAsync;

            }
            // Appearing handlers run in subscription order: deferred initialization (if attached),
            // then InitializeMenu, then view tracking. This order is repeated on every appearance.
            page.Appearing += disappearing;
            page.Appearing += appearing;
            page.Disappearing -= disappearing;
            page.Disappearing -= appearing;

            return page;
        }

        /// <summary>
        /// Re-initializes the view model of the navigation page currently on top with new data. It
        /// returns false when there is no such page or its binding context is not a BaseViewModel,
        /// and open popups are not considered.
        /// </summary>
        public async Task<bool> ReInitCurrentPage(object navigationData)
        {
            var page = await CurrentPage;
            if (page != null)
            {
                var vm = page?.BindingContext as BaseViewModel;
                if (vm != null)
                {
                    await vm.InitializeAsync(navigationData);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Registers each view model with its page type and five flags that NavigationMappings
        /// answers from (public, root, blocked). Several view models share one page type, such as
        /// PaymentCardsView and PlanView, so the bound view model decides the page's behaviour. A
        /// view model missing here fails with KeyNotFoundException on any navigation to it.
        /// </summary>
        private void CreatePageViewModelMappings()
        {
            navigationMappings.Add(new Mapping(typeof(WelcomeTutorialViewModel), typeof(WelcomeTutorialView), true, true, true, true, true));
            navigationMappings.Add(new Mapping(typeof(LoginViewModel), typeof(LoginView), true, true, true, true, true));
            navigationMappings.Add(new Mapping(typeof(ValidateCodeViewModel), typeof(ValidateCodeView), true, true, true, true, true));

            navigationMappings.Add(new Mapping(typeof(MaintenanceViewModel), typeof(MaintenanceView), true, true, true, true, true));
            navigationMappings.Add(new Mapping(typeof(BalanceDetailsViewModel), typeof(BalanceDetailsView), true, true, false, false, false));
            navigationMappings.Add(new Mapping(typeof(MainViewModel), typeof(MainView), true, true, true, false, true));

            navigationMappings.Add(new Mapping(typeof(RechargeMenuViewModel), typeof(RechargeMenuView), true, true, false, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargePrepaidViewModel), typeof(RechargePrepaidView), true, false, false, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargePostpaidViewModel), typeof(RechargePostpaidView), false, true, false, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeProcessingViewModel), typeof(RechargeProcessingView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(RechargeNativeViewModel), typeof(RechargeNativeView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeNativeCardsViewModel), typeof(PaymentCardsView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeNativeCardCvvViewModel), typeof(PaymentCardCvvView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeNativeAddCardViewModel), typeof(PaymentAddCardView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeNativeAddCardErrorViewModel), typeof(PaymentAddCardErrorView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeNativeConfirmationViewModel), typeof(PaymentConfirmationView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeNativeDeleteCardViewModel), typeof(PaymentDeleteCardView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(RechargeNativeOkViewModel), typeof(PaymentResultView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeNativeErrorViewModel), typeof(PaymentResultView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(RechargeErrorViewModel), typeof(RechargeErrorView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(RechargeWebViewModel), typeof(RechargeWebView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeOthersViewModel), typeof(RechargeOthersView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RechargeHelpPopupViewModel), typeof(RechargeHelpPopupView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(FeatureNotSupportedPopupViewModel), typeof(FeatureNotSupportedPopupView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(MaintenancePopupViewModel), typeof(MaintenancePopupView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(BillViewModel), typeof(BillView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BillPaymentCardsViewModel), typeof(PaymentCardsView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BillPaymentCardCvvViewModel), typeof(PaymentCardCvvView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BillPaymentAddCardViewModel), typeof(PaymentAddCardView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BillPaymentAddCardErrorViewModel), typeof(PaymentAddCardErrorView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BillPaymentConfirmationViewModel), typeof(PaymentConfirmationView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BillPaymentDeleteCardViewModel), typeof(PaymentDeleteCardView), false, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(BillPaymentOkViewModel), typeof(PaymentResultView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BillPaymentErrorViewModel), typeof(PaymentResultView), false, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(BillWebViewModel), typeof(BillWebView), false, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(BillViewerViewModel), typeof(BillViewerView), false, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(ValidateClientViewModel), typeof(ValidateClientView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(ChatWebViewModel), typeof(ChatWebView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(EnterChatViewModel), typeof(EnterChatView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(ServicesViewModel), typeof(ServicesView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(PackagesViewModel), typeof(PackagesView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BuyPackageViewModel), typeof(BuyPackageView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BuyPackageProcessingViewModel), typeof(BuyPackageResultView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(BuyPackageErrorViewModel), typeof(BuyPackageResultView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(ActivePackageViewModel), typeof(ActivePackageView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(TestDriveLoadingViewModel), typeof(TestDriveLoadingView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveTrialViewModel), typeof(TestDriveTrialView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveProcessingViewModel), typeof(TestDriveProcessingView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveActiveViewModel), typeof(TestDriveActiveView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveDetailsViewModel), typeof(TestDriveDetailsView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveErrorViewModel), typeof(TestDriveErrorView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveEndedViewModel), typeof(TestDriveEndedView), false, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(TestDriveResultViewModel), typeof(TestDriveResultView), false, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(TestDrivePlanViewModel), typeof(PlanView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveChangePlanViewModel), typeof(ChangePlanView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveChangePlanDebtViewModel), typeof(ChangePlanDebtView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveChangePlanErrorViewModel), typeof(ChangePlanErrorView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(TestDriveChangePlanOkViewModel), typeof(ChangePlanOkView), false, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(BrowserViewModel), typeof(BrowserWebView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(RateViewModel), typeof(RateView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RateThanksViewModel), typeof(RateThanksView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RateFeedbackViewModel), typeof(RateFeedbackView), true, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(RateFeedbackSentViewModel), typeof(RateFeedbackSentView), true, true, true, false, false));

            navigationMappings.Add(new Mapping(typeof(ImprovePlanMainViewModel), typeof(ImprovePlanMainView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(ImprovePlanViewModel), typeof(PlanView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(ImprovePlanChangePlanViewModel), typeof(ChangePlanView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(ImprovePlanChangePlanDebtViewModel), typeof(ChangePlanDebtView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(ImprovePlanChangePlanErrorViewModel), typeof(ChangePlanErrorView), false, true, true, false, false));
            navigationMappings.Add(new Mapping(typeof(ImprovePlanChangePlanOkViewModel), typeof(ChangePlanOkView), false, true, true, false, false));
        }

        /// <summary>
        /// This is the lookup table for page types and the public, root and blocked checks. It is
        /// filled once in the constructor and only read after that.
        /// </summary>
        private readonly NavigationMappings navigationMappings;
    }
}
