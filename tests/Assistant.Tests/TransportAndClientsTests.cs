/*
 * Three tests start with CreateTransportDocument, which fills the pre-calculation and the delivery
 * form and saves, then save again to roll the document and go on to unroll it, find it by barcode
 * or edit its receiver. The other three look a phone up from the More tab, where an unknown phone
 * brings an offer to create a client form. Every test runs a fresh backend and logs in as the
 * default user; assertions take the last dump of an activity, or the text between two headers.
 */
using Assistant.Resources;
using Xunit;

namespace Assistant.Tests;

// Transport (delivery) documents from the More tab, and the client (buyer) form. Expected values come from
// the backend's seed: the customer +380661234500 (Гнатюк Ірина Миколаївна) has the rolled sale KV1-1 of five days before the seed's day
// weighing 4 kg, so its delivery to Київ costs 350 + 2.5 × 4 = 360 UAH; she has a client form, +380979876500 has none.
public class TransportAndClientsTests
{
    // More > Transport services > pre-calculation: the customer by phone, her sale, the settlement; then the document's
    // delivery address, date and time (then "tap saveButton" rolls it). The first transport document of a fresh backend gets id 8.
    private static readonly string[] CreateTransportDocument =
    {
        "item tab_layout 4", "item recyclerView#3 0",
        "type phone_number_edit_text 661234500", "item recyclerView 1", "long textView_documentName", "tap confirmButton", "answer 1",
        "tap valueEditText", "type search_text Київ", "wait 2500", "item recycler_view 0",
        "tap confirmButton", "tap categoryContainer#1",
        "tap value_edit", "type search_text Хрещ", "wait 2500", "item recycler_view 0", "type value_edit#1 12", "tap saveButton", "wait 2500",
    };

    /// <summary>
    /// Scanned in the transport search; the test expects it to open the document
    /// CreateTransportDocument made.
    /// </summary>
    private const string Barcode = "1200100000008";

    private static string Last(string screens, string activity) => screens[screens.LastIndexOf("== " + activity)..];

    [Fact]
    public void PreCalculatedDelivery_IsCreated_ListedAndUnrolledFromItsMenu()
    {
        using var app = new RunningApp();

        // A dump, a second save, a dump of the list, then popup item 4 of the row's menu and a
        // last dump showing the document unrolled.
        var screens = app.Run(RunningApp.LogIn().Concat(CreateTransportDocument).Concat(new[]
        {
            "screen", "tap saveButton", "screen", "tap menuImageView", "item popup 4", "screen",
        }).ToArray());

        var preCalc = Last(screens, "TransportDocumentCreateActivity");
        Assert.Contains("#customerNameTextView \"Гнатюк Ірина Миколаївна\"", preCalc);
        Assert.Contains("#priceTextView \"360 ", preCalc);

        // Between the first and last list titles lies the listing right after rolling; what
        // follows the last title is the listing after unrolling.
        var listed = screens[screens.IndexOf("#document_items_title_textview")..screens.LastIndexOf("#document_items_title_textview")];
        Assert.Contains("#documentNameTextView \"ДОСТАВКА KV1-1 ВІД", listed);
        Assert.Contains("#priceTextView \"360 ", listed);
        Assert.Contains("#statusTextView \"Document state rolled\"", listed);
        Assert.Contains("#statusTextView \"Document state created\"", screens[screens.LastIndexOf("#document_items_title_textview")..]);
    }

    [Fact]
    public void TransportDocument_IsFoundByItsBarcode()
    {
        using var app = new RunningApp();

        var screens = app.Run(RunningApp.LogIn().Concat(CreateTransportDocument).Concat(new[]
        {
            "tap saveButton", "tap document_items_search_button", $"scan {Barcode}", "screen",
        }).ToArray());

        var details = Last(screens, "TransportDocumentDetailsActivity");
        Assert.Contains("#titleTextView \"ДОСТАВКА KV1-1 ВІД", details);
        // The street is the one the form's search picked, and the amount is the pre-calculated
        // price.
        Assert.Contains("#tv_street \"Хрещатик\"", details);
        Assert.Contains("#amountTextView \"360 ", details);
    }

    [Fact]
    public void UnrolledTransportDocument_TakesTheCustomerAsReceiver_AndKeepsItsWdc()
    {
        using var app = new RunningApp();

        // After the document is unrolled from its menu, the receiver is edited, its checkbox
        // ticked and the document saved, which the assertions expect to copy the customer into the
        // receiver.
        var screens = app.Run(RunningApp.LogIn().Concat(CreateTransportDocument).Concat(new[]
        {
            "tap saveButton", "tap menuImageView", "item popup 4", "item recyclerView#4 0",
            "tap actionImageView", "tap checkBox", "tap saveButton", "wait 2500", "screen",
        }).ToArray());

        var details = Last(screens, "TransportDocumentDetailsActivity");
        // Sliced from the receiver's title so the customer's name shown earlier on the page does
        // not count.
        var receiver = details[details.IndexOf("#tvTitle \"Client reciever\"")..];
        Assert.Contains("#tvName \"Гнатюк Ірина Миколаївна\"", receiver);
        // The phone shows as digits only, without the plus.
        Assert.Contains("#tvPhone0 \"380661234500\"", receiver);
        // the edit sends no WDC (none is missing), so the server keeps the document's and rolls it again
        Assert.Contains($"#document_payment_status_text_view \"{Strings.DocumentStateRolledText}\"", details);
    }

