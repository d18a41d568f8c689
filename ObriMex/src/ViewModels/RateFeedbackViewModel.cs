/*
 * Collects a written comment for a rating passed in as navigation data and sends both to the
 * rating manager. Typing into Feedback updates CanSend. The send command posts the comment with
 * the authenticated user's phone and plan text, then closes this popup and opens the sent
 * confirmation.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using ObriMex.Customizations;
using ObriMex.Managers;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RateFeedbackViewModel : BasePopupViewModel
    {
        private readonly IRatingManager ratingManager;
        private int rating;
        private string feedback;
        private bool canSend;

        public string Feedback
        {
            get => feedback.NullAsEmpty();
            set
            {
                SetPropertyValue(ref feedback, value);
                // CanSend becomes true only once the comment has at least one character.
                CanSend = Feedback.Length > 0;
            }
        }

        public bool CanSend
        {
            get => canSend;
            set => SetPropertyValue(ref canSend, value);
        }

        public override Task InitializeAsync(object navigationData)
        {
            // The navigation data must be the int rating; any other type makes the cast throw.
            rating = (int)navigationData;
            return base.InitializeAsync(navigationData);
        }

        public IAsyncCommand SendFeedbackCommand => new AsyncCommand(() => { SendFeedbackAsync(Feedback); return Task.FromResult(false); });

        public RateFeedbackViewModel(IRatingManager ratingManager)
        {
            this.ratingManager = ratingManager;
        }

        private async void SendFeedbackAsync(string comments)
        {
            await TryExecuteBusy(async () =>
            {
                analyticsService.TrackEventAsync(this, UIAction.Click, "Enviar Feedback");
                var plan = new PlanTypeToStringConverter().Convert(authenticationManager.AuthenticatedUser.PlanType, null, null, null) as string;
                await ratingManager.SendFeedbackAsync(authenticationManager.AuthenticatedUser.MobilePhone, plan, rating, comments);
                // This popup is closed before the confirmation popup opens, so the two are never
                // stacked.
                await navigationService.PopPopupAsync();
                await navigationService.NavigateToPopupAsync<RateFeedbackSentViewModel>(true);
            });
        }
    }
}
