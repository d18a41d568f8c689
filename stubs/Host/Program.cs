// Stands in for the Android head (ObriMex.Droid/src/MainActivity.cs, AndroidDependencyContainer.cs):
// starts the shared app as MainActivity.OnCreate does, hands it push notifications and app links
// as MainActivity does, and sends it the Android lifecycle. Screen and touch are in Screen.cs.
//
//   dotnet run --project stubs/Host [-- --push '<PushNotification JSON>' --link 'scheme://host?k=v']
//   OBRIMEX_HOME=<folder> keeps the app's database and preferences there (default: ~/Documents).
//   Typed lines (an empty one just shows the screen again): tap N, type N text, swipe N [back], back, done,
//   web URL, alert yes|no|N, push JSON, link URL, resume, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ObriMex.Droid.Utils;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Repositories;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.Host
{
    public static class Program
    {
        private static App app;

        public static int Main(string[] args)
        {
            string push = null, link = null;
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--push" && i + 1 < args.Length) push = args[++i];
                else if (args[i] == "--link" && i + 1 < args.Length) link = args[++i];
                else { Console.Error.WriteLine("usage: Host [--push JSON] [--link URL]"); return 2; }
            }

            Start(push, link);
            Screen.Settle();
            Screen.Print();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.StartsWith("#")) continue;
                if (line == "quit") break;
                if (line.Length > 0) Run(line);
                Screen.Settle();
                Screen.Print();
            }
            Exit(0);
            return 0;
        }

        /// <summary>MainActivity.OnCreate then OnStart, on the calling thread, which becomes the UI thread.</summary>
        public static App Start(string push = null, string link = null)
        {
            // The app keeps its database and preferences in the Personal folder (on Linux the XDG documents
            // folder, ~/Documents); OBRIMEX_HOME points it elsewhere. It exists on a phone, so it is made here.
            var home = Environment.GetEnvironmentVariable("OBRIMEX_HOME");
            if (!string.IsNullOrEmpty(home)) Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Path.GetFullPath(home));
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));

            // OnCreate: the intent's push payload is read first; then Forms.Init, the dependencies, the
            // device details (filled before anything reads them) and LoadApplication(new App(push)); HandleUrl.
            var pushNotification = push == null ? null : JsonConvert.DeserializeObject<PushNotification>(push);
            MainThread.Install();
            FormsPlatform.Init();
            Screen.Init();
            SetDeviceInfo();
            RegisterDependencies();
            TokenRefreshed();
            app = new App(pushNotification);
            if (link != null) HandleUrl(link);

            // Activity OnStart after a create: Forms sends the app its start.
            app.SendStart();
            return app;
        }

        public static void Exit(int code)
        {
            Console.Out.Flush();
            Environment.Exit(code);
        }

        /// <summary>One typed line: the Android lifecycle and intents here, touches in Screen.</summary>
        public static void Run(string line)
        {
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "resume":
                    // OnPause/OnStop send the app to sleep; OnRestart/OnStart/OnResume bring it back.
                    app.SendSleep();
                    MainThread.Pump();
                    app.SendResume();
                    break;
                case "push":
                    // A tapped notification: OnNewIntent with the payload as the intent extra, then OnResume.
                    PushNotification notification;
                    try { notification = JsonConvert.DeserializeObject<PushNotification>(rest); }
                    catch (Exception e) { Console.WriteLine("! not a push payload: " + e.Message); return; }
                    if (notification != null)
                        Task.Run(async () => await App.HandlePushNotification(true, notification));
                    break;
                case "link":
                    // An app link: OnNewIntent with the address as the intent data.
                    HandleUrl(rest);
                    break;
                default:
                    Screen.Command(verb, rest);
                    break;
            }
        }

        /// <summary>SetDeviceInfo: screen size in dp and the package details.</summary>
        private static void SetDeviceInfo()
        {
            App.ScreenHeight = HostDeviceInfo.Height;
            App.ScreenWidth = HostDeviceInfo.Width;
            App.AppId = "com.cybeno.obrimex";
            App.Name = "ObriMex";
            App.Version = Environment.GetEnvironmentVariable("OBRIMEX_VERSION") ?? "1.0.0";
        }

        /// <summary>AndroidDependencyContainer.RegisterDependencies, plus the push token source, then Initialize.</summary>
        private static void RegisterDependencies()
        {
            DependencyContainer.RegisterConstant<IDatabaseConnection>(new SQLiteClient());
            DependencyContainer.RegisterConstant<IFileStorage>(new FileStorage());
            DependencyContainer.RegisterConstant<IDeviceInfo>(new DeviceInfo());
            DependencyContainer.RegisterConstant<IStatusBar>(new StatusBar());
            DependencyContainer.RegisterConstant<IApplicationService>(new ApplicationService());
            DependencyContainer.RegisterConstant<IPushNotifications>(new PushNotifications());
            DependencyContainer.Initialize();
        }

        /// <summary>FirebaseRegistrationService.OnTokenRefresh: the device token reaches the app once it can take it.</summary>
        private static void TokenRefreshed()
        {
            var token = DependencyContainer.Resolve<IPushNotifications>().GetToken();
            DependencyContainer.Resolve<IPushNotificationsTokenManager>()?.SaveAndRegisterToken(token);
        }

        /// <summary>HandleUrl: the link's host and query go to the app-links service, not awaited.</summary>
        private static void HandleUrl(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                Console.WriteLine("! not a link: " + url);
                return;
            }
            var parameters = new Dictionary<string, string>();
            foreach (var pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.Split('=', 2);
                // Like Uri.getQueryParameter: decoded, '+' as a space, the first value of a repeated name.
                parameters.TryAdd(Uri.UnescapeDataString(kv[0].Replace('+', ' ')), kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "");
            }
            DependencyContainer.Resolve<IAppLinksService>()?.NavigateAsync(uri.Host, parameters);
        }
    }
}
