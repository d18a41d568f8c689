/*
 * Turns an HTTP reply into nothing, a deserialized result or an exception. Both public overloads
 * read the body as text once and pass that text to the status check. The generic overload then
 * deserializes the same text into TResult, but only after the check passes, so error bodies are
 * never parsed as results. Failures split three ways: a 503 becomes MaintenanceException, other
 * statuses become CybenoServiceException holding the parsed error, and an error body that cannot
 * be parsed becomes RemoteServiceException with the raw text.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObriMex.Models;
using Newtonsoft.Json;

namespace ObriMex.Services
{
    public class CybenoResponseHandler : IResponseHandler
    {
        public async Task HandleResponse(HttpResponseMessage response, JsonSerializerSettings serializerSettings)
        {
            var content = await response.Content.ReadAsStringAsync();
            await HandleResponseStatusCode(response, content, serializerSettings);
        }

        public async Task<TResult> HandleResponse<TResult>(HttpResponseMessage response, JsonSerializerSettings serializerSettings)
        {
            var content = await response.Content.ReadAsStringAsync();
            await HandleResponseStatusCode(response, content, serializerSettings);
            // Runs only for success statuses, because every other status has already thrown inside
            // HandleResponseStatusCode.
            return await Task.Run(() => JsonConvert.DeserializeObject<TResult>(content, serializerSettings));
        }

        private async Task HandleResponseStatusCode(HttpResponseMessage response, string content, JsonSerializerSettings serializerSettings)
        {
            if (!response.IsSuccessStatusCode)
            {
                // A 503 means maintenance and is raised with the raw body. This is checked first,
                // so 503 never becomes a CybenoServiceException.
                if (response.StatusCode.Equals(HttpStatusCode.ServiceUnavailable))
                {
                    throw new MaintenanceException(content);
                }
                try
                {
                    // A 404 skips parsing the body and records only the status code, so that
                    // ResponseError has no Code, Message or Details.
                    ResponseError error = response.StatusCode != HttpStatusCode.NotFound
                        ? await Task.Run(() => JsonConvert.DeserializeObject<ResponseError>(content, serializerSettings))
                        : new ResponseError { StatusCode = (int)response.StatusCode };
                    throw new CybenoServiceException(response.StatusCode, error);
                }
                catch (CybenoServiceException)
                {
                    throw;
                }
                catch (Exception)
                {
                    // Reached when the error body cannot be deserialized into ResponseError; the
                    // raw text is kept as the message.
                    throw new RemoteServiceException(response.StatusCode, content);
                }
            }
        }
    }
}
