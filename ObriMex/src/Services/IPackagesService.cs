/*
 * Declares package operations by mobile phone number: listing Packages, fetching one by package
 * code, buying one outright or as a subscription, and listing active packages as strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface IPackagesService
    {
        Task<Packages> GetPackagesAsync(string mobilePhone);
        Task<Package> GetPackageAsync(string mobilePhone, string packageCode);
        Task BuyPackageAsync(string mobilePhone,string packageCode);
        Task<List<string>> GetActivePackagesAsync(string mobilePhone);
        Task BuySubscriptionPackageAsync(string mobilePhone, string packageCode);
    }
}
