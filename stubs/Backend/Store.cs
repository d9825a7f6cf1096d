// Stand-in for the company's REST API (the Assistant app's backend): the in-memory state the endpoints work
// from, seeded at start from seed.json, plus the sessions (access/refresh tokens) it issues and the JSON helpers.
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Backend;

public sealed class Session
{
    public string AccessToken = "";
    public string RefreshToken = "";
    public long EmployeeId;
    public DateTimeOffset Expires;
    public DateTimeOffset RefreshExpires;
}

public sealed class Store
{
    public readonly JObject Db;
    public readonly Dictionary<string, Session> ByAccess = new();
    public readonly Dictionary<string, Session> ByRefresh = new();
    public readonly Dictionary<string, (string Phone, string Code, int Failures)> ResetOperations = new();
    readonly Dictionary<string, long> _ids = new();

    public Store(string seedPath)
    {
        Db = JObject.Parse(File.ReadAllText(seedPath));
        // The seed is written as of its settings.seededOn day: its dates move by the days since, so its documents
        // stay as recent (today's, this week's) as they were written.
        var shift = DateTime.Today - ((DateTime?)Settings["seededOn"] ?? DateTime.Today).Date;
        foreach (var date in Db.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.Date).ToList())
            date.Value = (DateTime)date.Value! + shift;
    }

    public JObject Settings => (JObject)Db["settings"]!;
    public int TokenLifetime => (int?)Settings["tokenLifetimeSeconds"] ?? 3600;

    public JArray A(string name) => Db[name] as JArray ?? (JArray)(Db[name] = new JArray());

    public JObject? Find(string collection, long id) =>
        A(collection).OfType<JObject>().FirstOrDefault(o => (long?)o["id"] == id);

    public long NextId(string collection)
    {
        if (!_ids.TryGetValue(collection, out var last))
            last = A(collection).OfType<JObject>().Select(o => (long?)o["id"] ?? 0).DefaultIfEmpty(0).Max();
        _ids[collection] = ++last;
        return last;
    }

    public JObject Employee(long id) => Find("employees", id)!;
    public JObject? Market(long? id) => id is { } v ? Find("markets", v) : null;

    public static string Digits(string? s) => new((s ?? "").Where(char.IsDigit).ToArray());

    public JObject? EmployeeByPhone(string? phone) =>
        A("employees").OfType<JObject>().FirstOrDefault(e => Digits((string?)e["phoneNumber"]) == Digits(phone));

    public Session Issue(long employeeId)
    {
        var now = DateTimeOffset.UtcNow;
        var payload = new JObject
        {
            ["nbf"] = now.ToUnixTimeSeconds(), ["iat"] = now.ToUnixTimeSeconds(), ["auth_time"] = now.ToUnixTimeSeconds(),
            ["exp"] = now.AddSeconds(TokenLifetime).ToUnixTimeSeconds(),
            ["iss"] = "backend-stand-in", ["aud"] = new JArray("assistant"), ["client_id"] = "assistant-mobile",
            ["sub"] = employeeId.ToString(), ["id"] = employeeId.ToString(), ["idp"] = "local",
            ["jti"] = Guid.NewGuid().ToString("N"), ["scope"] = new JArray("api", "offline_access"), ["amr"] = new JArray("pwd"),
        };
        // The app reads the payload with Convert.FromBase64String after padding it, so it is plain base64 without '='.
        string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s)).TrimEnd('=');
        var head = B64("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + B64(payload.ToString(Formatting.None));
        var sign = B64(Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(head + _secret))));
        var session = new Session
        {
            AccessToken = head + "." + sign,
            RefreshToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)),
            EmployeeId = employeeId,
            Expires = now.AddSeconds(TokenLifetime),
            RefreshExpires = now.AddDays(30),
        };
        ByAccess[session.AccessToken] = session;
        ByRefresh[session.RefreshToken] = session;
        return session;
    }

    public void Revoke(Session s)
    {
        ByAccess.Remove(s.AccessToken);
        ByRefresh.Remove(s.RefreshToken);
    }

    readonly string _secret = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

    /// <summary>A page of items in the PaginatedDataDto shape (pageIndex counted from 0 or 1 as the caller sends it).</summary>
    public static JObject Page(IEnumerable<JToken> all, int page, int size)
    {
        var list = all.ToList();
        if (size <= 0) size = 20;
        var index = Math.Max(page, 0);
        var totalPages = (list.Count + size - 1) / size;
        return new JObject
        {
            ["pageIndex"] = index, ["pageSize"] = size, ["totalCount"] = list.Count, ["totalPages"] = totalPages,
            ["hasPreviousPage"] = index > 0, ["hasNextPage"] = (index + 1) * size < list.Count,
            ["items"] = new JArray(list.Skip(index * size).Take(size).Select(t => t.DeepClone())),
        };
    }

    public static double DistanceMeters(double lat1, double lon1, double lat2, double lon2)
    {
        const double r = 6371000;
        double Rad(double d) => d * Math.PI / 180;
        var dLat = Rad(lat2 - lat1);
        var dLon = Rad(lon2 - lon1);
        var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
        return 2 * r * Math.Asin(Math.Sqrt(a));
    }
}
