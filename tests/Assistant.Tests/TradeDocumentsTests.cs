/*
 * Each test starts a fresh backend, logs in through Steps, drives the Documents tab or the cart's
 * checkout with command lines and asserts on the dumped screens. Waits follow most taps so a
 * request can finish before the next step or dump. A document row is found by its status line
 * directly followed by its name line, the order in which the dump prints a row's views, and names
 * are matched as prefixes since their date follows.
 */
using System.Text.RegularExpressions;
using Assistant.Resources;
using Xunit;

namespace Assistant.Tests;

// Trade documents (sales, orders, invoices) from the cart's checkout to the Documents tab, its filter,
// context menu, search, preview and editing. The seeded market KV1 has sales KV1-1 (rolled, client Ірина Гнатюк) and
// KV1-2 (created, no client), order KV1-1 and invoice KV1-1 of the last week (the seed's dates move with today).
public class TradeDocumentsTests
{
    private static string[] Steps(params string[] steps) => RunningApp.LogIn().Append("wait 1000").Concat(steps).ToArray();

    /// <summary>
    /// From the activity's last header to the end, so its final dump; if it never appeared,
    /// LastIndexOf gives -1 and the slice throws.
    /// </summary>
    private static string Last(string screens, string activity) => screens[screens.LastIndexOf("== " + activity)..];

    // The status line of a document row stands just above its name.
    private static bool HasRow(string screen, string status, string name) =>
        Regex.IsMatch(screen, $"#statusTextView \"{Regex.Escape(status)}\"\\s+TextView #documentNameTextView \"{Regex.Escape(name)}");

    // A product scanned, put in the cart, and the cart's checkout opened (from the Scanner tab).
    private static readonly string[] ToCheckout =
    {
        "scan 4820000000011", "item recyclerView 0", "wait 1000", "tap toCartButton", "item tab_layout 1", "wait 1000",
        "tap checkout_button", "wait 1000", "tap applyButton", "wait 1000",
    };

    // A sale, then (the tabs tapped by hand in between) an invoice: each checkout ends on the Docs tab.
    [Fact]
    public void Checkout_CreatesAnInvoiceForTheChosenAgent()
    {
        using var app = new RunningApp();

        // The first checkout enters a buyer's name and phone and buys, making a sale; tab 0 is
        // tapped so ToCheckout starts again from the scanner, and the second checkout takes type
        // 2, an invoice by the assertions, with the first agent the search finds.
        var screens = app.Run(Steps(ToCheckout.Concat(new[]
        {
            "type inputItemEditText Олег Бондар", "type inputItemEditText#1 501234567", "tap buyNowButton", "wait 1500", "item tab_layout 0",
        }).Concat(ToCheckout).Concat(new[]
        {
            "item documentTypesToggleGroup 2",
            "tap inputItemEditText", "wait 1000", "type search_text Будм", "wait 1500", "item recyclerView 0", "wait 1000", "screen",
            "tap buyNowButton", "wait 1500", "screen",
        }).ToArray()));

        var checkout = Last(screens, "CartCheckoutActivity");
        Assert.Contains("\"31234567\"", checkout);
        // The newline after the quote makes the button text match exactly.
        Assert.Contains("Button #buyNowButton \"Checkout\"\n", checkout);
        var documents = Last(screens, "TabsRootActivity");
        Assert.Contains("[2]* Docs", documents);
        // On a fresh backend the new invoice is expected rolled and numbered KV1-3.
        Assert.True(HasRow(documents, Strings.DocumentStateRolledText, "РАХУНОК KV1-3 ВІД"), documents);
        // The amount is matched up to the space before the currency, with a space as the thousands
        // separator.
        Assert.Contains("#valueTextView \"2 399 ", documents);
    }

    [Fact]
    public void DocumentsTab_FilteredAndSortedByAmount()
    {
        using var app = new RunningApp();

        // In the filter list group 1, its child 2 and group 4 are tapped and amounts from 1000 to
        // 3000 set; the sort sheet then takes the second field and the first order, and back
        // closes it.
        var screens = app.Run(Steps(
            "item tab_layout 2", "wait 1000", "tap document_items_filter_button", "wait 1000", "item expandableListView 1", "item expandableListView 1.2",
            "item expandableListView 4", "type edtAmountFrom 1000", "type edtAmountTo 3000", "tap applyButton", "wait 1000", "screen",
            "tap document_items_sort_title_textview", "wait 1000", "item rgSortByItems 1", "item rgOrderItems 0", "back", "wait 1000", "screen"));

        var filtered = screens[screens.IndexOf("== TabsRootActivity")..screens.LastIndexOf("== TabsRootActivity")];
        Assert.Contains("EndlessRecyclerView #recyclerView (2 items)", filtered);
        Assert.DoesNotContain("ЗАМОВЛЕННЯ", filtered);
        // Names are captured before ' ВІД' so dates don't matter; Assert.Equal checks the order
        // the sort is expected to give.
        var names = Regex.Matches(Last(screens, "TabsRootActivity"), "#documentNameTextView \"([^\"]*) ВІД").Select(m => m.Groups[1].Value);
        Assert.Equal(new[] { "ПРОДАЖ KV1-2", "ПРОДАЖ KV1-1" }, names);
    }

