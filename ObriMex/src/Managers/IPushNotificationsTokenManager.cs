/*
 * Stores a push token in preferences, reads it back, and registers it for a mobile number.
 */
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IPushNotificationsTokenManager
    {
        void SaveAndRegisterToken(string token);
        string GetTokenInPreferences();
        Task RegisterToken(string mobilePhone);
    }
}
