using ObriMex.Droid.Utils;
using ObriMex.Repositories;
using SQLite;
using System;
using System.IO;

namespace ObriMex.Droid.Utils
{
    public class SQLiteClient : IDatabaseConnection
    {
        /// <summary>
        /// Each call opens a new connection to a file in the app's private Personal folder.
        /// </summary>
        public SQLiteAsyncConnection GetConnection(string filename)
        {
            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var path = Path.Combine(documentsPath, filename);
            // True stores DateTime values as ticks. Opened without FullMutex (which the two-argument
            // constructor adds), so the shared connection's lock serializes the calls: with FullMutex
            // sqlite-net skips it, and two cache updates at once (balance and banners) break each
            // other's transaction.
            var connection = new SQLiteAsyncConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true);
            return connection;
        }
    }
}
