/*
 * Supplies per-environment app configuration as a chain of classes: AppSettings_DEV defines every
 * value through virtual properties, and AppSettings_QA, AppSettings_Staging and
 * AppSettings_Release each derive from the previous class and override only what differs. Every
 * property builds a new object on each read, so a caller can change what it receives without
 * affecting later reads. Endpoint strings are composed from Host and Port through BaseUrl at read
 * time, so a subclass that overrides Host redirects every endpoint without touching Urls. The
 * classes after AppSettings_DEV are plain holders; Wrapper alone has logic, filling a URL template
 * with a phone number and a token.
 */
using System;
namespace ObriMex.Utils
{
    /// <summary>
    /// Root of the settings chain; every value a subclass does not override comes from here.
    /// </summary>
    public class AppSettings_DEV : ISettings
    {
        /// <summary>
        /// Header name plus token key; AppSettings_Release keeps the header name and takes the key
        /// from OBRIMEX_TOKEN_KEY when that variable is set.
        /// </summary>
        public virtual AuthorizationData Authorization => new AuthorizationData
        {
            HttpHeaderKey = "Authentication-Token",
            TokenKey = "YOUR_DEV_TOKEN_KEY"
        };

        /// <summary>
        /// Only a file name with no directory part, so where the database lives is up to the code
        /// that opens it.
        /// </summary>
        public virtual DatabaseData Database => new DatabaseData
        {
            FileName = "obrimex_db.db3"
        };

        public virtual AppCenterData AppCenter => new AppCenterData
        {
            Android = "YOUR_DEV_ANDROID_APPCENTER_SECRET",
            iOS = "YOUR_DEV_IOS_APPCENTER_SECRET"
        };

        /// <summary>
        /// AppSettings_Release starts from this object and changes only TrackingId, which leaves
        /// this class unaffected because each read returns a new instance.
        /// </summary>
        public virtual AnalyticsData Analytics => new AnalyticsData
        {
            TrackingId = "YOUR_DEV_TRACKING_ID",
            AppId = "Mi Cybeno",
            AppName = "Mi Cybeno"
        };

        public virtual EndpointsData Urls => new EndpointsData
        {
            InitLogin = $"{BaseUrl}/Login/Lineas/*PhoneNumber*",
            Login = $"{BaseUrl}/Login/Lineas/*PhoneNumber*/Codigos/*Code*/Validacion",

            GetPlanType = $"{BaseUrl}/Lineas/*PhoneNumber*/Tipo",

            NetworkLogin = $"{BaseUrl}/Lineas/NetworkLogin",
            GetBalance = $"{BaseUrl}/Lineas/*PhoneNumber*/ResumenSaldo",
            GetBalanceDetails = $"{BaseUrl}/Lineas/*PhoneNumber*/SaldoV2",
            GetConsumption = $"{BaseUrl}/Lineas/*PhoneNumber*/ResumenConsumos",

            GetPrepaidRechargeOptions = $"{BaseUrl}/Paquetes/Lineas/*PhoneNumber*/RecargaSOS",
            GetPostpaidRechargeOptions = $"{BaseUrl}/Paquetes/Lineas/*PhoneNumber*/ExtensionCredito",
            Recharge = $"{BaseUrl}/Paquetes/Lineas/*PhoneNumber*",

            GetTestDriveStatus = $"{BaseUrl}/TestDrive/Lineas/*PhoneNumber*/Activacion",
            ActivateTestDrive = $"{BaseUrl}/TestDrive/Activar",
            GetTestDriveData = $"{BaseUrl}/TestDrive/Lineas/*PhoneNumber*/Consumo",
            GetTestDriveResult = $"{BaseUrl}/TestDrive/Lineas/*PhoneNumber*/PlanesSugeridos",

            ChangePlan = $"{BaseUrl}/TestDrive/CambioPlan/Lineas/*PhoneNumber*/Plan/*PlanCode*",

            Banners = $"{BaseUrl}/Lineas/*PhoneNumber*/Banners",

            GetBillData = $"{BaseUrl}/Lineas/*PhoneNumber*/Facturas/Ultima",
            GetBillPDF = $"{BaseUrl}/Lineas/*PhoneNumber*/Facturas/Descargar",

            GetHasDebit = $"{BaseUrl}/Lineas/*PhoneNumber*/Debito",

            //Packages
            GetPackages = $"{BaseUrl}/Paquetes/Lineas/*PhoneNumber*/Categorias/PAQUETEAPP/Detalles",
            GetPackage = $"{BaseUrl}/Paquetes/Lineas/*PhoneNumber*/Paquete/*PackageCode*",
            BuyPackage = $"{BaseUrl}/Paquetes/Lineas/*PhoneNumber*",
            GetActivePackages = $"{BaseUrl}/Paquetes/Lineas/*PhoneNumber*/Activos",
            BuySubscriptionPackage = $"{BaseUrl}/Paquetes/Recurrentes/Lineas/*PhoneNumber*",

            SendMail = $"{BaseUrl}/Notificaciones/Correo",
            GetDynamicSettings = $"{Host}/obrimex.config.json",

            RequiresAccountValidation = $"{BaseUrl}/Lineas/*PhoneNumber*/RequiereNumeroCliente",
            ValidateAccountNumber = $"{BaseUrl}/Lineas/*PhoneNumber*/Cliente/EsValidoNumeroCliente/*AccountNumber*",

            GetRechargeConfig = $"{BaseUrl}/Recargas/Linea/*PhoneNumber*/Configuracion",
            GetRechargeInfo = $"{BaseUrl}/Recargas/Linea/*PhoneNumber*/ConsultaTarjetas",
            ConfirmRecharge = $"{BaseUrl}/Recargas/Linea/*PhoneNumber*/Confirmar",
            RechargeDeleteCreditCard = $"{BaseUrl}/Recargas/Linea/*PhoneNumber*/BajaTarjeta",

            ImprovePlanGetPlans = $"{BaseUrl}/MejoraTuPlan/Lineas/*PhoneNumber*/PlanesSugeridos",
            ImprovePlanChangePlan = $"{BaseUrl}/MejoraTuPlan/CambioPlan/Lineas/*PhoneNumber*/Plan/*PlanCode*",

            RegisterPushNotificationToken = $"{BaseUrl}/Lineas/*PhoneNumber*/RegistrarInfoPush",

            GetBillPaymentConfig = $"{BaseUrl}/PagosFactura/Linea/*PhoneNumber*/Configuracion",
            GetBillPaymentInfo = $"{BaseUrl}/PagosFactura/Linea/*PhoneNumber*/ConsultaTarjetas",
            ConfirmBillPayment = $"{BaseUrl}/PagosFactura/Linea/*PhoneNumber*/Confirmar",
            BillPaymentDeleteCreditCard = $"{BaseUrl}/PagosFactura/Linea/*PhoneNumber*/BajaTarjeta"
        };

