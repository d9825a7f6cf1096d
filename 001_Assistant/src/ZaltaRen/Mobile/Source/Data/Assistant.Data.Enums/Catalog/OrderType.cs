/*
 * Gives the sort direction. None, value 0, means no ordering.
 */
namespace Assistant.Data.Enums.Catalog;

public enum OrderType
{
    None,
    Ascending,
    Descending
}
