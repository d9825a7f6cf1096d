/*
 * Gives the roll state. Deleted is -1, so not rolled is the zero default.
 */
namespace Assistant.Data.Enums.Catalog;

public enum RollStatus
{
    Deleted = -1,
    NotRolled = 0,
    Rolled = 1
}
