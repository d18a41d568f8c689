/*
 * Turns a deep-link host and query map into a navigation to the matching view model, done on a
 * thread-pool task. The host is lowercased before matching. A host with no case here leaves the
 * view model null, so nothing is navigated. Some hosts also pick a different target or pass a
 * parameter depending on query keys.
 */
namespace ObriMex.Services
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ObriMex.ViewModels;

    public class AppLinksService : IAppLinksService
    {
        protected readonly INavigationService navigationService;

        public AppLinksService(INavigationService navigationService)
        {
            this.navigationService = navigationService;
        }

        public Task NavigateAsync(string host, Dictionary<string, string> query)
        {
            // A null host or a null query where a key is checked throws inside this task, which
            // then faults instead of navigating.
            return Task.Run(async () =>
                                        {
                                            Type viewModel = null;
                                            object parameter = null;
                                            switch (host.ToLower())
                                            {
                                                case "test-drive":
                                                    viewModel = typeof(TestDriveLoadingViewModel);
                                                    break;

                                                case "paquetes":
                                                    // With a "codigo" key, that value becomes the Name
                                                    // of a new PackageViewModel passed to the purchase
                                                    // screen; without it the package list opens with no
                                                    // parameter.
                                                    if (query.ContainsKey("codigo"))
                                                    {
                                                        viewModel = typeof(BuyPackageViewModel);
                                                        parameter = new PackageViewModel { Name = query["codigo"] };
                                                        break;
                                                    }

                                                    viewModel = typeof(PackagesViewModel);
                                                    break;

                                                case "mejora-tu-plan":
                                                    viewModel = typeof(ImprovePlanMainViewModel);
                                                    break;

                                                case "recargar":
                                                    // Both branches open the same view model; the "tel"
                                                    // value is passed as a string parameter only when
                                                    // the key is present, otherwise the parameter stays
                                                    // null.
                                                    if (!query.ContainsKey("tel"))
                                                    {
                                                        viewModel = typeof(RechargeNativeViewModel);
                                                        break;
                                                    }

                                                    viewModel = typeof(RechargeNativeViewModel);
                                                    parameter = query["tel"];
                                                    break;

                                                case "pagar-factura":
                                                    viewModel = typeof(BillViewModel);
                                                    break;
                                            }

                                            // Null here means the host matched no case above.
                                            if (viewModel != null)
                                            {
                                                await this.navigationService.NavigateToAsync(viewModel, parameter, false);
                                            }
                                        });
        }
    }
}
