namespace ObriMex.Utils
{
    /// <summary>
    /// Keys of a push notification's data, and of the intent extra that carries it.
    /// </summary>
    public static class PushNotificationDataHelper
    {
        public const string Flag = "PushNotification";
        public const string Badge = "Badge";
        public const string Title = "Title";
        public const string Body = "Body";
        public const string Message = "Message";
        public const string Item = "Item";
    }
}
