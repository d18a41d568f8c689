/*
 * Handles the app's lifecycle events. At start it launches App Center. At initialization it
 * restores the stored session, sets up navigation and then handles any push notification that
 * opened the app. On resume it reruns the authentication manager's session checks. Initialization
 * blocks the caller until the async steps finish, so whatever runs after it can rely on both
 * managers being set up.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;

namespace ObriMex.Managers
{
    public class ApplicationManager : IApplicationManager
    {
        private IAuthenticationManager authenticationManager;
        private IPushNotificationsMessagingManager pushNotificationsMessagingManager;
        private INavigationService navigationService;
        private IApplicationService applicationService;

        public ApplicationManager(IAuthenticationManager authenticationManager, IPushNotificationsMessagingManager pushNotificationsMessagingManager, INavigationService navigationService, IApplicationService applicationService)
        {
            this.authenticationManager = authenticationManager;
            this.navigationService = navigationService;
            this.pushNotificationsMessagingManager = pushNotificationsMessagingManager;
            this.applicationService = applicationService;
        }

        public void InitializeApplication(PushNotification pushNotification = null)
        {
            // The async steps run on the thread pool and the caller blocks on them, so
            // InitializeApplication returns only after navigation has been initialized.
            Task.Run(async () =>
            {
                try
                {
                    // Any exception from restoring the session is swallowed, and the finally block
                    // still initializes navigation, so a failed restore does not stop startup.
                    await authenticationManager.InitializeAsync();
                }
                catch (Exception)
                {
                }
                finally

                {
                    await navigationService.InitializeAsync();

                    // The push notification is handled last, only once navigation has been
                    // initialized.
                    if (pushNotification != null)
                    {
                        await pushNotificationsMessagingManager.HandlePushNotification(true, pushNotification);
                    }
                }
            }).GetAwaiter().GetResult();

            TrackFontSizeSet();
        }

        private void TrackFontSizeSet()
        {
            var deviceInfo = DependencyContainer.Resolve<Utils.IDeviceInfo>();
            // An analytics event carrying the font size is recorded only when the device reports a
            // large font setting; the tracking call is not awaited.
            if (deviceInfo.HasBigFontSizeSet)
            {
                var analyticsService = DependencyContainer.Resolve<IAnalyticsService>();
                analyticsService.TrackAppEventAsync("Fuente grande", deviceInfo.FontSize);
            }
        }

        public void CloseApplication()
        {
            applicationService.CloseApplication();
        }

        public void OnApplicationStart()
        {
            var settings = DependencyContainer.Resolve<Utils.ISettings>();

            // App Center is started with the iOS and Android keys read from settings, with its
            // Analytics and Crashes services turned on.
            Microsoft.AppCenter.AppCenter.Start($"ios={settings.AppCenter.iOS}; android={settings.AppCenter.Android}", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));
        }

        public void OnApplicationResume()
        {
            // This call is not awaited, so resume returns at once while the session checks and the
            // user save keep running.
            authenticationManager.StartOrResumeSessionAsync();
        }

        public void OnApplicationSleep()
        {
        }
    }
}
