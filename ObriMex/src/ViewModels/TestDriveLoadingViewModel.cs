/*
 * Fetches the user's Test Drive status and routes to the page for that status. GetStatusAsync
 * passes SetStatusAsync to the manager as a callback and only stores a returned result with data.
 * The navigation itself happens only in SetStatusAsync.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Models;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class TestDriveLoadingViewModel : BaseViewModel
    {
        private readonly ITestDriveManager testDriveManager;
        private Result<TestDriveStatus> statusResult;

        public TestDriveLoadingViewModel(ITestDriveManager testDriveManager) : base()
        {
            this.testDriveManager = testDriveManager;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            await GetStatusAsync();
        }

        protected Task GetStatusAsync()
        {
            return TryExecute(async () =>
            {
                var result = await testDriveManager.GetStatusAsync(authenticationManager.AuthenticatedUser.MobilePhone, SetStatusAsync);
                if (result != null && result.Data != null)
                {
                    statusResult = result;
                }
            });
        }

        /// <summary>
        /// Requires statusResult to be set, either from this call's result or from an earlier
        /// store; otherwise reading statusResult.Data throws inside TryExecute. A passed exception
        /// is rethrown the same way, and the error handler below does nothing further.
        /// </summary>
        protected Task SetStatusAsync(Result<TestDriveStatus> result, Exception exception)
        {
            return TryExecute(async () =>
            {
                if (exception != null)
                {
                    throw exception;
                }
                if (result != null && result.Data != null)
                {
                    statusResult = result;
                }

                var navigated = true;

                // Inactive, Processing, Active and Completed each open their own page. Active
                // receives the whole Result and Completed receives only its Data. Any other status
                // navigates back instead.
                switch (statusResult.Data.Status)
                {
                    case TestDriveStatus.ActivationStatus.Inactive:
                        await navigationService.NavigateToAsync<TestDriveTrialViewModel>(isRoot: false);
                        break;
                    case TestDriveStatus.ActivationStatus.Processing:
                        await navigationService.NavigateToAsync<TestDriveProcessingViewModel>(isRoot: false);
                        break;
                    case TestDriveStatus.ActivationStatus.Active:
                        await navigationService.NavigateToAsync<TestDriveActiveViewModel>(statusResult);
                        break;
                    case TestDriveStatus.ActivationStatus.Completed:
                        await navigationService.NavigateToAsync<TestDriveResultViewModel>(statusResult.Data);
                        break;
                    default:
                        navigated = false;
                        await navigationService.NavigateBackAsync();
                        break;
                }
                // The last back-stack entry is removed only after a forward navigation, not after
                // NavigateBackAsync.
                if (navigated)
                {
                    await navigationService.RemoveLastFromBackStackAsync();
                }
            }, ex =>
            {
                return Task.CompletedTask;
            });
        }
    }
}
