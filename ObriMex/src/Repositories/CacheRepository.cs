/*
 * Stores and reads Cache rows through an IDatabase<Cache>, which is either passed to the
 * constructor or resolved from DependencyContainer when none is given. Lookups match on the Entity
 * column. Insert and bulk-delete failures become a RepositoryException, while UpdateCache ignores
 * the row count.
 */
using ObriMex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObriMex.Repositories
{
    public class CacheRepository : ICacheRepository
    {
        private IDatabase<Cache> database;

        public CacheRepository(IDatabase<Cache> db = null)
        {
            database = db ?? DependencyContainer.Resolve<IDatabase<Cache>>();
        }

        /// <summary>
        /// Returns null when no row matches, because of FirstOrDefault, but returns a new empty
        /// Cache when the query throws, so callers can receive two different empty results.
        /// </summary>
        public async Task<Models.Cache> GetCache(Models.Cache cache)
        {
            try
            {
                // The ? placeholder binds cache.Entity as a query parameter instead of splicing it
                // into the SQL text.
                string query = "SELECT * FROM [Cache] WHERE Entity=?";
                var cacheResult = await this.database.Select(query, cache.Entity);

                return cacheResult.FirstOrDefault();
            }
            catch
            {
                return new Cache();
            }
        }


        public async Task AddCache(Cache cache)
        {
            var rowsUpdated = await this.database.Insert(cache);
            if (rowsUpdated == 0)
                throw new RepositoryException("No pudimos guardar tu información. Verificá que tengas almacenamiento disponible.");
        }


        public async Task UpdateCache(Cache cache)
        {
            await this.database.Update(cache);
        }

        /// <summary>
        /// Makes at most three attempts. Database.DeleteAll reports true only when zero rows were
        /// deleted, so on a filled table the first pass deletes the rows and returns false, and the
        /// second pass finds none and returns true.
        /// </summary>
        public async Task RemoveAll()
        {
            int count = 0;
            bool deleted = false;

            do
            {
                deleted = await this.database.DeleteAll();
            }
            while (++count < 3 && !deleted);

            if (!deleted) throw new RepositoryException("No pudimos guardar tu información. Verificá que tengas almacenamiento disponible.");
        }


        public async Task<List<Cache>> GetAll()
        {
            string query = $"SELECT * FROM [Cache]";
            return await this.database.Select(query);
        }


    }
}
