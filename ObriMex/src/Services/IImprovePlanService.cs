/*
 * Declares fetching PlanSuggestions for a mobile phone number and changing that number to a plan
 * identified by a code.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface IImprovePlanService
    {
        Task<PlanSuggestions> GetPlanAsync(string mobilePhone);
        Task ChangePlanAsync(string mobilePhone, string planCode);
    }
}
