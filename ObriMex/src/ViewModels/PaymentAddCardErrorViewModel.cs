/*
 * Error popup shown after a failed add-card attempt. Derived classes supply the text, the
 * description and the add-card navigation. The add-card command closes this popup, runs that
 * navigation and then logs the click. Both base services are passed as null, so payments service
 * and settings are unavailable here.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using ObriMex.Models;
using ObriMex.Services;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public abstract class PaymentAddCardErrorViewModel<T> : BasePaymentViewModel<T> where T : PaymentData
    {
        public abstract string Text { get; }
        public abstract string Description { get; }

        public ResultType Result => ResultType.Error;

        public IAsyncCommand AddCardCommand => new AsyncCommand(InternalAddCardAsync);

        protected PaymentAddCardErrorViewModel() : base(null, null) {}

        private Task InternalAddCardAsync()
        {
            return TryExecute(async () =>
            {
                await CloseCommand.ExecuteAsync();
                await AddCardAsync();

                await analyticsService.TrackEventAsync(this, UIAction.Click, "Agregar tarjeta");
            });
        }

        protected abstract Task AddCardAsync();
    }
}
