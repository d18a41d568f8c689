/*
 * Checks that a first start in a fresh home shows the tutorial, and that after skipping it a
 * second start in that home opens login directly.
 */
namespace ObriMex.Tests;

public class StartTests
{
    [Fact]
    public void FirstStartShowsTheTutorialThenLoginAndRemembersIt()
    {
        string home;
        using (var phone = new Phone(null))
        {
            home = phone.Home;
            Assert.Contains("page WelcomeTutorialView", phone.Screen);
            Assert.Contains("page LoginView", phone.Tap("Saltar Intro"));
        }
        using (var again = new Phone(null, home))
            Assert.Contains("page LoginView", again.Screen);
    }
}
