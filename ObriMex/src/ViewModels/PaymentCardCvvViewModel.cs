/*
 * Collects the card security code for a saved card. The verify command, under the busy wrapper,
 * copies the entered code into the transaction data, awaits the derived verification step and then
 * closes the popup. Both base services are passed as null.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using ObriMex.Models;
using static Xamarin.Forms.FormattedString;

namespace ObriMex.ViewModels
{
    public abstract class PaymentCardCvvViewModel<T> : BasePaymentViewModel<T> where T : PaymentData
    {
        private string cvv;

        public string Cvv
        {
            get => cvv.NullAsEmpty();
            set => SetPropertyValue(ref cvv, value);
        }

        public Xamarin.Forms.FormattedString Info => new Xamarin.Forms.FormattedString
        {
            Spans =
            {
                "Podrás encontrar este código de ".ToFormattedString(),
                "tres dígitos".ToFormattedString(isMedium: true),
                " en el dorso de tu tarjeta".ToFormattedString()
            }
        };

        public IAsyncCommand VerifyCommand => new Xamarin.Forms.AsyncCommand(VerifyAsync);

        protected PaymentCardCvvViewModel() : base(null, null) {}

        public abstract Task OnVerfiyAsync();

        private Task VerifyAsync()
        {
            return TryExecuteBusy(async () =>
            {
                transaction.Data.CardSecurityCode = Cvv;
                // Close runs only after verification completes. If verification throws, the busy
                // wrapper handles the error and this command does not close the popup.
                await OnVerfiyAsync();
                await CloseCommand.ExecuteAsync();
            });
        }
    }
}
