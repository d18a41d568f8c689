/*
 * Base type for the app's own errors; its three constructors pass the message and inner exception
 * straight to Exception.
 */
using System;

namespace ObriMex.Utils
{
    /// <summary>
    /// Base of the app's own exceptions.
    /// </summary>
    public class BaseException : Exception
    {
        public BaseException()
        {
        }

        public BaseException(string message)
            : base(message)
        {
        }

        public BaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
