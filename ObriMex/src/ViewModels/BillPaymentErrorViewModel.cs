/*
 * Fixed error result shown when a bill payment fails; both texts are constants and the result type
 * is Error.
 */
using ObriMex.Models;

namespace ObriMex.ViewModels
{
    public class BillPaymentErrorViewModel : ResultViewModel
    {
        public override string Text => "Lo sentimos";

        public override ResultType Result => ResultType.Error;

        public string Description => "No pudimos completar tu pago.";
    }
}
