/*
 * Staging inherits the QA values but uses the UAT host, which also moves BaseUrl, the endpoints
 * and the inherited wrapper templates.
 */
namespace ObriMex.Utils
{
    public class AppSettings_Staging : AppSettings_QA, ISettings
    {
        public override string Host => "https://uat.telco.example";

        public override AppCenterData AppCenter => new AppCenterData
        {
            Android = "YOUR_STAGING_ANDROID_APPCENTER_SECRET",
            iOS = "YOUR_STAGING_IOS_APPCENTER_SECRET"
        };
    }
}
