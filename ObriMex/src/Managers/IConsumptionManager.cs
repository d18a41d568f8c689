/*
 * Fetches consumption for a mobile number through an onUpdate callback that receives a result or
 * an exception.
 */
using ObriMex.Models;
using System;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IConsumptionManager
    {
        Task<Result<Consumption>> GetConsumptionAsync(string mobilePhone, Func<Result<Consumption>, Exception, Task> onUpdate);
    }
}
