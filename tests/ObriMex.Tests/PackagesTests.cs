namespace ObriMex.Tests;

public class PackagesTests
{
    [Fact]
    public void PackagesAreListedFromServicesAndFromTheAppLink()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123456");
        phone.Tap("SERVICIOS");
        var list = phone.Tap("Comprar paquetes");
        Assert.Contains("image imgDestacado.png", list);
        // The pattern only matches if the featured image line is followed by a numbered tappable
        // Grid whose first label is "Paquete SEMANAL", so the featured package is checked as
        // tappable and not just present.
        Assert.Matches(@"imgDestacado.png\s+\[\d+\] tap Grid:\s+""Paquete SEMANAL""", list);
        Assert.Contains("\"Paquete ROAMING\"", list);
        phone.Tap("SALDO");
        // The link is sent while the SALDO tab is showing, to check that it reaches PackagesView
        // under MainView from another tab.
        var linked = phone.Send("link obrimex://paquetes");
        Assert.Contains("page PackagesView   (MainView > PackagesView)", linked);
        Assert.Contains("\"Paquete DUO\"", linked);
    }

    [Fact]
    public void BuyingAOneOffPackageChargesTheBalanceAndARefusalShowsTheErrorPopup()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123456");
        phone.Tap("SERVICIOS");
        phone.Tap("Comprar paquetes");
        // Tap returns the screen printed after the tap, here the weekly package's buy screen with
        // its description.
        Assert.Contains("1,5 GB y 50 minutos por 7 días", phone.Tap("Paquete SEMANAL"));
        Assert.Contains("Estamos procesando tu compra", phone.Tap("Comprar"));
        phone.Tap("Cerrar.png");
        // $156 - $99 = $57 left, less than the package costs: the server refuses the second one.
        Assert.Contains("No pudimos realizar la compra", phone.Tap("Comprar"));
        phone.Tap("Cerrar.png");
        // The balance still reads 57 after the refusal, so only the first purchase was charged.
        Assert.Matches(@"""\$""\s+""57""", phone.Tap("SALDO"));
    }

    [Fact]
    public void TheBuyScreenShowsThePackageOfItsOwnCode()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123456");
        // The codigo query value chooses which package the buy screen shows.
        var diario = phone.Send("link obrimex://paquetes?codigo=DIARIO");
        Assert.Contains("\"Paquete DIARIO\"", diario);
        Assert.Contains("300 MB por 24 horas", diario);
        phone.Send("back");
        // An unknown code still opens a buy screen titled from the code, and none of the DIARIO
        // data from the previous screen is left on it.
        var unknown = phone.Send("link obrimex://paquetes?codigo=NADA");
        Assert.Contains("\"Paquete NADA\"", unknown);
        Assert.DoesNotContain("DIARIO", unknown);
        Assert.Contains("No pudimos realizar la compra", phone.Tap("Comprar"));
        // Buying the unknown package fails, and the backend log holds no DIARIO purchase either.
        Assert.DoesNotContain("Package DIARIO", backend.Log);
    }

    [Fact]
    public void SubscribingWithOneActiveAsksToReplaceIt()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123456");
        phone.Tap("SERVICIOS");
        phone.Tap("Comprar paquetes");
        phone.Tap("Paquete DUO");
        Assert.Contains("Estamos procesando tu compra", phone.Tap("Comprar"));
        phone.Tap("Cerrar.png");
        // After the confirmation popup is closed, back returns to the package list so a second
        // package can be picked.
        phone.Send("back");
        phone.Tap("Paquete GIGA");
        Assert.Contains("¿Querés cancelar tu suscripción al paquete DUO y suscribirte al paquete GIGA?", phone.Tap("Comprar"));
        Assert.Contains("Estamos procesando tu compra", phone.Tap("Si, continuar"));
        // The backend's admin endpoint returns the line's state as JSON, which confirms that the
        // server now holds GIGA as the subscription.
        Assert.Contains("\"suscripcion\":\"GIGA\"", new HttpClient().GetStringAsync(backend.Url + "/admin/094123456").Result);
    }

    [Fact]
    public void PartnerAppsOpenTheirStorePageWhenNotInstalled()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123456");
        phone.Tap("SERVICIOS");
        // The host prints OPEN for a URL handed to the system; the partner apps are not installed,
        // so their store pages are opened.
        Assert.Contains("OPEN https://play.google.com/store/apps/details?id=com.cybeno", phone.Tap("Club Cybeno"));
        Assert.Contains("OPEN https://play.google.com/store/apps/details?id=uy.cybenovideo", phone.Tap("Cybeno Play"));
    }

    [Theory]
    [InlineData("093123456", "on", new[] { "Recargar mi Cybeno", "Comprar paquetes" }, new[] { "Test Drive", "Mejorá tu plan" })]
    [InlineData("094123456", "on", new[] { "Recargar mi Cybeno", "Test Drive", "Mejorá tu plan" }, new string[0])]
    [InlineData("095123456", "off", new[] { "Recargar otro Cybeno", "Mejorá tu plan" }, new[] { "Recargar mi Cybeno", "Test Drive" })]
    public void ServicesListTheEntriesOfThePlanTypeAndTestDriveOnlyWhenSwitchedOn(string line, string testDrive, string[] shown, string[] hidden)
    {
        using var backend = new Backend();
        // The test drive switch is posted before signing in, so the first Services menu already
        // reflects it.
        backend.Post($"/admin/testdrive/{testDrive}");
        using var phone = backend.SignedIn(line);
        var menu = phone.Tap("SERVICIOS");
        // Labels are matched with their quotes, so only a whole printed label counts, never a part
        // of a longer one.
        foreach (var entry in shown) Assert.Contains($"\"{entry}\"", menu);
        foreach (var entry in hidden) Assert.DoesNotContain($"\"{entry}\"", menu);
    }
}
