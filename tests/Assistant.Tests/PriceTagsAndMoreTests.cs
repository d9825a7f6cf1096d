using System.Security.Cryptography;
using System.Text;
using Assistant.Resources;
using Xunit;

namespace Assistant.Tests;

// Price-label documents, and the More tab: profile, market, passcode, password, settings, log out, pages.
public class PriceTagsAndMoreTests
{
    // The product (seed: good 1, D-12345) goes to the price-tag draft from its screen; More -> Create price tag -> one
    // tag of the preferred format "Стандартний 58x40" -> To print.
    private static readonly string[] CreatePriceLabelDocument =
    {
        "scan 4820000000011", "item recyclerView 0", "tap printImageButton", "back", "item tab_layout 4",
        "item recyclerView#2 1", "item recyclerView#4 0", "item expandableListView 0", "item expandableListView 0.0 ib_increase",
        "tap confirmButton", "tap orderPlaceButton",
    };

    private static string After(string screens, string marker) => screens[screens.LastIndexOf(marker)..];

    // The phone calls the app settled after a short quiet spell; on a busy machine the tabs may come a little later.
    private static IEnumerable<string> LogIn() => RunningApp.LogIn().Append("wait 1500");

    // The draft becomes a document sent to print, found by its number in the history and viewed.
    [Fact]
    public void PriceTagDraft_IsSentToPrint_AndTheDocumentOpensByItsNumber()
    {
        using var app = new RunningApp();

        var screens = app.Run(LogIn().Concat(CreatePriceLabelDocument).Concat(new[]
        {
            "screen", "tap document_items_search_button", "type docSearchByNumberEditText Document type price label/KV1-0000002",
            "tap searchingButton", "screen",
        }).ToArray());

        // From the first tab screen up to the details, so the list checked is the history row
        // before it is opened.
        var history = screens[screens.IndexOf("== TabsRootActivity")..screens.IndexOf("== PriceTagsHistoryDetailsActivity")];
        Assert.Contains($"#text_status \"{Strings.DocumentStatePrintedText}\"", history);
        // Only the prefix is matched, because the name goes on with the document's date.
        Assert.Contains("#documentNameTextView \"ЦІННИКИ KV1-2 ВІД", history);

        var details = After(screens, "== PriceTagsHistoryDetailsActivity");
        Assert.Contains("#formatTypeTextView \"Стандартний 58x40\"", details);
        Assert.Contains("#quantityTextView \"1\"", details);
        Assert.Contains("#productBarcodeTextView \"D-12345\"", details);
    }

    // A format chosen as preferred stays so when the screen opens again (seed: only format 1 is preferred).
    [Fact]
    public void PreferredFormat_IsSaved()
    {
        using var app = new RunningApp();

        var screens = app.Run(LogIn().Concat(new[]
        {
            "item tab_layout 4", "item recyclerView#2 2", "screen", "item rcPriceTagsRecycler 0", "tap btnSave", "item recyclerView#2 2", "screen",
        }).ToArray());

        // The icon that marks a format row as chosen.
        const string chosen = "#icon_select @drawable/icon_selector_cirle_gray_light";
        // Before the last opening of the formats screen, which holds only the first opening, as
        // seeded.
        var before = screens[..screens.LastIndexOf("== SetPreferredPriceTagFormatsActivitiy")];
        var after = After(screens, "== SetPreferredPriceTagFormatsActivitiy");
        Assert.Contains("\"Акційний жовтий 70x50\"", after);
        // One chosen format in the seed; choosing row 0 and saving must make it two.
        Assert.Single(before.Split('\n'), l => l.Contains(chosen));
        Assert.Equal(2, after.Split('\n').Count(l => l.Contains(chosen)));
    }

    // The history filtered by the Printed state lists the new document, sorts oldest first; it is deleted and restored.
    [Fact]
    public void PriceLabelHistory_FiltersByState_AndDeletesAndRestores()
    {
        using var app = new RunningApp();

        var screens = app.Run(LogIn().Concat(CreatePriceLabelDocument).Concat(new[]
        {
            "tap document_items_filter_button", "item expandableListView 2", "item expandableListView 2.2", "tap applyButton",
            "tap document_items_sort_title_textview", "item rgOrderItems 0", "back", "screen",
            "item recyclerView#4 0 menuImageView", "item popup 1", "wait 4000", "item recyclerView#4 0 menuImageView", "screen",
            "item popup 1", "wait 500", "item recyclerView#4 0 menuImageView", "screen",
        }).ToArray());

        // Splitting on the tab header leaves one part per tab screen. [^3] is after filter and
        // sort, [^2] the menu after marking for deletion, and [^1] the menu after restoring.
        var parts = screens.Split("== TabsRootActivity");
        Assert.Contains($"#text_status \"{Strings.DocumentStatePrintedText}\"", parts[^3]);
        Assert.Contains("ImageButton #document_items_filter_button (selected)", parts[^3]);
        Assert.Contains($"#document_items_sort_title_textview \"{Strings.SortOrderAscTitle}\"", parts[^3]);
        // After marking, the same menu position offers to unmark; after restoring it offers to
        // mark again.
        Assert.Contains($"[1] {Strings.ContextActionUnmarkToDeleteDocumentTitle}", parts[^2]);
        Assert.Contains($"[1] {Strings.ContextActionMarkToDeleteDocumentTitle}", parts[^1]);
    }

