/*
 * Declares creating an HttpClient with an optional token argument, alongside a settable
 * StaticToken.
 */
using System.Net.Http;

namespace ObriMex.Services
{
    public interface IRequestHandler
    {
        string StaticToken { get; set; }
        HttpClient CreateHttpClient(string token = "");
    }
}
