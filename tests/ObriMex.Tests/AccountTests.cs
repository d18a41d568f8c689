/*
 * Tests sign-in, resuming a saved line, logout, the home tabs each plan gets, and maintenance, by
 * driving the app through Phone and checking both the screen text and the Backend's request log.
 * Each test builds its own Backend and Phone and disposes them at the end. A second Phone given
 * the first one's Home starts a new run of the app on the same saved state, which is how restarts
 * are checked. Backend.SignedIn does the tutorial skip, number entry and SMS code in one call.
 * Tests that check those single steps do them by hand instead.
 */
using System.Text.RegularExpressions;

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

    [Fact]
    public void LoginShowsTheAppsTextsResendsAndGoesBackToEditTheNumber()
    {
        using var backend = new Backend();
        using var phone = new Phone(backend);
        phone.Tap("Saltar Intro");
        phone.Type("Número de móvil", "091234567");
        Assert.Contains("\"Número de teléfono inválido. Verificá que esté bien.\"", phone.Send("done"));
        Assert.Contains("button \"Enviar\" (disabled)", phone.Screen);

        phone.Type("Número de móvil", "094123457");
        Assert.Contains("page ValidateCodeView", phone.Tap("Enviar"));
        // Adds one to the real code, wraps at 10000 and pads to four digits, so the typed code is
        // always wrong but still well formed: "0420" becomes "0421", and "9999" becomes 10000 %
        // 10000 = 0, typed as "0000".
        phone.Type("Código", ((int.Parse(backend.SmsCode("094123457")) + 1) % 10000).ToString("D4"));
        Assert.Contains("\"Código incorrecto. Verificá que esté bien.\"", phone.Tap("Verificar"));

        phone.Tap("Enviar de nuevo");
        // Two SMS entries are expected: one from "Enviar" and one from the resend.
        Assert.Equal(2, Regex.Matches(backend.Log, "SMS to 094123457").Count);
        Assert.Contains("page LoginView", phone.Tap("Editar número de móvil"));
    }

    [Theory]
    [InlineData("093123456", false)]
    [InlineData("094123457", true)]
    public void ASecondStartResumesTheSavedLine(string line, bool billed)
    {
        using var backend = new Backend();
        string home;
        using (var first = backend.SignedIn(line)) home = first.Home;
        Assert.Contains($"POST /Lineas/{line}/RegistrarInfoPush -> 200", backend.Log);
        // The log length before the restart, so that the slice below holds only the calls made by
        // the second start.
        var before = backend.Log.Length;

        using var again = new Phone(backend, home);
        Assert.Contains("page MainView", again.Screen);
        var calls = backend.Log[before..];
        Assert.Contains($"GET /Lineas/{line}/Tipo -> 200", calls);
        // In the inline data only the 094 line is billed. Its start also fetches the test-drive
        // activation and the debit, and the 093 line fetches neither.
        Assert.Equal(billed, calls.Contains($"GET /TestDrive/Lineas/{line}/Activacion"));
        Assert.Equal(billed, calls.Contains($"GET /Lineas/{line}/Debito -> 200"));
        Assert.DoesNotContain("RegistrarInfoPush", calls); // the saved line keeps its push token
    }

    [Fact]
    public void LogoutAsksThenClearsTheLine()
    {
        using var backend = new Backend();
        string home;
        using (var phone = backend.SignedIn("093123456"))
        {
            home = phone.Home;
            Assert.Contains("¿Estás seguro que te querés ir?", phone.Tap("icLogout.png"));
            // Declining the confirmation keeps the user on the home.
            Assert.Contains("page MainView", phone.Send("alert no"));
            phone.Tap("icLogout.png");
            Assert.Contains("page LoginView", phone.Send("alert yes"));
        }
        using var again = new Phone(backend, home);
        // After the confirmed logout, a restart on the same Home opens the login instead of the
        // saved line.
        Assert.Contains("page LoginView", again.Screen);
    }

    [Theory]
    [InlineData("093123456", "PREPAGO", "SALDO SERVICIOS AYUDA")]
    [InlineData("094123457", "PLAN CONTROLADO", "SALDO SERVICIOS FACTURA AYUDA")]
    [InlineData("095123456", "PLAN LIBRE", "CONSUMO SERVICIOS FACTURA AYUDA")]
    public void HomeShowsTheTabsOfThePlanAndEachOpensItsScreen(string line, string plan, string tabs)
    {
        var screens = new Dictionary<string, string> { ["SALDO"] = "MainView", ["CONSUMO"] = "MainView", ["SERVICIOS"] = "ServicesView", ["FACTURA"] = "BillView", ["AYUDA"] = "EnterChatView" };
        using var backend = new Backend();
        using var phone = backend.SignedIn(line);
        Assert.Contains($"\"{plan}\"", phone.Screen);
        Assert.Equal(tabs, string.Join(" ", Tabs(phone).Select(t => t.Name)));
        // Tab numbers are read again from the current screen before each tap. The trailing space
        // keeps a page name from matching the start of a longer name.
        foreach (var tab in tabs.Split(' ').Reverse())
            Assert.Contains($"page {screens[tab]} ", phone.Send("tap " + Tabs(phone).Single(t => t.Name == tab).Number));
    }

    [Fact]
    public void AScreenThePlanMayNotOpenSendsItHome()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123456");
        phone.Send("tap " + Tabs(phone).Single(t => t.Name == "SERVICIOS").Number);
        // The prepaid line has no FACTURA tab. A deep link to the bill payment therefore lands
        // back on MainView.
        Assert.Contains("page MainView", phone.Send("link obrimex://pagar-factura"));
    }

    [Fact]
    public void MaintenanceShowsThePopupSignedInAndTheScreenSignedOut()
    {
        using var backend = new Backend();
        using (var phone = backend.SignedIn("094123457"))
        {
            // Maintenance is switched on only after sign-in. The next request then shows the popup
            // over the signed-in screen.
            backend.Post("/admin/maintenance/on");
            Assert.Contains("popup MaintenancePopupView", phone.Tap("Ver Detalles"));
        }
        using var signedOut = new Phone(backend);
        signedOut.Tap("Saltar Intro");
        signedOut.Type("Número de móvil", "094123457");
        Assert.Contains("page MaintenanceView", signedOut.Tap("Enviar"));
        signedOut.Tap("Cerrar");
        // Closing the maintenance screen quits the app rather than going back to login.
        Assert.True(signedOut.Exited);
    }

    /// <summary>The bottom menu's tabs: each "tap Grid" whose label is a tab name, with its number.</summary>
    private static List<(string Name, string Number)> Tabs(Phone phone)
    {
        // Matches a "[N] tap Grid:" line, an optional "image ..." line, then a quoted tab label.
        // "[7] tap Grid:\n  \"SALDO\"" yields ("SALDO", "7").
        var found = Regex.Matches(phone.Screen, @"\[(\d+)\] tap Grid:\n(?:\s+image \S+\n)?\s+""(SALDO|CONSUMO|SERVICIOS|FACTURA|AYUDA)""");
        return found.Select(m => (m.Groups[2].Value, m.Groups[1].Value)).ToList();
    }
}
