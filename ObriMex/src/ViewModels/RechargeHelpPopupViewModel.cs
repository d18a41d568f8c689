/*
 * Help popup explaining the credit recharge, with two content variants chosen by the signed-in
 * user's plan type: prepaid, or any other type. Title, ButtonText and Description each check
 * PlanType on every read, so they stay in step with each other. The action button is built in
 * InitializeAsync around a command passed in as navigation data. Pressing it runs that command and
 * then closes the popup.
 */
using ObriMex.Models;
using System;
using ObriMex.Resources;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RechargeHelpPopupViewModel : BasePopupViewModel
    {
        private ICommand buttonCommand;

        /// <summary>
        /// Null until InitializeAsync has run.
        /// </summary>
        public ICommand ButtonCommand
        {
            get => buttonCommand;
            set => SetPropertyValue(ref buttonCommand, value);
        }

        //Content
        public FormattedString Description
        {
            get
            {
                // Spans alternate between plain text and text with the extra true argument,
                // forming one sentence stream. The "\n \n" inside a span splits the prepaid text
                // into two paragraphs.
                if (authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid)
                {
                    return new FormattedString
                    {
                        Spans =
                        {
                        "Si te quedaste ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14),
                        "sin saldo, ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true),
                        "Cybeno te lo adelanta y lo ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14),
                        "pagás con la siguiente recarga. \n \n ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true),
                        "En caso de abonarlo ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14),
                        "dentro de las 48 hs ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true),
                        "de pedido, el servicio ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14),
                        "no tiene costo. ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true),
                        "En caso contrario se te cobrará ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14),
                        "$10 IVA inc.".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true)
                        }
                    };
                }
                else
                {
                    // This variant applies to every plan type other than prepaid and uses six
                    // alternating spans.
                    return new FormattedString
                    {
                        Spans =
                        {
                        "Cybeno te permite solicitar una ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14),
                        "recarga a crédito ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true),
                        "con un ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14),
                        "vencimiento de 30 días ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true),
                        "y pagarla como un adicional en tu ".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14),
                        "próxima factura.".ToFormattedString(AppFonts.AppFont, AppFonts.AppFontBold, 14, true)
                        }
                    };
                }
            }
        }

        /// <summary>
        /// The two titles match the two Description branches and use the same PlanType test.
        /// </summary>
        public string Title
        {
            get
            {
                if (authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid)
                {
                    return "Adelanto SOS";
                }
                else
                {
                    return "Recarga en factura";
                }
            }
        }

        /// <summary>
        /// The button label follows the same prepaid or other split as Title.
        /// </summary>
        public string ButtonText
        {
            get
            {
                if (authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid)
                {
                    return "Pedir Adelanto SOS";
                }
                else
                {
                    return "Recargar en factura";
                }
            }
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            // The caller must pass an ICommand as navigation data. It is executed with a null
            // parameter when the button is pressed.
            ButtonCommand = new Command(() =>
            {
                (navigationData as ICommand).Execute(null);
                // The pop call is not awaited, so the button handler returns before the popup has
                // finished closing.
                navigationService.PopPopupAsync();
            });
        }
    }
}
