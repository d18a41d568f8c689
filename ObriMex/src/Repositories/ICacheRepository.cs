/*
 * Stored cache entries: look one up with a Cache probe, add, update, remove all, or list all.
 */
using ObriMex.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Repositories
{
    public interface ICacheRepository
    {
        Task<Cache> GetCache(Cache cache);
        Task AddCache(Cache cache);
        Task UpdateCache(Cache cache);
        Task RemoveAll();
        Task<List<Cache>> GetAll();
    }
}
