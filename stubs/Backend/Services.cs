// Stand-in for the company's REST API (the Assistant app's backend): online orders (categories, filter metadata,
// list with filters/sort/paging, barcode search, details, status changes, goods quantities, colleagues) and the
// CRM client forms (/eapi/assistans/...). Orders live in the state's "onlineOrders" list, client forms in
// "clientForms"; the quick actions offered follow the order's status and the employee's permissions.
using Newtonsoft.Json.Linq;

namespace Backend;

public static class Services
{
    // OnlineOrderDocumentStatus: New, InProgress, Completed, CompletedNotPassed, Deleted.
    const int New = 0, InProgress = 1, Completed = 2, CompletedNotPassed = 3, Deleted = 4;
    // OnlineOrderRequestQuickActions: None, TakeTask, TurnToWork, AssignEmployee, ChangeEmployee, CancelProcessing, Complete, CompleteNotPassed.
    const int TakeTask = 1, TurnToWork = 2, AssignEmployee = 3, ChangeEmployee = 4, CancelProcessing = 5, Complete = 6, CompleteNotPassed = 7;

    // Filter ids of the metadata; the categories pin them (OnlineOrderCategory: New = 0, PartiallyProcessedOrder = 4,
    // FulfilledByRetailStore = 8, RejectedOrder = 12).
    const long StatusesFilter = 1, PaymentFilter = 2, AotFilter = 3, DateFilter = 4, AuthorFilter = 5;
    static readonly (int Category, int[] Statuses)[] Categories = { (0, new[] { New }), (4, new[] { InProgress }), (8, new[] { Completed }), (12, new[] { CompletedNotPassed, Deleted }) };

    static JObject EmployeeDto(Store s, long? id) => id is { } v && s.Find("employees", v) is { } e
        ? new JObject
        {
            ["id"] = e["id"], ["name"] = e["name"], ["surname"] = e["surname"], ["patronymic"] = e["patronymic"], ["barcode"] = e["barcode"],
            ["phoneNumber"] = e["phoneNumber"], ["position"] = e["position"]?.DeepClone(), ["department"] = e["department"]?.DeepClone(),
        }
        : null!;

    static JArray QuickActions(Store s, JObject me, JObject o)
    {
        var p = Api.Permissions(s, me);
        var mine = (long?)o["acceptedEmployeeId"] == (long)me["id"]!;
        var actions = new List<int>();
        switch ((int)o["status"]!)
        {
            case New:
                if (p.Contains("online-order.taketowork")) actions.Add(TakeTask);
                if (p.Contains("online-order.assignemployee")) actions.Add(AssignEmployee);
                break;
            case InProgress:
                if (mine && p.Contains("online-order.complete")) actions.AddRange(new[] { Complete, CompleteNotPassed });
                if (p.Contains("online-order.assignemployee")) actions.Add(ChangeEmployee);
                if ((mine || p.Contains("online-order.assignemployee")) && p.Contains("online-order.cancelprocessing")) actions.Add(CancelProcessing);
                break;
            case CompletedNotPassed:
                if (p.Contains("online-order.turntowork")) actions.Add(TurnToWork);
                break;
        }
        return new JArray(actions);
    }

