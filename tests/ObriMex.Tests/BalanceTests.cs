/*
 * Tests the home balance and consumption card, the balance details, the reload, the card's error
 * state and retry, and the promotional banners. Each test signs a line in on its own Backend.
 * Posting to /admin/{line}/down/on makes that line's requests fail, and .../off restores them, so
 * error screens can be reached. Values show up in the screen text as quoted strings. Regexes with
 * \s+ check labels and values that sit next to each other in the dump.
 */
namespace ObriMex.Tests;

public class BalanceTests
{
    [Fact]
    public void HomeCardShowsTheBalanceAndOpensRechargeAndDetails()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123456");
        Assert.Contains("\"156\"", phone.Screen);
        Assert.Contains("\"GB\"", phone.Screen);
        // "Recargar" on the card opens the recharge menu. "back" returns to the home so that "Ver
        // Detalles" can be tapped there.
        Assert.Contains("page RechargeMenuView", phone.Tap("Recargar"));
        phone.Send("back");
        Assert.Contains("page BalanceDetailsView", phone.Tap("Ver Detalles"));
    }

    [Fact]
    public void DetailsShowFourTablesWhoseTotalsAddOnlyTheFlaggedChildren()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123456");
        phone.Tap("Recargar");
        // Requests a $100 SOS advance before the details are opened, so they include an owed
        // advance.
        phone.Tap("Adelanto SOS");
        phone.Tap("$ 100");
        Assert.Contains("Estamos procesando tu pedido", phone.Tap("Confirmar"));
        // Closes the confirmation and goes back to the SALDO tab before the details are opened.
        phone.Tap("Cerrar.png");
        phone.Tap("SALDO");
        var details = phone.Tap("Ver Detalles");
        // The owed SOS advance is listed but not added: $156 + $100 advanced = $256.
        Assert.Matches(@"""Adelanto SOS a devolver""\s+""\$100""", details);
        Assert.Matches(@"""SALDO""\s+""\$256""", details);
        Assert.Matches(@"""DATOS""\s+""500 MB""", details);
        // Calls are listed in minutes, with no total of seconds in the header.
        Assert.Matches(@"""LLAMADAS""\s+""Tipo""\s+""Cantidad""\s+""Venc.""\s+""Minutos del plan""\s+""30 Min""", details);
        // The SMS table lists its entries by name.
        Assert.Contains("\"SMS a Cybeno\"", details);
        // The quoted label picks the details screen's own "Recargar" button.
        Assert.Contains("page RechargeMenuView", phone.Tap("\"Recargar\""));
        phone.Send("back");
        Assert.Contains("page PackagesView", phone.Tap("Comprar paquetes"));
    }

    [Fact]
    public void TappingTheStatusLineReloadsTheBalance()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        // The line goes down only after sign-in, so the home first loads fine and only the reload
        // fails.
        backend.Post("/admin/094123457/down/on");
        // Tapping the reload icon asks again and shows the update error.
        Assert.Contains("No pudimos actualizar tu saldo", phone.Tap("icReload.png"));
    }

    [Fact]
    public void HomeCardShowsTheConsumptionOfARegularLine()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("095123451");
        Assert.Contains("TU CONSUMO", phone.Screen);
        // Exactly 1024 MB used: shown in MB, the unit and the number turning to GB above it.
        Assert.Matches(@"""1\.024""\s+""MB""\s+""71""\s+""MIN""\s+""3""\s+""SMS""", phone.Screen);
        Assert.Contains($"Actualizado el {DateTime.Now:dd/MM/yyyy}", phone.Screen);
    }

    [Fact]
    public void BannersOpenTheAppScreenTheInAppBrowserOrTheDeviceBrowser()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123456");
        var buy = phone.Tap("banner-duo");
        Assert.Contains("page BuyPackageView", buy);
        Assert.Contains("\"Paquete DUO\"", buy);
        phone.Send("back");
        // Swiping the carousel by its number brings the next banner into view before it is tapped.
        phone.Send($"swipe {phone.Number("carousel")}");
        var web = phone.Tap("banner-roaming");
        Assert.Contains("page BrowserWebView", web);
        // The roaming banner opens the backend's promo page inside the app, with the RunScript JS
        // function set on the web view.
        Assert.Contains($"web {backend.Url}/promo/roaming", web);
        Assert.Contains("JS function RunScript", web);
        phone.Send("back");
        phone.Send($"swipe {phone.Number("carousel")}");
        // "OPEN" shows that the WhatsApp banner goes to the device browser instead.
        Assert.Contains($"OPEN {backend.Url}/promo/whatsapp", phone.Tap("banner-whatsapp"));
    }

    [Theory]
    [InlineData("093123456", "No pudimos obtener tu saldo", "\"156\"")]
    [InlineData("095123456", "No pudimos obtener tu consumo", "\"76\"")]
    public void AnErrorAnswerShowsTheCardsErrorStateAndRetryingRecovers(string line, string error, string shown)
    {
        using var backend = new Backend();
        // The line goes down before sign-in, so the first load of the card already fails.
        backend.Post($"/admin/{line}/down/on");
        using var phone = backend.SignedIn(line);
        Assert.Contains(error, phone.Screen);
        backend.Post($"/admin/{line}/down/off");
        // Retrying after the line is back replaces the error with the value.
        var again = phone.Tap("Intentar de nuevo");
        Assert.DoesNotContain(error, again);
        Assert.Contains(shown, again);
    }
}
