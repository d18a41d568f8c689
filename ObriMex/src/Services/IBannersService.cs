/*
 * Declares one asynchronous call that returns the Banners for a given mobile phone number.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    using Models;

    public interface IBannersService
    {
        Task<Banners> GetBannersAsync(string mobilePhone);
    }
}
