/*
 * Application lifecycle operations: initialize with an optional push notification, close, and
 * handle start, resume and sleep.
 */
using ObriMex.Models;

namespace ObriMex.Managers
{
    public interface IApplicationManager
    {
        void InitializeApplication(PushNotification pushNotification = null);
        void CloseApplication();
        void OnApplicationStart();
        void OnApplicationResume();
        void OnApplicationSleep();
    }
}
