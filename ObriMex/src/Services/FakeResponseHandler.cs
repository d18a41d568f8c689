/*
 * Implements the response handler so that every call fails with a maintenance error, whatever the
 * response holds.
 */
namespace ObriMex.Services
{
	using System.Net.Http;
	using System.Threading.Tasks;
	using Newtonsoft.Json;

	public class FakeResponseHandler : IResponseHandler
	{
		public Task HandleResponse(HttpResponseMessage response, JsonSerializerSettings serializerSettings)
		{
			throw new MaintenanceException();
		}

		/// <summary>
		/// Never deserializes; RestClient rethrows this MaintenanceException to its caller
		/// unwrapped.
		/// </summary>
		public Task<TResult> HandleResponse<TResult>(HttpResponseMessage response, JsonSerializerSettings serializerSettings)
		{
			throw new MaintenanceException();
		}
	}
}
