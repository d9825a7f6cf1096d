/*
 * Each test starts its own RunningApp, a backend process plus a new app process per Run, feeds the
 * app command lines and searches the text dump the app printed. Slicing at '== Activity' headers
 * limits an assertion to the screens after, or between, given activities. Where a line needs
 * something the backend prints mid-run, such as an SMS code, the lines come from an iterator, so
 * the wait only starts once the earlier lines have reached the app.
 */
using Assistant.Resources;
using Xunit;

namespace Assistant.Tests;

// Password reset, onboarding, the access-denied screen, scan history, deep links, pushes.
public class EntryPointsTests
{
    [Fact]
    public void ForgottenPassword_IsResetByTheSmsCode_AndTheNewOneLogsIn()
    {
        using var app = new RunningApp();

        // Run writes each line to the app as it is produced, so each WaitForBackendLine below runs
        // after the taps before it were sent; a list built up front would wait for output nothing
        // had asked for yet and time out after 30 seconds.
        IEnumerable<string> Lines()
        {
            yield return "tap forgotPasswordButton";
            yield return "type phoneEditText +380931234567";
            yield return "tap proceedButton";
            var code = app.WaitForBackendLine(@"\+380931234567: password reset code (\d{4})").Groups[1].Value;
            yield return $"type smsEditText {code}";
            yield return "screen";
            yield return "tap proceedButton";
            yield return "answer 1";
            var password = app.WaitForBackendLine(@"\+380931234567: your new password is (\d+)").Groups[1].Value;
            foreach (var line in RunningApp.LogIn("+380931234567", password)) yield return line;
            yield return "screen";
        }

        var screens = app.Run(Lines());

        // Only the reset screens, from the first reset header to the first tabs header; a missing
        // header makes IndexOf return -1 and the slice throw before any assertion.
        var confirm = screens[screens.IndexOf("== ForgotPasswordActivity")..screens.IndexOf("== TabsRootActivity")];
        Assert.Contains($"#titleTextView \"{Strings.AppPasswordResetConfirm}\"", confirm);
        Assert.Contains("#smsEditText \"", confirm);
        Assert.Contains("#tab_layout", screens[screens.IndexOf("== TabsRootActivity")..]);
    }

    [Fact]
    public void Onboarding_ShowsAfterLogin_OncePerAppVersion()
    {
        using var app = new RunningApp(showOnboarding: true);

        var first = app.Run(RunningApp.LogIn().Append("wait 1500").Append("screen")
            .Concat(Enumerable.Range(0, 9).Select(i => $"item activity_onboarding_stories_recyclerView {i} nextView"))
            .Append("wait 1500").Append("screen").ToArray());
        // A second Run is a new app process over the same data folder, so it starts with the
        // session the first one left; its dump opening on the tabs shows the onboarding is not
        // shown again.
        var second = app.Run("wait 2000", "screen");

        var onboarding = first[first.IndexOf("== OnboardingActivity")..];
        Assert.Contains("#activity_onboarding_stories_recyclerView (9 items)", onboarding);
        Assert.Contains("@drawable/app_story_9", onboarding);
        Assert.StartsWith("== TabsRootActivity", first[first.LastIndexOf("== ")..]);
        Assert.StartsWith("== TabsRootActivity", second.TrimStart());
    }

    [Fact]
    public void OutdatedApp_OpensTheAccessDeniedScreen_WhoseButtonOpensTheStore()
    {
        // The backend starts from a copy of the seed whose settings.minMobileVersion is 99.0.0, a
        // version the test expects the app to fall below.
        using var app = new RunningApp(minMobileVersion: "99.0.0");

        var screens = app.Run(RunningApp.LogIn().Concat(new[] { "wait 1500", "screen", "tap repeatButton", "wait 500", "screen" }).ToArray());

        var denied = screens[screens.IndexOf("== AccessDeniedActivity")..];
        Assert.Contains($"#titleTextView \"{Strings.AppVersionOutDateText}\"", denied);
        Assert.Contains($"#repeatButton \"{Strings.UpdateAppTitle}\"", denied);
        Assert.Contains("the app asked the phone: browser https://play.google.com/store/apps/details?id=", screens);
    }

