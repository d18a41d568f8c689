using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace ObriMex.Tests;

/// <summary>
/// The app started from its start, as stubs/Host starts it, in a process of its own with its own
/// folder for the database and preferences, pointed at a backend. Send types a line as a person
/// would and returns what the host printed after it (the screen and any notes such as OPEN).
/// </summary>
public sealed class Phone : IDisposable
{
    private readonly Process process;
    private readonly StringBuilder output = new();
    private int read;

    public string Home { get; }
    public string Screen { get; private set; }

    public Phone(Backend backend, string home = null, params string[] args)
    {
        Home = home ?? Directory.CreateTempSubdirectory("obrimex-").FullName;
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ObriMex.Host.dll"));
        foreach (var a in args) start.ArgumentList.Add(a);
        start.Environment["OBRIMEX_HOME"] = Home;
        if (backend != null)
        {
            start.Environment["OBRIMEX_SERVER"] = backend.Url;
            start.Environment["OBRIMEX_TOKEN_KEY"] = Backend.TokenKey;
        }
        process = Process.Start(start);
        process.OutputDataReceived += (_, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (_, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        Screen = NextScreen();
    }

    public bool Exited => process.WaitForExit(5000);

    public string Send(string line)
    {
        process.StandardInput.WriteLine(line);
        process.StandardInput.Flush();
        return Screen = NextScreen();
    }

    /// <summary>Taps the numbered element that holds the text (a button, a list item, a tappable group).</summary>
    public string Tap(string text) => Send($"tap {Number(text)}");

    public string Type(string field, string text) => Send($"type {Number(field)} {text}");

    public string Number(string text)
    {
        var lines = Screen.Split('\n');
        var at = Array.FindLastIndex(lines, l => l.Contains(text) && l.Contains('['));
        if (at < 0) at = Array.FindIndex(lines, l => l.Contains(text));
        Assert.True(at >= 0, $"'{text}' is not on the screen:\n{Screen}");
        for (var i = at; i >= 0; i--)
        {
            var m = Regex.Match(lines[i], @"\[(\d+)\]");
            if (m.Success && (i == at || Indent(lines[i]) < Indent(lines[at]))) return m.Groups[1].Value;
        }
        throw new Xunit.Sdk.XunitException($"'{text}' can't be tapped:\n{Screen}");
    }

    private static int Indent(string line) => line.Length - line.TrimStart().Length;

    /// <summary>Waits for the next whole screen (between two ---- lines) and returns all printed since the last one.</summary>
    private string NextScreen()
    {
        var deadline = DateTime.UtcNow.AddSeconds(60);
        while (DateTime.UtcNow < deadline)
        {
            lock (output)
            {
                var text = output.ToString(read, output.Length - read);
                var first = text.IndexOf("----\n", StringComparison.Ordinal);
                var second = first < 0 ? -1 : text.IndexOf("----\n", first + 5, StringComparison.Ordinal);
                if (second >= 0)
                {
                    read += second + 5;
                    return text[..(second + 5)];
                }
            }
            if (process.HasExited) break;
            Thread.Sleep(20);
        }
        lock (output) return output.ToString(read, output.Length - read);
    }

    public void Dispose()
    {
        try { process.StandardInput.Close(); } catch (IOException) { }
        if (!process.WaitForExit(5000)) process.Kill(true);
        process.Dispose();
    }
}
