/*
 * Gives the direction of a quantity change. Plus is another name for Increase, value 0.
 */
namespace Assistant.Data.Enums;

public enum QuantityAction
{
    Increase,
    Decrease,
    Plus = Increase
}
