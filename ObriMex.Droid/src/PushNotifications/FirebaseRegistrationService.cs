/*
 * When Firebase refreshes the device token, resolves the token manager from DependencyContainer
 * afresh and passes the new token to SaveAndRegisterToken, skipping that call when Resolve returns
 * null. The log line records only that a token arrived, not its value.
 */
using Android.App;
using Android.Util;
using Firebase.Iid;
using ObriMex.Managers;
using Xamarin.Forms;

namespace ObriMex.Droid.PushNotifications
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class FirebaseRegistrationService : FirebaseInstanceIdService
    {
        private const string TAG = "FirebaseRegistrationService";
        IPushNotificationsTokenManager pushNotificationsTokenManager;

        public override void OnTokenRefresh()
        {
            pushNotificationsTokenManager = DependencyContainer.Resolve<IPushNotificationsTokenManager>();
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token received");
            if(pushNotificationsTokenManager != null)
            {
                pushNotificationsTokenManager.SaveAndRegisterToken(refreshedToken);
            }
        }

    }
}
