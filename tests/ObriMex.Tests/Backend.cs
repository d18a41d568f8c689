using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using ObriMex.Server;

namespace ObriMex.Tests;

/// <summary>stubs/Server started in this process on a free loopback port, its log kept.</summary>
public sealed class Backend : IDisposable
{
    public const string TokenKey = ObriMexServer.DefaultTokenKey;

    private readonly StringWriter log = new();
    private readonly WebApplication app;

    public string Url { get; }
    public string Log { get { lock (log) return log.ToString(); } }

    public Backend()
    {
        (app, Url) = ObriMexServer.StartAsync(TextWriter.Synchronized(log), TokenKey).GetAwaiter().GetResult();
    }

    /// <summary>The last code "sent" by SMS to the line.</summary>
    public string SmsCode(string phone) => Regex.Matches(Log, $@"SMS to {phone}: code (\d+)").Last().Groups[1].Value;

    public string Post(string path) => new HttpClient().PostAsync(Url + path, null).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult();

    /// <summary>Skips the tutorial and signs the line in, through the app's screens.</summary>
    public Phone SignedIn(string phone, string home = null)
    {
        var device = new Phone(this, home);
        if (device.Screen.Contains("Saltar Intro")) device.Tap("Saltar Intro");
        device.Type("Número de móvil", phone);
        device.Tap("Enviar");
        device.Type("Código", SmsCode(phone));
        device.Tap("Verificar");
        Assert.Contains("page MainView", device.Screen);
        return device;
    }

    public void Dispose() => app.StopAsync().GetAwaiter().GetResult();
}
