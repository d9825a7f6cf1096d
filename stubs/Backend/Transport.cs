// Stand-in for the company's REST API (the Assistant app's backend): transport (service, type 12001) documents.
// The edit metadata (seed "serviceMetadata") names the parameters the app sends; pre-cost prices the delivery
// from the weight of the chosen sale documents, the delivery type, the lifting and the payment type's discount;
// creating/updating stores the parameters, goods and WDCs in a document of the state's "documents" list, and its
// quick actions (roll, unroll, delete, restore) point back at this server.
using Newtonsoft.Json.Linq;

namespace Backend;

public static class Transport
{
    public const int Type = 12001;
    const int Created = 10000, Deleted = 10001, Rolled = 11000;

    static IEnumerable<JObject> Docs(Store s) => s.A("documents").OfType<JObject>().Where(d => (int)d["type"]! == Type);

    static string? P(JObject d, string name) => d["parameters"]?[name] is { Type: not JTokenType.Null } t ? t.ToString() : null;

    static JObject? MetaValue(Store s, string property, string? id) =>
        s.Db.SelectTokens("serviceMetadata[*].sections[*].properties[*]").OfType<JObject>().FirstOrDefault(p => (string?)p["name"] == property)?["values"]?
            .OfType<JObject>().FirstOrDefault(v => v["id"]!.ToString() == id);

    static IEnumerable<JObject> RequiredProperties(Store s, string scope, bool lifting) =>
        s.Db.SelectTokens("serviceMetadata[*].sections[*]").OfType<JObject>()
            .Where(sec => (bool?)sec["expandable"] != true || (lifting && (string?)sec["name"] == "lifting"))
            .SelectMany(sec => sec["properties"]!.OfType<JObject>())
            .Where(p => (bool?)p["required"] == true && ((string?)p["scope"] ?? "Calc").Split(',').Contains(scope));

