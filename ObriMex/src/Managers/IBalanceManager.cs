/*
 * Fetches balance summaries and details for a mobile number. Each fetch takes an onUpdate callback
 * that receives a result or an exception, and helpers pull single widgets out of loaded details.
 */
using ObriMex.Models;
using System;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IBalanceManager
    {
        Task<Result<Balance>> GetBalanceAsync(string mobilePhone, Func<Result<Balance>, Exception, Task> onUpdate);
        Task<Result<BalanceDetails>> GetBalanceDetailsAsync(string mobilePhone, Func<Result<BalanceDetails>, Exception, Task> onUpdate);
        /// <summary>
        /// These four work on BalanceDetails already loaded and are synchronous.
        /// </summary>
        BalanceDetailsWidget GetBalanceDetails_GetMainBalance(BalanceDetails data);
        BalanceDetailsWidget GetBalanceDetails_GetDataBalance(BalanceDetails data);
        BalanceDetailsWidget GetBalanceDetails_GetCallBalance(BalanceDetails data);
        BalanceDetailsWidget GetBalanceDetails_GetSmsBalance(BalanceDetails data);
    }
}
