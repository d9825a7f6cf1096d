// Stand-in for the company's REST API (the Assistant app's backend): trade documents (sales 8101, orders 7001,
// invoices 5001), price-label documents (10201), the documents catalog (filter, sort, paging, search), agents,
// market stores, delivery documents and customers. Documents live in the state's "documents" list; creating,
// updating, rolling, deleting and recovering change them, and rolled sales/orders/invoices change rests/reserves.
using Newtonsoft.Json.Linq;

namespace Backend;

public static class Documents
{
    public const int Sale = 8101, Order = 7001, Invoice = 5001, PriceLabel = 10201;
    const int Created = 10000, Deleted = 10001, Rolled = 11000, Printed = 51001;

    static readonly Dictionary<string, int> Kinds = new() { ["sales"] = Sale, ["orders"] = Order, ["invoices"] = Invoice, ["pricelabels"] = PriceLabel };
    static readonly Dictionary<int, string> Titles = new() { [Sale] = "Продаж", [Order] = "Замовлення", [Invoice] = "Рахунок", [PriceLabel] = "Цінники" };
    static readonly string[] Actions = { "Roll", "Unroll", "Delete", "Recover" };

    public static JObject CustomerBio(JObject c) => new()
    {
        ["name"] = c["name"], ["surname"] = c["surname"], ["patronymic"] = c["patronymic"], ["phoneNumber"] = c["phoneNumber"],
        ["bonusCardNumber"] = c["bonusCardNumber"], ["bonusCardBarcode"] = c["bonusCardBarcode"], ["ballanceAmountNds"] = c["ballanceAmountNds"] ?? 0,
        ["bonusObtainedTotal"] = c["bonusObtainedTotal"] ?? 0, ["bonusObtainedAvailable"] = c["bonusObtainedAvailable"] ?? 0,
        ["expired"] = c["expired"], ["isCardDeleted"] = c["isCardDeleted"] ?? false, ["cardTypeName"] = c["cardTypeName"],
    };

    static JObject State(JObject d) => (JObject)d["documentState"]!;

    static void SetState(JObject d, bool rolled, bool deleted)
    {
        var st = State(d);
        st["isRolled"] = rolled;
        st["isDeleted"] = deleted;
        st["compositeStatus"] = deleted ? Deleted : rolled ? Rolled : Created;
    }

    /// <summary>A number read as an int or as one of the enum names (the app sends its enums either way).</summary>
    static int? EnumValue(JToken? t, string[] names) =>
        t == null || t.Type == JTokenType.Null ? null :
        t.Type == JTokenType.Integer ? (int)t :
        Array.FindIndex(names, n => string.Equals(n, (string?)t, StringComparison.OrdinalIgnoreCase)) is var i and >= 0 ? i : null;

    /// <summary>The catalog's DocumentItemDto of a document.</summary>
    static JObject Item(JObject d) => new()
    {
        ["id"] = d["id"], ["name"] = d["name"], ["number"] = d["number"], ["basis"] = d["basis"], ["amount"] = d["amount"],
        ["amountNds"] = d["amountNds"], ["departmentId"] = d["departmentId"], ["departmentName"] = d["departmentName"],
        ["authorId"] = d["authorId"], ["authorName"] = d["authorName"], ["agentName"] = d["agentName"] ?? d["agent"]?["title"],
        ["dateOfCreation"] = d["dateOfCreation"], ["type"] = d["type"], ["documentCustomer"] = d["documentCustomer"]?.DeepClone(),
        ["documentState"] = d["documentState"]!.DeepClone(),
    };

