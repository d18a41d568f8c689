/*
 * Exception type thrown by Validator.Check when a check fails; its three constructors pass
 * straight through to BaseException.
 */
using System;

namespace ObriMex.Utils
{
    public class ValidationException : BaseException
    {
        public ValidationException()
        {
        }

        public ValidationException(string message)
            : base(message)
        {
        }

        public ValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
