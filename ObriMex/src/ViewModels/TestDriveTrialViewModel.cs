using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ObriMex.Managers;
using ObriMex.Resources;
using ObriMex.Services;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    /// <summary>
    /// Offer screen for a line that has not asked for the trial yet: shows the conditions popup and
    /// activates the trial.
    /// </summary>
    public class TestDriveTrialViewModel : BaseViewModel
    {
        private readonly ITestDriveManager testDriveManager;

        /// <summary>
        /// The last words sit over the dotted underline and the info icon that open the conditions.
        /// </summary>
        public FormattedString Description => new FormattedString
        {
            Spans =
            {
                "Poné a prueba tu plan con ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 16),
                "10GB por mes durante 3 meses".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 16, true),
                " sin costo y te sugerimos el plan ideal para vos. Ver condiciones".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 16)
            }
        };

        public IAsyncCommand DetailsCommand => new AsyncCommand(DetailsAsync);

        public IAsyncCommand StartCommand => new AsyncCommand(StartAsync);

        public TestDriveTrialViewModel(ITestDriveManager testDriveManager) : base()
        {
            this.testDriveManager = testDriveManager;
        }

        private Task DetailsAsync()
        {
            return TryExecute(() => Task.WhenAll(
                analyticsService.TrackEventAsync(this, UIAction.Click, "Ver condiciones"),
                navigationService.NavigateToPopupAsync<TestDriveDetailsViewModel>(true)));
        }

        /// <summary>
        /// On success the processing screen replaces this one; on failure the error popup shows the
        /// service's message.
        /// </summary>
        private Task StartAsync()
        {
            return TryExecute(async () =>
            {
                IsBusy = true;
                await testDriveManager.ActivateAsync(authenticationManager.AuthenticatedUser.MobilePhone);
                await analyticsService.TrackEventAsync(this, UIAction.Click, "Comenzar Test Drive");
                await navigationService.NavigateToAsync<TestDriveProcessingViewModel>();
                await navigationService.RemoveLastFromBackStackAsync();
            },
            ex => navigationService.NavigateToPopupAsync<TestDriveErrorViewModel>(
                (ex as CybenoServiceException)?.Error?.Message ?? "No pudimos activar tu Test Drive. Intentá nuevamente más tarde.", true),
            () =>
            {
                IsBusy = false;
                return Task.FromResult(true);
            });
        }
    }
}
