/*
 * Fetches banners for a mobile number, reporting through an onUpdate callback that gets a result
 * or an exception.
 */
using ObriMex.Models;
using System;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IBannersManager
    {
        Task<Result<Banners>> GetBannersAsync(string mobilePhone, Func<Result<Banners>, Exception, Task> onUpdate);
    }
}
