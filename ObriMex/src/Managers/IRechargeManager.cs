/*
 * Recharge operations. Prepaid and postpaid option lists for a number each report through an
 * onUpdate callback that receives a result or an exception. A recharge runs by option code, and a
 * stored list of other mobile numbers can be read or extended.
 */
using ObriMex.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IRechargeManager
    {
        Task<Result<PrepaidRechargeOptions>> GetPrepaidOptionsAsync(string mobilePhone, Func<Result<PrepaidRechargeOptions>, Exception, Task> onUpdate);
        Task<Result<PostpaidRechargeOptions>> GetPostpaidOptionsAsync(string mobilePhone, Func<Result<PostpaidRechargeOptions>, Exception, Task> onUpdate);
        Task RechargeAsync(string mobilePhone, string code);
        Task<List<string>> GetOthersMobilePhones();
        Task AddOtherMobilePhone(string mobilePhone);
    }
}
