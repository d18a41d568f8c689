/*
 * Fetches a subscriber's balance summary or detailed balance by putting the phone number into a
 * configured URL template and issuing a GET through the shared REST client.
 */
using ObriMex.Models;
using ObriMex.Utils;
using System;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public class BalanceService : IBalanceService
    {
        private readonly IRestClient restClient;
        private readonly ISettings settings;

        public BalanceService(
            IRestClient restClient,
            ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task<Balance> GetBalanceAsync(string mobilePhone)
        {
            // Every occurrence of the *PhoneNumber* placeholder in the template is replaced; a
            // template without it yields the URL unchanged.
            var url = settings.Urls.GetBalance.Replace("*PhoneNumber*", mobilePhone);
            return await restClient.GetAsync<Balance>(url, "");
        }

        public async Task<BalanceDetails> GetBalanceDetailsAsync(string mobilePhone)
        {
            var url = settings.Urls.GetBalanceDetails.Replace("*PhoneNumber*", mobilePhone);
            var response = await restClient.GetAsync<BalanceDetails>(url, "");

            return response;
        }
    }
}
