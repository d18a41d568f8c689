/*
 * Popup that asks a business-line user for an account number. ValidateNumberCommand sends the
 * entered string to the authentication manager. A match records a success event, opens the bill
 * viewer and closes the popup; a mismatch records an error event and sets InvalidNumber.
 */
using System.Threading.Tasks;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ObriMex.Services;

namespace ObriMex.ViewModels
{
    [Preserve(AllMembers = true)]
    public class ValidateClientViewModel : BasePopupViewModel
    {
        /// <summary>
        /// Label used for the click, success and error events alike.
        /// </summary>
        private const string AnalyticsPage = "Validar Cliente";

        private string accountNumber;
        public string AccountNumber
        {
            get => accountNumber.NullAsEmpty();
            set => SetPropertyValue(ref accountNumber, value);
        }

        private bool invalidNumber;
        public bool InvalidNumber
        {
            get => invalidNumber;
            set => SetPropertyValue(ref invalidNumber, value);
        }

        public FormattedString Description
        {
            get => new FormattedString() {
                Spans =
                {
                    "Identificamos que tenés una línea empresarial. Por seguridad, te vamos a pedir que ingreses por única vez tu ".ToFormattedString("AppFont", "AppFontBold", 14, false),
                    "número de cuenta".ToFormattedString("AppFont", "AppFontBold", 14)
                }
            };
        }

        public FormattedString Help
        {
            get => new FormattedString()
            {
                Spans =
                {
                    "Podés obtener tu número de cuenta en la ".ToFormattedString("AppFont", "AppFontBold", 14, false),
                    "parte inferior de la factura ".ToFormattedString("AppFont", "AppFontBold", 14),
                    "o llamando al *712 opción 3.".ToFormattedString("AppFont", "AppFontBold", 14, false)
                }
            };
        }

        public ICommand ValidateNumberCommand => new AsyncCommand<string>(ValidateNumberAsync);

        private Task ValidateNumberAsync(string number)
        {
            // Cleared before each attempt so a previous error hides. If ValidateAccountAsync
            // throws, InvalidNumber stays false, because only a false result reaches the line that
            // sets it.
            InvalidNumber = false;
            return TryExecuteBusy(async () =>
            {
                // Analytics calls are not awaited, so they do not delay validation or navigation.
                analyticsService.TrackEventAsync(this, UIAction.Click, AnalyticsPage);

                if (await authenticationManager.ValidateAccountAsync(number))
                {
                    analyticsService.TrackEventAsync(this, UIAction.Ok, AnalyticsPage);
                    // The bill viewer is pushed before the popup is popped, and the return skips
                    // the error marking below.
                    await navigationService.NavigateToAsync<BillViewerViewModel>();
                    await navigationService.PopPopupAsync();
                    return;
                }

                analyticsService.TrackEventAsync(this, UIAction.Error, AnalyticsPage);
                InvalidNumber = true;
            });
        }
    }
}
