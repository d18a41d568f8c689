namespace ObriMex.Tests;

public class AccountTests
{
    [Fact]
    public void LogsInWithTheCodeSentBySms()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        Assert.Contains("\"094123457\"", phone.Screen);
        Assert.Contains("PLAN CONTROLADO", phone.Screen);
    }
}
