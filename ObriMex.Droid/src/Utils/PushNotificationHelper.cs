/*
 * Builds a PushNotification from one of two sources: an Android intent whose extra under the flag
 * key holds the whole notification as JSON, or a Firebase remote message whose data map carries
 * the flag plus separate title, body, badge and item entries. Both overloads return null when the
 * flag key is absent.
 */
using Firebase.Messaging;
using ObriMex.Models;
using ObriMex.Utils;
using Newtonsoft.Json;
using System;

namespace ObriMex.Droid.Utils
{
    public class PushNotificationHelper
    {
        public static PushNotification TryGetPushNotification(Android.Content.Intent intent)
        {
            PushNotification pushNotification = null;
            // Returns null unless the intent has extras that hold the flag key.
            if (intent != null && intent.Extras != null)
            {
                if (intent.HasExtra(PushNotificationDataHelper.Flag))
                {
                    var messageBody = intent.GetStringExtra(PushNotificationDataHelper.Flag);
                    pushNotification = JsonConvert.DeserializeObject<PushNotification>(messageBody);
                }
            }

            return pushNotification;
        }

        public static PushNotification TryGetPushNotification(RemoteMessage message)
        {
            PushNotification pushNotification = null;
            if (message.Data != null)
            {
                if (message.Data.ContainsKey(PushNotificationDataHelper.Flag))
                {
                    // These defaults stand when a key is missing, and int.TryParse also leaves
                    // badge at 0 when the value is not a number, e.g. "abc".
                    var badge = 0;
                    var title = "";
                    var body = "";
                    if (message.Data.ContainsKey(PushNotificationDataHelper.Badge))
                    {
                        int.TryParse(message.Data[PushNotificationDataHelper.Badge], out badge);
                    }
                    if (message.Data.ContainsKey(PushNotificationDataHelper.Title))
                    {
                        title = message.Data[PushNotificationDataHelper.Title];
                    }
                    // The body key wins over the message key; if neither is present, body stays
                    // empty.
                    if (message.Data.ContainsKey(PushNotificationDataHelper.Body))
                    {
                        body = message.Data[PushNotificationDataHelper.Body];
                    }
                    else if (message.Data.ContainsKey(PushNotificationDataHelper.Message))
                    {
                        body = message.Data[PushNotificationDataHelper.Message];
                    }
                    // Ticks count 100 ns units, so dividing by 1000 gives 100 µs steps, and the
                    // modulo by int.MaxValue keeps the value within 0..int.MaxValue-1 so the cast
                    // cannot overflow; two messages in the same step get equal ids.
                    pushNotification = new PushNotification
                    {
                        Id = (int)(DateTime.Now.Ticks / 1000 % int.MaxValue),
                        Title = title,
                        Body = body,
                        Badge = badge
                    };
                    // Only the item entry goes into Data; any other keys in the message are not
                    // carried over.
                    if (message.Data.ContainsKey(PushNotificationDataHelper.Item))
                    {
                        pushNotification.Data.Add(PushNotificationDataHelper.Item, message.Data[PushNotificationDataHelper.Item]);
                    }
                }
            }
            return pushNotification;
        }
    }
}
