using Firebase.Iid;
using ObriMex.Services;

namespace ObriMex.Droid.PushNotifications
{
    /// <summary>
    /// The device's push token, as Firebase holds it.
    /// </summary>
    public class PushNotifications : IPushNotifications
    {
        public string GetToken() => FirebaseInstanceId.Instance.Token;

        public bool IsValidToken() => !string.IsNullOrWhiteSpace(GetToken());
    }
}
