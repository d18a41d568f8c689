/*
 * Error popup for a failed card add during bill payment; its retry reopens the add-card popup with
 * the same transaction, and TryExecute logs any navigation failure.
 */
using ObriMex.Models;
using System;
using System.Threading.Tasks;

namespace ObriMex.ViewModels
{
    public class BillPaymentAddCardErrorViewModel : PaymentAddCardErrorViewModel<BillPaymentData>
    {
        public override string Text => "Lo sentimos";

        public override string Description => "No pudimos agregar tu tarjeta. Intentalo de nuevo.";

        protected override Task AddCardAsync()
        {
            return TryExecute(async () =>
            {
                await navigationService.NavigateToPopupAsync<BillPaymentAddCardViewModel>(transaction, animate: true);
            });
        }
    }
}
