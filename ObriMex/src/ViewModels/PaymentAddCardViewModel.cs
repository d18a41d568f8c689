/*
 * Hosts the external card-registration page in a web view. On initialisation it loads the payment
 * config for the signed-in user's phone and builds an HTML form of hidden fields from that config
 * and from the transaction's session token, phone and payment id. An inline script then submits
 * the form to the config's action URL. Navigation events drive the busy indicator. When a page
 * under the config's return URL finishes loading, the status query parameter decides between
 * re-initialising the current page with refreshed payment info and the derived error handler.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using static Xamarin.Forms.WebNavigationResult;

namespace ObriMex.ViewModels
{
    public abstract class PaymentAddCardViewModel<T> : BasePaymentViewModel<T> where T : PaymentData
    {
        /// <summary>
        /// Null until the config call returns. The navigated handler checks it, so return-URL
        /// detection is skipped until then.
        /// </summary>
        private PaymentConfig config;

        private Xamarin.Forms.HtmlWebViewSource addCardHtml;

        public Xamarin.Forms.HtmlWebViewSource AddCardHtml
        {
            get => addCardHtml;
            set => SetPropertyValue(ref addCardHtml, value);
        }

        public double WebViewHeight => App.ScreenHeight - 96;

        public double ScreenWidth => App.ScreenWidth;

        public ICommand NavigatingCommand => new Xamarin.Forms.Command<Xamarin.Forms.WebNavigatingEventArgs>(NavigatingAsync);
        public ICommand NavigatedCommand => new Xamarin.Forms.Command<Xamarin.Forms.WebNavigatedEventArgs>(NavigatedAsync);

        protected PaymentAddCardViewModel(IPaymentsService paymentsService, ISettings settings) : base(paymentsService, settings) {}

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            await RedirectToGeopay();
        }

        private Task RedirectToGeopay()
        {
            return TryExecute(async () =>
            {
                config = await paymentsService.GetConfigAsync<T>(authenticationManager.AuthenticatedUser.MobilePhone);

                // The script submits the form as soon as the page parses it, so the web view moves
                // straight on to the action URL. A submit failure is shown as a JavaScript alert.
                var scriptContent = "<script> try { document.getElementById('rc_recarga_form').submit(); } catch (err) { alert(err.message); } </script> ";
                var formElements = $"<input type='hidden' name='sessionToken' value='{transaction.Data.SessionToken}'>";
                formElements = $"{formElements}<input type='hidden' name='netId' value='{config.NetId}'>";
                formElements = $"{formElements}<input type='hidden' name='cssFileName' value='{config.CssFileName}'>";
                formElements = $"{formElements}<input type='hidden' name='excludeAppCss' value='{config.ExcludeAppCss}'>";
                formElements = $"{formElements}<input type='hidden' name='firstName' value=''>";
                formElements = $"{formElements}<input type='hidden' name='lastName' value=''>";
                formElements = $"{formElements}<input type='hidden' name='email' value=''>";
                formElements = $"{formElements}<input type='hidden' name='phone' value='{transaction.Data.MobilePhone}'>";
                formElements = $"{formElements}<input type='hidden' name='commerceOperation' value='{transaction.Data.PaymentId}'>";
                formElements = $"{formElements}<input type='hidden' name='callbackUrl' value='{config.CallbackUrl}'>";
                formElements = $"{formElements}<input type='hidden' name='callbackUrlSuffix' value=''>";
                formElements = $"{formElements}<input type='hidden' name='propFileName' value='{config.PropFileName}'>";

                // The script sits inside the form after the fields, so the form element already
                // exists when the script runs.
                var html = $"<html><body><form id='rc_recarga_form' action='{config.ActionURL}' method='post'>{formElements} {scriptContent}</form></body></html>";

                AddCardHtml = new Xamarin.Forms.HtmlWebViewSource
                {
                    Html = html
                };
            });
        }

        private void NavigatingAsync(Xamarin.Forms.WebNavigatingEventArgs args)
        {
            // Busy turns on for every navigation except those to the fingerprint URL checked here,
            // which leave busy off.
            IsBusy = !(args.Url.Contains("https://h.online-metrix.net/fp"));
        }

        private void NavigatedAsync(Xamarin.Forms.WebNavigatedEventArgs args)
        {
            // Only a successful load of a URL starting with the return URL, compared
            // case-insensitively, ends the flow. Every other completed navigation just clears
            // busy.
            if (args.Result == Success && config != null && args.Url.StartsWith(config.ReturnUrl, System.StringComparison.CurrentCultureIgnoreCase))
            {
                // The follow-up runs on a worker task that is not awaited, so its errors are
                // caught inside it rather than by the event's caller.
                Task.Run(async () =>
                {
                    try
                    {
                        await CloseCommand.ExecuteAsync();

                        var pattern = "status=";
                        // Captures the status value up to the next ampersand. Example: a return
                        // URL with ?status=OK&x=1 captures status=OK, which is lower-cased and
                        // stripped to ok, so the success branch runs. A URL with no status
                        // parameter gives no captures and also takes the success branch.
                        var match = Regex.Match(args.Url, $"{pattern}([^&]*)");
                        if (match != null && match.Captures.Count > 0 && match.Captures[0].ToString().ToLower().Replace(pattern, string.Empty) != "ok")
                        {
                            await OnErrorAsync();
                        }
                        else
                        {
                            // transacAux is the same object as transaction, so the fetched payment
                            // info is stored on the shared transaction before it is handed to the
                            // current page.
                            var transacAux = transaction;
                            transacAux.Info = await paymentsService.GetPaymentAsync<T>(transaction.Data);

                            await navigationService.ReInitCurrentPage(transacAux);
                            IsBusy = false;
                        }
                    }
                    catch (System.Exception)
                    {
                        IsBusy = false;
                        await OnErrorAsync();
                    }
                });
            }
            else
            {
                IsBusy = false;
            }
        }

        public abstract Task OnErrorAsync();
    }
}
