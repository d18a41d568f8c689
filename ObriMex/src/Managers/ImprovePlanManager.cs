/*
 * Passes plan lookups and plan changes straight to IImprovePlanService. There is no cache and no
 * validation of the phone number or plan code, unlike the other managers here.
 */
using System;
using System.Threading.Tasks;
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;

namespace ObriMex.Managers
{
	public class ImprovePlanManager : IImprovePlanManager, IPlanManager
	{
		protected readonly IImprovePlanService improvePlanService;

		public ImprovePlanManager(IImprovePlanService improvePlanService)
		{
			this.improvePlanService = improvePlanService;
		}

		public async Task ChangePlanAsync(string mobilePhone, string planCode)
		{
			await improvePlanService.ChangePlanAsync(mobilePhone, planCode);
		}

		public async Task<PlanSuggestions> GetPlanAsync(string mobilePhone)
		{
			return await improvePlanService.GetPlanAsync(mobilePhone);
		}
	}
}
