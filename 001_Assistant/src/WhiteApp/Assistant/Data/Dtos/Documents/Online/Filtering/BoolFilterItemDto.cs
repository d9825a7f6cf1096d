/*
 * Filter item whose value is a BoolFilterValueDto; keys follow the C# names.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering;

public class BoolFilterItemDto : FilterItemDto
{
    public BoolFilterValueDto Value { get; set; }
}
