/*
 * Builds a new HttpClient on each call that accepts JSON and, when a token is available, attaches
 * it.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using ObriMex.Utils;

namespace ObriMex.Services
{
    public class RequestHandler : IRequestHandler
    {
        private readonly Utils.ISettings settings;

        public string StaticToken { get; set; } = null;

        public RequestHandler(Utils.ISettings settings)
        {
            this.settings = settings;
        }

        public HttpClient CreateHttpClient(string token = "")
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // A blank argument, including the default empty string, falls back to StaticToken; if
            // that is also null or empty, no auth header is added.
            if (string.IsNullOrWhiteSpace(token))
            {
                token = StaticToken;
            }
            if (!string.IsNullOrEmpty(token))
            {
                // The token is sent twice: once as a custom header named by the settings key, and
                // once as the Authorization header with that key as its scheme.
                client.DefaultRequestHeaders.Add(settings.Authorization.HttpHeaderKey, token);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(settings.Authorization.HttpHeaderKey, token);
            }
            return client;
        }
    }
}
