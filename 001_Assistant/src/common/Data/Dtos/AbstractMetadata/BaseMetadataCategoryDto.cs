/*
 * Generic root of a three-level metadata tree: a labelled category holds sections, each section
 * holds properties, and subclasses choose the concrete section and property types.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.AbstractMetadata
{
    public abstract class BaseMetadataCategoryDto<TSection, TProperty>
        where TSection : BaseMetadataCategorySectionDto<TProperty>
        where TProperty : BaseMetadataSectionPropertyDto
    {
        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("sections")]
        public TSection[] Sections { get; set; }
    }
}
