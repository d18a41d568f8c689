/*
 * Manages the stored User, where the current user is simply the first row. Each new user gets a
 * fresh Guid before insert, and add, update and remove throw RepositoryException when the store
 * reports no effect.
 */
using ObriMex.Models;
using System;
using System.Threading.Tasks;

namespace ObriMex.Repositories
{
    public class UserRepository : IUserRepository
    {
        private IDatabase<User> database;

        public UserRepository(IDatabase<User> db = null)
        {
            database = db ?? DependencyContainer.Resolve<IDatabase<User>>();
        }

        public Task<User> GetCurrentUser()
        {
            return database.GetFirst();
        }

        public async Task AddUser(User user)
        {
            // Overwrites any Id already set, so every insert gets a new key.
            user.Id = Guid.NewGuid();

            int rowsUpdated = await database.Insert(user);
            if (rowsUpdated == 0)
                throw new RepositoryException("No pudimos guardar tu información. Verificá que tengas almacenamiento disponible.");
        }

        public async Task RemoveUser(User user)
        {
            int count = 0;
            bool deleted = false;

            // Success means a delete pass affected zero rows. Deleting an existing user first
            // returns 1, which triggers a retry, and the second pass returns 0 and ends the loop,
            // within three passes at most.
            do
            {
                deleted = await this.database.Delete(user) == 0;
            }
            while (++count < 3 && !deleted);

            if (!deleted) throw new RepositoryException("No pudimos guardar tu información. Verificá que tengas almacenamiento disponible.");
        }

        public async Task UpdateUser(User user)
        {
            var rowsUpdated = await this.database.Update(user);

            if (rowsUpdated == 0)
                throw new RepositoryException("No pudimos guardar tu información. Verificá que tengas almacenamiento disponible.");
        }
    }
}