    /// <summary>OnlineOrderItemDto / OnlineOrderDetailsDto of an order (details add barcode, basis and the goods).</summary>
    static JObject OrderDto(Store s, JObject o, bool details)
    {
        var market = s.Market((long)o["marketId"]!)!;
        var items = (o["items"] as JArray ?? new JArray()).OfType<JObject>().ToList();
        var dto = new JObject
        {
            ["id"] = o["id"], ["selectedSkuCount"] = items.Count(i => (decimal)i["acceptedQuantity"]! > 0), ["skuTotalCount"] = items.Count,
            ["dateOfCreation"] = o["dateOfCreation"],
            ["department"] = new JObject { ["id"] = market["id"], ["code"] = market["code"], ["name"] = market["name"], ["fullName"] = market["fullName"], ["hasMarket"] = true },
            ["docId"] = o["docId"], ["docName"] = o["docName"], ["docDateOfCreation"] = o["docDateOfCreation"], ["deliveryDate"] = o["deliveryDate"],
            ["storeName"] = o["storeName"], ["storeId"] = o["storeId"], ["paymentStatus"] = o["paymentStatus"], ["status"] = o["status"],
            ["statusCvz"] = o["statusCvz"] ?? 0, ["category"] = Categories.FirstOrDefault(c => c.Statuses.Contains((int)o["status"]!)).Category,
            ["isAot"] = o["isAot"], ["description"] = o["description"], ["comments"] = o["comments"], ["dateOfAcception"] = o["dateOfAcception"],
            ["dateOfClosing"] = o["dateOfClosing"], ["acceptedEmployee"] = EmployeeDto(s, (long?)o["acceptedEmployeeId"]),
            ["closedEmployee"] = EmployeeDto(s, (long?)o["closedEmployeeId"]), ["marketId"] = o["marketId"], ["clientNumber"] = o["clientNumber"],
            ["hasComment1C"] = false, ["deliveryType"] = o["deliveryType"], ["deliveryTypeId"] = o["deliveryTypeId"],
            ["outstanded"] = false, ["outstandedTime"] = new JObject { ["current"] = "00:00:00", ["max"] = "02:00:00" },
            ["subDepartments"] = new JArray(), ["subDepartmentIds"] = new JArray(), ["isCvz"] = false, ["outstandedCvz"] = false,
        };
        if (!details) return dto;
        dto["barcode"] = o["barcode"];
        dto["basis"] = o["basis"];
        dto["items"] = new JArray(items.Select(i =>
        {
            var good = s.Find("products", (long)i["goodId"]!)!;
            var x = (JObject)i.DeepClone();
            x.Remove("goodId");
            x["good"] = Assortment.GoodDto(good);
            x["rest"] = Assortment.Rest(s, (long)good["id"]!, (long)o["marketId"]!);
            x["barcodes"] = good["barcodes"]?.DeepClone();
            x["fDepartmentName"] = good["market"]?["departmentName"];
            x["place"] ??= Assortment.Stock(s, (long)good["id"]!, (long)o["marketId"]!)?["place"];
            return x;
        }));
        return dto;
    }

    static JObject Root(Store s, JObject me, JObject o, bool details) =>
        new() { ["data"] = OrderDto(s, o, details), ["quickActions"] = QuickActions(s, me, o) };

    static IEnumerable<JObject> MarketOrders(Store s, HttpContext c) =>
        s.A("onlineOrders").OfType<JObject>().Where(o => (long)o["marketId"]! == Api.MarketId(c));

    static JObject Filters(Store s, long marketId)
    {
        string[] statuses = { "New", "InProgress", "Completed", "CompletedNotPassed", "Deleted" };
        var today = DateTime.Today;
        return new JObject
        {
            ["filters"] = new JArray(
                new JObject
                {
                    ["id"] = StatusesFilter, ["name"] = "Statuses", ["valueType"] = "Enum", ["multiple"] = true, ["isHide"] = false,
                    ["values"] = new JArray(statuses.Select((_, i) => new JObject { ["id"] = i, ["value"] = i, ["isSelected"] = false })),
                },
                new JObject
                {
                    ["id"] = PaymentFilter, ["name"] = "PaymentStatuses", ["valueType"] = "Enum", ["multiple"] = true, ["isHide"] = false,
                    ["values"] = new JArray(Enumerable.Range(0, 2).Select(i => new JObject { ["id"] = i, ["value"] = i, ["isSelected"] = false })),
                },
                new JObject
                {
                    ["id"] = AotFilter, ["name"] = "IsAotOnly", ["valueType"] = "Bool", ["multiple"] = false, ["isHide"] = false,
                    ["value"] = new JObject { ["id"] = 1, ["value"] = true, ["isSelected"] = false },
                },
                new JObject
                {
                    ["id"] = DateFilter, ["name"] = "Date", ["valueType"] = "Date", ["multiple"] = false, ["isHide"] = false,
                    ["settings"] = new JObject
                    {
                        ["min"] = today.AddYears(-1).ToString("s"), ["max"] = today.AddDays(30).ToString("s"), ["interval"] = "1.00:00:00",
                        ["range"] = new JObject
                        {
                            ["from"] = new JObject { ["name"] = "From", ["id"] = 1, ["value"] = today.AddDays(-7).ToString("s"), ["isSelected"] = false },
                            ["to"] = new JObject { ["name"] = "To", ["id"] = 2, ["value"] = today.ToString("s"), ["isSelected"] = false },
                        },
                    },
                },
                new JObject
                {
                    ["id"] = AuthorFilter, ["name"] = "AuthorId", ["valueType"] = "External", ["multiple"] = false, ["isHide"] = false,
                    ["isSearch"] = true, ["valuesUri"] = $"/api/v1/online-orders/documents/request-metadata/employees?marketId={marketId}",
                }),
            ["categories"] = new JArray(Categories.Select(c => new JObject
            {
                ["category"] = c.Category,
                ["pinnedFilters"] = new JArray(new JObject { ["key"] = StatusesFilter, ["values"] = new JArray(c.Statuses) }),
            })),
        };
    }

