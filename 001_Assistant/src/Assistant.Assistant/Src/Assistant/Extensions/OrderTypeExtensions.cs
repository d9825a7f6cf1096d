/*
 * Cycles a sort order through None, Ascending, Descending and back to None.
 */
using Assistant.Data.Enums.Catalog;

namespace Assistant.Extensions;

public static class OrderTypeExtensions
{
    public static OrderType Next(this OrderType orderType) =>
        orderType switch
        {
            OrderType.None => OrderType.Ascending,
            OrderType.Ascending => OrderType.Descending,
            OrderType.Descending => OrderType.None,

            var _ => throw new ArgumentOutOfRangeException(nameof(orderType), orderType, null)
        };
}