    static IResult? Validate(Store s, JObject parameters, string scope)
    {
        var lifting = parameters["DeliveryKind"]?.ToString() == "1";
        var errors = new JObject();
        foreach (var p in RequiredProperties(s, scope, lifting))
        {
            var name = (string)p["name"]!;
            if (parameters.Properties().FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)) is not { } v || string.IsNullOrWhiteSpace(v.Value.ToString()))
                errors[name] = new JArray($"«{p["label"]}» is required");
        }
        return errors.Count > 0 ? Api.Error(400, "BAD_REQUEST_ERROR", "Required parameters are missing", errors) : null;
    }

    static List<JObject> SaleDocs(Store s, IEnumerable<long> ids) =>
        ids.Select(id => s.A("documents").OfType<JObject>().FirstOrDefault(d => (long)d["id"]! == id && (int)d["type"]! is Documents.Sale or Documents.Order or Documents.Invoice))
            .OfType<JObject>().ToList();

    static decimal Weight(JObject doc) => doc["items"]!.Sum(l => ((decimal?)l["good"]?["weight"] ?? 1) * (decimal)l["quantity"]!);

    /// <summary>Delivery (and lifting) services priced for the given documents and parameters (DeliveryCostDto[]).</summary>
    static JArray PreCost(Store s, JObject parameters, List<JObject> docs)
    {
        var tariff = (JObject)s.Db["serviceTariffs"]!;
        var weight = docs.Sum(Weight);
        var type = MetaValue(s, "DeliveryTypeId", P(new JObject { ["parameters"] = parameters }, "DeliveryTypeId"));
        var discount = (decimal?)MetaValue(s, "servicePaymentTypeId", parameters["servicePaymentTypeId"]?.ToString())?["discountPercentage"] ?? 0;
        var lines = new JArray();
        void Add(string goodKey, decimal cost)
        {
            var good = s.Find("products", (long)tariff[goodKey]!)!;
            cost = Math.Round(cost, 2);
            var off = Math.Round(cost * discount / 100, 2);
            lines.Add(new JObject
            {
                ["goodId"] = good["id"], ["articul"] = good["vendorCode"], ["goodName"] = good["name"], ["barcode"] = good["barCode"],
                ["cost"] = cost, ["discount"] = off, ["toPay"] = cost - off,
            });
        }
        Add("deliveryGoodId", (decimal)tariff["deliveryBase"]! + (decimal)tariff["deliveryPerKg"]! * weight + ((decimal?)type?["extra"] ?? 0));
        if (parameters["DeliveryKind"]?.ToString() == "1")
        {
            int.TryParse(parameters["Floor"]?.ToString(), out var floor);
            var lift = parameters["LiftTypeId"]?.ToString();
            var perFloor = lift == "3" ? (decimal)tariff["liftingPerFloorKgNoLift"]! : (decimal)tariff["liftingPerFloorKg"]!;
            Add("liftingGoodId", Math.Round(perFloor * Math.Max(floor, 1) * weight, 2));
        }
        return lines;
    }

    static JArray Wdc(Store s, IEnumerable<JObject> docs) => new(docs.SelectMany(d => d["items"]!.OfType<JObject>().Select(l =>
    {
        var good = (JObject)l["good"]!;
        var dim = s.Find("products", (long)good["id"]!)?["dimensions"] as JObject ?? new JObject();
        var qty = (decimal)l["quantity"]!;
        var w = (double?)good["weight"] ?? 1;
        return new JObject
        {
            ["serviceGoodDimensionId"] = (long)l["id"]!, ["goodDimensionId"] = good["id"], ["articul"] = good["vendorCode"], ["goodName"] = good["name"],
            ["goodId"] = good["id"], ["quantity"] = qty, ["partPackId"] = good["packId"], ["packName"] = good["pack"]?["name"], ["goodPart"] = 1,
            ["height"] = dim["height"] ?? 0, ["width"] = dim["width"] ?? 0, ["length"] = dim["length"] ?? 0,
            ["weightNetKg"] = w * 0.95, ["weightGrossKg"] = w, ["volume"] = dim["volume"] ?? 0, ["repackingFactor"] = 1, ["stackingFactor"] = 1,
            ["isManual"] = dim.Count == 0, ["sellPackName"] = good["pack"]?["name"],
        };
    })));

    /// <summary>
    /// The market's delivery days and hours per delivery type (DeliveryTypeIntervalsDto[]): the seed's "deliveryIntervals"
    /// says how many days from tomorrow, the hours and the step between the times offered.
    /// </summary>
    static JArray Intervals(Store s)
    {
        var plan = (JObject)s.Db["deliveryIntervals"]!;
        var types = s.Db.SelectTokens("serviceMetadata[*].sections[*].properties[?(@.name == 'DeliveryTypeId')].values[*].id");
        return new JArray(types.Select(id => new JObject
        {
            ["deliveryTypeId"] = id,
            ["deliveryIntervals"] = new JArray(Enumerable.Range(1, (int)plan["days"]!).Select(i => new JObject
            {
                ["date"] = DateTime.Today.AddDays(i).ToString("yyyy-MM-dd"), ["deliveryTimeFrom"] = plan["timeFrom"],
                ["deliveryTimeTo"] = plan["timeTo"], ["timeStep"] = plan["timeStep"],
            })),
        }));
    }

    static JObject State(JObject d) => (JObject)d["documentState"]!;

    static JArray QuickActions(JObject d)
    {
        var st = State(d);
        bool rolled = (bool)st["isRolled"]!, deleted = (bool)st["isDeleted"]!;
        JObject Action(string id, bool can, string? action) => new()
        {
            ["id"] = id, ["canExecute"] = can,
            ["request"] = action == null ? null : new JObject
            {
                ["uri"] = $"/api/v1/documents/services/{d["id"]}/status", ["method"] = "PUT",
                ["fields"] = new JArray(new JObject { ["name"] = "action", ["value"] = action }),
            },
        };
        return new JArray(
            Action("PreviewDocument", true, null),
            Action("SendDocumentLink", !deleted, null),
            Action("EditDocument", !deleted, null),
            Action("RollDocument", !rolled && !deleted, "Roll"),
            Action("UnrollDocument", rolled, "Unroll"),
            Action("MarkDocumentAsDeleted", !rolled && !deleted, "Delete"),
            Action("RestoreMarkAsDeletedDocument", deleted, "Recover"));
    }

    static JObject Item(JObject d) => new()
    {
        ["id"] = d["id"], ["name"] = d["name"], ["number"] = d["number"], ["basis"] = null, ["amount"] = d["amount"], ["amountNds"] = d["amountNds"],
        ["departmentId"] = d["marketId"], ["departmentName"] = d["marketName"], ["authorId"] = d["authorId"], ["authorName"] = d["authorName"],
        ["agentName"] = P(d, "CustomerSurname") + " " + P(d, "CustomerName"), ["dateOfCreation"] = d["dateOfCreation"], ["type"] = Type,
        ["documentCustomer"] = new JObject { ["phone"] = P(d, "CustomerPhoneNumberFirst"), ["fullName"] = $"{P(d, "CustomerSurname")} {P(d, "CustomerName")}".Trim() },
        ["documentState"] = d["documentState"]!.DeepClone(),
    };

    static JObject Person(JObject d, string who) => new()
    {
        ["Name"] = P(d, who + "Name"), ["surname"] = P(d, who + "Surname"), ["patronymic"] = P(d, who + "Patronymic"),
        ["PhoneNumberFirst"] = P(d, who + "PhoneNumberFirst"), ["PhoneNumberSecond"] = P(d, who + "PhoneNumberSecond"),
    };

    /// <summary>ServicesDocumentDto of a stored transport document.</summary>
    static JObject Details(Store s, JObject d)
    {
        var match = P(d, "customerAndReceiverDataMatch") is "True" or "true";
        var goods = (JArray)d["goods"]!;
        var payment = MetaValue(s, "servicePaymentTypeId", P(d, "servicePaymentTypeId"));
        var paymentType = MetaValue(s, "PaymentTypeId", P(d, "PaymentTypeId"));
        var cost = goods.Sum(g => (double?)g["cost"] ?? 0);
        var discount = goods.Sum(g => (double?)g["discount"] ?? 0);
        var agent = s.A("agents").OfType<JObject>().FirstOrDefault(a => a["potamusAgentId"]?.ToString() == P(d, "agentId"));
        return new JObject
        {
            ["docId"] = d["id"], ["barcode128"] = d["barcode128"], ["docName"] = d["name"], ["docCreated"] = d["dateOfCreation"], ["MarketId"] = d["marketId"],
            ["CreatedPersonId"] = d["authorId"], ["CreatedPerson"] = d["authorName"], ["customer"] = Person(d, "Customer"),
            ["Receiver"] = Person(d, match ? "Customer" : "Receiver"), ["customerAndReceiverDataMatch"] = match,
            ["Delivery"] = new JObject
            {
                ["Address"] = new JObject
                {
                    ["SettlementID"] = P(d, "SettlementId"), ["SettlementName"] = P(d, "SettlementName"), ["StreetId"] = P(d, "StreetId"),
                    ["StreetName"] = P(d, "StreetName"), ["Building"] = P(d, "Building"), ["Corps"] = P(d, "Corps"), ["Entrance"] = P(d, "Entrance"),
                    ["IntercomCode"] = P(d, "intercomCode"), ["FeaturesOfTravel"] = P(d, "featuresOfTravel"),
                },
                ["HasDelivery"] = true, ["HasLift"] = P(d, "DeliveryKind") == "1", ["Floor"] = P(d, "Floor"), ["Apartment"] = P(d, "Apartment"),
                ["LiftTypeId"] = long.TryParse(P(d, "LiftTypeId"), out var lift) ? lift : null, ["LiftTypeName"] = MetaValue(s, "LiftTypeId", P(d, "LiftTypeId"))?["name"],
                ["DateAndTypeOfDelivery"] = new JObject
                {
                    ["TypeID"] = long.TryParse(P(d, "DeliveryTypeId"), out var type) ? type : 0, ["TypeName"] = MetaValue(s, "DeliveryTypeId", P(d, "DeliveryTypeId"))?["name"],
                    ["Date"] = DateTimeOffset.TryParse(P(d, "Date"), out var date) ? date : null,
                    ["DeliveryTimeFrom"] = P(d, "deliveryTimeFrom"), ["DeliveryTimeTo"] = P(d, "deliveryTimeTo"),
                    ["isOpenDate"] = P(d, "IsOpenDate") is "True" or "true", ["Comment"] = P(d, "Comment"),
                },
            },
            ["DeliveryDocuments"] = d["deliveryDocuments"]!.DeepClone(),
            // a document made in the store, not for an online order
            ["Online"] = new JObject { ["stateId"] = 0, ["stateName"] = null, ["orderNum"] = null, ["moveToOnlineStoreDate"] = null, ["deliveryToBuyerDate"] = null, ["loadedToOnline"] = false },
            ["Shipment"] = new JObject { ["TransferToWarehouse"] = null, ["DeliveryToTheBuyer"] = P(d, "Date"), ["CurrentStatus"] = (bool)State(d)["isRolled"]! ? "Проведено" : "Створено" },
            ["CostOfServices"] = new JArray(goods.Select((g, i) => { var x = (JObject)g.DeepClone(); x["LineID"] = $"{d["id"]}-{i + 1}"; return x; })),
            ["Payment"] = new JObject
            {
                ["TypeId"] = paymentType?["id"] ?? 0, ["typeName"] = paymentType?["name"], ["paymentDetails"] = P(d, "Payment"), ["cost"] = cost, ["quantity"] = goods.Count,
                ["discount"] = discount, ["toPay"] = cost - discount, ["servicePaymentMethodId"] = 0, ["servicePaymentMethodName"] = null,
                ["isPaid"] = false, ["ServicePaymentTypeId"] = payment?["id"] ?? 0, ["ServicePaymentTypeName"] = payment?["name"],
            },
            ["agent"] = agent?.DeepClone(), ["documentState"] = d["documentState"]!.DeepClone(),
            // made through this (online) API, so the app may edit it while it is not rolled
            ["isOnline"] = true,
        };
    }

    static void SetState(JObject d, bool rolled, bool deleted)
    {
        var st = State(d);
        st["isRolled"] = rolled;
        st["isDeleted"] = deleted;
        st["compositeStatus"] = deleted ? Deleted : rolled ? Rolled : Created;
    }

    public static void Map(WebApplication app, Store s)
    {
        app.MapGet("/api/v1/documents/services/metadata/edit", () =>
        {
            // the section with the delivery date carries the market's delivery intervals
            var metadata = (JArray)s.A("serviceMetadata").DeepClone();
            foreach (var section in metadata.SelectTokens("[*].sections[*]").OfType<JObject>().Where(x => x["properties"]!.Any(p => (string?)p["type"] == "date")))
                section["marketDeliveryTypeIntervals"] = Intervals(s);
            return Api.Json(metadata);
        });

        app.MapGet("/api/v1/documents/services", (HttpContext c) =>
        {
            var q = c.Request.Query;
            var me = (long)Api.Me(c)["id"]!;
            var docs = Docs(s).Where(d => (long?)d["marketId"] == Api.MarketId(c));
            var states = q["Statuses"].Select(int.Parse).ToList();
            if (states.Count > 0) docs = docs.Where(d => states.Contains((int)State(d)["compositeStatus"]!));
            var author = Api.QInt(c, "AuthorType", 0);
            if (author == 1) docs = docs.Where(d => (long?)d["authorId"] == me);
            if (author == 2) docs = docs.Where(d => (long?)d["authorId"] != me);
            if (DateTime.TryParse(q["DateFrom"], System.Globalization.CultureInfo.InvariantCulture, out var from)) docs = docs.Where(d => ((DateTimeOffset)d["dateOfCreation"]!).Date >= from.Date);
            if (DateTime.TryParse(q["DateTo"], System.Globalization.CultureInfo.InvariantCulture, out var to)) docs = docs.Where(d => ((DateTimeOffset)d["dateOfCreation"]!).Date <= to.Date);
            if (decimal.TryParse(q["AmountFrom"], System.Globalization.CultureInfo.InvariantCulture, out var af)) docs = docs.Where(d => (decimal)d["amountNds"]! >= af);
            if (decimal.TryParse(q["AmountTo"], System.Globalization.CultureInfo.InvariantCulture, out var at)) docs = docs.Where(d => (decimal)d["amountNds"]! <= at);
            var order = q["order"].ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Func<JObject, object> key = order.FirstOrDefault() == "AmountNds" ? d => (decimal)d["amountNds"]! : d => (DateTimeOffset)d["dateOfCreation"]!;
            docs = string.Equals(order.ElementAtOrDefault(1), "ASC", StringComparison.OrdinalIgnoreCase) ? docs.OrderBy(key) : docs.OrderByDescending(key);
            // This list counts pages from 1.
            var page = Store.Page(docs.Select(d => new JObject { ["data"] = Item(d), ["quickActions"] = QuickActions(d) }), Api.QInt(c, "Page", 1) - 1, Api.QInt(c, "PageSize", 20));
            return Api.Json(page);
        });

        app.MapGet("/api/v1/documents/services/{id:long}", (long id) =>
            Docs(s).FirstOrDefault(d => (long)d["id"]! == id) is { } d
                ? Api.Json(new JObject { ["data"] = Details(s, d), ["quickActions"] = QuickActions(d) })
                : Api.Error(404, "NOT_FOUND_ERROR", $"Transport document {id} was not found"));

        app.MapPut("/api/v1/documents/services/{id:long}/status", async (HttpContext c, long id) =>
        {
            var body = await Api.Body(c);
            var d = Docs(s).FirstOrDefault(x => (long)x["id"]! == id);
            if (d == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Transport document {id} was not found");
            bool rolled = (bool)State(d)["isRolled"]!, deleted = (bool)State(d)["isDeleted"]!;
            switch (Api.Str(body, "action"))
            {
                case "Roll" when !rolled && !deleted:
                    if (d["wdcs"] is not JArray { Count: > 0 }) return Api.Error(400, "DOCUMENT_CHANGE_STATUS_ERROR", "The document has no WDC of its goods");
                    SetState(d, true, false); break;
                case "Unroll" when rolled: SetState(d, false, false); break;
                case "Delete" when !rolled && !deleted: SetState(d, false, true); break;
                case "Recover" when deleted: SetState(d, false, false); break;
                default: return Api.Error(400, "DOCUMENT_CHANGE_STATUS_ERROR", "The action is not possible in the document's state");
            }
            return Api.Json(new JObject { ["data"] = d["documentState"]!.DeepClone(), ["quickActions"] = QuickActions(d) });
        });

        app.MapPost("/api/v1/documents/services/share/send", async (HttpContext c) =>
        {
            var body = await Api.Body(c);
            var id = (long?)Api.Get(body, "documentId") ?? 0;
            var phone = Store.Digits(Api.Str(body, "phone"));
            var d = Docs(s).FirstOrDefault(x => (long)x["id"]! == id);
            if (d == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Transport document {id} was not found");
            if (phone.Length < 10) return Api.Error(400, "BAD_REQUEST_ERROR", "Phone is invalid", new JObject { ["phone"] = new JArray("Phone is invalid") });
            s.A("sentLinks").Add(new JObject { ["documentId"] = id, ["phone"] = phone, ["sent"] = DateTimeOffset.UtcNow });
            Console.WriteLine($"SMS to +{phone}: {d["name"]} https://{(string?)s.Settings["deepLinkHost"] ?? "assistant.example"}/services/details?id={id}");
            return Results.Ok();
        });

        app.MapGet("/api/v1/documents/services/delivery/pre-cost", (HttpContext c) =>
        {
            var parameters = new JObject();
            // a parameter the app sends twice (servicePaymentTypeId) counts once
            foreach (var (k, v) in c.Request.Query.Where(x => x.Key != "DocIds")) parameters[k] = v.FirstOrDefault();
            if (Validate(s, parameters, "PreCalc") is { } error) return error;
            var docs = SaleDocs(s, c.Request.Query["DocIds"].Select(long.Parse));
            if (docs.Count == 0) return Api.Error(400, "ALL_GOODS_WITHOUT_WDC", "No documents with goods to deliver");
            return Api.Json(PreCost(s, parameters, docs));
        });

        IResult Wdcs(HttpContext c) => Api.Json(Wdc(s, SaleDocs(s, c.Request.Query["DocIds"].Select(long.Parse))));
        app.MapGet("/api/v1/documents/services/nonexists/wdc", Wdcs);
        app.MapGet("/api/v1/documents/services/{id:long}/wdc", (HttpContext c, long id) =>
            Docs(s).FirstOrDefault(d => (long)d["id"]! == id) is { } d && c.Request.Query["DocIds"].Count == 0 ? Api.Json(d["wdcs"]!) : Wdcs(c));

        app.MapGet("/api/v1/documents/services/delivery/address/settlements", (HttpContext c) =>
        {
            var text = c.Request.Query["str"].ToString();
            var polygon = c.Request.Query["polygonSettlementIds"].ToHashSet();
            return Api.Json(new JArray(s.A("settlements").OfType<JObject>()
                .Where(x => ((string?)x["name"])?.Contains(text, StringComparison.OrdinalIgnoreCase) == true && (polygon.Count == 0 || polygon.Contains((string?)x["id"])))
                .Select(x => new JObject { ["id"] = x["id"], ["name"] = x["name"], ["regionId"] = x["regionId"] })));
        });

        app.MapGet("/api/v1/documents/services/delivery/address/streets", (HttpContext c) =>
        {
            var city = c.Request.Query["settlementId"].ToString();
            var text = c.Request.Query["str"].ToString();
            return Api.Json(new JArray(s.A("streets").OfType<JObject>()
                .Where(x => (string?)x["cityId"] == city && ((string?)x["name"])?.Contains(text, StringComparison.OrdinalIgnoreCase) == true)));
        });

        app.MapGet("/api/v1/documents/services/delivery/market/{marketId:long}/intervals", (long marketId) =>
            Api.Json(Intervals(s)));

        app.MapPost("/api/v1/documents/services", async (HttpContext c) =>
        {
            var body = await Api.Body(c);
            if (Api.MarketId(c) is not { } marketId) return Api.Error(400, "PROFILE_MARKET_NOT_SET", "The employee's market is not set");
            var parameters = new JObject(body.Properties().Where(p => p.Name is not ("docs" or "goods" or "wdcs")).Select(p => new JProperty(p.Name, p.Value)));
            if (Validate(s, parameters, "Calc") is { } error) return error;
            var docIds = (Api.Get(body, "docs") as JArray ?? new JArray()).Select(x => (long?)Api.Get((JObject)x, "DocId") ?? 0).ToList();
            var saleDocs = SaleDocs(s, docIds);
            if (saleDocs.Count == 0) return Api.Error(400, "DOCUMENT_WAS_NOT_CREATED_ERROR", "No sale documents were chosen");
            if (saleDocs.Any(x => (bool?)x["documentState"]?["isRolled"] != true))
                return Api.Error(400, "BAD_REQUEST_ERROR", "Only rolled documents can be delivered", new JObject { ["docs"] = new JArray("Only rolled documents can be delivered") });
            var goods = Api.Get(body, "goods") as JArray is { Count: > 0 } g ? g : PreCost(s, parameters, saleDocs);
            var roll = string.Equals(c.Request.Query["rollDocument"], "true", StringComparison.OrdinalIgnoreCase);

            var existingId = (long?)parameters["docId"];
            var doc = existingId is { } eid ? Docs(s).FirstOrDefault(d => (long)d["id"]! == eid) : null;
            if (existingId != null && doc == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Transport document {existingId} was not found");
            if (doc != null && (bool)State(doc)["isDeleted"]!) return Api.Error(409, "DOCUMENT_CHANGE_CONFLICT_ERROR", "The document is deleted");
            if (doc == null)
            {
                var me = Api.Me(c);
                var market = s.Market(marketId)!;
                var id = s.NextId("documents");
                var number = Docs(s).Select(d => (long)d["number"]!).DefaultIfEmpty(0).Max() + 1;
                doc = new JObject
                {
                    ["id"] = id, ["type"] = Type, ["number"] = number, ["name"] = $"Доставка {market["prefix"]}-{number} від {DateTimeOffset.Now:dd.MM.yyyy}",
                    ["barcode128"] = $"{Type}{id:D8}", ["dateOfCreation"] = DateTimeOffset.Now, ["documentYear"] = DateTimeOffset.Now.Year,
                    ["marketId"] = marketId, ["marketName"] = market["name"], ["authorId"] = me["id"], ["authorName"] = $"{me["surname"]} {me["name"]}",
                    ["documentState"] = new JObject { ["paid"] = 0, ["shipped"] = 0, ["isRolled"] = false, ["isDeleted"] = false, ["isVpl"] = false, ["compositeStatus"] = Created },
                };
                s.A("documents").Add(doc);
            }
            parameters.Remove("docId");
            parameters.Remove("docName");
            doc["parameters"] = parameters;
            doc["goods"] = goods.DeepClone();
            // the request carries only the WDCs it changes (those of goods without them); the others stay
            var wdcs = Api.Get(body, "wdcs") as JArray ?? new JArray();
            var sent = wdcs.Select(w => (long?)Api.Get((JObject)w, "serviceGoodDimensionId")).ToHashSet();
            doc["wdcs"] = new JArray((doc["wdcs"] as JArray ?? new JArray()).Where(w => !sent.Contains((long?)Api.Get((JObject)w, "serviceGoodDimensionId")))
                .Concat(wdcs).Select(w => w.DeepClone()));
            doc["saleDocuments"] = new JArray(saleDocs.Select(x => new JObject { ["id"] = x["id"] }));
            doc["deliveryDocuments"] = new JArray(saleDocs.Select((x, i) => new JObject
            {
                ["serviceLineId"] = i + 1, ["docId"] = x["id"], ["docName"] = x["name"], ["weightGross"] = Weight(x), ["amount"] = x["amount"],
                ["amountNds"] = x["amountNds"], ["childInService"] = 1, ["fillStatus"] = ((JArray)doc["wdcs"]!).Count > 0 ? 1 : 0,
                ["isPaid"] = (decimal?)x["paid"] >= (decimal?)x["amountNds"], ["paid"] = x["paid"], ["docTypeId"] = x["type"], ["documentState"] = x["documentState"]!.DeepClone(),
            }));
            var total = goods.Sum(x => (decimal?)x["toPay"] ?? 0);
            doc["amount"] = total;
            doc["amountNds"] = total;
            SetState(doc, roll && ((JArray)doc["wdcs"]!).Count > 0, false);
            return Api.Json(new JObject { ["docId"] = doc["id"], ["barcode128"] = doc["barcode128"] });
        });
    }
}
