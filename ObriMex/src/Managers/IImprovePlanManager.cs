/*
 * Adds a lookup of plan suggestions for a number to plan changing.
 */
using ObriMex.Models;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IImprovePlanManager : IPlanManager
    {
        Task<PlanSuggestions> GetPlanAsync(string mobilePhone);
    }
}
