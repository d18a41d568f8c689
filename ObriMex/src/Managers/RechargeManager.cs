/*
 * Reads prepaid and postpaid recharge options through the cached base lookup, sends recharges to
 * the service, and keeps a short local list of other phone numbers used for recharges. Every
 * repository step is skipped when no repository was injected.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Repositories;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using System.Collections.Generic;
using System.Linq;

namespace ObriMex.Managers
{
	public class RechargeManager : BaseManager, IRechargeManager
	{
		private readonly IRechargeService rechargeService;
		private readonly IRechargeOtherRepository repository;

		public RechargeManager(IRechargeService rechargeService, ICacheManager cacheManager, IRechargeOtherRepository repository) : base(cacheManager)
		{
			this.rechargeService = rechargeService;
			this.repository = repository;
		}

		public async Task<Result<PrepaidRechargeOptions>> GetPrepaidOptionsAsync(string mobilePhone, Func<Result<PrepaidRechargeOptions>, Exception, Task> onUpdate)
		{
			Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
			return await GetFromCacheAsync(async () => await rechargeService.GetPrepaidOptionsAsync(mobilePhone), onUpdate, ServiceRequest.Always);
		}

		public async Task<Result<PostpaidRechargeOptions>> GetPostpaidOptionsAsync(string mobilePhone, Func<Result<PostpaidRechargeOptions>, Exception, Task> onUpdate)
		{
			Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
			return await GetFromCacheAsync(async () => await rechargeService.GetPostpaidOptionsAsync(mobilePhone), onUpdate, ServiceRequest.Always);
		}

		/// <summary>
		/// This method is not async, so a failed Validator.Check throws at the call itself and not
		/// inside a returned task.
		/// </summary>
		public Task RechargeAsync(string mobilePhone, string code)
		{
			Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
			Validator.Check(!string.IsNullOrWhiteSpace(code), "Código de recarga inválido.");
			return rechargeService.RechargeAsync(mobilePhone, code);
		}

		public async Task<List<string>> GetOthersMobilePhones()
	    {
            if (repository != null)
            {
				// With no repository, this returns null rather than an empty list.
				return (await repository.GetMobilePhonesOthersList()).Select(o => o.MobilePhone).ToList();
            }
			return null;
	    }

		public async Task AddOtherMobilePhone(string mobilePhone)
		{
            if (repository != null)
            {
				var others = await repository.GetMobilePhonesOthersList();
                // A number already in the list is not added again, and nothing is added when the
                // repository returns a null list.
                bool iExist = others?.SingleOrDefault(i => i.MobilePhone == mobilePhone) != null;
                if (others != null && !iExist)
                {
                    // The list is kept at a cap of 3. With 3 numbers stored, adding a fourth first
                    // calls RemoveFirstMobilePhoneOther, so the count stays at 3. With fewer than
                    // 3, the number is simply added.
                    if (others.Count == 3)
                    {
                        await repository.RemoveFirstMobilePhoneOther();
                    }
                    await repository.AddMobilePhoneOther(new RechargeOther() { MobilePhone = mobilePhone });
                }
            }
		}
	}
}
