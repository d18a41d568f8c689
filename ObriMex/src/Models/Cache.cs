/*
 * Stored row pairing an entity name with its serialized data text and update time.
 */
using System;

namespace ObriMex.Models
{
    public class Cache : EntityBase
    {
        public string Entity { get; set; }

        public string Data { get; set; }

        public DateTime Updated { get; set; }

        public Cache(string entity)
        {
            this.Entity = entity;
        }

        public Cache()
        {
        }

        /// <summary>
        /// Only this constructor assigns a fresh Guid Id; the other two leave Id for the caller or
        /// storage to set.
        /// </summary>
        public Cache(string entity, string json, DateTime updatedDate)
        {
            this.Id = Guid.NewGuid();
            this.Entity = entity;
            this.Data = json;
            this.Updated = updatedDate;
        }
    }
}