    // The profile card (seed: employee 101 in market 1), the options by permission, the barcode full-screen.
    [Fact]
    public void MoreTab_ShowsTheProfileAndOptions_AndTheBarcodeFullScreen()
    {
        using var app = new RunningApp();

        var screens = app.Run(LogIn().Concat(new[] { "item tab_layout 4", "screen", "item more_recyclerView 0 imgBarcode", "screen" }).ToArray());

        // The More screen, up to the full-screen barcode.
        var more = screens[..screens.IndexOf("== FullScreenBarcodeActivity")];
        Assert.Contains("#txtFullName \"Коваленко Олена Петрівна\"", more);
        Assert.Contains("#addressTextView \"Гіпермаркет Київ Центр\"", more);
        foreach (var option in new[] { Strings.AppCreatePriceTagTitle, Strings.PreferredPriceTags, Strings.Vacancies, Strings.AppManual })
            Assert.Contains($"#titleTextView \"{option}\"", more);
        Assert.Contains("ImageView #barcode_imageView (picture)", After(screens, "== FullScreenBarcodeActivity"));
    }

    // The device is in Odesa: the closest market is offered and confirmed; then the market is changed back to Kyiv.
    [Fact]
    public void ClosestMarket_IsConfirmed_ThenTheMarketIsChanged()
    {
        using var app = new RunningApp();

        // The location is set before logging in, so the closest market is already known when the
        // tabs open.
        var confirmed = app.Run(new[] { "gps 46.48 30.74" }.Concat(LogIn()).Concat(new[]
        {
            "screen", "tap activity_confirm_closest_market_confirm_button", "wait 1500", "item tab_layout 2", "screen",
        }).ToArray());
        Assert.Contains("#your_closest_market_textView2 \"Гіпермаркет Одеса Порт\"", confirmed);
        Assert.Contains("#addressTextView \"Гіпермаркет Одеса Порт\"", After(confirmed, "== TabsRootActivity"));

        // Market 3 gives the employee no roles: the tabs are Scanner, passcode, More, and a notice heads the More list.
        var changed = app.Run("wait 1500", "item tab_layout 2", "item more_recyclerView 2", "item reportsRecyclerView 1", "tap selectMarketButton", "wait 1500",
            "item tab_layout 4", "screen");
        Assert.Contains("#addressTextView \"Гіпермаркет Київ Центр\"", After(changed, "== TabsRootActivity"));
    }

    // The passcode shown is the TOTP of the employee's secret (seed: K7Q2M9X4P1ZL8R3T; SHA-512, 30 s, 6 digits).
    [Fact]
    public void OneTimePasscode_IsTheTotpOfTheEmployeesSecret()
    {
        using var app = new RunningApp();

        var screens = app.Run(LogIn().Concat(new[] { "item tab_layout 4", "item recyclerView#0 0", "screen" }).ToArray());

        // The passcode is the first quoted text after the progress indicator.
        var shown = After(screens, "#otp_life_progressindicator").Split('"')[1];
        // The TOTP time step is whole 30-second periods since the Unix epoch; for example, at 95 s
        // the step is 3.
        var step = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30;
        // The screen was taken before the run ended, so codes from up to two steps earlier are
        // accepted as well as the current one.
        Assert.Contains(shown, new[] { Totp(step - 2), Totp(step - 1), Totp(step) });
    }

    /// <summary>
    /// HOTP dynamic truncation over HMAC-SHA-512. The key is the secret text's UTF-8 bytes as they
    /// stand.
    /// </summary>
    private static string Totp(long step)
    {
        using var hmac = new HMACSHA512(Encoding.UTF8.GetBytes("K7Q2M9X4P1ZL8R3T"));
        // The counter must be 8 bytes big-endian, so the bytes are reversed on little-endian
        // machines.
        var counter = BitConverter.GetBytes(step);
        if (BitConverter.IsLittleEndian) Array.Reverse(counter);
        var hash = hmac.ComputeHash(counter);
        // The offset is the low 4 bits of the last byte, 0 to 15. With SHA-512's 64 bytes, offset
        // + 3 always stays in range.
        var offset = hash[^1] & 0x0f;
        // Masking the top bit keeps the 31-bit value positive. Taking it modulo 1,000,000 leaves
        // six digits, and D6 pads a code like 42 to "000042".
        var code = ((hash[offset] & 0x7f) << 24 | hash[offset + 1] << 16 | hash[offset + 2] << 8 | hash[offset + 3]) % 1_000_000;
        return code.ToString("D6");
    }

