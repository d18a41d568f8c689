/*
 * Exception types that service callers catch to tell kinds of failure apart.
 * ConnectivityException, MaintenanceException and RemoteServiceException derive from
 * BaseException. RemoteServiceException stores the HTTP status and is the base of
 * CybenoServiceException, so catching it covers both. ServiceException derives from Exception
 * directly and sits outside that hierarchy.
 */
using System;
using System.Net;
using ObriMex.Utils;

namespace ObriMex.Services
{
    public class ConnectivityException : BaseException
    {
        public ConnectivityException()
        {
        }
    }

    /// <summary>
    /// Thrown by the response handler for a 503, with the reply body as its message.
    /// </summary>
    public class MaintenanceException : BaseException
    {
        public MaintenanceException() : base()
        {
        }

        public MaintenanceException(string message) : base(message)
        {
        }

        public MaintenanceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class RemoteServiceException : BaseException
    {
        private readonly HttpStatusCode statusCode;

        public HttpStatusCode StatusCode => statusCode;

        public RemoteServiceException(HttpStatusCode statusCode)
        {
            this.statusCode = statusCode;
        }

        public RemoteServiceException(HttpStatusCode statusCode, string message) : base(message)
        {
            this.statusCode = statusCode;
        }

        public RemoteServiceException(HttpStatusCode statusCode, string message, Exception innerException) : base(message, innerException)
        {
            this.statusCode = statusCode;
        }
    }

    public class ServiceException : Exception
    {
        public ServiceException() : base()
        {
        }

        public ServiceException(string message) : base(message)
        {
        }

        public ServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
