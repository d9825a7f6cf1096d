// Stand-in for the company's REST API (the Assistant app's backend): assortment endpoints. The scanner finds goods
// (by barcode, vendor code or code), customers (by bonus card) and documents (by their barcode) in the state;
// scan history is kept per employee; stocks are the seeded rests minus rolled sales, reserves are rolled orders
// and invoices; price-label formats per company with each employee's preferred ones.
using Newtonsoft.Json.Linq;

namespace Backend;

public static class Assortment
{
    static readonly string[] Internal = { "barcodes", "trade", "market" };

    public static JObject? FindGood(Store s, string code) =>
        s.A("products").OfType<JObject>().FirstOrDefault(p =>
            string.Equals((string?)p["vendorCode"], code, StringComparison.OrdinalIgnoreCase) ||
            (string?)p["code"] == code || (string?)p["barCode"] == code ||
            (p["barcodes"] as JArray)?.Any(b => (string?)b == code) == true);

    /// <summary>ProductDto: the good without the state's own keys.</summary>
    public static JObject GoodDto(JObject good)
    {
        var dto = (JObject)good.DeepClone();
        foreach (var key in Internal) dto.Remove(key);
        return dto;
    }

    public static JObject? Stock(Store s, long goodId, long? marketId) =>
        s.A("stocks").OfType<JObject>().FirstOrDefault(x => (long)x["goodId"]! == goodId && (long)x["marketId"]! == marketId);

    static IEnumerable<(JObject Doc, JObject Item)> Lines(Store s, long goodId, long marketId, params int[] types) =>
        from d in s.A("documents").OfType<JObject>()
        where types.Contains((int)d["type"]!) && (long?)d["marketId"] == marketId &&
              (bool?)d["documentState"]?["isRolled"] == true && (bool?)d["documentState"]?["isDeleted"] != true
        from i in (d["items"] as JArray ?? new JArray()).OfType<JObject>()
        where (long?)i["good"]?["id"] == goodId
        select (d, i);

    /// <summary>Rest now: seeded rest minus rolled, not deleted sales at the market.</summary>
    public static decimal Rest(Store s, long goodId, long marketId) =>
        ((decimal?)Stock(s, goodId, marketId)?["rest"] ?? 0) - Lines(s, goodId, marketId, 8101).Sum(l => (decimal)l.Item["quantity"]!);

    public static List<(JObject Doc, JObject Item)> Reserves(Store s, long goodId, long marketId) =>
        Lines(s, goodId, marketId, 7001, 5001).ToList();

    public static decimal Price(Store s, long goodId, long? marketId) => (decimal?)Stock(s, goodId, marketId)?["price"] ?? 0;

    /// <summary>ProductPropertiesDto (good, tradeProperties, marketProperties) at a market.</summary>
    public static JObject Properties(Store s, JObject good, long marketId)
    {
        var id = (long)good["id"]!;
        var stock = Stock(s, id, marketId);
        var market = good["market"] as JObject ?? new JObject();
        return new JObject
        {
            ["good"] = GoodDto(good),
            ["tradeProperties"] = good["trade"]?.DeepClone() ?? new JObject(),
            ["marketProperties"] = new JObject
            {
                ["marketId"] = marketId, ["price"] = Price(s, id, marketId), ["rest"] = Rest(s, id, marketId),
                ["reserve"] = Reserves(s, id, marketId).Sum(r => (decimal)r.Item["quantity"]!),
                ["unit"] = market["unit"], ["unitId"] = market["unitId"], ["departmentCode"] = market["departmentCode"],
                ["departmentName"] = market["departmentName"], ["subDepartmentName"] = market["subDepartmentName"],
                ["reference"] = stock?["reference"], ["place"] = stock?["place"], ["producer"] = market["producer"],
                ["bonus"] = stock?["bonus"] ?? 0,
            },
        };
    }

    static IResult? NoMarket(HttpContext c) =>
        Api.MarketId(c) == null ? Api.Error(400, "PROFILE_MARKET_NOT_SET", "The employee's market is not set") : null;

