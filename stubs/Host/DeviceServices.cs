// Stands in for the Android head (ObriMex.Droid/src/Utils, Services, PushNotifications): the
// device services that the Android head implements with Android APIs, done with plain files,
// the console and environment variables.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.Host
{
    /// <summary>Reads the app's assets (ObriMex.Droid/Assets) as FileStorage reads the APK's.</summary>
    public class FileStorage : IFileStorage
    {
        public static string AssetsFolder => assetsFolder ?? (assetsFolder = FindAssets());
        private static string assetsFolder;

        public Task<string> ReadAsString(string filename)
        {
            // A missing asset throws, as AssetManager.Open does; new lines and tabs go, as on Android.
            var content = File.ReadAllText(Path.Combine(AssetsFolder, filename));
            return Task.FromResult(content.Replace("\n", "").Replace("\t", ""));
        }

        /// <summary>OBRIMEX_ASSETS, else ObriMex.Droid/Assets above the program, the current folder, or the repo it was built from.</summary>
        private static string FindAssets()
        {
            var set = Environment.GetEnvironmentVariable("OBRIMEX_ASSETS");
            if (!string.IsNullOrEmpty(set)) return set;
            var repo = typeof(FileStorage).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(a => a.Key == "RepoRoot")?.Value;
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), repo })
            {
                for (var dir = start == null ? null : new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var assets = Path.Combine(dir.FullName, "ObriMex.Droid", "Assets");
                    if (Directory.Exists(assets)) return assets;
                }
            }
            return Path.Combine(AppContext.BaseDirectory, "Assets");
        }
    }

    /// <summary>A phone with normal font size and no power saving, on which no other app is installed.</summary>
    public class DeviceInfo : IDeviceInfo
    {
        public bool IsAndroid => true;
        public string Model => "ObriMex host";
        public bool IsPowerSaveMode => false;
        public bool HasBigFontSizeSet => false;
        public string FontSize => 1f.ToString();

        public Task<bool> TryLaunchApp(string packageName) => Task.FromResult(false);

        public Task<bool> LaunchAppAsync(string packageName)
        {
            Console.WriteLine("LAUNCH " + packageName + " (not installed)");
            return Task.FromResult(false);
        }
    }

    /// <summary>Process.KillProcess: the program ends at once.</summary>
    public class ApplicationService : IApplicationService
    {
        public void CloseApplication()
        {
            Console.WriteLine("(the app closes)");
            Program.Exit(0);
        }
    }

    /// <summary>The Firebase device token: OBRIMEX_PUSH_TOKEN, or one fixed token for this device.</summary>
    public class PushNotifications : IPushNotifications
    {
        public string GetToken()
        {
            var token = Environment.GetEnvironmentVariable("OBRIMEX_PUSH_TOKEN");
            return string.IsNullOrWhiteSpace(token) ? "obrimex-host-device-token" : token;
        }

        public bool IsValidToken() => !string.IsNullOrWhiteSpace(GetToken());
    }
}
