/*
 * Fetches a line's usage figures as a Consumption object through the injected REST client, after
 * filling the *PhoneNumber* token in the consumption URL from settings. Errors from the client are
 * not caught here and reach the caller.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Utils;

namespace ObriMex.Services
{
    public class ConsumptionService : IConsumptionService
    {
        private readonly IRestClient restClient;
        private readonly ISettings settings;

        public ConsumptionService(IRestClient restClient, ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task<Consumption> GetConsumptionAsync(string mobilePhone)
        {
            return await this.restClient.GetAsync<Consumption>(this.settings.Urls.GetConsumption.Replace("*PhoneNumber*", mobilePhone), "");
        }
    }
}
