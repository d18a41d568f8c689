/*
 * Checks the phone number, then gives test-drive activation and plan changes to the test-drive
 * service and reads data, status and plan suggestions through the cached base lookup. Each of the
 * three reads uses ServiceRequest.Always. Like ImprovePlanManager, it also implements
 * IPlanManager.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.Managers
{
    public class TestDriveManager : BaseManager, ITestDriveManager, IPlanManager
    {
        protected readonly ITestDriveService testDriveService;

        public TestDriveManager(ITestDriveService testDriveService, ICacheManager cacheManager) : base(cacheManager)
        {
            this.testDriveService = testDriveService;
        }

        /// <summary>
        /// ActivateAsync and ChangePlanAsync return the service task directly without async. A
        /// failed check therefore throws at call time, before any task exists.
        /// </summary>
        public Task ActivateAsync(string mobilePhone)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            return testDriveService.ActivateAsync(mobilePhone);
        }

        public async Task<Result<TestDriveData>> GetDataAsync(string mobilePhone, Func<Result<TestDriveData>, Exception, Task> onUpdate)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            return await GetFromCacheAsync(() => testDriveService.GetDataAsync(mobilePhone), onUpdate, ServiceRequest.Always);
        }

        public async Task<Result<TestDriveStatus>> GetStatusAsync(string mobilePhone, Func<Result<TestDriveStatus>, Exception, Task> onUpdate)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            return await GetFromCacheAsync(() => testDriveService.GetStatusAsync(mobilePhone), onUpdate, ServiceRequest.Always);
        }

        /// <summary>
        /// The suggestions come from the test-drive service, while ImprovePlanManager gets its
        /// PlanSuggestions from its own service.
        /// </summary>
        public async Task<Result<PlanSuggestions>> GetResultAsync(string mobilePhone, Func<Result<PlanSuggestions>, Exception, Task> onUpdate)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            return await GetFromCacheAsync(() => testDriveService.GetResultAsync(mobilePhone), onUpdate, ServiceRequest.Always);
        }

        public Task ChangePlanAsync(string mobilePhone, string planCode)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            // This plan code check is not done in ImprovePlanManager.ChangePlanAsync.
            Validator.Check(!string.IsNullOrWhiteSpace(planCode), "Código de plan inválido.");
            return testDriveService.ChangePlanAsync(mobilePhone, planCode);
        }
    }
}
