/*
 * Plugs CategorySectionDto and SectionPropertyDto into the generic metadata category base and adds
 * an id, a description and an array of section conditions.
 */
using Assistant.Data.Dtos.AbstractMetadata;

namespace Assistant.Data.Dtos.Documents.Services.Metadata;

public class CategoryDto : BaseMetadataCategoryDto<CategorySectionDto, SectionPropertyDto>
{
    [Newtonsoft.Json.JsonProperty("id")]
    public int Id { get; set; }

    public string Description { set; get; }
    public SectionConditionDto[] Conditions { set; get; }
}
