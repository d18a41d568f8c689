/*
 * Declares one asynchronous call that returns Consumption data for a given mobile phone number.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface IConsumptionService
    {
        Task<Consumption> GetConsumptionAsync(string mobilePhone);
    }
}
