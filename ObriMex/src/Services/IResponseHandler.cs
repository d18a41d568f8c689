/*
 * Declares handling of an HttpResponseMessage with the given Newtonsoft.Json serializer settings.
 * One overload returns no result, and the other yields a TResult that the caller chooses.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ObriMex.Services
{
    public interface IResponseHandler
    {
        Task HandleResponse(HttpResponseMessage response, JsonSerializerSettings serializerSettings);
        Task<TResult> HandleResponse<TResult>(HttpResponseMessage response, JsonSerializerSettings serializerSettings);
    }
}
