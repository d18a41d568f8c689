/*
 * Exception type the repositories throw for storage failures; every constructor passes its message
 * and inner exception to BaseException unchanged.
 */
using ObriMex.Utils;
using System;

namespace ObriMex.Repositories
{
    public class RepositoryException : BaseException
    {
        public RepositoryException() : base() { }
        public RepositoryException(string message) : base(message) { }
        public RepositoryException(string message, Exception innerException) : base(message, innerException) { }
    }
}
