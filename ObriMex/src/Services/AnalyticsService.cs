/*
 * Sends Google Analytics events, exceptions, timings and screen views, naming each by a section
 * found from the view model's runtime type and, for categories, the signed-in user's plan type.
 * The constructor copies tracking settings into the plugin's shared configuration, initialises the
 * tracker and keeps it in a field. Every public method hands its send to TryExecute, which runs it
 * on the thread pool, refreshes the tracker's user id from the current user first, and discards
 * any exception. Section lookups happen inside those queued actions, so an unmapped view model
 * type only makes that one send drop silently.
 */
namespace ObriMex.Services
{
    using ObriMex.Utils;
    using Plugin.GoogleAnalytics.Abstractions.Model;
    using System;
    using System.Threading.Tasks;

    using System.Collections.Generic;
    using ObriMex.Managers;
    using ObriMex.Customizations;
    using ObriMex.Models;
    using ObriMex.ViewModels;
    using Plugin.GoogleAnalytics.Abstractions;

    public class AnalyticsService : IAnalyticsService
    {
        private readonly IAuthenticationManager authenticationManager;
        private readonly ISettings settings;

        public AnalyticsService(IAuthenticationManager authenticationManager, ISettings settings)
        {
            this.authenticationManager = authenticationManager;
            this.settings = settings;

            // The three configuration values are assigned before InitTracker is called, and the
            // tracker is read only after it.
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.TrackingId = settings.Analytics.TrackingId;
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.AppId = settings.Analytics.AppId;
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Config.AppName = settings.Analytics.AppName;
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.InitTracker();

            this.tracker = Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker;
            // The screen size is captured once, at construction, from the App's values at that
            // moment.
            this.tracker.AppScreen = new Dimensions(App.ScreenWidth, App.ScreenHeight);
            // Null when nobody is authenticated yet; TryExecute sets this again before every send,
            // so later logins and logouts are still reflected.
            this.tracker.UserId = this.CurrentUser?.MobilePhone;
        }

        /// <summary>
        /// Member names are sent verbatim through ToString as view names and as the start of event
        /// categories, so renaming a member changes the reported strings.
        /// </summary>
        public enum Section
        {
            OnBoarding,
            Login,
            ValidarCodigo,
            Home,
            Home_Prepago,
            Home_Controlado,
            Home_Libre,
            ConsultaSaldo,
            Consumo,
            Banners,
            Servicios,
            Recarga,
            RecargaYa,
            RecargaYaOk,
            RecargaYaError,
            RecargaSos,
            RecargaSosOk,
            RecargaSosError,
            RecargaConTarjeta,
            RecargaNativa,
            RecargaNativaTarjetas,
            RecargaNativaOk,
            RecargaNativaError,
            RecargaNativaAgregarTarjeta,
            RecargaNativaAgregarTarjetaError,
            RecargaNativaConfirmar,
            RecargaNativaTerceros,
            Paquetes,
            ComprarPaquete,
            ComprarPaqueteOk,
            ComprarPaqueteError,
            Factura,
            PagarFactura,
            PagoFacturaTarjetas,
            PagoFacturaAgregarTarjeta,
            PagoFacturaAgregarTarjetaError,
            PagoFacturaConfirmar,
            PagoFacturaOk,
            PagoFacturaError,
            VerFactura,
            ValidarCliente,
            Chat,
            Calificar,
            CalificarEnStore,
            EnviarFeedback,
            FeedbackEnviado,
            ActivaTestDrive,
            CondicionesTestDrive,
            ProcesandoActivacionTestDrive,
            ErrorActivandoTestDrive,
            ConsumoTestDrive,
            ResultadosTestDrive,
            ProcesandoCambioPlanTestDrive,
            ErrorDeudaCambioPlanTestDrive,
            ErrorGenericoCambioPlanTestDrive,
            ResultadoMejoraTuPlan,
            ProcesandoCambioPlanMejoraTuPlan,
            ErrorDeudaCambioPlanMejoraTuPlan,
            ErrorGenericoCambioPlanMejoraTuPlan
        }

