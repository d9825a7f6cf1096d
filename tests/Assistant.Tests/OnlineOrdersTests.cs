/*
 * Drives the Online orders tab through RunningApp. Each test logs in, runs a script of steps, and
 * gets back one text dump of every screen it asked for with a "screen" step. The tests read that
 * dump as screens headed by "== Activity" lines and "-- dialog Name" lines. They cut out the part
 * for one screen by searching for these headers, then look for view ids with their quoted texts.
 * The same header can appear several times, so where each search starts and ends decides which
 * moment of the script an assertion sees.
 */
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Extensions;
using Xunit;
using Strings = Assistant.Resources.Strings;

namespace Assistant.Tests;

// The Online orders tab of the seeded user with all permissions in market 1 (seed.json: order 560001 new,
// 560002 in work by Коваленко, 560003 completed, 560005 completed but not passed).
public class OnlineOrdersTests
{
    /// <summary>
    /// Returns the dump from the last occurrence of start to its end, which is the last screen of
    /// that kind. If start is missing, LastIndexOf gives -1 and building the range throws.
    /// </summary>
    static string From(string screens, string start) => screens[screens.LastIndexOf(start, StringComparison.Ordinal)..];

    // The categories with their counts, a category's list sorted by number, and filtered by a colleague.
    [Fact]
    public void Categories_OpenTheirList_SortedAndFilteredByColleague()
    {
        using var app = new RunningApp();

        // Tab 3 is dumped first for its categories. Category 1 is then opened, sorted ascending by
        // the first sort option and dumped. In the filter dialog a colleague is chosen, and the
        // dialog and the list after applyButton are dumped.
        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "item tab_layout 3", "screen", "item recyclerView 1", "screen",
            "tap document_items_sort_title_textview", "item rgSortByItems 1", "item rgOrderItems 0", "back", "wait 500", "screen",
            "tap document_items_filter_button", "item expandableListView 3", "item expandableListView 3.0 txtTitle",
            "item recyclerView 1", "tap selectColleague_button", "screen", "tap applyButton", "screen",
        }).ToArray());

        // Counting from the first category count onward, the total count reads 4 and a category
        // count reads 1.
        var categories = screens[screens.IndexOf("#documentsCountTextView", StringComparison.Ordinal)..];
        Assert.Contains("#documentsCountTextView \"4\"", categories);
        Assert.Contains("#textView_CategoryCount \"1\"", categories);

        // The slice from the first list title up to the filter dialog is the category's list
        // before filtering, which includes order 560002 with its author.
        var list = screens[screens.IndexOf("#document_items_title_textview", StringComparison.Ordinal)..screens.IndexOf("-- dialog OnlineOrderFilteringDialogFragment", StringComparison.Ordinal)];
        Assert.Contains("ІНТЕРНЕТ-ЗАМОВЛЕННЯ 560002", list);
        Assert.Contains("#authorTextView \"Коваленко Олена Петрівна\"", list);

        // Sorting is checked on the last TabsRootActivity dump before the dialog, the one taken
        // after the sort was changed.
        var sorted = screens[..screens.IndexOf("-- dialog OnlineOrderFilteringDialogFragment", StringComparison.Ordinal)];
        Assert.Contains($"#document_items_sort_title_textview \"{Strings.SortOrderAscString}", From(sorted, "== TabsRootActivity"));
        Assert.Contains(Strings.OnlineSortByDocId.ToLower(), From(sorted, "== TabsRootActivity"));

        var filter = From(screens, "-- dialog OnlineOrderFilteringDialogFragment");
        Assert.Contains("Chip [x] \"Шевчук Андрій Іванович\"", filter);

        // The last TabsRootActivity dump comes after applyButton, and the chosen colleague leaves
        // the list with no items.
        var filtered = From(screens, "== TabsRootActivity");
        Assert.Contains("EndlessRecyclerView #recyclerView (0 items)", filtered);
    }

    // Take a new order into work, then cancel its processing with the confirmation dialog; an order completed
    // but not passed (560005) is turned back to work, a new order again.
    [Fact]
    public void NewOrder_TakenIntoWork_ThenItsProcessingCancelled()
    {
        using var app = new RunningApp();

        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "item tab_layout 3", "item recyclerView 0", "item recyclerView 0 menuImageView", "screen",
            "item popup 0", "wait 500", "item onlineOrdersTypeToggleGroup 0", "item recyclerView 1", "screen",
            "item recyclerView 1 menuImageView", "item popup 3", "screen", "tap mainButton", "wait 500", "screen",
            "item onlineOrdersTypeToggleGroup 0", "item recyclerView 3", "item recyclerView 0", "tap primaryActionButton", "answer 2",
            "wait 1000", "type commentEditText Клієнт передумав", "tap saveButton", "wait 1500", "screen",
        }).ToArray());

        // The popup dump lists its items with their indices, and item 0 is the take-task action
        // the script then picks.
        Assert.Contains("-- popup menu", screens);
        Assert.Contains($"[0] {OnlineOrderRequestQuickActions.TakeTask.GetDescription()}", screens);

        // The in-work list is the last list dump before the confirmation dialog: two orders,
        // 560001 among them, and none shown without a person.
        var beforeConfirm = screens[..screens.IndexOf("-- dialog ConfirmOrderProcessingCancellationDialog", StringComparison.Ordinal)];
        var inWork = From(beforeConfirm, "#document_items_title_textview");
        Assert.Contains("EndlessRecyclerView #recyclerView (2 items)", inWork);
        Assert.Contains("ІНТЕРНЕТ-ЗАМОВЛЕННЯ 560001", inWork);
        Assert.DoesNotContain(Strings.OnlineOrdersNoPerson, inWork);

        var confirm = From(screens, "-- dialog ConfirmOrderProcessingCancellationDialog");
        Assert.Contains(Strings.OnlineOrderCancelProcessing, confirm);

        // Cutting before the last details screen and taking the last TabsRootActivity dump gives
        // the list after cancellation, where 560001 is gone and one order remains.
        var cancelled = From(screens[..screens.LastIndexOf("== OnlineOrderDocumentDetailsActivity", StringComparison.Ordinal)], "== TabsRootActivity");
        Assert.Contains("EndlessRecyclerView #recyclerView (1 items)", cancelled);
        Assert.DoesNotContain("560001", cancelled);

        // The final details screen shows 560005 after the answer and the saved comment. Its
        // primary action is take-task again.
        var turnedToWork = From(screens, "== OnlineOrderDocumentDetailsActivity");
        Assert.Contains("#titleTextView \"ІНТЕРНЕТ-ЗАМОВЛЕННЯ 560005\"", turnedToWork);
        Assert.Contains($"#primaryActionButton \"{OnlineOrderRequestQuickActions.TakeTask.GetDescription()}\"", turnedToWork);
    }

    // An order found by the barcode the scanner reads.
    [Fact]
    public void OrderBarcode_Scanned_OpensThatOrder()
    {
        using var app = new RunningApp();

        // The wait gives the scanned code time to open the order's details before the dump.
        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "item tab_layout 3", "tap barcodeScanButton", "scan 1111000000031", "wait 1500", "screen",
        }).ToArray());

        // The scanned code opens order 560003 with completed status and lists one of its goods.
        var details = From(screens, "== OnlineOrderDocumentDetailsActivity");
        Assert.Contains("#titleTextView \"ІНТЕРНЕТ-ЗАМОВЛЕННЯ 560003\"", details);
        Assert.Contains($"#status_text_view \"{OnlineOrderDocumentStatus.Completed.GetDescription()}\"", details);
        Assert.Contains("Дриль ударний Bosch GSB 13 RE", details);
    }

    // An order opened from its list shows its state, comment and goods, and the actions its state allows.
    [Fact]
    public void OrderInWork_OpensWithItsCommentGoodsAndActions()
    {
        using var app = new RunningApp();

        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "item tab_layout 3", "item recyclerView 1", "item recyclerView 0", "screen",
        }).ToArray());

        var details = From(screens, "== OnlineOrderDocumentDetailsActivity");
        Assert.Contains("#titleTextView \"ІНТЕРНЕТ-ЗАМОВЛЕННЯ 560002\"", details);
        Assert.Contains($"#status_text_view \"{OnlineOrderDocumentStatus.InProgress.GetDescription()}\"", details);
        Assert.Contains("#barcode_title \"ІНТЕРНЕТ-ЗАМОВЛЕННЯ 560002\"", details);
        Assert.Contains("#text_view \"Подзвонити перед доставкою\"", details);
        Assert.Contains("#productNameTextView \"Ламінат Classen Дуб натуральний 8 мм\"", details);
        // Nothing has been processed yet, so the quantity starts at 0 and Complete is shown but
        // disabled.
        Assert.Contains("#processedQuantityTextView \"0/3/кг\"", details);
        Assert.Contains($"#primaryActionButton \"{OnlineOrderRequestQuickActions.Complete.GetDescription()}\" (disabled)", details);
    }

    // One good gathered by scanning it, the other refused with the first reason; then the order can be completed.
    [Fact]
    public void Goods_GatheredByScanAndRefused_LetTheOrderComplete()
    {
        using var app = new RunningApp();

        // Good 3 is scanned three times with one-second waits and a prompt is answered with 1.
        // Good 2 is opened for manual entry and refused with the first reason. After that the
        // refusal screen and the details are dumped, and Complete is tapped.
        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "item tab_layout 3", "item recyclerView 1", "item recyclerView 0",
            "item recyclerView 3 scanImageButton", "scan 4820000000042", "wait 1000", "scan 4820000000042", "wait 1000",
            "scan 4820000000042", "wait 1000", "answer 1", "wait 500",
            "item recyclerView 2 scanImageButton", "tap enterManuallyButton", "tap button_refuse", "item refuse_chipgroup 0", "screen",
            "tap refuse_material_button", "wait 500", "screen", "tap primaryActionButton", "wait 500", "screen",
        }).ToArray());

        var refuse = From(screens, "== CreateOnlineOrderProductRefuseActivity");
        Assert.Contains("Chip [x] \"Немає в наявності\"", refuse);

        // The inner LastIndexOf finds the last details header, and searching back from one
        // character before it finds the previous one. For example, with headers at 100, 500 and
        // 900, the slice is 500..900: the details dump after the refusal, before Complete was
        // tapped.
        var gathered = screens[screens.LastIndexOf("== OnlineOrderDocumentDetailsActivity", screens.LastIndexOf("== OnlineOrderDocumentDetailsActivity", StringComparison.Ordinal) - 1, StringComparison.Ordinal)..screens.LastIndexOf("== OnlineOrderDocumentDetailsActivity", StringComparison.Ordinal)];
        Assert.Contains($"#collectTextView \"{OnlineOrderProductItemStatus.Collected.GetDescription()}\"", gathered);
        Assert.Contains($"#collectTextView \"{OnlineOrderProductItemStatus.Refused.GetDescription()}\"", gathered);
        // The newline right after the quoted text shows that no "(disabled)" mark follows, so
        // Complete is now enabled.
        Assert.Contains($"#primaryActionButton \"{OnlineOrderRequestQuickActions.Complete.GetDescription()}\"\n", gathered);

        // The last dump, taken after tapping Complete, shows the order as completed.
        var completed = From(screens, "== OnlineOrderDocumentDetailsActivity");
        Assert.Contains($"#status_text_view \"{OnlineOrderDocumentStatus.Completed.GetDescription()}\"", completed);
    }
}
