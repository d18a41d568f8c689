using System.Threading.Tasks;
using System.Windows.Input;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    /// <summary>
    /// First-run carousel. The step texts and images bind to each Step; skipping or finishing marks
    /// the tutorial as watched and moves on to login or the main screen.
    /// </summary>
    public class WelcomeTutorialViewModel : BaseViewModel
    {
        private readonly IWelcomeTutorialManager welcomeTutorialManager;
        private WelcomeTutorialSteps stepsList;

        public WelcomeTutorialSteps StepsList
        {
            get => stepsList;
            set => SetPropertyValue(ref stepsList, value);
        }

        /// <summary>
        /// The page has no toolbar, so the carousel keeps clear of the status bar; short screens get
        /// less room.
        /// </summary>
        public Thickness CarouselMargin => App.ScreenHeight > 640 ? new Thickness(0, 48, 0, 0) : new Thickness(0, 24, 0, 0);

        public IAsyncCommand SkipCommand => new AsyncCommand(() => FinishAsync("Saltar Intro"));

        public IAsyncCommand StartCommand => new AsyncCommand(() => FinishAsync("Comenzar"));

        public WelcomeTutorialViewModel(IWelcomeTutorialManager welcomeTutorialManager) : base()
        {
            this.welcomeTutorialManager = welcomeTutorialManager;
            // Read by the navigation service before InitializeAsync runs.
            ShowToolbar = false;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            StepsList = welcomeTutorialManager.GetSteps();
        }

        private Task FinishAsync(string element)
        {
            return TryExecute(async () =>
            {
                welcomeTutorialManager.WelcomeTutotial_MarkAsWatched();
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, element),
                    navigationService.NavigateToFirstPageAsync());
            });
        }
    }
}