    [Fact]
    public void ScanHistory_ListsTheScans_AddsOneToTheCart_DeletesOne_ThenAll()
    {
        using var app = new RunningApp();

        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "scan 4820000000011", "scan 4820000000028", "scan 4820000000035", "tap history_image_button", "screen",
            "swipe recyclerView#1 1 right", "swipe recyclerView#1 2 left", "wait 4000", "screen",
            "tap removeAllButton", "tap yes_button", "screen", "item tab_layout 1", "screen"
        }).ToArray());

        // Split on the tabs header, the last four parts are this test's four dumps in order: the
        // history, after the swipes, after removing all, and tab 1; cutting at #content_frame
        // drops what is printed above the content.
        var parts = screens.Split("== TabsRootActivity");
        var history = parts[^4][parts[^4].IndexOf("#content_frame")..];
        Assert.Contains("#recyclerView (4 items)", history);
        Assert.Contains("#tvProductBarcode \"P-55010\"", history);
        Assert.Contains("#tvProductBarcode \"L-77001\"", history);
        Assert.Contains("#tvProductBarcode \"D-12345\"", history);

        var afterDelete = parts[^3][parts[^3].IndexOf("#content_frame")..];
        Assert.Contains("#recyclerView (3 items)", afterDelete);
        // Only the text before the first line starting with '-- ' counts, so the deleted code may
        // still appear in anything printed after it.
        Assert.DoesNotContain("\"L-77001\"", afterDelete.Split("\n-- ")[0]);

        var emptied = parts[^2][parts[^2].IndexOf("#content_frame")..];
        Assert.Contains($"#scanHistoryEmptyViewTitleTextView \"{Strings.ListIsEmptyText}\"", emptied);
        Assert.Contains("#recyclerView (0 items)", emptied);

        Assert.Contains("#productBarcodeTextView \"P-55010\"", parts[^1]);
    }

    [Fact]
    public void DeepLinks_OpenTheirPage_TheBareHostHome_AndOtherHostsTheBrowser()
    {
        using var app = new RunningApp();

        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "link https://assistant.example/goods/details?vendorCode=L-77001", "wait 3000", "screen",
            "link https://assistant.example/", "wait 3000", "screen",
            "link https://assistant.example/price.labels/details?id=6", "wait 3000", "screen",
            "link https://other.example.net/sales/details?id=1", "wait 500", "screen"
        }).ToArray());

        var product = screens[screens.IndexOf("== ProductDetailsRootActivity")..];
        Assert.Contains("#vendorCode \"L-77001\"", product);
        var home = product[product.IndexOf("== TabsRootActivity")..];
        Assert.Contains("[0]* ", home);
        // SeedDay(1) is yesterday as dd.MM.yyyy, because the backend moves the seed's dates by the
        // days since its seededOn day.
        Assert.Contains($"#titleTextView \"ЦІННИКИ KV1-1 ВІД {RunningApp.SeedDay(1)}\"", screens[screens.IndexOf("== PriceTagsHistoryDetailsActivity")..]);
        // Links on the app's own host never reach the browser; the other host is handed off as a
        // VIEW intent and opens no document, though its path names a sale.
        Assert.DoesNotContain("browser https://assistant.example", screens);
        Assert.Contains("-- opened outside the app: android.intent.action.VIEW https://other.example.net/sales/details?id=1", screens);
        Assert.DoesNotContain("== TradeDocumentDetailsActivity", screens);
    }

    [Fact]
    public void PushNotification_OpensTheDocumentItLinks()
    {
        using var app = new RunningApp();

        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "push https://assistant.example/sales/details?id=1 title=Sale body=Open", "wait 3000", "screen"
        }).ToArray());

        var document = screens[screens.IndexOf("== TradeDocumentDetailsActivity")..];
        Assert.Contains("#titleTextView \"", document);
        Assert.Contains("KV1-1", document);
    }
}
