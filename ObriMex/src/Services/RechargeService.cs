/*
 * Calls the recharge endpoints. Two GETs fetch the postpaid and prepaid option lists, each wrapped
 * in its own options type, and a POST requests a recharge by option code. URLs come from settings
 * templates with the phone number substituted.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using Newtonsoft.Json;

namespace ObriMex.Services
{
    public class RechargeService : IRechargeService
    {
        private readonly IRestClient restClient;
        private readonly Utils.ISettings settings;

        public RechargeService(IRestClient restClient, Utils.ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task<PostpaidRechargeOptions> GetPostpaidOptionsAsync(string mobilePhone)
        {
            string url = settings.Urls.GetPostpaidRechargeOptions.Replace("*PhoneNumber*", mobilePhone);
            // Both lists share the RechargeOption wire shape; only the wrapper type tells postpaid
            // options from prepaid ones.
            return new PostpaidRechargeOptions(await restClient.GetAsync<System.Collections.Generic.List<RechargeOption>>(url));
        }

        public async Task<PrepaidRechargeOptions> GetPrepaidOptionsAsync(string mobilePhone)
        {
            string url = settings.Urls.GetPrepaidRechargeOptions.Replace("*PhoneNumber*", mobilePhone);
            return new PrepaidRechargeOptions(await restClient.GetAsync<System.Collections.Generic.List<RechargeOption>>(url));
        }

        public async Task RechargeAsync(string mobilePhone, string code)
        {
            string url = settings.Urls.Recharge.Replace("*PhoneNumber*", mobilePhone);
            var request = new RechargeRequest
            {
                Code = code
            };
            // The reply is read as a long and dropped; a failure reaches the caller only as an
            // exception from the client.
            await restClient.PostAsync<RechargeRequest, long>(url, request);
        }

        private class RechargeRequest
        {
            [JsonProperty("Codigo")]
            public string Code { get; set; }
        }
    }
}
