/*
 * Lets the user pick a preset recharge amount or type one in, checks a typed amount against a
 * minimum from settings, then builds a PaymentTransaction<RechargeData> and opens the card
 * selection page. InitializeAsync decides from the navigation data whether the recharge is for the
 * user's own number or another one, and that choice switches the title, icon, steps and minimum
 * amount. Preset options load from dynamic settings on a background task. Typing an amount
 * deselects the preset and picking a preset clears the typed amount, so only one of them is in use
 * at a time.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using ObriMex.ViewModels;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RechargeNativeViewModel : BaseRechargeViewModel
    {
        readonly IPaymentsService paymentsService;
        readonly ISettings settings;
        readonly IDynamicSettingsService dynamicSettings;

        string amount;
        /// <summary>
        /// Typing while a preset is selected only deselects it and returns, so CanConfirm is not
        /// re-evaluated on that change. Otherwise a non-blank entry is parsed, a failed parse
        /// leaves v at 0, and a null MinRechargeAmount makes the comparison false. With a minimum
        /// of 50, "75" enables confirm and "20" or "abc" disables it; a blank entry leaves
        /// CanConfirm as it was.
        /// </summary>
        public string Amount
        {
            get => amount.NullAsEmpty();
            set
            {
                SetPropertyValue(ref amount, value);
                if (SelectedOption != null)
                {
                    SelectedOption.Selected = false;
                    return;
                }
                if (!string.IsNullOrWhiteSpace(value))
                {
                    double.TryParse(value, out double v);
                    CanConfirm = v >= MinRechargeAmount ? true : false;
                }
            }
        }

        /// <summary>
        /// Called when the field loses focus. With a minimum of 50, "20" sets InvalidAmount and
        /// "60" clears it; a blank entry leaves the flag unchanged, and a null minimum never marks
        /// a parsed number invalid.
        /// </summary>
        private void SetInvalidAmount()
        {
            // Whole and decimal entries are checked; a non-empty entry that does not parse is invalid.
            if (double.TryParse(Amount, out double value))
                InvalidAmount = value < MinRechargeAmount ? true : false;
            else if (!string.IsNullOrWhiteSpace(Amount))
                InvalidAmount = true;
        }

        bool enableButton;
        public bool EnableButton
        {
            get => enableButton;
            set => SetPropertyValue(ref enableButton, value);
        }

        bool isRechargeOptionsBusy;
        public bool IsRechargeOptionsBusy
        {
            get => isRechargeOptionsBusy;
            set => SetPropertyValue(ref isRechargeOptionsBusy, value);
        }

        bool invalidAmount;
        public bool InvalidAmount
        {
            get => invalidAmount;
            set => SetPropertyValue(ref invalidAmount, value);
        }

        bool amountFocused;
        public bool AmountFocused
        {
            get => amountFocused;
            // The error is cleared on every change and re-checked only on the focused-to-unfocused
            // transition, so the message stays hidden while editing. After focus is lost, confirm
            // is allowed when a preset is selected or the typed amount is not invalid; an empty
            // amount passes here and is rejected later in RechargeAsync.
            set
            {
                InvalidAmount = false;
                if (amountFocused && !value)
                    SetInvalidAmount();

                SetPropertyValue(ref amountFocused, value);
                if (!amountFocused)
                    CanConfirm = SelectedOption != null ||  !InvalidAmount;
            }
        }

        string phoneToRecharge;
        bool isRechargeToOthers;
        public bool IsRechargeToOthers
        {
            get => isRechargeToOthers;
            // Every dependent value follows this flag, taken from the RechargeToOther or the
            // Recharge settings. A missing settings object or section makes them null, and a null
            // minimum blocks confirmation in the Amount setter.
            set
            {
                SetPropertyValue(ref isRechargeToOthers, value);
                Title = isRechargeToOthers ? "RECARGAR OTRO CYBENO" : "RECARGAR CON TARJETA";
                Icon = isRechargeToOthers ? "icRecarga_terceros.png" : "icRecarga_tarjeta.png";
                Steps = isRechargeToOthers ? settings?.RechargeToOther?.Steps : settings?.Recharge?.Steps;
                StepsLabels = isRechargeToOthers ? settings?.RechargeToOther?.StepsLabels : settings?.Recharge?.StepsLabels;
                MinRechargeAmount = isRechargeToOthers ? settings?.RechargeToOther?.MinimumAmount : settings?.Recharge?.MinimumAmount;
            }
        }

        IEnumerable<string> steps;
        public IEnumerable<string> Steps
        {
            get => steps;
            set => SetPropertyValue(ref steps, value);
        }

        IEnumerable<string> stepsLabels;
        public IEnumerable<string> StepsLabels
        {
            get => stepsLabels;
            set => SetPropertyValue(ref stepsLabels, value);
        }

        int currentStep;
        public int CurrentStep
        {
            get => currentStep;
            set => SetPropertyValue(ref currentStep, value);
        }

        double? minimumAmount;
        public double? MinRechargeAmount
        {
            get => minimumAmount;
            set => SetPropertyValue(ref minimumAmount, value);
        }

        PaymentTransaction<RechargeData> transaction;

        /// <summary>
        /// Screens 325 wide or less get the smaller stepper width.
        /// </summary>
        public double StepperWidth => App.ScreenWidth <= 325 ? 248 : 296;

        public IAsyncCommand ContinueCommand => new AsyncCommand(RechargeAsync);

        public RechargeNativeViewModel(IPaymentsService paymentsService, ISettings settings,IDynamicSettingsService dynamicSettings) : base(null)
        {
            this.paymentsService = paymentsService;
            this.settings = settings;
            this.dynamicSettings = dynamicSettings;
        }

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
            // Without navigation data the recharge is for the user's own number, and any other
            // value becomes the target number through ToString. Passing the user's own number also
            // counts as an own recharge, because the flag comes from comparing the two strings.
            phoneToRecharge = navigationData == null ? authenticationManager.AuthenticatedUser.MobilePhone : navigationData.ToString();
            IsRechargeToOthers = phoneToRecharge != authenticationManager.AuthenticatedUser.MobilePhone;
            CurrentStep = IsRechargeToOthers ? 1 : 0;
        }


        /// <summary>
        /// The amounts come from the dynamic settings, not from the recharge manager.
        /// </summary>
        protected override Task SetOptionsAsync<T>(Result<T> result, Exception exception) => Task.CompletedTask;

        /// <summary>
        /// Returns a finished task at once and loads the options on a background task, so callers
        /// awaiting it do not wait for them; IsBusy is cleared and IsRechargeOptionsBusy tracks the
        /// load instead. If the result or either nested list is null, Options keeps its previous
        /// value.
        /// </summary>
        protected override Task GetOptionsAsync()
        {
            CanConfirm = false;
            IsBusy = false;

           Task.Run(async () =>
            {
                IsRechargeOptionsBusy = true;
                var dynamicResult = await dynamicSettings.GetAsync();
                if (dynamicResult != null && dynamicResult.RechargeOptions != null && dynamicResult.RechargeOptions.Options != null)
                {
                    var options = new List<RechargeOptionViewModel>();
                    foreach (var opt in dynamicResult.RechargeOptions.Options)
                    {
                        options.Add(new RechargeOptionViewModel { Amount = opt.Amount, Code = opt.Code, Gift = opt.Gift });
                    }
                    Options = new ObservableCollection<RechargeOptionViewModel>(options);
                }
                IsRechargeOptionsBusy = false;
            });
            return Task.FromResult(false);
        }

        /// <summary>
        /// Clearing the typed amount first also deselects the current preset through the Amount
        /// setter, and the focus and error flags are then reset before the base selection runs on
        /// the main thread.
        /// </summary>
        protected override void SelectButtonContainerOptionAsync(RechargeOptionViewModel obj)
        {
            Amount = null;
            AmountFocused = false;
            InvalidAmount = false;
            ExecuteOnMainThread(() => base.SelectButtonContainerOptionAsync(obj));
        }

        Task RechargeAsync()
        {
            // Confirm turns off at once. With no preset selected, an empty or invalid typed amount
            // returns here and leaves confirm off until the amount or focus changes.
            CanConfirm = false;
            if (SelectedOption == null)
            {
                if (string.IsNullOrEmpty(Amount) || InvalidAmount)
                    return Task.FromResult(false);
            }
                
            OptionsEnabled = false;
            Processing = true;
            return TryExecuteBusy(async () =>
            {
                // A preset sends its Code as the amount, while a typed entry sends the raw text.
                string amt = SelectedOption == null ? Amount : SelectedOption.Code;
                var data = new RechargeData
                {
                    MobilePhone = authenticationManager.AuthenticatedUser.MobilePhone,
                    MobilePhoneToRecharge = phoneToRecharge,
                    Amount = amt
                };
                // Kept in the field and handed to the cards page, which passes it on through the
                // card, CVV and confirmation steps.
                transaction = new PaymentTransaction<RechargeData>
                {
                    Data = data
                };

                // The analytics label includes the amount, and a third-party recharge gets its own
                // prefix.
                string actionText = $"Continuar [{amt}]";

                if (data.IsRechargeToOthers)
                    actionText = $"Recarga a terceros - Continuar [{amt}]";

                await analyticsService.TrackEventAsync(this, UIAction.Click, actionText);
                await navigationService.NavigateToAsync<RechargeNativeCardsViewModel>(transaction);
            }, ex => navigationService.NavigateToPopupAsync<RechargeNativeErrorViewModel>(),
            () =>
            {
                OptionsEnabled = true;
                Processing = false;
                Amount = null;
                if (SelectedOption != null)
                {
                    SelectedOption.Selected = false;
                }
                
                CanConfirm = false;
                Options = new ObservableCollection<RechargeOptionViewModel>(Options.OrderByDescending(o => o.Amount));

                return Task.FromResult(false);
            });
        }
    }
}
