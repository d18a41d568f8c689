/*
 * Lets the user enter another person's mobile number, offers suggested numbers from the recharge
 * manager, and enables Continue only for a valid nine-character entry. Continue saves the number
 * through the manager and opens RechargeNativeViewModel with it, which then treats the recharge as
 * one for another number. Steps and labels come from the RechargeToOther settings.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ObriMex.Managers;
using ObriMex.Models;
using ObriMex.Utils;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class RechargeOthersViewModel : BaseViewModel
    {
        readonly IRechargeManager rechargeManager;
        readonly ISettings settings;

        public IAsyncCommand ContinueCommand => new AsyncCommand(RechargePhoneAsync);

        ObservableCollection<string> suggestedPhones;
        bool isValid;
        bool isFocused;
        bool isEnabled;
        int currentStep;

        public bool IsEnabled
        {
            get => isEnabled;
            set => SetPropertyValue(ref isEnabled, value);
        }

        public bool IsFocused
        {
            get => isFocused;
            set => SetPropertyValue(ref isFocused, value);
        }

        public string MobilePhone
        {
            get => mobilePhone;
            set
            {
                SetPropertyValue(ref mobilePhone, value);
                CheckNumber();
            }
        }

        public ObservableCollection<string> SuggestedPhones
        {
            get => suggestedPhones;
            set => SetPropertyValue(ref suggestedPhones, value);
        }

        /// <summary>
        /// An empty number reads as valid, so no error shows before typing, while CheckNumber still
        /// keeps Continue off because the length is not 9. Both the IsValid and MobilePhone setters
        /// re-run CheckNumber, so IsEnabled follows either the validity flag or the text.
        /// </summary>
        public bool IsValid
        {
            get => isValid || mobilePhone.Length == 0;
            set
            {
                SetPropertyValue(ref isValid, value);
                CheckNumber();
            }
        }

        /// <summary>
        /// Continue is on only for a valid number of exactly 9 characters: "12345678" leaves it
        /// off, and a valid "123456789" turns it on.
        /// </summary>
        private void CheckNumber()
        {
            if (IsValid && MobilePhone.Length == 9)
            {
                IsEnabled = true;
            }
            else
            {
                IsEnabled = false;
            }
        }

        public int CurrentStep
        {
            get => currentStep;
            set => SetPropertyValue(ref currentStep, value);
        }

        public IEnumerable<string> Steps => settings?.RechargeToOther?.Steps;

        public IEnumerable<string> StepsLabels => settings?.RechargeToOther?.StepsLabels;

        public double StepperWidth => App.ScreenWidth <= 325 ? 248 : 296;

        /// <summary>
        /// Starts empty rather than null, so the Length checks in IsValid and CheckNumber work
        /// before anything is typed.
        /// </summary>
        string mobilePhone = string.Empty;

        public RechargeOthersViewModel(IRechargeManager manager, ISettings settings) : base()
        {
            rechargeManager = manager;
            this.settings = settings;
        }

        /// <summary>
        /// Without a recharge manager, no suggestions are loaded.
        /// </summary>
        public async override Task InitializeAsync(object navigationData)
        {
            if (rechargeManager is null)
                return;

            await TryExecute(async () =>
            {
                SuggestedPhones = new ObservableCollection<string>(await rechargeManager.GetOthersMobilePhones());
            }, null, null);
        }

        async Task RechargePhoneAsync()
        {
            await TryExecute(async () =>
            {
                // Saves the number first, then opens RechargeNativeViewModel with it as navigation
                // data, where any number other than the user's own selects the third-party mode.
                await rechargeManager.AddOtherMobilePhone(MobilePhone);
                await navigationService.NavigateToAsync<RechargeNativeViewModel>(MobilePhone, false);
            });
        }
    }
}
