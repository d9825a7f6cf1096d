/*
 * Holds the string keys used to cache online order filters and sort settings.
 */
namespace Assistant.Common;

public static class CachingConstants
{
    public const string OnlineOrderFiltersKey = "OnlineOrderFiltersKey";

    public const string OnlineOrderSortKey = "OnlineOrderSortKey";
}
