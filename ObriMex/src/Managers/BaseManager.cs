/*
 * Base class for managers that show cached data at once and refresh it from a service in the
 * background. GetFromCacheAsync reads the cache entry, wraps it in a Result (empty when nothing is
 * cached) and returns that. Before returning, it chooses by policy whether to start a refresh. A
 * refresh runs on the thread pool. It stores any non-null service result in the cache and calls
 * onUpdate with that result, or with the cached Result and the exception on failure.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;

namespace ObriMex.Managers
{
    public abstract class BaseManager
    {
        protected readonly ICacheManager cacheManager;

        protected BaseManager(ICacheManager cacheManager)
        {
            this.cacheManager = cacheManager;
        }

        public virtual async Task<Result<T>> GetFromCacheAsync<T>(Func<Task<T>> serviceCall, Func<Result<T>, Exception, Task> onUpdate, ServiceRequest serviceRequest = ServiceRequest.Always, string cacheKey = null)
            where T : EntityBase
        {
            var cachedData = await cacheManager.GetCacheAsync<T>(cacheKey);

            // With no cache entry the caller gets a Result holding default(T), which is null for
            // these reference types.
            var result = new Result<T>(default(T));

            if (cachedData != null)
            {
                result = new Result<T>(cachedData.Object, cachedData.Updated);
            }

            // The refresh is started but not awaited, so onUpdate may run before or after the
            // caller gets the returned result.
            ManagerServiceRequest(serviceCall, onUpdate, result, serviceRequest, cacheKey);

            return await Task.FromResult(result);
        }

        private void ManagerServiceRequest<T>(Func<Task<T>> serviceCall, Func<Result<T>, Exception, Task> onUpdate, Result<T> cachedData, ServiceRequest serviceRequest, string cacheKey) where T : EntityBase
        {
            switch (serviceRequest)
            {
                case ServiceRequest.Always:
                {
                    GetFromService(serviceCall, onUpdate, cachedData, cacheKey);
                    break;
                }
                case ServiceRequest.Daily:
                {
                    // Daily refreshes when nothing is cached or the cached data was last modified
                    // on an earlier calendar day.
                    if (null == cachedData.Data || (cachedData.Data != null && cachedData.LastModification.Date != DateTime.Now.Date))
                    {
                        GetFromService(serviceCall, onUpdate, cachedData, cacheKey);
                    }
                    break;
                }
                case ServiceRequest.Monthly:
                {
                    // Monthly compares both month and year. Data cached in one month and read in
                    // the next triggers a refresh, and so does the same month a year later.
                    if (null == cachedData.Data || cachedData.LastModification.Date.Month != DateTime.Now.Date.Month || cachedData.LastModification.Date.Year != DateTime.Now.Date.Year)
                    {
                        GetFromService(serviceCall, onUpdate, cachedData, cacheKey);
                    }
                    break;
                }
                
             }
        }

        public virtual void GetFromService<T>(Func<Task<T>> serviceCall, Func<Result<T>, Exception, Task> onUpdate, Result<T> cachedData, string cacheKey = null) where T : EntityBase
        {
            // Fire-and-forget: nothing waits on this task, so all results and errors reach the
            // caller only through onUpdate.
            Task.Run(async () =>
            {
                try
                {
                    var result = await serviceCall();

                    // A null service result is not cached, but it is still passed to onUpdate.
                    if (result != null)
                    {
                        await cacheManager.AddOrUpdateCacheAsync(result, cacheKey);
                    }

                    await onUpdate(new Result<T>(result), null);
                }
                catch (Exception e)
                {
                    // On failure onUpdate gets the cached Result, or the empty Result, together
                    // with the exception.
                    await onUpdate(cachedData, e);
                }
            });
        }
    }
}
