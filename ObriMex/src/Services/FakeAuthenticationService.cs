/*
 * Simulates the authentication service in memory, using a fixed table that maps phone numbers to
 * plan types. Most calls wait two seconds before answering. InitLoginAsync and LoginAsync both end
 * in the plan lookup, so an unlisted number fails there. No state changes between calls, and
 * LogoutAsync does nothing.
 */
using ObriMex.Models;
using ObriMex.Utils;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public class FakeAuthenticationService : IAuthenticationService
    {
        /// <summary>
        /// Any number missing from these nine entries is rejected by GetPlanTypeAsync.
        /// </summary>
        readonly Dictionary<string, PlanType> data =
            new Dictionary<string, PlanType>
            {
                { "090000001", PlanType.Controlled },
                { "090000002", PlanType.Prepaid },
                { "090000003", PlanType.Regular },
                { "090000004", PlanType.Controlled },
                { "090000005", PlanType.Regular },
                { "090000006", PlanType.Prepaid },
                { "090000007", PlanType.Controlled },
                { "090000008", PlanType.Regular },
                { "090000009", PlanType.Controlled }
            };

        public Task<PlanType> GetPlanTypeAsync(string mobilePhone)
        {
            // TryGetValue's success flag goes to Validator.Check together with the message for
            // unknown numbers.
            Validator.Check(
                data.TryGetValue(mobilePhone, out PlanType result),
                "No pudimos identificar tu número de móvil. Por favor, intentalo en 24 horas.");

            return Task.FromResult(result);
        }

        public Task LogoutAsync()
        {
            return Task.FromResult(true);
        }

        public async Task<NetworkLogin> NetworkLoginAsync()
        {
            await Task.Delay(2000);

            // Returns the same number and plan on every call, independent of the table.
            return new NetworkLogin
            { 
                MobilePhone = "090000003",
                PlanType = PlanType.Controlled
            };
        }

        public async Task InitLoginAsync(string mobilePhone)
        {
            await Task.Delay(2000);
            await GetPlanTypeAsync(mobilePhone);
        }

        public async Task<PlanType> LoginAsync(string mobilePhone, string code)
        {
            await Task.Delay(2000);

            // The expected code is the phone number from its sixth character on, so for
            // "090000003" it is "0003". A number shorter than five characters makes Substring
            // throw.
            if (code == mobilePhone.Substring(5))
            {
                return await GetPlanTypeAsync(mobilePhone);
            }
            else
            {
                throw new CybenoServiceException(
                    HttpStatusCode.BadRequest,
                    new ResponseError
                    {
                        StatusCode = (int)HttpStatusCode.BadRequest
                    });
            }
        }

        public async Task<bool> RequiresAccountValidationAsync(string mobilePhone)
        {
            await Task.Delay(2000);

            // Only these four numbers need validation, and "090000010" has no entry in the plan
            // table.
            return mobilePhone == "090000001" ||
                    mobilePhone == "090000003" ||
                    mobilePhone == "090000010" ||
                    mobilePhone == "090000004";
        }

        public async Task<bool> ValidateAccountAsync(string mobilePhone, string accountNumber)
        {
            await Task.Delay(2000);

            // The account number is ignored, so success depends only on the phone being one of the
            // same four numbers.
            return mobilePhone == "090000001" ||
                    mobilePhone == "090000003" ||
                    mobilePhone == "090000010" ||
                    mobilePhone == "090000004";
        }
    }
}
