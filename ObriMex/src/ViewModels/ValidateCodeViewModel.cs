/*
 * Verification-code screen for login. InitializeAsync takes the phone number as a string and
 * builds the welcome text. VerifyCommand logs in with that phone number and the entered code, then
 * navigates to MainViewModel as root. SendCodeCommand requests a new SMS; its SendingMessage and
 * MessageSent flags recompute ActionsAvailable, which disables the actions while sending and for
 * one second after sending. EditPhoneNumberCommand opens the login page again.
 */
using ObriMex.Services;
using System.Windows.Input;
using ObriMex.Utils;
using Plugin.GoogleAnalytics.Abstractions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.ViewModels
{
    public class ValidateCodeViewModel : BaseViewModel
    {
        /// <summary>
        /// Both start true, so the actions are enabled and no invalid-code state shows before the
        /// first attempt.
        /// </summary>
        private bool actionsAvailable = true;
        private bool isCodeValid = true;

        private string mobilePhone;
        private string code;
        private FormattedString welcomeText;
        private bool isFocused;
        private bool isEnabled;
        private bool verified;
        private bool sendingMessage;
        private bool messageSent;

        public string Code
        {
            get => code.NullAsEmpty();
            set => SetPropertyValue(ref code, value);
        }

        public IAsyncCommand VerifyCommand => new AsyncCommand(VerifyAsync);
        public IAsyncCommand SendCodeCommand => new AsyncCommand(SendCodeAsync);
        public IAsyncCommand EditPhoneNumberCommand => new AsyncCommand(() =>
            TryExecute(async () =>
            {
                await navigationService.NavigateToAsync<LoginViewModel>(isRoot: false);
            }));

        public bool IsFocused
        {
            get => isFocused;
            set => SetPropertyValue(ref isFocused, value);
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set => SetPropertyValue(ref isEnabled, value);
        }

        public bool Verified
        {
            get => verified;
            set => SetPropertyValue(ref verified, value);
        }

        public FormattedString WelcomeText
        {
            get => welcomeText;
            set => SetPropertyValue(ref welcomeText, value);
        }

        public bool SendingMessage
        {
            get => sendingMessage;
            set
            {
                SetPropertyValue(ref sendingMessage, value);
                // Both setters recompute the same flag, so actions are available only when neither
                // sending nor just sent.
                ActionsAvailable = !SendingMessage && !MessageSent;
            }
        }

        public bool MessageSent
        {
            get => messageSent;
            set
            {
                SetPropertyValue(ref messageSent, value);
                ActionsAvailable = !SendingMessage && !MessageSent;
            }
        }

        public bool ActionsAvailable
        {
            get => actionsAvailable;
            set => SetPropertyValue(ref actionsAvailable, value);
        }

        public bool IsCodeValid
        {
            get => isCodeValid;
            set => SetPropertyValue(ref isCodeValid, value);
        }

        public ValidateCodeViewModel() : base(null, null, null, null, null)
        {
            ShowToolbar = false;
        }

        /// <summary>
        /// Navigation data that is not a string leaves mobilePhone null, and that null is then used
        /// in the welcome text and by both commands.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            mobilePhone = navigationData as string;

            WelcomeText = new FormattedString()
            {
                Spans =
                {
                    "Te enviamos un SMS al ".ToFormattedString("AppFont", "AppFontBold", 14),
                    mobilePhone.ToFormattedString("AppFont", "AppFontBold", 14, isBold: true),
                    " con tu código de activación.".ToFormattedString("AppFont", "AppFontBold", 14)
                }
            };

            return Task.FromResult(false);
        }

        private Task VerifyAsync()
        {
            Task exceptionHandling(Exception ex)
            {
                // Any exception from login or navigation marks the code invalid.
                IsCodeValid = false;
                return Task.FromResult(false);
            }

            return TryExecuteBusy(async () =>
            {
                // Resetting these before each attempt clears the previous attempt's error and
                // verified state.
                IsCodeValid = true;
                Verified = false;
                await authenticationManager.LoginAsync(mobilePhone, Code);
                // Unless LoginAsync threw, navigation follows the one-second pause whatever
                // IsAuthenticated returns.
                Verified = authenticationManager.IsAuthenticated;
                await Task.Delay(1000);
                await navigationService.NavigateToAsync<MainViewModel>(isRoot: true);
            },
            exceptionHandling);
        }

        private Task SendCodeAsync()
        {
            Task exceptionHandling(Exception ex)
            {
                // Clearing SendingMessage re-enables the actions, since MessageSent is still false
                // at that point. An exception thrown by the tracking call happens before any flag
                // changes.
                SendingMessage = false;
                return Task.FromResult(true);
            }

            return TryExecute(async () =>
            {
                await analyticsService.TrackEventAsync<ValidateCodeViewModel>(this, UIAction.Click, "Enviar de Nuevo");
                IsCodeValid = true;
                // Clears the typed code and any invalid mark before the new SMS is requested.
                Code = string.Empty;
                MessageSent = false;
                SendingMessage = true;
                await authenticationManager.InitLoginAsync(mobilePhone);
                SendingMessage = false;
                MessageSent = true;
                // MessageSent stays true for about one second, which keeps the actions disabled
                // before they are re-enabled.
                await Task.Delay(1000);
                MessageSent = false;
            },
            exceptionHandling);
        }
    }
}
