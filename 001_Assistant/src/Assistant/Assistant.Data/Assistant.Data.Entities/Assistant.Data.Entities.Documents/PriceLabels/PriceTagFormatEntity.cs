/*
 * A price tag format whose type id always has a value, though typed nullable. IsPreferred can
 * change.
 */
namespace Assistant.Data.Entities.Documents.PriceLabels;

public class PriceTagFormatEntity(long formatTypeId, string name, bool isPreferred) : IPriceTagFormatEntity
{
    public long? FormatTypeId { get; } = formatTypeId;

    public string Name { get; } = name;

    public bool IsPreferred { get; set; } = isPreferred;
}
