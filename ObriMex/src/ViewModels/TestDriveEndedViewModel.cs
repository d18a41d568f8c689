/*
 * A popup that keeps the TestDriveStatus it was opened with, or null for any other value. On
 * ViewResultsCommand it opens TestDriveResultViewModel with that status and then closes itself.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using ObriMex.Models;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class TestDriveEndedViewModel : BasePopupViewModel
    {
        private TestDriveStatus testDriveStatus;

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            testDriveStatus = navigationData as TestDriveStatus;
        }

        public IAsyncCommand ViewResultsCommand => new AsyncCommand(ViewResultsAsync);

        private Task ViewResultsAsync()
        {
            return TryExecute(async () =>
            {
                await navigationService.NavigateToAsync<TestDriveResultViewModel>(testDriveStatus);
                // Closing runs only after the navigation completes, so a navigation that throws
                // leaves the popup open.
                await CloseCommand.ExecuteAsync();
            });
        }
    }
}