    /// <summary>Writes a scan into the employee's history (overriding an earlier line of the same good when asked).</summary>
    static JObject AddHistory(Store s, JObject me, JObject good, string code, bool overrideHistory, JObject props)
    {
        var history = s.A("scanHistory");
        var now = DateTimeOffset.UtcNow;
        var old = history.OfType<JObject>().FirstOrDefault(h => (long)h["employeeId"]! == (long)me["id"]! && (long)h["goodId"]! == (long)good["id"]!);
        if (old != null && overrideHistory) old.Remove();
        var entry = new JObject
        {
            ["id"] = s.NextId("scanHistory"), ["employeeId"] = me["id"], ["goodId"] = good["id"], ["barCode"] = good["barCode"],
            ["vendorCode"] = good["vendorCode"],
            ["scanRequest"] = new JObject { ["barOrVendorCode"] = code, ["localization"] = 0, ["writeToHistory"] = true, ["overrideHistory"] = overrideHistory },
            ["scanResult"] = props.DeepClone(), ["dateOfCreation"] = now, ["dateOfModification"] = null,
        };
        history.Add(entry);
        return entry;
    }

    static string Link(Store s, string domain, string page, string query) =>
        $"https://{(string?)s.Settings["deepLinkHost"] ?? "assistant.example"}/{domain}/{page}?{query}";

    static readonly Dictionary<int, (string Entity, string Domain)> DocumentLinks = new()
    {
        [8101] = ("Sale", "sales"), [7001] = ("Order", "orders"), [5001] = ("Invoice", "invoices"),
        [10201] = ("PriceLabel", "price.labels"), [12001] = ("Service", "services"),
    };

    // Scanner entity types: by name, or by number in the order Unknown, Good, Customer, then the documents.
    static readonly string[] EntityNames = { "Unknown", "Good", "Customer", "Sale", "Order", "Invoice", "PriceLabel", "Service", "OnlineOrder" };

