/*
 * Extends the base metadata property with input settings. Required, Length and Disabled are
 * nullable, so an absent key stays null rather than false or zero. Allowed values, group, scope,
 * input type and parameters follow.
 */
using Assistant.Data.Dtos.AbstractMetadata;

namespace Assistant.Data.Dtos.Documents.Services.Metadata;

public class SectionPropertyDto : BaseMetadataSectionPropertyDto
{
    public bool? Required { get; set; }
    public int? Length { get; set; }
    public SectionPropertyValueDto[] Values { get; set; }
    public bool? Disabled { get; set; }
    public string GroupId { set; get; }
    public string Scope { set; get; }
    public string InputType { set; get; }
    public PropertyParametersDto Parameters { set; get; }
}