    /// <summary>Fills the lines and totals of a document from the request items, at the document's market prices.</summary>
    static IResult? FillItems(Store s, JObject doc, JArray? items)
    {
        if (items == null || items.Count == 0)
            return Api.Error(400, "BAD_REQUEST_ERROR", "The document has no goods", new JObject { ["items"] = new JArray("The document has no goods") });
        var marketId = (long)doc["marketId"]!;
        var lines = new JArray();
        var errors = new JObject();
        foreach (var raw in items.OfType<JObject>())
        {
            var goodId = (long?)Api.Get(raw, "goodId") ?? 0;
            var good = s.Find("products", goodId) ?? (Api.Str(raw, "barCode") is { } bc ? Assortment.FindGood(s, bc) : null);
            var quantity = (decimal?)Api.Get(raw, "quantity") ?? (decimal?)Api.Get(raw, "count") ?? 0;
            if (good == null) { errors[$"items[{goodId}]"] = new JArray($"Good {goodId} was not found"); continue; }
            if (quantity <= 0) { errors[$"items[{goodId}]"] = new JArray("Quantity must be positive"); continue; }
            var id = (long)good["id"]!;
            var price = Assortment.Price(s, id, marketId);
            var nds = (decimal?)good["trade"]?["ndsValue"] ?? 0;
            lines.Add(new JObject
            {
                ["id"] = s.NextId("documentLines"), ["quantity"] = quantity, ["rest"] = Assortment.Rest(s, id, marketId),
                ["price"] = price, ["priceNds"] = price, ["lineTotal"] = price * quantity, ["lineTotalNds"] = price * quantity,
                ["priceNew"] = price, ["lineTotalNew"] = price * quantity, // the names an invoice's lines are read by
                ["discount"] = 0, ["discountAmount"] = 0, ["discountMax"] = 0, ["reserve"] = 0,
                ["good"] = Assortment.GoodDto(good), ["ndsTypeId"] = good["trade"]?["ndsTypeId"], ["ndsValue"] = nds,
                ["isForRequest"] = good["trade"]?["isForRequest"] ?? false,
            });
        }
        if (errors.Count > 0) return Api.Error(400, "BAD_REQUEST_ERROR", "Some goods are invalid", errors);
        doc["items"] = lines;
        var amount = lines.Sum(l => (decimal)l["lineTotalNds"]!);
        var ndsAmount = lines.Sum(l => (decimal)l["lineTotalNds"]! * (decimal)l["ndsValue"]! / (1 + (decimal)l["ndsValue"]!));
        doc["amount"] = amount;
        doc["amountNds"] = amount;
        doc["paid"] = amount;
        doc["vat"] = Math.Round(ndsAmount, 2);
        return null;
    }

    /// <summary>Why a document can't be rolled (rests short at its market), or null.</summary>
    static string? CannotRoll(Store s, JObject doc)
    {
        var type = (int)doc["type"]!;
        if (type == PriceLabel) return null;
        var marketId = (long)doc["marketId"]!;
        var shortages = new List<string>();
        foreach (var line in doc["items"]!.OfType<JObject>())
        {
            var good = (JObject)line["good"]!;
            if ((bool?)good["doNotControlRests"] == true) continue;
            var id = (long)good["id"]!;
            var free = Assortment.Rest(s, id, marketId) - Assortment.Reserves(s, id, marketId)
                .Where(r => r.Doc != doc).Sum(r => (decimal)r.Item["quantity"]!);
            if ((decimal)line["quantity"]! > free) shortages.Add($"{good["vendorCode"]} {good["name"]}: {free} available");
        }
        return shortages.Count == 0 ? null : "Not enough goods: " + string.Join("; ", shortages);
    }

    static void Roll(Store s, JObject doc)
    {
        var reason = CannotRoll(s, doc);
        SetState(doc, reason == null, false);
        doc["infoMessage"] = reason;
    }

    static JObject NewDocument(Store s, JObject me, int type, long marketId, DateTimeOffset? created = null)
    {
        var market = s.Market(marketId)!;
        var number = s.A("documents").OfType<JObject>().Where(d => (int)d["type"]! == type).Select(d => (long?)d["number"] ?? 0).DefaultIfEmpty(0).Max() + 1;
        var id = s.NextId("documents");
        var now = created ?? DateTimeOffset.Now;
        return new JObject
        {
            ["id"] = id, ["type"] = type, ["number"] = number, ["name"] = $"{Titles[type]} {market["prefix"]}-{number} від {now:dd.MM.yyyy}",
            ["basis"] = null, ["dateOfCreation"] = now, ["documentYear"] = now.Year, ["barcode128"] = $"{type}{id:D8}",
            ["marketId"] = marketId, ["marketName"] = market["name"], ["companyId"] = market["companyId"],
            ["departmentId"] = marketId, ["departmentName"] = market["name"], ["departmentFullname"] = market["fullName"],
            ["authorId"] = me["id"], ["authorName"] = $"{me["surname"]} {me["name"]}",
            ["documentState"] = new JObject { ["paid"] = 0, ["shipped"] = 0, ["isRolled"] = false, ["isDeleted"] = false, ["isVpl"] = false, ["compositeStatus"] = Created },
            ["documentLock"] = new JObject { ["documentId"] = id, ["status"] = 0 },
            ["statusId"] = 0, ["items"] = new JArray(), ["documentCustomer"] = new JObject { ["phone"] = null, ["fullName"] = null },
        };
    }

