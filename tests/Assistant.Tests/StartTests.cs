/*
 * Three runs share one RunningApp and so one data folder: a failed sign-in, a successful one, then
 * a bare start that must land on the tabs because the session the second run saved is still there.
 */
using Assistant.Extensions;
using Assistant.ViewModel.Enums;
using Xunit;

namespace Assistant.Tests;

// The app's start on the phone stand-in against the backend stand-in.
public class StartTests
{
    [Fact]
    public void Login_ChecksThePassword_ShowsTheUsersTabs_AndARestartKeepsTheSession()
    {
        using var app = new RunningApp();

        var wrong = app.Run("screen", "type loginEditText +380501234567", "type passwordEditText wrong", "tap signInButton", "screen");
        Assert.StartsWith("== LoginActivity", wrong);
        Assert.Contains($"-- dialog AlertDialog: {Resources.Strings.ErrorTitle} --", wrong);
        // The dialog text is checked against the description attached to the Unauthorised login
        // error.
        Assert.Contains(LoginError.Unauthorised.GetDescription(), wrong);

        var right = app.Run(RunningApp.LogIn().Append("screen").ToArray());
        Assert.Contains("== TabsRootActivity", right);
        foreach (var tab in new[] { Resources.Strings.ScannerText, Resources.Strings.CartText, Resources.Strings.MoreText })
            Assert.Contains(tab, right);

        var restart = app.Run("screen");
        Assert.StartsWith("== TabsRootActivity", restart);
    }
}
