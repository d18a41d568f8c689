namespace ObriMex.Utils
{
    /// <summary>
    /// The chain runs Release, then Staging, then QA, then DEV. Anything not overridden here comes
    /// from the nearest ancestor, so QA's Host override is replaced but Staging's AppCenter secrets
    /// carry through to Release.
    /// </summary>
    public class AppSettings_Release : AppSettings_Staging, ISettings
    {
        /// <summary>
        /// The one place that reads the environment: OBRIMEX_SERVER (e.g. http://127.0.0.1:5080, the
        /// stand-in backend in stubs/Server) replaces scheme, host and port of every endpoint, both
        /// the BaseUrl ones and {Host}/obrimex.config.json; OBRIMEX_TOKEN_KEY (Base64) replaces the
        /// placeholder token key. Unset or blank, nothing changes.
        /// </summary>
        private static string Env(string name) =>
            string.IsNullOrWhiteSpace(System.Environment.GetEnvironmentVariable(name)) ? null : System.Environment.GetEnvironmentVariable(name).Trim();

        public override string Host => Env("OBRIMEX_SERVER")?.TrimEnd('/') ?? "https://services.telco.example";

        public override string BaseUrl => Env("OBRIMEX_SERVER")?.TrimEnd('/') ?? base.BaseUrl;

        public override AuthorizationData Authorization => new AuthorizationData
        {
            HttpHeaderKey = "Authentication-Token",
            TokenKey = Env("OBRIMEX_TOKEN_KEY") ?? "YOUR_RELEASE_TOKEN_KEY"
        };

        /// <summary>
        /// Starts from the inherited values and changes only TrackingId, so AppId and AppName
        /// follow the base. Changing base.Analytics here does not affect other callers because the
        /// base builds a new object on each read.
        /// </summary>
        public override AnalyticsData Analytics
        {
            get
            {
                var analytics = base.Analytics;
                analytics.TrackingId = "YOUR_RELEASE_TRACKING_ID";
                return analytics;
            }
        }

        /// <summary>
        /// Replaces QA's wrappers, so recharge and bill wrappers are empty again in Release and
        /// GetCompleteUrl returns an empty string for them.
        /// </summary>
        public override WebWrapper WebWrappers => new WebWrapper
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

        public override GeopayData Geopay => new GeopayData
        {
            FingerprintUrl = "https://h.online-metrix.net/fp"
        };

        public override ChangePlanData ChangePlan => new ChangePlanData
        {
            TermsAndConditionsUrl = "https://portal.telco.example/Portals/_default/App/Planes/terminos_y_condiciones.pdf",
            BannersUrl = "https://portal.telco.example/Portals/_default/App/Planes/"
        };
    }
}
