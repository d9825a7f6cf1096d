/*
 * One selectable boolean option in a filter, with its id and selection flag.
 */
namespace Assistant.Data.Dtos.Documents.Online.Filtering;

public class BoolFilterValueDto
{
    public long Id { get; set; }
    public bool Value { get; set; }
    public bool IsSelected { get; set; }
}
