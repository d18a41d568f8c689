/*
 * Declares a test drive flow by mobile phone number: status check, activation, data retrieval, the
 * resulting PlanSuggestions, and a plan change by code.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface ITestDriveService
    {
        Task<TestDriveStatus> GetStatusAsync(string mobilePhone);
        Task ActivateAsync(string mobilePhone);
        Task<TestDriveData> GetDataAsync(string mobilePhone);
        Task<PlanSuggestions> GetResultAsync(string mobilePhone);
        Task ChangePlanAsync(string mobilePhone, string planCode);
    }
}
