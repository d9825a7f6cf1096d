/*
 * Gives the measure flag of a good. None is 0.
 */
namespace Assistant.Data.Enums;

public enum GoodFlag
{
    None = 0,
    Tile = 1,
    Laminate = 2,
    Weight = 3,
    Pieces = 4,
}
