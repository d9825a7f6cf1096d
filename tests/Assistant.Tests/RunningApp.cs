using System.Diagnostics;
using System.Net.Sockets;
using Xunit;

namespace Assistant.Tests;

/// <summary>
/// The backend stand-in on a free loopback port, and the app's start (example/Start) run against it as a user runs
/// it: each <see cref="Run"/> is a new process of the app, fed typed lines, answering the phone's screen.
/// The app's data folder stays for the life of this object, so a later run starts with the session an earlier left.
/// </summary>
public sealed class RunningApp : IDisposable
{
    private readonly string dataDir = Directory.CreateTempSubdirectory("assistant-app-").FullName;
    private readonly Process backend;
    private readonly int port;
    private readonly System.Text.StringBuilder backendOutput = new();

    /// <param name="showOnboarding">Remote Config's PROD_ShouldDisplayOnboarding.</param>
    /// <param name="minMobileVersion">The backend's lowest accepted app version (its seed's settings.minMobileVersion).</param>
    public RunningApp(bool showOnboarding = false, string? minMobileVersion = null)
    {
        using (var listener = new TcpListener(System.Net.IPAddress.Loopback, 0))
        {
            listener.Start();
            port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        }

        var seed = "";
        if (minMobileVersion != null)
        {
            var json = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!;
            json["settings"]!["minMobileVersion"] = minMobileVersion;
            File.WriteAllText(seed = Path.Combine(dataDir, "seed.json"), json.ToJsonString());
            seed = $" --seed \"{seed}\"";
        }

        backend = Start("Backend.dll", $"--urls http://127.0.0.1:{port}{seed}");
        backend.OutputDataReceived += (_, e) => { lock (backendOutput) backendOutput.AppendLine(e.Data); };
        backend.BeginOutputReadLine();
        File.WriteAllText(Path.Combine(dataDir, "settings.json"),
            $$"""{ "PROD_baseUrl": "http://127.0.0.1:{{port}}", "PROD_DroidMinVersion": "1.0.0", "PROD_ShouldDisplayOnboarding": {{(showOnboarding ? "true" : "false")}} }""");
        WaitForBackend();
    }

    /// <summary>Starts the app, types the lines, quits; answers what the phone showed.</summary>
    public string Run(params string[] lines) => Run((IEnumerable<string>)lines);

    /// <summary>As <see cref="Run(string[])"/>, the lines typed one by one as they are made (a later one may wait for
    /// what an earlier one caused, e.g. <see cref="WaitForBackendLine"/>).</summary>
    public string Run(IEnumerable<string> lines)
    {
        using var app = Start("Assistant.Start.dll", "", ("ASSISTANT_DATA_DIR", dataDir), ("ASSISTANT_SETTINGS", Path.Combine(dataDir, "settings.json")));
        var screen = app.StandardOutput.ReadToEndAsync();
        foreach (var line in lines.Append("quit"))
        {
            app.StandardInput.Write(line + "\n");
            app.StandardInput.Flush();
        }
        app.StandardInput.Close();
        Assert.True(app.WaitForExit(TimeSpan.FromSeconds(90)), "the app did not quit");
        return screen.Result;
    }

    /// <summary>The first line the backend printed (e.g. an SMS it sent) that matches the pattern, waiting for it.</summary>
    public System.Text.RegularExpressions.Match WaitForBackendLine(string pattern)
    {
        var deadline = DateTime.UtcNow.AddSeconds(30);
        while (true)
        {
            string output;
            lock (backendOutput) output = backendOutput.ToString();
            var match = System.Text.RegularExpressions.Regex.Match(output, pattern);
            if (match.Success) return match;
            if (DateTime.UtcNow > deadline) throw new TimeoutException($"the backend printed no line like '{pattern}'");
            Thread.Sleep(100);
        }
    }

    /// <summary>The lines that log the seeded user with all permissions in (+380501234567).</summary>
    public static string[] LogIn(string phone = "+380501234567", string password = "Assist2026") =>
        new[] { $"type loginEditText {phone}", $"type passwordEditText {password}", "tap signInButton" };

    /// <summary>How the app shows a seed date written <paramref name="daysBefore"/> days before the seed's settings.seededOn
    /// (the backend moves the seed's dates by the days since).</summary>
    public static string SeedDay(int daysBefore) => DateTime.Today.AddDays(-daysBefore).ToString("dd.MM.yyyy");

    public void Dispose()
    {
        backend.Kill(true);
        backend.Dispose();
        Directory.Delete(dataDir, true);
    }

    private static Process Start(string program, string arguments, params (string Name, string Value)[] environment)
    {
        var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, program)}\" {arguments}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        foreach (var (name, value) in environment)
            start.Environment[name] = value;
        return Process.Start(start)!;
    }

    private void WaitForBackend()
    {
        var deadline = DateTime.UtcNow.AddSeconds(30);
        while (DateTime.UtcNow < deadline)
        {
            try
            {
                using var client = new TcpClient("127.0.0.1", port);
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(200);
            }
        }

        throw new TimeoutException("the backend stand-in did not start");
    }
}
