/*
 * Package operations on a mobile number. It can list all packages, or get one by code, each with
 * an onUpdate callback. It can buy a package or a subscription package, and list active packages
 * as strings.
 */
using System;
using System.Collections.Generic;
using ObriMex.Models;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public interface IPackagesManager
    {
        Task<Result<Packages>> GetPackagesAsync(string mobilePhone, Func<Result<Packages>, Exception, Task> onUpdate);
        Task<Result<Package>> GetPackageAsync(string mobilePhone, string packageCode, Func<Result<Package>, Exception, Task> onUpdate);
        Task BuyPackageAsync(string mobilePhone, string packageCode);
        Task<List<string>> GetActivePackagesAsync(string mobilePhone);
        Task BuySubscriptionPackageAsync(string mobilePhone, string packageCode);
    }
}