    // A wrong old password is refused; a new password is saved, the app returns to Login, and the new password signs in.
    [Fact]
    public void ChangedPassword_LeadsToLogin_AndSignsIn()
    {
        using var app = new RunningApp();

        var screens = app.Run(LogIn().Concat(new[]
        {
            "item tab_layout 4", "item more_recyclerView 0 btnAdditionalOptions", $"tap \"{Strings.MoreChangePassword}\"",
            "type oldPasswordEditText Wrong2026", "type newPasswordEditText New-Pass2027", "type confirmPasswordEditText New-Pass2027",
            "tap saveButton", "screen", "answer 1", "type oldPasswordEditText Assist2026", "tap saveButton", "screen", "answer 1", "screen",
        }).Concat(RunningApp.LogIn(password: "New-Pass2027")).Append("wait 1500").Append("screen").ToArray());

        // The wrong old password is tried first; only after its message is dismissed is the right
        // one typed.
        Assert.Contains(Strings.ChangePasswordInvalidOldPasswordMessage, screens);
        Assert.Contains(Strings.ChangePasswordSuccess, screens);
        Assert.Contains("== LoginActivity", screens);
        // The last screen header must be the tabs, which proves the new password signs in.
        Assert.StartsWith("== TabsRootActivity", After(screens, "== "));
    }

    // A notification setting switched on stays on (seed: "Надіслані документи" is off).
    [Fact]
    public void NotificationSetting_IsSaved()
    {
        using var app = new RunningApp();
        // The same steps reopen the screen, so the second screen shows the stored value.
        string[] open = { "item more_recyclerView 0 btnAdditionalOptions", $"tap \"{Strings.NotificationsSettingsMenuTitle}\"" };

        var screens = app.Run(LogIn().Append("item tab_layout 4").Concat(open).Append("screen")
            .Concat(new[] { "tap notificationsSwitch#3", "tap save_button" }).Concat(open).Append("screen").ToArray());

        var before = screens[..screens.LastIndexOf("== NotificationSettingsActivity")];
        Assert.Contains("SwitchCompat #notificationsSwitch [ ]", before);
        Assert.DoesNotContain("SwitchCompat #notificationsSwitch [ ]", After(screens, "== NotificationSettingsActivity"));
    }

    // The scanner-animation setting switched on stays on.
    [Fact]
    public void ScannerAnimationSetting_IsSaved()
    {
        using var app = new RunningApp();
        string[] open = { "item more_recyclerView 0 btnAdditionalOptions", $"tap \"{Strings.SettingsMenuTitle}\"" };

        var screens = app.Run(LogIn().Append("item tab_layout 4").Concat(open).Append("screen")
            .Concat(new[] { "tap notificationsSwitch", "tap activity_settings_apply_button" }).Concat(open).Append("screen").ToArray());

        // The switch is off before the last opening and on after it.
        Assert.Contains("SwitchCompat #notificationsSwitch [ ]", screens[..screens.LastIndexOf("== SettingsActivity")]);
        Assert.Contains("SwitchCompat #notificationsSwitch [x]", After(screens, "== SettingsActivity"));
    }

    // Log out asks first; "No" stays, "Yes" goes to Login, and the next start is at Login too.
    [Fact]
    public void LogOut_AsksForConfirmation_ThenGoesToLogin()
    {
        using var app = new RunningApp();
        string[] logOut = { "item more_recyclerView 0 btnAdditionalOptions", $"tap \"{Strings.LogOut}\"" };

        var screens = app.Run(LogIn().Append("item tab_layout 4").Concat(logOut).Append("screen")
            .Append("tap no_button").Concat(logOut).Append("tap yes_button").Append("screen").ToArray());
        Assert.Contains($"#confirmation_textview \"{Strings.WantToLogOut}\"", screens);
        // The last screen printed after "Yes" is Login.
        Assert.StartsWith("== LoginActivity", After(screens, "== "));

        // A new process on the same data folder starts at Login, so logging out also cleared the
        // stored session.
        Assert.StartsWith("== LoginActivity", app.Run("wait 1500", "screen"));
    }

    // Vacancies and the manual open in the app's web view; help opens the browser.
    [Fact]
    public void WebPages_OpenInTheAppOrTheBrowser()
    {
        using var app = new RunningApp();

        var screens = app.Run(LogIn().Concat(new[]
        {
            "item tab_layout 4", "item recyclerView#0 1", "screen", "back", "item recyclerView#0 2", "screen", "back", "item recyclerView#0 3", "screen",
        }).ToArray());

        // pages[0] is the text before the first web view. Help opens no web view, so its browser
        // request lands at the end of pages[2].
        var pages = screens.Split("== WebViewActivity");
        Assert.Contains($"#tvTitle \"{Strings.Vacancies}\"", pages[1]);
        Assert.Contains("#wvContent url: https://retailer.example/ua/info/vakansyy/", pages[1]);
        Assert.Contains($"#tvTitle \"{Strings.AppManual}\"", pages[2]);
        Assert.Contains("#wvContent url: https://mobilesupport.retailer.example", pages[2]);
        Assert.Contains("-- the app asked the phone: browser https://t.me/", pages[2]);
    }
}
