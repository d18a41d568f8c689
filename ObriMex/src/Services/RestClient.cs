/*
 * Sends JSON requests over HTTP and returns typed results. Each public verb method wraps its HTTP
 * call in a delegate and hands it to one of two ExecuteAsync overloads. Those overloads first
 * check connectivity, then get a client for the given token from the request handler, run the
 * delegate and pass the response to the response handler. Request and response bodies share one
 * set of serializer settings built in the constructor.
 */
namespace ObriMex.Services
{
	using System;
	using System.Net.Http;
	using System.Text;
	using System.Threading.Tasks;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using Newtonsoft.Json.Serialization;

	public class RestClient : IRestClient
	{
		private readonly JsonSerializerSettings serializerSettings;
		private readonly IRequestHandler requestHandler;
		private readonly IResponseHandler responseHandler;
		private readonly IConnectivity connectivity;

		public RestClient(IRequestHandler requestHandler, IResponseHandler responseHandler, IConnectivity connectivity)
		{
			this.requestHandler = requestHandler;
			this.responseHandler = responseHandler;
			this.connectivity = connectivity;
			// Camel-case property names, UTC dates, omitted nulls and enums written as names apply
			// both to outgoing bodies and to deserializing responses; the enum converter is added
			// below.
			this.serializerSettings = new JsonSerializerSettings
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver(),
				DateTimeZoneHandling = DateTimeZoneHandling.Utc,
				NullValueHandling = NullValueHandling.Ignore
			};

			this.serializerSettings.Converters.Add(new StringEnumConverter());
		}

		public Task<TResult>  GetAsync<TResult>(string uri, string token = "")
		{
			return this.ExecuteAsync<TResult>(
				async httpClient => await httpClient.GetAsync(uri),
				token);
		}

		public Task PostAsync(string uri, object data, string token = "")
		{
			return this.ExecuteAsync(
				async httpClient =>
				{
					// Serialization runs on the thread pool, and the body is sent as UTF-8 JSON.
					var json = await Task.Run(() => JsonConvert.SerializeObject(data, this.serializerSettings));
					return await httpClient.PostAsync(uri, new StringContent(json, Encoding.UTF8, "application/json"));
				},
				token);
		}

		/// <summary>
		/// Single-type overload: one type serves as both the request body and the expected
		/// response.
		/// </summary>
		public Task<TResult> PostAsync<TResult>(string uri, TResult data, string token = "")
		{
			return this.PostAsync<TResult, TResult>(uri, data, token);
		}

		public Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string token = "")
		{
			return this.ExecuteAsync<TResult>(
				async httpClient =>
				{
					var json = await Task.Run(() => JsonConvert.SerializeObject(data, this.serializerSettings));
					return await httpClient.PostAsync(uri, new StringContent(json, Encoding.UTF8, "application/json"));
				},
				token);
		}

		public Task<TResult> PutAsync<TResult>(string uri, TResult data, string token = "")
		{
			return this.PutAsync<TResult, TResult>(uri, data, token);
		}

		public Task<TResult> PutAsync<TRequest, TResult>(string uri, TRequest data, string token = "")
		{
			return this.ExecuteAsync<TResult>(
				async httpClient =>
				{
					var json = await Task.Run(() => JsonConvert.SerializeObject(data, this.serializerSettings));
					return await httpClient.PutAsync(uri, new StringContent(json, Encoding.UTF8, "application/json"));
				},
				token);
		}

		private async Task ExecuteAsync(Func<HttpClient, Task<HttpResponseMessage>> execute, string token)
		{
			// This check sits outside the try block, so ConnectivityException reaches the caller
			// unwrapped.
			if (!this.connectivity.IsConnected())
			{
				throw new ConnectivityException();
			}

			try
			{
				var httpClient = this.requestHandler.CreateHttpClient(token);
				var response = await execute(httpClient);

				await this.responseHandler.HandleResponse(response, this.serializerSettings);
			}
			catch (Exception e)
			{
				// Errors the response handler already classified are rethrown as they are.
				// Anything else, such as a network or deserialization failure, is wrapped in
				// ServiceException with the original as its inner exception.
				if (e is RemoteServiceException || e is MaintenanceException)
				{
					throw e;
				}

				throw new ServiceException(e.Message, e);
			}
		}

		/// <summary>
		/// Same flow as the untyped overload, but it returns the result the handler deserialized.
		/// </summary>
		private async Task<TResult> ExecuteAsync<TResult>(Func<HttpClient, Task<HttpResponseMessage>> execute, string token)
		{
			if (!this.connectivity.IsConnected())
			{
				throw new ConnectivityException();
			}

			try
			{
				var httpClient = this.requestHandler.CreateHttpClient(token);
				var response = await execute(httpClient);

				return await this.responseHandler.HandleResponse<TResult>(response, this.serializerSettings);
			}
			catch (Exception e)
			{
				if (e is RemoteServiceException || e is MaintenanceException)
				{
					throw e;
				}

				throw new ServiceException(e.Message, e);
			}
		}
	}
}
