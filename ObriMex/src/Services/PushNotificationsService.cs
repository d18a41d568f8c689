/*
 * Registers a device's push token for a phone number by posting the token, platform and app
 * version to a URL built from the settings template.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using Xamarin.Forms;

namespace ObriMex.Services
{
    public class PushNotificationsService : IPushNotificationsService
    {
        private readonly IRestClient restClient;
        private readonly Utils.ISettings settings;

        public PushNotificationsService(IRestClient restClient, Utils.ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task AddOrUpdateToken(string mobilePhone, string pushNotificationToken, string version, string platform)
        {
            string url = settings.Urls.RegisterPushNotificationToken.Replace("*PhoneNumber*", mobilePhone);
            // Reuses the LoginParams model as the request body; the string reply is discarded.
            var body = new LoginParams
            {
                DeviceToken = pushNotificationToken,
                OS = platform,
                Version = version
            };
            await restClient.PostAsync<LoginParams, string>(url, body);
        }
    }
}
