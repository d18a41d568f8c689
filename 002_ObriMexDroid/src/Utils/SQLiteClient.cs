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
            // True stores DateTime values as ticks.
            var connection = new SQLiteAsyncConnection(path, true);
            return connection;
        }
    }
}
