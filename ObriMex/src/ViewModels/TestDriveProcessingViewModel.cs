/*
 * Offers one command that marks the page busy and pushes MainViewModel as a non-root page inside
 * TryExecute. A new command is built on each read.
 */
using Xamarin.Forms;
using System.Windows.Input;

namespace ObriMex.ViewModels
{
    public class TestDriveProcessingViewModel : BaseViewModel
    {
        public IAsyncCommand NavigateHomeCommand =>
            new AsyncCommand(() => TryExecute(() =>
            {
                IsBusy = true;

                return navigationService.NavigateToAsync<MainViewModel>(isRoot: false);
            }));
    }
}
