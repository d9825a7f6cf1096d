/*
 * Scope of a services calculation.
 */
namespace Assistant.Data.Enums.Services;

public enum ServicesScope
{
    Calc,
    PreCalc
}
