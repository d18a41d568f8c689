/*
 * Error result shown after a recharge fails. The wording depends on the signed-in user's plan
 * type: prepaid users get the cash-advance messages, and every other plan type gets the recharge
 * messages. It offers a card recharge through a web view or a cancel action.
 */
namespace ObriMex.ViewModels
{
    using ObriMex.Models;
    using System.Windows.Input;
    using ObriMex.Services;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    public class RechargeErrorViewModel : ResultViewModel
    {
        /// <summary>
        /// AuthenticatedUser is read on every access, so a user must be signed in whenever the view
        /// reads this text.
        /// </summary>
        public override string Text => (authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid) ? "No pudimos acreditar tu adelanto" : "No pudimos realizar tu recarga";

        public override ResultType Result => ResultType.Error;

        public string Description => (authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid) ? "Tenés un adelanto SOS pendiente de pago o más de $1000 de saldo." : "Quizás tengas facturas pendientes o aún no cumpliste 3 meses de contrato.";

        public IAsyncCommand RechargeOnlineCommand => new AsyncCommand(RechargeOnlineAsync);

        public IAsyncCommand CancelCommand => new AsyncCommand(CancelAsync);

        private Task RechargeOnlineAsync()
            => TryExecute(async () =>
            {
                // Opens the card-recharge web view while logging the click, then closes this popup
                // after both have finished.
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Recargar con Tarjeta"),
                    navigationService.NavigateToAsync<RechargeWebViewModel>(false));
                await CloseCommand.ExecuteAsync();
            });

        private Task CancelAsync()
            => TryExecute(async () =>
            {
                // Logs the click and closes the popup at the same time.
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Cancelar"),
                     CloseCommand.ExecuteAsync());
            });
    }
}
