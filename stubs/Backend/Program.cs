// Stand-in for the company's REST API (the Assistant app's backend): an ASP.NET Core minimal-API server on
// 127.0.0.1 (port from --urls). Start-up, sign-in and access endpoints live here: login, token refresh, profile,
// OTP secret, roles per market, markets, push-token registration, notification settings, password change/reset.
// Every other call must carry "Authorization: Bearer <accessToken>" from a login or refresh; otherwise 401.
using Backend;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var seedPath = args.SkipWhile(a => a != "--seed").Skip(1).FirstOrDefault()
               ?? new[] { Path.Combine(AppContext.BaseDirectory, "seed.json"), Path.Combine(Directory.GetCurrentDirectory(), "seed.json") }
                   .First(File.Exists);
var store = new Store(seedPath);
Documents.Seed(store);

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

var anonymous = new[]
{
    "/api/system/users/tokens/auth", "/api/system/users/tokens/auth/refresh",
    "/api/portal/system/common/tokens/auth/password/reset/request", "/api/portal/system/common/tokens/auth/password/reset/confirm",
};
var gate = new SemaphoreSlim(1, 1);

app.Use(async (ctx, next) =>
{
    await gate.WaitAsync();
    try
    {
        var path = ctx.Request.Path.Value ?? "";
        var minVersion = (string?)store.Settings["minMobileVersion"];
        var version = ctx.Request.Headers["Assistant-MobileVersion"].ToString();
        if (!string.IsNullOrEmpty(minVersion) && Version.TryParse(version, out var v) && v < Version.Parse(minVersion))
        {
            await Api.Error(400, "MOBILE_APP_VERSION_OUTDATE", $"Mobile app version {v} is lower than {minVersion}").ExecuteAsync(ctx);
        }
        else if (anonymous.Contains(path, StringComparer.OrdinalIgnoreCase))
        {
            await next();
        }
        else
        {
            var header = ctx.Request.Headers.Authorization.ToString();
            var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..].Trim() : "";
            if (!store.ByAccess.TryGetValue(token, out var session) || session.Expires <= DateTimeOffset.UtcNow)
            {
                await Api.Error(401, "AUTH_ERROR", token.Length == 0 ? "Authorization token is missing" : "Authorization token is invalid or expired").ExecuteAsync(ctx);
            }
            else if (Api.WritePermission(ctx.Request) is { } permission && !Api.Permissions(store, store.Employee(session.EmployeeId)).Contains(permission))
            {
                await Api.Error(403, "ACCESS_DENIED_PERMISSION", $"The employee has no permission {permission} at the current market").ExecuteAsync(ctx);
            }
            else
            {
                ctx.Items["employee"] = store.Employee(session.EmployeeId);
                await next();
            }
        }
    }
    catch (Exception e) when (!ctx.Response.HasStarted)
    {
        // Malformed bodies and values of the wrong type are the caller's fault; anything else is the server's.
        var bad = e is JsonException or FormatException or InvalidCastException or ArgumentException or OverflowException;
        await Api.Error(bad ? 400 : 500, bad ? "BAD_REQUEST_ERROR" : "KERNEL_ERROR", e.Message).ExecuteAsync(ctx);
    }
    finally
    {
        gate.Release();
        Console.WriteLine($"{DateTime.Now:HH:mm:ss} {ctx.Request.Method} {ctx.Request.Path}{ctx.Request.QueryString} -> {ctx.Response.StatusCode}");
    }
});

// ---- Authorization ----
app.MapPost("/api/system/users/tokens/auth", async (HttpContext c) =>
{
    var body = await Api.Body(c);
    var employee = store.EmployeeByPhone(Api.Str(body, "login"));
    if (employee == null || (string?)employee["password"] != Api.Str(body, "password"))
        return Api.Error(400, "AUTH_ERROR", "Invalid login or password");
    return Api.Json(Auth(store.Issue((long)employee["id"]!)));
});

