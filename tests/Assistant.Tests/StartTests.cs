using System.Diagnostics;
using System.Net.Sockets;
using Assistant.ViewModel.Enums;
using Assistant.Extensions;
using Xunit;

namespace Assistant.Tests;

// Jobs 1, 2 and 6, as a user runs them: the backend stand-in, then the app's start (example/Start) on the phone
// stand-in, driven by typed lines. Each run is its own process, so a restart really starts the app anew.
public class StartTests : IDisposable
{
    private readonly string dataDir = Directory.CreateTempSubdirectory("assistant-start-").FullName;
    private readonly Process backend;
    private readonly int port;

    public StartTests()
    {
        using (var listener = new TcpListener(System.Net.IPAddress.Loopback, 0))
        {
            listener.Start();
            port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        }

        backend = Run("Backend.dll", $"--urls http://127.0.0.1:{port}");
        File.WriteAllText(Path.Combine(dataDir, "settings.json"),
            $$"""{ "PROD_baseUrl": "http://127.0.0.1:{{port}}", "PROD_DroidMinVersion": "1.0.0", "PROD_ShouldDisplayOnboarding": false }""");
        WaitForBackend();
    }

    [Fact]
    public void Login_ChecksThePassword_ShowsTheUsersTabs_AndARestartKeepsTheSession()
    {
        var wrong = RunApp("screen", "type loginEditText +380501234567", "type passwordEditText wrong", "tap signInButton", "screen");
        Assert.StartsWith("== LoginActivity", wrong);
        Assert.Contains($"-- dialog AlertDialog: {Resources.Strings.ErrorTitle} --", wrong);
        Assert.Contains(LoginError.Unauthorised.GetDescription(), wrong);

        var right = RunApp("type loginEditText +380501234567", "type passwordEditText Assist2026", "tap signInButton", "screen");
        Assert.Contains("== TabsRootActivity", right);
        foreach (var tab in new[] { Resources.Strings.ScannerText, Resources.Strings.CartText, Resources.Strings.MoreText })
            Assert.Contains(tab, right);

        var restart = RunApp("screen");
        Assert.StartsWith("== TabsRootActivity", restart);
    }

    public void Dispose()
    {
        backend.Kill(true);
        backend.Dispose();
        Directory.Delete(dataDir, true);
    }

    private string RunApp(params string[] lines)
    {
        using var app = Run("Assistant.Start.dll", "", ("ASSISTANT_DATA_DIR", dataDir), ("ASSISTANT_SETTINGS", Path.Combine(dataDir, "settings.json")));
        app.StandardInput.Write(string.Join("\n", lines.Append("quit")) + "\n");
        app.StandardInput.Close();
        var screen = app.StandardOutput.ReadToEndAsync();
        Assert.True(app.WaitForExit(TimeSpan.FromSeconds(90)), "the app did not quit");
        return screen.Result;
    }

    private static Process Run(string program, string arguments, params (string Name, string Value)[] environment)
    {
        var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, program)}\" {arguments}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = false,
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
