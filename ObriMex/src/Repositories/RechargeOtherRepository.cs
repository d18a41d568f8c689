using ObriMex.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Repositories
{
	/// <summary>
	/// Keeps RechargeOther entries in their table: it adds one, lists all, drops the first row, or
	/// clears the table. It throws RepositoryException when the store reports no effect.
	/// </summary>
	public class RechargeOtherRepository : IRechargeOtherRepository
	{
		private IDatabase<RechargeOther> database;

		public RechargeOtherRepository(IDatabase<RechargeOther> db = null)
		{
			database = db ?? DependencyContainer.Resolve<IDatabase<RechargeOther>>();
		}

		public async Task AddMobilePhoneOther(RechargeOther recharge)
		{
			int rowsUpdated = await database.Insert(recharge);
			if (rowsUpdated == 0)
				throw new RepositoryException("No pudimos guardar tu información. Verificá que tengas almacenamiento disponible.");
		}

		public async Task<List<RechargeOther>> GetMobilePhonesOthersList()
		{
			return await database.Select();
		}

		public async Task RemoveFirstMobilePhoneOther()
		{
			// Deletes whichever row GetFirst returns, which is the first row in table order.
			var rowsUpdated = await this.database.Delete(await this.database.GetFirst());

            if (rowsUpdated == 0)
                throw new RepositoryException("No pudimos guardar tu información. Verificá que tengas almacenamiento disponible.");
        }

		public async Task ClearAll()
		{
			int count = 0;
			bool deleted = false;

			// Makes up to three passes. Because DeleteAll is true only once a pass deletes
			// nothing, a non-empty table needs a second pass to report success.
			do
			{
				deleted = await this.database.DeleteAll();
			}
			while (++count < 3 && !deleted);

			if (!deleted)
				throw new RepositoryException("No pudimos guardar tu información. Verificá que tengas almacenamiento disponible.");
		}
	}
}
