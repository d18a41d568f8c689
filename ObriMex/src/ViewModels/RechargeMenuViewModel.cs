/*
 * Builds the recharge menu for the signed-in user, picking item labels, description text and item
 * order from whether AuthenticatedUser.PlanType is Prepaid. InitializeAsync runs the base
 * initialization first and then FillMenuItems, which reads
 * authenticationManager.AuthenticatedUser, so the menu exists only after initialization. Each menu
 * command runs inside TryExecute and starts an analytics event and a navigation together through
 * Task.WhenAll, so neither waits for the other. The help command opens a popup and passes
 * RechargeCommand to it as navigation data.
 */
using System;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ObriMex.Models;
using MenuItem = ObriMex.Models.MenuItem;
using ObriMex.Services;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RechargeMenuViewModel : BaseViewModel
    {
        readonly IPaymentsService paymentsService;

        /// <summary>
        /// Any PlanType other than Prepaid falls through to the second label.
        /// </summary>
        public string RechargeText
        {
            get
            {
                if (authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid)
                    return "Adelanto SOS";

                return "En factura";
            }
        }

        /// <summary>
        /// Each read builds a new FormattedString from five spans, and only the second and fourth
        /// spans pass the extra 14 and true arguments.
        /// </summary>
        FormattedString PrepaidFormattedText => new FormattedString()
        {
            Spans = {
                "Con el ".ToFormattedString("AppFont", "AppFontBold"),
                "adelanto SOS".ToFormattedString("AppFont", "AppFontBold", 14, true),
                ", si te quedaste ".ToFormattedString("AppFont", "AppFontBold"),
                "sin saldo".ToFormattedString("AppFont", "AppFontBold", 14, true),
                ", te damos un adelanto y lo pagás en tu próxima recarga!".ToFormattedString("AppFont", "AppFontBold")
            }
        };

        FormattedString PostpaidFormattedText => new FormattedString()
        {
            Spans = {
                "Si ".ToFormattedString("AppFont", "AppFontBold"),
                "te quedaste sin saldo".ToFormattedString("AppFont", "AppFontBold", 14, true),
                ", hacé una ".ToFormattedString("AppFont", "AppFontBold"),
                "recarga en factura".ToFormattedString("AppFont", "AppFontBold", 14, true),
                " y la pagás en tu próxima factura.".ToFormattedString("AppFont", "AppFontBold")
            }
        };

        /// <summary>
        /// Uses the same Prepaid test as RechargeText, so the label and the description always come
        /// from the same branch.
        /// </summary>
        public FormattedString RechargeDescription
        {
            get
            {
                if (authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid)
                    return PrepaidFormattedText;

                return PostpaidFormattedText;
            }
        }


        /// <summary>
        /// Each read of these properties creates a new AsyncCommand, so a menu item or binding
        /// keeps whichever instance it read.
        /// </summary>
        public IAsyncCommand RechargeCommand => new AsyncCommand(RechargeExpressAsync);

        public IAsyncCommand RechargeOnlineCommand => new AsyncCommand(RechargeWithCardAsync);

        public IAsyncCommand HelpRechargeCommand => new AsyncCommand(RechargeHelpAsync);

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            FillMenuItems();
        }

        /// <summary>
        /// Prepaid users get the card item first and the advance item second, and other plans get
        /// the reverse order. In both lists the fourth constructor argument is false on the first
        /// item and true on the second, and only the recharge item gets HelpRechargeCommand.
        /// </summary>
        void FillMenuItems()
        {
            if (authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid)
            {
                var collection = new ObservableCollection<MenuItem>();
                var recharge = new MenuItem("icRecarga_tarjeta.png", "Con tarjeta", false, false, RechargeOnlineCommand, true);
                collection.Add(recharge);
                var rechargeSos = new MenuItem("icRecarga_SOS.png", RechargeText, false, true, RechargeCommand, true, HelpRechargeCommand);
                collection.Add(rechargeSos);

                // Replacing the whole collection goes through the MenuItems setter and
                // SetPropertyValue rather than through collection change events.
                MenuItems = collection;
                return;
            }

            var collectionPostpaid = new ObservableCollection<MenuItem>();
            var rechargeItem = new MenuItem("icRecargaSos.png", RechargeText, false, false, RechargeCommand, true, HelpRechargeCommand);
            collectionPostpaid.Add(rechargeItem);
            var rechargeCard = new MenuItem("icRecarga_tarjeta.png", "Con tarjeta", false, true, RechargeOnlineCommand, true);
            collectionPostpaid.Add(rechargeCard);
            MenuItems = collectionPostpaid;
        }

        ObservableCollection<MenuItem> menuItems;
        public ObservableCollection<MenuItem> MenuItems
        {
            get => menuItems;
            set => SetPropertyValue(ref menuItems, value);
        }

        public RechargeMenuViewModel(IPaymentsService paymentsService) : base()
        {
            this.paymentsService = paymentsService;
        }

        /// <summary>
        /// One command serves both plans: Prepaid goes to RechargePrepaidViewModel and anything
        /// else to RechargePostpaidViewModel, each with its own analytics label.
        /// </summary>
        Task RechargeExpressAsync()
        {
            return TryExecute(async () =>
            {
                if (authenticationManager.AuthenticatedUser.PlanType == PlanType.Prepaid)
                {
                    await Task.WhenAll(
                        analyticsService.TrackEventAsync(this, UIAction.Click, "Adelanto SOS"),
                        navigationService.NavigateToAsync<RechargePrepaidViewModel>());
                }
                else
                {
                    await Task.WhenAll(
                        analyticsService.TrackEventAsync(this, UIAction.Click, "Recarga Ya"),
                        navigationService.NavigateToAsync<RechargePostpaidViewModel>());
                }
            });
        }

        Task RechargeHelpAsync()
        {
            return TryExecute(async () =>
            {
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Recarga Help"),
                    navigationService.NavigateToPopupAsync<RechargeHelpPopupViewModel>(RechargeCommand, true));
            });
        }

        /// <summary>
        /// Opens RechargeNativeViewModel without navigation data, which that view model treats as a
        /// recharge of the user's own number.
        /// </summary>
        Task RechargeWithCardAsync()
        {
            return TryExecute(async () =>
            {
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Recarga con Tarjeta"),
                    navigationService.NavigateToAsync<RechargeNativeViewModel>());
            });
        }


        /// <summary>
        /// Tracks the third-party click and opens RechargeOthersViewModel, where the target number
        /// is entered.
        /// </summary>
        Task RechargeOthersAsync()
        {
            return TryExecute(async () =>
            {
                await Task.WhenAll(
                    analyticsService.TrackEventAsync(this, UIAction.Click, "Recarga a terceros"),
                    navigationService.NavigateToAsync<RechargeOthersViewModel>());
            });
        }
    }
}
