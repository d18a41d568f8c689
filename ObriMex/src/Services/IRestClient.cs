/*
 * Declares asynchronous GET, POST and PUT requests by URI, each taking an optional token argument.
 * PostAsync without a type argument returns no result.
 */
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public interface IRestClient
    {
        Task<TResult> GetAsync<TResult>(string uri, string token = "");
        Task PostAsync(string uri, object data, string token = "");
        /// <summary>
        /// In this overload the request body and the result share one type. The two-type overloads
        /// keep TRequest separate from TResult.
        /// </summary>
        Task<TResult> PostAsync<TResult>(string uri, TResult data, string token = "");
        Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string token = "");
        Task<TResult> PutAsync<TResult>(string uri, TResult data, string token = "");
        Task<TResult> PutAsync<TRequest, TResult>(string uri, TRequest data, string token = "");
    }
}
