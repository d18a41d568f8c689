/*
 * Checks the phone number and returns the cached banners for that line right away, then refreshes
 * them from the service in the background (BaseManager's Always policy). onUpdate later receives
 * the new banners or the error.
 */
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using System;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public class BannersManager : BaseManager, IBannersManager
    {
        private readonly IBannersService bannersService;

        public BannersManager(IBannersService bannersService, ICacheManager cacheManager) : base(cacheManager)
        {
            this.bannersService = bannersService;
        }

        public async Task<Result<Banners>> GetBannersAsync(string mobilePhone, Func<Result<Banners>, Exception, Task> onUpdate)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            return await GetFromCacheAsync(async () => await bannersService.GetBannersAsync(mobilePhone), onUpdate);
        }
    }
}
