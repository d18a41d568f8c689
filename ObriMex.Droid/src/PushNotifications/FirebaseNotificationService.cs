/*
 * Firebase messaging service that handles each incoming message the helper can turn into a
 * PushNotification. It posts a local notification and passes the notification to
 * App.HandlePushNotification on a thread-pool task. Tapping the notification opens SplashActivity
 * with the notification serialised as JSON in an extra, which SplashActivity forwards to
 * MainActivity.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Util;
using Android.Widget;
using Firebase.Messaging;
using ObriMex.Droid.Utils;
using ObriMex.Models;
using ObriMex.Utils;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.Droid.PushNotifications
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseNotificationService : FirebaseMessagingService
    {
        const string TAG = "FirebaseNotificationService";

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);

            // Messages that yield null are ignored.
            PushNotification pushNotification = PushNotificationHelper.TryGetPushNotification(message);

            if (pushNotification != null)
            {
                ShowNotification(pushNotification);

                // The task is not awaited, so this method returns while the app-level handling
                // continues in the background.
                Task.Run(async () =>
                {
                    await App.HandlePushNotification(false, pushNotification);
                });
            }

        }

        public void ShowNotification(PushNotification pushNotification)
        {
            Intent intent = new Intent(this, typeof(SplashActivity));
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            string jsonString = JsonConvert.SerializeObject(pushNotification);
            intent.PutExtra(PushNotificationDataHelper.Flag, jsonString);

            // The notification Id is the request code, so each Id gets its own pending intent, and
            // UpdateCurrent replaces the extras when an Id is reused.
            PendingIntent pendingIntent = PendingIntent.GetActivity(this,
            pushNotification.Id, intent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);

            var notificationBuilder = new Android.Support.V4.App.NotificationCompat.Builder(this)
                   .SetSmallIcon(Resource.Drawable.icono)  
                   .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                   .SetContentText(pushNotification.Body)
                   .SetContentTitle(pushNotification.Title)
                   .SetNumber(pushNotification.Badge)
                   .SetContentIntent(pendingIntent)
                   .SetAutoCancel(true);

            var notificationManager = NotificationManager.FromContext(this);
            // Posting with the same Id replaces an earlier notification that has that Id.
            notificationManager.Notify(pushNotification.Id, notificationBuilder.Build());
        }

    }
}
