/*
 * Offers one command that opens the chat page by navigating to ChatWebViewModel inside TryExecute.
 */
using Xamarin.Forms;
using System.Windows.Input;

namespace ObriMex.ViewModels
{
    public class EnterChatViewModel : BaseViewModel
    {
        public IAsyncCommand InitChatCommand => new AsyncCommand(() =>
        {
            return TryExecute(() =>
            {
                return navigationService.NavigateToAsync<ChatWebViewModel>();
            });
        });
    }
}
