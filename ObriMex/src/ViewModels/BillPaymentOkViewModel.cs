/*
 * Success popup shown after a bill payment. On initialization it records an analytics event and
 * builds the formatted success text from the amount in the BillPaymentData it receives.
 */
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils.Messages;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class BillPaymentOkViewModel : ResultViewModel
    {
        public override string Text => "¡Listo!";

        public override ResultType Result => ResultType.Success;

        FormattedString description;
        public FormattedString Description
        {
            get => description;
            set => SetPropertyValue(ref description, value);
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            // Any other navigation data, including null, leaves Description unset and records no
            // analytics event.
            if (!(navigationData is BillPaymentData data))
            {
                return;
            }

            await analyticsService.TrackEventAsync<BillPaymentOkViewModel>(this, UIAction.Ok, "Pago de factura");

            Description = BillPayment.SuccessDescription(data.Amount);
        }
    }
}
