/*
 * Confirmation popup for switching subscription packages. InitializeAsync takes a BuyPackage
 * holding the active and the target package names. It builds either a prompt asking to cancel the
 * active subscription and subscribe to the new one, or a notice that the user already has that
 * package. ContinueCommand runs BuyPackageAsync, which buys nextPackage and then opens the
 * processing popup, or the error popup on failure. nextPackage is set only in InitializeAsync, so
 * the command depends on initialization having received a BuyPackage.
 */
using ObriMex.Managers;
using System.Windows.Input;
using ObriMex.Services;
using ObriMex.Utils;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class ActivePackageViewModel : BasePopupViewModel
    {
        private readonly IPackagesManager packagesManager;
        
        /// <summary>
        /// Both names come from the navigation data. nextPackage is the one bought on continue;
        /// prevPackage is used only for the comparison.
        /// </summary>
        private string prevPackage;
        private string nextPackage;
        private FormattedString description;
        private bool alreadyHavePack;

        public FormattedString Description
        {
            get => description;
            set => SetPropertyValue(ref description, value);
        }

        /// <summary>
        /// Bound flag that is true when the active and target names match ignoring case.
        /// </summary>
        public bool AlreadyHavePack
        {
            get => alreadyHavePack;
            set => SetPropertyValue(ref alreadyHavePack, value);
        }

        public IAsyncCommand ContinueCommand => new AsyncCommand(BuyPackageAsync);

        public ActivePackageViewModel(IPackagesManager packagesManager)
        {
            this.packagesManager = packagesManager;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            // Other navigation data returns early, which leaves Description and both package names
            // null.
            if (!(navigationData is BuyPackage package))
            {
                return;
            }
            
            prevPackage = package.Active;
            nextPackage = package.Buying;

            // Compared after ToLower, so "Full" and "FULL" count as the same package and produce
            // the already-subscribed text.
            AlreadyHavePack = prevPackage.ToLower() == nextPackage.ToLower();

            if (!AlreadyHavePack)
            {
                Description = new FormattedString()
                {
                    Spans =
                    {
                        "¿Querés cancelar tu suscripción al paquete ".ToFormattedString("AppFont", "AppFontBold", 14),
                        package.Active.ToFormattedString("AppFont", "AppFontBold", 14, isBold: true),
                        " y suscribirte al paquete ".ToFormattedString("AppFont", "AppFontBold", 14),
                        package.Buying.ToFormattedString("AppFont", "AppFontBold", 14, isBold: true),
                        "?".ToFormattedString("AppFont", "AppFontBold", 14)
                    }
                };
            }
            else
            {
                Description = new FormattedString()
                {
                    Spans =
                    {
                        "Ya estás suscripto al paquete ".ToFormattedString("AppFont", "AppFontBold", 14),
                        package.Active.ToFormattedString("AppFont", "AppFontBold", 14, isBold: true)
                    }
                };
            }
        }

        private Task BuyPackageAsync()
        {
            // The exception is ignored; every failure inside the busy block leads to the error
            // popup.
            Task exceptionHandling(Exception ex)
            {
                return navigationService.NavigateToPopupAsync<BuyPackageErrorViewModel>(animate: true);
            }

            return TryExecuteBusy(async () =>
            {
                // The analytics event and the purchase run concurrently. If either one throws, the
                // processing popup below is not reached.
                await Task.WhenAll(
                    analyticsService.TrackEventAsync<ActivePackageViewModel>(this, UIAction.Click, "Continuar"),
                    packagesManager.BuySubscriptionPackageAsync(authenticationManager.AuthenticatedUser.MobilePhone, nextPackage)
                );

                await navigationService.NavigateToPopupAsync<BuyPackageProcessingViewModel>(animate: true);
            }, 
            exceptionHandling);
        }
    }
}
