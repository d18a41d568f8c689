/*
 * Gets plan suggestions for a line and requests a plan change, both through the REST client using
 * URL templates from settings. Client failures are not caught here.
 */
using System.Net.Http;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Utils;
using Newtonsoft.Json;

namespace ObriMex.Services
{
    public class ImprovePlanService : IImprovePlanService
    {
        private readonly IRestClient restClient;
        private readonly ISettings settings;

        public ImprovePlanService(IRestClient restClient, ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task ChangePlanAsync(string mobilePhone, string planCode)
        {
            // Both the *PhoneNumber* and *PlanCode* tokens are filled. The POST carries a null
            // body, so every input travels in the URL.
            var url = this.settings.Urls.ImprovePlanChangePlan.Replace("*PhoneNumber*", mobilePhone).Replace("*PlanCode*", planCode);

            await this.restClient.PostAsync(url, null, "");
        }

        public async Task<PlanSuggestions> GetPlanAsync(string mobilePhone)
        {
            var url = this.settings.Urls.ImprovePlanGetPlans.Replace("*PhoneNumber*", mobilePhone);

            return await this.restClient.GetAsync<PlanSuggestions>(url, "");
        }
    }
}
