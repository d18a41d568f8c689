/*
 * A plan popup whose ChangePlanCommand, assigned in the constructor, opens
 * TestDriveChangePlanViewModel as a popup with the current Plan and then records the click.
 */
using ObriMex.Models;
using System.Windows.Input;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class TestDrivePlanViewModel : BasePlanPopup
    {
        public TestDrivePlanViewModel(ISettings settings) : base(settings)
        {
            ChangePlanCommand = ChangePlanCmd();
        }

        public IAsyncCommand ChangePlanCmd()
        {
            return new AsyncCommand(async () =>
            {
                await navigationService.NavigateToPopupAsync<TestDriveChangePlanViewModel>(Plan);
                // Tracking waits for the popup navigation, so the click isn't recorded if that
                // navigation throws.
                await analyticsService.TrackEventAsync(this, UIAction.Click, "Cambiarme a este plan");
            });
        }
    }
}
