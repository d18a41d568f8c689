/*
 * Supplies a SQLite async connection for the database file at a path.
 */
using SQLite;

namespace ObriMex.Repositories
{
    public interface IDatabaseConnection
    {
        SQLiteAsyncConnection GetConnection(string path);
    }
}
