/*
 * Declares asynchronous navigation driven by a host string plus a dictionary of query key/value
 * pairs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public interface IAppLinksService
    {
        Task NavigateAsync(string host, Dictionary<string, string> query);
    }
}
