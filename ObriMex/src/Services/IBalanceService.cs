/*
 * Declares two asynchronous lookups keyed by mobile phone number: a Balance summary and
 * BalanceDetails.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface IBalanceService
    {
        Task<Balance> GetBalanceAsync(string mobilePhone);
        Task<BalanceDetails> GetBalanceDetailsAsync(string mobilePhone);
    }
}
