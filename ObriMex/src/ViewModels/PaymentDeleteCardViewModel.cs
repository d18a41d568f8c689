/*
 * Confirms deletion of the card chosen on the cards page, showing that single card from the shared
 * transaction. Accepting deletes the card through the payments service and removes it by token
 * from the payment info's card list. It then re-initialises the current page with the updated
 * transaction and closes. Settings are passed as null, so the steps from settings stay null.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;

namespace ObriMex.ViewModels
{
    public class PaymentDeleteCardViewModel<T> : BasePaymentViewModel<T> where T : PaymentData
    {
        private ObservableCollection<WalletItem> cards;

        public ObservableCollection<WalletItem> Cards
        {
            get => cards;
            set => SetPropertyValue(ref cards, value);
        }

        public IAsyncCommand AcceptCommand => new Xamarin.Forms.AsyncCommand(AcceptAsync);
        public IAsyncCommand CancelCommand => CloseCommand;

        public PaymentDeleteCardViewModel(IPaymentsService paymentsService) : base(paymentsService, null) {}

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            Cards = new ObservableCollection<WalletItem>()
            {
                new WalletItem()
                {
                    Token = transaction.Data.CardToken,
                    Brand = transaction.Data.CardBrand,
                    Mask = transaction.Data.CardNumber,
                    DueDate = transaction.Data.CardDueDate
                }
            };
        }

        private Task AcceptAsync()
        {
            return TryExecuteBusy(async () =>
            {
                await paymentsService.DeleteCreditCardAsync<T>(transaction.Data);

                // The filter is deferred and compares against transaction.Data.CardToken each time
                // it is enumerated; ToList fixes only the source list. Example: with tokens A, B
                // and C and A selected, the page receives B and C.
                transaction.Info.Cards = transaction.Info.Cards.ToList().Where(i => i.Token != transaction.Data.CardToken);

                await navigationService.ReInitCurrentPage(transaction);

                await analyticsService.TrackEventAsync(this, UIAction.Click, "Borrar tarjeta");

                await CloseCommand.ExecuteAsync();
            },
            CloseCommand.ExecuteAsync);
        }
    }
}
