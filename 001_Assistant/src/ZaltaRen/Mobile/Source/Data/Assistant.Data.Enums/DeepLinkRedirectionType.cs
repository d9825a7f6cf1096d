/*
 * Lists the places a deep link can open. Unknown is the default.
 */
namespace Assistant.Data.Enums;

public enum DeepLinkRedirectionType
{
    Unknown,
    Home,
    OnlineOrders,
    Totp,
    Sales,
    Orders,
    Invoices,
    PriceLabels,
    Services,
    Goods,
    Customers
}
