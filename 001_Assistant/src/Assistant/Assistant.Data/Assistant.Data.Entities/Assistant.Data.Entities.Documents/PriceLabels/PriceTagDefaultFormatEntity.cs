/*
 * A price tag format whose Quantity can be set freely. Assignments raise no change notice, and
 * negative values are not blocked.
 */
namespace Assistant.Data.Entities.Documents.PriceLabels;

public class PriceTagDefaultFormatEntity : IPriceTagFormatEntity
{
    public PriceTagDefaultFormatEntity(long? formatTypeId, string name, int quantity)
    {
        FormatTypeId = formatTypeId;
        Name = name;
        Quantity = quantity;
    }

    public long? FormatTypeId { get; }

    public string Name { get; }

    public int Quantity { get; set; }
}
