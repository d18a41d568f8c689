/*
 * Builds the services menu. InitializeAsync first loads dynamic settings to decide whether Test
 * Drive is offered, then builds a fixed list of seven menu items, each bound to a command. Every
 * command records a click event through the analytics service. It then either pushes another page
 * or tries to launch an external app, opening a store link if that fails. The order in
 * InitializeAsync matters, because FillMenuItems reads TestDriveEnabled only once, when the items
 * are created.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Models;
using MenuItem = ObriMex.Models.MenuItem;
using ObriMex.Services;
using ObriMex.Utils;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class ServicesViewModel : BaseViewModel
    {
        /// <summary>
        /// These are injected through the constructor: dynamicSettings feeds the Test Drive
        /// decision, settings holds the per-platform app and store values, and deviceInfo launches
        /// other apps.
        /// </summary>
        private readonly IDynamicSettingsService dynamicSettings;
        private readonly ISettings settings;
        private readonly IDeviceInfo deviceInfo;

        private ObservableCollection<MenuItem> menuItems;
        private bool testDriveEnabled;
        /// <summary>
        /// Each of these getters builds a new AsyncCommand that wraps the matching private method,
        /// so every read returns a new instance.
        /// </summary>
        public IAsyncCommand RechargeCommand => new AsyncCommand(RechargeAsync);
        public IAsyncCommand PackagesCommand => new AsyncCommand(PackagesAsync);
        public IAsyncCommand TestDriveCommand => new AsyncCommand(TestDriveAsync);
        public IAsyncCommand ImprovePlanCommand => new AsyncCommand(ImprovePlanAsync);
        public IAsyncCommand RechargeOthersCommand => new AsyncCommand(RechargeOthersAsync);
        public IAsyncCommand ClubCybenoCommand => new AsyncCommand(ClubCybenoAsync);
        public IAsyncCommand CybenoPlayCommand => new AsyncCommand(CybenoPlayAsync);

        public ObservableCollection<MenuItem> MenuItems
        {
            get => menuItems;
            set => SetPropertyValue(ref menuItems, value);
        }

        /// <summary>
        /// The getter combines the stored flag with IsPrepaid, so it reports false whenever
        /// IsPrepaid is true, whatever GetSettingsAsync stored. The stored flag stays false when
        /// the dynamic settings carry no TestDrive section.
        /// </summary>
        public bool TestDriveEnabled
        {
            get => testDriveEnabled && !IsPrepaid;
            set => SetPropertyValue(ref testDriveEnabled, value);
        }

        public ServicesViewModel(IDynamicSettingsService dynamicSettings, ISettings settings, IDeviceInfo deviceInfo) : base()
        {
            this.dynamicSettings = dynamicSettings;
            this.settings = settings;
            this.deviceInfo = deviceInfo;
        }

        public async override Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            await GetSettingsAsync();
            FillMenuItems();
        }

        private void FillMenuItems()
        {
            // The last constructor argument is evaluated here: !IsRegular for the first item,
            // TestDriveEnabled for Test Drive, !IsPrepaid for Mejorá tu plan, and true for the
            // rest. These are bool values copied in, so later changes to those properties don't
            // reach the list until it is rebuilt.
            MenuItems = new ObservableCollection<MenuItem>()
            {
                new MenuItem("icRecarga.png", "Recargar mi Cybeno", false, false, RechargeCommand, !IsRegular),
                new MenuItem("icRecarga_terceros.png", "Recargar otro Cybeno", false, false, RechargeOthersCommand, true),
                new MenuItem("icPaquetes.png", "Comprar paquetes", false, false, PackagesCommand, true),
                new MenuItem("icTestdrive.png", "Test Drive", false, false, TestDriveCommand, TestDriveEnabled),
                new MenuItem("icMejoraTuPlan.png", "Mejorá tu plan", false, false, ImprovePlanCommand, !IsPrepaid),
                new MenuItem("icClubCybeno.png", "Club Cybeno", false, false, ClubCybenoCommand, true),
                new MenuItem("icCybenoPlay.png", "Cybeno Play", false, true, CybenoPlayCommand, true),
            };
        }

        /// <summary>
        /// Sets TestDriveEnabled from the remote dynamic settings and the signed-in user's
        /// TestDriveStatus. If the fetch throws, that happens before any assignment, so the flag
        /// keeps its earlier value.
        /// </summary>
        private Task GetSettingsAsync()
        {
            return TryExecute(async () =>
            {
                var dynamicSettings = await this.dynamicSettings.GetAsync();
                if (dynamicSettings.TestDrive != null)
                {
                    var status = authenticationManager.AuthenticatedUser.TestDriveStatus;
                    // In restricted mode (TestDrive not enabled but limited to active users), only
                    // the Active and Completed statuses enable the item. Otherwise any status
                    // except Unavailable enables it. For example, Enabled true with status
                    // Inactive gives true.
                    if (!dynamicSettings.TestDrive.Enabled && dynamicSettings.TestDrive.ActiveUsersOnly)
                    {
                        TestDriveEnabled = status == TestDriveStatus.ActivationStatus.Active || status == TestDriveStatus.ActivationStatus.Completed;
                    }
                    else
                    {
                        TestDriveEnabled = status != TestDriveStatus.ActivationStatus.Unavailable;
                    }
                }
            });
        }

        /// <summary>
        /// Tracking and navigation start together and are awaited with Task.WhenAll, so neither
        /// waits for the other, and a failure of either surfaces through the awaited task inside
        /// TryExecute. The navigation commands below follow the same pattern with a different label
        /// and target page.
        /// </summary>
        private Task RechargeAsync()
        {
            return TryExecute(async () =>
            {
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Recargar"),
                    navigationService.NavigateToAsync<RechargeMenuViewModel>(isRoot: false));
            });
        }

        private Task RechargeOthersAsync()
        {
            return TryExecute(async () =>
            {
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Recargar a terceros"),
                    navigationService.NavigateToAsync<RechargeOthersViewModel>(isRoot: false));
            });
        }

        private Task PackagesAsync()
        {
            return TryExecute(async () =>
            {
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Comprar Paquetes"),
                    navigationService.NavigateToAsync<PackagesViewModel>(isRoot: false));
            });
        }

        private Task TestDriveAsync()
        {
            return TryExecute(async () =>
            {
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Test Drive"),
                    navigationService.NavigateToAsync<TestDriveLoadingViewModel>(isRoot: false));
            });
        }

        private Task ImprovePlanAsync()
        {
            return TryExecute(async () =>
            {
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Mejora tu plan"),
                    navigationService.NavigateToAsync<ImprovePlanMainViewModel>(isRoot: false));
            });
        }

        /// <summary>
        /// Any RuntimePlatform other than "Android" takes the iOS URL scheme and store values. The
        /// click is tracked before the launch attempt.
        /// </summary>
        private Task ClubCybenoAsync()
        {
            return TryExecute(async () =>
            {
                var isAndroid = Device.RuntimePlatform == "Android";
                var appName = isAndroid ? settings.ClubCybeno.AndroidPackageName : settings.ClubCybeno.iOSUrlScheme;
                var store = isAndroid ? settings.ClubCybeno.AndroidStore : settings.ClubCybeno.iOSStore;
                await analyticsService.TrackEventAsync(this, UIAction.Click, "Club Cybeno");
                TryLaunchApp(appName, store);
            });
        }

        /// <summary>
        /// Same flow as ClubCybenoAsync, but it reads the CybenoPlay settings section.
        /// </summary>
        private Task CybenoPlayAsync()
        {
            return TryExecute(async () =>
            {
                var isAndroid = Device.RuntimePlatform == "Android";
                var appName = isAndroid ? settings.CybenoPlay.AndroidPackageName : settings.CybenoPlay.iOSUrlScheme;
                var store = isAndroid ? settings.CybenoPlay.AndroidStore : settings.CybenoPlay.iOSStore;
                await analyticsService.TrackEventAsync(this, UIAction.Click, "Cybeno Play");
                TryLaunchApp(appName, store);
            });
        }

        /// <summary>
        /// Runs on the main thread. LaunchAppAsync is called only when deviceInfo.TryLaunchApp
        /// returns true. If either step reports false, the store string is parsed as a Uri and
        /// opened with Device.OpenUri.
        /// </summary>
        private void TryLaunchApp(string appName, string store)
        {
            ExecuteOnMainThread(async () =>
            {
                var success = await deviceInfo.TryLaunchApp(appName);
                if (success)
                {
                    success = await deviceInfo.LaunchAppAsync(appName);
                }
                if (!success)
                {
                    Device.OpenUri(new System.Uri(store));
                }
            });
        }
    }
}
