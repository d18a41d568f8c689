/*
 * Shows a five-star rating popup and routes the user by the chosen score. Tapping a star selects
 * it and every star below it, and CanSend follows whether any star is selected. Sending closes the
 * popup, opens the thanks popup for four or five stars or the feedback popup for one to three, and
 * marks the app as rated in preferences. Declining resets the user's resume count and sets the
 * next review date fifteen days out.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RateViewModel : BasePopupViewModel
    {
        private readonly IAppPreferences preferences;
        private ObservableCollection<Rate> rating;
        private bool canSend;

        public ObservableCollection<Rate> Rating
        {
            get => rating;
            set => SetPropertyValue(ref rating, value);
        }

        public bool CanSend
        {
            get => canSend;
            set => SetPropertyValue(ref canSend, value);
        }

        /// <summary>
        /// Counts selected stars. Because RateAsync fills the selection from star 1 upward, the
        /// count equals the tapped star's index; tapping star 3 gives 3.
        /// </summary>
        public int UserRating => Rating.Count(r => r.Selected);

        public override Task InitializeAsync(object navigationData)
        {
            canSend = false;
            return base.InitializeAsync(navigationData);
        }

        public ICommand RateCommand => new Command<Rate>(RateAsync);

        public IAsyncCommand SendRatingCommand => new AsyncCommand(SendRatingAsync);

        /// <summary>
        /// Hides the base CloseCommand, so closing the popup counts as declining to rate.
        /// </summary>
        public new IAsyncCommand CloseCommand => new AsyncCommand(DontRateAsync);

        public RateViewModel(IAppPreferences preferences)
        {
            this.preferences = preferences;
            // Builds stars indexed 1 to 5, with none selected.
            rating = new ObservableCollection<Rate>(Enumerable.Range(1, 5).Select(i => new Rate(i)));
        }

        private async void RateAsync(Rate item)
        {
            await TryExecute(() =>
            {
                Rating.ForEach(r => r.Selected = r.Index <= item.Index);
                CanSend = UserRating > 0;
                return Task.FromResult(true);
            });
        }

        private async Task SendRatingAsync()
        {
            await TryExecute(async () =>
            {
                await Task.WhenAll(navigationService.PopPopupAsync(), analyticsService.TrackEventAsync(this, UIAction.Click, $"Calificar [{UserRating}]"));
                // Four or five stars lead to the store review prompt; three or fewer lead to the
                // written feedback popup.
                if (UserRating > 3)
                    await navigationService.NavigateToPopupAsync<RateThanksViewModel>(UserRating, true);
                else
                    await navigationService.NavigateToPopupAsync<RateFeedbackViewModel>(UserRating, true);
                preferences.RatedApp = true;
            });
        }

        private async Task DontRateAsync()
        {
            await TryExecute(async () =>
            {
                analyticsService.TrackEventAsync(this, UIAction.Click, "No calificar");
                authenticationManager.AuthenticatedUser.ResumeCount = 0;
                authenticationManager.AuthenticatedUser.LastResumeDate = null;
                authenticationManager.AuthenticatedUser.NextReviewDate = DateTime.Now.AddDays(15);
                await Task.WhenAll(authenticationManager.SaveUserAsync(), navigationService.PopPopupAsync());
            });
        }
    }

    /// <summary>
    /// One star of the rating popup, holding its 1-based position and whether it is selected.
    /// </summary>
    public class Rate : BaseViewModel
    {
        private bool selected;

        public bool Selected
        {
            get => selected;
            set => SetPropertyValue(ref selected, value);
        }

        public int Index { get; set; }

        public Rate(int index) : base(null, null, null, null, null)
        {
            Index = index;
        }
    }
}
