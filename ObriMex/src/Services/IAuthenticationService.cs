/*
 * Declares login by mobile phone number: InitLoginAsync takes only the number, and LoginAsync adds
 * a code and yields a PlanType. It also covers plan lookup, logout, network login and account
 * validation checks.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface IAuthenticationService
    {
        Task InitLoginAsync(string mobilePhone);
        Task<PlanType> LoginAsync(string mobilePhone, string code);
        Task<PlanType> GetPlanTypeAsync(string mobilePhone);
        Task LogoutAsync();
        Task<NetworkLogin> NetworkLoginAsync();
        Task<bool> RequiresAccountValidationAsync(string mobilePhone);
        Task<bool> ValidateAccountAsync(string mobilePhone, string accountNumber);
    }
}
