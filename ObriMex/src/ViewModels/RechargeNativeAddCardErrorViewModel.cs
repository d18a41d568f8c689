/*
 * Error popup for a failed card addition during a recharge; retrying reopens the add-card popup
 * with the same transaction, so the chosen number and amount carry over.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Utils;

namespace ObriMex.ViewModels
{
    public class RechargeNativeAddCardErrorViewModel : PaymentAddCardErrorViewModel<RechargeData>
    {
        public override string Text => "Lo sentimos";

        public override string Description => "No pudimos agregar tu tarjeta. Intentalo de nuevo.";

        protected override Task AddCardAsync()
        {
            return TryExecute(async () =>
            {
                await navigationService.NavigateToPopupAsync<RechargeNativeAddCardViewModel>(transaction);
            });
        }

    }
}
