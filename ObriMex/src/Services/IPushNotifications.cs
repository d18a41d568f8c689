/*
 * Declares synchronous access to a push notification token string and a boolean check of its
 * validity.
 */
namespace ObriMex.Services
{
    public interface IPushNotifications
    {
        string GetToken();
        bool IsValidToken();
    }
}