    [Fact]
    public void ClientForm_IsOfferedForAnUnknownPhone_AndFoundForAKnownOne()
    {
        using var app = new RunningApp();

        // The unknown phone's offer is answered with the second choice, where the last test takes
        // the first to create a form; then the known phone is looked up.
        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "item tab_layout 4", "item recyclerView#1 0", "type phoneEditText +380979876500", "tap findButton", "screen", "answer 2",
            "item recyclerView#1 0", "type phoneEditText +380661234500", "tap findButton", "screen",
        }).ToArray());

        Assert.Contains(Strings.ClientFormNotFoundCanCreate, screens);
        var form = Last(screens, "ClientInfoRootActivity");
        // [x] marks the toggle that is on, so the form tab is the one shown.
        Assert.Contains("MaterialButton \"Crm form\" [x]", form);
        Assert.Contains("#valueTextView \"Гнатюк Ірина Миколаївна\"", form);
        Assert.Contains("#fieldValueTextView \"Ремонт ванної\"", form);
        Assert.Contains($"#fieldValueTextView \"{Strings.YesTitle}\"", form);
    }

    [Fact]
    public void ClientCard_ShowsTheBonusCard_AndTheSalesToDeliver()
    {
        using var app = new RunningApp();

        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "item tab_layout 4", "item recyclerView#1 0", "type phoneEditText +380661234500", "tap findButton",
            "item carouselTabsToggleGroup 0", "screen", "item carouselTabsToggleGroup 2", "screen",
        }).ToArray());

        // Everything before the last info header, which holds the dump of carousel tab 0 and its
        // bonus card values.
        var info = screens[..screens.LastIndexOf("== ClientInfoRootActivity")];
        Assert.Contains("#textTextView \"7700123\"", info);
        Assert.Contains("#textTextView \"Золота\"", info);
        var documents = Last(screens, "ClientInfoRootActivity");
        Assert.Contains($"#textView_documentName \"ПРОДАЖ KV1-1 ВІД {RunningApp.SeedDay(5)}\"", documents);
    }

    [Fact]
    public void NewClientForm_IsSavedWithItsCompany_AndAFormWithoutOneIsEdited()
    {
        using var app = new RunningApp();

        // For the unknown phone a form is created: tag 0 is dumped, tag 2 chosen, a city and a
        // company picked by search and the form saved; the phone is looked up again to dump it,
        // then the known client's form is edited and saved.
        var screens = app.Run(RunningApp.LogIn().Concat(new[]
        {
            "item tab_layout 4", "item recyclerView#1 0", "type phoneEditText +380979876500", "tap findButton", "answer 1",
            "item tagsChipGroup 0", "screen", "item tagsChipGroup 2", "tap formView", "type locationEditText Льв", "wait 2500", "item recyclerView 0",
            "tap client_form_field_view", "type search_text Будм", "wait 1500", "item recyclerView 0", "wait 1000", "tap doneButton",
            "item recyclerView#1 0", "type phoneEditText +380979876500", "tap findButton", "screen", "back",
            "item recyclerView#1 0", "type phoneEditText +380661234500", "tap findButton", "wait 1000", "tap doneActionButton", "wait 1000",
            "type fieldEditText Ремонт кухні", "tap doneButton", "wait 1000", "screen",
        }).ToArray());

        // the company field shows only for the client type its condition names
        var privateClient = screens[screens.IndexOf("== EditClientFormActivity")..screens.IndexOf("== ClientInfoRootActivity")];
        // Chip [x] marks tag 0 as the chosen client type, which shows no company field.
        Assert.Contains("Chip [x] \"Приватна особа\"", privateClient);
        Assert.DoesNotContain("#titleTextView \"Компанія\"", privateClient);
        // Between the first and last info headers lies only the newly saved form.
        var form = screens[screens.IndexOf("== ClientInfoRootActivity")..screens.LastIndexOf("== ClientInfoRootActivity")];
        Assert.Contains("#valueTextView \"Ткаченко Сергій Андрійович\"", form);
        Assert.Contains("#fieldValueTextView \"Компанія\"", form);
        Assert.Contains("#fieldValueTextView \"ТОВ 'Будмайстер'\"", form);
        Assert.Contains("#fieldValueTextView \"Львів\"", form);
        // a form with no company is edited and saved
        Assert.Contains("#fieldValueTextView \"Ремонт кухні\"", Last(screens, "ClientInfoRootActivity"));
    }
}
