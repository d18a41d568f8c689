/*
 * Declares asynchronous storage of User records: fetching the current user, and adding, removing
 * or updating a given one.
 */
using System.Threading.Tasks;
using ObriMex.Models;

namespace ObriMex.Repositories
{
    public interface IUserRepository
    {
        Task<User> GetCurrentUser();

        Task AddUser(User user);

        Task RemoveUser(User user);

        Task UpdateUser(User user);
    }
}