app.MapPut("/api/system/users/tokens/auth/refresh", async (HttpContext c) =>
{
    var body = await Api.Body(c);
    if (!store.ByRefresh.TryGetValue(Api.Str(body, "refreshToken") ?? "", out var old) || old.RefreshExpires <= DateTimeOffset.UtcNow)
        return Api.Error(400, "AUTH_ERROR", "Refresh token is invalid");
    store.Revoke(old);
    return Api.Json(Auth(store.Issue(old.EmployeeId)));
});

JObject Auth(Session s) => new()
{
    ["id"] = s.EmployeeId, ["endpoint"] = "/api", ["accessToken"] = s.AccessToken, ["refreshToken"] = s.RefreshToken,
    ["tokenType"] = "Bearer", ["expiresIn"] = store.TokenLifetime, ["vendor"] = 1, ["description"] = "assistant-mobile",
    ["dateOfUpdate"] = DateTimeOffset.UtcNow,
};

// ---- Profile, OTP, roles ----
JObject Profile(JObject e)
{
    var market = store.Market((long?)e["marketId"]);
    return new JObject
    {
        ["id"] = e["userId"], ["employeeId"] = e["id"], ["marketId"] = e["marketId"], ["market"] = market?.DeepClone(),
        ["employee"] = new JObject
        {
            ["id"] = e["id"], ["name"] = e["name"], ["surname"] = e["surname"], ["patronymic"] = e["patronymic"],
            ["barcode"] = e["barcode"], ["phoneNumber"] = e["phoneNumber"], ["position"] = e["position"]?.DeepClone(),
            ["department"] = e["department"]?.DeepClone(),
        },
    };
}

// The profile with its data (includeData=true) needs the employee's market: without one the API answers
// PROFILE_MARKET_NOT_SET, which the app turns into MarketNotSetException (choose a market, then PUT it here).
app.MapGet("/api/system/profiles/current", (HttpContext c) => Api.MarketId(c) == null
    ? Api.Error(400, "PROFILE_MARKET_NOT_SET", "The employee's market is not set")
    : Api.Json(Profile(Api.Me(c))));

app.MapPut("/api/system/profiles/current", async (HttpContext c) =>
{
    var body = await Api.Body(c);
    var marketId = (long?)Api.Get(body, "marketId");
    var market = store.Market(marketId);
    if (market == null || (bool?)market["isActive"] == false)
        return Api.Error(400, "BAD_REQUEST_ERROR", $"Market {marketId} does not exist or is not active");
    var me = Api.Me(c);
    me["marketId"] = marketId;
    var device = c.Request.Headers["s-device"].ToString();
    if (device.Length > 0) me["deviceId"] = device;
    return Api.Json(Profile(me));
});

app.MapGet("/api/system/profiles/current/photo", (HttpContext c) => Api.Json((string?)Api.Me(c)["photo"] ?? ""));

app.MapGet("/api/system/verifications/totp/secret-employee/{id:long}", (HttpContext c, long id) =>
{
    var me = Api.Me(c);
    if ((long)me["id"]! != id)
        return Api.Error(403, "ACCESS_DENIED_PERMISSION", "Secret of another employee");
    return Api.Json(new JObject { ["secretHash"] = me["otpSecret"], ["totpSize"] = 6, ["totpLifetime"] = 30 });
});

app.MapGet("/api/system/roles/employees/current/markets/{marketId:long}", (HttpContext c, long marketId) =>
{
    var me = Api.Me(c);
    if (store.Market(marketId) == null) return Api.Error(404, "NOT_FOUND_ERROR", $"Market {marketId} was not found");
    var roleIds = (me["roles"]?[marketId.ToString()] as JArray)?.Select(t => (int)t).ToList() ?? new List<int>();
    var roles = store.A("roles").OfType<JObject>().Where(r => roleIds.Contains((int)r["id"]!)).ToList();
    var permissionIds = store.A("permissions").Select((p, i) => ((string)p!, i + 1)).ToDictionary(p => p.Item1, p => p.Item2);
    var atWork = (bool?)me["isAtWork"] ?? true;
    var warnings = new JArray();
    if (roles.Count == 0) warnings.Add(3);
    return Api.Json(new JObject
    {
        ["units"] = new JArray(new JObject { ["id"] = marketId, ["roleIds"] = new JArray(roleIds), ["departments"] = new JArray(), ["isAtWork"] = atWork }),
        ["allRoles"] = new JArray(roles.Select(r => new JObject
        {
            ["id"] = r["id"], ["name"] = r["name"],
            ["permissions"] = new JArray(r["permissions"]!.Select(p => new JObject { ["id"] = permissionIds.GetValueOrDefault((string)p!), ["name"] = p })),
        })),
        ["isAtWork"] = atWork,
        ["allWarnings"] = warnings,
    });
});

