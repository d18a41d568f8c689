/*
 * Declares asynchronous logging of an exception, with an optional context dictionary of strings
 * that defaults to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public interface ILoggerService
    {
        Task LogErrorAsync(Exception exception, IDictionary<string, string> context = null);
    }
}
