/*
 * Loads the prepaid SOS-advance amounts for the signed-in user's phone and lists them as option
 * rows, highest amount first. GetOptionsAsync hides the list and disables confirmation before
 * awaiting the manager. The manager also receives SetOptionsAsync as a callback taking a result
 * and an exception. Both write the same Options collection and visibility flags.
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
    public class RechargePrepaidViewModel : BaseRechargeViewModel
    {
        /// <summary>
        /// A new instance is built on each read. The last argument is true only for the fee-amount
        /// span.
        /// </summary>
        public FormattedString FooterText => new FormattedString()
        {
            Spans =
            {
                "Costo del servicio: ".ToFormattedString("AppFont", "AppFontBold", 14d, false), "$10 IVA inc. ".ToFormattedString("AppFont", "AppFontBold", 14d, true),
                "Si recargas el total del adelanto en 48hs, te bonificamos el costo.".ToFormattedString("AppFont", "AppFontBold", 14d, false)
            }
        };

        public RechargePrepaidViewModel(IRechargeManager rechargeManager) : base(rechargeManager)
        {
            Title = "ADELANTO SOS";
            Icon = "icRecarga_SOS.png";
        }

        protected override Task GetOptionsAsync()
        {
            CanConfirm = false;
            OptionsVisible = false;
            return TryExecute(async () =>
            {
                var result = await rechargeManager.GetPrepaidOptionsAsync(authenticationManager.AuthenticatedUser.MobilePhone, SetOptionsAsync<PrepaidRechargeOptions>);

                // With a null-free but empty list, the options remain hidden and IsBusy is left as
                // it was.
                if (result.Data != null && result.Data.Count > 0)
                {
                    // Example: amounts 30, 100, 60 appear as 100, 60, 30. Selection is not set
                    // here.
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
                // Throwing here hands the error to the handler given as TryExecute's second
                // argument, which calls ManageNotResultFromService.
                if (exception != null)
                    throw exception;

                if (result != null && result.Data != null && result.Data.Count > 0)
                {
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
                    // Covers a null result, null data or zero items alike.
                    ManageNotResultFromService();
                }

                IsBusy = false;
                await Task.FromResult(false);
            }, ex => { ManageNotResultFromService(); return Task.CompletedTask; });
        }
    }
}
