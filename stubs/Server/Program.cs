// Stand-in for the operator's REST backend: starts ObriMexServer (see ObriMexServer.cs) on 127.0.0.1.
// Port: from `--urls http://127.0.0.1:PORT` (only the port is used), else env OBRIMEX_PORT, else 5080.
// Token key: env OBRIMEX_TOKEN_KEY (Base64), the same value the app is given. Maintenance: OBRIMEX_MAINTENANCE=1.
using ObriMex.Server;

var port = Environment.GetEnvironmentVariable("OBRIMEX_PORT") is { Length: > 0 } p ? int.Parse(p) : 5080;
for (var i = 0; i < args.Length; i++)
{
    var urls = args[i].StartsWith("--urls=") ? args[i]["--urls=".Length..] : args[i] == "--urls" && i + 1 < args.Length ? args[i + 1] : null;
    if (urls != null) port = new Uri(urls.Split(';')[0].Replace("*", "localhost").Replace("+", "localhost")).Port;
}

var app = ObriMexServer.Build($"http://127.0.0.1:{port}", Console.Out);
app.Run();
