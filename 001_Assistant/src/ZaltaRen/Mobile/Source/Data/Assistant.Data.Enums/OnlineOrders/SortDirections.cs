/*
 * Sort direction enum with no members declared.
 */
namespace Assistant.Data.Enums.OnlineOrders;

public enum SortDirections
{
}