// ---- Markets ----
app.MapGet("/api/organization/structure/markets", (HttpContext c) =>
{
    var q = c.Request.Query;
    var markets = store.A("markets").OfType<JObject>().Where(m => (bool?)m["isActive"] != false && (bool?)m["isDeleted"] != true)
        .Select(m => (JObject)m.DeepClone()).ToList();
    if (double.TryParse(q["Longitude"], System.Globalization.CultureInfo.InvariantCulture, out var lon) &&
        double.TryParse(q["Latitude"], System.Globalization.CultureInfo.InvariantCulture, out var lat))
    {
        var withInvalid = string.Equals(q["withInvalidLocationIncluded"], "true", StringComparison.OrdinalIgnoreCase);
        markets = markets.Where(m => withInvalid || (m["latitude"]?.Type == JTokenType.Float || m["latitude"]?.Type == JTokenType.Integer)).ToList();
        foreach (var m in markets.Where(m => m["latitude"]?.Type is JTokenType.Float or JTokenType.Integer))
            m["distanceToUserLocation"] = Math.Round(Store.DistanceMeters(lat, lon, (double)m["latitude"]!, (double)m["longitude"]!));
        markets = markets.OrderBy(m => (double?)m["distanceToUserLocation"] ?? double.MaxValue).ToList();
    }
    else markets = markets.OrderBy(m => (string?)m["name"]).ToList();
    return Api.Json(new JArray(markets));
});

app.MapGet("/api/organization/structure/markets/closest", (HttpContext c) =>
{
    var q = c.Request.Query;
    if (!double.TryParse(q["Longitude"], System.Globalization.CultureInfo.InvariantCulture, out var lon) ||
        !double.TryParse(q["Latitude"], System.Globalization.CultureInfo.InvariantCulture, out var lat))
        return Api.Error(400, "BAD_REQUEST_ERROR", "Longitude and Latitude are required");
    var closest = store.A("markets").OfType<JObject>()
        .Where(m => (bool?)m["isActive"] != false && m["latitude"]?.Type is JTokenType.Float or JTokenType.Integer)
        .Select(m => { var x = (JObject)m.DeepClone(); x["distanceToUserLocation"] = Math.Round(Store.DistanceMeters(lat, lon, (double)m["latitude"]!, (double)m["longitude"]!)); return x; })
        .OrderBy(m => (double)m["distanceToUserLocation"]!).FirstOrDefault();
    return closest == null ? Api.Error(404, "NOT_FOUND_ERROR", "No market has a location") : Api.Json(closest);
});

// ---- Push notifications and their settings ----
app.MapPost("/api/v1/system/notifications/pushes/devices/{deviceId}/tokens", async (HttpContext c, string deviceId) =>
{
    var body = await Api.Body(c);
    var token = Api.Str(body, "token");
    if (string.IsNullOrEmpty(token)) return Api.Error(400, "BAD_REQUEST_ERROR", "Token is required");
    var devices = store.A("pushDevices");
    foreach (var old in devices.OfType<JObject>().Where(d => (string?)d["deviceId"] == deviceId || (string?)d["token"] == token).ToList())
        old.Remove();
    devices.Add(new JObject
    {
        ["deviceId"] = deviceId, ["token"] = token, ["employeeId"] = Api.Me(c)["id"], ["osType"] = Api.Str(body, "osType"),
        ["osVersion"] = Api.Str(body, "osVersion"), ["appVersion"] = Api.Str(body, "appVersion"), ["registered"] = DateTimeOffset.UtcNow,
    });
    return Results.Ok();
});

