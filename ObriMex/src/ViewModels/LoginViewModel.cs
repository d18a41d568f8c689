/*
 * Login screen: takes the mobile number and asks the authentication manager to start login. On
 * success it shows the authenticated state for one second, then opens the code-validation page
 * with the number. Validation and connectivity failures set PhoneNotFound and an error message for
 * the view.
 */
using System.Threading.Tasks;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ObriMex.Utils;
using ObriMex.Services;

namespace ObriMex.ViewModels
{
    [Preserve(AllMembers = true)]
    public class LoginViewModel : BaseViewModel
    {
        private bool isValid;
        private bool isFocused;
        private bool isEnabled;
        private bool authenticated;
        private bool phoneNotFound;
        private string errorMessage;

        public IAsyncCommand LoginCommand => new AsyncCommand(LoginAsync);

        private string mobilePhone = string.Empty;
        public string MobilePhone
        {
            get => mobilePhone.NullAsEmpty();
            set => SetPropertyValue(ref mobilePhone, value);
        }

        public FormattedString WelcomeText
        {
            // Rebuilt on each get; the middle span is the only one built without the trailing
            // false argument.
            get => new FormattedString()
            {
                Spans =
                {
                    "Por seguridad, te vamos a pedir por única vez que ingreses los ".ToFormattedString("AppFont", "AppFontBold", 14,false),
                    "9 dígitos".ToFormattedString("AppFont", "AppFontBold", 14),
                    " de tu número de móvil, así validamos tu línea.".ToFormattedString("AppFont", "AppFontBold", 14, false)
                }
            };
        }


        public bool IsValid
        {
            // Empty input counts as valid, so no error shows before the user types; otherwise the
            // stored isValid value is returned.
            get { return isValid || mobilePhone.Length == 0; }
            set { SetPropertyValue(ref isValid, value); }
        }

        public bool IsFocused
        {
            get { return isFocused; }
            set { SetPropertyValue(ref isFocused, value); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { SetPropertyValue(ref isEnabled, value); }
        }

        public bool Authenticated
        {
            get => authenticated;
            set => SetPropertyValue(ref authenticated, value);
        }

        public bool PhoneNotFound
        {
            get => phoneNotFound;
            set => SetPropertyValue(ref phoneNotFound, value);
        }

        public string ErrorMessage
        {
            get => errorMessage;
            set => SetPropertyValue(ref errorMessage, value);
        }

        public LoginViewModel() : base()
        {
            ShowToolbar = false;
        }

        private Task LoginAsync()
        {
            // Both result flags are reset first, so an earlier error disappears on retry.
            // Authenticated turns true only after InitLoginAsync returns, and the one-second delay
            // runs before navigation.
            return TryExecuteBusy(async () =>
                {
                    PhoneNotFound = false;
                    Authenticated = false;
                    await authenticationManager.InitLoginAsync(MobilePhone);
                    Authenticated = true;
                    await Task.Delay(1000);
                    await navigationService.NavigateToAsync<ValidateCodeViewModel>(MobilePhone);
                },
                ex =>
                {
                    // A ValidationException shows its own message, and a ConnectivityException
                    // shows a fixed one. Any other exception only resets Authenticated, leaving
                    // PhoneNotFound false and ErrorMessage as it was.
                    if (ex is ValidationException)
                    {
                        PhoneNotFound = true;
                        ErrorMessage = ex.Message;
                    }
                    else if (ex is ConnectivityException)
                    {
                        PhoneNotFound = true;
                        ErrorMessage = "No pudimos completar tu operación. Verificá si tenes acceso a internet.";
                    }
                    Authenticated = false;
                    return Task.FromResult(false);
                });
        }
    }
}
