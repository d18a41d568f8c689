/*
 * Turns an HTTP response into an exception or, for the generic overload, a deserialized result.
 * The body is read as a string first, then the status is checked, and only a successful body is
 * parsed with the caller's JSON settings.
 */
namespace ObriMex.Services
{
	using System.Net;
	using System.Net.Http;
	using System.Threading.Tasks;
	using Newtonsoft.Json;

	public class ResponseHandler : IResponseHandler
	{
		public async Task HandleResponse(HttpResponseMessage response, JsonSerializerSettings serializerSettings)
		{
			var content = await response.Content.ReadAsStringAsync();

			this.HandleResponseStatusCode(response, content);
		}

		public async Task<TResult> HandleResponse<TResult>(HttpResponseMessage response, JsonSerializerSettings serializerSettings)
		{
			var content = await response.Content.ReadAsStringAsync();
			// The body is read before the check so that error text can travel inside the
			// exception.
			this.HandleResponseStatusCode(response, content);

			return await Task.Run(() => JsonConvert.DeserializeObject<TResult>(content, serializerSettings));
		}

		private void HandleResponseStatusCode(HttpResponseMessage response, string content)
		{
			if (!response.IsSuccessStatusCode)
			{
				// A 503 means maintenance; any other failure, such as a 404, becomes
				// RemoteServiceException.
				if (response.StatusCode.Equals(HttpStatusCode.ServiceUnavailable))
				{
					throw new MaintenanceException(content);
				}

				throw new RemoteServiceException(response.StatusCode, content);
			}
		}
	}
}
