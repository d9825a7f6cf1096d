/*
 * Sort request naming one field by string and a SortOrder direction.
 */
using Assistant.Data.Enums.Catalog;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Online.Sorting;

public class CustomSortDto
{
    [JsonProperty("fieldName")]
    public string FieldName { get; set; }

    [JsonProperty("direction")]
    public SortOrder Direction { get; set; }
}
