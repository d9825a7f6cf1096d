/*
 * Describes a unit of measure. Id is a double, GoodFlag defaults to None, and pack quantity and
 * factor are decimals.
 */
using Assistant.Data.Enums;

namespace Assistant.Data.Dtos;

public class UnitDto
{
    public double Id { get; set; }

    public string Name { get; set; }

    public bool IsInteger { get; set; }
    public GoodFlag GoodFlag { get; set; } = GoodFlag.None;
    public decimal PackQuantity { get; set; }
    public decimal PackFactor { get; set; }
}
