/*
 * Declares recharge operations by mobile phone number: separate lookups for prepaid and postpaid
 * options, and a recharge identified by a code string.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface IRechargeService
    {
        Task<PrepaidRechargeOptions> GetPrepaidOptionsAsync(string mobilePhone);
        Task<PostpaidRechargeOptions> GetPostpaidOptionsAsync(string mobilePhone);
        Task RechargeAsync(string mobilePhone, string code);
    }
}
