/*
 * Adds a name, id, expandable flag, scope and delivery type intervals to the generic metadata
 * section. These properties have no JsonProperty attributes, so Newtonsoft binds them by property
 * name.
 */
using Assistant.Data.Dtos.AbstractMetadata;
using Assistant.Data.Dtos.Documents.Services.Delivery.Intervals;

namespace Assistant.Data.Dtos.Documents.Services.Metadata;

public class CategorySectionDto : BaseMetadataCategorySectionDto<SectionPropertyDto>
{
    public string Name { set; get; }
    public int Id { get; set; }
    public bool Expandable { get; set; }
    public DeliveryTypeIntervalsDto[] MarketDeliveryTypeIntervals { get; set; }
    public string Scope { set; get; }
}
