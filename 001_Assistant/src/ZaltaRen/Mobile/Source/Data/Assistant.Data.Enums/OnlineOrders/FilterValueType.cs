/*
 * Kinds of value an online order filter can carry.
 */
namespace Assistant.Data.Enums.OnlineOrders;

public enum FilterValueType
{
    Default,
    Enum,
    Bool,
    Date,
    Object,
    External
}