        /// <summary>
        /// Plain integers with no lookup table; callers compare raw codes against these properties.
        /// </summary>
        public virtual EndpointsErrors ErrorCodes => new EndpointsErrors
        {
            ChangePlanHasDebt = 1001,
            ChangePlanInProgress = 1002,
            ChangePlanCompleted = 1003,
            ChangePlanIdealPlan = 1004,
            ChangePlanNoSuggestions = 1003
        };

        /// <summary>
        /// Every URL property depends on Host, either directly or through BaseUrl. QA and Staging
        /// override only Host to move the whole endpoint set.
        /// </summary>
        public virtual string Host => "https://uat.telco.example";
        public virtual string Port => "12110";
        /// <summary>
        /// Built on each read from the virtual Host and Port, so an override of either is picked
        /// up. For example, with QA's Host it becomes the QA host followed by :12110.
        /// </summary>
        public virtual string BaseUrl => $"{Host}:{Port}";

        /// <summary>
        /// Both flags are false here, and no class in the chain overrides this property.
        /// </summary>
        public virtual EnvironmentData Environment => new EnvironmentData
        {
            UseFakes = false,
            EnableGorilla = false
        };

        /// <summary>
        /// Only the chat template is filled in at this level; the recharge and bill templates are
        /// empty, so GetCompleteUrl returns string.Empty for them. The chat template contains only
        /// {0}, so any token passed when formatting it is dropped.
        /// </summary>
        public virtual WebWrapper WebWrappers => new WebWrapper
        {
            ChatWrapper = new Wrapper
            {
                Url = "http://support.telco.example/WebAPI812/SimpleSamples812/ChatMobileFF%20(dev)/HtmlChatFrameSet.jsp?numero={0}&nombre=Movil&apellido=APP",
            },
            RechargeWrapper = new Wrapper
            {
                Url = "",
            },
            BillWrapper = new Wrapper
            {
                Url = "",
            }
        };

        /// <summary>
        /// MailTo is an array, so several recipients can be listed. UserVisits and ShowPopupDelay
        /// are unsigned, so they cannot hold negative values.
        /// </summary>
        public virtual ReviewsData Reviews => new ReviewsData
        {
            MailTo = new string[] { "appfeedback@telco.example" },
            Subject = "Review In App",
            UserVisits = 3u,
            ShowPopupDelay = 3000u,
        };

