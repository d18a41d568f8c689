/*
 * Package list page. InitializeAsync marks the page busy and runs GetPackagesAsync, which asks the
 * manager for the user's packages and passes SetPackagesAsync as a callback for a later result or
 * error. Results from either path go through ManageResultFromService and SetData, which map them
 * to PackageViewModels and assign Packs. The Packs setter moves the first highlighted package into
 * HighlightedPack. Errors and null results go to ManageNotResultFromService, which shows the empty
 * state after 500 ms, but only if nothing is listed. DataAvailable, DataUnavailable, the two Stop
 * flags and IsBusy are the state the view binds to.
 */
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class PackagesViewModel : BaseViewModel
    {
        private readonly IPackagesManager packagesManager;

        private ObservableCollection<PackageViewModel> packs;
        private PackageViewModel highlightedPack;
        private bool anyHighlighted;
        private bool dataAvailable;
        private bool dataUnavailable;
        private bool stopStatusIndicator;
        private bool stopUpdatingIndicator;

        public ObservableCollection<PackageViewModel> Packs
        {
            get => packs;
            set
            {
                // Precondition: value must not be null. The first highlighted pack becomes
                // HighlightedPack.
                HighlightedPack = value.FirstOrDefault(p => p.Highlighted);
                // Removal is by Title, so other highlighted packs stay in the list. For [A
                // highlighted, B highlighted, C], HighlightedPack is A and Packs is [B, C].
                var noHighlightedPacks = HighlightedPack == null ? value : value.Where(p => p.Title != HighlightedPack.Title);
                // Always stores a new filtered collection, so the getter never returns the
                // instance that was assigned.
                SetPropertyValue(ref packs, new ObservableCollection<PackageViewModel>(noHighlightedPacks));
            }
        }

        public PackageViewModel HighlightedPack
        {
            get => highlightedPack;
            set
            {
                SetPropertyValue(ref highlightedPack, value);
                AnyHighlighted = value != null;
            }
        }

        public bool AnyHighlighted
        {
            get => anyHighlighted;
            set => SetPropertyValue(ref anyHighlighted, value);
        }

        public bool DataAvailable
        {
            get => dataAvailable;
            set => SetPropertyValue(ref dataAvailable, value);
        }

        public bool DataUnavailable
        {
            get => dataUnavailable;
            set => SetPropertyValue(ref dataUnavailable, value);
        }

        public bool StopStatusIndicator
        {
            get => stopStatusIndicator;
            set => SetPropertyValue(ref stopStatusIndicator, value);
        }
        public bool StopUpdatingIndicator
        {
            get => stopUpdatingIndicator;
            set => SetPropertyValue(ref stopUpdatingIndicator, value);
        }

        public ICommand ViewDetailsCommand => new Command<PackageViewModel>(ViewDetailsAsync);
        public IAsyncCommand RefreshPackagesCommand => new AsyncCommand(GetPackagesAsync);

        public PackagesViewModel(IPackagesManager packagesManager) : base(null, null, null, null, null)
        {
            this.packagesManager = packagesManager;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            // Busy and no data until a fetch delivers packages.
            IsBusy = true;
            DataAvailable = false;
            await base.InitializeAsync(navigationData);

            await GetPackagesAsync();
        }

        private Task GetPackagesAsync()
        {
            Task exceptionHandling(Exception ex)
            {
                // A failure of the request itself is routed into SetPackagesAsync as if the
                // callback had reported it, which leads to the delayed empty-state check.
                return SetPackagesAsync(null, ex);
            }

            // Cleared before every fetch, including a pull-to-refresh.
            DataAvailable = false;
            return TryExecute(async () =>
            {
                var result = await packagesManager.GetPackagesAsync(
                    authenticationManager.AuthenticatedUser.MobilePhone, 
                    SetPackagesAsync);

                // A null or empty direct result leaves IsBusy unchanged, so the callback can still
                // fill the list.
                if (result != null && result.Data != null && result.Data.Count > 0)
                {
                    ManageResultFromService(result);
                    IsBusy = false;
                }

                // True once a direct result has been applied, or if the page was already not busy.
                StopStatusIndicator = !IsBusy;
            }, 
            exceptionHandling);
        }

        private Task SetPackagesAsync(Result<Packages> result, Exception exception)
        {
            Task exceptionHandling(Exception ex)
            {
                ManageNotResultFromService();
                return Task.FromResult(false);
            }

            return TryExecute(() =>
            {
                if (exception != null)
                {
                    // Rethrown so that the local handler shows the empty state.
                    throw exception;
                }
                else if (result != null)
                {
                    // A non-null result with null Data still comes here. SetData then marks the
                    // data unavailable, and the Stop flags are set.
                    ManageResultFromService(result);
                }
                else
                {
                    ManageNotResultFromService();
                }
                return Task.FromResult(false);
            }, 
            exceptionHandling);
        }        
        
        private void SetData(Result<Packages> result)
        {
            if (result.Data != null)
            {
                // An empty list sets DataAvailable to false and leaves Packs as it was.
                DataAvailable = result.Data.Count > 0;
                if (DataAvailable)
                {
                    Packs = new ObservableCollection<PackageViewModel>(result.Data.Select(p => new PackageViewModel()
                    {
                        Name = p.Name,
                        Amount = p.Amount,
                        Data = p.Data,
                        Duration = p.Duration,
                        Minutes = p.Minutes,
                        Highlighted = p.Highlighted,
                        Type = p.Type,
                        Description = p.Description
                    }));
                }
            }
            else
            {
                DataAvailable = false;
            }
            // Always the opposite of DataAvailable after any SetData call.
            DataUnavailable = !DataAvailable;
        }

        private void ManageResultFromService(Result<Packages> result)
        {
            SetData(result);
            StopStatusIndicator = true;
            StopUpdatingIndicator = true;
            IsBusy = false;
        }

        private void ManageNotResultFromService()
        {
            // Waits 500 ms off the UI thread, then on the UI thread the empty state is shown only if nothing
            // has been loaded.
            Task.Run(async () =>
            {
                // Not awaited by the caller, so the empty-state check runs in the background.
                await Task.Delay(500);
                Device.BeginInvokeOnMainThread(() =>
                {
                    StopStatusIndicator = true;
                    // A list that is already loaded is kept, and the page is not switched to the
                    // empty state.
                    if (Packs == null || (Packs != null && Packs.Count == 0))
                    {
                        DataAvailable = false;
                        DataUnavailable = true;
                        StopUpdatingIndicator = true;
                        IsBusy = false;
                    }
                });
            });
        }

        /// <summary>
        /// async void because Command&lt;T&gt; takes an Action&lt;T&gt;. Errors are handled inside
        /// TryExecute.
        /// </summary>
        private async void ViewDetailsAsync(PackageViewModel item)
        {
            await TryExecute(async () =>
            {
                if (item is null)
                {
                    return;
                }

                var highlightedLabel = item.Highlighted ? " Destacado" : string.Empty;

                // Tracking and navigation start together. The tapped item becomes
                // BuyPackageViewModel's navigation data, e.g. label "Paquete Destacado [Full]".
                await Task.WhenAll(
                    analyticsService.TrackEventAsync<PackagesViewModel>(this, UIAction.Click, $"Paquete{highlightedLabel} [{item.Name}]"),
                    navigationService.NavigateToAsync<BuyPackageViewModel>(item, isRoot: false)
                );
            });
        }
    }
}
