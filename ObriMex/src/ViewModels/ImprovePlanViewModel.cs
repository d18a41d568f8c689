/*
 * Plan popup for the improve-plan flow. Its change command, assigned once in the constructor,
 * opens the improve-plan change popup for the current Plan and records the click after that
 * navigation completes.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    [Preserve(AllMembers = true)]
    public class ImprovePlanViewModel : BasePlanPopup
    {
        public ImprovePlanViewModel(ISettings settings) : base(settings)
        {
            ChangePlanCommand = ChangePlanCmd();
        }

        public IAsyncCommand ChangePlanCmd()
        {
            return new AsyncCommand(async () =>
            {
                await navigationService.NavigateToPopupAsync<ImprovePlanChangePlanViewModel>(Plan);
                await analyticsService.TrackEventAsync(this, UIAction.Click, "Cambiarme a este plan");
            });
        }
    }
}