    static bool Flag(string? v) => string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);

    public static void MapServices(this WebApplication app, Store s)
    {
        app.MapGet("/api/v2/online-orders/documents/categories", (HttpContext c) =>
            Api.Json(new JArray(Categories.Select(cat => new JObject
            {
                ["category"] = cat.Category, ["count"] = MarketOrders(s, c).Count(o => cat.Statuses.Contains((int)o["status"]!)),
            }))));

        app.MapGet("/api/v2/online-orders/documents/categories/filters", (HttpContext c) => Api.Json(Filters(s, Api.MarketId(c) ?? 0)));

        app.MapGet("/api/v1/online-orders/documents", (HttpContext c) =>
        {
            var q = c.Request.Query;
            var orders = MarketOrders(s, c);
            var statuses = q["Statuses"].Select(int.Parse).ToList();
            if (statuses.Count > 0) orders = orders.Where(o => statuses.Contains((int)o["status"]!));
            var payments = q["PaymentStatuses"].Select(int.Parse).ToList();
            if (payments.Count > 0) orders = orders.Where(o => payments.Contains((int)o["paymentStatus"]!));
            if (q["IsAotOnly"].Count > 0) orders = orders.Where(o => (bool)o["isAot"]! == Flag(q["IsAotOnly"]));
            if (DateTime.TryParse(q["DateFrom"], out var from)) orders = orders.Where(o => ((DateTimeOffset)o["dateOfCreation"]!).Date >= from.Date);
            if (DateTime.TryParse(q["DateTo"], out var to)) orders = orders.Where(o => ((DateTimeOffset)o["dateOfCreation"]!).Date <= to.Date);
            if (long.TryParse(q["AuthorId"], out var author)) orders = orders.Where(o => (long?)o["acceptedEmployeeId"] == author);
            var order = q["order"].ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Func<JObject, object> key = order.FirstOrDefault() switch
            {
                "DocId" => o => (long)o["docId"]!,
                "DocDate" => o => (DateTimeOffset)o["docDateOfCreation"]!,
                _ => o => (DateTimeOffset)o["dateOfCreation"]!,
            };
            orders = string.Equals(order.ElementAtOrDefault(1), "Asc", StringComparison.OrdinalIgnoreCase) ? orders.OrderBy(key) : orders.OrderByDescending(key);
            var me = Api.Me(c);
            return Api.Json(Store.Page(orders.Select(o => Root(s, me, o, false)), Api.QInt(c, "Page", 0), Api.QInt(c, "PageSize", 20)));
        });

        app.MapGet("/api/v1/online-orders/documents/barcode/{barcode}", (HttpContext c, string barcode) =>
            s.A("onlineOrders").OfType<JObject>().FirstOrDefault(o => (string?)o["barcode"] == barcode) is { } o
                ? Api.Json(Root(s, Api.Me(c), o, Flag(c.Request.Query["includeDetails"])))
                : Api.Error(404, "NOT_FOUND_ERROR", $"Online order {barcode} was not found"));

        app.MapGet("/api/v1/online-orders/documents/{id:long}", (HttpContext c, long id) =>
            s.Find("onlineOrders", id) is { } o ? Api.Json(Root(s, Api.Me(c), o, true)) : Api.Error(404, "NOT_FOUND_ERROR", $"Online order {id} was not found"));

        app.MapMethods("/api/v1/online-orders/documents/{id:long}", new[] { "PATCH" }, async (HttpContext c, long id) =>
        {
            var body = await Api.Body(c);
            var o = s.Find("onlineOrders", id);
            if (o == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Online order {id} was not found");
            var me = Api.Me(c);
            var status = (int?)Api.Get(body, "status") ?? -1;
            var employeeId = (long?)Api.Get(body, "employeeId") ?? (long)me["id"]!;
            var current = (int)o["status"]!;
            var allowed = QuickActions(s, me, o).Select(t => (int)t).ToHashSet();
            var now = DateTimeOffset.Now;
            IResult Refuse(string why) => Api.Error(400, "DOCUMENT_CHANGE_STATUS_ERROR", why);
            switch (status)
            {
                case InProgress when current == New && (allowed.Contains(TakeTask) && employeeId == (long)me["id"]! || allowed.Contains(AssignEmployee)):
                case InProgress when current == InProgress && allowed.Contains(ChangeEmployee):
                    if (s.Find("employees", employeeId) == null) return Api.Error(400, "BAD_REQUEST_ERROR", $"Employee {employeeId} was not found");
                    o["acceptedEmployeeId"] = employeeId;
                    o["dateOfAcception"] = now;
                    o["closedEmployeeId"] = null;
                    o["dateOfClosing"] = null;
                    break;
                case New when current == InProgress && allowed.Contains(CancelProcessing):
                case New when current == CompletedNotPassed && allowed.Contains(TurnToWork):
                    o["acceptedEmployeeId"] = null;
                    o["dateOfAcception"] = null;
                    o["closedEmployeeId"] = null;
                    o["dateOfClosing"] = null;
                    if ((bool?)Api.Get(body, "clearGoodsSelection") == true)
                        foreach (var i in o["items"]!.OfType<JObject>()) { i["acceptedQuantity"] = 0; i["refusedQuantity"] = 0; }
                    break;
                case Completed when current == InProgress && allowed.Contains(Complete):
                    if (o["items"]!.Any(i => (decimal)i["acceptedQuantity"]! + (decimal)i["refusedQuantity"]! < (decimal)i["quantity"]!))
                        return Refuse("Not all goods are gathered or refused");
                    goto case -2;
                case CompletedNotPassed when current == InProgress && allowed.Contains(CompleteNotPassed):
                    goto case -2;
                case -2:
                    o["closedEmployeeId"] = me["id"];
                    o["dateOfClosing"] = now;
                    break;
                default:
                    return Refuse($"The order can't go from status {current} to {status}");
            }
            o["status"] = status;
            if (Api.Str(body, "comments") is { Length: > 0 } comment) o["comments"] = comment;
            return Api.Json(Root(s, me, o, true));
        });

        app.MapMethods("/api/v1/online-orders/documents/{id:long}/goods/{goodId:long}", new[] { "PATCH" }, async (HttpContext c, long id, long goodId) =>
        {
            var body = await Api.Body(c);
            var o = s.Find("onlineOrders", id);
            var line = o?["items"]?.OfType<JObject>().FirstOrDefault(i => (long)i["goodId"]! == goodId);
            if (o == null || line == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Good {goodId} of online order {id} was not found");
            if ((int)o["status"]! != InProgress) return Api.Error(400, "DOCUMENT_CHANGE_STATUS_ERROR", "The order is not in work");
            var accepted = (decimal?)Api.Get(body, "acceptedQuantity") ?? 0;
            var refused = (decimal?)Api.Get(body, "refusedQuantity") ?? 0;
            if (accepted < 0 || refused < 0 || accepted + refused > (decimal)line["quantity"]!)
                return Api.Error(400, "BAD_REQUEST_ERROR", "Accepted and refused quantities exceed the ordered one");
            var cancelType = (long?)Api.Get(body, "provisionCancelTypeId") ?? 0;
            if (refused > 0 && s.Find("cancelTypes", cancelType) is not { } type) return Api.Error(400, "BAD_REQUEST_ERROR", "A refusal needs a cancel type");
            line["acceptedQuantity"] = accepted;
            line["refusedQuantity"] = refused;
            line["provisionCancelTypeId"] = refused > 0 ? cancelType : 0;
            line["provisionCancelType"] = refused > 0 ? s.Find("cancelTypes", cancelType)!["name"] : null;
            if (Api.Str(body, "comments") != null) line["comments"] = Api.Str(body, "comments");
            return Api.Json(Root(s, Api.Me(c), o, true));
        });

        app.MapGet("/api/v1/online-orders/documents/structure/provision-cancel-types", () => Api.Json(s.A("cancelTypes")));

        app.MapGet("/api/v1/online-orders/documents/request-metadata/assign-employee", (HttpContext c) =>
            Results.Text($"/api/v1/online-orders/documents/request-metadata/employees?marketId={Api.MarketId(c)}&assign=true", "text/plain"));

        app.MapGet("/api/v1/online-orders/documents/request-metadata/employees", (HttpContext c) =>
        {
            long.TryParse(c.Request.Query["marketId"], out var marketId);
            var mates = s.A("employees").OfType<JObject>().Where(e => e["roles"]?[marketId.ToString()] is JArray { Count: > 0 })
                .Select(e => new JObject { ["employee"] = EmployeeDto(s, (long)e["id"]!), ["isAtWork"] = e["isAtWork"] ?? false });
            return Api.Json(Store.Page(mates, Api.QInt(c, "Page", 0), Api.QInt(c, "PageSize", 100)));
        });

        Crm.Map(app, s);
        Transport.Map(app, s);
    }
}

/// <summary>CRM client forms: the answers are CrmRootDto {status, message, data}; errors are CrmErrorDto with status "error".</summary>
public static class Crm
{
    static IResult Ok(JToken? data) => Api.Json(new JObject { ["status"] = "success", ["message"] = new JArray(), ["data"] = data });

    static IResult Fail(string message) => Api.Json(new JObject { ["status"] = "error", ["message"] = new JArray(message), ["data"] = null }, 400);

    static bool May(Store s, HttpContext c, string permission) => Api.Permissions(s, Api.Me(c)).Contains(permission);

    static JObject? FieldDef(Store s, string code) =>
        s.Db.SelectTokens("clientFormFields.fields[*]").OfType<JObject>().FirstOrDefault(f => (string?)f["code"] == code);

    /// <summary>A stored answer as the form shows it: the chosen value object for lists, locations and companies.</summary>
    static JToken? Shown(Store s, JObject def, JToken? v)
    {
        if (v == null || v.Type == JTokenType.Null) return null;
        switch ((string?)def["type"])
        {
            case "Enumeration":
                return def["values"]?.OfType<JObject>().FirstOrDefault(x => (long)x["id"]! == (long)v)?.DeepClone();
            case "Location":
                return s.A("locations").OfType<JObject>().FirstOrDefault(x => (long)x["id"]! == (long)v) is { } l
                    ? new JObject { ["id"] = l["id"], ["label"] = l["label"], ["name"] = l["label"] } : null;
            case "Boolean":
                // the app reads a yes/no answer as "1" or "0"
                return (v.Type == JTokenType.Boolean ? (bool)v : v.ToString() == "1") ? "1" : "0";
            case "Company":
                // the app keeps a company by its EDRPOU, and shows the value's text
                return s.A("agents").OfType<JObject>().FirstOrDefault(x => (string?)x["edrpou"] == v.ToString()) is { } a
                    ? new JObject { ["id"] = v, ["label"] = a["title"], ["name"] = a["title"] } : null;
            default:
                return v.DeepClone();
        }
    }

    public static void Map(WebApplication app, Store s)
    {
        app.MapPost("/eapi/assistans/getClientForm", async (HttpContext c) =>
        {
            var body = await Api.Body(c);
            if (!May(s, c, "buyer-profile.read")) return Fail("Анкету клієнта не знайдено або недостатньо прав");
            var phone = Store.Digits(Api.Str(body, "clientPhone"));
            if (phone.Length < 10) return Fail("Невірний номер телефону");
            var form = s.A("clientForms").OfType<JObject>().FirstOrDefault(f => (string?)f["phone"] == phone);
            var customer = s.A("customers").OfType<JObject>().FirstOrDefault(x => Store.Digits((string?)x["phoneNumber"]) == phone);
            var client = form?["client"] as JObject ?? new JObject();
            var expert = s.Find("employees", (long?)form?["managerId"] ?? 0);
            var canWrite = May(s, c, "buyer-profile.write");
            var answers = form?["fields"] as JObject ?? new JObject();
            return Ok(new JObject
            {
                ["canAdd"] = canWrite && form == null, ["canEdit"] = canWrite && form != null, ["formId"] = form?["id"],
                ["fields"] = new JArray(answers.Properties().Select(p => FieldDef(s, p.Name) is { } def
                    ? new JObject { ["type"] = def["type"], ["code"] = def["code"], ["required"] = def["required"], ["label"] = def["label"], ["value"] = Shown(s, def, p.Value) }
                    : null).Where(x => x != null)),
                ["client"] = new JObject
                {
                    ["NAME"] = client["NAME"] ?? customer?["name"], ["LAST_NAME"] = client["LAST_NAME"] ?? customer?["surname"],
                    ["SECOND_NAME"] = client["SECOND_NAME"] ?? customer?["patronymic"], ["BIRTHDATE"] = client["BIRTHDATE"],
                    ["PHONE_WORK"] = client["PHONE_WORK"] is { Type: not JTokenType.Null } work ? work : phone, ["EMAIL_WORK"] = client["EMAIL_WORK"], ["HAS_CAR"] = client["HAS_CAR"],
                    ["HAS_CHILDREN"] = client["HAS_CHILDREN"], ["GENDER"] = client["GENDER"], ["IS_LP_MEMBER"] = client["IS_LP_MEMBER"],
                    ["LP_TYPE"] = client["LP_TYPE"],
                    ["EXPERT"] = expert == null ? null : new JObject { ["POTAMUS_ID"] = expert["id"], ["NAME"] = $"{expert["surname"]} {expert["name"]}" },
                },
            });
        });

        app.MapPost("/eapi/assistans/getClientFormFields", () => Ok(s.Db["clientFormFields"]?.DeepClone()));

        app.MapPost("/eapi/assistans/getLocations", async (HttpContext c) =>
        {
            var text = Api.Str(await Api.Body(c), "location") ?? "";
            return Ok(new JArray(s.A("locations").OfType<JObject>()
                .Where(l => ((string?)l["label"])?.Contains(text, StringComparison.OrdinalIgnoreCase) == true).Take(20)));
        });

        app.MapPost("/eapi/assistans/getCompany", async (HttpContext c) =>
        {
            var edrpou = Api.Str(await Api.Body(c), "edrpou") ?? "";
            return s.A("agents").OfType<JObject>().FirstOrDefault(a => (string?)a["edrpou"] == edrpou) is { } a
                ? Ok(new JObject { ["Id"] = a["id"], ["Name"] = a["title"], ["Edrpou"] = long.Parse(edrpou) })
                : Fail($"Компанію з ЄДРПОУ {edrpou} не знайдено");
        });

        app.MapPost("/eapi/assistans/editClientForm", async (HttpContext c) =>
        {
            var body = await Api.Body(c);
            if (!May(s, c, "buyer-profile.write")) return Fail("Анкету клієнта не знайдено або недостатньо прав");
            var phone = Store.Digits(Api.Str(body, "clientPhone"));
            var fields = Api.Get(body, "fields") as JObject ?? new JObject();
            var formId = (long?)Api.Get(body, "formId") ?? 0;
            var forms = s.A("clientForms");
            var form = formId > 0 ? s.Find("clientForms", formId) : null;
            if (formId > 0 && form == null) return Fail($"Анкету {formId} не знайдено");
            if (form == null && forms.OfType<JObject>().Any(f => (string?)f["phone"] == phone)) return Fail("Анкета клієнта вже існує");
            var answers = (JObject?)form?["fields"]?.DeepClone() ?? new JObject();
            foreach (var p in fields.Properties())
            {
                var def = FieldDef(s, p.Name);
                if (def == null) return Fail($"Невідоме поле {p.Name}");
                // the app sends -1 for a company field left empty
                if ((string?)def["type"] == "Company" && p.Value.Type != JTokenType.Null && (long)p.Value == -1) p.Value = 0;
                if ((string?)def["type"] is "Enumeration" or "Location" or "Company" && p.Value.Type != JTokenType.Null && (long)p.Value != 0 && Shown(s, def, p.Value) == null)
                    return Fail($"Невірне значення поля «{def["label"]}»");
                answers[p.Name] = p.Value.DeepClone();
            }
            var missing = s.Db.SelectTokens("clientFormFields.fields[*]").OfType<JObject>()
                .Where(d => (bool?)d["required"] == true && (answers[(string)d["code"]!] is null or { Type: JTokenType.Null } || answers[(string)d["code"]!]!.ToString() is "" or "0"))
                .Select(d => $"Поле «{d["label"]}» обовʼязкове").ToList();
            if (missing.Count > 0) return Api.Json(new JObject { ["status"] = "error", ["message"] = new JArray(missing), ["data"] = null }, 400);
            if (form == null)
            {
                form = new JObject { ["id"] = s.NextId("clientForms"), ["phone"] = phone, ["client"] = new JObject() };
                forms.Add(form);
            }
            form["fields"] = answers;
            form["managerId"] = (long?)Api.Get(body, "managerId") ?? Api.Me(c)["id"];
            return Ok(new JObject { ["formId"] = form["id"] });
        });
    }
}
