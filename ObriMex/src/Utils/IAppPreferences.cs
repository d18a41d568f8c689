/*
 * Declares read-write app preferences: flags for the tutorial and for rating, the date a PDF
 * invoice was downloaded, and the push notifications token.
 */
using System;

namespace ObriMex.Utils
{
    public interface IAppPreferences
    {
        bool WelcomeTutorialSeen { get; set; }
        DateTime PdfInvoice_DownloadDate { get; set; }
        bool RatedApp { get; set; }
        string PushNotificationsToken { get; set; }
    }
}
