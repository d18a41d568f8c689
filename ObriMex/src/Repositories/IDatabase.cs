/*
 * Generic async storage for EntityBase types. It can insert, update, delete one or all, and select
 * all rows, one by Guid, the first one, or rows matching a query with parameters.
 */
using ObriMex.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Repositories
{
    public interface IDatabase<T> where T : EntityBase
    {
        Task<int> Insert(T item);
        Task<int> Delete(T item);
        Task<bool> DeleteAll();
        Task<List<T>> Select();
        Task<T> Select(Guid identifier);
        Task<List<T>> Select(string query, params object[] parameters);
        Task<T> GetFirst();
        Task<int> Update(T item);
    }
}
