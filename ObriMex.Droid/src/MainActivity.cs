/*
 * Hosts the Xamarin.Forms app on Android. OnCreate sets the tab and toolbar layouts, starts the
 * popup, Facebook, image, animation and carousel plugins, records screen and package details,
 * registers dependencies, saves a push token that is already valid, and loads App with any push
 * notification read from the launch intent. Later intents arrive through OnNewIntent, which
 * replaces Intent and sets a static flag; OnResume then reads a notification from that intent and
 * passes it to App. Both the launch intent and later intents go through HandleUrl, which hands the
 * link host and query parameters to the app links service.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using FFImageLoading.Forms.Platform;
using Lottie.Forms.Droid;
using ObriMex.Models;
using ObriMex.Droid.Utils;
using ObriMex.Services;
using Plugin.FacebookClient;
using Rg.Plugins.Popup;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.Droid
{
    /// <summary>
    /// With SingleTask, a running instance gets later links through OnNewIntent instead of a new
    /// activity being created. The filter matches view links that use either of the two schemes
    /// from string resources, with any host.
    /// </summary>
    [Activity(Icon = "@drawable/icon", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MainTheme", MainLauncher = false)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
        Categories = new[] { Android.Content.Intent.ActionView, Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
        DataSchemes = new[] { "@string/fb_login_protocol_scheme", "@string/app_protocol_scheme" }, DataHost = "*")]

    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        // Set in AttachBaseContext, which Android calls before OnCreate, so it is filled before
        // any other member runs.
        public static float DeviceFontScale { get; set; }

        // Static, so it is shared across activity instances: OnNewIntent sets it and OnResume
        // clears it once the new intent has been handled.
        private static bool newIntent;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            PushNotification pushNotificationParameter = PushNotificationHelper.TryGetPushNotification(Intent);
            // The launch notification goes straight to App below, so a stale true left by an
            // earlier instance is cleared so that OnResume does not handle the notification again.
            newIntent = false;

            Popup.Init(this, savedInstanceState);

            FacebookClientManager.Initialize(this);

            CachedImageRenderer.Init(true);
            Forms.Init(this, savedInstanceState);
            AnimationViewRenderer.Init();
            CarouselView.FormsPlugin.Android.CarouselViewRenderer.Init();

            SetDeviceInfo();

            AndroidDependencyContainer.RegisterDependencies();

            // A token that Firebase handed out before the dependencies existed is saved now.
            var pushNotifications = DependencyContainer.Resolve<IPushNotifications>();
            if (pushNotifications.IsValidToken())
                DependencyContainer.Resolve<Managers.IPushNotificationsTokenManager>().SaveAndRegisterToken(pushNotifications.GetToken());

            // App must be built after Forms.Init, the plugin renderers and dependency
            // registration; SetDeviceInfo fills the static screen and app details before the
            // dependencies that read them are built.
            LoadApplication(new App(pushNotificationParameter));

            Window.SetSoftInputMode(SoftInput.AdjustResize);

            HandleUrl();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Sends the Facebook login result to the plugin so that its pending login can
            // complete.
            FacebookClientManager.OnActivityResult(requestCode, resultCode, data);
        }

        public override void OnBackPressed()
        {
            // Lets an open popup take the back press first; the base handling is passed as the
            // fallback.
            Popup.SendBackPressed(() =>
            {
                base.OnBackPressed();
            });
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (newIntent)
            {
                PushNotification pushNotificationParameter = PushNotificationHelper.TryGetPushNotification(Intent);

                if (pushNotificationParameter != null)
                {
                    // Not awaited, so OnResume returns before the notification has been handled.
                    Task.Run(async () => await App.HandlePushNotification(true, pushNotificationParameter));
                }

                newIntent = false;
            }
        }

        protected override void OnNewIntent(Android.Content.Intent intent)
        {
            base.OnNewIntent(intent);
            // Replaces Intent so that OnResume and HandleUrl read the new intent rather than the
            // launch intent.
            Intent = intent;
            newIntent = true;

            HandleUrl();
        }

        private void SetDeviceInfo()
        {
            // Dividing pixels by density gives density-independent units, truncated to an int; for
            // example, 1080 px at density 2.625 gives 411.
            App.ScreenHeight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
            App.ScreenWidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);

            Context context = Android.App.Application.Context.ApplicationContext;

            int stringId = context.ApplicationInfo.LabelRes;
            // A LabelRes of 0 means the label is not a string resource, so the plain label is used
            // instead.
            string appName = stringId == 0 ? context.ApplicationInfo.NonLocalizedLabel.ToString() : context.GetString(stringId);
            string packageName = context.PackageName;

            App.AppId = packageName;
            App.Name = appName;
            App.Version = context.PackageManager.GetPackageInfo(packageName, 0).VersionName;
        }

        protected override void AttachBaseContext(Context newBase)
        {
            DeviceFontScale = Android.App.Application.Context.Resources.Configuration.FontScale;

            Utils.ContextWrapper contextWithUpdatedFontScale = Utils.ContextWrapper.Wrap(newBase);

            base.AttachBaseContext(contextWithUpdatedFontScale);
        }

        private void HandleUrl()
        {
            if (Intent != null && Intent.DataString != null && Intent.Data != null)
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();

                if (Intent.Data.QueryParameterNames != null)
                {
                    Intent.Data.QueryParameterNames.ForEach(queryItem => {
                        // QueryParameterNames lists each name once, so Add never meets a duplicate
                        // key; for a repeated name, GetQueryParameter returns its first value.
                        parameters.Add(queryItem, Intent.Data.GetQueryParameter(queryItem));
                    });
                }

                IAppLinksService appLinksService = DependencyContainer.Resolve<IAppLinksService>();
                // The host part of the link chooses the target. Nothing happens if no service
                // resolves, and the navigation is not awaited.
                appLinksService?.NavigateAsync(Intent.Data.Host, parameters);
            }
        }
    }
}
