/*
 * Provides a generic SQLite store for any EntityBase type, wrapping a SQLiteAsyncConnection opened
 * from the file name in the app settings. The constructor opens the connection and creates T's
 * table before any query can run. Every other method is a thin async call onto sqlite-net that
 * returns the library's row counts or results.
 */
using ObriMex.Models;
using ObriMex.Utils;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ObriMex.Repositories
{
    public class Database<T> : IDatabase<T> where T : EntityBase, new()
    {
        protected SQLiteAsyncConnection database;
        private IDatabaseConnection databaseConnection;
        private ISettings appSettings;

        public Database(IDatabaseConnection databaseConn = null, ISettings settings = null)
        {
            this.databaseConnection = databaseConn ?? DependencyContainer.Resolve<IDatabaseConnection>();
            this.appSettings = settings ?? DependencyContainer.Resolve<ISettings>();

            // The file name comes from settings, and each entity type T gets its own table in that
            // file.
            this.database = this.databaseConnection.GetConnection(this.appSettings.Database.FileName);
            InitDatabase();
        }

        /// <summary>
        /// The table for T exists once the constructor returns.
        /// </summary>
        private void InitDatabase()
        {
            // When the connection returns null, the table-creation step is skipped.
            if (this.database == null) return;

            // Blocks on the async call because a constructor cannot await; the calling thread
            // waits until the table exists.
            database.CreateTableAsync<T>().GetAwaiter().GetResult();
        }

        public async Task<int> Delete(T item)
        {
            return await this.database.DeleteAsync(item);
        }

        public async Task<T> GetFirst()
        {
            return await this.database.Table<T>().FirstOrDefaultAsync();
        }

        public async Task<int> Insert(T item)
        {
            return await this.database.InsertAsync(item);
        }

        public async Task<List<T>> Select()
        {
            return await this.database.Table<T>().ToListAsync();
        }

        /// <summary>
        /// FirstAsync fails when no row has the identifier, unlike GetFirst, which gives null on an
        /// empty table.
        /// </summary>
        public async Task<T> Select(Guid identifier)
        {
            return await this.database.Table<T>().Where(x => x.Id == identifier).FirstAsync();
        }

        /// <summary>
        /// Wraps the single item in a list for UpdateAllAsync. The result is the number of rows
        /// updated, which is 0 when no row has the item's primary key.
        /// </summary>
        public async Task<int> Update(T item)
        {
            List<T> items = new List<T>()
            {
                item
            };

            return await this.database.UpdateAllAsync(items);
        }

        public async Task<List<T>> Select(string query, params object[] parameters)
        {
            return await this.database.QueryAsync<T>(query, parameters);
        }

        /// <summary>
        /// Returns true only when DeleteAllAsync reports zero deleted rows: a table holding 5 rows
        /// gives false, and an already empty table gives true.
        /// </summary>
        public async Task<bool> DeleteAll()
        {
            return (await this.database.DeleteAllAsync<T>() == 0);
        }
    }
}
