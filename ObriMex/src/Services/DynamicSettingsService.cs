/*
 * Loads remote feature settings, made of test drive flags and a list of recharge options, from the
 * settings URL via the REST client. Any exception during the request or deserialization is
 * swallowed and replaced by a new DynamicSettings. In that case TestDrive and RechargeOptions are
 * both null, so callers must handle null members even when GetAsync succeeds.
 */
using ObriMex.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public class DynamicSettingsService : IDynamicSettingsService
    {
        private readonly IRestClient restClient;
        private readonly ISettings settings;

        public DynamicSettingsService(IRestClient restClient, ISettings settings)
        {
            this.restClient = restClient;
            this.settings = settings;
        }

        public async Task<DynamicSettings> GetAsync()
        {
            try
            {
                return await this.restClient.GetAsync<DynamicSettings>(this.settings.Urls.GetDynamicSettings, "");
            }
            catch (Exception)
            {
                return new DynamicSettings();
            }
        }
    }

    public class DynamicSettings
    {
        public TestDriveSettings TestDrive { get; set; }
        public RechargeOptions RechargeOptions { get; set; }
    }

    public class TestDriveSettings
    {
        public bool Enabled { get; set; }
        public bool ActiveUsersOnly { get; set; }
        public bool ResultsAvailable { get; set; }
    }

    public class RechargeOptions
    {
        public List<RechargeOpt> Options { get; set; }
    }

    public class RechargeOpt
    {
        /// <summary>
        /// Code, Amount and Gift are plain data filled by deserialization; nothing in this class
        /// validates them.
        /// </summary>
        public string Code { get; set; }
        public double Amount { get; set; }
        public string Gift { get; set; }
    }
}