        /// <summary>
        /// iOSReviews is the same store link as iOS with a write-review action query appended.
        /// </summary>
        public virtual StoreData Stores => new StoreData
        {
            Android = "https://play.google.com/store/apps/details?id=com.cybeno.obrimex&hl=es",
            iOS = "itms-apps://itunes.apple.com/app/id785193700",
            iOSReviews = "itms-apps://itunes.apple.com/app/id785193700?action=write-review"
        };

        /// <summary>
        /// Empty here and in QA; only AppSettings_Release supplies a fingerprint URL.
        /// </summary>
        public virtual GeopayData Geopay => new GeopayData
        {
            FingerprintUrl = string.Empty
        };

        /// <summary>
        /// Both addresses are written out literally rather than built from Host, so overriding Host
        /// does not move them; AppSettings_Release overrides this whole property instead.
        /// </summary>
        public virtual ChangePlanData ChangePlan => new ChangePlanData
        {
            TermsAndConditionsUrl = "https://uat.telco.example/Portals/_default/App/Planes/terminos_y_condiciones.pdf",
            BannersUrl = "https://uat.telco.example/Portals/_default/App/Planes/"
        };

        /// <summary>
        /// Steps and StepsLabels line up one to one, with three .json names and three labels for
        /// the stages of the flow. If you add a stage, add an entry to both lists.
        /// </summary>
        public virtual PaymentProcessData Recharge => new PaymentProcessData
        {
            Steps = new[]
            {
                "stepper3_step1.json",
                "stepper3_step1a2.json",
                "stepper3_step2a3.json"
            },
            StepsLabels = new[]
            {
                "Monto",
                "Pago",
                "Resúmen"
            },
            MinimumAmount = 20
        };

        /// <summary>
        /// Same layout as Recharge with a number-entry stage in front, so both lists have four
        /// entries.
        /// </summary>
        public virtual PaymentProcessData RechargeToOther => new PaymentProcessData
        {
            Steps = new[]
            {
                "stepper4_step1.json",
                "stepper4_step1a2.json",
                "stepper4_step2a3.json",
                "stepper4_step3a4.json"
            },
            StepsLabels = new[]
            {
                "Número",
                "Monto",
                "Pago",
                "Resúmen"
            },
            MinimumAmount = 20
        };

        /// <summary>
        /// MinimumAmount is not assigned, so it keeps the int default of 0, unlike Recharge and
        /// RechargeToOther.
        /// </summary>
        public virtual PaymentProcessData BillPayment => new PaymentProcessData
        {
            Steps = new[]
            {
                "stepper3_step1.json",
                "stepper3_step1a2.json",
                "stepper3_step2a3.json"
            },
            StepsLabels = new[]
            {
                "Monto",
                "Pago",
                "Resúmen"
            }
        };

        /// <summary>
        /// Android targets are identified by package name plus store link, iOS targets by URL
        /// scheme plus store link.
        /// </summary>
        public virtual AppLinkData ClubCybeno => new AppLinkData
        {
            AndroidPackageName = "com.cybeno",
            AndroidStore = "https://play.google.com/store/apps/details?id=com.cybeno" ,
            iOSUrlScheme = "club-cybeno://",
            iOSStore = "itms-apps://itunes.apple.com/app/id1439640062"
        };

        /// <summary>
        /// This iOSUrlScheme is the same value as in ClubCybeno.
        /// </summary>
        public virtual AppLinkData CybenoPlay => new AppLinkData
        {
            AndroidPackageName = "uy.cybenovideo",
            AndroidStore = "https://play.google.com/store/apps/details?id=uy.cybenovideo",
            iOSUrlScheme = "club-cybeno://",
            iOSStore = "itms-apps://itunes.apple.com/app/id1058520006"
        };
    }

    /// <summary>
    /// Holds a single TestDrive section; its Enabled flag is the only value it carries.
    /// </summary>
    public class DynamicSettings
    {
        public TestDriveSettings TestDrive { get; set; }
    }

    public class TestDriveSettings
    {
        public bool Enabled { get; set; }
    }

    public class AuthorizationData
    {
        public String HttpHeaderKey { get; set; }
        public String TokenKey { get; set; }
    }

    public class AppCenterData
    {
        public String Android { get; set; }
        public String iOS { get; set; }
    }
    
    public class AnalyticsData
    {
        public string TrackingId { get; set; }
        public string AppId { get; set; }
        public string AppName { get; set; }
    }

