/*
 * Lists the saved cards of the current payment and routes each card action to a derived step.
 * Initialisation takes the transaction from navigation data, attaches select and delete commands
 * to each card in the payment info, and logs a card-count bucket. Selecting a card copies its
 * token, brand, mask and type into the transaction and opens either the CVV step or the
 * confirmation step. Deleting copies the card into the transaction and opens the delete step,
 * which reads the same shared transaction. Refresh re-initialises with the stored navigation data,
 * but only for the two derived types it names.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public abstract class PaymentCardsViewModel<T> : BasePaymentViewModel<T> where T : PaymentData
    {
        private bool dataUnavailable;

        public bool DataUnavailable
        {
            get => dataUnavailable;
            set => SetPropertyValue(ref dataUnavailable, value);
        }

        private bool stopStatusIndicator;

        public bool StopStatusIndicator
        {
            get => stopStatusIndicator;
            set => SetPropertyValue(ref stopStatusIndicator, value);
        }

        private bool stopUpdatingIndicator;

        public bool StopUpdatingIndicator
        {
            get => stopUpdatingIndicator;
            set => SetPropertyValue(ref stopUpdatingIndicator, value);
        }

        /// <summary>
        /// Navigation data used by the refresh command; refresh does nothing while it is null. It
        /// is not assigned in this class.
        /// </summary>
        internal object navData;

        private ObservableCollection<WalletItem> cards;

        public ObservableCollection<WalletItem> Cards
        {
            get => cards;
            set => SetPropertyValue(ref cards, value);
        }

        public IAsyncCommand AddCardCommand => new AsyncCommand(AddCardAsync);
        public IAsyncCommand RefreshCardsCommand => new AsyncCommand(InitializeCards);

        protected PaymentCardsViewModel(IPaymentsService paymentsService, ISettings settings) : base(paymentsService, settings) {}

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            await ManageCards();
        }

        private async Task ManageCards()
        {
            // Without a transaction the page shows the unavailable state and stops the updating
            // indicator instead of listing cards.
            if (transaction == null)
            {
                DataUnavailable = true;
                StopUpdatingIndicator = true;
                return;
            }

            // SetItemsCommands is lazy, so the commands are attached while the collection copies
            // the sequence. The count below enumerates the card source again.
            var cardItems = SetItemsCommands();
            Cards = new ObservableCollection<WalletItem>(cardItems);

            var cardsCount = transaction.Info.Cards.Count();
            await ManageEvt(cardsCount);
        }

        private async Task InitializeCards()
          {
            // The page's status indicator asks for a refresh as soon as it is bound, before the
            // first load has handed over the transaction; that first load does the work.
            if (navData == null) return;
            // Refresh dispatches by runtime type, so any other derived class gets no refresh.
            if (this is RechargeNativeCardsViewModel)
            {
                await (this as RechargeNativeCardsViewModel).InitializeAsync(navData);
            }
            else if (this is BillPaymentCardsViewModel)
            {
                await (this as BillPaymentCardsViewModel).InitializeAsync(navData);
            }
        }

        /// <summary>
        /// Zero cards logs nothing. Example: 1 card logs the one-card label, 2 logs the two-card
        /// label and 5 logs the more-than-two label.
        /// </summary>
        private async Task ManageEvt(int cardsCount)
        {
            if (cardsCount > 0)
            {
                string cardLabel = string.Empty;
                if (cardsCount == 1)
                {
                    cardLabel = "1 tarjeta";
                }
                else if (cardsCount == 2)
                {
                    cardLabel = "2 tarjetas";
                }
                else
                {
                    cardLabel = "Más de 2 tarjetas";
                }
                await analyticsService.TrackEventAsync(this, UIAction.Info, cardLabel);
            }
        }

        /// <summary>
        /// Mutates the card objects from the payment info in place, so the listed items and the
        /// transaction's cards are the same instances.
        /// </summary>
        private IEnumerable<WalletItem> SetItemsCommands() => transaction.Info.Cards.Select(c =>
        {
            c.SelectCardCommand = new Command(() => SelectCardAsync(c));
            c.DeleteCardCommand = new Command(() => DeleteCardAsync(c));

            // Allow to remove all cards
            c.AllowRemove = true;

            return c;
        });

        public void SelectCardAsync(WalletItem obj)
        {
            // Null or expired cards are ignored, so tapping an expired card does nothing.
            if (obj == null || obj.Expired)
            {
                return;
            }

            transaction.Data.CardToken = obj.Token;
            transaction.Data.CardBrand = obj.Brand;
            transaction.Data.CardNumber = obj.Mask;
            // The mask serves as both card number and mask. The confirmation step later takes the
            // last four characters of the card number.
            transaction.Data.CardType = obj.CardType;
            transaction.Data.Mask = obj.Mask;

            // Navigation is queued on the main thread and not awaited, so this method returns
            // before the next step opens.
            ExecuteOnMainThread(async () =>
            {
                if (obj.RequiresCVV)
                {
                    await GoToCvvAsync();
                }
                else
                {
                    await GoToConfirmationAsync();
                }
            });
        }

        private void DeleteCardAsync(WalletItem obj)
        {
            if (obj == null)
            {
                return;
            }

            transaction.Data.CardToken = obj.Token;
            transaction.Data.CardBrand = obj.Brand;
            transaction.Data.CardNumber = obj.Mask;
            // Unlike selecting, deleting also copies the due date, which the delete popup shows,
            // and it does not skip expired cards.
            transaction.Data.CardDueDate = obj.DueDate;
            transaction.Data.CardType = obj.CardType;
            transaction.Data.Mask = obj.Mask;

            // The info's cards are replaced by the listed collection, so the delete step filters
            // the same items shown here.
            transaction.Info.Cards = Cards;

            ExecuteOnMainThread(async () => await GoToDeleteCardAsync());
        }

        public abstract Task GoToCvvAsync();

        public abstract Task GoToConfirmationAsync();

        public abstract Task GoToDeleteCardAsync();

        public abstract Task GoToAddCardAsync();

        private Task AddCardAsync()
        {
            return TryExecute(() =>
            {
                // Navigation and the click event start together, and a fault in either reaches the
                // TryExecute wrapper.
                return Task.WhenAll(
                    GoToAddCardAsync(),
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Agregar tarjeta")
                );
            });
        }
    }
}
