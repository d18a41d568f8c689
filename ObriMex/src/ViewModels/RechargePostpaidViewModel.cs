/*
 * Loads the postpaid recharge amounts for the signed-in user's phone and turns them into option
 * rows sorted from highest to lowest amount. GetOptionsAsync hides the options and disables
 * confirmation. It then awaits the manager, which is also handed SetOptionsAsync as a callback
 * taking a result and an exception. Both paths fill the same Options collection and visibility
 * flags.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RechargePostpaidViewModel : BaseRechargeViewModel
    {
        /// <summary>
        /// Rebuilt on every read. The last argument is true for the 30-day and next-bill phrases
        /// and false for the connecting text.
        /// </summary>
        public FormattedString FooterText => new FormattedString()
        {
            Spans =
            {
                "El monto seleccionado tiene un ".ToFormattedString("AppFont", "AppFontBold", 14d, false), "vencimiento de 30 días ".ToFormattedString("AppFont", "AppFontBold", 14d, true),
                "y se agregará como un adicional en tu ".ToFormattedString("AppFont", "AppFontBold", 14d, false),  "próxima factura.".ToFormattedString("AppFont", "AppFontBold", 14d, true)
            }
        };

        public RechargePostpaidViewModel(IRechargeManager rechargeManager) : base(rechargeManager)
        {
            Title = "RECARGAR EN FACTURA";
            Icon = "icRecargaSos.png";
        }

        protected override Task GetOptionsAsync()
        {
            CanConfirm = false;
            OptionsVisible = false;
            return TryExecute(async () =>
            {
                var result = await rechargeManager.GetPostpaidOptionsAsync(authenticationManager.AuthenticatedUser.MobilePhone, SetOptionsAsync<PostpaidRechargeOptions>);

                // When the awaited result has no items, nothing changes here, so the options stay
                // hidden and confirmation stays off.
                if (result.Data != null && result.Data.Count > 0)
                {
                    // Example: amounts 50, 200, 100 are listed as 200, 100, 50. No row is marked
                    // selected on this path.
                    Options = new ObservableCollection<RechargeOptionViewModel>(result.Data.Select(obj => new RechargeOptionViewModel
                    {
                        Code = obj.Name,
                        Amount = obj.Amount
                    }).OrderByDescending(obj => obj.Amount));

                    OptionsVisible = true;
                    DataUnavailable = false;
                    IsBusy = false;
                }
            });
        }

        protected override Task SetOptionsAsync<T>(Result<T> result, Exception exception)
        {
            return TryExecute(async () =>
            {
                // A reported exception is thrown inside TryExecute, whose second argument here
                // calls ManageNotResultFromService.
                if (exception != null)
                    throw exception;

                if (result != null && result.Data != null && result.Data.Count > 0)
                {
                    // A row stays selected when its Name equals the current SelectedOption code.
                    // With no selection, every row is unselected.
                    Options = new ObservableCollection<RechargeOptionViewModel>(result.Data.Select(obj => new RechargeOptionViewModel
                    {
                        Code = obj.Name,
                        Amount = obj.Amount,
                        Selected = SelectedOption?.Code == obj.Name
                    }).OrderByDescending(obj => obj.Amount));

                    OptionsVisible = true;
                    DataUnavailable = false;
                }
                else
                {
                    ManageNotResultFromService();
                }

                // Cleared on both the filled and the empty branch, but not on the failure handler
                // path.
                IsBusy = false;
                await Task.FromResult(false);
            }, ex => { ManageNotResultFromService(); return Task.CompletedTask; });
        }
    }
}
