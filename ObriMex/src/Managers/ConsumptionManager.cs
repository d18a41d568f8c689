using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.Managers
{
	public class ConsumptionManager : BaseManager, IConsumptionManager
	{
        private readonly IConsumptionService consumptionService;

        public ConsumptionManager(IConsumptionService consumptionService, ICacheManager cacheManager) : base(cacheManager)
		{
			this.consumptionService = consumptionService;
		}

        /// <summary>
        /// Returns cached data, or a Result with null, right away. The service call runs without
        /// being awaited and reports through onUpdate.
        /// </summary>
        public async Task<Result<Consumption>> GetConsumptionAsync(string mobilePhone, Func<Result<Consumption>, Exception, Task> onUpdate)
		{
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            var cacheResponse = await cacheManager.GetCacheAsync<Consumption>();
			Result<Consumption> cachedData = new Result<Consumption>(null);
			if (cacheResponse != null)
			{
				cachedData = new Result<Consumption>(cacheResponse.Object, cacheResponse.Updated);
				 
				// hay datos cacheados
				if (!cacheResponse.Object.LastUpdate.Date.Equals(DateTime.Now.Date)) // y no son del dia de hoy
				{
					GetFromService(async () => await consumptionService.GetConsumptionAsync(mobilePhone),
								   onUpdate,
								   cachedData);
				}
				else
				{
					// With today's data, onUpdate still runs, with both arguments null.
					await onUpdate(null, null); // son datos del dia; no hay que hacer nada
				}
			}
			else
			{
				// no hay datos cacheados, hay que llamar al servicio y llenar todos los datos.
				GetFromService(async () => await consumptionService.GetConsumptionAsync(mobilePhone),
							   onUpdate,
							   cachedData);
			}

			return await Task.FromResult(cachedData);
		}
    }
}
