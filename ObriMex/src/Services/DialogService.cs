/*
 * Shows alerts on the page the navigation service reports as current. It shows either an error
 * alert with one Ok button, or a two-button confirmation that runs a callback only when the accept
 * button is chosen.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.Services
{
    public class DialogService : IDialogService
    {
        protected readonly INavigationService navigationService;

        public DialogService(INavigationService navigationService)
        {
            this.navigationService = navigationService;
        }

        public async Task ShowErrorAsync(string message)
        {
            var currentPage = await this.navigationService.CurrentPage;

            if (currentPage != null)
            {
                // The alert is queued on the UI thread and not awaited, so ShowErrorAsync
                // completes before the user dismisses it.
                Device.BeginInvokeOnMainThread(() =>
                {
                    currentPage.DisplayAlert("Error", message, "Ok");
                });
            }
        }

        public async Task ShowConfirmAsync(string title, string message, string cancel, string accept, Action acceptAction)
        {
            var currentPage = await this.navigationService.CurrentPage;

            if (await currentPage.DisplayAlert(title, message, accept, cancel))
                acceptAction();
        }
    }
}
