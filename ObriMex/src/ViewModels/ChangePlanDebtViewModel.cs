/*
 * Error result shown when a plan change requires bills to be paid first. It offers a pay-bill
 * action that opens the bill web view and a cancel action; both log the click to analytics and
 * close this popup.
 */
using ObriMex.Services;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class ChangePlanDebtViewModel : ResultViewModel
    {
        private bool testDriveWorkflow;

        public ChangePlanDebtViewModel(bool testDriveWorkflow = true)
        {
            this.testDriveWorkflow = testDriveWorkflow;
        }

        public override string Text => "Lo sentimos";

        public override Models.ResultType Result => Models.ResultType.Error;

        public string Description => "Para completar esta acción tenés que tener tus facturas pagas.";

        public IAsyncCommand PayBillCommand => new AsyncCommand(PayBillAsync);

        public IAsyncCommand CancelCommand => new AsyncCommand(CancelAsync);

        private Task PayBillAsync()
            => TryExecute(async () =>
            {
                // Analytics and navigation run at the same time. The popup closes only after both
                // have finished.
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Pagar factura"),
                    navigationService.NavigateToAsync<BillWebViewModel>(false));
                await CloseCommand.ExecuteAsync();
            });

        private Task CancelAsync()
            => TryExecute(async () =>
            {
                // Here closing runs at the same time as the analytics event instead of after it.
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Cancelar"),
                    CloseCommand.ExecuteAsync());
            });
    }
}