    /// <summary>Customer, agent and order fields of a sale/order/invoice from its create or update request.</summary>
    static IResult? FillHeader(Store s, JObject doc, JObject req)
    {
        var phone = Api.Str(req, "customerPhone");
        if (!string.IsNullOrEmpty(phone) || Api.Str(req, "customerName") != null)
            doc["documentCustomer"] = new JObject { ["phone"] = phone, ["fullName"] = Api.Str(req, "customerName") };
        if ((int)doc["type"]! == Order)
        {
            doc["expected"] = Api.Get(req, "expected")?.DeepClone();
            doc["isExpectedSet"] = Api.Get(req, "expected") is { Type: not JTokenType.Null };
            doc["paidPercent"] = Api.Get(req, "paidPercent") ?? 100;
            doc["phone"] = phone;
            doc["client"] = Api.Str(req, "customerName");
            if ((long?)Api.Get(req, "storeId") is { } storeId)
            {
                var store = s.Find("stores", storeId);
                if (store == null) return Api.Error(400, "BAD_REQUEST_ERROR", $"Store {storeId} was not found");
                doc["storeId"] = storeId;
                doc["storeName"] = store["name"];
            }
        }
        if ((int)doc["type"]! == Invoice)
        {
            var agentId = (long?)Api.Get(req, "agentId") ?? 0; // the agent's potamusAgentId, as the app's agents and invoices carry it
            var agent = s.A("agents").OfType<JObject>().FirstOrDefault(a => (long?)a["potamusAgentId"] == agentId);
            if (agent == null) return Api.Error(400, "BAD_REQUEST_ERROR", $"Agent {agentId} was not found", new JObject { ["agentId"] = new JArray("Agent was not found") });
            doc["agent"] = new JObject { ["potamusAgentId"] = agent["potamusAgentId"], ["title"] = agent["title"], ["inn"] = agent["inn"], ["edrpou"] = agent["edrpou"], ["phones"] = agent["phones"]?.DeepClone() };
            doc["agentId"] = agentId;
            doc["agentName"] = agent["title"];
        }
        return null;
    }

    static IEnumerable<JObject> Docs(Store s) => s.A("documents").OfType<JObject>();

    /// <summary>Turns the seed's short documents (type, market, author, date, goods, customer, agent, state) into full ones.</summary>
    public static void Seed(Store s)
    {
        var seeds = s.A("documents").OfType<JObject>().Where(d => d["items"]?.First?["good"] == null).ToList();
        foreach (var seed in seeds)
        {
            seed.Remove();
            var type = (int)seed["type"]!;
            var doc = NewDocument(s, s.Employee((long)seed["authorId"]!), type, (long)seed["marketId"]!, (DateTimeOffset?)seed["dateOfCreation"]);
            FillHeader(s, doc, seed);
            FillItems(s, doc, (JArray)seed["items"]!);
            if (type == PriceLabel && s.Find("priceLabelFormats", (long?)seed["pricelabelTypeId"] ?? 0) is { } f)
            {
                doc["pricelabelTypeId"] = f["id"]; doc["pricelabelFormatId"] = f["id"]; doc["pricelabelType"] = f.DeepClone();
                doc["cnt"] = doc["items"]!.Sum(l => (decimal)l["quantity"]!);
            }
            s.A("documents").Add(doc);
            var state = (string?)seed["state"] ?? "Rolled";
            SetState(doc, state == "Rolled" && (type == PriceLabel || CannotRoll(s, doc) == null), state == "Deleted");
        }
    }

