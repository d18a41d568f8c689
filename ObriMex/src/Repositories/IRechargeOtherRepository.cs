/*
 * Declares asynchronous storage of RechargeOther items: reading them as a list, adding one,
 * removing the first one, and clearing them all.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObriMex.Models;

namespace ObriMex.Repositories
{
    public interface IRechargeOtherRepository
    {
        Task<List<RechargeOther>> GetMobilePhonesOthersList();

        Task AddMobilePhoneOther(RechargeOther mobilephone);

        Task RemoveFirstMobilePhoneOther();

        Task ClearAll();
    }
}
