/*
 * Package detail page. InitializeAsync receives a PackageViewModel, and if that package has only a
 * name it fetches the details; SetData then replaces Package with a freshly built view model. The
 * Package setter drives the page: it picks the help text by package type and, for subscription and
 * preplan packages, switches BuyCommand to the subscription flow. The plain flow buys at once. The
 * subscription flow first checks the user's active packages and sends the user to the
 * ActivePackage confirmation popup when there are any. Every purchase path ends in the processing
 * popup or, on an exception, in the error popup.
 */
using ObriMex.Customizations;
using System.Windows.Input;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class BuyPackageViewModel : BaseViewModel
    {
        private readonly IPackagesManager packagesManager;

        private PackageViewModel package;
        private FormattedString help;

        /// <summary>
        /// Starts as the one-off purchase from the constructor. Only the subscription and preplan
        /// cases of the Package setter assign it afterwards.
        /// </summary>
        private IAsyncCommand buyCommand;

        public PackageViewModel Package
        {
            get => package;
            set
            {
                SetPropertyValue(ref package, value);

                // A null package updates neither Help nor BuyCommand, so both keep their previous
                // values.
                if (value is null)
                {
                    return;
                }

                // A server description takes precedence; the ??= below only fill the help when
                // none was given. Set for every package, so the blank help of a package known only
                // by its name (a link) does not stay once its details arrive.
                Help = value.Description != null ? (FormattedString)value.Description : null;

                // Chooses between prepaid wording and invoice wording, based on the authenticated
                // user's plan.
                var prepaid = authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid;
                // Matched after ToLower, so "Suscripción" hits the "suscripción" case. A null or
                // unknown Type falls to default.
                switch (value.Type?.ToLower())
                {
                    case "puntual":
                        // ??= fills the help only when no server description was set above. The
                        // string is converted to FormattedString.
                        Help ??= prepaid ?
                                "Se descontará de tu saldo por única vez." :
                                "Se agregará a tu factura por única vez.";
                        break;
                    case "suscripción":
                        Help ??= prepaid ?
                                Messages.Packages.Prepaid.SubscriptionHelp(value.Name) :
                                Messages.Packages.Postpaid.SubscriptionHelp(value.Name);
                        // Subscriptions must check for an active package first, so they use the
                        // subscription flow instead of the direct purchase.
                        BuyCommand = new AsyncCommand(BuySubscriptionPackageAsync);
                        break;
                    case "preplan":
                        Help ??= prepaid ? 
                            Messages.Packages.Prepaid.PreplanHelp(value.Name) :
                            string.Empty;
                        BuyCommand = new AsyncCommand(BuySubscriptionPackageAsync);
                        break;
                    case "roaming":
                        Help ??= prepaid ?
                            "Se descontará de tu saldo por única vez." :
                            "Se agregará a tu factura por única vez.";
                        break;
                    default:
                        // Unlike the other cases, this one overwrites Help, so a server
                        // description set above is cleared for an unknown or null type.
                        Help = string.Empty;
                        break;
                }
            }
        }

        public FormattedString Help
        {
            get => help;
            set => SetPropertyValue(ref help, value);
        }

        public IAsyncCommand BuyCommand
        {
            get => buyCommand;
            set => SetPropertyValue(ref buyCommand, value);
        }
        
        public BuyPackageViewModel(IPackagesManager packagesManager) : base(null, null, null, null, null)
        {
            this.packagesManager = packagesManager;
            BuyCommand = new AsyncCommand(BuyPackageAsync);
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            await TryExecute(async () =>
            {
                Package = navigationData as PackageViewModel;
                // Fetches only when a name exists and IsLoaded is false, that is, when no detail
                // field beyond the name is filled.
                if (Package != null && !string.IsNullOrEmpty(Package.Name) && !Package.IsLoaded)
                {
                    // SetPackagesAsync is passed as a callback that receives either a result or an
                    // exception. The returned result is also applied right away, so SetData can
                    // run from both paths.
                    var result = await packagesManager.GetPackageAsync(
                        mobilePhone: authenticationManager.AuthenticatedUser.MobilePhone,
                        packageCode: Package.Name,
                        SetPackagesAsync);
                    SetData(result);
                }
            });
        }

        private Task SetPackagesAsync(Result<Package> result, Exception exception)
        {
            return TryExecute(() =>
            {
                if (exception != null)
                {
                    // Rethrown inside TryExecute so that an error reported by the callback goes
                    // through TryExecute's handling.
                    throw exception;
                }
                else if (result != null)
                {
                    SetData(result);
                }
                return Task.FromResult(false);
            });
        }

        /// <summary>
        /// Assigns a new view model instead of changing the current one, so the Package setter runs
        /// again and recomputes Help and BuyCommand from the fetched type and description. When
        /// Data is null, the current package stays.
        /// </summary>
        private void SetData(Result<Package> result)
        {
            if (result.Data != null)
            {
                var package = result.Data;
                // Subtitle and Order are not copied, so they stay at their defaults on the rebuilt
                // package.
                this.Package = new PackageViewModel()
                {
                    Name = package.Name,
                    Amount = package.Amount,
                    Data = package.Data,
                    Duration = package.Duration,
                    Minutes = package.Minutes,
                    Highlighted = package.Highlighted,
                    Type = package.Type,
                    Description = package.Description
                };
            }
        }

        private Task BuyPackageAsync()
        {
            Task exceptionHandling(Exception ex)
            {
                return navigationService.NavigateToPopupAsync<BuyPackageErrorViewModel>(animate: true);
            }

            return TryExecuteBusy(async () => 
            {
                // The event label is built from the package, e.g. a highlighted "Full" gives
                // "Comprar Destacado [Full]" and a plain one gives "Comprar [Full]".
                var highlightedLabel = Package.Highlighted ? " Destacado" : string.Empty;
                // The tracking call is awaited before the purchase, so if it throws, no purchase
                // is made.
                await analyticsService.TrackEventAsync<BuyPackageViewModel>(
                    this, 
                    UIAction.Click, 
                    $"Comprar{highlightedLabel} [{Package.Name}]");

                await packagesManager.BuyPackageAsync(
                    authenticationManager.AuthenticatedUser.MobilePhone, 
                    Package.Name);

                await navigationService.NavigateToPopupAsync<BuyPackageProcessingViewModel>(animate: true);
            }, 
            exceptionHandling);
        }

        private Task BuySubscriptionPackageAsync()
        {
            Task exceptionHandling(Exception ex)
            {
                return navigationService.NavigateToPopupAsync<BuyPackageErrorViewModel>(animate: true);
            }

            return TryExecuteBusy(async () =>
            {
                var highlightedLabel = Package.Highlighted ? " Destacado" : string.Empty;
                await analyticsService.TrackEventAsync<BuyPackageViewModel>(
                    this, 
                    UIAction.Click, 
                    $"Comprar{highlightedLabel} [{Package.Name}]");

                var phone = authenticationManager.AuthenticatedUser.MobilePhone;
                // The elements are package names as strings. Only the first one is passed on to
                // the popup.
                var activePackages = await packagesManager.GetActivePackagesAsync(phone);

                if (activePackages != null && activePackages.Any())
                {
                    // No purchase happens here; the popup's ContinueCommand buys the package. If
                    // the first active name equals Package.Name ignoring case, the popup shows the
                    // already-subscribed text instead.
                    await navigationService.NavigateToPopupAsync<ActivePackageViewModel>(new BuyPackage
                    {
                        Active = activePackages.First(),
                        Buying = Package.Name
                    }, animate: true);
                }
                else
                {
                    // Reached when the active list is null or empty, so the subscription is bought
                    // directly.
                    await packagesManager.BuySubscriptionPackageAsync(
                        authenticationManager.AuthenticatedUser.MobilePhone,
                        Package.Name);
                    await navigationService.NavigateToPopupAsync<BuyPackageProcessingViewModel>(animate: true);
                }
            },
            exceptionHandling);
        }
    }
}
