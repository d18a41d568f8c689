// Stand-in for the Microsoft.AppCenter packages (a remote crash and analytics service, not
// reachable here): Start does nothing; TrackError writes the error to standard error.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
            => Console.Error.WriteLine($"[crashes] {exception.GetType().Name}: {exception.Message}");
    }
}
