/*
 * Declares one asynchronous call, taking no arguments, that yields a DynamicSettings object.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public interface IDynamicSettingsService
    {
        Task<DynamicSettings> GetAsync();
    }
}
