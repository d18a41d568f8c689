/*
 * Base for popup view models, giving them a CloseCommand that pops the current popup through the
 * navigation service.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public abstract class BasePopupViewModel : BaseViewModel
    {
        public IAsyncCommand CloseCommand => new AsyncCommand(() => { return TryExecute(async () => await navigationService.PopPopupAsync()); });

        protected BasePopupViewModel() : base(null, null, null, null, null)
        {
        }
    }
}
