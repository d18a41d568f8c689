/*
 * Android implementation of IDeviceInfo. It reports the platform, device model, power-saving state
 * and font scale, and it checks for or opens other apps by package name. Both Task-returning
 * methods do their work synchronously and wrap the result with Task.FromResult.
 */
using Android.App;
using Android.Content;
using Android.OS;
using ObriMex.Utils;
using System.Threading.Tasks;

namespace ObriMex.Droid.Utils
{
    public class DeviceInfo : IDeviceInfo
    {
        public bool IsAndroid => true;

        public string Model => Build.Model;

        public bool IsPowerSaveMode
        {
            get 
            {
                // PowerManager.IsPowerSaveMode exists from API 21. Older devices, or a missing
                // power service, report false.
                if ((int)Build.VERSION.SdkInt >= 21)
                {
                    var pwManager = Application.Context.GetSystemService(Context.PowerService) as PowerManager;
                    if (pwManager == null || !pwManager.IsPowerSaveMode)
                    {
                        return false;
                    }
                    else
                    {
                        return pwManager.IsPowerSaveMode;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A scale of 1.15 gives true; exactly 1.0 gives false.
        /// </summary>
        public bool HasBigFontSizeSet => MainActivity.DeviceFontScale > 1.0f;

        /// <summary>
        /// ToString uses the current culture, so 1.15 may come out as "1,15".
        /// </summary>
        public string FontSize => MainActivity.DeviceFontScale.ToString();

        /// <summary>
        /// Does not launch anything; it returns true only if the package is installed, and a
        /// NameNotFoundException means false.
        /// </summary>
        public Task<bool> TryLaunchApp(string packageName)
        {
            var context = Application.Context;
            var launchApp = false;
            try
            {
                context.PackageManager.GetPackageInfo(packageName, Android.Content.PM.PackageInfoFlags.Activities);
                launchApp = true;
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException)
            {
                launchApp = false;
            }

            return Task.FromResult(launchApp);
        }

        /// <summary>
        /// Only ActivityNotFoundException is turned into false; any other exception from the lookup
        /// or StartActivity propagates to the caller.
        /// </summary>
        public Task<bool> LaunchAppAsync(string packageName)
        {
            var context = Application.Context;
            var launchApp = false;
            try
            {
                var intentApp = context.PackageManager.GetLaunchIntentForPackage(packageName);
                context.StartActivity(intentApp);
                launchApp = true;
            }
            catch(ActivityNotFoundException)
            {
                launchApp = false;
            }
            
            return Task.FromResult(launchApp);
        }
    }
}