app.MapDelete("/api/v1/system/notifications/pushes/devices/tokens/{token}", (string token) =>
{
    foreach (var d in store.A("pushDevices").OfType<JObject>().Where(d => (string?)d["token"] == token).ToList()) d.Remove();
    return Results.Ok();
});

app.MapGet("/api/v1/system/notifications/metadata/settings", (HttpContext c) =>
{
    var values = Api.Me(c)["notificationSettings"] as JObject ?? new JObject();
    var meta = (JObject)store.Db["notificationSettingsMetadata"]!.DeepClone();
    foreach (var p in meta.SelectTokens("sections[*].properties[*]").OfType<JObject>())
        if (values[(string)p["name"]!] is { } v) p["value"] = v.DeepClone();
    return Api.Json(meta);
});

app.MapMethods("/api/v1/system/notifications/settings/employee/current", new[] { "PATCH" }, async (HttpContext c) =>
{
    var body = await Api.Body(c);
    var names = store.Db.SelectTokens("notificationSettingsMetadata.sections[*].properties[*].name").Select(t => (string)t!).ToHashSet();
    var unknown = body.Properties().Select(p => p.Name).Where(n => !names.Contains(n)).ToList();
    if (unknown.Count > 0) return Api.Error(400, "BAD_REQUEST_ERROR", "Unknown settings: " + string.Join(", ", unknown));
    var me = Api.Me(c);
    var values = me["notificationSettings"] as JObject ?? (JObject)(me["notificationSettings"] = new JObject());
    foreach (var p in body.Properties()) values[p.Name] = p.Value.DeepClone();
    return Results.Ok();
});

// ---- Password change and reset (portal) ----
app.MapPut("/api/portal/system/common/tokens/auth/password/change", async (HttpContext c) =>
{
    var body = await Api.Body(c);
    var me = Api.Me(c);
    if ((string?)me["password"] != Api.Str(body, "oldPassword"))
        return Api.PortalError(400, 10000, "app_err_default", "Old password is wrong");
    var newPassword = Api.Str(body, "newPassword") ?? "";
    if (newPassword.Length < 6 || newPassword != Api.Str(body, "confirmPassword"))
        return Api.PortalError(400, 10000, "app_err_default", "New password must be at least 6 characters and match its confirmation");
    me["password"] = newPassword;
    return Results.Ok();
});

app.MapPut("/api/portal/system/common/tokens/auth/password/reset/request", async (HttpContext c) =>
{
    var body = await Api.Body(c);
    var phone = Store.Digits(Api.Str(body, "phoneNumber"));
    var employee = store.EmployeeByPhone(phone);
    if (employee == null) return Api.PortalError(404, 101404, "sys_com_auth_user", $"User with phone ({phone}) was not found.");
    var operationId = Guid.NewGuid().ToString();
    var code = Random.Shared.Next(0, 10000).ToString("D4");
    store.ResetOperations[operationId] = (phone, code, 0);
    Console.WriteLine($"SMS to +{phone}: password reset code {code}");
    return Api.Json(new JObject { ["id"] = employee["userId"]?.ToString(), ["opertionId"] = operationId });
});