        /// <summary>
        /// Null when the manager is null or has no authenticated user; callers read PlanType and
        /// MobilePhone through it null-safely, except GetCategory, which checks it first.
        /// </summary>
        private User CurrentUser => this.authenticationManager?.AuthenticatedUser;
        /// <summary>
        /// Keys are exact runtime types, so a view model type not listed here, including a subclass
        /// of a listed type, has no entry. Several types share one section. Each value receives the
        /// current user's plan type, or null without a user: MainViewModel yields Home for null or
        /// an unlisted plan, otherwise the plan-specific home. The two recharge entries yield the
        /// Sos section only for Prepaid and the Ya section for every other value, null included.
        /// </summary>
        private readonly Dictionary<Type, Func<PlanType?, Section>> viewModelToSection = new Dictionary<Type, Func<PlanType?, Section>>
        {
            {typeof(WelcomeTutorialViewModel), _ => Section.OnBoarding},
            {typeof(LoginViewModel), _ => Section.Login},
            {typeof(ValidateCodeViewModel), _ => Section.ValidarCodigo},
            {typeof(MainViewModel), planType =>
                planType switch
                {
                    null => Section.Home,
                    PlanType.Prepaid => Section.Home_Prepago,
                    PlanType.Controlled => Section.Home_Controlado,
                    PlanType.Regular => Section.Home_Libre,
                    _ => Section.Home,
                }
            },
            {typeof(ConsumptionViewModel), _ => Section.Consumo},
            {typeof(BalanceViewModel), _ => Section.ConsultaSaldo},
            {typeof(BannersViewModel), _ => Section.Banners},
            {typeof(ServicesViewModel), _ => Section.Servicios},
            {typeof(RechargeMenuViewModel), _ => Section.Recarga},
            {typeof(RechargeWebViewModel), _ => Section.RecargaConTarjeta},
            {typeof(RechargePostpaidViewModel), _ => Section.RecargaYa},
            {typeof(RechargePrepaidViewModel), _ => Section.RecargaSos},
            {typeof(RechargeErrorViewModel), planType => planType == PlanType.Prepaid ? Section.RecargaSosError : Section.RecargaYaError},
            {typeof(RechargeProcessingViewModel), planType => planType == PlanType.Prepaid ? Section.RecargaSosOk : Section.RecargaYaOk},
            {typeof(RechargeNativeViewModel), _ => Section.RecargaNativa},
            {typeof(RechargeNativeOkViewModel), _ => Section.RecargaNativaOk},
            {typeof(RechargeNativeErrorViewModel), _ => Section.RecargaNativaError},
            {typeof(RechargeNativeCardsViewModel), _ => Section.RecargaNativaTarjetas},
            {typeof(RechargeNativeAddCardViewModel), _ => Section.RecargaNativaAgregarTarjeta},
            {typeof(RechargeNativeAddCardErrorViewModel), _ => Section.RecargaNativaAgregarTarjetaError},
            {typeof(RechargeNativeConfirmationViewModel), _ => Section.RecargaNativaConfirmar},
            {typeof(RechargeOthersViewModel), _ => Section.RecargaNativaTerceros},
            {typeof(PackagesViewModel), _ => Section.Paquetes},
            {typeof(BuyPackageViewModel), _ => Section.ComprarPaquete},
            {typeof(BuyPackageProcessingViewModel), _ => Section.ComprarPaqueteOk},
            {typeof(BuyPackageErrorViewModel), _ => Section.ComprarPaqueteError},
            {typeof(BillViewModel), _ => Section.Factura},
            {typeof(BillPaymentOkViewModel), _ => Section.PagoFacturaOk},
            {typeof(BillPaymentErrorViewModel), _ => Section.PagoFacturaError},
            {typeof(BillPaymentCardsViewModel), _ => Section.PagoFacturaTarjetas},
            {typeof(BillPaymentAddCardViewModel), _ => Section.PagoFacturaAgregarTarjeta},
            {typeof(BillPaymentAddCardErrorViewModel), _ => Section.PagoFacturaAgregarTarjetaError},
            {typeof(BillPaymentConfirmationViewModel), _ => Section.PagoFacturaConfirmar},
            {typeof(BillWebViewModel), _ => Section.PagarFactura},
            {typeof(BillViewerViewModel), _ => Section.VerFactura},
            {typeof(ValidateClientViewModel), _ => Section.ValidarCliente},
            {typeof(ChatWebViewModel), _ => Section.Chat},
            {typeof(RateViewModel), _ => Section.Calificar},
            {typeof(RateFeedbackViewModel), _ => Section.EnviarFeedback},
            {typeof(RateFeedbackSentViewModel), _ => Section.FeedbackEnviado},
            {typeof(RateThanksViewModel), _ => Section.CalificarEnStore},
            {typeof(TestDriveActiveViewModel), _ => Section.ConsumoTestDrive},
            {typeof(TestDriveDetailsViewModel), _ => Section.CondicionesTestDrive},
            {typeof(TestDriveErrorViewModel), _ => Section.ErrorActivandoTestDrive},
            {typeof(TestDriveProcessingViewModel), _ => Section.ProcesandoActivacionTestDrive},
            {typeof(TestDriveTrialViewModel), _ => Section.ActivaTestDrive},
            {typeof(TestDriveResultViewModel), _ => Section.ResultadosTestDrive},
            {typeof(TestDrivePlanVM), _ => Section.ResultadosTestDrive},
            {typeof(TestDrivePlanViewModel), _ => Section.ResultadosTestDrive},
            {typeof(TestDriveChangePlanViewModel), _ => Section.ResultadosTestDrive},
            {typeof(TestDriveChangePlanOkViewModel), _ => Section.ProcesandoCambioPlanTestDrive},
            {typeof(TestDriveChangePlanDebtViewModel), _ => Section.ErrorDeudaCambioPlanTestDrive},
            {typeof(TestDriveChangePlanErrorViewModel), _ => Section.ErrorGenericoCambioPlanTestDrive},
            {typeof(ImprovePlanVM), _ => Section.ResultadoMejoraTuPlan},
            {typeof(ImprovePlanMainViewModel), _ => Section.ResultadoMejoraTuPlan},
            {typeof(ImprovePlanViewModel), _ => Section.ResultadoMejoraTuPlan},
            {typeof(ImprovePlanChangePlanViewModel), _ => Section.ResultadoMejoraTuPlan},
            {typeof(ImprovePlanChangePlanOkViewModel), _ => Section.ProcesandoCambioPlanMejoraTuPlan},
            {typeof(ImprovePlanChangePlanDebtViewModel), _ => Section.ErrorDeudaCambioPlanMejoraTuPlan},
            {typeof(ImprovePlanChangePlanErrorViewModel), _ => Section.ErrorGenericoCambioPlanMejoraTuPlan}
        };
        /// <summary>
        /// Joins the action's string form and the element with one space; this becomes the event
        /// action for view-model events.
        /// </summary>
        private Func<UIAction, string, string> GetAction = (action, element) => $"{action} {element}";
        /// <summary>
        /// Fixed category for events not tied to a view model.
        /// </summary>
        private readonly string appEventCategory = "App";
        private readonly ITracker tracker;

