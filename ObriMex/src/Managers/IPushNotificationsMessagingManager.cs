/*
 * Handles an incoming push notification, and is told whether the user opened it by touching it.
 */
using ObriMex.Models;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IPushNotificationsMessagingManager
    {
        Task HandlePushNotification(bool notificationOpenedByTouch, PushNotification pushNotification);
    }
}
