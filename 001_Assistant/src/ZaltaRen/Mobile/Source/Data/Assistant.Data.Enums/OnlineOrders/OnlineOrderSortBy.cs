/*
 * Fields that online orders can be sorted by, or none.
 */
namespace Assistant.Data.Enums.OnlineOrders;

public enum OnlineOrderSortBy
{
    None,
    Aot,
    DocDate,
    DocId
}
