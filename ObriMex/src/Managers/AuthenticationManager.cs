/*
 * Owns the signed-in user, which is held in the shared App.CurrentUser, and keeps the request
 * handler's static token in step with it. Login checks the phone number and SMS code, stores the
 * plan type and derives the token locally as an HMAC of the phone number. At startup the stored
 * user is reloaded and its plan type refreshed. Each start or resume runs review, test drive and
 * debit checks together and then saves the user, which also registers a push token when none is
 * stored. Logout clears the server session, the stored user, caches, recharge records and the bill
 * PDF.
 */
using ObriMex.Models;
using ObriMex.Repositories;
using ObriMex.Services;
using ObriMex.Utils;
using ObriMex.ViewModels;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObriMex.Managers
{
    public class AuthenticationManager : IAuthenticationManager
    {
        private readonly IAuthenticationService authenticationService;
        private readonly IUserRepository userRepository;
        private readonly ICacheManager cacheManager;
        private readonly IBillManager billManager;
        private readonly ITestDriveService testDriveService;
        private readonly ISettings settings;
        private readonly IRequestHandler requestHandler;
        private readonly IAppPreferences preferences;
        private readonly IDynamicSettingsService dynamicSettings;
        private readonly IPushNotificationsTokenManager pushNotificationsTokenManager;
        private readonly IRechargeOtherRepository rechargeOtherRepository;

        /// <summary>
        /// The user counts as authenticated only when a non-empty token is set; a user with a blank
        /// phone gets an empty token from ComputeHMAC256 and so does not count.
        /// </summary>
        public virtual bool IsAuthenticated => App.CurrentUser != null && !string.IsNullOrEmpty(App.CurrentUser.Token);

        /// <summary>
        /// Reads and writes the static App.CurrentUser, so every holder of this manager sees the
        /// same user.
        /// </summary>
        public virtual User AuthenticatedUser
        {
            get => App.CurrentUser;
            set => App.CurrentUser = value;
        }

        public AuthenticationManager(IAuthenticationService authenticationService, IUserRepository userRepository,
			IRechargeOtherRepository rechargeOtherRepository,
            ICacheManager cacheManager, ISettings settings, IRequestHandler requestHandler,
            IBillManager billManager,
            ITestDriveService testDriveService, IAppPreferences preferences, IDynamicSettingsService dynamicSettings, IPushNotificationsTokenManager pushNotificationsTokenManager)
        {
            this.authenticationService = authenticationService;
            this.userRepository = userRepository;
            this.rechargeOtherRepository = rechargeOtherRepository;
            this.cacheManager = cacheManager;
            this.settings = settings;
            this.requestHandler = requestHandler;
            this.billManager = billManager;
            this.testDriveService = testDriveService;
            this.preferences = preferences;
            this.dynamicSettings = dynamicSettings;
            this.pushNotificationsTokenManager = pushNotificationsTokenManager;
        }

		public async Task InitLoginAsync(string mobilePhone)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            await authenticationService.InitLoginAsync(mobilePhone);

        }

        public virtual async Task LoginAsync(string mobilePhone, string code)
        {
            
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            Validator.Check(!string.IsNullOrWhiteSpace(code), "Código incorrecto. Verificá que este bien.");

            // A fresh User replaces any current one before the service call, so a failed login
            // leaves a user that has a phone number but no token.
            AuthenticatedUser = new User
            {
                MobilePhone = mobilePhone
            };
            AuthenticatedUser.PlanType = await authenticationService.LoginAsync(mobilePhone, code);

            // The token is derived from the phone number and the configured key, not taken from
            // the server, and is set on the request handler so later requests carry it.
            AuthenticatedUser.Token = ComputeHMAC256(AuthenticatedUser.MobilePhone, settings.Authorization.TokenKey);
            requestHandler.StaticToken = AuthenticatedUser.Token;

            // Not awaited: LoginAsync completes while the session checks and the first save of the
            // new user continue.
            StartOrResumeSessionAsync();
        }

        public async Task LogoutAsync()
        {
            // All five cleanups run concurrently. If any of them throws, WhenAll rethrows and the
            // user and token below stay set.
            await Task.WhenAll(authenticationService.LogoutAsync(), 
                userRepository.RemoveUser(AuthenticatedUser), 
                cacheManager.Clean(), 
                rechargeOtherRepository.ClearAll(),
                billManager.DeleteBillPDFAsync());
			
            AuthenticatedUser = null;
            requestHandler.StaticToken = null;
        }

        public async Task InitializeAsync()
        {
            // The stored user may be null on a first run, and then nothing else happens.
            AuthenticatedUser = await userRepository.GetCurrentUser();
            if (AuthenticatedUser != null)
            {
                requestHandler.StaticToken = AuthenticatedUser.Token;

                // The token is restored first so that the plan type lookup in InternalLoginAsync
                // is sent authenticated.
                await InternalLoginAsync(AuthenticatedUser.MobilePhone);
            }
        }

        public async Task<bool> RequiresAccountValidationAsync()
        {
            if (AuthenticatedUser == null) return true;

            // Without a user, validation is always required. A stored account number skips the
            // service call, because && short-circuits.
            return string.IsNullOrWhiteSpace(AuthenticatedUser.AccountNumber) &&
                   await authenticationService.RequiresAccountValidationAsync(AuthenticatedUser.MobilePhone);
        }

        public async Task<bool> ValidateAccountAsync(string accountNumber)
        {
            if (AuthenticatedUser == null) return false;

            var isValid = await authenticationService.ValidateAccountAsync(AuthenticatedUser.MobilePhone, accountNumber);

            // Only a successful validation stores the account number and saves the user.
            if (isValid)
            {
                AuthenticatedUser.AccountNumber = accountNumber;
                await SaveUserAsync();
            }

            return isValid;
        }

        public async Task StartOrResumeSessionAsync()
        {
            if (AuthenticatedUser == null) return;

            // The three checks run at the same time and each one changes fields on the same user
            // object. The user is saved once, after all of them have finished.
            await Task.WhenAll(
                CheckReviewsStatus(),
                CheckTestDriveStatus(), 
                CheckHasDebit()
            );

            await SaveUserAsync();
        }

        public async Task CheckTestDriveStatus()
        {
            if (AuthenticatedUser == null) return;

            // Test drive status applies only to non-prepaid lines. A CybenoServiceException is
            // swallowed and leaves the last stored status unchanged.
            if (AuthenticatedUser.PlanType != PlanType.Prepaid)
            {
                try
                {
                    var testDriveStatus = await testDriveService.GetStatusAsync(AuthenticatedUser.MobilePhone);

                    AuthenticatedUser.TestDriveStatus = testDriveStatus.Status;
                    if (testDriveStatus.Status == TestDriveStatus.ActivationStatus.Completed)
                    {
                        // The result popup is offered only once. The seen flag is set only when
                        // the results are marked available, and it is set even if no navigation
                        // service resolves. StartOrResumeSessionAsync saves the flag afterwards.
                        if (!AuthenticatedUser.TestDriveResultSeen)
                        {
                            var dynamicSettingsGlobal = await dynamicSettings.GetAsync();
                            if (dynamicSettingsGlobal.TestDrive.ResultsAvailable)
                            {
                                var navigationService = DependencyContainer.Resolve<INavigationService>();
                                if (navigationService != null)
                                {
                                    await navigationService.NavigateToPopupAsync<TestDriveEndedViewModel>(testDriveStatus);
                                }

                                AuthenticatedUser.TestDriveResultSeen = true;
                            }
                        }
                    }
                }
                catch (CybenoServiceException)
                {
                    
                }
            }
        }

        public async Task CheckHasDebit()
        {
            if (AuthenticatedUser == null) return;

            // Like the test drive check, this runs only for non-prepaid lines, and a
            // CybenoServiceException keeps the previous HasDebit value.
            if (AuthenticatedUser.PlanType != PlanType.Prepaid)
            {
                try
                {
                    var response = await billManager.GetHasDebit(AuthenticatedUser.MobilePhone);
                    AuthenticatedUser.HasDebit = response;

                }
                catch (CybenoServiceException)
                {
                }
            }
        }

        private async Task CheckReviewsStatus()
        {
            if (AuthenticatedUser == null) return;

            // No review prompt is shown once the app has been rated, and resume counting also
            // stops.
            if (preferences.RatedApp) return;

            var now = DateTime.Now;

            // ResumeCount goes up at most once per calendar day. For example, three resumes on one
            // day and one on the next add 2.
            if (AuthenticatedUser.LastResumeDate == null || AuthenticatedUser.LastResumeDate.Value.Date != now.Date)
            {
                AuthenticatedUser.ResumeCount++;
            }

            AuthenticatedUser.LastResumeDate = now;

            // The prompt is considered only when no next review date is set or that date is before
            // today. It is shown only when the resume count has reached the configured number of
            // visits.
            if (AuthenticatedUser.NextReviewDate == null || AuthenticatedUser.NextReviewDate.Value.Date < now.Date)
            {
                if (AuthenticatedUser.ResumeCount >= settings.Reviews.UserVisits)
                {
                    await AskForReview();
                }
            }
        }

        private async Task AskForReview()
        {
            var navigationService = DependencyContainer.Resolve<INavigationService>();
            if (navigationService != null)
            {
                // If any of the four rating popups is already open, nothing is shown. Otherwise
                // the configured delay, in milliseconds, runs before the popup opens.
                if (!await navigationService.AnyPopupOpenedAsync(typeof(RateViewModel), typeof(RateThanksViewModel), typeof(RateFeedbackViewModel), typeof(RateFeedbackSentViewModel)))
                {
                    await Task.Delay((int)settings.Reviews.ShowPopupDelay);
                    await navigationService.NavigateToPopupAsync<RateViewModel>();
                }
            }
        }

        public virtual async Task SaveUserAsync()
        {   
            // The token is recomputed from the phone number on every save, so a change of phone
            // number or key takes effect here.
            AuthenticatedUser.Token = ComputeHMAC256(AuthenticatedUser.MobilePhone, settings.Authorization.TokenKey);
            requestHandler.StaticToken = AuthenticatedUser.Token;

            // A push token is registered only when the user has none stored, and the value kept
            // afterwards is the one held in preferences.
            if (AuthenticatedUser != null && String.IsNullOrWhiteSpace(AuthenticatedUser.PushNotificationsToken))
            {
                await pushNotificationsTokenManager.RegisterToken(AuthenticatedUser.MobilePhone);
                AuthenticatedUser.PushNotificationsToken = pushNotificationsTokenManager.GetTokenInPreferences();
            }
			 
            // An empty Guid Id marks a user that has not been stored yet, so it is added; any
            // other Id is updated.
            if (AuthenticatedUser.Id == Guid.Empty)
            {
                await userRepository.AddUser(AuthenticatedUser);
            }
            else
            {
                await userRepository.UpdateUser(AuthenticatedUser);
            }
        }

        public async Task InternalLoginAsync(string mobilePhone, PlanType? planType = null)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");

            // The plan type is fetched only when the caller gives none. The fetched value is
            // written onto the current user.
            if (planType == null)
            {
                try
                {
                    planType = AuthenticatedUser.PlanType = await authenticationService.GetPlanTypeAsync(mobilePhone);
                }

                catch (ValidationException)
                {
                    // A ValidationException while fetching the plan type logs the user out and
                    // skips the session checks.
                    if (AuthenticatedUser != null)
                    {
                        await LogoutAsync();
                        return;
                    }
                }
            }

            // Not awaited, as in LoginAsync.
            StartOrResumeSessionAsync();
        }

        private string ComputeHMAC256(string phone, string key)
        {
            // A blank phone yields an empty token, which IsAuthenticated treats as not signed in.
            if (String.IsNullOrWhiteSpace(phone)) return String.Empty;

            // The key is Base64-decoded to raw bytes. The 32-byte HMAC-SHA256 of the UTF-8 phone
            // number is returned Base64-encoded, which makes 44 characters. The same phone and key
            // always give the same token.
            using (var hmac = new HMACSHA256(Convert.FromBase64String(key)))
            {
                var messageBytes = System.Text.Encoding.UTF8.GetBytes(phone);
                return Convert.ToBase64String(hmac.ComputeHash(messageBytes));
            }
        }
    }
}
