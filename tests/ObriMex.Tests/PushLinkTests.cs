/*
 * Checks how the app receives outside input. This covers the push token sent at login, a tapped
 * notification passed at start with --push or later with the push command, and app links sent with
 * the link command or passed at start with --link. Push builds the notification JSON that both
 * push paths take, with the item JSON nested as a string under Data["Item"].
 */
using System.Text.Json;

namespace ObriMex.Tests;

/// <summary>Push token registration, tapped notifications and app links, from the start on typed input.</summary>
public class PushLinkTests
{
    /// <summary>A tapped notification as the intent extra holds it: Data["Item"] is the LinkeableItem as JSON.</summary>
    private static string Push(string link, int tipo) =>
        JsonSerializer.Serialize(new { Title = "ObriMex", Data = new Dictionary<string, string> { ["Item"] = JsonSerializer.Serialize(new { Link = link, Tipo = tipo }) } });

    [Fact]
    public void DeviceTokenReachesTheServerAtLogin()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        // The backend log shows the device token registered for the line right after sign-in.
        Assert.Contains("Push token of 094123457: obrimex-host-device-token (Android", backend.Log);
    }

    [Fact]
    public void NotificationTappedAtStartOpensItsWebPage()
    {
        using var backend = new Backend();
        string home;
        // The first phone signs in and is disposed, and the second process reuses its Home folder,
        // so it starts already signed in, with the notification passed as a start argument.
        using (var phone = backend.SignedIn("094123457")) home = phone.Home;
        using var again = new Phone(backend, home, "--push", Push("https://example.com/promo", 0));
        Assert.Contains("page BrowserWebView", again.Screen);
        Assert.Contains("web https://example.com/promo", again.Screen);
    }

    [Theory]
    [InlineData(1, "PackagesViewModel", null, null, "page PackagesView")]
    [InlineData(1, "BuyPackageViewModel", "{\"Name\":\"DUO\"}", "ObriMex.ViewModels.PackageViewModel", "Paquete DUO")]
    [InlineData(1, "NoSuchViewModel", null, null, "popup FeatureNotSupportedPopupView")]
    [InlineData(2, "https://example.com/b", null, null, "OPEN https://example.com/b")]
    public void NotificationTappedLaterOpensItsLink(int tipo, string target, string param, string paramType, string shown)
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        // For tipo 1 the link is JSON naming a full view model name (PackagesViewModel becomes
        // ObriMex.ViewModels.PackagesViewModel) with an optional serialized parameter and its
        // type; any other tipo passes the target as a plain URL. An unknown view model shows the
        // not-supported popup, and tipo 2 is printed as OPEN.
        var link = tipo == 1 ? JsonSerializer.Serialize(new { ViewModel = "ObriMex.ViewModels." + target, Param = param, ParamType = paramType }) : target;
        Assert.Contains(shown, phone.Send("push " + Push(link, tipo)));
    }

    [Theory]
    [InlineData("obrimex://test-drive", "page TestDriveTrialView")]
    [InlineData("obrimex://paquetes?codigo=DUO", "Paquete DUO")]
    [InlineData("obrimex://paquetes", "page PackagesView")]
    [InlineData("obrimex://mejora-tu-plan", "page ImprovePlanMainView")]
    [InlineData("obrimex://recargar?tel=093111222", "RECARGAR OTRO CYBENO")]
    [InlineData("obrimex://pagar-factura", "page BillView")]
    public void AppLinkOpensItsScreen(string url, string shown)
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        Assert.Contains(shown, phone.Send("link " + url));
    }

    [Fact]
    public void AppLinkAtStartSignedOutOpensLogin()
    {
        // With no backend, no server variables are set and the new home holds no session, so the
        // link must give way to login.
        using var phone = new Phone(null, null, "--link", "obrimex://pagar-factura");
        Assert.Contains("page LoginView", phone.Screen);
        Assert.DoesNotContain("BillView", phone.Screen);
    }
}