    public static void MapDocuments(this WebApplication app, Store s)
    {
        foreach (var (path, type) in Kinds)
        {
            var kind = type;
            app.MapGet($"/api/documents/{path}/{{id:long}}", (long id) =>
                Docs(s).FirstOrDefault(d => (long)d["id"]! == id && (int)d["type"]! == kind) is { } d
                    ? Api.Json(d) : Api.Error(404, "NOT_FOUND_ERROR", $"Document {id} was not found"));

            app.MapPut($"/api/documents/{path}/manage/status", async (HttpContext c) =>
            {
                var body = await Api.Body(c);
                var id = (long?)Api.Get(body, "documentId") ?? 0;
                var doc = Docs(s).FirstOrDefault(d => (long)d["id"]! == id && (int)d["type"]! == kind);
                if (doc == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Document {id} was not found");
                var action = EnumValue(Api.Get(body, "action"), Actions);
                var st = State(doc);
                bool rolled = (bool)st["isRolled"]!, deleted = (bool)st["isDeleted"]!;
                switch (action)
                {
                    case 0 when deleted:
                    case 1 when deleted:
                        return Api.Error(400, "DOCUMENT_CHANGE_STATUS_ERROR", "The document is deleted");
                    case 0:
                        if (CannotRoll(s, doc) is { } reason) return Api.Error(400, "DOCUMENT_CHANGE_STATUS_ERROR", reason);
                        SetState(doc, true, false);
                        doc["infoMessage"] = null;
                        break;
                    case 1: SetState(doc, false, false); break;
                    case 2 when rolled: return Api.Error(400, "DOCUMENT_CHANGE_STATUS_ERROR", "A rolled document can't be deleted; unroll it first");
                    case 2: SetState(doc, false, true); break;
                    case 3: SetState(doc, false, false); break;
                    default: return Api.Error(400, "BAD_REQUEST_ERROR", "Unknown action", new JObject { ["action"] = new JArray("Roll, Unroll, Delete or Recover") });
                }
                return Api.Json(doc);
            });

            if (type == PriceLabel) continue;

            app.MapPost($"/api/documents/{path}/create", async (HttpContext c) =>
            {
                var req = Api.Get(await Api.Body(c), "document") as JObject;
                if (req == null) return Api.Error(400, "BAD_REQUEST_ERROR", "document is required");
                if (Api.MarketId(c) is not { } marketId) return Api.Error(400, "PROFILE_MARKET_NOT_SET", "The employee's market is not set");
                var doc = NewDocument(s, Api.Me(c), kind, marketId);
                if (FillHeader(s, doc, req) is { } e1) return e1;
                if (FillItems(s, doc, Api.Get(req, "items") as JArray) is { } e2) return e2;
                Roll(s, doc);
                s.A("documents").Add(doc);
                return Api.Json(doc);
            });

            app.MapPut($"/api/documents/{path}/update", async (HttpContext c) =>
            {
                var req = Api.Get(await Api.Body(c), "document") as JObject;
                var id = (long?)(Api.Get(req, "saleId") ?? Api.Get(req, "orderId") ?? Api.Get(req, "invoiceId")) ?? 0;
                var doc = Docs(s).FirstOrDefault(d => (long)d["id"]! == id && (int)d["type"]! == kind);
                if (doc == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Document {id} was not found");
                if ((bool)State(doc)["isDeleted"]!) return Api.Error(409, "DOCUMENT_CHANGE_CONFLICT_ERROR", "The document is deleted");
                var copy = (JObject)doc.DeepClone();
                SetState(copy, false, false);
                if (FillHeader(s, copy, req!) is { } e1) return e1;
                if (FillItems(s, copy, Api.Get(req, "items") as JArray) is { } e2) return e2;
                var wasRolled = (bool)State(doc)["isRolled"]!;
                doc.Replace(copy);
                if (wasRolled) Roll(s, copy);
                copy["dateOfModification"] = DateTimeOffset.Now;
                return Api.Json(copy);
            });

            app.MapPost($"/api/documents/{path}/share/send", async (HttpContext c) =>
            {
                var body = await Api.Body(c);
                var id = (long?)Api.Get(body, "documentId") ?? 0;
                var phone = Store.Digits(Api.Str(body, "phone"));
                var doc = Docs(s).FirstOrDefault(d => (long)d["id"]! == id && (int)d["type"]! == kind);
                if (doc == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Document {id} was not found");
                if (phone.Length < 10) return Api.Error(400, "BAD_REQUEST_ERROR", "Phone is invalid", new JObject { ["phone"] = new JArray("Phone is invalid") });
                s.A("sentLinks").Add(new JObject { ["documentId"] = id, ["phone"] = phone, ["sent"] = DateTimeOffset.UtcNow });
                Console.WriteLine($"SMS to +{phone}: {doc["name"]} https://{(string?)s.Settings["deepLinkHost"] ?? "assistant.example"}/{path}/details?id={id}");
                return Results.Ok();
            });
        }

        app.MapPost("/api/documents/pricelabels/create", async (HttpContext c) =>
        {
            var req = Api.Get(await Api.Body(c), "document") as JObject;
            if (Api.MarketId(c) is not { } marketId) return Api.Error(400, "PROFILE_MARKET_NOT_SET", "The employee's market is not set");
            var formatId = (long?)Api.Get(req, "pricelabelTypeId") ?? 0;
            var format = s.Find("priceLabelFormats", formatId);
            if (format == null) return Api.Error(400, "BAD_REQUEST_ERROR", $"Price-label format {formatId} was not found");
            var doc = NewDocument(s, Api.Me(c), PriceLabel, marketId);
            if (FillItems(s, doc, Api.Get(req, "items") as JArray) is { } error) return error;
            foreach (var line in doc["items"]!.OfType<JObject>())
            {
                var good = (JObject)line["good"]!;
                line["goodId"] = good["id"]; line["goodName"] = good["name"]; line["articul"] = good["vendorCode"]; line["barcode"] = good["barCode"];
                line["packId"] = good["packId"]; line["packName"] = good["pack"]?["name"]; line["sellPriceNds"] = line["priceNds"];
                line["marketId"] = marketId; line["pricelabelId"] = doc["id"];
            }
            doc["pricelabelTypeId"] = formatId;
            doc["pricelabelFormatId"] = formatId;
            doc["pricelabelType"] = format.DeepClone();
            doc["cnt"] = doc["items"]!.Sum(l => (decimal)l["quantity"]!);
            SetState(doc, false, false);
            State(doc)["compositeStatus"] = Printed; // sent to print; the app knows price labels as Created, Printed or Deleted
            s.A("documents").Add(doc);
            return Api.Json(doc);
        });

        app.MapPost("/api/documents/catalog/filter", async (HttpContext c) =>
        {
            var f = await Api.Body(c);
            var me = (long)Api.Me(c)["id"]!;
            var types = (Api.Get(f, "types") as JArray)?.Select(t => (int)t).ToList();
            var states = (Api.Get(f, "statuses") as JArray)?.Select(t => (int)t).ToList();
            var author = EnumValue(Api.Get(f, "authorType"), new[] { "All", "My", "NotMy" }) ?? 0;
            var from = (DateTimeOffset?)Api.Get(f, "dateFrom");
            var to = (DateTimeOffset?)Api.Get(f, "dateTo");
            var amountFrom = (decimal?)Api.Get(f, "amountFrom") ?? 0;
            var amountTo = (decimal?)Api.Get(f, "amountTo") ?? 0;
            var q = Docs(s).Where(d => (long?)d["marketId"] == Api.MarketId(c));
            if (types is { Count: > 0 }) q = q.Where(d => types.Contains((int)d["type"]!));
            else q = q.Where(d => (int)d["type"]! is Sale or Order or Invoice);
            if (states is { Count: > 0 }) q = q.Where(d => states.Contains((int)State(d)["compositeStatus"]!));
            if (author == 1) q = q.Where(d => (long?)d["authorId"] == me);
            if (author == 2) q = q.Where(d => (long?)d["authorId"] != me);
            if (from != null) q = q.Where(d => (DateTimeOffset)d["dateOfCreation"]! >= from.Value.Date);
            if (to != null) q = q.Where(d => (DateTimeOffset)d["dateOfCreation"]! < to.Value.Date.AddDays(1));
            if (amountFrom > 0) q = q.Where(d => (decimal)d["amountNds"]! >= amountFrom);
            if (amountTo > 0) q = q.Where(d => (decimal)d["amountNds"]! <= amountTo);
            var sort = Api.Get(f, "sort") as JObject;
            var field = EnumValue(Api.Get(sort, "field"), new[] { "None", "DateOfCreation", "AmountNds" })
                        ?? EnumValue(Api.Get(sort, "field"), new[] { "None", "Created", "Amount" }) ?? 1;
            var desc = (EnumValue(Api.Get(sort, "order"), new[] { "ASC", "DESC" }) ?? 1) == 1;
            Func<JObject, object> key = field == 2 ? d => (decimal)d["amountNds"]! : d => (DateTimeOffset)d["dateOfCreation"]!;
            q = desc ? q.OrderByDescending(key) : q.OrderBy(key);
            // The app (SalesManager, PriceLabelsManager) counts pages from 1 here.
            return Api.Json(Store.Page(q.Select(Item), Api.QInt(c, "Page", 1) - 1, Api.QInt(c, "Limit", 20)));
        });

        app.MapPost("/api/documents/catalog/search", async (HttpContext c) =>
        {
            var q = await Api.Body(c);
            var type = (int?)Api.Get(q, "type") ?? 0;
            var year = (int?)Api.Get(q, "year") ?? 0;
            var barcode = Api.Str(q, "barcode");
            var number = Api.Str(q, "number");
            var doc = Docs(s).FirstOrDefault(d =>
                !string.IsNullOrEmpty(barcode) ? (string?)d["barcode128"] == barcode
                : (type == 0 || (int)d["type"]! == type) && (year == 0 || (int?)d["documentYear"] == year) && long.TryParse(number, out var n) && (long)d["number"]! == n);
            return doc == null ? Api.Error(404, "NOT_FOUND_ERROR", "The document was not found") : Api.Json(Item(doc));
        });

        app.MapGet("/api/documents/catalog/delivery-docs", (HttpContext c) =>
        {
            var phone = Store.Digits(c.Request.Query["phone"]);
            long.TryParse(c.Request.Query["agentid"], out var agentId);
            var docs = Docs(s).Where(d => (int)d["type"]! is Sale or Order or Invoice && (bool)State(d)["isRolled"]! &&
                (phone.Length > 0 ? Store.Digits((string?)d["documentCustomer"]?["phone"]) == phone : (long?)d["agentId"] == agentId));
            return Api.Json(new JArray(docs.Select(d => new JObject
            {
                ["id"] = d["id"], ["name"] = d["name"], ["docTypeId"] = d["type"], ["statusId"] = d["statusId"], ["created"] = d["dateOfCreation"],
                ["amount"] = d["amount"], ["amountNds"] = d["amountNds"], ["paid"] = d["paid"], ["toPay"] = 0, ["depCode"] = d["departmentName"],
                ["agentName"] = d["agentName"] ?? d["documentCustomer"]?["fullName"],
                ["isDispatched"] = Docs(s).Where(t => (int)t["type"]! == Transport.Type && (bool?)t["documentState"]?["isDeleted"] != true)
                    .SelectMany(t => t["saleDocuments"] ?? new JArray()).Any(x => (long)x["id"]! == (long)d["id"]!),
                ["weightGross"] = d["items"]!.Sum(l => ((decimal?)l["good"]?["weight"] ?? 1) * (decimal)l["quantity"]!),
                ["fillStatus"] = 0, ["documentState"] = d["documentState"]!.DeepClone(),
            })));
        });

        app.MapGet("/api/documents/agents/search", (HttpContext c) =>
        {
            var text = c.Request.Query["Search"].ToString();
            var agents = s.A("agents").OfType<JObject>().Where(a => text.Length == 0 ||
                ((string?)a["title"])?.Contains(text, StringComparison.OrdinalIgnoreCase) == true ||
                (string?)a["edrpou"] == text || (string?)a["inn"] == text ||
                (a["phones"] as JArray)?.Any(p => Store.Digits((string?)p).Contains(Store.Digits(text)) && Store.Digits(text).Length > 0) == true);
            // The app (AgentsManager) counts pages from 1 here.
            return Api.Json(Store.Page(agents.OrderBy(a => (string?)a["title"]), Api.QInt(c, "Page", 1) - 1, Api.QInt(c, "Limit", 20)));
        });

        app.MapGet("/api/documents/orders/structure/stores/markets/{marketId:long}", (long marketId) =>
            Api.Json(new JArray(s.A("stores").OfType<JObject>().Where(x => (long)x["marketId"]! == marketId || (long?)x["linkedMarketId"] == marketId))));

        app.MapGet("/api/v1/customers/phone/{phone}", (string phone) =>
            s.A("customers").OfType<JObject>().FirstOrDefault(x => Store.Digits((string?)x["phoneNumber"]) == Store.Digits(phone)) is { } x
                ? Api.Json(CustomerBio(x)) : Api.Error(400, "BAD_REQUEST_ERROR", $"Customer with phone {phone} was not found"));

        app.MapGet("/api/v1/customers/benefit-card/{number}", (string number) =>
            s.A("customers").OfType<JObject>().FirstOrDefault(x => (string?)x["bonusCardNumber"] == number || (string?)x["bonusCardBarcode"] == number) is { } x
                ? Api.Json(CustomerBio(x)) : Api.Error(404, "NOT_FOUND_ERROR", $"Card {number} was not found"));
    }
}
