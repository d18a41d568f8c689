/*
 * Wraps the authentication endpoints: each method copies a URL template from settings, replaces
 * its asterisk-delimited tokens with the given phone, code or account number, and calls the REST
 * client with an empty string as its second argument. Values are inserted into the URL unchanged.
 * Only InitLoginAsync handles errors; other failures reach the caller as thrown by the client.
 */
namespace ObriMex.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using ObriMex.Models;
    using ObriMex.Utils;

    public class AuthenticationService : IAuthenticationService
    {
        private readonly IRestClient restClient;
        private readonly ISettings settings;

        public AuthenticationService(IRestClient restClient, ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task<PlanType> GetPlanTypeAsync(string mobilePhone)
        {
            var getPlanTypeUrl = this.settings.Urls.GetPlanType.Replace("*PhoneNumber*", mobilePhone);
            return await this.restClient.GetAsync<PlanType>(getPlanTypeUrl, string.Empty);
        }

        public Task LogoutAsync()
        {
            // No server call is made; the returned task is already complete.
            return Task.FromResult(true);
        }

        public async Task<NetworkLogin> NetworkLoginAsync()
        {
            return await this.restClient.GetAsync<NetworkLogin>(this.settings.Urls.NetworkLogin, string.Empty);
        }

        public async Task InitLoginAsync(string mobilePhone)
        {
            try
            {
                var initLoginUrl = this.settings.Urls.InitLogin.Replace("*PhoneNumber*", mobilePhone);
                await this.restClient.PostAsync(initLoginUrl, null, string.Empty);
            }
            catch (CybenoServiceException e)
            {
                // HTTP status 400 and above becomes a ValidationException carrying the service's
                // error message and the original as inner exception; lower codes are rethrown as
                // the same exception.
                if (e.StatusCode >= System.Net.HttpStatusCode.BadRequest)
                {
                    throw new ValidationException(e.Error.Message, e);
                }

                throw e;
            }
        }

        public async Task<PlanType> LoginAsync(string mobilePhone, string code)
        {
            // Both tokens are replaced in turn, phone first, then code.
            var loginUrl = this.settings.Urls.Login.Replace("*PhoneNumber*", mobilePhone).Replace("*Code*", code);
            return await this.restClient.GetAsync<PlanType>(loginUrl, string.Empty);
        }

        public async Task<bool> RequiresAccountValidationAsync(string mobilePhone)
        {
            var requiresAccountValidationUrl = this.settings.Urls.RequiresAccountValidation.Replace("*PhoneNumber*", mobilePhone);
            return await this.restClient.GetAsync<bool>(requiresAccountValidationUrl, string.Empty);
        }

        public async Task<bool> ValidateAccountAsync(string mobilePhone, string accountNumber)
        {
            // Phone and account number fill their tokens in turn; the server's boolean result is
            // returned as-is.
            var validateAccountUrl =
                this.settings.Urls.ValidateAccountNumber.Replace("*PhoneNumber*", mobilePhone)
                    .Replace("*AccountNumber*", accountNumber);
            return await this.restClient.GetAsync<bool>(validateAccountUrl, string.Empty);
        }
    }
}