        /// <summary>
        /// The element is sent unchanged as the action, with no UIAction prefix.
        /// </summary>
        public Task TrackAppEventAsync(string element, string label)
            => this.TryExecute(() => this.tracker.SendEvent(category: this.appEventCategory, action: element, label: label));

        /// <summary>
        /// Category is the section plus plan suffix from GetCategory; this overload sends no label.
        /// </summary>
        public Task TrackEventAsync<T>(T viewModel, UIAction action, string element) where T : BaseViewModel
            => this.TryExecute(() => this.tracker.SendEvent(category: GetCategory(viewModel.GetType()), action: GetAction(action, element)));

        /// <summary>
        /// Same as the overload above, plus a label.
        /// </summary>
        public Task TrackEventAsync<T>(T viewModel, UIAction action, string element, string label) where T : BaseViewModel
            => this.TryExecute(() => this.tracker.SendEvent(category: this.GetCategory(viewModel.GetType()), action: this.GetAction(action, element), label: label));

        /// <summary>
        /// Both exception overloads pass straight through; only the user id refresh and exception
        /// discarding are added.
        /// </summary>
        public Task TrackExceptionAsync(string description, bool isFatal)
            => this.TryExecute(() => this.tracker.SendException(description, isFatal));

        public Task TrackExceptionAsync(Exception exception, bool isFatal)
            => this.TryExecute(() => this.tracker.SendException(exception, isFatal));

        /// <summary>
        /// Timings use the same section-plus-plan category as events.
        /// </summary>
        public Task TrackTimeAsync<T>(TimeSpan time, T viewModel, string variable, string label) where T : BaseViewModel
            => this.TryExecute(() => this.tracker.SendTiming(time, GetCategory(viewModel.GetType()), variable, label));

        /// <summary>
        /// View names carry only the section name, without the plan suffix that categories get.
        /// </summary>
        public Task TrackViewAsync<T>(T viewModel) where T : BaseViewModel
            => this.TryExecute(() => this.tracker.SendView(this.GetSection(viewModel.GetType()).ToString()));

        private string GetCategory(Type viewModel)
        {
            // With a user, the suffix is a space and the converter's text for the plan type,
            // passing null for target type, parameter and culture; without a user it is empty.
            // Example: section Consumo and converter output P give "Consumo P"; no user gives
            // "Consumo".
            var customer = this.CurrentUser != null ? $" {new PlanTypeToStringConverter().Convert(this.CurrentUser.PlanType, null, null, null)}" : string.Empty;

            return $"{this.GetSection(viewModel).ToString()}{customer}";
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an unmapped type; every caller
        /// runs inside TryExecute, where that exception is discarded.
        /// </summary>
        private Section GetSection(Type viewModel)
            => this.viewModelToSection[viewModel].Invoke(this.CurrentUser?.PlanType);

        /// <summary>
        /// The returned task completes normally even when the send throws, so awaiting it never
        /// reports a failure. Concurrent calls share the one tracker and each writes its UserId.
        /// </summary>
        private Task TryExecute(Action onTry)
            => Task.Run(() =>
                                    {
                                        try
                                        {
                                            // Set on every call so the id follows the user at send
                                            // time rather than at construction.
                                            this.tracker.UserId = this.CurrentUser?.MobilePhone;
                                            onTry();
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    });
    }
}
