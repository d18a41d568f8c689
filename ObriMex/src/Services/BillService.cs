/*
 * Reads a line's billing data, bill PDF and debit flag from three URL templates in settings. Each
 * template is filled with the phone number and fetched through the REST client. All three methods
 * follow the same error rule. A CybenoServiceException carrying 404 Not Found becomes an empty
 * default result: a blank BillData, an empty string or false. Any other CybenoServiceException is
 * rethrown, and other exception types are not caught at all.
 */
using System.Net;
using ObriMex.Models;
using ObriMex.Utils;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public class BillService : IBillService
    {
        private readonly IRestClient restClient;
        private readonly ISettings settings;

        public BillService(IRestClient restClient, ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task<BillData> GetBillDataAsync(string mobilePhone)
        {
            try
            {
                return await this.restClient.GetAsync<BillData>(this.settings.Urls.GetBillData.Replace("*PhoneNumber*", mobilePhone), "");
            }
            catch (CybenoServiceException ex)
            {
                // A 404 is treated as "no data", so the caller receives a BillData whose fields
                // all keep their default values instead of an exception.
                if (ex.StatusCode == HttpStatusCode.NotFound)
                    return await Task.FromResult(new BillData());

                throw ex;
            }
        }

        public async Task<string> GetBillPDFAsync(string mobilePhone)
        {
            try
            {
                return await this.restClient.GetAsync<string>(this.settings.Urls.GetBillPDF.Replace("*PhoneNumber*", mobilePhone), "");
            }
            catch (CybenoServiceException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotFound)
                    return await Task.FromResult(string.Empty);

                throw ex;
            }
        }

        public async Task<bool> GetHasDebitAsync(string mobilePhone)
        {
            try
            {
                return await this.restClient.GetAsync<bool>(this.settings.Urls.GetHasDebit.Replace("*PhoneNumber*", mobilePhone), "");
            }
            catch (CybenoServiceException ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotFound)
                    return await Task.FromResult(false);

                throw ex;
            }
        }
    }
}
