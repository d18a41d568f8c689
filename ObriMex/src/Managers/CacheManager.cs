/*
 * Stores and reads cached service answers as JSON through the cache repository, with each row
 * named by the entity type plus an optional key. A read returns the data with its last update
 * time, a write updates the matching row or adds one, and Clean removes every row.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Repositories;
using Newtonsoft.Json;

namespace ObriMex.Managers
{
    /// <summary>
    /// Keeps the last answer of each kind as JSON, one row per type name, or per type name and key
    /// for answers that depend on what was asked.
    /// </summary>
    public class CacheManager : ICacheManager
    {
        private readonly ICacheRepository cacheRepository;

        public CacheManager(ICacheRepository cacheRepository)
        {
            this.cacheRepository = cacheRepository;
        }

        public async Task<CacheResponse<T>> GetCacheAsync<T>(string key = null) where T : EntityBase
        {
            // A null key adds nothing to the name: for T named Bill, a null key reads row "Bill"
            // and key "12" reads "Bill12".
            var cache = await cacheRepository.GetCache(new Cache(typeof(T).Name + key));
            if (cache == null || string.IsNullOrEmpty(cache.Data))
                return null;

            // Null is returned above when nothing is stored, so callers must check for it.
            return new CacheResponse<T>(JsonConvert.DeserializeObject<T>(cache.Data), cache.Updated);
        }

        public async Task AddOrUpdateCacheAsync<T>(T entity, string key = null)
        {
            var json = JsonConvert.SerializeObject(entity);
            var cache = await cacheRepository.GetCache(new Cache(typeof(T).Name + key));
            // A row without an Id counts as absent, so a new row is added.
            if (cache == null || cache.Id == Guid.Empty)
            {
                await cacheRepository.AddCache(new Cache(typeof(T).Name + key, json, DateTime.Now));
            }
            else
            {
                cache.Data = json;
                cache.Updated = DateTime.Now;
                await cacheRepository.UpdateCache(cache);
            }
        }

        /// <summary>
        /// Removes the entries of every type and key, not just one.
        /// </summary>
        public Task Clean()
        {
            return cacheRepository.RemoveAll();
        }
    }
}