    [Fact]
    public void ContextMenu_RollsACreatedSale()
    {
        using var app = new RunningApp();

        // Popup item 2 of row 2's menu rolls the created sale; the menu is opened again and left
        // open so the last dump includes its entries.
        var screens = app.Run(Steps(
            "item tab_layout 2", "wait 1000", "screen", "item recyclerView 2 menuImageView", "item popup 2", "wait 1000",
            "item recyclerView 2 menuImageView", "screen"));

        var before = screens[screens.IndexOf("== TabsRootActivity")..screens.LastIndexOf("== TabsRootActivity")];
        Assert.True(HasRow(before, Strings.DocumentStateCreatedText, $"ПРОДАЖ KV1-2 ВІД {RunningApp.SeedDay(4)}"), before);
        var after = Last(screens, "TabsRootActivity");
        Assert.True(HasRow(after, Strings.DocumentStateRolledText, $"ПРОДАЖ KV1-2 ВІД {RunningApp.SeedDay(4)}"), after);
        // a rolled sale can be unrolled, but not marked deleted
        var menu = after[after.IndexOf("-- popup menu")..];
        // The newline after the title rules out a suffix such as the ' (disabled)' expected on
        // entry 5.
        Assert.Contains($"[2] {Strings.ContextActionUnrollDocumentTitle}\n", menu);
        Assert.Contains($"[5] {Strings.ContextActionMarkToDeleteDocumentTitle} (disabled)", menu);
    }

    [Fact]
    public void SearchByNumber_OpensTheFoundSale()
    {
        using var app = new RunningApp();

        // The number is typed as the sale type's resource text, a slash and a zero-padded number,
        // which the found document shows as KV1-1.
        var screens = app.Run(Steps(
            "item tab_layout 2", "wait 1000", "tap document_items_search_button", "wait 1000", "tap enterManuallyButton", "wait 1000",
            $"type docSearchByNumberEditText {Strings.DocumentTypeSaleText}/KV1-0000001", "tap searchingButton", "wait 1000", "screen"));

        var details = Last(screens, "TradeDocumentDetailsActivity");
        Assert.Contains($"#titleTextView \"ПРОДАЖ KV1-1 ВІД {RunningApp.SeedDay(5)}\"", details);
        Assert.Contains("#clientNameTextView \"Ірина Гнатюк\"", details);
    }

    [Fact]
    public void DocumentPreview_ShowsGoodsAndTotal()
    {
        using var app = new RunningApp();

        var screens = app.Run(Steps("item tab_layout 2", "wait 1000", "item recyclerView 3", "wait 1000", "screen",
            "back", "wait 1000", "item recyclerView 1", "wait 1000", "screen"));

        // Between the first and last details headers lies only row 3's dump, so row 1's goods
        // can't satisfy these checks.
        var details = screens[screens.IndexOf("== TradeDocumentDetailsActivity")..screens.LastIndexOf("== TradeDocumentDetailsActivity")];
        Assert.Contains($"#titleTextView \"ПРОДАЖ KV1-1 ВІД {RunningApp.SeedDay(5)}\"", details);
        Assert.Contains("#productBarcodeTextView \"D-12345\"", details);
        Assert.Contains("#productBarcodeTextView \"C-30025\"", details);
        Assert.Contains("#priceTextView \"2 623.75 ", details);
        var order = Last(screens, "TradeDocumentDetailsActivity");
        Assert.Contains("#first_payment_text_view \"50 %\"", order);
    }

    // A new invoice from KV1-1 (agent ТОВ "Будмайстер") for another agent: the choice stays marked and is the one saved.
    [Fact]
    public void NewInvoiceFromAnother_IsSavedForTheNewlyChosenAgent()
    {
        using var app = new RunningApp();

        var screens = app.Run(Steps(
            "item tab_layout 2", "wait 1000", "item recyclerView 0 menuImageView", "item popup 3", "wait 1500",
            "tap edit_text#1", "wait 1000", "type search_text Ремонт", "wait 1500", "item recyclerView 0", "wait 1000",
            "tap edit_text#1", "wait 1000", "type search_text Ремонт", "wait 1500", "screen", "back", "wait 500",
            "tap saveButton", "wait 1500", "screen"));

        // The check mark's view must be the very next line after the chosen agent's title, at the
        // dump's indent, so the mark belongs to that agent.
        Assert.Contains("#tvTitle \"ПП 'Ремонт Плюс'\"\n      ImageView #ivChecked", Last(screens, "SelectAgentActivity"));
        // Three lines after the saved invoice's name comes its author line, which must show the
        // agent chosen last.
        Assert.Matches("#documentNameTextView \"РАХУНОК KV1-3 [^\n]*\n[^\n]*\n[^\n]*\n\\s*TextView #authorTextView \"ПП 'Ремонт Плюс'\"",
            Last(screens, "TabsRootActivity"));
    }

    [Fact]
    public void EditingASaleWithoutClient_SavesTheNewQuantity()
    {
        using var app = new RunningApp();

        var screens = app.Run(Steps(
            "item tab_layout 2", "wait 1000", "item recyclerView 2 menuImageView", "item popup 4", "wait 1000",
            "item recyclerView 1 ib_increase", "type edit_text Олег Бондар", "screen", "tap saveButton", "wait 1000", "screen"));

        var editing = Last(screens, "TradeDocumentEditDetailsActivity");
        Assert.Contains("#et_quantity_value \"3\"", editing);
        Assert.Contains("#totalPriceTextView \"3 447 ", editing);
        var documents = Last(screens, "TabsRootActivity");
        // A list row prints its amount, then its status, then its name, so this ties the new total
        // to KV1-2.
        Assert.Matches("#valueTextView \"3 447 [^\"]*\"\\s+TextView #statusTextView \"[^\"]*\"\\s+TextView #documentNameTextView \"ПРОДАЖ KV1-2", documents);
    }
}
