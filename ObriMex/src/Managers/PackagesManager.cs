/*
 * Checks the phone number and package code, then either reads package data through the cached base
 * lookup with ServiceRequest.Always or calls the packages service directly for purchases and the
 * active-package list. Each public method runs its Validator.Check calls before any service or
 * cache work.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.Managers
{
	public class PackagesManager : BaseManager, IPackagesManager
	{
		protected readonly IPackagesService packagesService;

		public PackagesManager(IPackagesService packagesService, ICacheManager cacheManager) : base(cacheManager)
		{
			this.packagesService = packagesService;
		}

		public async Task<Result<Packages>> GetPackagesAsync(string mobilePhone, Func<Result<Packages>, Exception, Task> onUpdate)
		{
			Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
			return await GetFromCacheAsync(() => packagesService.GetPackagesAsync(mobilePhone), onUpdate, ServiceRequest.Always);
		}

		public async Task<Result<Package>> GetPackageAsync(string mobilePhone, string packageCode, Func<Result<Package>, Exception, Task> onUpdate)
		{
			Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
			Validator.Check(!string.IsNullOrWhiteSpace(packageCode), "Nombre de paquete inválido.");
			// Unlike GetPackagesAsync, this also hands packageCode to GetFromCacheAsync as a
			// trailing argument, along with the per-code service call.
			return await GetFromCacheAsync(() => packagesService.GetPackageAsync(mobilePhone, packageCode), onUpdate, ServiceRequest.Always, packageCode);
		}

		public async Task BuyPackageAsync(string mobilePhone, string packageCode)
		{
			Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
			// A code that is null, empty or only whitespace is rejected before the purchase
			// request is sent.
			Validator.Check(!string.IsNullOrWhiteSpace(packageCode), "Nombre de paquete inválido.");
			await packagesService.BuyPackageAsync(mobilePhone, packageCode);
		}

        public async Task<List<string>> GetActivePackagesAsync(string mobilePhone)
		{
			Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
			return await packagesService.GetActivePackagesAsync(mobilePhone);
		}

        /// <summary>
        /// This follows the same checks as BuyPackageAsync but calls the service's subscription
        /// purchase instead.
        /// </summary>
        public async Task BuySubscriptionPackageAsync(string mobilePhone, string packageCode)
		{
			Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
			Validator.Check(!string.IsNullOrWhiteSpace(packageCode), "Nombre de paquete inválido.");
			await packagesService.BuySubscriptionPackageAsync(mobilePhone, packageCode);
		}
	}
}