app.MapPut("/api/portal/system/common/tokens/auth/password/reset/confirm", async (HttpContext c) =>
{
    var body = await Api.Body(c);
    var operationId = Api.Str(body, "operationId") ?? "";
    var phone = Store.Digits(Api.Str(body, "phoneNumber"));
    if (!store.ResetOperations.TryGetValue(operationId, out var op) || op.Phone != phone)
        return Api.PortalError(400, 10000, "app_err_default", "Operation was not found");
    if (op.Failures >= 3)
        return Api.PortalError(400, 10000, "app_err_default", $"User {phone} is banned to {DateTime.Now.AddMinutes(15):HH:mm}");
    if (Api.Str(body, "code") != op.Code)
    {
        store.ResetOperations[operationId] = op with { Failures = op.Failures + 1 };
        return Api.PortalError(400, 10000, "app_err_default", $"Incorrect verificationCode. FailuresCount {op.Failures + 1} of 3");
    }
    store.ResetOperations.Remove(operationId);
    var employee = store.EmployeeByPhone(phone)!;
    var password = Random.Shared.Next(100000, 1000000).ToString();
    employee["password"] = password;
    Console.WriteLine($"SMS to +{phone}: your new password is {password}");
    return Results.Ok();
});

app.MapAssortment(store);
app.MapDocuments(store);
app.MapServices(store);

app.Run();

namespace Backend
{
    /// <summary>JSON in and out, in the shapes the app's RestClient and response handlers read.</summary>
    public static class Api
    {
        public static IResult Json(JToken token, int status = 200) =>
            Results.Content(token.ToString(Formatting.None), "application/json", null, status);

        /// <summary>The app's ErrorDto: code, errorType (ErrorType name), errorMessage, validationErrors.</summary>
        public static IResult Error(int status, string errorType, string message, JObject? validationErrors = null) =>
            Json(new JObject { ["code"] = status, ["errorType"] = errorType, ["errorMessage"] = message, ["validationErrors"] = validationErrors }, status);

        /// <summary>The app's PortalErrorDto: its ErrorMessage holds an ErrorDto as a JSON string.</summary>
        public static IResult PortalError(int status, int code, string name, string message) =>
            Json(new JObject
            {
                ["ErrorCode"] = code, ["ErrorName"] = name,
                ["ErrorMessage"] = new JObject { ["code"] = status, ["errorMessage"] = message }.ToString(Formatting.None),
            }, status);

        public static async Task<JToken> BodyToken(HttpContext c)
        {
            using var reader = new StreamReader(c.Request.Body);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? new JObject() : JToken.Parse(text);
        }

        public static async Task<JObject> Body(HttpContext c) => await BodyToken(c) as JObject ?? new JObject();

        public static JToken? Get(JObject? o, string name) => o?.GetValue(name, StringComparison.OrdinalIgnoreCase);

        public static string? Str(JObject? o, string name) => Get(o, name) is { Type: not JTokenType.Null } t ? (string?)t : null;

        public static JObject Me(HttpContext c) => (JObject)c.Items["employee"]!;

        public static long? MarketId(HttpContext c) => (long?)Me(c)["marketId"];

        /// <summary>The employee's permissions through its roles at its current market.</summary>
        public static HashSet<string> Permissions(Store s, JObject me)
        {
            var roleIds = (me["roles"]?[((long?)me["marketId"])?.ToString() ?? ""] as JArray)?.Select(t => (int)t).ToHashSet() ?? new HashSet<int>();
            return s.A("roles").OfType<JObject>().Where(r => roleIds.Contains((int)r["id"]!))
                .SelectMany(r => r["permissions"]!.Select(p => (string)p!)).ToHashSet();
        }

        static readonly (string Prefix, string Permission)[] Writes =
        {
            ("/api/documents/catalog", ""), ("/api/documents/pricelabels", "pricelabel.write"), ("/api/assortment/pricelabels", "pricelabel.write"),
            ("/api/documents/", "document.write"), ("/api/v1/documents/services", "service-document.write"),
        };

        /// <summary>The permission a changing request needs (reads and searches need none here).</summary>
        public static string? WritePermission(HttpRequest r) =>
            HttpMethods.IsGet(r.Method) ? null
            : Writes.FirstOrDefault(w => r.Path.StartsWithSegments(w.Prefix) || (r.Path.Value ?? "").StartsWith(w.Prefix)).Permission is { Length: > 0 } p ? p : null;

        public static int QInt(HttpContext c, string name, int fallback) =>
            int.TryParse(c.Request.Query[name], out var v) ? v : fallback;
    }
}
