/*
 * Defines the pieces used to recognise and route incoming deep links. It holds the expected scheme
 * and host, a regex builder with named capture groups, and the domain, page and parameter names
 * that get matched against those groups. Delay values in milliseconds used around navigation are
 * also kept here.
 */
using System.Text.RegularExpressions;

namespace Assistant.Common;

public static class DeepLinksConstants
{
    public const string LaunchFromDeepLink = nameof(LaunchFromDeepLink);

    public const string DeepLinkHost = "assistant.shop.example";
    public const string DeepLinkScheme = "https";
    public const string NormalizedUrlToNavigate = "NormalizedUrlToNavigate";
    public const char SegmentSeparator = '/';
    public const int RootHostAppearingDelay = 1000;
    public const int AppearingDelay = 1000;
    public const int TabChangingAppearingDelay = 300;

    public static class Regex
    {
        public const string DomainMatch = nameof(DomainMatch);
        public const string PageMatch = nameof(PageMatch);
        public const string QueryStringMatch = nameof(QueryStringMatch);
        public const string HostMatch = nameof(HostMatch);

        public static string GetDeepLinkRegexPattern()
        {
            return @$"{DeepLinkScheme}:\/\/(?<{HostMatch}>[^\/]+)(?:\/(?<{DomainMatch}>[^\/]+)(?:\/(?<{PageMatch}>[^\/?]+)(?:\?(?<{QueryStringMatch}>[^\/]+))?)?)?";
        }
    }

    public static class Domain
    {
        public const string OnlineOrders = "online.orders";
        public const string Totp = "t.otp";
        public const string Sales = "sales";
        public const string Orders = "orders";
        public const string Invoices = "invoices";
        public const string PriceLabels = "price.labels";
        public const string Services = "services";
        public const string Goods = "goods";
        public const string Customers = "customers";
    }

    public static class Page
    {
        public const string Listings = "listings";
        public const string Details = "details";
    }

    public static class Parameters
    {
        public const string Status = "status";
        public const string LongId = "long_id";
        public const string Id = "id";
        public const string Phone = "phone";
        public const string VendorCode = "vendorCode";
        public const string HistoryId = "historyId";
    }
}
