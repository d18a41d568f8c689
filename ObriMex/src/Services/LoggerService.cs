/*
 * Reports a handled exception and its optional string properties to App Center Crashes, then
 * returns an already completed task because TrackError itself is synchronous.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace ObriMex.Services
{
    public class LoggerService : ILoggerService
    {
        public Task LogErrorAsync(Exception exception, IDictionary<string, string> context = null)
        {
            Crashes.TrackError(exception, context);

            return Task.FromResult(false);
        }
    }
}