    public static void MapAssortment(this WebApplication app, Store s)
    {
        app.MapPost("/api/v2/scanner/scan", async (HttpContext c) =>
        {
            var body = await Api.Body(c);
            var code = (Api.Str(body, "barOrVendorCode") ?? "").Trim();
            var marketId = (long?)Api.Get(body, "marketId") ?? Api.MarketId(c);
            var types = (Api.Get(body, "entityTypes") as JArray)?.Select(t => t.Type == JTokenType.Integer ? EntityNames.ElementAtOrDefault((int)t) : (string?)t).ToList();
            bool Wants(string type) => types == null || types.Count == 0 || types.Contains(type, StringComparer.OrdinalIgnoreCase);
            var good = Api.Get(body, "additionalParameters")?["Good"] ?? Api.Get(body, "additionalParameters")?["good"];
            if (code.Length == 0) return Api.Error(400, "BAD_REQUEST_ERROR", "BarOrVendorCode is required");

            if (Wants("Good") && FindGood(s, code) is { } product)
            {
                if (marketId == null) return Api.Error(400, "PROFILE_MARKET_NOT_SET", "The employee's market is not set");
                if ((bool?)product["isAut"] == true && (bool?)good?["AllowAut"] != true && (bool?)good?["allowAut"] != true)
                    return Api.Error(422, "GOOD_LOCK_BY_AUT_ERROR", $"Good {product["vendorCode"]} is locked (AUT)");
                var props = Properties(s, product, marketId.Value);
                long? historyId = null;
                if ((bool?)Api.Get(body, "writeToHistory") == true)
                    historyId = (long)AddHistory(s, Api.Me(c), product, code, true, props)["id"]!;
                return Api.Json(new JObject
                {
                    ["entityType"] = "Good", ["deepLink"] = Link(s, "goods", "details", "vendorCode=" + product["vendorCode"]),
                    ["scanHistoryId"] = historyId, ["goodFromMarket"] = props,
                });
            }
            if (Wants("Customer") && s.A("customers").OfType<JObject>().FirstOrDefault(x =>
                    (string?)x["bonusCardBarcode"] == code || (string?)x["bonusCardNumber"] == code) is { } customer)
            {
                return Api.Json(new JObject
                {
                    ["entityType"] = "Customer", ["deepLink"] = Link(s, "customers", "details", "phone=" + customer["phoneNumber"]),
                    ["customer"] = Documents.CustomerBio(customer),
                });
            }
            var document = s.A("documents").OfType<JObject>().FirstOrDefault(d => (string?)d["barcode128"] == code);
            if (document != null && DocumentLinks.TryGetValue((int)document["type"]!, out var link) && Wants(link.Entity))
                return Api.Json(new JObject { ["entityType"] = link.Entity, ["deepLink"] = Link(s, link.Domain, "details", "id=" + document["id"]) });
            var order = s.A("onlineOrders").OfType<JObject>().FirstOrDefault(o => (string?)o["barcode"] == code);
            if (order != null && Wants("OnlineOrder"))
                return Api.Json(new JObject { ["entityType"] = "OnlineOrder", ["deepLink"] = Link(s, "online.orders", "details", "id=" + order["id"]) });
            return Api.Error(404, "NOT_FOUND_ERROR", $"Nothing was found by code {code}");
        });

        app.MapGet("/api/assortment/goods/scan/{code}", (HttpContext c, string code) =>
        {
            if (NoMarket(c) is { } error) return error;
            var good = FindGood(s, code);
            if (good == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Good {code} was not found");
            if ((bool?)good["isAut"] == true) return Api.Error(423, "GOOD_LOCK_BY_AUT_ERROR", $"Good {code} is locked (AUT)");
            var props = Properties(s, good, Api.MarketId(c)!.Value);
            if (string.Equals(c.Request.Query["writeToHistory"], "true", StringComparison.OrdinalIgnoreCase))
            {
                var entry = AddHistory(s, Api.Me(c), good, code, string.Equals(c.Request.Query["overrideHistory"], "true", StringComparison.OrdinalIgnoreCase), props);
                props["scanHistory"] = new JObject { ["id"] = entry["id"], ["dateOfCreation"] = entry["dateOfCreation"], ["dateOfModification"] = null };
            }
            return Api.Json(props);
        });

        app.MapGet("/api/assortment/goods/scan-history", (HttpContext c) =>
        {
            var me = (long)Api.Me(c)["id"]!;
            var items = s.A("scanHistory").OfType<JObject>().Where(h => (long)h["employeeId"]! == me)
                .OrderByDescending(h => (DateTimeOffset)h["dateOfCreation"]!).ThenByDescending(h => (long)h["id"]!)
                .Select(h =>
                {
                    // Rests and prices as they are now, at the employee's current market.
                    var x = (JObject)h.DeepClone();
                    x.Remove("employeeId");
                    if (Api.MarketId(c) is { } m && s.Find("products", (long)h["goodId"]!) is { } g) x["scanResult"] = Properties(s, g, m);
                    return x;
                });
            // The app (ScanHistoryManager) counts pages from 1 here.
            return Api.Json(Store.Page(items, Api.QInt(c, "Page", 1) - 1, Api.QInt(c, "Limit", 20)));
        });

        app.MapDelete("/api/assortment/goods/scan-history/all", (HttpContext c) =>
        {
            var me = (long)Api.Me(c)["id"]!;
            foreach (var h in s.A("scanHistory").OfType<JObject>().Where(h => (long)h["employeeId"]! == me).ToList()) h.Remove();
            return Results.Ok();
        });

        app.MapDelete("/api/assortment/goods/scan-history/{id:long}", (HttpContext c, long id) =>
        {
            var entry = s.A("scanHistory").OfType<JObject>().FirstOrDefault(h => (long)h["id"]! == id && (long)h["employeeId"]! == (long)Api.Me(c)["id"]!);
            if (entry == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Scan history item {id} was not found");
            entry.Remove();
            return Results.Ok();
        });

        app.MapGet("/api/assortment/goods/{id:long}", (long id) =>
            s.Find("products", id) is { } g ? Api.Json(GoodDto(g)) : Api.Error(404, "NOT_FOUND_ERROR", $"Good {id} was not found"));

        app.MapGet("/api/assortment/goods/{id:long}/barcodes", (long id) =>
            s.Find("products", id) is { } g ? Api.Json(g["barcodes"]?.DeepClone() ?? new JArray(g["barCode"])) : Api.Error(404, "NOT_FOUND_ERROR", $"Good {id} was not found"));

        app.MapGet("/api/assortment/goods/stocks/global/{vendorCode}", (HttpContext c, string vendorCode) =>
        {
            var good = FindGood(s, vendorCode);
            if (good == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Good {vendorCode} was not found");
            var id = (long)good["id"]!;
            var here = s.Market(Api.MarketId(c));
            var rows = s.A("stocks").OfType<JObject>().Where(x => (long)x["goodId"]! == id).Select(x =>
            {
                var marketId = (long)x["marketId"]!;
                var m = s.Market(marketId)!;
                double distance = here?["latitude"]?.Type is JTokenType.Float && m["latitude"]?.Type is JTokenType.Float
                    ? Math.Round(Store.DistanceMeters((double)here["latitude"]!, (double)here["longitude"]!, (double)m["latitude"]!, (double)m["longitude"]!))
                    : 0;
                return new JObject
                {
                    ["prefix"] = m["prefix"], ["rest"] = Rest(s, id, marketId), ["reserve"] = Reserves(s, id, marketId).Sum(r => (decimal)r.Item["quantity"]!),
                    ["defect"] = x["defect"] ?? 0, ["isDistribution"] = m["isDistribution"], ["distance"] = distance,
                    ["marketId"] = marketId, ["marketName"] = m["name"], ["price"] = x["price"],
                };
            }).OrderBy(r => (double)r["distance"]!);
            return Api.Json(new JArray(rows));
        });

        app.MapGet("/api/assortment/goods/remainders", (HttpContext c) =>
        {
            if (NoMarket(c) is { } error) return error;
            var marketId = Api.MarketId(c)!.Value;
            var rows = new JArray();
            foreach (var raw in c.Request.Query["Ids"])
            {
                if (!long.TryParse(raw, out var id) || s.Find("products", id) is not { } g) continue;
                var trade = g["trade"] as JObject ?? new JObject();
                rows.Add(new JObject
                {
                    ["goodId"] = id, ["price"] = Price(s, id, marketId), ["rest"] = Rest(s, id, marketId),
                    ["isForRequest"] = trade["isForRequest"] ?? false, ["ndsTypeId"] = trade["ndsTypeId"] ?? 0, ["ndsValue"] = trade["ndsValue"] ?? 0,
                    ["isERestoration"] = g["isERestoration"] ?? false, ["isImportVtm"] = g["isImportVtm"] ?? false, ["isEkd"] = g["isEkd"] ?? false,
                });
            }
            return Api.Json(rows);
        });

        app.MapGet("/api/assortment/goods/{id:long}/reserve-details", (HttpContext c, long id) =>
        {
            var marketId = long.TryParse(c.Request.Query["marketId"], out var m) ? m : Api.MarketId(c) ?? 0;
            return Api.Json(new JArray(Reserves(s, id, marketId).Select(r => new JObject
            {
                ["id"] = r.Item["id"], ["docId"] = r.Doc["id"], ["docName"] = r.Doc["name"], ["quantity"] = r.Item["quantity"],
                ["created"] = r.Doc["dateOfCreation"],
            })));
        });

        app.MapGet("/api/assortment/pricelabels/company", (HttpContext c) =>
        {
            var companyId = long.TryParse(c.Request.Query["CompanyId"], out var v) ? v : 0;
            var preferred = (Api.Me(c)["preferredPriceLabelFormats"] as JArray)?.Select(t => (long)t).ToHashSet() ?? new HashSet<long>();
            return Api.Json(new JArray(s.A("priceLabelFormats").OfType<JObject>().Where(f => (long)f["companyId"]! == companyId).Select(f =>
            {
                var x = (JObject)f.DeepClone();
                x["isPreferred"] = preferred.Contains((long)f["id"]!);
                return x;
            })));
        });

        app.MapPost("/api/assortment/pricelabels/preffered", async (HttpContext c) =>
        {
            if (await Api.BodyToken(c) is not JArray ids) return Api.Error(400, "BAD_REQUEST_ERROR", "A list of format ids is expected");
            var unknown = ids.Select(t => (long)t).Where(id => s.Find("priceLabelFormats", id) == null).ToList();
            if (unknown.Count > 0) return Api.Error(400, "BAD_REQUEST_ERROR", "Unknown price-label formats: " + string.Join(", ", unknown));
            Api.Me(c)["preferredPriceLabelFormats"] = new JArray(ids.Select(t => (long)t));
            return Results.Ok();
        });
    }
}
