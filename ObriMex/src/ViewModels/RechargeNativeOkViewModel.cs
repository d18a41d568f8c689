/*
 * Success result popup for a recharge that builds its description from the recharged number and
 * amount.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RechargeNativeOkViewModel : ResultViewModel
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
            // The navigation data must be the RechargeData itself; anything else returns early and
            // leaves Description null.
            var rechargeData = navigationData as RechargeData;

            if (rechargeData == null)
                return;

            // Only third-party recharges log a success event here.
            if (rechargeData.IsRechargeToOthers)
                await analyticsService.TrackEventAsync(this, UIAction.Ok, "Recarga a terceros");

            Description = Messages.Recharge.SuccessDescription(rechargeData.MobilePhoneToRecharge, rechargeData.Amount);
        }
    }
}
