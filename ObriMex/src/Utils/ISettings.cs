/*
 * Declares read-only configuration grouped into typed sections: authorization, database,
 * analytics, endpoints and error codes, environment, reviews and stores. It also holds settings
 * for each feature's payment process and app links.
 */
namespace ObriMex.Utils
{
    public interface ISettings
    {
        AuthorizationData Authorization { get; }
        DatabaseData Database { get; }
        AppCenterData AppCenter { get; }
        AnalyticsData Analytics { get; }
        string BaseUrl { get; }
        string Host { get; }
        WebWrapper WebWrappers { get; }
        EndpointsData Urls { get; }
        EndpointsErrors ErrorCodes { get; }
        EnvironmentData Environment { get; }
        ReviewsData Reviews { get; }
        StoreData Stores { get; }
        GeopayData Geopay { get; }
        ChangePlanData ChangePlan { get; }
        /// <summary>
        /// Recharge, RechargeToOther and BillPayment share the PaymentProcessData type, with one
        /// property for each process.
        /// </summary>
        PaymentProcessData Recharge { get; }
        PaymentProcessData RechargeToOther { get; }
        PaymentProcessData BillPayment { get; }
        AppLinkData ClubCybeno { get; }
        AppLinkData CybenoPlay { get; }
    }
}
