/*
 * Keyed entity cache: read by type and optional key, add or update, and clean everything.
 */
using ObriMex.Models;
using System.Threading.Tasks;

namespace ObriMex.Managers
{   
    public interface ICacheManager
    {
        Task<CacheResponse<T>> GetCacheAsync<T>(string key = null) where T : EntityBase;
        Task AddOrUpdateCacheAsync<T>(T entity, string key = null);
        Task Clean();
    }
}
