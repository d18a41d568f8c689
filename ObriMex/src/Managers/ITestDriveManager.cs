/*
 * Test-drive flow built on plan changes: read its status, activate it, and read collected data and
 * the plan suggestions result, each read reporting through an onUpdate callback.
 */
using ObriMex.Models;
using System;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface ITestDriveManager : IPlanManager
    {
        Task<Result<TestDriveStatus>> GetStatusAsync(string mobilePhone, Func<Result<TestDriveStatus>, Exception, Task> onUpdate);
        Task ActivateAsync(string mobilePhone);
        Task<Result<TestDriveData>> GetDataAsync(string mobilePhone, Func<Result<TestDriveData>, Exception, Task> onUpdate);
        Task<Result<PlanSuggestions>> GetResultAsync(string mobilePhone, Func<Result<PlanSuggestions>, Exception, Task> onUpdate);
    }
}
