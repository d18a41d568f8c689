/*
 * Thanks a user who gave a high rating and offers a link to review the app in the platform's
 * store. The store name and the review address are both chosen by whether the device runs Android.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RateThanksViewModel : BasePopupViewModel
    {
        private readonly ISettings settings;
        private int rating;

        public string StoreName => Device.RuntimePlatform == Device.Android ? "Play Store" : "App Store";

        public override Task InitializeAsync(object navigationData)
        {
            // Expects the int rating as navigation data.
            rating = (int)navigationData;
            return base.InitializeAsync(navigationData);
        }

        public IAsyncCommand SendRatingCommand => new AsyncCommand(NavigateToStoreReviewsAsync);

        public RateThanksViewModel(ISettings settings)
        {
            this.settings = settings;
        }

        private async Task NavigateToStoreReviewsAsync()
        {
            await TryExecute(async () =>
            {
                var isAndroid = Device.RuntimePlatform == Device.Android;
                await analyticsService.TrackEventAsync(this, UIAction.Click, $"Calificar en {StoreName}");
                // The store address is opened on the main thread after the click event is tracked.
                ExecuteOnMainThread(() => Device.OpenUri(new Uri(isAndroid ? settings.Stores.Android : settings.Stores.iOSReviews)));
            });
        }
    }
}
