/*
 * Switches a mobile number to the plan with the given code.
 */
using ObriMex.Models;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IPlanManager
    {
        Task ChangePlanAsync(string mobilePhone, string planCode);
    }
}
