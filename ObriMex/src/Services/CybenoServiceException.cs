/*
 * Carries a parsed service error alongside the HTTP status, which the RemoteServiceException base
 * holds; each constructor forwards the status, plus any message or inner exception, to the base
 * and stores the ResponseError as given.
 */
using System;
using System.Net;

namespace ObriMex.Services
{
    public class CybenoServiceException : RemoteServiceException
    {
        private readonly ResponseError error;

        public ResponseError Error => error;

        public CybenoServiceException(HttpStatusCode statusCode, ResponseError error) : base(statusCode)
        {
            this.error = error;
        }

        public CybenoServiceException(HttpStatusCode statusCode, ResponseError error, string message) : base(statusCode, message)
        {
            this.error = error;
        }

        public CybenoServiceException(HttpStatusCode statusCode, ResponseError error, string message, Exception innerException) : base(statusCode, message, innerException)
        {
            this.error = error;
        }
    }

    /// <summary>
    /// Shape of the JSON error body. The response handler also fills StatusCode by hand for 404
    /// replies, where no body is parsed.
    /// </summary>
    public class ResponseError
    {
        public int StatusCode { get; set; }
        public int? Code { get; set; }
        public string Message { get; set; }
        public string Details { get; set; }
    }
}
