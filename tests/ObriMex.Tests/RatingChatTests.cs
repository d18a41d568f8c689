/*
 * Checks the rating prompt and the chat. Visit state is written straight into the app's SQLite
 * database between two runs that share one Home folder, so the next start is the one that asks for
 * a rating. Rated picks a number of stars and sends; the tests then follow the high-rating store
 * path and the low-rating feedback mail, and check that the chat sends typed messages.
 */
using SQLite;

namespace ObriMex.Tests;

public class RatingChatTests
{
    /// <summary>
    /// The threshold comes from the release settings, so the test follows whatever visit count is
    /// configured there.
    /// </summary>
    private static readonly uint Visits = new ObriMex.Utils.AppSettings_Release().Reviews.UserVisits;

    /// <summary>
    /// The app started again on another day, its last visit before the one that asks for a rating:
    /// the saved user's count of visit days and last visit are set as earlier days would have left them.
    /// </summary>
    private static Phone OnTheLastVisitDay(Backend backend, string home)
    {
        using (var db = new SQLiteConnection(Path.Combine(home, "obrimex_db.db3")))
            db.Execute("UPDATE User SET ResumeCount = ?, LastResumeDate = ?", Visits - 1, DateTime.Now.AddDays(-1));
        return new Phone(backend, home);
    }

    private static Phone Rated(Backend backend, string line, int stars)
    {
        string home;
        // The signed-in phone is disposed before the database is edited, so no app process is
        // running on that folder when it changes.
        using (var first = backend.SignedIn(line)) home = first.Home;
        var phone = OnTheLastVisitDay(backend, home);
        Assert.Contains("popup RateView", phone.Screen);
        phone.Send($"tap {int.Parse(phone.Number("icEstrella")) - 5 + stars}"); // the last star's number, less the stars not chosen
        phone.Tap("Enviar");
        return phone;
    }

    [Fact]
    public void AHighRatingOpensTheStore()
    {
        using var backend = new Backend();
        using var phone = Rated(backend, "094123456", 5);
        Assert.Contains("popup RateThanksView", phone.Screen);
        Assert.Contains("OPEN https://play.google.com/store/apps/details?id=com.cybeno.obrimex", phone.Tap("Calificar App"));
    }

    [Fact]
    public void ALowRatingMailsTheFeedbackAndTheAppDoesNotAskAgain()
    {
        using var backend = new Backend();
        string home;
        using (var phone = Rated(backend, "094123456", 2))
        {
            home = phone.Home;
            // After a low rating the send button stays disabled until feedback is typed.
            Assert.Contains("button \"Enviar\" (disabled)", phone.Screen);
            phone.Type("MultilineEditor", "La app anda lenta");
            Assert.Contains("popup RateFeedbackSentView", phone.Tap("Enviar"));
        }
        // The backend log holds the mail body, with the rating and the typed feedback in its HTML.
        Assert.Contains("Calificación:</strong> 2<br><strong>Feedback:</strong> La app anda lenta", backend.Log);
        using var again = OnTheLastVisitDay(backend, home);
        // After low-rating feedback has been sent, the next day that would count no longer shows
        // the rate popup.
        Assert.DoesNotContain("RateView", again.Screen);
    }

    [Fact]
    public void ChatOpensForTheLineAndSendsEachTypedMessage()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123456");
        // The quotes select the printed AYUDA label and not other text that holds the word.
        phone.Tap("\"AYUDA\"");
        // The chat page address carries the signed-in line's number.
        Assert.Contains("HtmlChatFrameSet.jsp?numero=094123456&", phone.Tap("Iniciar Chat"));
        // Sending twice checks that each message is sent, not only the first.
        for (var i = 0; i < 2; i++)
        {
            phone.Type("En qué te podemos ayudar", "Hola");
            Assert.Contains("getElementById('message').value = 'Hola';innerDoc.getElementById('botonEnviar').click();", phone.Tap("icAvion"));
        }
    }
}