    /// <summary>
    /// One string per endpoint; each holds the template assigned in Urls with its asterisk
    /// placeholders still present.
    /// </summary>
    public class EndpointsData
    {
        public string InitLogin { get; set; }
        public string Login { get; set; }
        public string GetPlanType { get; set; }

        public string NetworkLogin { get; set; }
        public string GetBalance { get; set; }
        public string GetBalanceDetails { get; set; }
        public string GetConsumption { get; set; }

        public string GetPrepaidRechargeOptions { get; set; }
        public string GetPostpaidRechargeOptions { get; set; }
        public string Recharge { get; set; }

        public string GetTestDriveStatus { get; set; }
        public string ActivateTestDrive { get; set; }
        public string GetTestDriveData { get; set; }
        public string GetTestDriveResult { get; set; }

        public string ChangePlan { get; set; }

        public string Banners { get; set; }

        public string GetBillData { get; set; }
        public string GetBillPDF { get; set; }

        public string GetHasDebit { get; set; }

        public string GetPackages { get; set; }
        public string GetPackage { get; set; }
        public string BuyPackage { get; set; }
        public string GetActivePackages { get; set; }
        public string BuySubscriptionPackage { get; set; }

        public string SendMail { get; set; }
        public string GetDynamicSettings { get; set; }

        public string RequiresAccountValidation { get; set; }
        public string ValidateAccountNumber { get; set; }

        public string GetRechargeConfig { get; set; }
        public string GetRechargeInfo { get; set; }
        public string ConfirmRecharge { get; set; }
        public string RechargeDeleteCreditCard { get; set; }

        public string ImprovePlanGetPlans { get; set; }
        public string ImprovePlanChangePlan { get; set; }

        public string RegisterPushNotificationToken { get; set; }

        public string GetBillPaymentConfig { get; set; }
        public string GetBillPaymentInfo { get; set; }
        public string ConfirmBillPayment { get; set; }
        public string BillPaymentDeleteCreditCard { get; set; }
    }

    public class EndpointsErrors
    {
        public int ChangePlanHasDebt { get; set; }
        public int ChangePlanInProgress { get; set; }
        public int ChangePlanCompleted { get; set; }
        public int ChangePlanIdealPlan { get; set; }
        public int ChangePlanNoSuggestions { get; set; }
    }

    public class DatabaseData
    {
        public string FileName { get; set; }
    }

    public class EnvironmentData
    {
        public bool UseFakes { get; set; }
        public bool EnableGorilla { get; set; }
    }

    public class WebWrapper
    {
        public Wrapper ChatWrapper { get; set; }
        public Wrapper RechargeWrapper { get; set; }
        public Wrapper BillWrapper { get; set; }
    }

    /// <summary>
    /// Url is a String.Format template in which {0} receives the phone and {1} the token.
    /// </summary>
    public class Wrapper
    {
        public string Url { get; set; }

        /// <summary>
        /// Returns string.Empty for a null, empty or whitespace Url, without formatting it.
        /// Otherwise it formats with phone as {0} and token as {1}. For example, the QA recharge
        /// template with phone 094123456 and token abc gives
        /// …/recarga-online?productCode=094123456&amp;tokenApp=abc. A template that uses {2} or
        /// higher throws FormatException, because only two arguments are passed.
        /// </summary>
        public string GetCompleteUrl(string phone, string token = "")
        {
            if (String.IsNullOrWhiteSpace(Url))
                return string.Empty;
            
            return String.Format(Url, phone, token);
        }
    }

    public class ReviewsData
    {
        public string[] MailTo { get; set; }
        public string Subject { get; set; }
        public uint UserVisits { get; set; }
        public uint ShowPopupDelay { get; set; }
    }

    public class StoreData
    {
        public string Android { get; set; }
        public string iOS { get; set; }
        public string iOSReviews { get; set; }
    }

    public class GeopayData
    {
        public string FingerprintUrl { get; set; }
    }

    public class ChangePlanData
    {
        public string TermsAndConditionsUrl { get; set; }
        public string BannersUrl { get; set; }
    }

    /// <summary>
    /// Both lists are typed as IEnumerable&lt;string&gt;, so the arrays assigned in the settings
    /// are stored as they are.
    /// </summary>
    public class PaymentProcessData
    {
        public System.Collections.Generic.IEnumerable<string> Steps { get; set; }
        public System.Collections.Generic.IEnumerable<string> StepsLabels { get; set; }
        public int MinimumAmount { get; set; }
    }

    public class AppLinkData
    {
        public string AndroidPackageName { get; set; }
        public string AndroidStore { get; set; }

        public string iOSUrlScheme { get; set; }
        public string iOSStore { get; set; }
    }
}
