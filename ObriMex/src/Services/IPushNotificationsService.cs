/*
 * Declares adding or updating a push token for a mobile phone number, along with app version and
 * platform strings.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public interface IPushNotificationsService
    {
        Task AddOrUpdateToken(string mobilePhone, string pushNotificationsToken, string version, string platform);
    }
}
