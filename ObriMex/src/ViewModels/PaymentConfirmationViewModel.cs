/*
 * Shows the confirmation step of a card payment and submits it. Initialisation copies the phone,
 * amount, brand and a last-four-digits label from the transaction. For Visa cards it first loads
 * the payment config; setting the phone then builds a hidden device-fingerprint page from the
 * config's org id and the session token, and busy stays on for four seconds while it loads. The
 * confirm command logs a click and sends the transaction data to the payments service. On success
 * it navigates to the main page and calls the derived success hook; on a rejected response or an
 * exception it calls the derived error hook.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using static Xamarin.Forms.FormattedString;

namespace ObriMex.ViewModels
{
    public abstract class PaymentConfirmationViewModel<T> : BasePaymentViewModel<T> where T : PaymentData
    {
        private readonly bool useFingerprinting = true;

        private string mobilePhone;

        public string MobilePhone
        {
            get => mobilePhone;
            set
            {
                SetPropertyValue(ref mobilePhone, value);
                // Every phone assignment rebuilds the fingerprint page, so the config must already
                // be loaded when the phone is set, as InitializeAsync ensures.
                SetFingerprintHtml();
            }
        }

        private PaymentConfig paymentConfig;
        private string amount;

        public string Amount
        {
            get => amount;
            set => SetPropertyValue(ref amount, value);
        }

        private Xamarin.Forms.FormattedString cardNumber;

        public Xamarin.Forms.FormattedString CardNumber
        {
            get => cardNumber;
            set => SetPropertyValue(ref cardNumber, value);
        }

        private string cardBrand;

        public string CardBrand
        {
            get => cardBrand;
            set => SetPropertyValue(ref cardBrand, value);
        }

        private Xamarin.Forms.HtmlWebViewSource fingerprintHtml;

        public Xamarin.Forms.HtmlWebViewSource FingerprintHtml
        {
            get => fingerprintHtml;
            set => SetPropertyValue(ref fingerprintHtml, value);
        }

        protected PaymentConfirmationViewModel(IPaymentsService paymentsService, ISettings settings) : base(paymentsService, settings) {}

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            await TryExecute(async () =>
            {
                // Only Visa, case-insensitive, fetches the config; for other brands paymentConfig
                // stays null and no fingerprint page is built. The busy state set here is cleared
                // by the fingerprint task, or right away when no config was loaded.
                if (transaction.Data.CardBrand.ToLower() == "visa" && useFingerprinting)
                {
                    IsBusy = true;
                    try
                    {
                        paymentConfig = await paymentsService.GetConfigAsync<T>(transaction.Data.MobilePhone);
                    }
                    finally
                    {
                        // Busy stays on only when a config arrived, and the fingerprint task then
                        // clears it. After a failed or empty load it is cleared here, and any
                        // exception still propagates to TryExecute, skipping the assignments
                        // below.
                        IsBusy = paymentConfig != null;
                    }
                }

                MobilePhone = transaction.Data.MobilePhone;
                Amount = transaction.Data.Amount;

                // The label uses the last four characters of the card number, so a number shorter
                // than four characters makes Substring throw. Example: a number ending in 1234
                // shows Terminación followed by 1234 in medium weight.
                CardNumber = new Xamarin.Forms.FormattedString
                {
                    Spans =
                    {
                        "Terminación ".ToFormattedString(),
                        transaction.Data.CardNumber.Substring(transaction.Data.CardNumber.Length - 4, 4).ToFormattedString(isMedium: true)
                    }
                };

                CardBrand = transaction.Data.CardBrand;
            });
        }

        private void SetFingerprintHtml()
        {
            // Does nothing until transaction, config and settings are all present, so non-Visa
            // cards get no fingerprint page.
            if (transaction != null && paymentConfig != null && settings != null)
            {
                // Runs on a worker task that is not awaited. The property is assigned from that
                // task, and busy is cleared after a fixed 4000 ms wait.
                Task.Run(async () =>
                {
                    var html = "<head>";
                    // Each of the three resources sends the same org id and session id query pair
                    // to the configured fingerprint host.
                    html = $"{html}<script id='thm_fp' name='movie' type='application/x-shockwave-flash' src='{settings.Geopay.FingerprintUrl}/fp.swf?org_id={paymentConfig.OrgID}&session_id={transaction.Data.SessionToken}'></script>";
                    html = $"{html}<script id='fcheck' charset='utf-8' type='text/javascript' async='false' src='{settings.Geopay.FingerprintUrl}/check.js?org_id={paymentConfig.OrgID}&session_id={transaction.Data.SessionToken}'></script>";
                    html = $"{html}</head>";

                    html = $"{html}<body>";
                    html = $"{html}<img style='-webkit-user-select:none;' src='{settings.Geopay.FingerprintUrl}/clear.png?org_id={paymentConfig.OrgID}&session_id={transaction.Data.SessionToken}&m=2'>";
                    html = $"{html}</body>";

                    FingerprintHtml = new Xamarin.Forms.HtmlWebViewSource
                    {
                        Html = html
                    };

                    await Task.Delay(4000);

                    IsBusy = false;
                });
            }
        }

        public IAsyncCommand ConfirmCommand => new Xamarin.Forms.AsyncCommand(RechargeAsync);

        private Task RechargeAsync()
        {
            return TryExecuteBusy(async () =>
            {
                await analyticsService.TrackEventAsync(this, UIAction.Click, "Confirmar");

                var response = await paymentsService.ConfirmPaymentAsync<T>(transaction.Data);
                // The success hook runs only after navigation to the main view model completes.
                if (response.IsSuccessful)
                {
                    await navigationService.NavigateToAsync<MainViewModel>(isRoot: false);
                    await OnSuccess();
                }
                else
                {
                    await OnError();
                }
            },
            async ex =>
            {
                // Exceptions, including one from the analytics call, go to the same error hook as
                // a rejected response.
                await OnError();
            });
        }

        public abstract Task OnSuccess();
        public abstract Task OnError();
    }
}
