/*
 * Calls the test-drive REST endpoints. Each method fills a URL template from settings with the
 * phone number, plus the plan code for ChangePlanAsync, and delegates the HTTP call to the
 * injected rest client. GetDataAsync sorts the returned months oldest first. GetStatusAsync maps a
 * 404 to an empty status and rethrows any other CybenoServiceException.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Utils;
using Newtonsoft.Json;

namespace ObriMex.Services
{
    public class TestDriveService : ITestDriveService
    {
        /// <summary>
        /// Request body for activation; JsonProperty makes Json.NET serialize MobilePhone under the
        /// key "Linea".
        /// </summary>
        private class ActivateRequest
        {
            [JsonProperty("Linea")]
            public string MobilePhone { get; set; }
        }

        private readonly IRestClient restClient;
        private readonly ISettings settings;

        public TestDriveService(IRestClient restClient, ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public Task ActivateAsync(string mobilePhone)
        {
            var url = settings.Urls.ActivateTestDrive;
            return restClient.PostAsync(url, new ActivateRequest
            {
                MobilePhone = mobilePhone
            }, "");
        }

        public async Task<TestDriveData> GetDataAsync(string mobilePhone)
        {
            // Replace substitutes every "*PhoneNumber*" occurrence as plain text, inserting the
            // number as given with no URL encoding.
            var url = settings.Urls.GetTestDriveData.Replace("*PhoneNumber*", mobilePhone);
            // Sorting by Year and then Month puts the months in chronological order whatever order
            // the server sent, the same oldest-first layout GetDataAsync returns in
            // FakeTestDriveService.
            var data = (await restClient.GetAsync<TestDriveData>(url, ""))
                .OrderBy(d => d.Period.Year)
                .ThenBy(d => d.Period.Month);
            return new TestDriveData(data);
        }

        public async Task<TestDriveStatus> GetStatusAsync(string mobilePhone)
        {
            try
            {
                var url = settings.Urls.GetTestDriveStatus.Replace("*PhoneNumber*", mobilePhone);
                return await restClient.GetAsync<TestDriveStatus>(url, "");
            }
            catch (CybenoServiceException ex)
            {
                // A 404 becomes a new TestDriveStatus instead of an error; other status codes go
                // back to the caller.
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return await Task.FromResult(new TestDriveStatus());
                }
                else
                {
                    throw ex;
                }
            }
        }

        public async Task<PlanSuggestions> GetResultAsync(string mobilePhone)
        {
            var url = settings.Urls.GetTestDriveResult.Replace("*PhoneNumber*", mobilePhone);
            return await restClient.GetAsync<PlanSuggestions>(url, "");
        }

        public async Task ChangePlanAsync(string mobilePhone, string planCode)
        {
            // Both placeholders are replaced in turn, each as plain text.
            var url = settings.Urls.ChangePlan
                .Replace("*PhoneNumber*", mobilePhone)
                .Replace("*PlanCode*", planCode);

            // The plan change is carried entirely by the URL; null is passed as the request body.
            await restClient.PostAsync(url, null, "");
        }
    }
}
