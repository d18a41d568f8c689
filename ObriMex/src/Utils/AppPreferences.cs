/*
 * Loads the preferences once, at construction, from a JSON file. Each setter then rewrites the
 * whole file, so reads never touch the disk.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace ObriMex.Utils
{
    /// <summary>
    /// Keeps the preferences in a JSON file in the app's personal folder, so they outlive the
    /// process.
    /// </summary>
    public class AppPreferences : IAppPreferences
    {
        private class Values
        {
            public bool WelcomeTutorialSeen { get; set; }
            public DateTime PdfInvoice_DownloadDate { get; set; }
            public bool RatedApp { get; set; }
            public string PushNotificationsToken { get; set; }
        }

        private readonly string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "preferences.json");
        private readonly Values values;

        public AppPreferences()
        {
            // With no file yet, every value takes its default: false, DateTime.MinValue or null.
            values = File.Exists(path) ? JsonConvert.DeserializeObject<Values>(File.ReadAllText(path)) : new Values();
        }

        public bool WelcomeTutorialSeen { get => values.WelcomeTutorialSeen; set => Save(() => values.WelcomeTutorialSeen = value); }

        public DateTime PdfInvoice_DownloadDate { get => values.PdfInvoice_DownloadDate; set => Save(() => values.PdfInvoice_DownloadDate = value); }

        public bool RatedApp { get => values.RatedApp; set => Save(() => values.RatedApp = value); }

        public string PushNotificationsToken { get => values.PushNotificationsToken; set => Save(() => values.PushNotificationsToken = value); }

        private void Save(Action set)
        {
            // Locking on the values object makes setters run one at a time, so a field change and
            // its file write can't interleave with another.
            lock (values)
            {
                set();
                // The file receives every value, not only the one that changed.
                File.WriteAllText(path, JsonConvert.SerializeObject(values));
            }
        }
    }
}
