/*
 * Price tag format with an optional type id and a name.
 */
namespace Assistant.Data.Entities.Documents.PriceLabels;

public interface IPriceTagFormatEntity
{
    long? FormatTypeId { get; }

    string Name { get; }
}
