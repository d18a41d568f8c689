/*
 * Wraps an entity read from cache together with the time that cache entry was last updated; T must
 * derive from EntityBase.
 */
using System;

namespace ObriMex.Models
{
    public class CacheResponse<T> where T: EntityBase
    {
        public T Object { get; set; }

        public DateTime Updated { get; set; }

        public CacheResponse()
        {
        }

        public CacheResponse(T obj, DateTime updatedDate)
        {
            Object = obj;
            Updated = updatedDate;
        }
    }
}
