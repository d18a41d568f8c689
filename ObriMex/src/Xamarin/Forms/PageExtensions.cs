/*
 * Sets up navigation chrome on a page. InitializeToolbar either hides the navigation bar, or adds
 * a logout toolbar item whose command asks for confirmation before logging out and navigating to
 * the login view model. Whichever branch runs, the back button title is cleared and the header
 * logo is set. Status bar and toolbar changes are queued on the main thread, while the back title
 * and logo are applied immediately.
 */
using System.Linq;
using System.Threading.Tasks;
using ObriMex;
using ObriMex.Managers;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Xamarin.Forms
{
    public static class PageExtensions
    {
        public static void InitializeToolbar(this Page page, bool show, bool addLogout)
        {
            var statusBar = DependencyContainer.Resolve<IStatusBar>();

            if (!show)
            {
                NavigationPage.SetHasNavigationBar(page, false);
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The welcome tutorial page gets the translucent status bar colour; any other
                    // page without a navigation bar gets the solid one.
                    var color = page is ObriMex.Views.WelcomeTutorialView ? "#15000000" : "#00A9E0";
                    statusBar.SetBackgroundColor(Color.FromHex(color));
                });
            }
            else
            {
                if (addLogout)
                {
                    Device.BeginInvokeOnMainThread(() =>
                {
                    var logoutIcon = "icLogout.png";

                    // Checking for the icon keeps repeated calls on the same page from adding a
                    // second logout button.
                    if (!page.ToolbarItems.Any(it => it.Icon == logoutIcon))
                    {
                        page.ToolbarItems.Add(new ToolbarItem()
                        {
                            AutomationId = "BtnLogout",
                            Icon = logoutIcon,
                            Command = new AsyncCommand(Logout)
                        });

                        page.AutomationId = "Page";
                    }

                    // Only this branch turns the bar back on; when show is true and addLogout is
                    // false, the bar and status bar settings are left unchanged.
                    NavigationPage.SetHasNavigationBar(page, true);
                    statusBar.SetBackgroundColor(Color.FromHex("#15000000"));
                });
                }
            }

            NavigationPage.SetBackButtonTitle(page, string.Empty);
            page.AddNavigationLogo();
        }

        internal static async Task Logout()
		{
            var authenticationManager = DependencyContainer.Resolve<IAuthenticationManager>();
            var navigationService = DependencyContainer.Resolve<INavigationService>();
            var dialogService = DependencyContainer.Resolve<IDialogService>();

            await dialogService.ShowConfirmAsync("Salir", "¿Estás seguro que te querés ir?", "No", "Sí", async () =>
            {
                // Logout is awaited before navigation, so the login view model is shown only after
                // the session has been cleared.
                await authenticationManager.LogoutAsync();
                await navigationService.NavigateToAsync<ObriMex.ViewModels.LoginViewModel>(false);
            });
		}

        public static void UseSafeMode(this Page page, bool useSafeMode = true)
        {
            // Uses the iOS platform-specific API, so it only has an effect when running on iOS.
            page.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(useSafeMode);
        }

        private static void AddNavigationLogo(this Page page)
        {
            NavigationPage.SetTitleIcon(page, ImageSource.FromFile("imgLogoBlancoHeader.png") as FileImageSource);
        }
    }
}
