/*
 * Builds the app's object graph at startup by registering repositories, services, managers and
 * view models with Splat's global locator, and offers thin wrappers for registering and resolving
 * from it. Initialize builds the shared objects eagerly and in dependency order. Each constructor
 * argument is fetched with Resolve from what is already registered, so settings and preferences
 * come first, then databases and repositories, then request handling and the REST client, then
 * services and managers. Most view models are registered as factories that build a new instance on
 * each resolve, while MainViewModel and MaintenanceViewModel are single shared instances. Several
 * interfaces it resolves, such as IDatabaseConnection, IPushNotifications and IApplicationService,
 * are not registered here, so they have to be in the locator before Initialize is called.
 */
using System;
using System.Collections.Generic;
using ObriMex.Managers;
using ObriMex.Repositories;
using ObriMex.Services;
using ObriMex.ViewModels;
using Splat;

namespace ObriMex
{
    /// <summary>
    /// Static with no instance state: every caller registers into and resolves from the one
    /// process-wide Splat locator.
    /// </summary>
    public static class DependencyContainer
    {
        private const bool USE_FAKES = false;
        private static readonly IDictionary<Type, Type> fakes = new Dictionary<Type, Type>
        {
            { typeof(IBalanceService), typeof (FakeBalanceService) },
            { typeof(IConsumptionService), typeof (FakeConsumptionService) }
        };
        /// <summary>
        /// Every RegisterConstant call builds its object at once, so each Resolve in an argument
        /// list can only see registrations made on earlier lines. Moving a line above one of its
        /// dependencies hands the constructor whatever the locator returns for an unregistered
        /// type. Calling Initialize a second time builds and registers a second full set of
        /// objects.
        /// </summary>
        public static void Initialize()
        {
            // Utils
            RegisterConstant<Utils.ISettings>(new Utils.AppSettings_Release());
            RegisterConstant<Utils.IAppPreferences>(new Utils.AppPreferences());

            // Repositories
            RegisterConstant<IDatabase<Models.User>>(new Database<Models.User>(Resolve<IDatabaseConnection>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IDatabase<Models.Cache>>(new Database<Models.Cache>(Resolve<IDatabaseConnection>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IDatabase<Models.RechargeOther>>(new Database<Models.RechargeOther>(Resolve<IDatabaseConnection>(), Resolve<Utils.ISettings>()));
            // Each repository wraps the Database registered just above for the same model type, so
            // these three lines must stay below the three Database lines.
            RegisterConstant<IUserRepository>(new UserRepository(Resolve<IDatabase<Models.User>>()));
            RegisterConstant<ICacheRepository>(new CacheRepository(Resolve<IDatabase<Models.Cache>>()));
            RegisterConstant<IRechargeOtherRepository>(new RechargeOtherRepository(Resolve<IDatabase<Models.RechargeOther>>()));

            // Services
            RegisterConstant<IRequestHandler>(new RequestHandler(Resolve<Utils.ISettings>()));
            RegisterConstant<IResponseHandler>(new CybenoResponseHandler());
            RegisterConstant<ILoggerService>(new LoggerService());
            RegisterConstant<IConnectivity>(new Connectivity());
            RegisterConstant<IRestClient>(new RestClient(Resolve<IRequestHandler>(), Resolve<IResponseHandler>(), Resolve<IConnectivity>()));
            RegisterConstant<IPushNotificationsService>(new PushNotificationsService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            RegisterConstant<ICacheManager>(new CacheManager(Resolve<ICacheRepository>()));
            RegisterConstant<IAuthenticationService>(new AuthenticationService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            // IPushNotifications is not registered in this method and must be present beforehand.
            // The token manager is placed ahead of AuthenticationManager, which takes it as its
            // last argument.
            RegisterConstant<IPushNotificationsTokenManager>(new PushNotificationsTokenManager(
                 Resolve<IPushNotifications>(),
                 Resolve<IPushNotificationsService>(),
                 Resolve<Utils.IAppPreferences>(),
                 Resolve<IUserRepository>())
            );
            RegisterConstant<IBillService>(new BillService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            // BillManager sits between BillService and AuthenticationManager: it needs
            // IBillService and ICacheManager from above, and AuthenticationManager resolves
            // IBillManager.
            RegisterConstant<IBillManager>(new BillManager(Resolve<IBillService>(), Resolve<ICacheManager>(), Resolve<Utils.IAppPreferences>()));
            RegisterConstant<ITestDriveService>(new TestDriveService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IDynamicSettingsService>(new DynamicSettingsService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            // All eleven dependencies are registered above this line. Everything later that takes
            // IAuthenticationManager, starting with AnalyticsService, has to stay below it.
            RegisterConstant<IAuthenticationManager>(new AuthenticationManager(
                Resolve<IAuthenticationService>(),
                Resolve<IUserRepository>(),
                Resolve<IRechargeOtherRepository>(),
                Resolve<ICacheManager>(),
                Resolve<Utils.ISettings>(),
                Resolve<IRequestHandler>(),
                Resolve<IBillManager>(),
                Resolve<ITestDriveService>(),
                Resolve<Utils.IAppPreferences>(),
                Resolve<IDynamicSettingsService>(),
                Resolve<IPushNotificationsTokenManager>()
            ));
            RegisterConstant<IAnalyticsService>(new AnalyticsService(Resolve<IAuthenticationManager>(), Resolve<Utils.ISettings>()));
            // NavigationService needs both AuthenticationManager and AnalyticsService, so those
            // two come first; DialogService and AppLinksService in turn take INavigationService
            // and must come after it.
            RegisterConstant<INavigationService>(new NavigationService(Resolve<IAuthenticationManager>(), Resolve<Utils.IAppPreferences>(), Resolve<IAnalyticsService>()));
            RegisterConstant<IDialogService>(new DialogService(Resolve<INavigationService>()));
            RegisterConstant<IBalanceService>(new BalanceService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IConsumptionService>(new ConsumptionService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IRechargeService>(new RechargeService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IBannersService>(new BannersService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IPackagesService>(new PackagesService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IMailService>(new MailService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IAppLinksService>(new AppLinksService(Resolve<INavigationService>()));
            RegisterConstant<IPaymentsService>(new PaymentsService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));
            RegisterConstant<IImprovePlanService>(new ImprovePlanService(Resolve<IRestClient>(), Resolve<Utils.ISettings>()));

            // Managers
            RegisterConstant<IPushNotificationsMessagingManager>(new PushNotificationsMessagingManager(Resolve<INavigationService>()));
            // IApplicationService is not registered in this method, so it must already be in the
            // locator when this line runs.
            RegisterConstant<IApplicationManager>(new ApplicationManager(Resolve<IAuthenticationManager>(), Resolve<IPushNotificationsMessagingManager>(), Resolve<INavigationService>(), Resolve<IApplicationService>()));
            RegisterConstant<IWelcomeTutorialManager>(new WelcomeTutorialManager(Resolve<Utils.IAppPreferences>()));
            RegisterConstant<IBalanceManager>(new BalanceManager(Resolve<IBalanceService>(), Resolve<ICacheManager>()));
            RegisterConstant<IConsumptionManager>(new ConsumptionManager(Resolve<IConsumptionService>(), Resolve<ICacheManager>()));
            RegisterConstant<IRechargeManager>(new RechargeManager(Resolve<IRechargeService>(), Resolve<ICacheManager>(), Resolve<IRechargeOtherRepository>()));
            RegisterConstant<IBannersManager>(new BannersManager(Resolve<IBannersService>(), Resolve<ICacheManager>()));
            RegisterConstant<IPackagesManager>(new PackagesManager(Resolve<IPackagesService>(), Resolve<ICacheManager>()));
            RegisterConstant<IRatingManager>(new RatingManager(Resolve<IMailService>(), Resolve<Utils.ISettings>()));
            RegisterConstant<ITestDriveManager>(new TestDriveManager(Resolve<ITestDriveService>(), Resolve<ICacheManager>()));
            RegisterConstant<IImprovePlanManager>(new ImprovePlanManager(Resolve<IImprovePlanService>()));

            // ViewModels
            Register<WelcomeTutorialViewModel>(() => new WelcomeTutorialViewModel(Resolve<IWelcomeTutorialManager>()));
            Register<LoginViewModel>(() => new LoginViewModel());
            Register<ValidateCodeViewModel>(() => new ValidateCodeViewModel());
            // Unlike its neighbours, MainViewModel is built right here and registered as a
            // constant. Every Resolve returns this one object, so its state is shared by all
            // callers.
            RegisterConstant<MainViewModel>(new MainViewModel());
            Register<ConsumptionViewModel>(() => new ConsumptionViewModel(Resolve<IConsumptionManager>()));
            Register<BalanceViewModel>(() => new BalanceViewModel(Resolve<IBalanceManager>()));
            Register<BalanceDetailsViewModel>(() => new BalanceDetailsViewModel(Resolve<IBalanceManager>()));
            Register<BannersViewModel>(() => new BannersViewModel(Resolve<IBannersManager>()));
            Register<RechargeMenuViewModel>(() => new RechargeMenuViewModel(Resolve<IPaymentsService>()));
            Register<RechargePrepaidViewModel>(() => new RechargePrepaidViewModel(Resolve<IRechargeManager>()));
            Register<RechargePostpaidViewModel>(() => new RechargePostpaidViewModel(Resolve<IRechargeManager>()));
            Register<RechargeProcessingViewModel>(() => new RechargeProcessingViewModel());
            Register<RechargeNativeViewModel>(() => new RechargeNativeViewModel(Resolve<IPaymentsService>(), Resolve<Utils.ISettings>(), Resolve<IDynamicSettingsService>()));
            Register<RechargeNativeCardsViewModel>(() => new RechargeNativeCardsViewModel(Resolve<IPaymentsService>(), Resolve<Utils.ISettings>()));
            Register<RechargeNativeCardCvvViewModel>(() => new RechargeNativeCardCvvViewModel());
            Register<RechargeNativeDeleteCardViewModel>(() => new RechargeNativeDeleteCardViewModel(Resolve<IPaymentsService>()));
            Register<RechargeNativeAddCardViewModel>(() => new RechargeNativeAddCardViewModel(Resolve<IPaymentsService>(), Resolve<Utils.ISettings>()));
            Register<RechargeNativeAddCardErrorViewModel>(() => new RechargeNativeAddCardErrorViewModel());
            Register<RechargeNativeConfirmationViewModel>(() => new RechargeNativeConfirmationViewModel(Resolve<IPaymentsService>(), Resolve<Utils.ISettings>()));
            Register<RechargeNativeOkViewModel>(() => new RechargeNativeOkViewModel());
            Register<RechargeNativeErrorViewModel>(() => new RechargeNativeErrorViewModel());
            Register<RechargeErrorViewModel>(() => new RechargeErrorViewModel());
            // IFileStorage is resolved inside the factory and is not registered in this method. It
            // only has to be in the locator by the time RechargeWebViewModel is first requested.
            Register<RechargeWebViewModel>(() => new RechargeWebViewModel(Resolve<Utils.ISettings>(), Resolve<Utils.IFileStorage>()));
            Register<RechargeOthersViewModel>(() => new RechargeOthersViewModel(Resolve<IRechargeManager>(), Resolve<Utils.ISettings>()));
            Register<RechargeHelpPopupViewModel>(() => new RechargeHelpPopupViewModel());
            // Without an explicit type argument, T is inferred from the lambda's return type.
            // These calls therefore register under the concrete view model class, exactly as the
            // explicit form above does. IDeviceInfo is resolved lazily here, like IFileStorage.
            Register(() => new ServicesViewModel(Resolve<IDynamicSettingsService>(), Resolve<Utils.ISettings>(), Resolve<Utils.IDeviceInfo>()));
            Register(() => new StoreViewModel());
            Register(() => new PackagesViewModel(Resolve<IPackagesManager>()));
            Register(() => new BuyPackageViewModel(Resolve<IPackagesManager>()));
            Register(() => new BuyPackageProcessingViewModel());
            Register(() => new BuyPackageErrorViewModel());
            Register(() => new ActivePackageViewModel(Resolve<IPackagesManager>()));
            Register(() => new BillViewModel(Resolve<IBillManager>(), Resolve<IPaymentsService>(), Resolve<Utils.ISettings>()));
            Register(() => new BillPaymentCardsViewModel(Resolve<IPaymentsService>(), Resolve<Utils.ISettings>()));
            Register(() => new BillPaymentCardCvvViewModel());
            Register(() => new BillPaymentDeleteCardViewModel(Resolve<IPaymentsService>()));
            Register(() => new BillPaymentAddCardViewModel(Resolve<IPaymentsService>(), Resolve<Utils.ISettings>()));
            Register(() => new BillPaymentAddCardErrorViewModel());
            Register(() => new BillPaymentConfirmationViewModel(Resolve<IPaymentsService>(), Resolve<Utils.ISettings>()));
            Register(() => new BillPaymentOkViewModel());
            Register(() => new BillPaymentErrorViewModel());
            Register(() => new BillWebViewModel(Resolve<Utils.ISettings>(), Resolve<Utils.IFileStorage>()));
            Register(() => new BillBoxViewModel(Resolve<IBillManager>(), Resolve<Utils.IAppPreferences>()));
            Register(() => new BillViewerViewModel(Resolve<IBillManager>()));
            Register(() => new ValidateClientViewModel());
            Register(() => new TestDriveLoadingViewModel(Resolve<ITestDriveManager>()));
            Register(() => new TestDriveTrialViewModel(Resolve<ITestDriveManager>()));
            Register(() => new TestDriveDetailsViewModel());
            Register(() => new TestDriveErrorViewModel());
            Register(() => new TestDriveProcessingViewModel());
            Register(() => new TestDriveActiveViewModel(Resolve<ITestDriveManager>(), Resolve<Utils.ISettings>(), Resolve<Utils.IAppPreferences>()));
            Register(() => new TestDriveEndedViewModel());
            Register(() => new TestDriveResultViewModel(Resolve<ITestDriveManager>(), Resolve<Utils.ISettings>(), Resolve<IDynamicSettingsService>()));
            Register(() => new TestDrivePlanViewModel(Resolve<Utils.ISettings>()));
            Register(() => new TestDriveChangePlanViewModel(Resolve<ITestDriveManager>(), Resolve<Utils.ISettings>()));
            Register(() => new TestDriveChangePlanDebtViewModel());
            Register(() => new TestDriveChangePlanErrorViewModel());
            Register(() => new TestDriveChangePlanOkViewModel());
            Register(() => new EnterChatViewModel());
            Register(() => new ChatWebViewModel(Resolve<Utils.ISettings>()));
            Register(() => new BrowserViewModel(Resolve<Utils.IFileStorage>()));
            Register(() => new RateViewModel(Resolve<Utils.IAppPreferences>()));
            Register(() => new RateThanksViewModel(Resolve<Utils.ISettings>()));
            Register(() => new RateFeedbackViewModel(Resolve<IRatingManager>()));
            Register(() => new RateFeedbackSentViewModel());
            Register(() => new ImprovePlanMainViewModel(Resolve<IImprovePlanManager>(), Resolve<Utils.ISettings>()));
            Register(() => new ImprovePlanViewModel(Resolve<Utils.ISettings>()));
            Register(() => new ImprovePlanChangePlanViewModel(Resolve<IImprovePlanManager>(), Resolve<Utils.ISettings>()));
            Register(() => new ImprovePlanChangePlanDebtViewModel());
            Register(() => new ImprovePlanChangePlanErrorViewModel());
            Register(() => new ImprovePlanChangePlanOkViewModel());
            Register(() => new FeatureNotSupportedPopupViewModel(Resolve<Utils.ISettings>()));
            Register(() => new MaintenancePopupViewModel());
            // Built eagerly and last, after ApplicationManager, which its constructor takes. Like
            // MainViewModel it is a single shared instance.
            RegisterConstant<MaintenanceViewModel>(new MaintenanceViewModel(Resolve<IApplicationManager>()));
        }

        /// <summary>
        /// Splat calls valueFactory on every resolve of T, so each caller gets a fresh object.
        /// </summary>
        public static void Register<T>(Func<T> valueFactory) => Locator.CurrentMutable.Register(valueFactory);

        /// <summary>
        /// Stores the given object itself; every resolve of T returns this same instance.
        /// </summary>
        public static void RegisterConstant<T>(T value) => Locator.CurrentMutable.RegisterConstant(value);

        /// <summary>
        /// Splat runs valueFactory once, on the first resolve of T, and returns that object
        /// afterwards; Initialize does not use this helper.
        /// </summary>
        public static void RegisterLazySingleton<T>(Func<T> valueFactory) => Locator.CurrentMutable.RegisterLazySingleton(valueFactory);

        /// <summary>
        /// Reads through Locator.Current while the register helpers write through
        /// Locator.CurrentMutable; in Splat both refer to the same resolver, so registrations made
        /// above are visible here.
        /// </summary>
        public static T Resolve<T>() => Locator.Current.GetService<T>();

        /// <summary>
        /// Non-generic overload for callers that only have a Type at run time; the result is typed
        /// as object and must be cast by the caller.
        /// </summary>
        public static object Resolve(Type viewModelType) => Locator.Current.GetService(viewModelType);
    }
}
