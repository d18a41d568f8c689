/*
 * Hosts the Xamarin.Forms application, passing startup, the start, sleep and resume lifecycle
 * events and any launch push notification to an application manager resolved from
 * DependencyContainer. Later push notifications go to a separate messaging manager. Static
 * properties hold process-wide state such as the current user, screen size and platform.
 */
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.ViewModels;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex
{
    public partial class App : Application
    {
        private static IApplicationManager applicationManager;
        private static IPushNotificationsMessagingManager pushNotificationMessagingManager;
        public static User CurrentUser { get; set; }
        public static int ScreenHeight { get; set; }
        public static int ScreenWidth { get; set; }
        public static string AppId { get; set; }
        public static string Name { get; set; }
        public static string Version { get; set; }
        public static string OS { get; set; }

        public App(PushNotification pushNotification = null)
        {
            // Set before component and manager initialization so code run during startup can read
            // the platform.
            OS = Device.RuntimePlatform;
            InitializeComponent();

            applicationManager = DependencyContainer.Resolve<IApplicationManager>();
            applicationManager.InitializeApplication(pushNotification);
        }

        public static async Task HandlePushNotification(bool openedByTouchNotification, PushNotification pushNotification)
        {
            // Resolved lazily on the first call and cached, so this static method does not depend
            // on the App constructor having run.
            pushNotificationMessagingManager = pushNotificationMessagingManager ?? DependencyContainer.Resolve<IPushNotificationsMessagingManager>();
            await pushNotificationMessagingManager.HandlePushNotification(openedByTouchNotification, pushNotification);
        }

        protected override void OnStart()
        {
            applicationManager.OnApplicationStart();
        }

        protected override void OnSleep()
        {
            applicationManager.OnApplicationSleep();
        }

        protected override void OnResume()
        {
            applicationManager.OnApplicationResume();
        }
    }
}
