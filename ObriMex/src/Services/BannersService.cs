/*
 * Fetches the banners for one mobile line through the injected REST client, using a URL template
 * taken from settings.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Utils;

namespace ObriMex.Services
{
    public class BannersService : IBannersService
    {
        private readonly IRestClient restClient;
        private readonly ISettings settings;

        public BannersService(IRestClient restClient, ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task<Banners> GetBannersAsync(string mobilePhone)
        {
            // string.Replace fills every *PhoneNumber* token in the template, so the template may
            // contain it more than once.
            return await this.restClient.GetAsync<Banners>(this.settings.Urls.Banners.Replace("*PhoneNumber*", mobilePhone), "");
        }
    }
}
