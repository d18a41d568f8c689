// Stand-in for the Plugin.GoogleAnalytics package (a remote analytics service, not reachable
// here): the config and tracker that the app fills and calls. Hits are dropped.
using System;

namespace Plugin.GoogleAnalytics.Abstractions.Model
{
    public class Dimensions
    {
        public Dimensions(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
    }
}

namespace Plugin.GoogleAnalytics.Abstractions
{
    using Plugin.GoogleAnalytics.Abstractions.Model;

    public interface ITracker
    {
        Dimensions AppScreen { get; set; }
        string UserId { get; set; }
        void SendEvent(string category, string action, string label = null);
        void SendException(string description, bool isFatal);
        void SendException(Exception exception, bool isFatal);
        void SendTiming(TimeSpan time, string category, string variable, string label);
        void SendView(string screenName);
    }
}

namespace Plugin.GoogleAnalytics
{
    using Plugin.GoogleAnalytics.Abstractions;
    using Plugin.GoogleAnalytics.Abstractions.Model;

    public class TrackerConfig
    {
        public string TrackingId { get; set; }
        public string AppId { get; set; }
        public string AppName { get; set; }
    }

    public class GoogleAnalytics
    {
        public static GoogleAnalytics Current { get; } = new GoogleAnalytics();

        public TrackerConfig Config { get; } = new TrackerConfig();

        public ITracker Tracker { get; private set; }

        public void InitTracker() => Tracker = new DroppingTracker();

        private class DroppingTracker : ITracker
        {
            public Dimensions AppScreen { get; set; }
            public string UserId { get; set; }
            public void SendEvent(string category, string action, string label = null) { }
            public void SendException(string description, bool isFatal) { }
            public void SendException(Exception exception, bool isFatal) { }
            public void SendTiming(TimeSpan time, string category, string variable, string label) { }
            public void SendView(string screenName) { }
        }
    }
}
